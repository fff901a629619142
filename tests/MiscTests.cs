/*
 * Checks game scripts by running them through the Behind helper, which opens scenes, seeds
 * GameData through an optional setup action and advances frames or seconds. Results are then read
 * from records the tests inspect: GUI.Drawn for text drawn in the last frame,
 * AndroidJavaObject.Calls for native ad calls, Umeng.Analytics.Sent for analytics events and
 * PlayerPrefs for saved keys. Every test begins with Behind.Fresh or Behind.OpenLobby before
 * acting.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Analytics and ads, the analytics sample, debug text, FPS, screen fit, effects, clearing progress.</summary>
public class MiscTests
{
    /// <summary>
    /// Switches the debug box on, renders one frame and returns the first drawn string not ending
    /// in "FPS", so an FPS counter drawn in the same frame is skipped; Find yields null when
    /// nothing else was drawn.
    /// </summary>
    static string Box()
    {
        JMessage.showMessage = true;
        Behind.Frames(1);
        return GUI.Drawn.Find(text => text != null && !text.EndsWith("FPS"));
    }

    [Fact]
    public void AdsStayOffWithoutAnOnlineTypeAndPassEveryRegisteredDataOnceWithOne()
    {
        Behind.OpenLobby();
        UmengControl umeng = UmengControl._UmengControl;
        // No online ad parameter has been set yet, so InitAd fails before any native call.
        Assert.False(umeng.InitAd());
        Umeng.Analytics.OnlineParams["BaiDu91101"] = "NULL";
        Assert.False(umeng.InitAd());
        Assert.Equal(enADType.NULL, umeng.adType);
        Assert.Empty(AndroidJavaObject.Calls);
        // Each failed attempt appends its own line to the debug text, so both messages appear
        // joined by a newline.
        Assert.Equal("未请求到广告参数\n获取到广告参数NULL", Box());

        Umeng.Analytics.OnlineParams["BaiDu91101"] = "APPX";
        Assert.True(umeng.InitAd());
        // InitAd succeeds again, but the expected list holds exactly one AddAdData per registered
        // type, so the second call must not pass the data again.
        Assert.True(umeng.InitAd());
        Assert.Equal(new[] { "AddAdData APPX YOUR_APPX_APP_ID YOUR_APPX_AD_ID", "AddAdData SSP YOUR_SSP_APP_ID YOUR_SSP_AD_ID" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void AnAdTypeWithoutItsDataIsNotedAndShowsTheDebugBox()
    {
        Behind.OpenLobby();
        // Dropping SSP's entry leaves a selectable ad type with no data behind it.
        UmengControl._UmengControl.adDataDict.Remove(enADType.SSP);
        Umeng.Analytics.OnlineParams["BaiDu91101"] = "SSP";
        Assert.False(UmengControl._UmengControl.InitAd());
        // The failure turns showMessage on by itself, without Box, so the next frame draws the
        // box.
        Assert.True(JMessage.showMessage);
        Assert.Empty(AndroidJavaObject.Calls);
        Behind.Frames(1);
        Assert.Contains("获取到广告参数SSP\n未设置SSP广告类型数据！", GUI.Drawn);
        // The failed type is not kept: the spot ad asks again and still shows nothing.
        AdControl._AdControl.ShowSpot();
        Assert.Empty(AndroidJavaObject.Calls);
    }

    [Fact]
    public void LoadingShowsTheSpotAdOnceLevelTwentyHasAStarAndAnAdTypeIsSet()
    {
        Behind.OpenLobby(() => GameData.ChangeUserLevelStar(20, 1));
        Behind.LoadRace(1);
        // The lobby was seeded with a star on level 20, but with no ad type chosen yet, loading
        // issues no showSpot call.
        Assert.DoesNotContain(AndroidJavaObject.Calls, call => call.StartsWith("showSpot"));
        Umeng.Analytics.OnlineParams["BaiDu91101"] = "APPX";
        // Reopening the load panel once APPX is set makes showSpot with that type the last native
        // call.
        GameScene.instance.loadPanel.ShowPanel("GameScene");
        Assert.Equal("showSpot APPX", AndroidJavaObject.Calls[AndroidJavaObject.Calls.Count - 1]);
    }

    [Fact]
    public void TheAnalyticsSampleStartsWithLoggingAndItsButtonsSendLevels()
    {
        Behind.Fresh();
        new GameObject("Example").AddComponent<Example>();
        Behind.Frames(1);
        GUI.Click("StartLevel");
        Behind.Frames(1);
        GUI.Click("FinishLevel");
        Behind.Frames(1);
        // The sample logs its start on its first frame; the exact list shows each button click
        // sent one level event and nothing else was logged.
        Assert.Equal(new[] { "Start app key App Store", "StartLevel your level name", "FinishLevel your level name" }, Umeng.Analytics.Sent);
    }

    [Fact]
    public void DebugTextAddsLinesStartsOverPastAThousandAndIsDrawnOnlyWhenShown()
    {
        Behind.OpenLobby();
        JMessage.AddDebugText("a");
        // DoJMessage on the lobby's JMessage child appends to the same text as the static
        // AddDebugText.
        LobbyScene.Instance.transform.Find("JMessage").GetComponent<JMessage>().DoJMessage("b");
        Behind.Frames(1);
        // showMessage is still off here, so the accumulated text is not drawn.
        Assert.DoesNotContain("a\nb", GUI.Drawn);
        Assert.Equal("a\nb", Box());
        // The thousand x's push the text past a thousand characters, and the next addition leaves
        // only "c".
        JMessage.AddDebugText(new string('x', 1000));
        JMessage.AddDebugText("c");
        Assert.Equal("c", Box());
    }

    [Fact]
    public void FpsStartsFromOneFrameThenAveragesEachTwoSecondsRoundedUp()
    {
        Behind.Fresh();
        // The engine's frame step is global; it is saved here and restored in the finally block so
        // other tests keep their timing.
        float step = Engine.FrameStep;
        try
        {
            Engine.FrameStep = 1 / 32f;
            DisplayFps fps = new GameObject("Fps").AddComponent<DisplayFps>();
            Behind.Frames(1);
            // The first frame already shows a value, taken from that single frame's time.
            Assert.Equal(new[] { "32FPS" }, GUI.Drawn);
            // 64 frames at 1/32 s make two seconds, and the value still shows 32.
            Behind.Frames(63);
            Assert.Equal(new[] { "32FPS" }, GUI.Drawn);
            Behind.Frames(1);
            // The 65th frame closes the first two-second window, and the rounded-up average
            // becomes 33.
            Assert.Equal(new[] { "33FPS" }, GUI.Drawn);
            // With a label assigned, the value is written to the label's text instead of being
            // drawn with GUI.
            fps.displayLabel = new GameObject("Label").AddComponent<UILabel>();
            Engine.FrameStep = 1 / 16f;
            // 32 frames at 1/16 s again make two seconds, giving 16.
            Behind.Frames(32);
            Assert.Equal("16FPS", fps.displayLabel.text);
            Assert.Empty(GUI.Drawn);
        }
        finally
        {
            Engine.FrameStep = step;
        }
    }

    /// <summary>
    /// Sets the screen size, then builds Resize on an inactive object so uiRoot, the camera and the
    /// 60° base field of view are in place before activation runs its startup code.
    /// </summary>
    static Resize Fit(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        GameObject go = new GameObject("Resize");
        go.SetActive(false);
        Resize resize = go.AddComponent<Resize>();
        resize.uiRoot = go.AddComponent<UIRoot>();
        resize.setCamera = go.AddComponent<Camera>();
        resize.currentFOV = 60;
        go.SetActive(true);
        return resize;
    }

    [Fact]
    public void ScreenFitFollowsTheScreensShapeAgainst960By540()
    {
        Behind.Fresh();
        // 800×600 is narrower than 960:540. 720 is 960 ÷ (800/600), and 75.2° is the field of view
        // whose half-angle tangent is tan 30° × 720/540.
        Resize tall = Fit(800, 600);
        Assert.Equal(720, tall.uiRoot.manualHeight);
        Assert.InRange(tall.setCamera.fieldOfView, 75.1f, 75.3f);
        // 1200×540 is wider than 960:540, so the height stays at 540. 49.6° has a half-angle
        // tangent of tan 30° × (960/540) ÷ (1200/540).
        Resize wide = Fit(1200, 540);
        Assert.Equal(540, wide.uiRoot.manualHeight);
        Assert.InRange(wide.setCamera.fieldOfView, 49.5f, 49.7f);
        Resize same = Fit(1920, 1080);
        Assert.Equal(540, same.uiRoot.manualHeight);
        Assert.InRange(same.setCamera.fieldOfView, 59.99f, 60.01f);
    }

    [Fact]
    public void EffectsPromptRisesButtonsSlideAndSpritesPulseAndSettle()
    {
        Behind.OpenLobby();
        PromptPanel prompt = LobbyScene.Instance.promptPanel;
        prompt.ShowPrompt("提示");
        Behind.Seconds(1);
        // One second into the prompt, the label has risen to about y = -10.
        Assert.InRange(prompt.promptLabel.transform.localPosition.y, -11, -8);
        Behind.Seconds(1.5f);
        // By 2.5 seconds the prompt has closed itself and cleared its label.
        Assert.False(prompt.gameObject.activeSelf);
        Assert.Equal(string.Empty, prompt.promptLabel.text);

        Transform button = LobbyScene.Instance.mainPanel.gameSetListener.transform;
        GameObject buttons = button.parent.gameObject;
        buttons.SetActive(false);
        // Toggling the parent off and on restarts the button slide from y = -235.
        buttons.SetActive(true);
        Assert.Equal(-235f, button.localPosition.y);
        Behind.Frames(1);
        Assert.InRange(button.localPosition.y, -235 + 1, -40 - 1);
        Behind.Seconds(0.5f);
        // Half a second is enough for the slide to reach its end at -40.
        Assert.Equal(-40f, button.localPosition.y);
        buttons.SetActive(false);
        // With firstEnter set, re-enabling the parent places the button at its end position
        // without sliding.
        GameData.firstEnter = true;
        buttons.SetActive(true);
        Assert.Equal(-40f, button.localPosition.y);

        Transform pulse = new GameObject("ShanShuo").AddComponent<ShanShuo>().transform;
        float max = 0, min = 2;
        for (int i = 0; i < 100; i++)
        {
            Behind.Frames(1);
            max = Math.Max(max, pulse.localScale.x);
            min = Math.Min(min, pulse.localScale.x);
        }
        // Over 100 frames, the pulse's scale peaks near 1.2 and dips to about 1.0.
        Assert.InRange(max, 1.2f, 1.22f);
        Assert.InRange(min, 0.98f, 1.0f);

        GameObject flash = new GameObject("ShanXian");
        flash.SetActive(false);
        Transform settle = flash.AddComponent<ShanXian>().transform;
        flash.SetActive(true);
        // Enabling the flash sets its scale to 1.2 at once; it then shrinks toward 1.0 within a
        // second.
        Assert.Equal(1.2f, settle.localScale.x);
        Behind.Frames(1);
        Assert.InRange(settle.localScale.x, 1.0f, 1.199f);
        Behind.Seconds(1);
        Assert.InRange(settle.localScale.x, 1.0f, 1.01f);
    }

    [Fact]
    public void ClearingProgressRemovesEverySavedKeyAndReloadsSceneZeroIntoThePackageCheck()
    {
        Behind.OpenLobby(() =>
        {
            GameData.Gold = 500;
            GameData.Run2Count = 2;
            GameData.CarListAdd(4);
            for (byte level = 1; level <= 4; level++)
            {
                GameData.ChangeUserLevelStar(level, 3);
            }
            GameData.CurrentLevel = 5;
            GameData.CheckPageRandomGoldCount(1);
            GameData.GetManXing(1);
            GameData.SetCarLevel(4, 2);
        });
        LobbyScene before = LobbyScene.Instance;
        // ClearGameData reloads scene zero, which stops at the package check and does not return.
        // It runs on a background thread so the test can go on, and the test process can still
        // exit.
        Thread clear = new Thread(GameData.ClearGameData) { IsBackground = true };
        clear.Start();
        // Join timing out after one second confirms the call is still blocked in the reloaded
        // scene.
        Assert.False(clear.Join(1000));
        // The car list key is stored under its EnCrypt form, so it is checked that way.
        foreach (string key in new[] { "userLevels1", "userLevelRandomGoldsList1", "manXing1", "carLevelInfos4-2", "userGold", "currentLevel", "run2", CommonMethod.EnCrypt("userCarList4") })
        {
            Assert.False(PlayerPrefs.HasKey(key), key);
        }
        Assert.True(GameData.firstEnter);
        // The old lobby compares equal to null, as destroyed Unity objects do, so the reload
        // destroyed it.
        Assert.True(before == null);
    }
}
