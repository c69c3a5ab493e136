/*
 * Xunit tests that drive the game through the GameTest helpers and check its rules from the screen
 * and the managers' state. They cover the odds for each weapon band and grade, the bonus added
 * after failures, the coin save key, badges and bonus coins, the ending that wraps to the first
 * weapon, and the launch language. Outcomes are forced by calling Pin before an enchant click, and
 * a wait follows each click before labels are read.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Cases sit on either side of each band edge (0/1, 19/20, 39/40, 59/60, 79/80, 89/90, 98/99),
    /// with grades spread from 0 to 9.
    /// </summary>
    [Theory]
    [InlineData(0, 9, "45")]
    [InlineData(1, 0, "70")]
    [InlineData(19, 9, "15")]
    [InlineData(20, 0, "60")]
    [InlineData(39, 9, "10")]
    [InlineData(40, 7, "17")]
    [InlineData(59, 1, "45")]
    [InlineData(60, 6, "19")]
    [InlineData(79, 2, "30")]
    [InlineData(80, 8, "12")]
    [InlineData(89, 0, "28")]
    [InlineData(90, 4, "15")]
    [InlineData(98, 0, "19")]
    [InlineData(99, 0, "10")]
    public void EachBandOfWeaponsHasItsOwnOdds(int swordIndex, int grade, string odds)
    {
        StartAsGuest();
        // The odds are set directly through the manager, so only the Probability label is checked,
        // with no enchant played.
        ProbabilityManager.getInstance.SetReinforceProbability(swordIndex, grade, false);
        Assert.Equal(odds, Label("Probability"));
    }

    [Fact]
    public void EachFailureAddsABonusUntilTheNextSuccess()
    {
        StartAsGuest();
        Pin(false);
        Play("click enchant", "wait 1.3");
        Assert.Equal("+ 0.2", Label("BonusPercent"));
        Pin(false);
        Play("click enchant", "wait 1.3");
        // Two failures at 0.2 each give 90.4, which implies base odds of 90 at this starting
        // point.
        Assert.Equal("90.4", Label("Probability"));
        Pin(true);
        Play("click enchant", "wait 1.3");
        // The success moves on to the next grade's odds, 85, and the earlier bonus is no longer
        // added.
        Assert.Equal("85", Label("Probability"));
    }

    [Theory]
    [InlineData(9, "68", "68.2")]
    [InlineData(10, "70", "70.2")]
    public void ASpecialStageCostsTwoPoints(int swordIndex, string odds, string afterFailure)
    {
        StandAt(swordIndex, 0);
        Assert.Equal(odds, Label("Probability"));
        Pin(false);
        Play("click enchant", "wait 1.3");
        // One failure adds the same 0.2 on these stages: 68 becomes 68.2 and 70 becomes 70.2.
        Assert.Equal(afterFailure, Label("Probability"));
    }

    [Theory]
    [InlineData(0, 0, 0, false, 0, 0)]
    [InlineData(2147483647, 99, 9, false, 2147483600, 99)]
    [InlineData(51234, 57, 3, true, 51200, 0)]
    public void TheKeyKeepsCoinsWeaponGradeAndFullClear(int coins, int weapon, int grade, bool clear, int coinsBack, int weaponBack)
    {
        var key = KeyManager.getInstance;
        key.SaveValue1(coins, false);
        key.SaveValue2(weapon);
        key.SaveValue3(grade);
        if (clear)
        {
            key.SaveValue2Clear();
        }
        Assert.Equal(coinsBack, key.LoadValue1(key.ReleaseKey()));
        Assert.Equal((weaponBack, grade, clear), (key.GetValue2(), key.GetValue3(), key.GetValue4()));
    }

    [Fact]
    public void ATamperedKeyLosesItsCoins()
    {
        var key = KeyManager.getInstance;
        key.SaveValue1(50000, false);
        var saved = key.ReleaseKey();
        Assert.Equal(50000, key.LoadValue1(saved));
        // The third character is swapped for rightStr[4]. LoadValue1 then returns 0 instead of the
        // saved coins.
        Assert.Equal(0, key.LoadValue1(saved.Substring(0, 2) + key.rightStr[4] + saved.Substring(3)));
    }

    [Theory]
    [InlineData(19, false, "GetBadgePopUp")]
    [InlineData(29, false, "BonusCoinPopUp")]
    [InlineData(31, true, "BonusCoinPopUp")]
    public void CategoryStagesGiveABadgeOnceThenLikeSpecialStagesBonusCoins(int swordIndex, bool allClear, string popup)
    {
        // Index 19 without a full clear earns a badge. Indexes 29, and 31 after a full clear, pay
        // bonus coins instead.
        StandAt(swordIndex, 9, allClear);
        var coins = CoinManager.getInstance.nowCoin;
        Pin(true);
        Play("click enchant", "wait 1.3", "click observe_end", "wait 0.6");
        Assert.True(Open(popup));
        Assert.False(Open(popup == "GetBadgePopUp" ? "BonusCoinPopUp" : "GetBadgePopUp"));
        // The net change is the 300 spent on the enchant plus the 5000 reward, whichever popup
        // appears.
        Assert.Equal(coins - 300 + 5000, CoinManager.getInstance.nowCoin);
    }

    [Theory]
    [InlineData(19, false, 0)]
    [InlineData(20, false, 1)]
    [InlineData(95, false, 7)]
    [InlineData(96, false, 8)]
    [InlineData(0, true, 9)]
    public void ALaunchShowsTheBadgesEarnedBeforeTheWeapon(int swordIndex, bool allClear, int badges)
    {
        // Badge counts step up at band edges: 0 at 19, 1 at 20, 7 at 95 and 8 at 96. A full clear
        // shows all 9.
        StandAt(swordIndex, 0, allClear);
        Play("click my_info");
        Assert.Equal(badges, host.ui.badges.Count(b => b.activeInHierarchy));
    }

    [Fact]
    public void TheHundredthWeaponEndsTheRoundAndWrapsToTheFirst()
    {
        StandAt(99, 9);
        Pin(true);
        Play("click enchant", "wait 1.3", "click observe_end", "wait 0.6");
        Assert.True(Open("EndingPopUp"));
        Assert.True(host.ui.badges[8].activeSelf);
        Assert.Equal("+0 Adventurer Sword", Label("WeaponName"));
        Play("click ending_ok", "click collection_close");
        Assert.True(Open("RestartPopUp"));
        Play("click restart_ok", "click collection", "click collection_close");
        Assert.False(Open("RestartPopUp"));

        // A relaunch checks that the full clear and the wrap to index 0 were kept.
        Restart();
        Play("click start", "wait 2", "click collection");
        Assert.True(ReinforceManager.getInstance.gameAllClear);
        Assert.Equal(0, ReinforceManager.getInstance.swordIndex);
        Assert.True(host.CanPress("collect100"));
    }

    [Theory]
    [InlineData("ko-KR", "시작", "+0 모험가의 검")]
    [InlineData("de-DE", "Start", "+0 Adventurer Sword")]
    public void AFirstLaunchFollowsTheDeviceLanguageElseEnglish(string culture, string start, string weapon)
    {
        var before = CultureInfo.CurrentUICulture;
        try
        {
            // The UI culture is swapped only for this test and restored in finally, so other tests
            // keep the process culture.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Launch();
            Assert.Equal(start, Label("start label"));
            StartAsGuest();
            Assert.Equal(weapon, Label("WeaponName"));
            // Confirming the language dialog keeps the weapon name in the language chosen at first
            // launch.
            Play("click settings", "click language", "click lang_ok");
            Assert.Equal(weapon, Label("WeaponName"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = before;
        }
    }
}
