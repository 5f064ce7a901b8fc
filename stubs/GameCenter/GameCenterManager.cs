/*
 * Stand-in for the leaderboard plug-in behind IGameCenter: keeps the best score submitted to each
 * board (a lower later score does not replace it) and prints the boards when asked to open them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager : MonoBehaviour, IGameCenter
{
    private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

    public void Initial()
    {
        Debug.Log("[GameCenter] stand-in leaderboards: best scores are kept while the game runs");
    }

    public void SubmitScore(string leaderBoardID, long score)
    {
        long best;
        if (!bestScores.TryGetValue(leaderBoardID, out best) || score > best)
        {
            bestScores[leaderBoardID] = score;
        }
        Debug.Log("[GameCenter] score " + score + " submitted to " + leaderBoardID + ", best " + bestScores[leaderBoardID]);
    }

    public void OpenLeaderBoard()
    {
        if (bestScores.Count == 0)
        {
            Debug.Log("[GameCenter] leaderboards: no scores submitted");
            return;
        }
        foreach (KeyValuePair<string, long> board in bestScores)
        {
            Debug.Log("[GameCenter] leaderboard " + board.Key + ": best score " + board.Value);
        }
    }
}
