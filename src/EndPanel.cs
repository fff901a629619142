/*
 * Settles a finished or failed race. ShowPanel builds a list of clEndGold rows, adds their total
 * to GameData.Gold, and updates stars, the unlocked level and the random-gold count in GameData.
 * It then reports the result through UmengControl and fills the fixed rows of endGoldItemList. A
 * failure pays nothing, and level 0 pays only the gold picked up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The end of a race: time, result, and the gold earned line by line.
/// </summary>
public class EndPanel : MonoBehaviour
{
	public UILabel timeLabel;
	public GameObject successGameObject;
	public GameObject failGameObject;
	public List<EndGoldItem> endGoldItemList = new List<EndGoldItem> ();
	public UIEventListener againListener;
	public UIEventListener backLobbyListener;

	// Use this for initialization
	void Start ()
	{
		againListener.onClick = OnAgainClick;
		backLobbyListener.onClick = OnBackLobbyClick;
	}

	/// <summary>
	/// 显示结算界面
	/// </summary>
	public void ShowPanel (float time, bool isFail)
	{
		gameObject.SetActive (true);
		timeLabel.text = time.ToString ("F2") + "秒";
		successGameObject.SetActive (!isFail);
		failGameObject.SetActive (isFail);
		GameData.PlayGameSound (isFail ? enSound.Fail : enSound.Success);

		byte level = GameData.selectedLevel;
		List<clEndGold> endGoldList = new List<clEndGold> ();
		if (isFail) {
			if (level != 0) {
				UmengControl._UmengControl.FailLevel (level.ToString ());
				UmengControl._UmengControl.FailLevelWithCarID (SystemInfo.deviceUniqueIdentifier, GameData.CurrentSelectCar.ToString (), level.ToString ());
			}
		} else if (level == 0) {
			// Test drive: only the coins picked up.
			endGoldList.Add (new clEndGold (GameScene.instance.currentGold, "拾取金币"));
			GameData.Gold = GameData.Gold + GameScene.instance.currentGold;
		} else {
			clLevelInfo levelInfo = GameData.levelInfos [level];
			byte stars = 0;
			for (byte i = 1; i <= 3; i++) {
				// Each threshold is tested on its own. With times of 60, 50 and 40 and a result of
				// 45, the first two pass and give 2 stars.
				if (time <= levelInfo.levelTimeList [i]) {
					stars++;
				}
			}

			clEndGold pickupGold = new clEndGold (GameScene.instance.currentGold, "拾取金币");
			endGoldList.Add (pickupGold);
			// Each star earned for the first time pays its reward once.
			for (int s = GameData.GetUserLevelStar (level) + 1; s <= stars; s++) {
				// With a previous best of 1 star and 3 stars now, rows for stars 2 and 3 are
				// added. No row is added when the result does not beat the best.
				endGoldList.Add (new clEndGold (levelInfo.levelGoldList [(byte)s], s + "星首次奖励"));
			}

			byte randomCount = GameData.GetRandomGoldCount (level);
			if (randomCount > 0) {
				// The multiplier applies only to the picked-up gold row, and one random-gold use
				// is spent.
				pickupGold.goldOddsNumber = GetRandomGoldOdds ();
				GameData.SetRandomGoldCount (level, (byte)(randomCount - 1));
			}

			int totalGold = 0;
			foreach (clEndGold endGold in endGoldList) {
				// Each row is truncated on its own, so 15 gold at odds 1.3 adds 19.
				totalGold += (int)(endGold.goldCount * endGold.goldOddsNumber);
			}
			GameData.Gold = GameData.Gold + totalGold;

			GameData.ChangeUserLevelStar (level, stars);
			// At least one star opens the next level.
			if (stars > 0 && level == GameData.CurrentLevel) {
				GameData.CurrentLevel = (byte)(level + 1);
			}
			GameData.CheckPageRandomGoldCount (level);

			UmengControl._UmengControl.FinishLevel (level.ToString ());
			UmengControl._UmengControl.FinishLevelWithCarID (SystemInfo.deviceUniqueIdentifier, GameData.CurrentSelectCar.ToString (), level.ToString ());
		}

		// Rows past the end of endGoldList are hidden, so a failed race shows none of them.
		for (int i = 0; i < endGoldItemList.Count; i++) {
			if (i < endGoldList.Count) {
				clEndGold endGold = endGoldList [i];
				string goldText = endGold.goldCount.ToString ();
				if (endGold.goldOddsNumber != 1) {
					goldText += "x" + endGold.goldOddsNumber;
				}
				endGoldItemList [i].goldLabel.text = goldText;
				endGoldItemList [i].textLabel.text = endGold.text;
				endGoldItemList [i].gameObject.SetActive (true);
			} else {
				endGoldItemList [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Entry i of goldRateTable is hit with its probability and gives odds 1 + i / 10; no hit keeps 1.
	/// </summary>
	private float GetRandomGoldOdds ()
	{
		// Draws a value from 0 to 0.998 in steps of 0.001 and walks the cumulative table. For
		// example, if the first two entries were 0.5 and 0.3, a draw of 0.6 hits entry 1 and
		// returns odds of 1.1.
		float random = CommonMethod.RandomInt (0, 998) / 1000f;
		float sum = 0;
		for (int i = 0; i < GameData.goldRateTable.Length; i++) {
			sum += GameData.goldRateTable [i];
			if (random < sum) {
				return 1 + i / 10f;
			}
		}
		return 1;
	}

	private void OnAgainClick (GameObject go)
	{
		GameScene.instance.DoRestartGame ();
	}

	private void OnBackLobbyClick (GameObject go)
	{
		GameScene.instance.loadPanel.ShowPanel ("LobbyScene");
	}
}
