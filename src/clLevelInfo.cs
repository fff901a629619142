/*
 * Holds one level's star time limits, star gold rewards, road prefab number and gold value per
 * pickup.
 */
using System.Collections.Generic;
using UnityEngine;

public class clLevelInfo
{
	public byte level;
	
	public Dictionary<byte, byte> levelTimeList = new Dictionary<byte, byte> ();
	
	public Dictionary<byte, int> levelGoldList = new Dictionary<byte, int> ();
	public byte levelRoadID;
	public byte levelGold;
	
	/// <summary>
	/// Star keys are 1 to 3 in both dictionaries.
	/// </summary>
	public clLevelInfo (byte level, byte oneStarTime, byte twoStarTime, byte threeStarTime, int oneStarGold, int twoStarGold, int threeStarGold, byte goldLevel, byte roadLevel)
	{
		this.level = level;

		this.levelTimeList.Add (1,oneStarTime);
		this.levelTimeList.Add (2,twoStarTime);
		this.levelTimeList.Add (3,threeStarTime);

		this.levelGoldList.Add (1,oneStarGold);
		this.levelGoldList.Add (2,twoStarGold);
		this.levelGoldList.Add (3,threeStarGold);

		// Stored under other names: roadLevel becomes levelRoadID, which selects the road prefab,
		// and goldLevel becomes levelGold, which is added for each gold pickup.
		this.levelRoadID = roadLevel;
		this.levelGold = goldLevel;
	}
}
