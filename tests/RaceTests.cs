/*
 * Drives a race in GameScene frame by frame while the test stands in for physics. Roll sets the
 * rear wheel's rpm from a speed, Hold presses or releases a key and then runs one frame, and Touch
 * or a sent OnTriggerEnter calls the car's and pieces' handlers directly with a named piece. The
 * tests then read wheel torque and steering, panel states, labels, GameData, played clips and
 * analytics. Most tests start with Behind.OpenLobby, then Behind.Race or Behind.LoadRace for a
 * level.
 */
using UnityEngine;
using Xunit;

/// <summary>The race's jobs through the host's GameScene; the test stands in for the physics engine.</summary>
public class RaceTests
{
    /// <summary>
    /// Any check after Hold sees the frame that followed the key change.
    /// </summary>
    static void Hold(KeyCode key, bool held)
    {
        Input.SetKey(key, held);
        Behind.Frames(1);
    }

    static void Roll(CarControl car, float speed)
    {
        // Converts km/h into wheel rpm. One turn covers 2πr metres, and 60 × 2πr / 1000 is the
        // km/h per rpm. With r = 0.5 m, 50 km/h gives about 265 rpm.
        car.wheelBack.rpm = speed / (60 * car.wheelBack.radius * 2 * Mathf.PI / 1000);
    }

    static void Touch(CarControl car, string piece)
    {
        // Calls the car's collision handler directly, with a Collision built from the named
        // piece's collider.
        car.gameObject.SendMessage("OnCollisionEnter", new Collision(Behind.Piece(piece)));
    }

    /// <summary>
    /// The car's bottom collider, the only part that collects coins.
    /// </summary>
    static Collider Bottom(CarControl car)
    {
        return car.transform.Find("ColliderBottom").GetComponent<Collider>();
    }

    [Fact]
    public void TheTapStartsTheCountdownThenTheClockRunsAndTheHudShowsTheTargets()
    {
        Behind.OpenLobby();
        GameScene game = Behind.LoadRace(1);
        CountDownPanel countDown = game.countDownPanel;
        Assert.Equal("3", countDown.countLabel.text);
        Assert.Contains(game.countdownClip, game.shotAudioSource.playedOneShots);
        Hold(KeyCode.W, true);
        // During the countdown, holding W produces no motor torque.
        Assert.Equal(0f, game.carControl.wheelBack.motorTorque);
        Behind.Seconds(1);
        Assert.Equal("2", countDown.countLabel.text);
        Assert.False(game.isPlay);
        Behind.Seconds(2);
        Assert.Equal("GO", countDown.countLabel.text);
        Assert.Contains(game.goClip, game.shotAudioSource.playedOneShots);
        Assert.True(game.isPlay);
        // The clock's start time is set when GO appears.
        Assert.InRange(Time.time - game.controlPanel.startTime, 0, 0.1f);
        // At rest, the drag term is zero, so full run torque is applied once play begins.
        Assert.Equal(GameData.carDatas[0].runTorque, game.carControl.wheelBack.motorTorque);
        Hold(KeyCode.W, false);

        // Each star row shows its target time as digit sprite names, read through Behind.Digits.
        Assert.Equal(new[] { "1-1", "1-5", "1-0" }, Behind.Digits(game.controlPanel.starItemList[1].timeSpriteList));
        Assert.Equal(new[] { "1-9", "1-2" }, Behind.Digits(game.controlPanel.starItemList[3].timeSpriteList));
        Behind.Seconds(2);
        Assert.Equal(new[] { "1-2" }, Behind.Digits(game.controlPanel.starItemList[0].timeSpriteList));
        Behind.Seconds(1);
        // The countdown panel hides about a second after GO.
        Assert.False(countDown.gameObject.activeSelf);
    }

    [Fact]
    public void KeysDriveBrakeReverseSteerAndLetTheCarRoll()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race();
        CarControl car = game.carControl;
        clCarData data = car.carData;

        Roll(car, 50);
        Hold(KeyCode.W, true);
        // The drag is the car's derived current speed raised to lostSpeed, taken after the frame
        // so it matches what the car used.
        float drag = Mathf.Pow(car.carCurrentSpeed, data.lostSpeed);
        Assert.Equal(data.runTorque - drag, car.wheelBack.motorTorque, 3);
        Assert.True(game.runAudioSource.isPlaying);
        car.isAddTorque = true;
        Behind.Frames(1);
        // The boost multiplies only the run torque by 1.5; the drag is still subtracted in full.
        Assert.Equal(data.runTorque * 1.5f - drag, car.wheelBack.motorTorque, 3);
        car.isAddTorque = false;
        Hold(KeyCode.W, false);
        // No key: above 20 km/h a small reverse torque, below it the drag brakes.
        Assert.Equal(-drag / 4, car.wheelBack.motorTorque, 3);
        Assert.Equal(0f, car.wheelBack.brakeTorque);

