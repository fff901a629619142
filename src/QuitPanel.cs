/*
 * Asks for confirmation before quitting. Each enable plays the button sound, cancel hides the
 * panel, and confirm calls Application.Quit.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour {
    public UIEventListener cancleListener;
    public UIEventListener commitListener;

	void Start () {
        cancleListener.onClick = OnCancleClick;
        commitListener.onClick = OnCommitClick;
	}

    void OnEnable()
    {
        GameData.PlayGameSound(enSound.ButtonClick);
    }

	void Update () {
	
	}


    void OnCancleClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void OnCommitClick(GameObject go)
    {
        Application.Quit();
    }
}
