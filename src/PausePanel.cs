using UnityEngine;

/// <summary>
/// The pause menu: stops the race clock and offers continue, restart, lobby and settings.
/// </summary>
public class PausePanel : MonoBehaviour
{
	public UIEventListener continueListener;
	public UIEventListener restartListener;
	public UIEventListener lobbyListener;
	public UIEventListener setListener;

	private bool isPlay;

	// Use this for initialization
	void Start ()
	{
		continueListener.onClick = OnContineuClick;
		restartListener.onClick = OnRestartClick;
		lobbyListener.onClick = OnLobbyClick;
		setListener.onClick = OnSetClick;
	}

	/// <summary>
	/// 显示或隐藏暂停界面
	/// </summary>
	public void ShowPanel (bool isShow)
	{
		if (isShow) {
			// Already paused (for example from the settings panel): keep the value remembered first.
			if (Time.timeScale != 0) {
				isPlay = GameScene.instance.isPlay;
			}
			GameScene.instance.isPlay = false;
			Time.timeScale = 0;
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
			Time.timeScale = 1;
			GameScene.instance.isPlay = isPlay;
		}
	}

	/// <summary>
	/// 继续游戏
	/// </summary>
	public void OnContineuClick (GameObject go)
	{
		ShowPanel (false);
	}

	private void OnRestartClick (GameObject go)
	{
		ShowPanel (false);
		GameScene.instance.DoRestartGame ();
	}

	private void OnLobbyClick (GameObject go)
	{
		ShowPanel (false);
		GameScene.instance.loadPanel.ShowPanel ("LobbyScene");
	}

	private void OnSetClick (GameObject go)
	{
		// Only the panel is hidden; the clock stays stopped while setting.
		gameObject.SetActive (false);
		GameScene.instance.setPanel.ShowPanel (SetOver);
	}

	private void SetOver ()
	{
		ShowPanel (true);
	}
}
