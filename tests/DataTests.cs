/*
 * Exercises GameData's saved progress end to end. Behind.Fresh clears the prefs file and puts the
 * statics back to their loaded values. A test then changes progress, and Behind.Restart reloads
 * everything from the same file through InitGameData, so each assertion after it checks what was
 * stored rather than what stayed in memory. The CommonMethod tests need no store.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>GameData's saved progress and its rules, and CommonMethod.</summary>
public class DataTests
{
    [Fact]
    public void SavedProgressIsReadBackByInitGameData()
    {
        Behind.Fresh();
        GameData.InitGameData();
        GameData.Gold = 123456;
        GameData.CarListAdd(3);
        GameData.ChangeUserLevelStar(1, 3);
        GameData.ChangeUserLevelStar(2, 1);
        GameData.CurrentLevel = 3;
        GameData.Run2Count = 7;
        // The constructor's argument order, as the assertions after Restart read it back, is
        // background volume, background music on, sound volume, sound on, quality.
        GameData.gameSet = new clGameSet(0.25f, false, 0.5f, true, 3);
        GameData.SaveGameSet();

        // Restart resets the statics before reading, so every value checked below must have come
        // out of the prefs file.
        Behind.Restart();

        Assert.Equal(123456, GameData.Gold);
        Assert.Equal(new List<byte> { 0, 3 }, GameData.GetUserCarList());
        Assert.Equal(3, GameData.GetUserLevelStar(1));
        Assert.Equal(1, GameData.GetUserLevelStar(2));
        Assert.Equal(3, GameData.CurrentLevel);
        Assert.Equal(7, GameData.Run2Count);
        Assert.Equal(0.25f, GameData.gameSet.backgroundVolume);
        Assert.False(GameData.gameSet.backgroundSoundOn);
        Assert.Equal(0.5f, GameData.gameSet.soundVolume);
        Assert.True(GameData.gameSet.soundOn);
        Assert.Equal(3, GameData.gameSet.quality);
        // Gold and the owned cars are not stored as plain text.
        Assert.NotEqual("123456", PlayerPrefs.GetString(GameData.userGoldKey));
        // A car is kept under the car-list key plus its index, and the key itself is encoded
        // (LobbyTests checks EnCrypt(userCarListKey + 1)), so the plain key is absent even for an
        // owned car.
        Assert.False(PlayerPrefs.HasKey(GameData.userCarListKey + 3));
    }

    [Fact]
    public void NewStoreStartsAtLevelOneWithTheFirstCar()
    {
        Behind.Fresh();
        GameData.InitGameData();
        Assert.Equal(1, GameData.CurrentLevel);
        Assert.Equal(0, GameData.Gold);
        Assert.Equal(new List<byte> { 0 }, GameData.GetUserCarList());
        // A new store gives a background volume of 0.7. LobbyTests expects the same value for the
        // sound volume after the settings reset.
        Assert.Equal(0.7f, GameData.gameSet.backgroundVolume);
    }

    [Fact]
    public void UnreadableSavedGoldFallsBackToZero()
    {
        Behind.Fresh();
        // A plain, unencoded value stands in for a corrupt save. InitGameData must read it as 0
        // instead of failing.
        PlayerPrefs.SetString(GameData.userGoldKey, "not gold");
        GameData.InitGameData();
        Assert.Equal(0, GameData.Gold);
    }

    [Fact]
    public void EncodingRoundTripsAndHidesTheText()
    {
        // The empty string and non-ASCII text must both survive the round trip.
        foreach (string text in new[] { "", "userCarList12;金币" })
        {
            Assert.Equal(text, CommonMethod.DeCrypt(CommonMethod.EnCrypt(text)));
        }
        Assert.DoesNotContain("userCarList", CommonMethod.EnCrypt("userCarList12;金币"));
    }

    [Fact]
    public void RandomIntStaysWithinBothBounds()
    {
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            // Across 300 draws both ends are expected to appear, so the upper bound 4 is inclusive
            // as well as the lower bound 2.
            seen.Add(CommonMethod.RandomInt(2, 4));
        }
        Assert.Equal(new HashSet<int> { 2, 3, 4 }, seen);
    }

    [Fact]
    public void PageMultipliersRiseOnlyWithFullStarsAndNoneLeft()
    {
        Behind.Fresh();
        GameData.InitGameData();
        GameData.CurrentLevel = 6;
        byte[] stars = { 3, 3, 3, 2, 3 };
        for (byte level = 1; level <= 5; level++)
        {
            GameData.ChangeUserLevelStar(level, stars[level - 1]);
        }
        // Level 4 has only 2 stars, so the page holding levels 1 to 4 is not complete and level 1
        // keeps 0.
        GameData.CheckPageRandomGoldCount(2);
        Assert.Equal(0, GameData.GetRandomGoldCount(1));

        GameData.ChangeUserLevelStar(4, 3);
        // Passing 2 earlier and 4 here both act on levels 1 to 4, so the argument is a level on
        // the page, not a page number. With level 4 now at 3 stars, all four levels get 1.
        GameData.CheckPageRandomGoldCount(4);
        for (byte level = 1; level <= 4; level++)
        {
            Assert.Equal(1, GameData.GetRandomGoldCount(level));
        }
        // One left on a level holds the page back.
        GameData.SetRandomGoldCount(2, 0);
        GameData.CheckPageRandomGoldCount(1);
        Assert.Equal(0, GameData.GetRandomGoldCount(2));
        Assert.Equal(1, GameData.GetRandomGoldCount(3));
        // A page with a level not yet open stays.
        GameData.CheckPageRandomGoldCount(5);
        Assert.Equal(0, GameData.GetRandomGoldCount(5));
        // The count granted by CheckPageRandomGoldCount survives the restart, so it is saved as
        // well as held in memory.
        Behind.Restart();
        Assert.Equal(1, GameData.GetRandomGoldCount(1));
    }
}
