// Stands in for the engine's scene and prefab files, which are not part of this source: the two
// scenes and the prefabs are built here in code, the plainest that lets every job run. Art is
// blank: no meshes or textures, only the objects, scripts and fields the scripts read.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes and every prefab in code and registers them with Engine as factories, so
/// nothing is constructed until a scene is loaded or Resources.Load asks for a path. Register must
/// run before any scene loads, because BuildLobby itself calls Resources.Load for UI/LevelItem and
/// UI/GoldSprite. Each scene builder makes a scene root that carries the scene script, a separate
/// UI Root and a LoadRoot from BuildLoadPanel, and it fills the scene script's fields with the
/// nodes it creates. The helpers Node, Add, Label, Button, Digits and Three create every object, so
/// names, parents and active flags are all set in one place.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Car prefabs are numbered from 0, so the paths run from CarModels/Car0 to CarModels/Car19.
    /// </summary>
    public const int CarCount = 20;
    /// <summary>
    /// Road levels are numbered from 1, so the paths run from RoadLevels/Level1 to
    /// RoadLevels/Level20; EndPanel treats level 0 as a test drive with no level data.
    /// </summary>
    public const int RoadCount = 20;

    /// <summary>Registers LobbyScene (0), GameScene (1) and every prefab the scripts load.</summary>
    public static void Register()
    {
        // The name is what Program passes to Application.LoadLevel; the number is the scene's
        // index.
        Engine.RegisterScene("LobbyScene", 0, BuildLobby);
        Engine.RegisterScene("GameScene", 1, BuildGame);
        for (int i = 0; i < CarCount; i++)
        {
            // The copy gives each closure its own value; capturing the shared loop variable would
            // make every factory build Car20.
            int car = i;
            Engine.RegisterResource("CarModels/Car" + car, () => BuildCar(car));
        }
        // Starts at 1 to match level numbering, unlike the car loop above.
        for (int i = 1; i <= RoadCount; i++)
        {
            int road = i;
            Engine.RegisterResource("RoadLevels/Level" + road, () => BuildRoad(road));
        }
        Engine.RegisterResource("UI/LevelItem", BuildLevelItem);
        Engine.RegisterResource("UI/GoldSprite", BuildGoldSprite);
    }

    /// <summary>
    /// A null parent leaves the object at the top level. The active flag is applied after
    /// parenting, and Program.Walk skips an inactive node together with its whole subtree.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "", bool active = true)
    {
        UILabel label = Add<UILabel>(name, parent, active);
        label.text = text;
        return label;
    }

    static UIEventListener Button(string name, Transform parent, bool active = true)
    {
        return Add<UIEventListener>(name, parent, active);
    }

    /// <summary>
    /// Makes a container node and count sprite children named name0, name1 and so on. Their
    /// spriteName is empty, so Screen lists none of them until a script sets a name.
    /// </summary>
    static List<UISprite> Digits(string name, Transform parent, int count)
    {
        Transform root = Node(name, parent).transform;
        List<UISprite> list = new List<UISprite>();
        for (int i = 0; i < count; i++)
        {
            UISprite sprite = Add<UISprite>(name + i, root);
            sprite.width = 20;
            list.Add(sprite);
        }
        return list;
    }

    /// <summary>
    /// Suffixes run from 1 to 3, so "StarTime" yields StarTime1, StarTime2 and StarTime3, in that
    /// order in the list.
    /// </summary>
    static List<T> Three<T>(string name, Transform parent) where T : Component
    {
        List<T> list = new List<T>();
        for (int i = 1; i <= 3; i++)
        {
            list.Add(Add<T>(name + i, parent));
        }
        return list;
    }

    /// <summary>
    /// Only the name is set; the clip carries no audio data.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Both scenes use the same layout. The panel starts inactive while its children are active, so
    /// everything appears together when the panel is switched on.
    /// </summary>
    static SetPanel BuildSetPanel(Transform ui)
    {
        SetPanel set = Add<SetPanel>("SetPanel", ui, false);
        Transform t = set.transform;
        set.musicSlider = Add<UISlider>("MusicSlider", t);
        set.musicCloseListener = Button("MusicClose", t);
        set.musicOpenListener = Button("MusicOpen", t);
        set.soundSlider = Add<UISlider>("SoundSlider", t);
        set.soundOpenListener = Button("SoundOpen", t);
        set.soundCloseListener = Button("SoundClose", t);
        set.lowSprite1Listener = Button("Low1", t);
        set.lowSprite2Listener = Button("Low2", t);
        set.heighSprite1Listener = Button("High1", t);
        set.heighSprite2Listener = Button("High2", t);
        set.initListener = Button("Init", t);
        set.overSetListener = Button("OverSet", t);
        return set;
    }

    /// <summary>The loading panel under a root of its own, which survives the other roots it destroys.</summary>
    static LoadPanel BuildLoadPanel(params GameObject[] others)
    {
        // Passing null makes LoadRoot a root of its own, beside the scene root and UI Root.
        GameObject root = Node("LoadRoot", null);
        LoadPanel load = Add<LoadPanel>("LoadPanel", root.transform, false);
        Transform t = load.transform;
        load.uiCamera = Add<Camera>("LoadCamera", root.transform);
        // This text is only visible once the panel is activated; the load-over label starts
        // hidden.
        load.loadingLabel = Label("Loading", t, "正在加载...");
        load.loadoverLabel = Label("LoadOver", t, "", false);
        load.loadOverClickListener = Button("LoadOverClick", t);
        // The panel keeps a reference to its own root, separate from the roots in
        // destoryGameObjectList.
        load.loadoverDeleteGameObject = root;
        load.destoryGameObjectList.AddRange(others);
        load.soundGameObject = Add<AudioSource>("LoadSound", root.transform).gameObject;
        load.promptItems = Add<PromptItems>("PromptItems", t);
        // Three prompt labels with texts 提示1 to 提示3, kept as GameObjects in loadPromptList.
        for (int i = 1; i <= 3; i++)
        {
            load.promptItems.loadPromptList.Add(Label("Prompt" + i, load.promptItems.transform, "提示" + i).gameObject);
        }
        return load;
    }

    static GameObject UiRoot()
    {
        GameObject ui = Node("UI Root", null);
        ui.AddComponent<UIRoot>().manualHeight = 540;
        Add<Camera>("Camera", ui.transform);
        return ui;
    }

    static void BuildLobby()
    {
        // Holds the LobbyScene script and the non-UI helpers. The UI is a second root made by
        // UiRoot.
        GameObject root = Node("LobbyScene", null);
        LobbyScene lobby = root.AddComponent<LobbyScene>();
        GameObject ui = UiRoot();
        Transform u = ui.transform;

        lobby.sceneRoot = Node("SceneRoot", root.transform);
        lobby.carPosition = Node("CarPosition", lobby.sceneRoot.transform).transform;
        lobby.shotAudioSource = Add<AudioSource>("ShotAudio", root.transform);
        lobby.backGroundAudioSource = Add<AudioSource>("BackgroundAudio", root.transform);
        lobby.buttonClip = Clip("Button");
        lobby.goldClip = Clip("Gold");
        Add<JMessage>("JMessage", root.transform);
        Add<DisplayFps>("DisplayFps", root.transform);
        Resize resize = Add<Resize>("Resize", root.transform);
        resize.uiRoot = ui.GetComponent<UIRoot>();
        resize.setCamera = Add<Camera>("SceneCamera", lobby.sceneRoot.transform);
        resize.currentFOV = 60;

        // Every panel is created inactive, so nothing from it reaches the screen until a script
        // activates it.
        MainPanel main = Add<MainPanel>("MainPanel", u, false);
        Transform m = main.transform;
        lobby.mainPanel = main;
        main.nextListener = Button("Next", m);
        main.previousListener = Button("Previous", m);
        main.carNameSprite = Add<UISprite>("CarName", m);
        main.maxSpeedSpriteList = Digits("MaxSpeed", m, 3);
        main.speedAddSpriteList = Digits("SpeedAdd", m, 4);
        main.carRotateSprite = Add<UISprite>("CarRotate", m);
        main.carTextLabel = Label("CarText", m);
        main.carLock = Node("CarLock", m);
        main.loadCar = Node("LoadCar", m, false);
        main.carPriceLabel = Label("CarPrice", m);
        main.mainButtons = Node("MainButtons", m);
        Transform mb = main.mainButtons.transform;
        main.startListener = Button("Start", mb);
        main.buyListener = Button("Buy", mb);
        main.shijiaListener = Button("ShiJia", mb);
        main.gameSetListener = Button("GameSet", mb);
        // The byte counter is post-incremented, so Start, Buy, ShiJia and GameSet get positions 0,
        // 1, 2 and 3 in array order.
        byte slot = 0;
        foreach (UIEventListener b in new[] { main.startListener, main.buyListener, main.shijiaListener, main.gameSetListener })
        {
            b.gameObject.AddComponent<MainButtonControl>().buttonPosition = slot++;
        }
        // The whole buy group starts hidden, and within it the cancel-trade and commit-trade
        // buttons are hidden as well.
        main.buyCarButtons = Node("BuyCarButtons", m, false);
        Transform bb = main.buyCarButtons.transform;
        main.buyDirectListener = Button("BuyDirect", bb);
        main.tradeCarListener = Button("TradeCar", bb);
        main.cancleBuyListener = Button("CancleBuy", bb);
        main.cancleTradeListener = Button("CancleTrade", bb, false);
        main.commitTradeListener = Button("CommitTrade", bb, false);
        main.buyCarText = Label("BuyCarText", bb);
        main.tradeCarText = Label("TradeCarText", bb);

        SelectLevelPanel select = Add<SelectLevelPanel>("SelectLevelPanel", u, false);
        lobby.selectLevelPanel = select;
        select.selectRoot = Node("SelectRoot", select.transform);
        Transform s = select.selectRoot.transform;
        select.backLobbyListener = Button("BackLobby", s);
        select.nextListener = Button("NextPage", s);
        select.previousListener = Button("PreviousPage", s);
        select.levelInitTransform = Node("Levels", s).transform;
        select.pageSpriteList = Digits("Page", s, 5);
        select.helpListener = Button("Help", s);
        select.manXingGy = Node("ManXingGy", s).transform;
        select.manXingListener = Button("ManXing", s);
        // This works only because Register has already added the UI/LevelItem factory; the cast
        // assumes the factory returns a GameObject.
        select.preLevel = (GameObject)Resources.Load("UI/LevelItem");

        LevelInfoPanel info = Add<LevelInfoPanel>("LevelInfoPanel", u, false);
        Transform li = info.transform;
        lobby.levelInfoPanel = info;
        info.levleNameLabel = Label("LevelName", li);
        info.cancleListener = Button("Cancle", li);
        info.commoitListener = Button("Commit", li);
        info.randomGoldLabel = Label("RandomGold", li);
        info.randomGoldHelpListener1 = Button("RandomGoldHelp1", li);
        info.randomGoldHelpListener2 = Button("RandomGoldHelp2", li);
        info.starTimeList = Three<UILabel>("StarTime", li);
        info.starGoldList = Three<UILabel>("StarGold", li);
        info.starXianList = Three<UITexture>("StarXian", li);
        // The GetStar sprites are stored as their GameObjects, because getStarList holds
        // GameObjects.
        foreach (UISprite star in Three<UISprite>("GetStar", li))
        {
            info.getStarList.Add(star.gameObject);
        }

        RandomGoldPanel random = Add<RandomGoldPanel>("RandomGoldPanel", u, false);
        lobby.randomGoldPanel = random;
        random.okButtonListener = Button("Ok", random.transform);

        lobby.setPanel = BuildSetPanel(u);

        QuitPanel quit = Add<QuitPanel>("QuitPanel", u, false);
        lobby.quitPanel = quit;
        quit.cancleListener = Button("Cancle", quit.transform);
        quit.commitListener = Button("Commit", quit.transform);

        UserGoldPanel gold = Add<UserGoldPanel>("UserGoldPanel", u, false);
        lobby.userGoldPanel = gold;
        gold.userGoldLabel = Label("UserGold", gold.transform, "0");
        // The position used for the gold display is the label's own transform, placed at (300,
        // 240, 0).
        gold.userGoldPosition = gold.userGoldLabel.transform;
        gold.userGoldPosition.localPosition = new Vector3(300, 240, 0);
        gold.preGoldSprite = (GameObject)Resources.Load("UI/GoldSprite");

        WenXingPanel wen = Add<WenXingPanel>("WenXingPanel", u, false);
        Transform w = wen.transform;
        lobby.wenXingPanel = wen;
        // The NewCar and CarLevel groups start hidden, each with its own OK and No buttons inside.
        wen.newCarGameObject = Node("NewCar", w, false);
        wen.newCarOkListener = Button("NewCarOk", wen.newCarGameObject.transform);
        wen.newCarNoListener = Button("NewCarNo", wen.newCarGameObject.transform);
        wen.carLevelGameObject = Node("CarLevel", w, false);
        wen.carLevelOkListener = Button("CarLevelOk", wen.carLevelGameObject.transform);
        wen.carLevelNoListener = Button("CarLevelNo", wen.carLevelGameObject.transform);

        ManXingPanel man = Add<ManXingPanel>("ManXingPanel", u, false);
        Transform mx = man.transform;
        lobby.manXingPanel = man;
        man.getManXingListener = Button("GetManXing", mx);
        man.commitListener = Button("Commit", mx);
        man.goldCountLabel = Label("GoldCount", mx);
        man.run2CountLabel = Label("Run2Count", mx);
        man.levelLabel = Label("Level", mx);

        lobby.promptPanel = BuildPrompt(u);
        lobby.bafflePanel = Add<BafflePanel>("BafflePanel", u, false);
        lobby.debugPanel = Add<DebugPanel>("DebugPanel", u, false);
        // This comes last, so that both the scene root and the UI root exist and can be handed
        // over as the roots the load panel destroys.
        lobby.loadPanel = BuildLoadPanel(root, ui);
    }

    static PromptPanel BuildPrompt(Transform ui)
    {
        PromptPanel prompt = Add<PromptPanel>("PromptPanel", ui, false);
        prompt.promptLabel = Label("Prompt", prompt.transform);
        return prompt;
    }

    /// <summary>
    /// Built the same way as the lobby: a GameScene root, a UI Root and a LoadRoot.
    /// </summary>
    static void BuildGame()
    {
        GameObject root = Node("GameScene", null);
        GameScene game = root.AddComponent<GameScene>();
        GameObject ui = UiRoot();
        Transform u = ui.transform;
        Transform r = root.transform;

        game.carInitPosition = Node("CarInitPosition", r).transform;
        game.roadInitPosition = Node("RoadInitPosition", r).transform;
        // One node carries SmoothFollow and a Camera, and gameCamera points at that same
        // transform.
        game.smoothFollow = Add<SmoothFollow>("GameCamera", r);
        game.smoothFollow.gameObject.AddComponent<Camera>();
        game.gameCamera = game.smoothFollow.transform;
        game.runAudioSource = Add<AudioSource>("RunAudio", r);
        game.stopAudioSource = Add<AudioSource>("StopAudio", r);
        game.shotAudioSource = Add<AudioSource>("ShotAudio", r);
        game.backGroundAudioSource = Add<AudioSource>("BackgroundAudio", r);
        game.buttonClip = Clip("Button");
        game.countdownClip = Clip("CountDown");
        game.goClip = Clip("Go");
        game.successClip = Clip("Success");
        game.failClip = Clip("Fail");
        game.goldClip = Clip("Gold");

        ControlPanel control = Add<ControlPanel>("ControlPanel", u, false);
        Transform c = control.transform;
        game.controlPanel = control;
        // Four star items, each with three digit sprites. ControlPanel.Update writes the race time
        // into item 0.
        for (int i = 0; i < 4; i++)
        {
            StarItem item = Add<StarItem>("StarItem" + i, c);
            item.timeSpriteList = Digits("Time", item.transform, 3);
            control.starItemList.Add(item);
        }
        control.run2GameObject = Node("Run2Effect", c, false);
        control.run2Listener = Button("Run2", c);
        control.run2CountLabel = Label("Run2Count", c);
        control.goldLabel = Label("Gold", c, "0");

        EndPanel end = Add<EndPanel>("EndPanel", u, false);
        Transform e = end.transform;
        game.endPanel = end;
        end.timeLabel = Label("Time", e);
        end.successGameObject = Node("Success", e, false);
        end.failGameObject = Node("Fail", e, false);
        // Four result rows; EndPanel fills them in order and hides the ones it does not need.
        for (int i = 0; i < 4; i++)
        {
            EndGoldItem item = Add<EndGoldItem>("EndGold" + i, e);
            item.goldLabel = Label("Gold", item.transform);
            item.textLabel = Label("Text", item.transform);
            end.endGoldItemList.Add(item);
        }
        end.againListener = Button("Again", e);
        end.backLobbyListener = Button("BackLobby", e);

        PausePanel pause = Add<PausePanel>("PausePanel", u, false);
        Transform p = pause.transform;
        game.pausePanel = pause;
        pause.continueListener = Button("Continue", p);
        pause.restartListener = Button("Restart", p);
        pause.lobbyListener = Button("Lobby", p);
        pause.setListener = Button("Set", p);

        game.setPanel = BuildSetPanel(u);
        game.bafflePanel = Add<BafflePanel>("BafflePanel", u, false);
        CountDownPanel countDown = Add<CountDownPanel>("CountDownPanel", u, false);
        countDown.countLabel = Label("Count", countDown.transform);
        game.countDownPanel = countDown;
        game.promptPanel = BuildPrompt(u);
        game.alertPanel = Add<AlertPanel>("AlertPanel", u, false);
        // No reference is kept. The label carries its text from the start and becomes visible
        // whenever AlertPanel switches its parent on.
        Label("Alert", game.alertPanel.transform, "逆行！");
        // A plain node with no script, which shows a loading label when it is activated.
        game.restartLoadPanel = Node("RestartLoadPanel", u, false);
        Label("Loading", game.restartLoadPanel.transform, "正在加载...");
        game.debugPanel = Add<DebugPanel>("DebugPanel", u, false);
        game.loadPanel = BuildLoadPanel(root, ui);
    }

    /// <summary>
    /// A car: the model at child index 0, wheel colliders under one parent, front wheel meshes
    /// under steering pivots, a ColliderBottom that picks coins up and the boost effect.
    /// </summary>
    static GameObject BuildCar(int index)
    {
        GameObject car = Node("Car" + index, null);
        Transform t = car.transform;
        Node("Body", t).transform.localPosition = new Vector3(0, 0.3f, 0);
        CarControl control = car.AddComponent<CarControl>();
        control.carRigidbody = car.AddComponent<Rigidbody>();
        Transform wheels = Node("WheelColliders", t).transform;
        control.wheelBack = Add<WheelCollider>("WheelBack", wheels);
        control.wheelL = Add<WheelCollider>("WheelL", wheels);
        control.wheelR = Add<WheelCollider>("WheelR", wheels);
        // Each front wheel mesh sits under its own steering node, while the back wheel meshes are
        // direct children of the car.
        control.wheelLTransform = Node("WheelLMesh", Node("SteerL", t).transform).transform;
        control.wheelRTransform = Node("WheelRMesh", Node("SteerR", t).transform).transform;
        control.wheelBackLTransform = Node("WheelBackLMesh", t).transform;
        control.wheelBackRTransform = Node("WheelBackRMesh", t).transform;
        Add<BoxCollider>("ColliderBottom", t);
        // The boost effect starts hidden.
        control.run2EffectGameObject = Node("Run2Effect", t, false);
        return car;
    }

    /// <summary>
    /// A road level: road pieces tagged "Road" along both layers, the bridge and the finish,
    /// the Terrain beside the road, and coins.
    /// </summary>
    static GameObject BuildRoad(int index)
    {
        GameObject level = Node("Level" + index, null);
        LevelControl control = level.AddComponent<LevelControl>();
        control.roadRoot = Node("Roads", level.transform).transform;
        string[] names = { "Road1", "Road2", "Bridge", "DT14_Finish" };
        for (int i = 0; i < names.Length; i++)
        {
            // Every piece is a BoxCollider tagged "Road" under roadRoot.
            BoxCollider piece = Add<BoxCollider>(names[i], control.roadRoot);
            piece.tag = "Road";
            // Only Road1, at i equal to 0, goes on layer 8; Road2, Bridge and DT14_Finish stay on
            // layer 0.
            piece.gameObject.layer = i == 0 ? 8 : 0;
            // Layer 8 runs along its up axis, the others along the opposite; both point forward.
            piece.transform.localRotation = Quaternion.Euler(i == 0 ? 90 : -90, 0, 0);
        }
        // The Terrain is a sibling of Roads and is not tagged "Road".
        Add<BoxCollider>("Terrain", level.transform);
        for (int i = 1; i <= 3; i++)
        {
            GameObject coin = Node("Gold" + i, level.transform);
            // Each coin is a trigger collider carrying GoldControl, named Gold1 to Gold3.
            coin.AddComponent<BoxCollider>().isTrigger = true;
            coin.AddComponent<GoldControl>();
        }
        return level;
    }

    static GameObject BuildLevelItem()
    {
        GameObject go = Node("LevelItem", null);
        LevelItem item = go.AddComponent<LevelItem>();
        // The listener sits on the item's own GameObject, so LevelItem.SetLevel renaming the
        // listener's object renames the whole item.
        item.levelListener = go.AddComponent<UIEventListener>();
        item.levelLabel = Label("Level", go.transform);
        foreach (UISprite star in Three<UISprite>("Star", go.transform))
        {
            // The stars get a sprite name, so Screen lists whichever ones LevelItem.SetLevel
            // leaves active.
            star.spriteName = "Star";
            item.starList.Add(star.gameObject);
        }
        // The lock sprite has no sprite name, so Screen never lists it, even when it is active.
        item.lockGameObject = Add<UISprite>("Lock", go.transform).gameObject;
        return go;
    }

    static GameObject BuildGoldSprite()
    {
        GameObject go = Node("GoldSprite", null);
        // The prefab's sprite name is "Gold", so every active copy shows up in Screen output.
        go.AddComponent<UISprite>().spriteName = "Gold";
        go.AddComponent<GoldSpriteControl>();
        return go;
    }
}
