/*
 * Shows the full-star reward for one page of levels and pays it out once. ShowPanel maps the page
 * index to its level range, sums the page's gold and totals its earned stars. The collect button
 * appears only when the page is unclaimed and has 12 stars; otherwise the OK button shows.
 * Collecting adds 4 to Run2Count, reads the gold back from the label text, records the claim and
 * animates the gold. With isCheckFirst, the panel opens only when the reward can be collected, and
 * the return value tells the caller whether it can.
 */
using UnityEngine;

public class ManXingPanel : MonoBehaviour
{
    public UIEventListener getManXingListener;
    public UIEventListener commitListener;
    public UILabel goldCountLabel;
    public UILabel run2CountLabel;
    public UILabel levelLabel;

    byte showIndex;

    void Start()
    {
        getManXingListener.onClick = OnGetManXingClick;
        commitListener.onClick = OnCommitClick;
    }

    void Update()
    {
    }

    void OnGetManXingClick(GameObject go)
    {
        GameData.Run2Count += 4;

        // The amount is parsed from the text after 'x' in the label ShowPanel wrote, so "x360"
        // gives 360.
        int gold = int.Parse(goldCountLabel.text.Split('x')[1]);
        GameData.Gold += gold;

        GameData.GetManXing(showIndex);
        LobbyScene.Instance.userGoldPanel.ShowGoldAnimation(gold);

        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnCommitClick(GameObject go)
    {
        LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(true);
        gameObject.SetActive(false);
    }

    public bool ShowPanel(byte index, bool isCheckFirst = false)
    {
        showIndex = index;

        bool isCanGetAward = false;

        commitListener.gameObject.SetActive(false);
        getManXingListener.gameObject.SetActive(false);

        // Pages start at 1; with a pageLevelCount of 4, page 2 covers levels 5 to 8.
        byte startLevel = (byte)((index - 1) * GameData.pageLevelCount + 1);
        byte endLevel = (byte)(startLevel + GameData.pageLevelCount - 1);

        run2CountLabel.text = "x" + 4;
        goldCountLabel.text = "x" + GetGoldCount(startLevel, endLevel);

        // A page already in manXingList is shown as claimed, with only the OK button.
        if (GameData.manXingList.Contains(index))
        {
            levelLabel.text = startLevel + "-" + endLevel + "关满星评级(已领取)";
            levelLabel.color = new Color(0, 1, 0);
            commitListener.gameObject.SetActive(true);
        }
        else
        {
            byte count = 0;
            for (byte i = startLevel; i <= endLevel; i++)
            {
                count += GameData.GetUserLevelStar(i);
            }
            // The collect button appears only when the page's star total is exactly 12.
            if (count == 12)
            {
                levelLabel.text = startLevel + "-" + endLevel + "关满星评级(可领取)";
                levelLabel.color = new Color(0, 1, 0);
                getManXingListener.gameObject.SetActive(true);
                isCanGetAward = true;
            }
            else
            {
                levelLabel.text = startLevel + "-" + endLevel + "关满星评级(" + count + "/" + 12 + ")";
                levelLabel.color = new Color(1, 1, 1);
                commitListener.gameObject.SetActive(true);
            }
        }

        // Equal to !isCheckFirst || isCanGetAward, so a check-first call stays hidden unless the
        // reward can be collected.
        if ((isCheckFirst && isCanGetAward) || !isCheckFirst)
        {
            gameObject.SetActive(true);
            LobbyScene.Instance.selectLevelPanel.selectRoot.SetActive(false);
        }
   
        return isCanGetAward;
    }

    int GetGoldCount(byte startIndex, byte endIndex)
    {
        int gold = 0;
        for (byte i = startIndex; i <= endIndex; i++)
        {
            // The reward is the sum of each level's levelGoldList entry at key 2.
            gold += GameData.levelInfos[i].levelGoldList[2];
        }
        return gold;
    }
}
