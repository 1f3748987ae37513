using System.Collections.Generic;
using PelbeLor.Library.Unity;
using UnityEngine;

/// <summary>
/// The player's data: choco, best score and floor, rank, games played, the owned ninjas and the
/// current one, all kept in PlayerPrefs.
/// </summary>
public class UserManager : TMonoSingleton<UserManager>
{
    private const string m_kChocoKey = "Choco";
    private const string m_kBestScoreKey = "BestScore";
    private const string m_kBestFloorKey = "BestFloor";
    private const string m_kRankKey = "Rank";
    private const string m_kGamePlayedKey = "GamePlayed";
    private const string m_kCurrentNinjaKey = "CurrentNinja";
    private const string m_kNinjaListKey = "NinjaList";

    private List<int> m_ninjaList;

    public int Choco { get { return PlayerPrefs.GetInt(m_kChocoKey); } }
    public int BestScore { get { return PlayerPrefs.GetInt(m_kBestScoreKey); } }
    public int BestFloor { get { return PlayerPrefs.GetInt(m_kBestFloorKey); } }
    public int Rank { get { return PlayerPrefs.GetInt(m_kRankKey); } }
    public int CurrentNinja { get { return PlayerPrefs.GetInt(m_kCurrentNinjaKey, 1); } }
    public List<int> NinjaList { get { return m_ninjaList; } }

    public override void Initialize()
    {
        // Ninja 1 is owned from the start.
        m_ninjaList = new List<int>();
        foreach (string ninjaId in PlayerPrefs.GetString(m_kNinjaListKey, "1").Split(','))
        {
            m_ninjaList.Add(int.Parse(ninjaId));
        }
    }

    public bool IsHaveNinja(int ninjaId)
    {
        return m_ninjaList.Contains(ninjaId);
    }

    public void IncreaseCoin(int amount)
    {
        PlayerPrefs.SetInt(m_kChocoKey, Choco + amount);
    }

    public void IncreaseGamePlayed()
    {
        PlayerPrefs.SetInt(m_kGamePlayedKey, PlayerPrefs.GetInt(m_kGamePlayedKey) + 1);
    }

    /// <summary>
    /// Kept only when higher than the best so far.
    /// </summary>
    public void ApplyBestScore(int score)
    {
        if (BestScore < score)
        {
            PlayerPrefs.SetInt(m_kBestScoreKey, score);
        }
    }

    public void ApplyBestFloor(int floor)
    {
        if (BestFloor < floor)
        {
            PlayerPrefs.SetInt(m_kBestFloorKey, floor);
        }
    }

    public void ApplyUserRank(int rank)
    {
        PlayerPrefs.SetInt(m_kRankKey, rank);
    }

    /// <summary>
    /// Makes the ninja current; the lead ninja takes its animator controller, from the same path
    /// FollowerNinja loads.
    /// </summary>
    public void ChangeNinja(int ninjaId)
    {
        PlayerPrefs.SetInt(m_kCurrentNinjaKey, ninjaId);

        string fileName = ninjaId.ToString("00");
        GameObject.Find("Ninja").GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Animation/Ninja/" + fileName + "/Ninja_" + fileName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
    }

    /// <summary>
    /// Spends the ninja's price in choco and owns it; false, with nothing spent, when it is owned
    /// already or the choco is not enough.
    /// </summary>
    public bool BuyNinja(int ninjaId)
    {
        int price = GameLevelManager.Instance.GetNinjaPrice(ninjaId);
        if (IsHaveNinja(ninjaId) || Choco < price)
        {
            return false;
        }

        PlayerPrefs.SetInt(m_kChocoKey, Choco - price);
        m_ninjaList.Add(ninjaId);
        PlayerPrefs.SetString(m_kNinjaListKey, string.Join(",", m_ninjaList));
        return true;
    }
}
