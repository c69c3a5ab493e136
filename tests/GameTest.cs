using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch on a new device: no PlayerPrefs, no cloud file, the scripts'
/// static fields as at a first start, and the "Game" scene that the start builds.
/// </summary>
public abstract class GameTest
{
    protected Host host;

    /// <summary>The scripts' static fields as the program first had them.</summary>
    private static readonly (FieldInfo, object)[] firstValues = typeof(ReinforceManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        File.Delete("FirebaseDatabase.json");
        Launch();
    }

    /// <summary>Starts the program again on this device, past the logo.</summary>
    protected void Launch()
    {
        foreach (var (field, value) in firstValues)
        {
            field.SetValue(null, value);
        }
        Engine.Reset();
        Social.Reset();
        Advertisement.Reset();
        UnityPurchasing.TestPurchasesPaid = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(1);
        host = new Host();
        Play("wait 4");
    }

    /// <summary>Quits as the player would, then launches again.</summary>
    protected void Restart()
    {
        Application.Quit();
        Launch();
    }

    protected void Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            host.Execute(command);
        }
    }

    /// <summary>A guest's first start: login as guest, the start button, the start coins taken.</summary>
    protected void StartAsGuest()
    {
        Play("click guest_login", "click guest_yes", "click start", "wait 2", "click start_coin_ok");
    }

    /// <summary>Pins the next roll: 1 (a success at any odds) or 99 (a failure).</summary>
    protected static void Pin(bool success)
    {
        int seed = 0;
        while (new System.Random(seed).Next(1, 100) != (success ? 1 : 99))
        {
            seed++;
        }
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>A guest standing at that weapon and grade: saved by the game's own key, then loaded at a restart.</summary>
    protected void StandAt(int swordIndex, int grade, bool allClear = false)
    {
        StartAsGuest();
        ReinforceManager.getInstance.swordIndex = swordIndex;
        ReinforceManager.getInstance.weaponGrade = grade;
        if (allClear)
        {
            KeyManager.getInstance.SaveValue2Clear();
        }
        KeyManager.getInstance.SaveAllPrefs();
        Restart();
        Play("click start", "wait 2");
    }

    /// <summary>What the console shows while the commands run.</summary>
    protected string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected bool Open(string panel) => host.panels.Single(p => p.name == panel).activeInHierarchy;

    /// <summary>The text of the active label of that name, or null when none is shown.</summary>
    protected static string Label(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)?.GetComponent<UnityEngine.UI.Text>().text;
}
