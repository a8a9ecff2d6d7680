/// <summary>
/// An empty struct: its values carry no data and compare equal.
/// </summary>
internal struct DiminishingReturnsUpdate
{
}
