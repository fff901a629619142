/*
 * Drives the lobby scene and acts as the static hub through which the lobby panels reach one
 * another. While GameData.firstEnter is set, Awake builds the UmengControl instance with two ad
 * entries, initialises game data and opens the recorded first panel. Start refreshes the gold bar
 * and then clears firstEnter, which branches here and in MainButtonControl test. Update spins the
 * displayed car and toggles the quit panel on Escape. ChangeCurrentCar loads a car model either at
 * once or one frame later, and LoadCarModel swaps the single cached prefab, strips the instance
 * down to a static model and fills MainPanel's car stats and buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LobbyScene : MonoBehaviour
{
    public Transform carPosition;
    public MainPanel mainPanel;
    public SelectLevelPanel selectLevelPanel;
    public LoadPanel loadPanel;
    public PromptPanel promptPanel;
    public LevelInfoPanel levelInfoPanel;
    public RandomGoldPanel randomGoldPanel;
    public SetPanel setPanel;
    public BafflePanel bafflePanel;
    public QuitPanel quitPanel;
    public DebugPanel debugPanel;
    public UserGoldPanel userGoldPanel;
    public WenXingPanel wenXingPanel;
    public ManXingPanel manXingPanel;
    public GameObject sceneRoot;
    public AudioSource shotAudioSource;
    public AudioSource backGroundAudioSource;

    public AudioClip buttonClip;
    public AudioClip goldClip;

    private GameObject carNode;

    /// <summary>
    /// Assigned in Awake; the other panels reach lobby objects through it.
    /// </summary>
    public static LobbyScene Instance;

    /// <summary>
    /// Degrees per second of the displayed car's spin.
    /// </summary>
    float rotateSpeed = 30;

    void Awake()
    {
        Instance = this;
        // firstEnter is cleared at the end of Start, so this setup runs only on an entry where the
        // flag is still true.
        if (GameData.firstEnter)
        {
            // The first argument is decrypted at run time by CommonMethod.DeCrypt.
            UmengControl._UmengControl = new UmengControl(CommonMethod.DeCrypt("009111071046093106031115066100050"), "YOUR_APP_KEY", "YOUR_SECOND_APP_KEY", enChannel.BaiDu91.ToString(), "101");

            UmengControl._UmengControl.AddAdData(enADType.APPX, "YOUR_APPX_APP_ID", "YOUR_APPX_AD_ID");
            UmengControl._UmengControl.AddAdData(enADType.SSP, "YOUR_SSP_APP_ID", "YOUR_SSP_AD_ID");
            // InitAd comes after both AddAdData calls, so both entries are registered before it
            // runs.
            UmengControl._UmengControl.InitAd();

            // Game data is initialised before ShowFirstPanel, which reads currentLobbyPanel and
            // the selected car from it.
            GameData.InitGameData();
            ShowFirstPanel();
        }
    }

    void Start()
    {
        // The gold bar is refreshed on every load of the scene, not only on the first entry.
        userGoldPanel.RefreshUserGold(GameData.Gold);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (GameData.firstEnter)
        {
            // Called only while firstEnter is still true, before the next line clears it.
            setPanel.RefreshSet();
        }
        GameData.firstEnter = false;
    }

    void OnEnable()
    {
    }

    void Update()
    {
        if (carNode != null)
        {
            // Turns the shown car about its vertical axis at rotateSpeed degrees per second, e.g.
            // 30 * 0.02 s = 0.6 degrees per frame.
            carNode.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles the quit panel, so a second press closes it again.
            quitPanel.gameObject.SetActive(!quitPanel.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Opens the panel recorded in GameData.currentLobbyPanel; any other value opens neither panel
    /// but still shows the gold bar.
    /// </summary>
    public void ShowFirstPanel()
    {
        if (GameData.currentLobbyPanel == enLobbyPanel.MainPanel)
        {
            ShowLobby();
        }
        else if (GameData.currentLobbyPanel == enLobbyPanel.SelectLevelPanel)
        {
            ShowSelectLevel();
        }
        userGoldPanel.gameObject.SetActive(true);
    }

    public void ShowLobby()
    {
        mainPanel.gameObject.SetActive(true);
        sceneRoot.SetActive(true);
        // The lobby shows the selected car against the full car list, so the car index is also the
        // list position.
        ChangeCurrentCar(GameData.CurrentSelectCar, null);
    }

    public void ShowSelectLevel()
    {
        // The 3D scene root is hidden while the level select is open.
        sceneRoot.SetActive(false);
        selectLevelPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// carOrder indexes tradeList, not carDatas; a null tradeList means every car, built as
    /// 0..Count-1, so carOrder is then the car index itself.
    /// </summary>
    public void ChangeCurrentCar(byte carOrder, List<byte> tradeList)
    {
        if (tradeList == null)
        {
            tradeList = new List<byte>();
            for (byte i = 0; i < GameData.carDatas.Count; i++)
            {
                tradeList.Add(i);
            }
        }
        // The early return skips any reload when the shown instance already carries the target
        // car's index as its name.
        if (carNode != null)
        {
            if (carNode.name == tradeList[carOrder].ToString())
            {
                return;
            }
        }

        // The load is synchronous on the first entry or when the cached prefab is already the
        // wanted car; otherwise the coroutine shows the loading indicator first. For example, with
        // tradeList [3, 5] and carOrder 1, the cache is compared with the name "5".
        if (GameData.firstEnter || (GameData.cachedObject != null && GameData.cachedObject.name == tradeList[carOrder].ToString()))
        {
            LoadCarModel(carOrder, tradeList);
        }
        else
        {
            StartCoroutine(LoadCarModelAsync(carOrder, tradeList));
        }
    }

    IEnumerator LoadCarModelAsync(byte carOrder, List<byte> tradeList)
    {
        mainPanel.loadCar.SetActive(true);
        mainPanel.carLock.SetActive(false);
        // Yielding resumes on the next frame, so the indicator and the hidden lock can be drawn
        // before the blocking load.
        yield return 1;
        LoadCarModel(carOrder, tradeList);
        mainPanel.loadCar.SetActive(false);
    }

    /// <summary>
    /// Only one car prefab is cached in GameData.cachedObject, keyed by its name; showing another
    /// car drops it and loads the new one.
    /// </summary>
    void LoadCarModel(byte index, List<byte> tradeList)
    {
        if (GameData.cachedObject != null)
        {
            // A cached prefab with a different name is dropped so that the load below replaces it.
            if (GameData.cachedObject.name != tradeList[index].ToString())
            {
                GameData.cachedObject = null;
            }
        }

        if (carNode != null)
        {
            // The previous instance is destroyed so that the old car does not stay under
            // carPosition.
            Destroy(carNode);
        }

        LoadPanel.ZGC();

        if (GameData.cachedObject == null)
        {
            GameData.cachedObject = (GameObject)Resources.Load("CarModels/Car" + tradeList[index]);
            // The prefab is renamed to the car index for later name checks; for example,
            // CarModels/Car5 is cached under "5".
            GameData.cachedObject.name = tradeList[index].ToString();
        }
        carNode = (GameObject)Instantiate(GameData.cachedObject, Vector3.zero, Quaternion.identity);
        // The instance also takes the index as its name, which the early return in
        // ChangeCurrentCar compares.
        carNode.name = tradeList[index].ToString();
       
        clCarData data = GameData.carDatas[tradeList[index]];

        mainPanel.carNameSprite.spriteName = data.quality.ToString();
        mainPanel.carNameSprite.gameObject.SetActive(true);

        GameData.NumberSprite(mainPanel.maxSpeedSpriteList, string.Empty, data.maxSpeed, false);
        GameData.NumberSprite(mainPanel.speedAddSpriteList, string.Empty, data.speedAdd, false);
        // Picks one of three turning sprites by specialType; any type other than BigRotate or
        // SmallRotate gets the third one.
        if (data.specialType == enCarSpecialType.BigRotate)
        {
            mainPanel.carRotateSprite.spriteName = "ZhuanXiang_Gao";
        }
        else if (data.specialType == enCarSpecialType.SmallRotate)
        {
            mainPanel.carRotateSprite.spriteName = "ZhuanXiang_Di";
        }
        else
        {
            mainPanel.carRotateSprite.spriteName = "ZhuanXiang_Zhong";
        }
   
        mainPanel.carTextLabel.text = GameData.carSpecialDescriptions[data.specialType];

        mainPanel.carPriceLabel.text = data.price + "金币";

        mainPanel.buyCarText.text = "消耗" + data.price + "金币直接购买";
        // The trade cost is the price divided by 10 with integer division, so a price of 1250
        // gives 125. OnCommitTradeClick charges the same amount.
        mainPanel.tradeCarText.text = "消耗该车+" + data.price / 10 + "金币换购";

        CarControl control = carNode.GetComponent<CarControl>();
        // Destroys the parent of the left-wheel reference, the CarControl and the Rigidbody, which
        // leaves a static model for Update to spin.
        Destroy(control.wheelL.transform.parent.gameObject);
        Destroy(control);
        Destroy(carNode.GetComponent<Rigidbody>());

        // The car is parented to carPosition and reset so that it sits exactly on that anchor.
        carNode.transform.parent = carPosition;
        carNode.transform.localPosition = Vector3.zero;
        carNode.transform.localRotation = Quaternion.identity;

        mainPanel.RefreshUserCar(tradeList[index]);
        // index is a position in tradeList, so the arrows are judged against tradeList's length
        // rather than the total car count.
        mainPanel.DisplayButtonCheck(index, (byte)tradeList.Count);
    }
}
