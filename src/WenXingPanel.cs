/*
 * Shows one of two prompts over the level-select screen, a new-car offer or a suggested car level,
 * and hides selectRoot while the prompt is up. ShowNewCar and ShowCarLevel store their argument,
 * hide both prompt roots, then enable the one requested. Every button ends by calling
 * OnNewCarNoClick, which restores selectRoot and hides this panel.
 */
using UnityEngine;

public class WenXingPanel : MonoBehaviour {

    #region NewCar
    public GameObject newCarGameObject;
    public UIEventListener newCarOkListener;
    public UIEventListener newCarNoListener;

    public byte newCarIndex;
    #endregion

    #region CarLevel
    public GameObject carLevelGameObject;
    public UIEventListener carLevelOkListener;
    public UIEventListener carLevelNoListener;

    public byte carLevel;
    #endregion

    // Use this for initialization
    void Start () {
        #region NewCar
        newCarOkListener.onClick = OnNewCarOkClick;
        newCarNoListener.onClick = OnNewCarNoClick;
        #endregion

        #region CarLevel
        carLevelOkListener.onClick = OnCarLevelOKClick;
        carLevelNoListener.onClick = OnCarLevelNoClick;
        #endregion
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    #region NewCar
    void OnNewCarOkClick(GameObject temp) {
        //更改用户正在使用的小车为这辆新车
        OnNewCarNoClick(null);
        // The car switch happens after the prompt closes; OnBackLobbyClick then hides the select
        // panel and shows the lobby.
        GameData.CurrentSelectCar = newCarIndex;

        LobbyScene.Instance.selectLevelPanel.OnBackLobbyClick(null);
    }

    void OnNewCarNoClick(GameObject temp) {
        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(true);
        gameObject.SetActive(false);
    }
    #endregion

    #region CarLevel
    void OnCarLevelOKClick(GameObject temp) {
        // Page holding carLevel. If pageLevelCount were 5, level 12 gives 11/5+1 = 3. Setting
        // pageIndex first keeps the select panel's page buttons in step with the page drawn.
        GameData.pageIndex = (byte)((carLevel - 1) / GameData.pageLevelCount + 1);
        LobbyScene.Instance.selectLevelPanel.ShowLevelPage(GameData.pageIndex, carLevel);
        OnNewCarNoClick(null);
    }

    void OnCarLevelNoClick(GameObject temp) {
        // Clearing the flag stops SelectLevelPanel.GameCheck from offering car levels.
        GameData.isHaveNewCar = false;
        OnNewCarNoClick(null);
    }
    #endregion

    void InitPanel() {
        newCarGameObject.SetActive(false);
        carLevelGameObject.SetActive(false);
    }

    public void ShowNewCar(byte carIndex) {
        newCarIndex = carIndex;
        InitPanel();
        newCarGameObject.SetActive(true);
        gameObject.SetActive(true);

        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(false);
    }

    public void ShowCarLevel(byte level) {
        carLevel = level;
        InitPanel();
        carLevelGameObject.SetActive(true);
        gameObject.SetActive(true);

        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(false);
    }
}
