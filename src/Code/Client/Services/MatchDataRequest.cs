/*
 * Builds a BattleSessionInfo from the static SessionState values and passes it to the answer's
 * succeed callback. SetAnswer must be called before Execute, or the result is silently dropped.
 */
using Svelto.ServiceLayer;

sealed class MatchDataRequest : IServiceRequest, IAnswerOnComplete<BattleSessionInfo>, IMatchDataRequest
{
    private IServiceAnswer<BattleSessionInfo> answer;

    public void Execute()
    {
        string hostName = SessionState.HostName;
        // RoomId and GameMode are nullable, and .Value throws InvalidOperationException if either
        // is unset, before any callback runs.
        int roomId = SessionState.RoomId.Value;
        string mapName = SessionState.MapName;
        BattleSessionInfo sessionInfo = new BattleSessionInfo(hostName, roomId, mapName, SessionState.GameMode.Value, SessionState.StartTime, SessionState.NetworkSettings);
        if (answer != null && answer.succeed != null)
        {
            answer.succeed(sessionInfo);
        }
    }

    public IServiceRequest SetAnswer(IServiceAnswer<BattleSessionInfo> answer)
    {
        this.answer = answer;
        return this;
    }
}
