using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one helper that begins behind AdControl's package check: it sets up what LobbyScene.Awake's
/// first entry leaves after that check, and drives frames, clicks and keys as the engine would.
/// </summary>
public static class Behind
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "racing-tests-prefs.txt");

    /// <summary>A new start: empty store, empty engine, the game's statics as loaded, the host's registration.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        File.Delete(prefsFile);
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefs.Reload();
        ResetStatics();
        Umeng.Analytics.Sent.Clear();
        Umeng.Analytics.OnlineParams.Clear();
        AndroidJavaObject.Calls.Clear();
        Scenes.Register();
    }

    static Dictionary<FieldInfo, object> loadedStatics;

    /// <summary>The game's static fields as the game first loads them (kept on first use, put back after).</summary>
    static void ResetStatics()
    {
        if (loadedStatics == null)
        {
            loadedStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in new[] { typeof(GameData), typeof(GameScene), typeof(JMessage) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        loadedStatics[field] = field.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in loadedStatics)
        {
            pair.Key.SetValue(null, pair.Value);
        }
    }

    /// <summary>
    /// LobbyScene's first entry after the check: UmengControl made without its constructor,
    /// holding what the constructor sets before the check, the two ad data, InitGameData, first
    /// entry over; then LobbyScene loaded through the host's registration and its first panel shown.
    /// </summary>
    public static void OpenLobby(Action beforeLoad = null)
    {
        Fresh();
        UmengControl umeng = (UmengControl)RuntimeHelpers.GetUninitializedObject(typeof(UmengControl));
        Set(umeng, "key", enChannel.BaiDu91.ToString());
        Set(umeng, "value", "101");
        umeng.adType = enADType.NULL;
        umeng.adDataDict = new Dictionary<enADType, clADData>();
        UmengControl._UmengControl = umeng;
        umeng.AddAdData(enADType.APPX, "YOUR_APPX_APP_ID", "YOUR_APPX_AD_ID");
        umeng.AddAdData(enADType.SSP, "YOUR_SSP_APP_ID", "YOUR_SSP_AD_ID");
        GameData.InitGameData();
        GameData.firstEnter = false;
        if (beforeLoad != null)
        {
            beforeLoad();
        }
        Application.LoadLevel("LobbyScene");
        LobbyScene.Instance.ShowFirstPanel();
        Frames(3);
    }

    /// <summary>The game restarted: statics as loaded and saved progress read back from the file.</summary>
    public static void Restart()
    {
        ResetStatics();
        PlayerPrefs.Reload();
        GameData.InitGameData();
        GameData.firstEnter = false;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / Engine.FrameStep));
    }

    /// <summary>A click as NGUI delivers it, on what a frame has shown: the listener's onClick with its GameObject, then a frame.</summary>
    public static void Click(UIEventListener listener)
    {
        Frames(1);
        Assert.True(listener.gameObject.activeInHierarchy, listener.name + " is not on screen");
        listener.onClick(listener.gameObject);
        Frames(1);
    }

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
    }

    public static string Prompt()
    {
        PromptPanel prompt = LobbyScene.Instance != null ? LobbyScene.Instance.promptPanel : GameScene.instance.promptPanel;
        return prompt.gameObject.activeSelf ? prompt.promptLabel.text : null;
    }

    /// <summary>From the lobby: the level (0 is the test drive) loads through LoadPanel, the tap starts the countdown.</summary>
    public static GameScene LoadRace(byte level)
    {
        GameData.selectedLevel = level;
        GameData.currentLobbyPanel = level == 0 ? enLobbyPanel.MainPanel : enLobbyPanel.SelectLevelPanel;
        LoadPanel load = LobbyScene.Instance.loadPanel;
        load.ShowPanel("GameScene");
        Frames(2);
        Click(load.loadOverClickListener);
        return GameScene.instance;
    }

    /// <summary>LoadRace and the countdown to GO, with the back wheel on the road.</summary>
    public static GameScene Race(byte level = 1)
    {
        GameScene game = LoadRace(level);
        Seconds(3.1f);
        Assert.True(game.isPlay);
        game.carControl.wheelBack.groundCollider = Piece("Road1");
        return game;
    }

    /// <summary>A collider of the loaded road level by name.</summary>
    public static Collider Piece(string name)
    {
        Transform level = GameScene.instance.roadInitPosition.GetChild(0);
        Transform piece = level.Find(name) ?? level.Find("Roads").Find(name);
        return piece == null ? null : piece.GetComponent<Collider>();
    }

    public static List<string> Digits(List<UISprite> sprites)
    {
        List<string> names = new List<string>();
        foreach (UISprite sprite in sprites)
        {
            if (sprite.gameObject.activeSelf)
            {
                names.Insert(0, sprite.spriteName);
            }
        }
        return names;
    }
}
