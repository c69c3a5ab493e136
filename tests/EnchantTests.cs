/*
 * Tests the enchant loop: each enchant costs 300 coins, and a roll fixed by Pin decides success or
 * failure. The weapon grade, score, attempts, sound and sword colour follow from that result.
 * Finishing a weapon leads through the inspect view and the collection to the next weapon. Auto
 * play repeats enchants until it is stopped, a weapon is finished or coins run out. StandAt saves
 * a chosen weapon and grade and restarts, so a test can begin mid-game.
 */
using UnityEngine;
using Xunit;

public class EnchantTests : GameTest
{
    [Fact]
    public void StartMovesTheCameraDownAndAFirstStartGetsItsCoins()
    {
        // Half a second after start the camera is still on its way down, at a height between 3 and
        // 7. By 1.5 seconds it rests at 0.
        Play("click guest_login", "click guest_yes", "click start", "wait 0.5");
        Assert.False(Open("StartUI"));
        Assert.InRange(host.camera.transform.position.y, 3f, 7f);
        Play("wait 1");
        Assert.Equal(0f, host.camera.transform.position.y);
        Assert.True(Open("CoinUI") && Open("MainMenu") && Open("ReinforceUI") && Open("StartCoinPopUp"));
        Assert.Equal("50,000", Label("Coins"));
        Play("click start_coin_ok");
        Assert.False(Open("StartCoinPopUp"));
    }

    [Fact]
    public void EnchantCostsCoinsThenSucceedsOrFailsByTheRoll()
    {
        StartAsGuest();
        Pin(true);
        // At 0.6 seconds the 300 coins are already taken and the slider runs while enchant is
        // blocked. The result shows by 1.3 seconds.
        Play("click enchant", "wait 0.6");
        Assert.Equal("49,700", Label("Coins"));
        Assert.True(host.ui.reinforceSlider.activeSelf);
        Assert.False(host.CanPress("enchant"));
        Play("wait 0.7");
        Assert.Equal("+1 Adventurer Sword", Label("WeaponName"));
        Assert.Equal("50", Label("Score"));
        Assert.Equal("Success!", Label("SuccessMsg"));
        Assert.Equal("success", host.sound.sfxAudioSource.clip.name);
        // Grade 1 gives the sword material a red of 0.1, and grade 4 gives 0.4 in the collection
        // test, so red rises by 0.1 a grade.
        Assert.Equal(0.1f, host.reinforce.swordMat.color.r, 3);

        Pin(false);
        Play("wait 3", "click enchant", "wait 1.3");
        Assert.Equal("+1 Adventurer Sword", Label("WeaponName"));
        // A failure keeps +1 but still scores 30: 50 + 30 = 80.
        Assert.Equal("80", Label("Score"));
        Assert.Equal("Failed", Label("FailMsg"));
        Assert.Equal("fail", host.sound.sfxAudioSource.clip.name);
        Assert.Equal(2, TryCountManager.tryCount);

        // 299 is one coin short of the 300 cost, so enchant opens the ads panel and takes nothing.
        CoinManager.getInstance.nowCoin = 299;
        Play("click enchant");
        Assert.True(Open("AdsUI"));
        Assert.Equal(299, CoinManager.getInstance.nowCoin);
    }

    [Fact]
    public void FinishingAWeaponShowsItThenMovesToTheNext()
    {
        StandAt(0, 9);
        var score = ScoreManager.getInstance.totalScore;
        Pin(true);
        Play("click enchant", "wait 1.3");
        Assert.True(Open("ObserveUI") && Open("SuccessPopUp"));
        // Finishing from grade 9 adds 1000 to the score at once.
        Assert.Equal(score + 1000, ScoreManager.getInstance.totalScore);
        Play("wait 3");
        Assert.False(host.CanPress("enchant"));
        Play("click observe_end", "wait 0.6");
        Assert.Contains("collected: 1;", host.Show());
        Assert.False(Open("GetBadgePopUp") || Open("BonusCoinPopUp"));
        Play("click collection_close");
        Assert.Equal("+0 Elf Sword", Label("WeaponName"));
        Assert.Equal("# 2", Label("Stage"));
        Assert.Equal("70", Label("Probability"));
        Assert.True(host.CanPress("enchant"));
        Assert.True(host.weapon.transform.Find("weapon2").gameObject.activeSelf);
        Assert.False(host.weapon.transform.Find("weapon1").gameObject.activeSelf);
    }

