using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh launch of the game, from cleared preferences, with the menus open.
public abstract class GameTest
{
    protected GameTest()
    {
        Launch(true);
        Program.Run("wait 5");
    }

    // A new start of the app: nothing kept from the last run but, unless cleared, what PlayerPrefs saved.
    protected static void Launch(bool clearPrefs)
    {
        foreach (GameObject go in Host.roots.ToArray()) UnityEngine.Object.DestroyImmediate(go);
        if (clearPrefs) PlayerPrefs.DeleteAll();
        GameData.weaponEquipedNumber = 0;
        GameData.itemsEquipedNumber = 0;
        RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        Program.Start();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // Runs the commands and returns what they printed.
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Program.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static string Cash => Find<PurchaseMenu>().cashValue.text;
}
