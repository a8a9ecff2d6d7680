internal struct SpinParameters
{
	public int alui;

	public int aluj;

	public float rzq;

	public float rzr;

	public SpinParameters(int creatureId, int eventId, float lerpTime, float lerpDuration)
	{
		alui = creatureId;
		aluj = eventId;
		rzq = lerpTime;
		rzr = lerpDuration;
	}
}
