/// <summary>
/// Plain holder for three integer tallies, each starting at 0.
/// </summary>
internal sealed class CounterSet
{
    public int BattlesPlayed;

    public int BattlesWon;

    public int ChestsOpened;
}
