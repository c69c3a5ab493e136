/*
 * Drives the game's cloud saving end to end, with the cloud copy held as JSON text in
 * FirebaseDatabase.json in the working directory. Tests send host commands through Play, then
 * check labels, open panels and the file's text. Clearing PlayerPrefs and calling Launch while the
 * file stays gives a new device that finds the same cloud copy. Attempt counts written into the
 * file decide which side a merge keeps.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class CloudTests : GameTest
{
    /// <summary>
    /// Read afresh on each use, so assertions see the latest write. File.ReadAllText throws while
    /// no file exists, which is why the offline checks use File.Exists.
    /// </summary>
    private static string Cloud => File.ReadAllText("FirebaseDatabase.json");

    /// <summary>Gives the cloud copy that many attempts.</summary>
    private static void CloudAttempts(int attempts)
    {
        // Only an entry whose value is exactly "0" is replaced, so 7 makes it "7". Any other value
        // leaves the file unchanged.
        File.WriteAllText("FirebaseDatabase.json", Cloud.Replace("\"ZALLAREL_INT\": \"0\"", "\"ZALLAREL_INT\": \"" + attempts + "\""));
    }

    [Fact]
    public void GoogleLoginOfANewPlayerStartsFreshAndIsUploaded()
    {
        Play("click google_login", "wait 2");
        Assert.False(Open("LoginPopUp"));
        Assert.Equal("Syncing...", Label("SyncIcon"));
        Play("wait 1.5");
        Assert.Equal("Sync complete", Label("FinishIcon"));
        Assert.Contains("\"ZALLAREL_INT\": \"0\"", Cloud);
        Play("wait 1", "click start", "wait 2");
        Assert.False(Open("CloudSyncPopUp"));
        Assert.Equal("50,000", Label("Coins"));

        // A restart keeps the Google login, so the login popup is skipped and the sync popup opens
        // at once.
        Restart();
        Assert.False(Open("LoginPopUp"));
        Assert.True(Open("CloudSyncPopUp"));
    }

    [Fact]
    public void WithoutNetworkTheRetryViewStartsTheLoginAgain()
    {
        Play("net off", "click google_login", "wait 1");
        Assert.Equal("No connection", Label("ConnectFailText"));
        Assert.True(host.CanPress("retry"));
        Assert.False(File.Exists("FirebaseDatabase.json"));
        Play("net on", "click retry");
        Assert.Equal("Connecting...", Label("RetryText"));
        Play("wait 4.5");
        Assert.Equal("Sync complete", Label("FinishIcon"));
        Assert.Equal(0, TryCountManager.tryCount);
        Assert.Contains("\"ZALLAREL_INT\": \"0\"", Cloud);
        Play("wait 1", "click start", "wait 2");
        Assert.Equal("50,000", Label("Coins"));
        Assert.Equal(100, host.reinforce.swords.Count);
    }

    [Theory]
    [InlineData(9, "+0 Adventurer Sword", "0")]
    [InlineData(0, "+3 Adventurer Sword", "150")]
    public void TheSideWithMoreAttemptsWins(int cloudAttempts, string weapon, string score)
    {
        Play("click google_login", "wait 5", "click start", "wait 2", "click start_coin_ok");
        // Each round pins a success and waits 4.3 seconds, leaving the device at +3 with three
        // attempts and 150 points. Pin fixes only the next roll, so it is called every round.
        for (int i = 0; i < 3; i++)
        {
            Pin(true);
            Play("click enchant", "wait 4.3");
        }
        // With 9, the cloud has more attempts than the device's three and its +0 state wins. With
        // 0, the device's state does.
        CloudAttempts(cloudAttempts);
        Restart();
        Play("wait 5", "click start", "wait 2");
        Assert.Equal(weapon, Label("WeaponName"));
        Assert.Equal(score, Label("Score"));
        // Afterwards the count lies between the cloud's and 9, and the cloud file holds that same
        // count.
        Assert.InRange(TryCountManager.tryCount, cloudAttempts, 9);
        Assert.Contains("\"ZALLAREL_INT\": \"" + TryCountManager.tryCount + "\"", Cloud);
    }

    [Fact]
    public void AnUnreadableCloudTimesOutToDeviceData()
    {
        File.WriteAllText("FirebaseDatabase.json", "{ not json");
        // The sync gives up between 9.8 and 10.3 seconds after the click.
        Play("click google_login", "wait 9.8");
        Assert.Equal("Syncing...", Label("SyncIcon"));
        Play("wait 0.5");
        Assert.Equal("Cloud unreachable: playing on device data", Label("DBConnectFail"));
        Play("wait 2", "click start", "wait 2");
        Assert.False(Open("CloudSyncPopUp"));
        Assert.Equal("50,000", Label("Coins"));
        Assert.Equal(0, TryCountManager.tryCount);
    }

    [Fact]
    public void AGuestLinksToGoogleFromSettings()
    {
        StartAsGuest();
        Pin(true);
        Play("click enchant", "wait 1.3", "net off", "click settings", "click google_link");
        Assert.Equal("Check your internet connection", Label("InternetToast"));
        Assert.False(File.Exists("FirebaseDatabase.json"));
        Play("net on", "wait 2", "click google_link", "wait 2.5");
        Assert.Equal("Sync complete", Label("FinishIcon"));
        Assert.False(host.CanPress("google_link"));
        Assert.Contains("\"ZALLAREL_SCR\": \"50\"", Cloud);

        // Clearing PlayerPrefs and launching again keeps the cloud file, so a Google login on this
        // fresh device restores the linked progress.
        PlayerPrefs.DeleteAll();
        Launch();
        Play("click google_login", "wait 5", "click start", "wait 2");
        Assert.Equal("+1 Adventurer Sword", Label("WeaponName"));
        Assert.Equal("49,700", Label("Coins"));
    }

    [Fact]
    public void ALinkWhoseCloudWriteFailsShowsTheSaveFailure()
    {
        StartAsGuest();
        // A directory at the file's path makes the cloud write fail. The finally block removes it
        // so no directory is left at that path for later tests.
        Directory.CreateDirectory("FirebaseDatabase.json");
        try
        {
            Play("click settings", "click google_link", "wait 2.5");
            Assert.Equal("Save failed", Label("DBSaveFail"));
            Assert.True(host.CanPress("google_link"));
        }
        finally
        {
            Directory.Delete("FirebaseDatabase.json");
        }
    }

    [Fact]
    public void LinkingTakesTheCloudCopyWithMoreAttempts()
    {
        Play("click google_login", "wait 5");
        CloudAttempts(7);
        PlayerPrefs.DeleteAll();
        Launch();
        // The new guest device has no attempts, so the cloud's 7 wins. That copy was saved at a
        // login that never pressed start, which is why it carries no coins.
        StandAt(0, 2);
        Play("click settings", "click google_link", "wait 2.5");
        Assert.Equal("Sync complete", Label("FinishIcon"));
        Assert.Equal(7, TryCountManager.tryCount);
        Assert.Equal("+0 Adventurer Sword", Label("WeaponName"));
        Assert.Equal("0", Label("Coins"));
    }

    [Fact]
    public void APurchaseInCloudModeIsSavedToTheCloud()
    {
        Play("click google_login", "wait 5", "click start", "wait 2", "click start_coin_ok");
        // Purchases succeed from here on. buy0's 600,000 on top of the 50,000 start coins reaches
        // the cloud, as the fresh device's 650,000 shows.
        UnityPurchasing.TestPurchasesPaid = true;
        Play("click shop", "click buy0");

        PlayerPrefs.DeleteAll();
        Launch();
        Play("click google_login", "wait 5", "click start", "wait 2");
        Assert.Equal("650,000", Label("Coins"));
    }
}
