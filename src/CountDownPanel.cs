/*
 * Shows 3, 2 and 1 one second apart, with a sound for each, then GO. GO sets
 * GameScene.instance.isPlay and starts the race clock, and the panel hides itself one second
 * later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Counts 3, 2, 1, GO before the race starts.
/// </summary>
public class CountDownPanel : MonoBehaviour
{
	public UILabel countLabel;

	/// <summary>
	/// 开始倒计时
	/// </summary>
	public void ShowPanel ()
	{
		gameObject.SetActive (true);
		StartCoroutine (CountDown ());
	}

	IEnumerator CountDown ()
	{
		for (int i = 3; i > 0; i--) {
			countLabel.text = i.ToString ();
			GameData.PlayGameSound (enSound.CountDown);
			yield return new WaitForSeconds (1);
		}
		countLabel.text = "GO";
		GameData.PlayGameSound (enSound.Go);
		GameScene.instance.isPlay = true;
		GameScene.instance.controlPanel.startTime = Time.time;
		yield return new WaitForSeconds (1);
		gameObject.SetActive (false);
	}
}
