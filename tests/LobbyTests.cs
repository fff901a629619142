/*
 * Drives the lobby as a player would. Each test opens it through Behind.OpenLobby, whose optional
 * action seeds GameData after InitGameData but before LobbyScene loads, so the first panel is
 * built from that data. Behind.Click checks that the listener is on screen, steps one frame, fires
 * onClick and steps another. The tests then read panel visibility, label text, sprite digits,
 * GameData values, saved prefs keys and the analytics events recorded in Umeng.Analytics.Sent.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The lobby's jobs, each from a click through the host's LobbyScene.</summary>
public class LobbyTests
{
    /// <summary>
    /// Read on every use because each OpenLobby or LoadLevel builds a new LobbyScene.
    /// </summary>
    static MainPanel Main
    {
        get { return LobbyScene.Instance.mainPanel; }
    }

    /// <summary>
    /// Only moves forward, one next click per car. A car index at or below the one shown costs just
    /// a frame, and clicking past the last car fails Click's on-screen assertion.
    /// </summary>
    static void ShowCar(byte car)
    {
        while (GameData.CurrentSelectCar < car)
        {
            Behind.Click(Main.nextListener);
        }
        Behind.Frames(1);
    }

    [Fact]
    public void BrowsingShowsEachCarAndHidesTheArrowsAtBothEnds()
    {
        Behind.OpenLobby();
        Behind.Click(Main.nextListener);
        Behind.Frames(1);
        Assert.Equal("1", LobbyScene.Instance.carPosition.GetChild(0).name);
        Assert.Equal("G", Main.carNameSprite.spriteName);
        // Digits lists the active sprites in reverse order, so the maximum speed reads 2, 2, 0
        // from the left.
        Assert.Equal(new[] { "2", "2", "0" }, Behind.Digits(Main.maxSpeedSpriteList));
        Assert.Equal(new[] { "5", "dot", "1", "6" }, Behind.Digits(Main.speedAddSpriteList));
        Assert.Equal("ZhuanXiang_Zhong", Main.carRotateSprite.spriteName);
        Assert.Equal(GameData.carSpecialDescriptions[enCarSpecialType.NULL], Main.carTextLabel.text);
        Assert.Equal("100000金币", Main.carPriceLabel.text);
        // Car 1 is not owned, so the lock and buy button show and start is hidden.
        Assert.True(Main.carLock.activeSelf);
        Assert.True(Main.buyListener.gameObject.activeSelf);
        Assert.False(Main.startListener.gameObject.activeSelf);
        Assert.True(Main.previousListener.gameObject.activeSelf);

        Behind.Click(Main.nextListener);
        Behind.Frames(1);
        Assert.Equal("ZhuanXiang_Gao", Main.carRotateSprite.spriteName);
        // Car 1 shows the middle turning sprite, car 2 the high one and car 9 the low one.
        ShowCar(9);
        Assert.Equal("ZhuanXiang_Di", Main.carRotateSprite.spriteName);
        ShowCar(19);
        Assert.Equal(new[] { "4", "8", "0" }, Behind.Digits(Main.maxSpeedSpriteList));
        // Car 19 is the last car, so its next arrow is hidden.
        Assert.False(Main.nextListener.gameObject.activeSelf);
        Behind.Click(Main.previousListener);
        Behind.Frames(1);
        Assert.Equal("18", LobbyScene.Instance.carPosition.GetChild(0).name);
        Assert.Equal(1, LobbyScene.Instance.carPosition.childCount);
    }

    [Fact]
    public void BuyingIsRefusedForAnOwnedClassOrTooLittleGoldElseSpendsAndSaves()
    {
        // Gold is set before the scene loads so the gold panel and price checks start from 150000.
        Behind.OpenLobby(() => GameData.Gold = 150000);
        ShowCar(1);
        Behind.Click(Main.buyListener);
        Behind.Click(Main.buyDirectListener);
        Assert.Equal("恭喜您购买该赛车成功！", Behind.Prompt());
        // 150000 less car 1's price of 100000 leaves 50000. The label, the owned list, the encoded
        // prefs key, the new-car flag and the "Buy Car1 1 100000" event all follow from this one
        // purchase.
        Assert.Equal(50000, GameData.Gold);
        Assert.Equal("50000", LobbyScene.Instance.userGoldPanel.userGoldLabel.text);
        Assert.Contains((byte)1, GameData.GetUserCarList());
        Assert.True(PlayerPrefs.HasKey(CommonMethod.EnCrypt(GameData.userCarListKey + 1)));
        Assert.True(GameData.isHaveNewCar);
        Assert.Contains("Buy Car1 1 100000", Umeng.Analytics.Sent);
        Assert.True(Main.mainButtons.activeSelf);
        Assert.False(Main.carLock.activeSelf);

        Behind.Click(Main.nextListener);
        Behind.Click(Main.buyListener);
        Behind.Click(Main.buyDirectListener);
        // Car 2 shares class G with the car just bought, so a direct purchase is refused and only
        // a trade-in is offered.
        Assert.Equal("您已拥有G级赛车，请使用同级换购购买！", Behind.Prompt());
        Behind.Click(Main.cancleBuyListener);
        Behind.Click(Main.nextListener);
        Behind.Click(Main.buyListener);
        Behind.Click(Main.buyDirectListener);
        // Car 3 costs more than the 50000 left. Gold and the owned list stay as they were after
        // the first purchase.
        Assert.Equal("您拥有的金币不足！", Behind.Prompt());
        Assert.Equal(50000, GameData.Gold);
        Assert.Equal(new List<byte> { 0, 1 }, GameData.GetUserCarList());
    }

    [Fact]
    public void TradeInGivesTheChosenOwnedCarUpForTheShownOneAtATenth()
    {
        // Cars 3 and 4 are owned before the lobby loads so the trade list for car 5 has exactly
        // two entries.
        Behind.OpenLobby(() =>
        {
            GameData.CarListAdd(3);
            GameData.CarListAdd(4);
            GameData.Gold = 100000;
        });
        ShowCar(5);
        Behind.Click(Main.buyListener);
        Behind.Click(Main.tradeCarListener);
        Behind.Frames(1);
        Assert.Equal("3", LobbyScene.Instance.carPosition.GetChild(0).name);
        // The trade list opens on car 3 with its previous arrow hidden and ends at car 4 with next
        // hidden, so only owned cars of car 5's class are offered.
        Assert.False(Main.previousListener.gameObject.activeSelf);
        Behind.Click(Main.nextListener);
        Behind.Frames(1);
        Assert.Equal("4", LobbyScene.Instance.carPosition.GetChild(0).name);
        Assert.False(Main.nextListener.gameObject.activeSelf);

        Behind.Click(Main.commitTradeListener);
        Assert.Equal("恭喜您换购该赛车成功！", Behind.Prompt());
        // The car shown when committing (4) is the one given up. The owned list becomes 0, 3, 5,
        // and 100000 drops by 70000 to 30000, matching the "Buy Car5 1 70000" event followed by
        // "Event TradeCar".
        Assert.Equal(new List<byte> { 0, 3, 5 }, GameData.GetUserCarList());
        Assert.Equal(30000, GameData.Gold);
        Assert.Equal(new[] { "Buy Car5 1 70000", "Event TradeCar" }, Umeng.Analytics.Sent.GetRange(Umeng.Analytics.Sent.Count - 2, 2));
        Behind.Frames(1);
        Assert.Equal("5", LobbyScene.Instance.carPosition.GetChild(0).name);

        ShowCar(6);
        Behind.Click(Main.buyListener);
        Behind.Click(Main.tradeCarListener);
        // With no owned car of car 6's class, the trade-in button refuses and points to a direct
        // purchase.
        Assert.Equal("您没有同级别的赛车，无法换购，请直接购买！", Behind.Prompt());
    }

    [Fact]
    public void TestDriveWaitsForTheClassLevelsStarThenLoadsLevelZeroWithTheCarOnShow()
    {
        Behind.OpenLobby();
        Behind.Click(Main.shijiaListener);
        // Before level 5 has a star the test drive is refused and no GameScene is loaded.
        Assert.Equal("成功挑战第5关后才能试驾H级赛车！", Behind.Prompt());
        Assert.True(GameScene.instance == null);

        GameData.ChangeUserLevelStar(5, 1);
        ShowCar(2);
        Behind.Click(Main.shijiaListener);
        Behind.Frames(2);
        // A test drive loads level 0 with MainPanel as the panel to return to, which is the same
        // choice Behind.LoadRace makes for level 0.
        Assert.Equal(0, GameData.selectedLevel);
        Assert.Equal(enLobbyPanel.MainPanel, GameData.currentLobbyPanel);
        // Level 0 is built from the Level17 road, and the car driven is the one on show, car 2.
        Assert.Equal("Level17(Clone)", GameScene.instance.roadInitPosition.GetChild(0).name);
        Assert.Equal("2(Clone)", GameScene.instance.carControl.name);
        Assert.Contains("Event ShiJia 2", Umeng.Analytics.Sent);
    }

    [Fact]
    public void SettingsAreAppliedSavedAndReadBackAfterARestart()
    {
        Behind.OpenLobby();
        SetPanel set = LobbyScene.Instance.setPanel;
        AudioSource music = LobbyScene.Instance.backGroundAudioSource;
        Behind.Click(Main.gameSetListener);
        Assert.True(set.gameObject.activeSelf);
        Assert.False(Main.gameObject.activeSelf);

        // Setting sliderValue alone changes nothing. The volume is applied only when
        // onDragFinished runs.
        set.musicSlider.sliderValue = 0.3f;
        set.musicSlider.onDragFinished();
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.isPlaying);
        Behind.Click(set.musicOpenListener);
        Assert.False(music.isPlaying);
        // Turning music off stops playback and shows the slider at 0, but the volume saved is
        // still 0.3, as the reload after Restart shows.
        Assert.Equal(0f, set.musicSlider.sliderValue);
        Behind.Click(set.musicCloseListener);
        Assert.True(music.isPlaying);
        set.soundSlider.sliderValue = 0.4f;
        set.soundSlider.onDragFinished();
        // soundOpenListener turns sound off, which is why soundOn reads false after the restart.
        Behind.Click(set.soundOpenListener);
        Behind.Click(set.heighSprite1Listener);
        // The high-quality button sets quality level 3 and swaps in its second sprite.
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.True(set.heighSprite2Listener.gameObject.activeSelf);
        Behind.Click(set.overSetListener);
        Assert.False(set.gameObject.activeSelf);
        Assert.True(Main.gameObject.activeSelf);

        Behind.Restart();
        Assert.Equal(0.3f, GameData.gameSet.backgroundVolume);
        Assert.True(GameData.gameSet.backgroundSoundOn);
        Assert.Equal(0.4f, GameData.gameSet.soundVolume);
        Assert.False(GameData.gameSet.soundOn);
        Assert.Equal(3, GameData.gameSet.quality);

        Behind.Click(Main.gameSetListener);
        Behind.Click(set.lowSprite1Listener);
        // The low-quality button gives level 2, while the reset below saves 0.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The reset writes the defaults to the store: sound volume 0.7, sound on and quality 0, as
        // the next restart reads back.
        Behind.Click(set.initListener);
        Behind.Restart();
        Assert.Equal(0.7f, GameData.gameSet.soundVolume);
        Assert.True(GameData.gameSet.soundOn);
        Assert.Equal(0, GameData.gameSet.quality);
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogAndConfirmQuits()
    {
        Behind.OpenLobby();
        QuitPanel quit = LobbyScene.Instance.quitPanel;
        // Escape toggles the quit dialog: the first press opens it and the second closes it.
        Behind.Press(KeyCode.Escape);
        Assert.True(quit.gameObject.activeSelf);
        Behind.Press(KeyCode.Escape);
        Assert.False(quit.gameObject.activeSelf);
        Behind.Press(KeyCode.Escape);
        Behind.Click(quit.cancleListener);
        Assert.False(quit.gameObject.activeSelf);
        // Cancel only closes the dialog. The engine's quit flag is set by commit alone.
        Assert.False(Engine.QuitRequested);
        Behind.Press(KeyCode.Escape);
        Behind.Click(quit.commitListener);
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// Returns the names of the level items on the shown page, four per page in the checks below.
    /// </summary>
    static List<string> PageLevels()
    {
        List<string> names = new List<string>();
        Transform levels = LobbyScene.Instance.selectLevelPanel.levelInitTransform;
        for (int i = 0; i < levels.childCount; i++)
        {
            names.Add(levels.GetChild(i).name);
        }
        return names;
    }

    [Fact]
    public void LevelSelectPagesLocksAndOpensTheLevelInfoWhoseStartLoadsTheLevel()
    {
        // Levels 1 to 5 are starred and the current level is 6. Level 5 holds two random
        // multipliers, which the level info panel shows below.
        Behind.OpenLobby(() =>
        {
            for (byte level = 1; level <= 5; level++)
            {
                GameData.ChangeUserLevelStar(level, level == 5 ? (byte)2 : (byte)1);
            }
            GameData.CurrentLevel = 6;
            GameData.SetRandomGoldCount(5, 2);
        });
        SelectLevelPanel select = LobbyScene.Instance.selectLevelPanel;
        Behind.Click(Main.startListener);
        Assert.False(LobbyScene.Instance.sceneRoot.activeSelf);
        // The select panel opens on the page holding the current level, 5 to 8, and hides the
        // lobby's scene root.
        Assert.Equal(new[] { "5", "6", "7", "8" }, PageLevels());
        Assert.Equal(new[] { "2", "X", "5", "0" }, Behind.Digits(select.pageSpriteList));
        Transform seven = select.levelInitTransform.GetChild(2);
        // Level 7 is past CurrentLevel 6, so it is locked while level 6 is open.
        Assert.True(seven.GetComponent<LevelItem>().lockGameObject.activeSelf);
        Assert.False(select.levelInitTransform.GetChild(1).GetComponent<LevelItem>().lockGameObject.activeSelf);

        Behind.Click(select.nextListener);
        Assert.Equal(new[] { "9", "10", "11", "12" }, PageLevels());
        Behind.Click(select.previousListener);
        Behind.Click(select.previousListener);
        // Going back two pages from 9 to 12 lands on 1 to 4, the first page, where the previous
        // arrow is hidden.
        Assert.Equal(new[] { "1", "2", "3", "4" }, PageLevels());
        Assert.False(select.previousListener.gameObject.activeSelf);
        Behind.Click(select.nextListener);

        Behind.Click(select.levelInitTransform.GetChild(2).GetComponent<LevelItem>().levelListener);
        // A locked level shows a prompt instead of its info panel.
        Assert.Equal("挑战前一关并获得至少一星后方可解锁！", Behind.Prompt());

        LevelInfoPanel info = LobbyScene.Instance.levelInfoPanel;
        Behind.Click(select.levelInitTransform.GetChild(0).GetComponent<LevelItem>().levelListener);
        Assert.True(info.gameObject.activeSelf);
        Assert.False(select.selectRoot.activeSelf);
        Assert.Equal("关卡5", info.levleNameLabel.text);
        // The first target time and the third first-win reward belong to level 5. The second star
        // shows as earned and the third does not, since level 5 has 2 stars.
        Assert.Equal("目标：158秒", info.starTimeList[0].text);
        Assert.Equal("首次奖励：1300金币", info.starGoldList[2].text);
        Assert.Equal("2次随机倍率", info.randomGoldLabel.text);
        Assert.True(info.getStarList[1].activeSelf);
        Assert.False(info.getStarList[2].activeSelf);

        // Each help panel returns to the panel it was opened from: info here, and the select root
        // after the help click below.
        Behind.Click(info.randomGoldHelpListener1);
        Assert.True(LobbyScene.Instance.randomGoldPanel.gameObject.activeSelf);
        Assert.False(info.gameObject.activeSelf);
        Behind.Click(LobbyScene.Instance.randomGoldPanel.okButtonListener);
        Assert.True(info.gameObject.activeSelf);
        Behind.Click(info.cancleListener);
        Assert.True(select.selectRoot.activeSelf);

        Behind.Click(select.helpListener);
        Assert.False(select.selectRoot.activeSelf);
        Behind.Click(LobbyScene.Instance.randomGoldPanel.okButtonListener);
        Assert.True(select.selectRoot.activeSelf);

        Behind.Click(select.backLobbyListener);
        Assert.True(Main.gameObject.activeSelf);
        Assert.True(LobbyScene.Instance.sceneRoot.activeSelf);

        Behind.Click(Main.startListener);
        Behind.Click(select.levelInitTransform.GetChild(0).GetComponent<LevelItem>().levelListener);
        // Starting from level info loads level 5 through LoadPanel. It records SelectLevelPanel as
        // the panel to return to, and level 5's road is the Level8 prefab.
        Behind.Click(info.commoitListener);
        Behind.Frames(2);
        Assert.Equal(5, GameData.selectedLevel);
        Assert.Equal(enLobbyPanel.SelectLevelPanel, GameData.currentLobbyPanel);
        Assert.Equal("Level8(Clone)", GameScene.instance.roadInitPosition.GetChild(0).name);
    }

    [Fact]
    public void LevelSelectOffersAnAffordableCarOfANewClassWhichOkShowsInTheLobby()
    {
        // 100000 gold exactly covers car 1, the next class's car, so start opens the new-car offer
        // instead of the level list.
        Behind.OpenLobby(() => GameData.Gold = 100000);
        Behind.Click(Main.startListener);
        WenXingPanel wen = LobbyScene.Instance.wenXingPanel;
        Assert.True(wen.newCarGameObject.activeSelf);
        Assert.False(LobbyScene.Instance.selectLevelPanel.selectRoot.activeSelf);
        Assert.Equal(1, wen.newCarIndex);
        Behind.Click(wen.newCarOkListener);
        Behind.Frames(1);
        Assert.True(Main.gameObject.activeSelf);
        // Ok selects the offered car and shows it in the lobby's main panel.
        Assert.Equal(1, GameData.CurrentSelectCar);
        Assert.Equal("1", LobbyScene.Instance.carPosition.GetChild(0).name);
    }

    [Fact]
    public void AfterANewCarALevelUnderThreeStarsWithItBlinksOnItsPage()
    {
        // Every level up to 9 has 3 stars except level 6, block 1 to 4 is already claimed, and a
        // new car is flagged.
        Behind.OpenLobby(() =>
        {
            for (byte level = 1; level <= 9; level++)
            {
                GameData.ChangeUserLevelStar(level, level == 6 ? (byte)2 : (byte)3);
            }
            GameData.CurrentLevel = 10;
            GameData.GetManXing(1);
            GameData.isHaveNewCar = true;
        });
        WenXingPanel wen = LobbyScene.Instance.wenXingPanel;
        Behind.Click(Main.startListener);
        Assert.True(wen.carLevelGameObject.activeSelf);
        // The prompt names level 6, the one below 3 stars.
        Assert.Equal(6, wen.carLevel);
        Behind.Click(wen.carLevelOkListener);
        SelectLevelPanel select = LobbyScene.Instance.selectLevelPanel;
        Assert.Equal(new[] { "5", "6", "7", "8" }, PageLevels());
        // Ok opens level 6's page with a ShanShuo added to level 6's item only; level 5 beside it
        // has none.
        Assert.NotNull(select.levelInitTransform.GetChild(1).GetComponent<ShanShuo>());
        Assert.Null(select.levelInitTransform.GetChild(0).GetComponent<ShanShuo>());
        Assert.True(select.selectRoot.activeSelf);

        Behind.Click(select.backLobbyListener);
        Behind.Click(Main.startListener);
        Behind.Click(wen.carLevelNoListener);
        // Declining the prompt clears the new-car flag.
        Assert.False(GameData.isHaveNewCar);
    }

    [Fact]
    public void AFullStarBlockPaysItsGoldAndFourBoostsOnceAndTheCountClimbs()
    {
        Behind.OpenLobby(() =>
        {
            for (byte level = 1; level <= 4; level++)
            {
                GameData.ChangeUserLevelStar(level, 3);
            }
            GameData.ChangeUserLevelStar(5, 2);
            GameData.CurrentLevel = 6;
        });
        ManXingPanel man = LobbyScene.Instance.manXingPanel;
        Behind.Click(Main.startListener);
        // A full-star block not yet claimed is shown first when start is clicked.
        Assert.True(man.gameObject.activeSelf);
        Assert.Equal("1-4关满星评级(可领取)", man.levelLabel.text);
        Behind.Click(man.getManXingListener);
        // The reward for levels 1 to 4 is the sum of these four amounts, 1303 gold, together with
        // 4 Run2 boosts.
        int gold = 100 + 200 + 383 + 620;
        Assert.Equal(gold, GameData.Gold);
        Assert.Equal(4, GameData.Run2Count);
        Assert.True(PlayerPrefs.HasKey("manXing1"));
        Assert.False(man.gameObject.activeSelf);
        Behind.Seconds(2);
        // The gold label counts up over time: after 2 seconds it is between 1 and 1302, and after
        // 4 more it shows the full 1303.
        Assert.InRange(int.Parse(LobbyScene.Instance.userGoldPanel.userGoldLabel.text), 1, gold - 1);
        Behind.Seconds(4);
        Assert.Equal(gold.ToString(), LobbyScene.Instance.userGoldPanel.userGoldLabel.text);
        // Once the count ends, nothing added for it is left under the gold panel.
        Assert.Equal(1, LobbyScene.Instance.userGoldPanel.transform.childCount);

        SelectLevelPanel select = LobbyScene.Instance.selectLevelPanel;
        Behind.Click(select.manXingListener);
        // Block 5 to 8 holds 2 of a possible 12 stars, 4 levels times 3, so it cannot be claimed.
        Assert.Equal("5-8关满星评级(2/12)", man.levelLabel.text);
        Assert.False(man.getManXingListener.gameObject.activeSelf);
        Behind.Click(man.commitListener);
        Behind.Click(select.previousListener);
        Behind.Click(select.manXingListener);
        // The claimed block now reads as already claimed, with no claim button.
        Assert.Equal("1-4关满星评级(已领取)", man.levelLabel.text);
        Assert.False(man.getManXingListener.gameObject.activeSelf);

        Behind.Press(KeyCode.Escape);
        Behind.Click(LobbyScene.Instance.quitPanel.commitListener);
        Behind.Restart();
        // The claim is saved: after a restart block 1 is back in manXingList and the lobby no
        // longer offers it.
        Assert.Contains((byte)1, GameData.manXingList);
        Application.LoadLevel("LobbyScene");
        LobbyScene.Instance.ShowFirstPanel();
        Behind.Click(Main.startListener);
        Assert.False(LobbyScene.Instance.manXingPanel.gameObject.activeSelf);
    }

    [Fact]
    public void LoadingShowsOneHintCoversTheNewSceneAndTheTapOpensItsFirstPanel()
    {
        Behind.OpenLobby();
        LoadPanel load = LobbyScene.Instance.loadPanel;
        GameData.currentLobbyPanel = enLobbyPanel.MainPanel;
        load.ShowPanel("GameScene");
        // Exactly one loading hint is active, and the load camera's depth of 99 puts it over the
        // scene that loads beneath it.
        Assert.Single(load.promptItems.loadPromptList, hint => hint.activeSelf);
        Assert.Equal(99f, load.uiCamera.depth);
        Behind.Frames(2);
        GameScene game = GameScene.instance;
        // After two frames GameScene is loaded but hidden behind its baffle panel until the tap.
        Assert.True(game.bafflePanel.gameObject.activeSelf);
        Assert.Equal("点击屏幕开始游戏", load.loadoverLabel.text);
        Assert.False(load.loadingLabel.gameObject.activeSelf);
        Behind.Click(load.loadOverClickListener);
        // The tap destroys the LoadPanel, and a destroyed object compares equal to null through
        // Object's == operator.
        Assert.True(load == null);
        Assert.False(game.bafflePanel.gameObject.activeSelf);
        Assert.True(game.countDownPanel.gameObject.activeSelf);

        // The countdown runs three seconds; 3.1 lets it finish.
        Behind.Seconds(3.1f);
        game.pausePanel.ShowPanel(true);
        Behind.Click(game.pausePanel.lobbyListener);
        Behind.Frames(2);
        // The trip back uses GameScene's own LoadPanel. Its tap shows the lobby's first panel and
        // drops the lobby's baffle.
        LoadPanel back = game.loadPanel;
        Assert.Equal("点击屏幕返回大厅", back.loadoverLabel.text);
        Assert.True(LobbyScene.Instance.bafflePanel.gameObject.activeSelf);
        Behind.Click(back.loadOverClickListener);
        Assert.True(LobbyScene.Instance.mainPanel.gameObject.activeSelf);
        Assert.False(LobbyScene.Instance.bafflePanel.gameObject.activeSelf);
    }
}
