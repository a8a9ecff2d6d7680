internal struct CastHit
{
	public bool hit;
}