        Hold(KeyCode.S, true);
        // Braking while rolling applies a fixed brake torque of 50.
        Assert.Equal(50f, car.wheelBack.brakeTorque);
        Assert.True(game.stopAudioSource.isPlaying);
        Roll(car, 0);
        Behind.Frames(1);
        // Once the car is at rest, holding S switches to a reverse torque of -80 and releases the
        // brake.
        Assert.Equal(-80f, car.wheelBack.motorTorque);
        Assert.Equal(0f, car.wheelBack.brakeTorque);
        Hold(KeyCode.S, false);
        Roll(car, 10);
        Behind.Frames(1);
        Assert.Equal(0f, car.wheelBack.motorTorque);
        // Below 20 km/h with no key, there is no motor torque, and the brake equals the drag at 20
        // km/h rather than at the current 10.
        Assert.Equal(Mathf.Pow(20, data.lostSpeed), car.wheelBack.brakeTorque, 3);

        Roll(car, 0);
        Hold(KeyCode.A, true);
        // At rest, full steering is ±20° on both front wheels.
        Assert.Equal(-20f, car.wheelL.steerAngle);
        Assert.Equal(-20f, car.wheelR.steerAngle);
        Hold(KeyCode.A, false);
        Assert.Equal(0f, car.wheelL.steerAngle);
        Roll(car, 120);
        Hold(KeyCode.D, true);
        // At 120 km/h the steering angle is reduced from the full 20°, and the front wheel's
        // parent turns with it.
        Assert.InRange(car.wheelL.steerAngle, 1f, 19f);
        Assert.Equal(Quaternion.Euler(0, car.wheelL.steerAngle, 0), car.wheelLTransform.parent.localRotation);
        // In the air the body yaws instead.
        car.wheelBack.groundCollider = null;
        car.TurnInit();
        Behind.Frames(1);
        // In the air, holding D leaves the front wheels straight.
        Assert.Equal(0f, car.wheelL.steerAngle);
        Assert.NotEqual(Quaternion.identity, car.transform.localRotation);
        Hold(KeyCode.D, false);
    }

    [Fact]
    public void ABoostSpendsOneRaisesTheTorqueForItsTimeAndIsRefusedWithNoneLeft()
    {
        Behind.OpenLobby(() => GameData.Run2Count = 1);
        GameScene game = Behind.Race();
        ControlPanel control = game.controlPanel;
        Assert.Equal("1", control.run2CountLabel.text);
        // One click spends the single boost, updates the count label and turns the boost flag and
        // its indicator on.
        Behind.Click(control.run2Listener);
        Assert.Equal(0, GameData.Run2Count);
        Assert.Equal("0", control.run2CountLabel.text);
        Assert.True(game.carControl.isAddTorque);
        Assert.True(control.run2GameObject.activeSelf);
        Hold(KeyCode.W, true);
        Assert.Equal(GameData.carDatas[0].runTorque * 1.5f, game.carControl.wheelBack.motorTorque, 3);
        Assert.True(game.carControl.run2EffectGameObject.activeSelf);
        // The boost lasts three seconds, after which the flag, indicator and effect all turn off.
        Behind.Seconds(3);
        Assert.False(game.carControl.isAddTorque);
        Assert.False(control.run2GameObject.activeSelf);
        Assert.False(game.carControl.run2EffectGameObject.activeSelf);
        Hold(KeyCode.W, false);

        Behind.Click(control.run2Listener);
        // With no boosts left, the click only shows a prompt.
        Assert.Equal("加速道具已用完！", Behind.Prompt());
        Assert.False(game.carControl.isAddTorque);
    }

    [Fact]
    public void OnlyTheBottomColliderPicksACoinUpOnceForTheLevelsValue()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race(6);
        GameObject coin = Behind.Piece("Gold1").gameObject;
        // A wheel entering the coin's trigger is ignored.
        coin.SendMessage("OnTriggerEnter", game.carControl.wheelBack);
        Assert.Equal(0, game.currentGold);
        coin.SendMessage("OnTriggerEnter", Bottom(game.carControl));
        // On level 6 a coin is worth 2; the count label and a pickup sound follow.
        Assert.Equal(2, game.currentGold);
        Assert.Equal("2", game.controlPanel.goldLabel.text);
        Assert.Contains(game.goldClip, game.shotAudioSource.playedOneShots);
        // Comparing equal to null shows the coin was destroyed, so it cannot be collected twice.
        Assert.True(coin == null);
    }

    [Fact]
    public void RoadAgainstItsDirectionShowsTheAlertButTheBridgeNever()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race();
        CarControl car = game.carControl;
        Touch(car, "Road1");
        Touch(car, "Road2");
        // Passing Road1 then Road2 while facing forward raises no alert.
        Assert.False(game.alertPanel.gameObject.activeSelf);

        car.transform.localRotation = Quaternion.Euler(0, 180, 0);
        Touch(car, "Bridge");
        // The bridge never raises the alert, even with the car turned around.
        Assert.False(game.alertPanel.gameObject.activeSelf);
        Touch(car, "Road2");
        Assert.True(game.alertPanel.gameObject.activeSelf);
        Behind.Seconds(1.5f);
        Touch(car, "Road1");
        Behind.Seconds(1.5f);
        // A second wrong-way touch keeps the alert up past the time the first one would have run
        // out.
        Assert.True(game.alertPanel.gameObject.activeSelf);
        Behind.Seconds(0.6f);
        // The alert is gone 2.1 seconds after the last wrong-way touch, and the race goes on.
        Assert.False(game.alertPanel.gameObject.activeSelf);
        Assert.True(game.isPlay);
    }

    [Fact]
    public void OverTwoSecondsOnTheTerrainLosesUnlessTheRoadIsTouchedAgain()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race();
        WheelCollider wheel = game.carControl.wheelBack;
        wheel.groundCollider = Behind.Piece("Terrain");
        Behind.Seconds(1.5f);
        wheel.groundCollider = Behind.Piece("Road2");
        // Touching the road again resets the terrain timer, so the next 1.5 seconds on terrain
        // still leave the race running.
        Behind.Seconds(0.2f);
        wheel.groundCollider = Behind.Piece("Terrain");
        Behind.Seconds(1.5f);
        Assert.True(game.isPlay);
        Behind.Seconds(1);
        // 2.5 seconds on terrain without a break exceed the two-second limit and end the race as a
        // loss.
        Assert.False(game.isPlay);
        Assert.True(game.endPanel.failGameObject.activeSelf);
        Assert.False(game.controlPanel.gameObject.activeSelf);
        Assert.Contains(game.failClip, game.shotAudioSource.playedOneShots);
        Assert.Equal(0, GameData.Gold);
        Assert.Equal(0, GameData.GetUserLevelStar(1));
        // A loss pays nothing, records no star and sends two analytics entries. The event's value
        // joins a device identifier, the car ID and the level with semicolons.
        Assert.Equal(new[] { "FailLevel 1", "Event FailLevelWithCarID host-device;0;1" }, Umeng.Analytics.Sent.GetRange(Umeng.Analytics.Sent.Count - 2, 2));
    }

    [Fact]
    public void TheFinishPaysCoinsAndNewStarsOpensTheNextLevelAndAgainRestartsAtOnce()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race(1);
        CarControl car = game.carControl;
        Behind.Piece("Gold1").gameObject.SendMessage("OnTriggerEnter", Bottom(car));
        Behind.Piece("Gold2").gameObject.SendMessage("OnTriggerEnter", Bottom(car));
        Behind.Seconds(100);
        Touch(car, "DT14_Finish");
        EndPanel end = game.endPanel;
        Assert.True(end.successGameObject.activeSelf);
        // Two coins on level 1 make the pickup total 2. The finish adds two more rewards, for 2102
        // in all, and records two stars after 100 seconds.
        Assert.Equal(2 + 2000 + 100, GameData.Gold);
        Assert.Equal(2, GameData.GetUserLevelStar(1));
        Assert.Equal(2, GameData.CurrentLevel);
        Assert.Equal("拾取金币", end.endGoldItemList[0].textLabel.text);
        Assert.Equal("2", end.endGoldItemList[0].goldLabel.text);
        Assert.Equal("2星首次奖励", end.endGoldItemList[2].textLabel.text);
        Assert.False(end.endGoldItemList[3].gameObject.activeSelf);
        Assert.Equal(new[] { "FinishLevel 1", "Event FinishLevelWithCarID host-device;0;1" }, Umeng.Analytics.Sent.GetRange(Umeng.Analytics.Sent.Count - 2, 2));
        Assert.Contains(game.successClip, game.shotAudioSource.playedOneShots);
        Touch(car, "DT14_Finish");
        // A second touch of the finish pays nothing more.
        Assert.Equal(2102, GameData.Gold);

        // Again: the scene reloads and counts down at once; a multiplier left is drawn and spent.
        GameData.SetRandomGoldCount(1, 1);
        Behind.Click(end.againListener);
        Behind.Frames(1);
        game = GameScene.instance;
        // After Again, the reloaded scene shows its countdown straight away, without waiting for a
        // tap.
        Assert.True(game.countDownPanel.gameObject.activeSelf);
        Behind.Seconds(3.1f);
        car = game.carControl;
        // The reloaded car is a new object, so its ground collider is set again here.
        car.wheelBack.groundCollider = Behind.Piece("Road1");
        for (int i = 1; i <= 3; i++)
        {
            Behind.Piece("Gold" + i).gameObject.SendMessage("OnTriggerEnter", Bottom(car));
        }
        Behind.Seconds(50);
        Touch(car, "DT14_Finish");
        string coins = game.endPanel.endGoldItemList[0].goldLabel.text;
        // The coin label reads "3" when no multiplier was applied, or ends in "x" and the
        // multiplier. For "3x2.5", odds are 2.5 and the coins pay (int)7.5 = 7, so gold becomes
        // 2102 + 7 + 500 = 2609.
        float odds = coins == "3" ? 1 : float.Parse(coins.Split('x')[1]);
        Assert.InRange(odds, 1, 10.8f);
        Assert.Equal(2102 + (int)(3 * odds) + 500, GameData.Gold);
        Assert.Equal("3星首次奖励", game.endPanel.endGoldItemList[1].textLabel.text);
        // The multiplier is consumed by the run.
        Assert.Equal(0, GameData.GetRandomGoldCount(1));
        // Level 2 was already open, so a better result on level 1 does not move CurrentLevel.
        Assert.Equal(2, GameData.CurrentLevel);

        // Gold, stars and the current level survive a full restart, so they are saved.
        Behind.Restart();
        Assert.Equal(2102 + (int)(3 * odds) + 500, GameData.Gold);
        Assert.Equal(3, GameData.GetUserLevelStar(1));
        Assert.Equal(2, GameData.CurrentLevel);
    }

    [Fact]
    public void EscapePausesTheClockAndControlsAndSettingsComeBackToThePause()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race();
        PausePanel pause = game.pausePanel;
        Behind.Frames(1);
        Behind.Press(KeyCode.Escape);
        Assert.True(pause.gameObject.activeSelf);
        float time = Time.time;
        Hold(KeyCode.W, true);
        Behind.Frames(5);
        // While paused, Time.time stands still and a held W produces no torque.
        Assert.Equal(time, Time.time);
        Assert.Equal(0f, game.carControl.wheelBack.motorTorque);

        Behind.Click(pause.setListener);
        Assert.True(game.setPanel.gameObject.activeSelf);
        Assert.False(pause.gameObject.activeSelf);
        Behind.Press(KeyCode.Escape);
        // Escape is pressed twice while settings are open, then the settings' close button still
        // lands on the pause panel with play stopped.
        Behind.Press(KeyCode.Escape);
        Behind.Click(game.setPanel.overSetListener);
        Assert.True(pause.gameObject.activeSelf);
        Assert.False(game.isPlay);
        time = Time.time;
        Behind.Frames(5);
        Assert.Equal(time, Time.time);

        Behind.Press(KeyCode.Escape);
        Assert.False(pause.gameObject.activeSelf);
        Behind.Frames(1);
        // Leaving the pause with Escape restarts time, and the W still held drives again.
        Assert.True(Time.time > time);
        Assert.Equal(GameData.carDatas[0].runTorque, game.carControl.wheelBack.motorTorque);
        Hold(KeyCode.W, false);
        Behind.Press(KeyCode.Escape);
        Behind.Click(pause.continueListener);
        Assert.True(game.isPlay);
        // Continue restores play and a time scale of 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackToTheLobbyAfterALevelOpensLevelSelect()
    {
        Behind.OpenLobby();
        GameScene game = Behind.Race(1);
        // Ends the race as a win by sending DoGameEnd directly, so the end panel appears without
        // driving.
        game.gameObject.SendMessage("DoGameEnd", true);
        Behind.Click(game.endPanel.backLobbyListener);
        Behind.Frames(2);
        Assert.True(GameScene.instance == null);
        // The old scene's load panel reference is still used after GameScene.instance has gone
        // null. Its click opens the lobby on level select instead of the main panel.
        Behind.Click(game.loadPanel.loadOverClickListener);
        Assert.True(LobbyScene.Instance.selectLevelPanel.gameObject.activeSelf);
        Assert.False(LobbyScene.Instance.mainPanel.gameObject.activeSelf);
    }
}
