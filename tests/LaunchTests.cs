/*
 * Checks the launch from the logo to the login popup, and a guest login that is kept across a
 * restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LogoFadesInThenGameSceneLoads()
    {
        // Launches again without the base class's four-second wait, so the logo is at about half
        // alpha after 1 second and gone between 3.4 and 3.6.
        PlayerPrefs.DeleteAll();
        Engine.Reset();
        host = new Host();
        Play("wait 1");
        Assert.InRange(host.logo.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Play("wait 2.4");
        Assert.NotNull(host.logo);
        Play("wait 0.2");
        Assert.Null(host.logo);
        Assert.True(Open("LoginPopUp"));
    }

    [Fact]
    public void GuestLoginPlaysOnDeviceDataAndIsKept()
    {
        Play("click guest_login", "click guest_no");
        Assert.True(Open("LoginPopUp"));
        Assert.False(Open("GuestLoginPopUp"));
        Play("click guest_login", "click guest_yes");
        Assert.False(Open("LoginPopUp"));
        Assert.Equal(0, TryCountManager.tryCount);
        Assert.False(File.Exists("FirebaseDatabase.json"));

        Restart();
        Assert.False(Open("LoginPopUp"));
        Assert.False(Open("CloudSyncPopUp"));
        Assert.True(Open("StartUI"));
    }
}
