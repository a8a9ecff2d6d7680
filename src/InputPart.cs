using Svelto.ECS.Legacy;

// A weapon's hit casts: the hits of its last shot, and the dispatcher telling when they are in.
internal interface InputPart
{
	Dispatcher<InputPart, int> GetHitsDispatcher();

	CastHit[] GetHits();

	int GetHitCount();
}
