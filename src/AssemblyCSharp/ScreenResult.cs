// What a screen's show hook answers: None when the screen opened (HALTED: opened, waiting on the server), Push when it
// did not, so the screen controller goes back to the screen before (DONE).
internal enum ScreenResult
{
	None,
	Push,
	HALTED = None,
	DONE = Push,
	Shown = None
}
