// The host: does Unity's part of starting the game (boot scene, first frame, GameManager.Init), then runs the
// player's commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Boot();
        string line;
        while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Commands.Run(line))
                break;
        }
    }

    /// <summary>Registers the scenes, loads Boot, calls GameManager.Init after the first frame and runs until the title's first frame.</summary>
    public static void Boot()
    {
        StandIn.RegisterScene("Boot", Scenes.Boot);
        StandIn.RegisterScene("Title", Scenes.Title);
        StandIn.RegisterScene("Game", Scenes.Game);
        StandIn.RegisterScene("Infinite", Scenes.Infinite);
        StandIn.LoadScene("Boot");
        StandIn.RunFrames(1);
        GameManager.Instance.Init();
        for (int i = 0; i < 600 && Application.loadedLevelName != "Title"; i++)
            StandIn.RunFrames(1);
        StandIn.RunFrames(1);
    }

    /// <summary>A fresh world: the engine and SDK stand-ins reset, and the game's statics that outlive their objects put back.</summary>
    public static void ResetWorld()
    {
        StandIn.Reset();
        Plugins.Reset();
        TitleManager.isShowMap = TitleManager.isNotice = false;
        EveryplayMenuUI.wasRecord = CoinCollectUI.IsEnable = false;
        GameManager.ChangeStageCallback = GameManager.OpenStageCallback = GameManager.ChangeAnimalCallback = null;
        GameManager.AddCoinCallback = GameManager.SpendCoinCallback = null;
        GameManager.ResetCallback = GameManager.RestoreADsCallback = null;
        GameManager.ShadowCallback = null;
        GameManager.HiddenStageCallback = GameManager.StageSelectCallback = null;
        AdsManager.appLovinListener = null;
    }
}
