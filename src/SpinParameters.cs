/// <summary>
/// Carries a creature ID, an event ID, and a lerp time and duration, all set together by the
/// constructor.
/// </summary>
internal struct SpinParameters
{
	public int CreatureId;

	public int EventId;

	public float LerpTime;

	public float LerpDuration;

	public SpinParameters(int creatureId, int eventId, float lerpTime, float lerpDuration)
	{
		CreatureId = creatureId;
		EventId = eventId;
		LerpTime = lerpTime;
		LerpDuration = lerpDuration;
	}
}
