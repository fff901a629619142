/*
 * Covers start-up. One test runs the built Host.dll in its own dotnet process with a temporary
 * working folder and expects it to stop at the package check with exit code 1 and "not responding"
 * on standard output. The others open the lobby, or the lobby and then a race, through Behind and
 * check what each scene builds.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: the host stops at the package check; behind it both scenes open.</summary>
public class StartTests
{
    [Fact]
    public void HostStopsAtThePackageCheckAndSaysSo()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardOutput = true,
        };
        // Gives the child process its own PlayerPrefs file inside the temporary folder.
        start.Environment["UNITY_PLAYERPREFS"] = Path.Combine(folder, "prefs.txt");
        using (Process host = Process.Start(start))
        {
            // The output is read to the end before waiting, so a full pipe cannot stall the child;
            // WaitForExit then allows up to 60 seconds.
            string output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(60000));
            Assert.Equal(1, host.ExitCode);
            Assert.Contains("not responding", output);
        }
    }

    [Fact]
    public void LobbyOpensOnTheMainPanelWithTheFirstCarItsStatsAndTheGold()
    {
        Behind.OpenLobby(() => GameData.Gold = 4321);
        LobbyScene lobby = LobbyScene.Instance;
        MainPanel main = lobby.mainPanel;

        Assert.True(main.gameObject.activeSelf);
        Assert.True(lobby.userGoldPanel.gameObject.activeSelf);
        Assert.Equal("4321", lobby.userGoldPanel.userGoldLabel.text);
        // The first car's model is placed under carPosition with the name "0".
        Assert.Equal("0", lobby.carPosition.GetChild(0).name);
        Assert.Equal("H", main.carNameSprite.spriteName);
        // The stats are shown as digit sprite names, read through Behind.Digits.
        Assert.Equal(new[] { "2", "0", "0" }, Behind.Digits(main.maxSpeedSpriteList));
        Assert.Equal(new[] { "5", "dot", "5", "8" }, Behind.Digits(main.speedAddSpriteList));
        Assert.Equal("0金币", main.carPriceLabel.text);
        Assert.False(main.carLock.activeSelf);
        // The first car is unlocked, and its previous-car button is hidden.
        Assert.False(main.previousListener.gameObject.activeSelf);
        // The lobby copy is a model only: no driving script, no wheel colliders.
        Assert.Null(lobby.carPosition.GetChild(0).GetComponent<CarControl>());
    }

    [Fact]
    public void GameSceneLoadsTheChosenLevelsRoadAndCarFollowedByTheCamera()
    {
        Behind.OpenLobby();
        GameScene game = Behind.LoadRace(3);

        // Loading the race destroys the lobby, which now compares equal to null.
        Assert.True(LobbyScene.Instance == null);
        // Level 3 instantiates the road prefab whose clone is named Level13.
        Assert.Equal("Level13(Clone)", game.roadInitPosition.GetChild(0).name);
        Transform car = game.carInitPosition.GetChild(0);
        Assert.Same(game.carControl, car.GetComponent<CarControl>());
        Assert.Same(car, game.smoothFollow.target);
        Assert.Equal(GameData.carDatas[0], game.carControl.carData);
        // Starting a level sends exactly these two analytics entries.
        Assert.Equal(new[] { "StartLevel 3", "Event StartLevelWithCarID host-device;0;3" }, Umeng.Analytics.Sent);
    }
}
