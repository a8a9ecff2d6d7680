// What a screen's show hook answers: None when the screen opened, Push when it did not, so the screen controller goes
// back to the screen before.
internal enum ScreenResult
{
	None,
	Push
}
