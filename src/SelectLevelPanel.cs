/*
 * Lays out one page of level buttons at a time and, when enabled, opens the page that holds the
 * player's current level. Each page change destroys the previous items, rebuilds them from
 * preLevel in a row, then refreshes the page-number sprites and the next/previous buttons.
 * GameCheck prompts for at most one thing, in a fixed order: an affordable new car, then whatever
 * manXingPanel.ShowPanel accepts, then a level the selected car still lacks three stars on.
 * GameData.pageIndex is shared with WenXingPanel, which sets it before calling ShowLevelPage.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectLevelPanel : MonoBehaviour {

    public UIEventListener backLobbyListener;
    public UIEventListener nextListener;
    public UIEventListener previousListener;
    public Transform levelInitTransform;
    public List<UISprite> pageSpriteList = new List<UISprite>();
    public UIEventListener helpListener;
    public Transform manXingGy;
    public UIEventListener manXingListener;

    public GameObject preLevel;
    public GameObject selectRoot;

    /// <summary>
    /// Turn rate that Update applies to manXingGy around z, scaled by frame time so it is per
    /// second.
    /// </summary>
    float Speed = 20;
    /// <summary>
    /// Item i sits at xdif + (i-1) * xWitdh, so the third item is at -330 + 2 * 220 = 110.
    /// </summary>
    float xdif = -330;
    float xWitdh = 220;

    List<GameObject> levelList = new List<GameObject>();
    /// <summary>
    /// Last page number: the next button hides on it, GameCheck scans pages 1 to it, and OnEnable
    /// falls back to it once the current level passes maxLevel.
    /// </summary>
    int PageNumber = 50;

	// Use this for initialization
	void Start () {
        backLobbyListener.onClick = OnBackLobbyClick;
        nextListener.onClick = OnNextClick;
        previousListener.onClick = OnPreviousClick;
        helpListener.onClick = OnHelpClick;
        manXingListener.onClick = OnManXingClick;
	}

    private void ChangeUserLevelStar() {
        for (byte i = 1; i <= 7; i++) {
            GameData.ChangeUserLevelStar(i, 3);
        }
        GameData.CurrentLevel = 8;
    }
    void OnEnable() {
        // The page that holds CurrentLevel. For example, level 9 gives 8/4+1 = 3.
        byte pageNum = (byte)((GameData.CurrentLevel - 1) / GameData.pageLevelCount + 1);
        // A remembered page is kept unless it is unset (0) or lies past the current level's page,
        // so paging back to an earlier page survives re-enabling.
        if (GameData.pageIndex == 0 || GameData.pageIndex > pageNum) {
            // Past level 200, pageNum would exceed the 50 pages, so the last page is used.
            if (GameData.CurrentLevel > GameData.maxLevel) {
                GameData.pageIndex = (byte)PageNumber;
            } else {
                GameData.pageIndex = pageNum;
            }
        }
        ShowLevelPage(GameData.pageIndex);
        GameCheck();
    }
    // Update is called once per frame
	void Update () {
        manXingGy.transform.Rotate(0, 0, Speed * Time.deltaTime);
	}

    public void GameCheck() {
        byte carID = 0;
        clCarData carData = null;
        // Index 0 of carDatas is skipped, so car ids start at 1. carID is reset to 0 to mark a
        // rejected car, so the first affordable car that passes every owned car wins.
        for (byte i = 1; i < GameData.carDatas.Count; i++)  {
            carID = i;
            carData = GameData.carDatas[i];
            if (GameData.Gold < carData.price) {
                continue;
            }
            // A car is rejected if the player owns one with an equal or higher id, or one of the
            // same class.
            for (byte j = 0; j < GameData.GetUserCarList().Count; j++) {
                if (GameData.GetUserCarList()[j] >= i) {
                    carID = 0;
                    break;
                }
                else if (carData.quality == GameData.carDatas[GameData.GetUserCarList()[j]].quality) {
                    carID = 0;
                    break;
                }
            }

            // Showing the new-car offer ends the check, so later steps wait for the next call.
            if (carID != 0) {
                LobbyScene.Instance.wenXingPanel.ShowNewCar(carID);
                return;
            }
        }

        // Each page is offered in turn, and the scan stops at the first one whose ShowPanel
        // returns true.
        for (byte i = 1; i <= PageNumber; i++) {
            if (LobbyScene.Instance.manXingPanel.ShowPanel(i, true)) {
                return;
            }
        }

        // Runs only while isHaveNewCar is set; the No button on WenXingPanel's car-level prompt
        // clears it.
        if (GameData.isHaveNewCar) {
            for (byte i = 1; i < GameData.CurrentLevel; i++) {
                // Only levels below CurrentLevel are checked. Levels already recorded for the
                // selected car are skipped.
                if (GameData.GetUserLevelStar(i) != 3 && !GameData.carLevels[GameData.CurrentSelectCar].Contains(i)) {
                    LobbyScene.Instance.wenXingPanel.ShowCarLevel(i);
                    // Only the first qualifying level is offered.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Public because WenXingPanel also uses it to return to the lobby.
    /// </summary>
    public void OnBackLobbyClick(GameObject temp) {
        gameObject.SetActive(false);
        LobbyScene.Instance.ShowLobby();
    }

    void OnNextClick(GameObject temp) {
        // There is no bound check here; DisplayButtonCheck hides this button on the last page and
        // the previous button on the first page.
        GameData.pageIndex++;
        ShowLevelPage(GameData.pageIndex);
    }
    void OnPreviousClick(GameObject temp) {
        GameData.pageIndex--;
        ShowLevelPage(GameData.pageIndex);
    }
    void OnHelpClick(GameObject temp) {
        LobbyScene.Instance.randomGoldPanel.ShowPanel(selectRoot);
    }
    void OnManXingClick(GameObject temp) {
        LobbyScene.Instance.manXingPanel.ShowPanel(GameData.pageIndex, false);
    }
    void DisplayButtonCheck() {
        // Both buttons are shown first, then at most one is hidden, so with a single page only the
        // previous button would hide.
        previousListener.gameObject.SetActive(true);
        nextListener.gameObject.SetActive(true);

        if (GameData.pageIndex == 1) {
            previousListener.gameObject.SetActive(false);
        }
        else if (GameData.pageIndex == PageNumber) {
            nextListener.gameObject.SetActive(false);
        }
    }

    void OnLevelClick(GameObject temp) {
        // Relies on each level item's GameObject name being its level number; byte.Parse throws on
        // any other name.
        byte levelIndex = byte.Parse(temp.name);
        // Levels above CurrentLevel are still locked.
        if (levelIndex > GameData.CurrentLevel) {
            LobbyScene.Instance.promptPanel.ShowPrompt("挑战前一关并获得至少一星后方可解锁！");
        }
        else {
            LobbyScene.Instance.levelInfoPanel.ShowLevelInfoPanel(levelIndex);
        }
    }

    /// <summary>
    /// page is a 1-based page number. specialLevel makes that level blink; 0 means none, since
    /// levels start at 1.
    /// </summary>
    public void ShowLevelPage(byte page, byte specialLevel = 0) {
        //销毁以前的UI
        foreach (GameObject go in levelList) {
            Destroy(go);
        }
        levelList.Clear();

        // Number of levels before this page. If pageLevelCount were 5, page 3 gives 10, so the
        // items show levels 11 to 15; the byte cast wraps past 255.
        byte initNum = (byte)((page - 1) * GameData.pageLevelCount);
        for (byte i = 1; i <= GameData.pageLevelCount; i++) {
            GameObject goLevel = NGUITools.AddChild(levelInitTransform.gameObject, preLevel);
            goLevel.transform.localPosition = new Vector3(xdif + (i - 1) * xWitdh, 0, 0);
            LevelItem levelItem = goLevel.GetComponent<LevelItem>();
            levelItem.SetLevel((byte)(initNum + i));
            levelItem.levelListener.onClick = OnLevelClick;
            levelList.Add(goLevel);

            // Only the item whose level equals specialLevel blinks, so the default of 0 matches
            // none.
            if (initNum + i == specialLevel) {
                levelItem.StarShanSuo();
            }
        }
        //改变页码的显示
        string pageAssetName = page + "X" + PageNumber.ToString();
        GameData.NumberSprite(pageSpriteList, string.Empty, pageAssetName, true);

        DisplayButtonCheck();
    }
}
