/*
 * Stores an AI's score as a plain integer, with no bounds or validation.
 */
using Simulation.SinglePlayer.Rewards;

internal sealed class AIScoreComponent : IAIScoreComponent
{
    private int _score;

    public int score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }
}
