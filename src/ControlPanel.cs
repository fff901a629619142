/*
 * Runs the race HUD from GameScene.instance and GameData. Start wires the boost button and shows
 * the stored boost count and the current gold. Update writes the elapsed whole seconds into the
 * first star item while isPlay is true. A boost lasts run2Time seconds, through a coroutine that
 * sets and then clears carControl.isAddTorque.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The race HUD: race time, star target times, gold and the boost button.
/// </summary>
public class ControlPanel : MonoBehaviour
{
	public float startTime;
	public List<StarItem> starItemList = new List<StarItem> ();
	public GameObject run2GameObject;
	public UIEventListener run2Listener;
	public UILabel run2CountLabel;
	public UILabel goldLabel;

	private float run2Time = 3;

	// Use this for initialization
	void Start ()
	{
		run2Listener.onClick = OnRun2Click;
		run2CountLabel.text = GameData.Run2Count.ToString ();
		goldLabel.text = GameScene.instance.currentGold.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameScene.instance.isPlay) {
			// The cast truncates, so 12.7 seconds since startTime shows as 12. CountDownPanel sets
			// startTime at GO.
			string str = ((int)(Time.time - startTime)).ToString ();
			GameData.NumberSprite (starItemList [0].timeSpriteList, "1-", str, true);
		}
	}

	/// <summary>
	/// 拾取金币
	/// </summary>
	public void PickupGold ()
	{
		GameData.PlayGameSound (enSound.Gold);
		goldLabel.text = GameScene.instance.currentGold.ToString ();
	}

	private void OnRun2Click (GameObject go)
	{
		// An active effect object means a boost is still running, so a second tap is ignored
		// instead of stacking.
		if (!GameScene.instance.isPlay || run2GameObject.activeSelf) {
			return;
		}
		if (GameData.Run2Count <= 0) {
			GameScene.instance.promptPanel.ShowPrompt ("加速道具已用完！");
			return;
		}
		GameData.Run2Count--;
		run2CountLabel.text = GameData.Run2Count.ToString ();
		GameScene.instance.carControl.isAddTorque = true;
		run2GameObject.SetActive (true);
		StartCoroutine (Run2Over ());
	}

	IEnumerator Run2Over ()
	{
		yield return new WaitForSeconds (run2Time);
		GameScene.instance.carControl.isAddTorque = false;
		run2GameObject.SetActive (false);
	}
}
