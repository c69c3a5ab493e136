/*
 * Tests the menus reached after a guest start: the shop and paid coin packs, rewarded ads,
 * settings, language, player info, ranking, the Escape exit and the simulator. Purchases are
 * declined unless UnityPurchasing.TestPurchasesPaid is set, and Output captures what the game
 * writes to the console.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheShopOpensClosesAndTheStoreDeclinesPurchases()
    {
        StartAsGuest();
        Play("click shop");
        Assert.Equal("Shop", Label("ShopTitle"));
        Play("click buy0", "click buy1", "click buy2");
        // With purchases unpaid, none of the three packs changes the 50,000 start coins.
        Assert.Equal(50000, CoinManager.getInstance.nowCoin);
        Assert.Contains("RestorePurchases continuing: True", Output("click restore"));
        Play("click shop_close");
        Assert.False(Open("ShopUI"));
    }

    [Theory]
    [InlineData("buy0", "+ 600,000")]
    [InlineData("buy1", "+ 1,400,000")]
    [InlineData("buy2", "+ 1,500,000")]
    public void APaidCoinPackAddsItsCoinsWithItsPopup(string pack, string added)
    {
        StartAsGuest();
        UnityPurchasing.TestPurchasesPaid = true;
        Play("click shop", "click " + pack);
        Assert.False(Open("ShopUI"));
        Assert.Equal(added, Label("WatchedCoins"));
        // Substring(2) drops the "+ " and the commas are removed, so "+ 600,000" adds 600000 to
        // make 650,000.
        Assert.Equal(50000 + int.Parse(added.Substring(2).Replace(",", "")), CoinManager.getInstance.nowCoin);
        Play("click coins_ok");
        Assert.False(Open("WatchedAdsPopUp"));
    }

    [Fact]
    public void ARewardedAdGivesCoinsOrTheAdsPopupLeadsOn()
    {
        StartAsGuest();
        // With no coins, every enchant opens the ads panel, which offers three ways on: close,
        // shop, and a watched ad worth 30,000.
        CoinManager.getInstance.nowCoin = 0;
        Play("click enchant", "click ads_close");
        Assert.False(Open("AdsUI"));
        Play("click enchant", "click ads_shop");
        Assert.True(Open("ShopUI"));
        Play("click shop_close", "click enchant", "click ads_watch");
        Assert.False(Open("AdsUI"));
        Assert.Equal("+ 30,000", Label("WatchedCoins"));
        Assert.Equal("30,000", Label("Coins"));
        Play("click coins_ok");
        Assert.False(Open("WatchedAdsPopUp"));
    }

    [Fact]
    public void SettingsTurnSoundOffForTheNextLaunchAndRate()
    {
        StartAsGuest();
        // Music stops the background audio and effects mutes sound effects. Both settings survive
        // a restart, and a second press turns each back on.
        Play("click settings", "click music", "click effects");
        Assert.False(host.sound.bgmAudioSource.isPlaying);
        Assert.True(host.sound.sfxMuteMode);
        Assert.Contains("[open] https://itunes.apple.com/app/", Output("click rate"));
        Play("click settings_close");
        Assert.False(Open("SettingUI"));

        Restart();
        Assert.False(host.sound.bgmAudioSource.isPlaying);
        Assert.True(host.sound.sfxMuteMode);
        Play("click start", "wait 2", "click settings", "click music", "click effects");
        Assert.True(host.sound.bgmAudioSource.isPlaying);
        Assert.False(host.sound.sfxMuteMode);
    }

    [Fact]
    public void APickedLanguageChangesLabelsAndWeaponNamesAndIsKept()
    {
        StartAsGuest();
        Play("click settings", "click language", "click flag_japanese", "click lang_ok");
        Assert.False(Open("SelectLangPopup"));
        Assert.Equal("設定", Label("SettingTitle"));
        Assert.Equal("+0 冒険の剣", Label("WeaponName"));

        Restart();
        // The chosen language is saved, so the start screen's label is already in Japanese after
        // the restart.
        Assert.Equal("スタート", Label("start label"));
        Play("click start", "wait 2");
        Assert.Equal("+0 冒険の剣", Label("WeaponName"));
    }

    [Fact]
    public void MyInfoOpensAndCloses()
    {
        StartAsGuest();
        Play("click my_info");
        Assert.Equal("My info", Label("MyInfoTitle"));
        Play("click my_info_close");
        Assert.False(Open("MyInfoUI"));
    }

    [Fact]
    public void RankReportsTheScoreAndShowsTheLeaderboard()
    {
        StartAsGuest();
        // A pinned failure scores 30, which the leaderboard shows under the system's user name.
        Pin(false);
        Play("click enchant", "wait 1.3");
        var shown = Output("click rank");
        Assert.Contains("Leaderboard ", shown);
        Assert.Contains(Environment.UserName + ": 30", shown);
    }

    [Fact]
    public void EscapeTwiceWithinThreeSecondsOffersToQuit()
    {
        StartAsGuest();
        // A second Escape 3.1 seconds after the first is too late and opens nothing. The next
        // press, within three seconds of it, opens the exit panel.
        Play("key Escape", "wait 3.1", "key Escape");
        Assert.False(Open("ExitPanel"));
        Play("key Escape");
        Assert.True(Open("ExitPanel"));
        Play("click exit_no");
        Assert.False(Open("ExitPanel"));
        // The three-second wait lets the earlier press lapse before a fresh pair opens the panel
        // again.
        Play("wait 3", "key Escape", "key Escape", "click exit_yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheSimulatorRuns100WeaponsAndLogsAttemptsAndCost()
    {
        var output = Output("click simulate");
        var log = Regex.Match(output, @"COUNT : (\d+) / COST: (\d+)");
        var count = int.Parse(log.Groups[1].Value);
        // Each attempt costs 300, so the logged cost is 300 times the count.
        Assert.Equal(300 * count, int.Parse(log.Groups[2].Value));
        // Weapons 0 to 99 log their odds table on every attempt, so every attempt has one.
        Assert.Equal(count, Regex.Matches(output, " route").Count);
    }
}
