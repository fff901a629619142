/*
 * Shows the details of one level and lets the player start it. ShowLevelInfoPanel fills in the
 * level name, the time target and first-clear gold for each star from GameData.levelInfos, and
 * colours the rows the player has already earned green. It then hides the level-select root and
 * shows itself, and the cancel button reverses that swap. Confirming stores the shown level in
 * GameData and asks the load panel to open GameScene. The help buttons hand this panel to
 * RandomGoldPanel, which hides it until that popup's OK button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfoPanel : MonoBehaviour
{
    public UILabel levleNameLabel;
    public UIEventListener cancleListener;
    public UIEventListener commoitListener;
    public UILabel randomGoldLabel;
    public UIEventListener randomGoldHelpListener1;
    public UIEventListener randomGoldHelpListener2;

    public List<UILabel> starTimeList = new List<UILabel>();
    public List<UILabel> starGoldList = new List<UILabel>();

    public List<UITexture> starXianList = new List<UITexture>();

    public List<GameObject> getStarList = new List<GameObject>();

    /// <summary>
    /// Level index last passed to ShowLevelInfoPanel; it is written to GameData.selectedLevel on
    /// confirm.
    /// </summary>
    byte showLevelIndex;

    void Start()
    {
        cancleListener.onClick = OnCancleClick;
        commoitListener.onClick = OnCommoitClick;
        randomGoldHelpListener1.onClick = randomGoldHelpListener2.onClick = OnRandomGoldHelpClick;
    }

    void Update()
    {

    }

    void OnCancleClick(GameObject go)
    {
        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnCommoitClick(GameObject go)
    {
        GameData.selectedLevel = showLevelIndex;
        // Records that the lobby should open on the level-select panel, the value
        // LobbyScene.ShowFirstPanel branches on.
        GameData.currentLobbyPanel = enLobbyPanel.SelectLevelPanel;
        LobbyScene.Instance.loadPanel.ShowPanel("GameScene");
    }

    void OnRandomGoldHelpClick(GameObject go)
    {
        // Passing this panel's object lets RandomGoldPanel hide it now and reactivate it when its
        // OK button is clicked.
        LobbyScene.Instance.randomGoldPanel.ShowPanel(gameObject);
    }


    public void ShowLevelInfoPanel(byte index)
    {
        showLevelIndex = index;
        levleNameLabel.text = "关卡" + index;
        for (byte i = 0; i < 3; i++)
        {
            // levelTimeList and levelGoldList are keyed by star count 1 to 3, while the UI lists
            // are indexed 0 to 2.
            byte starIndex = (byte)(i + 1);
            starTimeList[i].text = "目标：" + GameData.levelInfos[index].levelTimeList[starIndex] + "秒";
            starGoldList[i].text = "首次奖励：" + GameData.levelInfos[index].levelGoldList[starIndex] + "金币";
        }
        randomGoldLabel.text = GameData.GetRandomGoldCount(showLevelIndex) + "次随机倍率";

        for (int i = 0; i < getStarList.Count; i++)
        {
            // Stars are earned in order. With 2 stars, rows 0 and 1 show their star mark in green
            // (0, 0.59, 0), and row 2 stays white without a mark.
            if (i < GameData.GetUserLevelStar(index))
            {
                getStarList[i].SetActive(true);
                starTimeList[i].color = new Color(0, 0.59f, 0);
                starGoldList[i].color = new Color(0, 0.59f, 0);
                starXianList[i].color = new Color(0, 0.59f, 0);
            }
            else
            {
                getStarList[i].SetActive(false);
                starTimeList[i].color = new Color(1, 1, 1);
                starGoldList[i].color = new Color(1, 1, 1);
                starXianList[i].color = new Color(1, 1, 1);
            }
            // Every star mark is placed at the first gold label's x plus its relativeSize.x plus
            // 30, keeping its own y and z, so all marks share one column.
            getStarList[i].transform.localPosition = new Vector3(starGoldList[0].transform.localPosition.x + starGoldList[0].relativeSize.x + 30,
                getStarList[i].transform.localPosition.y, getStarList[i].transform.localPosition.z);
        }
        gameObject.SetActive(true);
        // The level-select root is hidden only after this panel is active; OnCancleClick undoes
        // the same pair.
        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(false);
    }
}
