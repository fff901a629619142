/*
 * Shows a loading screen. ShowPanel picks one random tip, raises the UI camera, destroys the
 * listed objects, frees memory and starts an additive async load of the named scene. When the load
 * finishes, LoadAsync shows that scene's baffle panel and tap prompt, then wires the click that
 * opens the lobby or starts the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadPanel : MonoBehaviour
{
	public UILabel loadingLabel;
	public UILabel loadoverLabel;
	public UIEventListener loadOverClickListener;
	public GameObject loadoverDeleteGameObject;
	public List<GameObject> destoryGameObjectList = new List<GameObject> ();
	public GameObject soundGameObject;

	public PromptItems promptItems;
	public Camera uiCamera;
	private string loadLevel;


	private AsyncOperation mAsync;

	// Use this for initialization
	void Start ()
	{
	}
		
	// Update is called once per frame
	void Update ()
	{
	}

	public void ShowPanel (string level)
	{
		loadLevel = level;
		int random = CommonMethod.RandomInt (0, promptItems.loadPromptList.Count-1);
		for(int i = 0 ;i <promptItems.loadPromptList.Count;i++)
		{
			promptItems.loadPromptList[i].SetActive(i == random);
		}
		uiCamera.depth = 99;
		gameObject.SetActive (true);
		while (destoryGameObjectList.Count != 0) {
			Destroy (destoryGameObjectList [0]);
			destoryGameObjectList.RemoveAt (0);
		}
		ZGC ();

		// Clearing isRestart makes GameScene wait for the tap instead of starting in its own
		// Start.
		if (loadLevel == "GameScene") {
			GameScene.isRestart = false;
			UmengControl._UmengControl.InitAd ();
			if(GameData.GetUserLevelStar(20) > 0)
			{
				AdControl._AdControl.ShowSpot();
			}
		}


		StartCoroutine (LoadAsync (level));
	}
		
	IEnumerator LoadAsync (string level)
	{
		mAsync = Application.LoadLevelAdditiveAsync (level);
		yield return mAsync;
		if (loadLevel == "LobbyScene") {
			LobbyScene.Instance.bafflePanel.gameObject.SetActive (true);
			loadoverLabel.text = "点击屏幕返回大厅";
		} else if (loadLevel == "GameScene") {
			GameScene.instance.bafflePanel.gameObject.SetActive (true);
			loadoverLabel.text = "点击屏幕开始游戏";
		}
		loadingLabel.gameObject.SetActive (false);
		loadoverLabel.gameObject.SetActive (true);
		if (soundGameObject != null) {
			Destroy (soundGameObject);
		}
		GameData.PlayGameSound (enSound.BackgroundMusic);
		// The click is hooked only after loading completes, so OnLoadOverClick can use the loaded
		// scene's instance.
		loadOverClickListener.onClick = OnLoadOverClick;

	}
	
	private void OnLoadOverClick (GameObject go)
	{
		Destroy (loadoverDeleteGameObject);
		if (loadLevel == "LobbyScene") {
			LobbyScene.Instance.bafflePanel.StartHide ();
			LobbyScene.Instance.ShowFirstPanel ();
		} else if (loadLevel == "GameScene") {
			GameScene.instance.bafflePanel.StartHide ();
			GameScene.instance.StartGame ();
		}
		ZGC ();
	}
	//垃圾处理
	public static void ZGC ()
	{
		// Unloads unused assets and forces a collection; runs before loading and again after the
		// tap.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

}