    [Fact]
    public void InspectViewTurnsScalesAndMovesTheWeapon()
    {
        StandAt(0, 9);
        Pin(true);
        Play("click enchant", "wait 3");
        var t = host.weapon.transform;
        var y = t.position.y;
        Play("drag 45");
        // The drag turns the weapon a quarter turn, so its back direction points along +x.
        Assert.Equal(1f, (t.rotation * Vector3.back).x, 2);
        Play("pinch 300", "pinch 300", "pinch 300");
        // Three pinches grow the scale from its resting 10 into the range 22 to 28.1. One pinch
        // back brings it into 16 to 22.1.
        Assert.InRange(t.localScale.x, 22f, 28.1f);
        Play("pinch -300");
        Assert.InRange(t.localScale.x, 16f, 22.1f);
        Play("click move_up");
        Assert.Equal(y + 1.5f, t.position.y, 2);
        Play("click move_down");
        Assert.Equal(y, t.position.y, 2);
        Play("click observe_end");
        Assert.Equal(new Vector3(10, 10, 10), t.localScale);
        Assert.False(Open("ObserveUI"));
    }

    [Fact]
    public void AutoPlayRepeatsUntilStoppedFromItsPopup()
    {
        StartAsGuest();
        Play("click auto", "wait 10");
        Assert.False(host.CanPress("enchant"));
        Assert.True(TryCountManager.tryCount >= 2);
        // Each try takes 300 coins, so after n tries the coins lie between 50,000 - 300n and one
        // more try's cost below that.
        Assert.InRange(CoinManager.getInstance.nowCoin, 49700 - 300 * TryCountManager.tryCount, 50000 - 300 * TryCountManager.tryCount);
        Play("click auto_stop", "click auto_stop_no", "wait 5");
        Assert.False(Open("StopAutoPlayPopUp"));
        Assert.True(AutoPlayManager.useAutoMode);
        // After yes, the try in progress may finish within 3 seconds. From then on the count stays
        // put.
        Play("click auto_stop", "click auto_stop_yes", "wait 3");
        var tries = TryCountManager.tryCount;
        Play("wait 5");
        Assert.False(Open("AutoPlayUI"));
        Assert.Equal(tries, TryCountManager.tryCount);
        Assert.True(host.CanPress("enchant"));
    }

    [Theory]
    [InlineData(9, 50000, "ObserveUI")]
    [InlineData(0, 600, "AdsUI")]
    public void AutoPlayStopsAtAFinishedWeaponOrWithoutCoins(int grade, int coins, string panel)
    {
        // Grade 9 with a pinned success finishes the weapon and stops in the inspect view. 600
        // coins pay for two tries, after which the ads panel stops auto play.
        StandAt(0, grade);
        CoinManager.getInstance.nowCoin = coins;
        Pin(true);
        Play("click auto", "wait 12");
        Assert.False(AutoPlayManager.useAutoMode);
        Assert.True(Open(panel));
    }

    [Fact]
    public void CollectionInspectsACollectedWeaponThenComesBack()
    {
        StandAt(2, 4);
        Play("click collection");
        // collect4, past the current weapon, cannot be pressed.
        Assert.False(host.CanPress("collect4"));
        Play("click collect2", "wait 1.6");
        Assert.True(Open("ObserveUI"));
        Assert.Equal("+10 Elf Sword", host.ui.weaponName.text);
        Assert.True(host.weapon.transform.Find("weapon2").gameObject.activeSelf);
        Play("click observe_end");
        Assert.True(Open("CollectionBoard"));
        Play("click collect3", "wait 1.6", "click observe_end", "click collection_close");
        Assert.Equal("+4 Cursed Sword", Label("WeaponName"));
        Assert.Equal("# 3", Label("Stage"));
        Assert.True(host.weapon.transform.Find("weapon3").gameObject.activeSelf);
        Assert.False(host.weapon.transform.Find("weapon2").gameObject.activeSelf);
        Assert.Equal(0.4f, host.reinforce.swordMat.color.r, 3);
    }

    [Fact]
    public void CoinsWeaponGradeScoreAndAttemptsSurviveARestart()
    {
        StandAt(3, 0);
        Pin(true);
        Play("click enchant", "wait 4.3");
        Pin(false);
        Play("click enchant", "wait 1.3");
        Restart();
        Play("click start", "wait 2");
        // Two tries from 50,000 at 300 each leave 49,400, and 50 for the success plus 30 for the
        // failure make 80.
        Assert.Equal("49,400", Label("Coins"));
        Assert.Equal("+1 Black Sickle", Label("WeaponName"));
        Assert.Equal("60", Label("Probability"));
        Assert.Equal("80", Label("Score"));
        Assert.Equal(2, TryCountManager.tryCount);
        Assert.False(Open("StartCoinPopUp"));
    }
}
