/*
 * Runs one level. Awake registers the static instance, fills the star time sprites, loads the road
 * prefab and spawns the chosen car under their anchors. Start begins play straight away only when
 * the scene was reloaded by a restart. Other scripts reach this object through instance to play
 * sounds, start the countdown, end the run or warn of wrong-way driving, and DoGameEnd does
 * nothing once isPlay is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameScene : MonoBehaviour
{
	public ControlPanel controlPanel;
	public EndPanel endPanel;
	public PausePanel pausePanel;
	public SetPanel setPanel;
	public BafflePanel bafflePanel;
	public Transform carInitPosition;
	public Transform roadInitPosition;
	public SmoothFollow smoothFollow;
	public LoadPanel loadPanel;
	public CountDownPanel countDownPanel;
	public PromptPanel promptPanel;
	public AlertPanel alertPanel;
	public GameObject restartLoadPanel;
	public DebugPanel debugPanel;

	public Transform gameCamera;

	public AudioSource runAudioSource;
	public AudioSource stopAudioSource;
	public AudioSource shotAudioSource;
	public AudioSource backGroundAudioSource;//背景声音

	public AudioClip buttonClip;
	public AudioClip countdownClip;
	public AudioClip goClip;
	public AudioClip successClip;
	public AudioClip failClip;
	public AudioClip goldClip;

	public CarControl carControl;

	public bool isPlay ;
	public static GameScene instance;
	/// <summary>
	/// Kept encrypted and decrypted on each read, so every change to currentGold goes through
	/// decrypt, parse and encrypt.
	/// </summary>
	private string gold = CommonMethod.EnCrypt ("0");
	public int currentGold {
		get{ return int.Parse (CommonMethod.DeCrypt (gold));}
		set{
			gold = CommonMethod.EnCrypt (value.ToString ());}
	}
	public clLevelInfo  currentLevelInfo;
	/// <summary>
	/// Static so it survives the scene reload; LoadPanel clears it when GameScene is entered from
	/// elsewhere.
	/// </summary>
	public static bool isRestart = false;

	void Awake ()
	{
		// Set first because CreateCurrentCar reaches all its fields through instance.
		instance = this;
		currentLevelInfo = GameData.levelInfos [GameData.selectedLevel];
		if (GameData.selectedLevel != 0) {
			// Star keys run 1 to 3, matching clLevelInfo; level 0 skips the star labels.
			for (byte i = 1; i <= 3; i++) {
				string str = instance.currentLevelInfo.levelTimeList [i].ToString ();
				GameData.NumberSprite (controlPanel.starItemList [i].timeSpriteList, "1-", str, true);
			}

			UmengControl._UmengControl.StartLevel (GameData.selectedLevel.ToString());
			UmengControl._UmengControl.StartLevelWithCarID(SystemInfo.deviceUniqueIdentifier,GameData.CurrentSelectCar.ToString (),GameData.selectedLevel.ToString());

		} else {
			UmengControl._UmengControl.ShiJia(GameData.CurrentSelectCar.ToString ());
		}
		// Loads prefab RoadLevels/Level plus levelRoadID; a missing resource makes Instantiate fail.
		CreateRoadLevel (GameData.levelInfos [GameData.selectedLevel].levelRoadID);

		CreateCurrentCar (GameData.CurrentSelectCar);
		
		
	}


	// Use this for initialization
	void Start ()
	{
		if (isRestart) {
			StartGame ();
			GameData.PlayGameSound (enSound.BackgroundMusic);
		}
		GameData.SetCarLevel (GameData.CurrentSelectCar, GameData.selectedLevel);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape toggles pause only while the in-game control panel is shown.
		if (Input.GetKeyDown (KeyCode.Escape) && controlPanel.gameObject.activeSelf) {
			GameData.PlayGameSound (enSound.ButtonClick);
			if (pausePanel.gameObject.activeSelf) {
				pausePanel.OnContineuClick (null);
			} else {
				pausePanel.ShowPanel (true);
			}
		}
	}

	private void CreateRoadLevel (byte roadLevel)
	{
		GameObject go = Instantiate (Resources.Load ("RoadLevels/Level" + roadLevel), Vector3.zero, Quaternion.identity)as GameObject;
		go.transform.parent = roadInitPosition;
		go.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// 依据等级创建车
	/// </summary>
	/// <param name="level">Level.</param>
	private void CreateCurrentCar (int level)
	{
		// Replaces any car already assigned, then parents the new one to the start anchor and
		// points the camera follow at it.
		if (GameScene.instance.carControl != null) {
			Destroy (GameScene.instance.carControl.gameObject);
		}
		GameObject go = Instantiate (GameData.cachedObject, Vector3.zero, Quaternion.identity) as GameObject;
		GameScene.instance.carControl = go.GetComponent<CarControl> ();
		go.transform.parent = GameScene.instance.carInitPosition;
		go.transform.localPosition = Vector3.zero;
		GameScene.instance.smoothFollow.target = go.transform;
	}
	/// <summary>
	/// 开始游戏
	/// </summary>
	public void StartGame ()
	{
		controlPanel.gameObject.SetActive (true);
		countDownPanel.ShowPanel ();
	}

	/// <summary>
	/// 重新开始游戏
	/// </summary>
	public void DoRestartGame ()
	{
		isRestart = true;
		StartCoroutine (LoadGameSceneBySelf ());
	}
	
	IEnumerator LoadGameSceneBySelf ()
	{
		restartLoadPanel.SetActive(true);
		// Yields one frame so the restart loading panel can appear before the scene reloads.
		yield return 1;
		Application.LoadLevel ("GameScene");
	}

	/// <summary>
	/// 游戏结束调用
	/// </summary>
	public void DoGameEnd (bool isFail)
	{
		if (!isPlay) {
			return;
		}
		
		runAudioSource.Stop ();
		stopAudioSource.Stop ();
		backGroundAudioSource.Stop ();
		isPlay = false;	
		controlPanel.gameObject.SetActive (false);
		
		// Elapsed time is measured from the control panel's startTime.
		endPanel.ShowPanel (Time.time - controlPanel.startTime, isFail);
		
	}

	public void DoErrorDirection ()
	{
		alertPanel.ShowPanel ();
	}

}
