/*
 * Shows a help popup in place of another panel. ShowPanel remembers and hides the caller's object,
 * and OK hides the popup and reactivates that object.
 */
using UnityEngine;

public class RandomGoldPanel : MonoBehaviour {
    public UIEventListener okButtonListener;

    GameObject showPanelGo;

	void Start () {
        okButtonListener.onClick = OnOkButtonClick;
	}

	void Update () {
	
	}

    void OnOkButtonClick(GameObject go)
    {
        gameObject.SetActive(false);
        if (showPanelGo != null)
        {
            showPanelGo.SetActive(true);
        }
    }

    public void ShowPanel(GameObject go)
    {
        showPanelGo = go;
        go.SetActive(false);
        gameObject.SetActive(true);
    }
}
