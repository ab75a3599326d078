/*
 * Leaderboard button handler: activates the Play Games platform and signs the player in if needed.
 * It then reports the best and total scores from GameManager and opens the leaderboard screen. If
 * sign-in fails, nothing is reported or shown.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : MonoBehaviour
{
    private string leaderNormalID = "YOUR_BEST_SCORE_LEADERBOARD_ID";
    private string leaderTotalID = "YOUR_TOTAL_SCORE_LEADERBOARD_ID";

    public void ButtonGoToLeader()
    {
        PlayGamesPlatform.Activate();

        // The report-and-show steps run inside the sign-in callback, so they wait for
        // authentication to finish.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    SubmitBestScore(GameManager.instance.bestCount);
                    SubmitTotalScore(GameManager.instance.GetTotalScore());

                    PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            SubmitBestScore(GameManager.instance.bestCount);
            SubmitTotalScore(GameManager.instance.GetTotalScore());

            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    void SubmitBestScore(int score)
    {
        // The report result is ignored; failures are silent.
        Social.ReportScore(score, leaderNormalID, (bool success) =>
        {
        });
    }

    void SubmitTotalScore(int score)
    {
        Social.ReportScore(score, leaderTotalID, (bool success) =>
        {
        });
    }
}
