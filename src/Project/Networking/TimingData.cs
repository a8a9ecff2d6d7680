/// <summary>
/// Mutable holder for a float Min and Max and an integer step count, with no validation.
/// </summary>
sealed class TimingData
{
    public float Min;
    public float Max;
    public int   Steps;
}
