using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level on SelectLevelPanel's page: its number, its stars and a lock.
/// </summary>
public class LevelItem : MonoBehaviour
{
	public UIEventListener levelListener;
	public UILabel levelLabel;
	public List<GameObject> starList = new List<GameObject> ();
	public GameObject lockGameObject;

	/// <summary>
	/// 显示关卡
	/// </summary>
	public void SetLevel (byte level)
	{
		levelLabel.text = level.ToString ();
		byte star = GameData.GetUserLevelStar (level);
		for (int i = 0; i < starList.Count; i++) {
			starList [i].SetActive (i < star);
		}
		lockGameObject.SetActive (level > GameData.CurrentLevel);
		// SelectLevelPanel.OnLevelClick parses this name as the level number.
		levelListener.gameObject.name = level.ToString ();
	}

	/// <summary>
	/// 闪烁
	/// </summary>
	public void StarShanSuo ()
	{
		if (gameObject.GetComponent<ShanShuo> () == null) {
			gameObject.AddComponent<ShanShuo> ();
		}
	}
}
