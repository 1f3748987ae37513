/*
 * Runs the start and end of a play session: Start caches the scene's GameScene, Ready and both
 * result paths hand work to it, and StartGame bumps the play count and fills the in-game floor,
 * rank and best labels. Both result paths score a run as floor plus jump bonus plus ten per
 * follower. OpenResultUI only shows that result, while GameOver also saves best score, best floor
 * and coins and, for a signed-in social user, posts leaderboard scores and score achievements
 * before showing it. Start must have run before Ready or either result path, since they all call
 * through m_scene.
 */
using UnityEngine;
using PelbeLor.Library.Unity;

public class GameManager : TMonoSingleton<GameManager>
{
    /// <summary>
    /// Set in Start and null until then.
    /// </summary>
    public GameScene m_scene = null;

    public bool IsContinue { get; set; }
    public override void Initialize()
    {
    }

    public void Start()
    {
        m_scene = GameObject.FindObjectOfType<GameScene>();
    }

    public void Ready()
    {
        m_scene.OnFloor();
    }

    public void StartGame()
    {
        UserManager.Instance.IncreaseGamePlayed();
        GameObject.Find("CurrentFloor").GetComponent<UILabel>().text = "0";
        // A rank of 0 shows the caption with no number after it, so an unranked player sees only
        // the rank caption.
        GameObject.Find("UIInGame").transform.Find("Rank").GetComponent<UILabel>().text = string.Format("{0} {1}", StringBagStorage.Instance.GetString("main_rank"), UserManager.Instance.Rank != 0 ? UserManager.Instance.Rank.ToString() : string.Empty);
        GameObject.Find("UIInGame").transform.Find("Best").GetComponent<UILabel>().text = string.Format("{0} {1}", StringBagStorage.Instance.GetString("main_best"), UserManager.Instance.BestScore);
    }

    public void OpenResultUI(int floor, int jumpBonus, int coin, int follower)
    {
        GameResult result = new GameResult();
        result.floor = floor;
        result.jumpBonus = jumpBonus;
        result.coin = coin;
        result.follower = follower;
        // Each follower is worth ten points: floor 12, jump bonus 3 and 2 followers score 12 + 3 +
        // 20 = 35.
        result.score = floor + jumpBonus + follower * 10;

        // Strictly greater, so matching the stored best exactly leaves isNewBest false.
        if(UserManager.Instance.BestScore < result.score)
        {
            result.isNewBest = true;
        }
        // Passes true here and false from GameOver; nothing is saved or reported on this path.
        m_scene.ApplyResult(result, true);
    }

    public void GameOver(int floor, int jumpBonus, int coin, int follower)
    {
        GameResult result = new GameResult();
        result.floor = floor;
        result.jumpBonus = jumpBonus;
        result.coin = coin;
        result.follower = follower;
        // Same scoring as OpenResultUI.
        result.score = floor + jumpBonus + follower * 10;

        GameOver(result);
    }

    public void GameOver(GameResult result)
    {
        // Checked before the Apply calls below, so the comparison sees the stored best as it stood
        // when the run ended.
        if (UserManager.Instance.BestScore < result.score)
        {
            result.isNewBest = true;
        }

        UserManager.Instance.ApplyBestScore(result.score);
        UserManager.Instance.ApplyBestFloor(result.floor);
        UserManager.Instance.IncreaseCoin(result.coin);


        // Leaderboard and achievement reports are sent only for a signed-in user; the empty
        // callbacks ignore whether each report succeeded.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(result.score, GPGSIds.leaderboard_best_score, (bool s) =>
            {
            });

            Social.ReportScore(result.floor, GPGSIds.leaderboard_highest_floor, (bool s) =>
            {
            });

            Social.ReportScore(result.coin, GPGSIds.leaderboard_choco, (bool s) =>
            {
            });

            // Thresholds are checked independently, so a score of 35 reports the 10, 20 and 30
            // achievements in one pass; 100.0f reports each as fully complete.
            if (10 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_10, 100.0f, (bool suc) =>
                {

                });
            }

            if (20 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_20, 100.0f, (bool suc) =>
                {

                });
            }

            if (30 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_30, 100.0f, (bool suc) =>
                {

                });
            }

            if (50 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_50, 100.0f, (bool suc) =>
                {

                });
            }

            if (80 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_80, 100.0f, (bool suc) =>
                {

                });
            }

            if (100 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_100, 100.0f, (bool suc) =>
                {

                });
            }

            if (150 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_150, 100.0f, (bool suc) =>
                {

                });
            }

            if (200 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_200, 100.0f, (bool suc) =>
                {

                });
            }

            if (500 <= result.score)
            {
                Social.ReportProgress(GPGSIds.achievement_score_500, 100.0f, (bool suc) =>
                {

                });
            }
        }

        // The result is shown after saving, whether or not the user was signed in.
        m_scene.ApplyResult(result, false);
    }
}
