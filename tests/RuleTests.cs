/*
 * Checks single rules directly on the helpers and managers without typed commands, each on the
 * fresh launch with empty PlayerPrefs that GameTest sets up. The rules covered are weighted draws,
 * Unix time, best records, ninja purchase, language strings and item drops.
 */
using System;
using System.Collections.Generic;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WeightedDrawFollowsTheWeights()
    {
        List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
        list.Add(new KeyValuePair<string, int>(null, 20));
        list.Add(new KeyValuePair<string, int>("jewel", 80));
        list.Add(new KeyValuePair<string, int>("never", 0));

        int nothing = 0;
        // The weights add up to 100, so null should come about 20% of the time, near 2000 of 10000
        // draws; the range allows ±300. An entry with weight 0 must never be drawn.
        for (int draw = 0; draw < 10000; ++draw)
        {
            string result = RandomUtil<string>.GenerateProbResult(list);
            Assert.NotEqual("never", result);
            nothing += result == null ? 1 : 0;
        }
        Assert.InRange(nothing, 1700, 2300);
    }

    [Fact]
    public void UnixTimestampRoundTripsInUtc()
    {
        Assert.Equal(0, Utility.ConvertToUnixTimestamp(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
        DateTime time = new DateTime(2026, 12, 13, 15, 30, 2, DateTimeKind.Utc);
        // The round trip keeps the whole seconds of a UTC time, and the epoch maps to 0.
        Assert.Equal(time, Utility.ConvertFromUnixTimestamp(Utility.ConvertToUnixTimestamp(time)));
        Assert.Equal(DateTimeKind.Utc, Utility.ConvertFromUnixTimestamp(0).Kind);
    }

    [Fact]
    public void BestScoreAndFloorAreKeptOnlyWhenHigher()
    {
        UserManager.Instance.ApplyBestScore(12);
        UserManager.Instance.ApplyBestScore(7);
        UserManager.Instance.ApplyBestFloor(5);
        UserManager.Instance.ApplyBestFloor(3);
        Assert.Equal(12, UserManager.Instance.BestScore);
        Assert.Equal(5, UserManager.Instance.BestFloor);
    }

    [Fact]
    public void NinjaIsBoughtOnlyWithEnoughChocoAndOnlyOnce()
    {
        // Ninja 03 costs 50. With 49 the purchase fails and leaves the choco untouched; at 50 it
        // succeeds and leaves 0. A second purchase of the same ninja fails.
        UserManager.Instance.IncreaseCoin(49);
        Assert.False(UserManager.Instance.BuyNinja(3));
        Assert.Equal(49, UserManager.Instance.Choco);

        UserManager.Instance.IncreaseCoin(1);
        Assert.True(UserManager.Instance.BuyNinja(3));
        Assert.Equal(0, UserManager.Instance.Choco);
        Assert.False(UserManager.Instance.BuyNinja(3));
        Assert.Equal(new List<int> { 1, 3 }, UserManager.Instance.NinjaList);
    }

    [Fact]
    public void StringsFollowTheLanguageChange()
    {
        Assert.Equal("BEST", StringBagStorage.Instance.GetString("main_best"));
        StringBagStorage.Instance.ChangeLanguage(SupportLanguage.kJapanese, true, true);
        Assert.Equal("ベスト", StringBagStorage.Instance.GetString("main_best"));
        // The second argument decides whether the choice is saved. The Russian switch changes the
        // strings, but the saved language stays Japanese.
        StringBagStorage.Instance.ChangeLanguage(SupportLanguage.kRussian, false, true);
        Assert.Equal("РЕКОРД", StringBagStorage.Instance.GetString("main_best"));
        Assert.Equal((int)SupportLanguage.kJapanese, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void ItemsDropFromTheThirdFloorAndFollowersOnlyWhileAnOwnedNinjaIsFree()
    {
        // Each of 50 draws gives nothing at floor 2 and Jewel1 at floor 3. While only the starting
        // ninja is owned, floor 15 never gives NinjaWood.
        for (int draw = 0; draw < 50; ++draw)
        {
            Assert.Null(GameLevelManager.Instance.DropItem(2));
            Assert.Equal("Jewel1", GameLevelManager.Instance.DropItem(3).name);
            GameObject item = GameLevelManager.Instance.DropItem(15);
            Assert.True(item == null || item.name != "NinjaWood");
        }

        UserManager.Instance.IncreaseCoin(15);
        UserManager.Instance.BuyNinja(2);
        Assert.Equal("NinjaWood", GameLevelManager.Instance.DropItem(15).name);
    }
}
