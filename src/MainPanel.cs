/*
 * Runs the lobby's car-showroom buttons: browsing cars, test drives, direct purchase and trading
 * in an owned car of the same quality. Browsing has two modes, told apart by the tag on the next
 * and previous buttons. Untagged arrows step GameData.CurrentSelectCar over every car, while
 * "TradeCarButton" arrows step tradeCarIndex over tradeList. LobbyScene.ChangeCurrentCar loads
 * each car and calls back DisplayButtonCheck and RefreshUserCar to set the arrows, the lock and
 * the buy or start buttons. ChangeButtons switches between the main button row and the buy row.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainPanel : MonoBehaviour
{
    public UIEventListener startListener;
    public UIEventListener buyListener;
    public UIEventListener nextListener;
    public UIEventListener previousListener;
    public UIEventListener shijiaListener;
    public UIEventListener gameSetListener;
    public UISprite carNameSprite;
    public List<UISprite> maxSpeedSpriteList;
    public List<UISprite> speedAddSpriteList;
    public UISprite carRotateSprite;
    public UILabel carTextLabel;
    public GameObject carLock;
    public GameObject loadCar;
    public UILabel carPriceLabel;

    public GameObject mainButtons;
    public GameObject buyCarButtons;

    public UIEventListener buyDirectListener;
    public UIEventListener tradeCarListener;
    public UIEventListener cancleBuyListener;
    public UIEventListener cancleTradeListener;
    public UIEventListener commitTradeListener;

    public UILabel buyCarText;
    public UILabel tradeCarText;

    /// <summary>
    /// Position in tradeList of the owned car offered for trade; OnTradeCarClick resets it to 0.
    /// </summary>
    private byte tradeCarIndex;

    /// <summary>
    /// Owned cars with the selected car's quality, built by OnTradeCarClick and read while the
    /// arrows carry the trade tag.
    /// </summary>
    List<byte> tradeList;

    void Start()
    {
        startListener.onClick = StartClick;
        buyListener.onClick = BuyClick;
        shijiaListener.onClick = ShijiaClick;
        nextListener.onClick = NextClick;
        previousListener.onClick = PreviousClick;
        gameSetListener.onClick = OnSetClick;
        buyDirectListener.onClick = OnBuyDirectClick;
        tradeCarListener.onClick = OnTradeCarClick;
        cancleBuyListener.onClick = OnCancleBuyClick;
        cancleTradeListener.onClick = OnCancleTradeClick;
        commitTradeListener.onClick = OnCommitTradeClick;
    }

    void OnEnable()
    {
        LobbyScene.Instance.gameObject.SetActive(true);
    }

    void Update()
    {

    }


    void StartClick(GameObject go)
    {
        gameObject.SetActive(false);
        LobbyScene.Instance.ShowSelectLevel();
    }

    void BuyClick(GameObject go)
    {
        ChangeButtons(false);
    }

    void ShijiaClick(GameObject go)
    {
        enCarQualityType quality = GameData.carDatas[GameData.CurrentSelectCar].quality;
        // A nonzero qualityRunCounts entry names a level that needs at least one star. For
        // example, a value of 10 with no star on level 10 shows a prompt and stops; zero means no
        // check.
        if (GameData.qualityRunCounts[quality] != 0)
        {
            if (GameData.GetUserLevelStar(GameData.qualityRunCounts[quality]) == 0)
            {
                LobbyScene.Instance.promptPanel.ShowPrompt("成功挑战第" + GameData.qualityRunCounts[quality] + "关后才能试驾" + quality + "级赛车！");
                return;
            }
        }
        // A test drive uses level 0 and sets the lobby to reopen on the main panel.
        GameData.selectedLevel = 0;
        GameData.currentLobbyPanel = enLobbyPanel.MainPanel;
        LobbyScene.Instance.loadPanel.ShowPanel("GameScene");     
    }

    void NextClick(GameObject go)
    {
        // The tag set by OnTradeCarClick routes the arrows through tradeList instead of the full
        // car list.
        if (go.tag == "TradeCarButton")
        {
            tradeCarIndex++;
            LobbyScene.Instance.ChangeCurrentCar(tradeCarIndex, tradeList);
        }
        else
        {
            GameData.CurrentSelectCar++;
            LobbyScene.Instance.ChangeCurrentCar(GameData.CurrentSelectCar, null);
        }
    }


    void PreviousClick(GameObject go)
    {
        if (go.tag == "TradeCarButton")
        {
            tradeCarIndex--;
            LobbyScene.Instance.ChangeCurrentCar(tradeCarIndex, tradeList);
        }
        else
        {
            GameData.CurrentSelectCar--;
            LobbyScene.Instance.ChangeCurrentCar(GameData.CurrentSelectCar, null);
        }
    }

    void OnSetClick(GameObject go)
    {
        gameObject.SetActive(false);
        // SetOver is passed as the callback that reactivates this panel.
        LobbyScene.Instance.setPanel.ShowPanel(SetOver);

    }

    void SetOver()
    {
        gameObject.SetActive(true);
    }

    void OnBuyDirectClick(GameObject go)
    {
        enCarQualityType quality = GameData.carDatas[GameData.CurrentSelectCar].quality;
        for (byte i = 0; i < GameData.GetUserCarList().Count; i++)
        {
            byte userCarIndex = GameData.GetUserCarList()[i];
            clCarData checkCarData = GameData.carDatas[userCarIndex];
            // Direct purchase is refused when any owned car already has the selected car's
            // quality, and the prompt points to trading instead.
            if (checkCarData.quality == quality)
            {
                LobbyScene.Instance.promptPanel.ShowPrompt("您已拥有" + quality + "级赛车，请使用同级换购购买！");
                return;
            }
        }

        int price = GameData.carDatas[GameData.CurrentSelectCar].price;

        // Having exactly the price in gold is enough.
        if (GameData.Gold < price)
        {
            LobbyScene.Instance.promptPanel.ShowPrompt("您拥有的金币不足！");
        }
        else
        {
            // This ChangeButtons runs before CarListAdd. The second one, inside OnCancleBuyClick,
            // runs after it, so the lock and start button end up showing the new ownership.
            ChangeButtons(true);
            GameData.CarListAdd(GameData.CurrentSelectCar);
            GameData.Gold -= price;
            LobbyScene.Instance.userGoldPanel.RefreshUserGold(GameData.Gold);
            LobbyScene.Instance.promptPanel.ShowPrompt("恭喜您购买该赛车成功！");

            GameData.isHaveNewCar = true;

            OnCancleBuyClick(go);

            // Reports the purchase with the car name, a count of 1 and the gold spent.
            UmengControl._UmengControl.BuyProp("Car" + GameData.CurrentSelectCar, 1, price);
        }
    }

    void OnTradeCarClick(GameObject go)
    {
        enCarQualityType quality = GameData.carDatas[GameData.CurrentSelectCar].quality;

        tradeList = new List<byte>();
        tradeCarIndex = 0;
        for (byte i = 0; i < GameData.GetUserCarList().Count; i++)
        {
            byte userCarIndex = GameData.GetUserCarList()[i];
            clCarData checkCarData = GameData.carDatas[userCarIndex];
            // Keeps the owned-list order; for example, owned [2, 7, 9] with 7 and 9 matching gives
            // tradeList [7, 9].
            if (checkCarData.quality == quality)
            {
                tradeList.Add(userCarIndex);
            }
        }
        if (tradeList.Count == 0)
        {
            LobbyScene.Instance.promptPanel.ShowPrompt("您没有同级别的赛车，无法换购，请直接购买！");
        }
        else
        {
            // Tagging the arrows switches them to trade browsing, the confirm and cancel buttons
            // replace buy and trade, and the first candidate is then shown.
            nextListener.gameObject.tag = "TradeCarButton";
            previousListener.gameObject.tag = "TradeCarButton";
            cancleTradeListener.gameObject.SetActive(true);
            commitTradeListener.gameObject.SetActive(true);
            tradeCarListener.gameObject.SetActive(false);
            buyDirectListener.gameObject.SetActive(false);

            LobbyScene.Instance.ChangeCurrentCar(tradeCarIndex, tradeList);
        }
    }

    void OnCancleBuyClick(GameObject go)
    {
        // Passing null makes the trade reset skip its ChangeButtons(false), so only the main row
        // comes back.
        OnCancleTradeClick(null);
        ChangeButtons(true);
    }

    void OnCancleTradeClick(GameObject go)
    {
        nextListener.gameObject.tag = "Untagged";
        previousListener.gameObject.tag = "Untagged";
        cancleTradeListener.gameObject.SetActive(false);
        commitTradeListener.gameObject.SetActive(false);
        tradeCarListener.gameObject.SetActive(true);
        buyDirectListener.gameObject.SetActive(true);
        // Shows the selected car again from the full list, replacing any trade candidate on
        // display.
        LobbyScene.Instance.ChangeCurrentCar(GameData.CurrentSelectCar, null);

        // A click on the cancel-trade button returns to the buy row, while calls that pass null
        // stay on the main row.
        if (go != null)
        {
            ChangeButtons(false);
        }
    }

    void OnCommitTradeClick(GameObject go)
    {
        // Trading charges the selected car's price divided by 10 with integer division, the same
        // figure shown in tradeCarText.
        int price = GameData.carDatas[GameData.CurrentSelectCar].price / 10;
        if (GameData.Gold < price)
        {
            LobbyScene.Instance.promptPanel.ShowPrompt("您拥有的金币不足！");
        }
        else
        {
            ChangeButtons(true);
            GameData.CarListAdd(GameData.CurrentSelectCar);
            // The candidate at tradeCarIndex leaves the owned list after the selected car is
            // added.
            GameData.CarListRemove(tradeList[tradeCarIndex]);
            GameData.Gold -= price;
            LobbyScene.Instance.userGoldPanel.RefreshUserGold(GameData.Gold);
            LobbyScene.Instance.promptPanel.ShowPrompt("恭喜您换购该赛车成功！");

            GameData.isHaveNewCar = true;

            OnCancleBuyClick(go);

            UmengControl._UmengControl.BuyProp("Car" + GameData.CurrentSelectCar, 1, price);
            UmengControl._UmengControl.TradeCar();
        }
    }

    void ChangeButtons(bool isMain)
    {
        if (isMain)
        {
            mainButtons.SetActive(true);
            buyCarButtons.SetActive(false);
            // The arrows are judged against the full car count because the main row browses every
            // car.
            DisplayButtonCheck(GameData.CurrentSelectCar, (byte)GameData.carDatas.Count);
            RefreshUserCar(GameData.CurrentSelectCar);
        }
        else
        {
            buyCarButtons.SetActive(true);
            mainButtons.SetActive(false);
            // The buy row hides both arrows and the lock.
            previousListener.gameObject.SetActive(false);
            nextListener.gameObject.SetActive(false);
            carLock.SetActive(false);
        }
    }

    public void DisplayButtonCheck(byte index, byte count)
    {
        previousListener.gameObject.SetActive(true);
        nextListener.gameObject.SetActive(true);
        // Each arrow is hidden at its own end: index 0 hides previous and index count - 1 hides
        // next, so with a count of 1 both are hidden.
        if (index == 0)
        {
            previousListener.gameObject.SetActive(false);
        }
        if (index == count - 1)
        {
            nextListener.gameObject.SetActive(false);
        }
    }

    public void RefreshUserCar(byte currentIndex)
    {
        // An owned car shows the start button; an unowned car shows the lock and the buy button.
        if (GameData.GetUserCarList().Contains(currentIndex))
        {
            carLock.SetActive(false);
            startListener.gameObject.SetActive(true);
            buyListener.gameObject.SetActive(false);
        }
        else
        {
            carLock.SetActive(true);
            startListener.gameObject.SetActive(false);
            buyListener.gameObject.SetActive(true);
        }
    }
}
