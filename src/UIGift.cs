using System;
using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// The daily gift: opened when due (never claimed, or 24 hours since the last claim), it gives the
/// choco and starts the countdown again from now.
/// </summary>
public class UIGift : MonoBehaviour
{
    private const string m_kLastDailyGiftTimeKey = "LastDailyGiftTime";
    private const int m_kGiftCoin = 30;

    public UILabel GiftCoin
    {
        get { return transform.Find("GiftCoin").GetComponent<UILabel>(); }
    }

    void OnEnable()
    {
        if (PlayerPrefs.HasKey(m_kLastDailyGiftTimeKey) && Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt(m_kLastDailyGiftTimeKey)).AddHours(24) > DateTime.UtcNow)
        {
            return;
        }

        UserManager.Instance.IncreaseCoin(m_kGiftCoin);
        PlayerPrefs.SetInt(m_kLastDailyGiftTimeKey, Utility.ConvertToUnixTimestamp(DateTime.UtcNow));
        GiftCoin.text = m_kGiftCoin.ToString();
    }

    public void OnClickBackBtn()
    {
        gameObject.SetActive(false);
        GameManager.Instance.m_scene.UpdateMainProperty();
    }
}
