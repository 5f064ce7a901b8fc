/// <summary>
/// Contract to initialize, submit a long score by leaderboard ID, and open leaderboards.
/// </summary>
public interface IGameCenter
{
    void Initial();
    void SubmitScore(string leaderBoardID, long score);
    void OpenLeaderBoard();
}
