/*
 * Holds the racing game's fixed tables and the player's saved progress in one static class. The
 * static constructor fills the car, level, colour and rate tables once. InitGameData then loads
 * per-player state from PlayerPrefs into private fields, and it must run before the star,
 * car-list, random-gold, roaming-list and car-level methods are used. Properties and
 * Add/Set/Change methods update the in-memory copy and write a PlayerPrefs key, most of them
 * calling PlayerPrefs.Save at once. Gold, booster count and car selection are held in memory only
 * in the form returned by CommonMethod.EnCrypt and are parsed back through DeCrypt on every read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// 游戏使用到的数据
/// </summary>
public class GameData {
	/// <summary>
	/// 渠道
	/// </summary>
	public const enChannel channel = enChannel.OfficalWebSite;
	/// <summary>
	/// 版本号
	/// </summary>
	public const string version = "101";
	/// <summary>
	/// SKA AppKey
	/// </summary>
	public const string skaAppKey = "YOUR_SKA_APP_KEY";
	/// <summary>
	/// 友盟后台AppKey
	/// </summary>
	public const string umengAppKey = "YOUR_UMENG_APP_KEY";
	/// <summary>
	/// 微信 AppKey
	/// </summary>
	public const string wechatAppKey = "YOUR_WECHAT_APP_KEY";
	/// <summary>
	/// 友盟统计AppKey
	/// </summary>
	public const string umengAnalyticsAppKey = "YOUR_UMENG_ANALYTICS_APP_KEY";
	/// <summary>
	/// 友盟后台channelID
	/// </summary>
	public const string umengChannelId = "YOUR_UMENG_CHANNEL_ID";
	/// <summary>
	/// SKA AppID
	/// </summary>
	public const string skaAppId = "YOUR_SKA_APP_ID";
	/// <summary>
	/// 摄像机追踪位置
	/// </summary>
	public const float cameraFollowDistance = 50;
	/// <summary>
	/// 摄像机追踪角度
	/// </summary>
	public const float cameraFollowAngle = 20;
	/// <summary>
	/// 最终速度比例
	/// </summary>
	public const float finalSpeedRate = 1.001f;
	/// <summary>
	/// 减速度比值
	/// </summary>
	public const float decelerationRate = 0.8f;
	/// <summary>
	/// 转向比值
	/// </summary>
	public const float steeringRate = 2f;
	/// <summary>
	/// 晴天太阳光度
	/// </summary>
	public const float sunnyLightIntensity = 0.1f;
	/// <summary>
	/// 跑道层
	/// </summary>
	public const string roadLayer = "Road";
	/// <summary>
	/// 默认层
	/// </summary>
	public const int defaultLayer = 0;
	/// <summary>
	/// 金币层
	/// </summary>
	public const int goldLayer = 8;
	/// <summary>
	/// 玩家汽车层
	/// </summary>
	public const int playerCarLayer = 9;
	/// <summary>
	/// 无标签
	/// </summary>
	public const string untaggedTag = "Untagged";
	/// <summary>
	/// 交易车按钮
	/// </summary>
	public const string tradeCarButtonTag = "TradeCarButton";
	/// <summary>
	/// 关卡结束
	/// </summary>
	public const string finishTag = "DT14_Finish";
	/// <summary>
	/// 桥面
	/// </summary>
	public const string bridgeTag = "Bridge";
	/// <summary>
	/// 地板
	/// </summary>
	public const string terrainTag = "Terrain";
	/// <summary>
	/// Upper bound for the level loops in InitGameData and ClearGameData, which scan levels 1
	/// through 200; it equals the highest key added to levelInfos.
	/// </summary>
	public const byte maxLevel = 200;
	public const byte levelGroupSize = 10;
	/// <summary>
	/// 起始速度1普通，2牛
	/// </summary>
	public const byte startSpeedMode = 2;
	/// <summary>
	/// 需要漫行的两倍速度
	/// </summary>
	public const byte manXingSpeedMultiple = 4;
	public const byte chapterCity = 2;
	public const byte chapterPage = 3;
	/// <summary>
	/// 车底层
	/// </summary>
	public const string colliderBottomTag = "ColliderBottom";
	public const string lobbySceneName = "LobbyScene";
	public const string gameSceneName = "GameScene";
	public const string codeString = "009111071046093106031115066100050";
	public const byte goldGroupSize = 10;
	public const float scaleRate = 1.5f;
	/// <summary>
	/// CheckPageRandomGoldCount groups levels into pages of this many, starting at level 1: levels
	/// 1–4, 5–8, 9–12 and so on.
	/// </summary>
	public const byte pageLevelCount = 4;
	/// <summary>
	/// Prefix of the keys "manXing1" to "manXing50"; only whether a key exists matters, its value
	/// is always an empty string.
	/// </summary>
	private const string manXingKey ="manXing";
	/// <summary>
	/// Key format is this prefix, the car id, a dash and the level, for example "carLevelInfos3-12"
	/// for car 3 on level 12.
	/// </summary>
	public const string carLevelInfosKey = "carLevelInfos";
	/// <summary>
	/// ClearGameData sets this back to true before reloading the first scene.
	/// </summary>
	public static bool firstEnter = true;
	/// <summary>
	/// 所有汽车数据
	/// </summary>	
	public static List<clCarData> carDatas;
	/// <summary>
	/// 所有车的特性解释
	/// </summary>
	public static Dictionary<enCarSpecialType, string> carSpecialDescriptions;
	/// <summary>
	/// 车品质颜色
	/// </summary>
	public static Dictionary<enCarQualityType, Color> carQualityColors;
	/// <summary>
	/// Keyed by level number from 0 to 200, and each entry's first constructor argument equals its
	/// key.
	/// </summary>
	public static Dictionary<byte, clLevelInfo> levelInfos;
	/// <summary>
	/// Ten values that InitGameData spreads over goldRateTable, ten slots each, after dividing by
	/// 1000.
	/// </summary>
	public static List<byte> goldRates;
	/// <summary>
	/// 火朵的索引
	/// </summary>	
	public static float[] goldRateTable;
	/// <summary>
	/// Ten counts, one per entry added in the static constructor.
	/// </summary>
	public static List<byte> storyLineCounts;
	/// <summary>
	/// Keys run 1 to 5, so a level with random-gold value 0 (the value GetRandomGoldCount returns
	/// for an unset level) has no colour here.
	/// </summary>
	public static Dictionary<byte, Color> randomGoldColors;
	/// <summary>
	/// Maps every quality grade to a count; values rise with the grade, from 5 for H up to 100 for
	/// S.
	/// </summary>
	public static Dictionary<enCarQualityType, byte> qualityRunCounts;
	public static bool firstLoad = true;
	/// <summary>
	/// Current level is saved as a plain integer with SetInt, unlike gold and the booster count,
	/// which are saved as encrypted strings.
	/// </summary>
	public static string currentLevelKey = "currentLevel";
	/// <summary>
	/// Starts as the encrypted form of "1", so CurrentLevel can be read before InitGameData runs.
	/// </summary>
	private static string encryptedCurrentLevel = CommonMethod.EnCrypt("1");
	public static string userLevelsKey = "userLevels";
	/// <summary>
	/// Null until InitGameData fills it, so GetUserLevelStar, ChangeUserLevelStar and
	/// CheckPageRandomGoldCount need InitGameData to have run first.
	/// </summary>
	private static Dictionary<byte, byte> userLevelStars;
	public static string userCarListKey = "userCarList";
	/// <summary>
	/// Ids of owned cars in the order they were found or added; car 0 is always first after
	/// InitGameData.
	/// </summary>
	private static List<byte> userCarList;
	public static string userLevelRandomGoldsKey = "userLevelRandomGoldsList";
	/// <summary>
	/// Holds only levels whose random-gold key exists; GetRandomGoldCount reports 0 for every other
	/// level.
	/// </summary>
	private static Dictionary<byte, byte> levelRandomGolds;
	public static string userGoldKey = "userGold";
	/// <summary>
	/// The encrypted string kept here is the same text the Gold setter writes to PlayerPrefs under
	/// userGoldKey.
	/// </summary>
	private static string encryptedGold = CommonMethod.EnCrypt("0");
	/// <summary>
	/// PlayerPrefs key for the booster count, which, like gold, is stored as an encrypted string.
	/// </summary>
	private static string run2CountKey = "run2";
	private static string encryptedRun2Count = CommonMethod.EnCrypt("0");
	/// <summary>
	/// LastCar, CurrentSelectCar and NextCar live only in memory; none of their setters writes to
	/// PlayerPrefs, so they start again from encrypted "0" each run.
	/// </summary>
	private static string encryptedLastCar = CommonMethod.EnCrypt("0");
	public static UnityEngine.Object cachedObject = null;
	public static byte selectedLevel = 0;
	private static string encryptedCurrentSelectCar = CommonMethod.EnCrypt("0");
	public static enLobbyPanel currentLobbyPanel = enLobbyPanel.MainPanel;
	/// <summary>
	/// The saved value is five fields joined by setSeparator, written by SaveGameSet and read back
	/// in InitGameData.
	/// </summary>
	private static string gameSetKey = "currentSet";
	public static clGameSet gameSet = null;
	/// <summary>
	/// Separator between the five settings fields, so no field text may contain a semicolon.
	/// </summary>
	private static char setSeparator = ';';
	private static string encryptedNextCar = CommonMethod.EnCrypt("0");
	/// <summary>
	/// Null until InitGameData creates it; GetManXing adds to it directly.
	/// </summary>
	public static List<byte> manXingList = null;
	/// <summary>
	/// Null until InitGameData builds one list per car id; SetCarLevel indexes it by car id.
	/// </summary>
	public static Dictionary<byte, List<byte>> carLevels = null;
	public static bool firstShow = true;
	public static byte pageIndex = 0;
	public static bool isSelectCar = false;
	public static bool isHaveNewCar = false;
	/// <summary>
	/// The static constructor runs once before the class is first used. It builds only fixed tables
	/// and never touches PlayerPrefs; player data is loaded separately by InitGameData.
	/// </summary>
	static GameData()
	{
		/// 所有汽车数据
		carDatas = new List<clCarData>();
		// Twenty cars with ids 0 to 19, and each id equals the car's position in the list, so
		// carDatas[id] works and the loops over carDatas.Count visit every id. Quality rises along
		// the list from H to S, and the last argument never falls from one entry to the next.
		carDatas.Add(new clCarData(0,69.31f,0.8f,0.7f,200,5.58f,enCarSpecialType.NULL,enCarQualityType.H,0));
		carDatas.Add(new clCarData(1,74.81f,0.8f,0.8f,220,5.16f,enCarSpecialType.NULL,enCarQualityType.G,100000));
		carDatas.Add(new clCarData(2,74.81f,0.8f,0.6f,220,5.16f,enCarSpecialType.BigRotate,enCarQualityType.G,100000));
		carDatas.Add(new clCarData(3,80.2f,0.8f,0.8f,240,4.83f,enCarSpecialType.NULL,enCarQualityType.F,700000));
		carDatas.Add(new clCarData(4,80.2f,0.8f,0.6f,240,4.82f,enCarSpecialType.BigRotate,enCarQualityType.F,700000));
		carDatas.Add(new clCarData(5,66.61f,0.75f,0.8f,270,5.36f,enCarSpecialType.BadSpeedAdd,enCarQualityType.F,700000));
		carDatas.Add(new clCarData(6,88.12f,0.8f,0.8f,270,4.42f,enCarSpecialType.NULL,enCarQualityType.E,2000000));
		carDatas.Add(new clCarData(7,88.12f,0.8f,0.6f,270,4.42f,enCarSpecialType.BigRotate,enCarQualityType.E,2000000));
		carDatas.Add(new clCarData(8,98.42f,0.8f,0.8f,310,3.97f,enCarSpecialType.NULL,enCarQualityType.D,5000000));
		carDatas.Add(new clCarData(9,98.42f,0.8f,0.9f,310,3.99f,enCarSpecialType.SmallRotate,enCarQualityType.D,5000000));
		carDatas.Add(new clCarData(10,98.42f,0.8f,0.6f,310,3.54f,enCarSpecialType.BigRotate,enCarQualityType.D,5000000));
		carDatas.Add(new clCarData(11,108.46f,0.8f,0.8f,350,3.62f,enCarSpecialType.NULL,enCarQualityType.C,12000000));
		carDatas.Add(new clCarData(12,108.46f,0.8f,0.6f,350,3.62f,enCarSpecialType.BigRotate,enCarQualityType.C,12000000));
		carDatas.Add(new clCarData(13,120.68f,0.8f,0.8f,400,3.23f,enCarSpecialType.NULL,enCarQualityType.B,25000000));
		carDatas.Add(new clCarData(14,99.33f,0.75f,0.8f,460,4.25f,enCarSpecialType.BadSpeedAdd,enCarQualityType.B,25000000));
		carDatas.Add(new clCarData(15,134.96f,0.8f,0.8f,460,3.47f,enCarSpecialType.NULL,enCarQualityType.A,50000000));
		carDatas.Add(new clCarData(16,134.96f,0.8f,0.6f,460,3.47f,enCarSpecialType.BigRotate,enCarQualityType.A,50000000));
		carDatas.Add(new clCarData(17,148.87f,0.8f,0.8f,520,2.69f,enCarSpecialType.NULL,enCarQualityType.S,99999999));
		carDatas.Add(new clCarData(18,148.87f,0.8f,0.6f,520,2.69f,enCarSpecialType.BigRotate,enCarQualityType.S,99999999));
		carDatas.Add(new clCarData(19,190.13f,0.85f,0.8f,480,2.27f,enCarSpecialType.GoodSpeedAdd,enCarQualityType.S,99999999));
		/// 所有车的特性解释
		carSpecialDescriptions = new Dictionary<enCarSpecialType, string>();
		// One description for each of the five enCarSpecialType members, so a lookup with any
		// member finds an entry.
		carSpecialDescriptions.Add(enCarSpecialType.NULL,"擅长于大多数普通跑道，但在比较特殊的赛道如长距离直道、多方向大角度弯曲等赛道上表现比较普通");
		carSpecialDescriptions.Add(enCarSpecialType.SmallRotate,"擅长于转弯角度较小的赛道，低操作难度；赛车转弯比较慢，因此面对急转弯时需要大量减速才能无伤通过");
		carSpecialDescriptions.Add(enCarSpecialType.BigRotate,"擅长于转弯角度比较大的赛道，高操作难度；赛车在转弯时经常转过头，反而不善于跑转弯角度比较小的赛道");
		carSpecialDescriptions.Add(enCarSpecialType.GoodSpeedAdd,"擅长于需要大量加速、减速赛道以及短距离赛道；缺点是最高时速比较小，面对需要拼速度的赛道表现比较差");
		carSpecialDescriptions.Add(enCarSpecialType.BadSpeedAdd,"最高时速比较大，只要给足时间让其将速度提起来则表现优异；缺点是加速度比较小，若操作不当导致经常减速或面对短距离赛道则表现不佳");
		/// 车品质颜色
		carQualityColors = new Dictionary<enCarQualityType , Color>();
		// All nine quality grades get a colour, so indexing by any enCarQualityType value
		// succeeds.
		carQualityColors.Add(enCarQualityType.H, new Color(0.71f,0.71f,0.71f));
		carQualityColors.Add(enCarQualityType.G, new Color(1,1,1));
		carQualityColors.Add(enCarQualityType.F, new Color(0,1,0));		
		carQualityColors.Add(enCarQualityType.E, new Color(0,0,1));		
		carQualityColors.Add(enCarQualityType.D, new Color(1,0,1));
		carQualityColors.Add(enCarQualityType.C, new Color(1, 0.84f,0));
		carQualityColors.Add(enCarQualityType.B, new Color(1, 0.5f, 0));
		carQualityColors.Add(enCarQualityType.A, new Color(0.85f, 0.44f, 0.84f));		
		carQualityColors.Add(enCarQualityType.S, new Color(0.89f, 0.09f, 0.05f));
		/// 所有关卡信息
		levelInfos = new Dictionary<byte, clLevelInfo>();
		// Level 0 has zeros in every argument but the last, which is 17.
		levelInfos.Add(0, new clLevelInfo(0, 0, 0, 0, 0, 0, 0, 0, 17));		
		// In every row the second, third and fourth arguments decrease, for example 150, 110, 92
		// here. The eighth argument stays the same across each run of five levels: 1 for levels
		// 1–5, 2 for 6–10, 5 for 11–15 and so on. The fifth argument jumps at each level ending in
		// 1, for example from 4700 at level 10 to 10700 at level 11.
		levelInfos.Add(1, new clLevelInfo(1, 150, 110, 92, 2000, 100, 500, 1, 3));
		levelInfos.Add(2, new clLevelInfo(2, 170, 130, 105, 2100, 200, 600, 1, 11));
		levelInfos.Add(3, new clLevelInfo(3, 165, 128, 105, 2283, 383, 783,1, 13));
		levelInfos.Add(4, new clLevelInfo(4, 160, 130, 110, 2520, 620, 1020,1, 4));
		levelInfos.Add(5, new clLevelInfo(5, 158, 128, 108, 2800, 900, 1300,1, 8));
		levelInfos.Add(6, new clLevelInfo(6, 147, 117, 97, 3118, 1218, 1618,2, 7));
		levelInfos.Add(7, new clLevelInfo(7, 140, 110, 90, 3470, 1570, 1970,2, 5));
		levelInfos.Add(8, new clLevelInfo(8, 117, 97, 87, 3852, 1952, 2352,2, 6));
		levelInfos.Add(9, new clLevelInfo(9, 132, 102, 82, 4263, 2363, 2763,2, 1));
		levelInfos.Add(10, new clLevelInfo(10, 138, 108, 88, 4700, 2800, 3200,2, 12));
		levelInfos.Add(11, new clLevelInfo(11, 105, 85, 75, 10700, 3100, 4700, 5, 11));
		levelInfos.Add(12, new clLevelInfo(12, 92, 72, 62, 11162, 3562, 5162, 5, 3));
		levelInfos.Add(13, new clLevelInfo(13, 115, 95, 88, 11648, 4048, 5648, 5, 14));
		levelInfos.Add(14, new clLevelInfo(14, 110, 90, 80, 12157, 4557, 6157, 5, 5));
		levelInfos.Add(15, new clLevelInfo(15, 100, 80, 72, 12687, 5087, 6687, 5, 12));
		levelInfos.Add(16, new clLevelInfo(16, 105, 85, 75, 13238, 5638, 7238, 8, 13));
		levelInfos.Add(17, new clLevelInfo(17, 120, 102, 92, 13809, 6209, 7809, 8, 15));
		levelInfos.Add(18, new clLevelInfo(18, 115, 95, 85, 14400, 6800, 8400, 8, 4));
		levelInfos.Add(19, new clLevelInfo(19, 114, 94, 87, 15009, 7409, 9009, 8, 20));
		levelInfos.Add(20, new clLevelInfo(20, 108, 88, 79, 15637, 8037, 9637, 8, 6));
		levelInfos.Add(21, new clLevelInfo(21, 110, 90, 80, 25637, 8537, 12137,11, 12));
		levelInfos.Add(22, new clLevelInfo(22, 98, 78, 70, 26282, 9182, 12782,11, 5));
		levelInfos.Add(23, new clLevelInfo(23, 99, 83, 73, 26944, 9844, 13444,11, 13));
		levelInfos.Add(24, new clLevelInfo(24, 98, 78, 72, 27623, 10523, 14123,11, 8));
		levelInfos.Add(25, new clLevelInfo(25, 87, 73, 64, 28319, 11219, 14819,11, 2));
		levelInfos.Add(26, new clLevelInfo(26, 103, 86, 75, 29030, 11930, 15530,14, 1));
		levelInfos.Add(27, new clLevelInfo(27, 88, 68, 64, 29758, 12658, 16258,14, 11));
		levelInfos.Add(28, new clLevelInfo(28, 108, 90, 79, 30500, 13400, 17000,14, 9));
		levelInfos.Add(29, new clLevelInfo(29, 110, 92, 80, 31257, 14157, 17757,14, 4));
		levelInfos.Add(30, new clLevelInfo(30, 105, 86, 80, 32030, 14930, 18530,14, 15));
		levelInfos.Add(31, new clLevelInfo(31, 90, 70, 62, 46030, 15630, 22030, 18, 7));
		levelInfos.Add(32, new clLevelInfo(32, 106, 89, 78, 46816, 16416, 22816,18, 8));
		levelInfos.Add(33, new clLevelInfo(33, 110, 90, 83, 47617, 17217, 23617,18, 10));
		levelInfos.Add(34, new clLevelInfo(34, 112, 94, 82, 48432, 18032, 24432,18, 6));
		levelInfos.Add(35, new clLevelInfo(35, 85, 66, 64, 49260, 18860, 25260,18, 13));
		levelInfos.Add(36, new clLevelInfo(36, 90, 71, 65, 50102, 19702, 26102,22, 9));
		levelInfos.Add(37, new clLevelInfo(37, 90, 70, 60, 50957, 20557, 26957,22, 2));
		levelInfos.Add(38, new clLevelInfo(38, 144, 124, 114, 51825, 21425, 27825,22, 17));
		levelInfos.Add(39, new clLevelInfo(39, 106, 86, 76, 52706, 22306, 28706,22, 6));
		levelInfos.Add(40, new clLevelInfo(40, 90, 70, 64, 53600, 23200, 29600,22, 12));
		levelInfos.Add(41, new clLevelInfo(41, 102, 82, 72, 71600, 24100, 34100,27, 8));
		levelInfos.Add(42, new clLevelInfo(42, 96, 76, 66, 72506, 25006, 35006,27, 13));
		levelInfos.Add(43, new clLevelInfo(43, 92, 72, 64, 73425, 25925, 35925,27, 9));
		levelInfos.Add(44, new clLevelInfo(44, 110, 90, 80, 74355, 26855, 36855,27, 15));
		levelInfos.Add(45, new clLevelInfo(45, 95, 75, 65, 75298, 27798, 37798,27, 5));
		levelInfos.Add(46, new clLevelInfo(46, 78, 58, 53, 76253, 28753, 38753,31, 2));
		levelInfos.Add(47, new clLevelInfo(47, 134, 114, 104, 77219, 29719, 39719,31, 16));
		levelInfos.Add(48, new clLevelInfo(48, 115, 95, 85, 78197, 30697, 40697,31, 14));
		levelInfos.Add(49, new clLevelInfo(49, 105, 84, 78, 79186, 31686, 41686,31, 10));
		levelInfos.Add(50, new clLevelInfo(50, 84, 64, 60, 80187, 32687, 42687,31, 11));
		levelInfos.Add(51, new clLevelInfo(51, 100, 80, 70, 102187, 33787, 48187,36, 12));
		levelInfos.Add(52, new clLevelInfo(52, 84, 64, 57, 103199, 34799, 49199,36, 13));
		levelInfos.Add(53, new clLevelInfo(53, 95, 75, 65, 104222, 35822, 50222,36, 15));
		levelInfos.Add(54, new clLevelInfo(54, 98, 78, 68, 105255, 36855, 51255,36, 8));
		levelInfos.Add(55, new clLevelInfo(55, 94, 74, 64, 106300, 37900, 52300,36, 9));
		levelInfos.Add(56, new clLevelInfo(56, 100, 80, 70, 107355, 38955, 53355,41, 4));
		levelInfos.Add(57, new clLevelInfo(57, 68, 54, 45, 108421, 40021, 54421,41, 3));
		levelInfos.Add(58, new clLevelInfo(58, 80, 62, 52, 109498, 41098, 55498,41, 2));
		levelInfos.Add(59, new clLevelInfo(59, 78, 58, 52, 110585, 42185, 56585,41, 1));
		levelInfos.Add(60, new clLevelInfo(60, 105, 88, 78, 111682, 43282, 57682,41, 10));
		levelInfos.Add(61, new clLevelInfo(61, 125, 110, 104, 137682, 44582, 64182,46, 16));
		levelInfos.Add(62, new clLevelInfo(62, 92, 82, 77, 138789, 45689, 65289,46, 14));
		levelInfos.Add(63, new clLevelInfo(63, 87, 67, 60, 139907, 46807, 66407,46, 8));
		levelInfos.Add(64, new clLevelInfo(64, 92, 72, 64, 141034, 47934, 67534,46, 6));
		levelInfos.Add(65, new clLevelInfo(65, 88, 68, 58, 142171, 49071, 68671,46, 1));
		levelInfos.Add(66, new clLevelInfo(66, 115, 96, 80, 143319, 50219, 69819,52, 18));
		levelInfos.Add(67, new clLevelInfo(67, 85, 64, 58, 144476, 51376, 70976,52, 9));
		levelInfos.Add(68, new clLevelInfo(68, 85, 64, 58, 145643, 52543, 72143,52, 12));
		levelInfos.Add(69, new clLevelInfo(69, 95, 75, 65, 146819, 53719, 73319,52, 15));
		levelInfos.Add(70, new clLevelInfo(70, 85, 65, 60, 148005, 54905, 74505,52, 4));
		levelInfos.Add(71, new clLevelInfo(71, 70, 52, 45, 178005, 56405, 82005,58, 1));
		levelInfos.Add(72, new clLevelInfo(72, 60, 42, 37, 179200, 57600, 83200,58, 3));
		levelInfos.Add(73, new clLevelInfo(73, 80, 60, 50, 180405, 58805, 84405,58, 7));
		levelInfos.Add(74, new clLevelInfo(74, 96, 76, 66, 181619, 60019, 85619,58, 10));
		levelInfos.Add(75, new clLevelInfo(75, 85, 67, 58, 182842, 61242, 86842,58, 9));
		levelInfos.Add(76, new clLevelInfo(76, 115, 100, 92, 184074, 62474, 88074,64, 17));
		levelInfos.Add(77, new clLevelInfo(77, 100, 80, 64, 185316, 63716, 89316,64, 18));
		levelInfos.Add(78, new clLevelInfo(78, 120, 102, 94, 186566, 64966, 90566,64, 19));
		levelInfos.Add(79, new clLevelInfo(79, 85, 68, 60, 187826, 66226, 91826,64, 8));
		levelInfos.Add(80, new clLevelInfo(80, 80, 65, 58, 189094, 67494, 93094,64, 12));
		levelInfos.Add(81, new clLevelInfo(81, 115, 100, 92, 223094, 69194, 101594, 70, 16));
		levelInfos.Add(82, new clLevelInfo(82, 95, 75, 66, 224371, 70471, 102871,70, 10));
		levelInfos.Add(83, new clLevelInfo(83, 80, 60, 50, 225657, 71757, 104157,70, 7));
		levelInfos.Add(84, new clLevelInfo(84, 70, 50, 42, 226952, 73052, 105452,70, 3));
		levelInfos.Add(85, new clLevelInfo(85, 70, 52, 45, 228255, 74355, 106755,70, 1));
		levelInfos.Add(86, new clLevelInfo(86, 115, 100, 89, 229567, 75667, 108067,76, 17));
		levelInfos.Add(87, new clLevelInfo(87, 70, 60, 56, 230888, 76988, 109388,76, 9));
		levelInfos.Add(88, new clLevelInfo(88, 75, 58, 52, 232217, 78317, 110717,76, 12));
		levelInfos.Add(89, new clLevelInfo(89, 110, 90, 80, 233554, 79654, 112054,76, 18));
		levelInfos.Add(90, new clLevelInfo(90, 85, 64, 55, 234900, 81000, 113400,76, 6));
		levelInfos.Add(91, new clLevelInfo(91, 85, 66, 56, 272900, 82900, 122900,82, 10));
		levelInfos.Add(92, new clLevelInfo(92, 110, 92, 80, 274254, 84254, 124254,82, 16));
		levelInfos.Add(93, new clLevelInfo(93, 85, 65, 60, 275617, 85617, 125617,82, 4));
		levelInfos.Add(94, new clLevelInfo(94, 80, 62, 52, 276987, 86987, 126987,82, 1));
		levelInfos.Add(95, new clLevelInfo(95, 58, 38, 34, 278366, 88366, 128366,82, 3));
		levelInfos.Add(96, new clLevelInfo(96, 64, 44, 40, 279753, 89753, 129753,89, 7));
		levelInfos.Add(97, new clLevelInfo(97, 74, 54, 50, 281148, 91148, 131148,89, 20));
		levelInfos.Add(98, new clLevelInfo(98, 72, 52, 50, 282551, 92551, 132551,89, 12));
		levelInfos.Add(99, new clLevelInfo(99, 70, 54, 45, 283962, 93962, 133962,89, 5));
		levelInfos.Add(100, new clLevelInfo(100, 80, 70, 62, 285381, 95381, 135381,89, 18));
		levelInfos.Add(101, new clLevelInfo(101, 55, 45, 38, 327381, 97481, 145881, 96, 3));
		levelInfos.Add(102, new clLevelInfo(102, 66, 56, 50, 328808, 98908, 147308,96, 11));
		levelInfos.Add(103, new clLevelInfo(103, 61, 51, 47, 330243, 100343, 148743, 96, 13));
		levelInfos.Add(104, new clLevelInfo(104, 78, 68, 62, 331686, 101786, 150186, 96, 4));
		levelInfos.Add(105, new clLevelInfo(105, 65, 55, 51, 333136, 103236, 151636, 96, 8));
		levelInfos.Add(106, new clLevelInfo(106, 58, 48, 43, 334595, 104695, 153095, 103, 7));
		levelInfos.Add(107, new clLevelInfo(107, 60, 50, 45, 336060, 106160, 154560, 103, 5));
		levelInfos.Add(108, new clLevelInfo(108, 66, 56, 52, 337534, 107634, 156034,103, 12));
		levelInfos.Add(109, new clLevelInfo(109, 88, 78, 74, 339015, 109115, 157515,103, 17));
		levelInfos.Add(110, new clLevelInfo(110, 68, 58, 54, 340504, 110604, 159004, 103, 6));
		levelInfos.Add(111, new clLevelInfo(111, 65, 55, 50, 386504, 112904, 170504, 110, 11));
		levelInfos.Add(112, new clLevelInfo(112, 90, 80, 76, 388000, 114400, 172000, 110, 16));
		levelInfos.Add(113, new clLevelInfo(113, 70, 59, 55, 389504, 115904, 173504, 110, 4));
		levelInfos.Add(114, new clLevelInfo(114, 53, 43, 39, 391015, 117415, 175015, 110, 5));
		levelInfos.Add(115, new clLevelInfo(115, 62, 52, 48, 392534, 118934, 176534, 110, 12));
		levelInfos.Add(116, new clLevelInfo(116, 70, 60, 52, 394060, 120460, 178060, 117, 13));
		levelInfos.Add(117, new clLevelInfo(117, 68, 58, 54, 395593, 121993, 179593, 117, 15));
		levelInfos.Add(118, new clLevelInfo(118, 67, 57, 53, 397134, 123534, 181134,117, 14));
		levelInfos.Add(119, new clLevelInfo(119, 72, 62, 58, 398682, 125082, 182682, 117, 18));
		levelInfos.Add(120, new clLevelInfo(120, 65, 55, 51, 400237, 126637, 184237, 117, 6));
		levelInfos.Add(121, new clLevelInfo(121, 64, 54, 50, 450237, 129137, 196737, 125, 12));
		levelInfos.Add(122, new clLevelInfo(122, 94, 84, 78, 451799, 130699, 198299,125, 17));
		levelInfos.Add(123, new clLevelInfo(123, 61, 51, 47, 453369, 132269, 199869,125, 13));
		levelInfos.Add(124, new clLevelInfo(124, 62, 52, 48, 454946, 133846, 201446,125, 8));
		levelInfos.Add(125, new clLevelInfo(125, 82, 77, 73, 456530, 135430, 203030,125, 19));
		levelInfos.Add(126, new clLevelInfo(126, 53, 48, 44, 458121, 137021, 204621, 132, 20));
		levelInfos.Add(127, new clLevelInfo(127, 55, 50, 46, 459719, 138619, 206219, 132, 6));
		levelInfos.Add(128, new clLevelInfo(128, 52, 47, 43, 461324, 140224, 207824,132, 9));
		levelInfos.Add(129, new clLevelInfo(129, 60, 55, 51, 462936, 141836, 209436,132, 4));
		levelInfos.Add(130, new clLevelInfo(130, 56, 51, 47, 464555, 143455, 211055,132, 15));
		levelInfos.Add(131, new clLevelInfo(131, 57, 47, 42, 518555, 146155, 224555,140, 7));
		levelInfos.Add(132, new clLevelInfo(132, 67, 57, 52, 520181, 147781, 226181,140, 8));
		levelInfos.Add(133, new clLevelInfo(133, 69, 59, 54, 521814, 149414, 227814, 140, 10));
		levelInfos.Add(134, new clLevelInfo(134, 63, 53, 48, 523453, 151053, 229453, 140, 11));
		levelInfos.Add(135, new clLevelInfo(135, 65, 55, 50, 525100, 152700, 231100, 140, 13));
		levelInfos.Add(136, new clLevelInfo(136, 56, 48, 45, 526753, 154353, 232753, 148, 9));
		levelInfos.Add(137, new clLevelInfo(137, 88, 78, 73, 528414, 156014, 234414,148, 17));
		levelInfos.Add(138, new clLevelInfo(138, 84, 74, 69, 530081, 157681, 236081,148, 16));
		levelInfos.Add(139, new clLevelInfo(139, 67, 57, 52, 531754, 159354, 237754,148, 6));
		levelInfos.Add(140, new clLevelInfo(140, 65, 55, 50, 533435, 161035, 239435,148, 12));
		levelInfos.Add(141, new clLevelInfo(141, 65, 55, 50, 591435, 163935, 253935, 156, 8));
		levelInfos.Add(142, new clLevelInfo(142, 64, 54, 49, 593122, 165622, 255622,156, 13));
		levelInfos.Add(143, new clLevelInfo(143, 68, 58, 53, 594815, 167315, 257315, 156, 14));
		levelInfos.Add(144, new clLevelInfo(144, 61, 53, 50, 596516, 169016, 259016, 156, 15));
		levelInfos.Add(145, new clLevelInfo(145, 57, 47, 42, 598223, 170723, 260723,156, 5));
		levelInfos.Add(146, new clLevelInfo(146, 84, 74, 69, 599936, 172436, 262436, 164, 19));
		levelInfos.Add(147, new clLevelInfo(147, 63, 53, 48, 601656, 174156, 264156, 164, 20));
		levelInfos.Add(148, new clLevelInfo(148, 63, 53, 48, 603383, 175883, 265883, 164, 9));
		levelInfos.Add(149, new clLevelInfo(149, 66, 56, 51, 605116, 177616, 267616, 164, 10));
		levelInfos.Add(150, new clLevelInfo(150, 57, 49, 46, 606856, 179356, 269356, 164, 11));
		levelInfos.Add(151, new clLevelInfo(151, 60, 52, 49, 668856, 182456, 284856, 172, 12));
		levelInfos.Add(152, new clLevelInfo(152, 58, 50, 47, 670602, 184202, 286602, 172, 13));
		levelInfos.Add(153, new clLevelInfo(153, 67, 57, 52, 672354, 185954, 288354, 172, 15));
		levelInfos.Add(154, new clLevelInfo(154, 58, 50, 47, 674113, 187713, 290113, 172, 8));
		levelInfos.Add(155, new clLevelInfo(155, 65, 55, 50, 675879, 189479, 291879, 172, 9));
		levelInfos.Add(156, new clLevelInfo(156, 64, 56, 53, 677650, 191250, 293650, 181, 4));
		levelInfos.Add(157, new clLevelInfo(157, 77, 69, 66, 679428, 193028, 295428, 181, 16));
		levelInfos.Add(158, new clLevelInfo(158, 80, 72, 69, 681213, 194813, 297213, 181, 17));
		levelInfos.Add(159, new clLevelInfo(159, 64, 56, 53, 683003, 196603, 299003, 181, 18));
		levelInfos.Add(160, new clLevelInfo(160, 60, 52, 49, 684800, 198400, 300800,181, 10));
		levelInfos.Add(161, new clLevelInfo(161, 78, 70, 67, 750800, 201700, 317300, 189, 19));
		levelInfos.Add(162, new clLevelInfo(162, 60, 52, 49, 752603, 203503, 319103,189, 14));
		levelInfos.Add(163, new clLevelInfo(163, 57, 49, 46, 754412, 205312, 320912,189, 8));
		levelInfos.Add(164, new clLevelInfo(164, 80, 72, 69, 756228, 207128, 322728, 189, 17));
		levelInfos.Add(165, new clLevelInfo(165, 50, 46, 44, 758050, 208950, 324550, 189, 20));
		levelInfos.Add(166, new clLevelInfo(166, 57, 53, 51, 759878, 210778, 326378, 198, 18));
		levelInfos.Add(167, new clLevelInfo(167, 48, 44, 42, 761712, 212612, 328212, 198, 9));
		levelInfos.Add(168, new clLevelInfo(168, 50, 46, 44, 763552, 214452, 330052, 198, 12));
		levelInfos.Add(169, new clLevelInfo(169, 61, 55, 51, 765398, 216298, 331898, 198, 15));
		levelInfos.Add(170, new clLevelInfo(170, 71, 65, 61, 767251, 218151, 333751, 198, 19));
		levelInfos.Add(171, new clLevelInfo(171, 58, 52, 48, 837251, 221651, 351251, 207, 20));
		levelInfos.Add(172, new clLevelInfo(172, 70, 64, 60, 839109, 223509, 353109, 207, 16));
		levelInfos.Add(173, new clLevelInfo(173, 50, 44, 40, 840973, 225373, 354973, 207, 7));
		levelInfos.Add(174, new clLevelInfo(174, 61, 55, 51, 842844, 227244, 356844, 207, 10));
		levelInfos.Add(175, new clLevelInfo(175, 70, 64, 60, 844720, 229120, 358720, 207, 16));
		levelInfos.Add(176, new clLevelInfo(176, 79, 73, 69, 846603, 231003, 360603, 216, 17));
		levelInfos.Add(177, new clLevelInfo(177, 65, 59, 55, 848491, 232891, 362491, 216, 18));
		levelInfos.Add(178, new clLevelInfo(178, 71, 65, 61, 850386, 234786, 364386,216, 19));
		levelInfos.Add(179, new clLevelInfo(179, 58, 52, 48, 852286, 236686, 366286, 216, 20));
		levelInfos.Add(180, new clLevelInfo(180, 59, 53, 49, 854192, 238592, 368192, 216, 12));
		levelInfos.Add(181, new clLevelInfo(181, 69, 63, 59, 928192, 242292, 386692, 225, 16));
		levelInfos.Add(182, new clLevelInfo(182, 60, 54, 50, 930104, 244204, 388604, 225, 10));
		levelInfos.Add(183, new clLevelInfo(183, 49, 43, 39, 932022, 246122, 390522, 225, 7));
		levelInfos.Add(184, new clLevelInfo(184, 46, 40, 36, 933946, 248046, 392446, 225, 3));
		levelInfos.Add(185, new clLevelInfo(185, 51, 45, 41, 935876, 249976, 394376, 225, 1));
		levelInfos.Add(186, new clLevelInfo(186, 78, 72, 68, 937812, 251912, 396312, 234, 17));
		levelInfos.Add(187, new clLevelInfo(187, 57, 51, 47, 939753, 253853, 398253, 234, 20));
		levelInfos.Add(188, new clLevelInfo(188, 59, 53, 49, 941700, 255800, 400200, 234, 12));
		levelInfos.Add(189, new clLevelInfo(189, 64, 58, 54, 943653, 257753, 402153, 234, 18));
		levelInfos.Add(190, new clLevelInfo(190, 70, 64, 60, 945612, 259712, 404112, 234, 19));
		levelInfos.Add(191, new clLevelInfo(191, 60, 54, 50, 1023612, 263612, 423612, 243, 10));
		levelInfos.Add(192, new clLevelInfo(192, 69, 63, 59, 1025576, 265576, 425576,243, 16));
		levelInfos.Add(193, new clLevelInfo(193, 77, 71, 67, 1027546, 267546, 427546,243, 17));
		levelInfos.Add(194, new clLevelInfo(194, 50, 44, 40, 1029522, 269522, 429522,243, 1));
		levelInfos.Add(195, new clLevelInfo(195, 45, 39, 35, 1031503, 271503, 431503,243, 3));
		levelInfos.Add(196, new clLevelInfo(196, 48, 42, 38, 1033490, 273490, 433490,252, 7));
		levelInfos.Add(197, new clLevelInfo(197, 56, 50, 46, 1035483, 275483, 435483, 252, 20));
		levelInfos.Add(198, new clLevelInfo(198, 58, 52, 48, 1037482, 277482, 437482,252, 12));
		levelInfos.Add(199, new clLevelInfo(199, 69, 63, 59, 1039486, 279486, 439486,252, 19));
		levelInfos.Add(200, new clLevelInfo(200, 63, 57, 53, 1041495, 281495, 441495,252, 18));
		/// 根据人民币返回游戏币数
		goldRates = new List<byte>();
		// Ten rates in falling order; rate r fills goldRateTable slots 10r to 10r+9, so the first
		// slots get the largest values.
		goldRates.Add(50);
		goldRates.Add(20);
		goldRates.Add(10);
		goldRates.Add(5);
		goldRates.Add(4);
		goldRates.Add(3);
		goldRates.Add(3);
		goldRates.Add(2);
		goldRates.Add(2);
		goldRates.Add(1);
		/// 火朵的索引
		goldRateTable = new float[99];
		/// 所有故事台词
		storyLineCounts = new List<byte>();
		// Ten story line counts, read by position.
		storyLineCounts.Add(10);
		storyLineCounts.Add(5);
		storyLineCounts.Add(33);
		storyLineCounts.Add(82);
		storyLineCounts.Add(8);
		storyLineCounts.Add(8);
		storyLineCounts.Add(35);
		storyLineCounts.Add(15);
		storyLineCounts.Add(3);
		storyLineCounts.Add(50);
		/// 金币随机挡位的颜色
		randomGoldColors = new Dictionary<byte, Color>();
		// Five random-gold stages, numbered 1 to 5.
		randomGoldColors.Add(1, new Color(1,1,1));
		randomGoldColors.Add(2, new Color(0,1,0));
		randomGoldColors.Add(3, new Color(0,0,1));
		randomGoldColors.Add(4, new Color(0.94f,0.51f,0));
		randomGoldColors.Add(5, new Color(1,0,0));
		/// 品质对应行车
		qualityRunCounts = new Dictionary<enCarQualityType, byte>();
		// Grades H, G and F share 5; E and D share 30; C and B share 50; A gets 80 and S gets 100.
		qualityRunCounts.Add(enCarQualityType.H, 5);
		qualityRunCounts.Add(enCarQualityType.G, 5);
		qualityRunCounts.Add(enCarQualityType.F, 5);
		qualityRunCounts.Add(enCarQualityType.E, 30);
		qualityRunCounts.Add(enCarQualityType.D, 30);
		qualityRunCounts.Add(enCarQualityType.C, 50);
		qualityRunCounts.Add(enCarQualityType.B, 50);
		qualityRunCounts.Add(enCarQualityType.A, 80);
		qualityRunCounts.Add(enCarQualityType.S, 100);
	}
	/// <summary>
	/// 当前关卡
	/// </summary>	
	public static byte CurrentLevel
	{
		// Decrypts the held string and parses it as a byte; a decrypted value outside 0–255 would
		// make byte.Parse throw.
		get
		{
			return byte.Parse(CommonMethod.DeCrypt(encryptedCurrentLevel));
		}
		set
		{
			// Updates the in-memory copy, then writes the same value as a plain int and saves
			// straight away, so progress survives a crash right after a level.
			encryptedCurrentLevel = CommonMethod.EnCrypt(value.ToString());
			PlayerPrefs.SetInt(currentLevelKey,value);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// 游戏币
	/// </summary>
	public static int Gold {
		get {
			// Every read decrypts and parses again; nothing is cached in plain form.
			return int.Parse (CommonMethod.DeCrypt (encryptedGold));
		}
		set {
			// The encrypted text is both kept in memory and written as the stored string, so
			// InitGameData can decrypt the saved value the same way.
			encryptedGold = CommonMethod.EnCrypt(value.ToString());
			PlayerPrefs.SetString(userGoldKey, encryptedGold);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// 加速道具数量
	/// </summary>	
	public static int Run2Count
	{
		get
		{
			// Read the same way as Gold, from its own encrypted field.
			return int.Parse(CommonMethod.DeCrypt(encryptedRun2Count));
		}
		set
		{
			// Written and saved immediately, in the same way as Gold.
			encryptedRun2Count = CommonMethod.EnCrypt(value.ToString());
			PlayerPrefs.SetString(run2CountKey,encryptedRun2Count);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// 选车界面当前车型的上一辆车子
	/// </summary>
	public static byte LastCar{
		get {
			// Set by InitGameData to the highest owned car id; it is kept only in memory.
			return byte.Parse(CommonMethod.DeCrypt(encryptedLastCar));			
		}
		set {
			// Nothing is written to PlayerPrefs here, so the value is lost when the app closes.
			encryptedLastCar = CommonMethod.EnCrypt(value.ToString());	
		}
	}
	/// <summary>
	/// 选车界面当前车型的当前车子
	/// </summary>	
	public static byte CurrentSelectCar
	{
		get
		{
			// Starts at 0 and is reset to 0 by InitGameData.
			return byte.Parse(CommonMethod.DeCrypt(encryptedCurrentSelectCar));
		}
		set
		{
			// In-memory only, like LastCar.
			encryptedCurrentSelectCar = CommonMethod.EnCrypt(value.ToString());
		}
	}
	/// <summary>
	/// 选车界面当前车型的下一辆车子
	/// </summary>
	public static byte NextCar{
		get {
			// Nothing in this class sets NextCar, so it stays at its starting encrypted "0" unless
			// other code changes it.
			return byte.Parse(CommonMethod.DeCrypt(encryptedNextCar));
		}
		set {
			// In-memory only, like LastCar.
			encryptedNextCar = CommonMethod.EnCrypt(value.ToString());
		}
	}
	/// <summary>
	/// Loads the player's state from PlayerPrefs into the static fields. CurrentLevel is set before
	/// the star and random-gold loops because both stop at it. Any setters called here write their
	/// values back, so missing or broken stored values are replaced by the defaults.
	/// </summary>
	public static void InitGameData()
	{
		/// 默认选中第一辆车
		LastCar = 0;
		// Both selection fields start at car 0; the car-list loop below then moves LastCar to the
		// highest owned car.
		CurrentSelectCar = 0;
		/// 当前关卡
		if (PlayerPrefs.HasKey(currentLevelKey))
		{
			// The stored int is cast to byte, so a stored value above 255 wraps; for example 257
			// becomes 1.
			CurrentLevel = (byte)PlayerPrefs.GetInt(currentLevelKey);
		}
		else
		{
			// With no saved level, play starts at level 1, and the setter also writes that 1 to
			// PlayerPrefs.
			CurrentLevel = 1;
		}
		/// 游戏币
		if (PlayerPrefs.HasKey (userGoldKey)) {			
			try {				
				// The saved string is decrypted and parsed; if the key holds text that fails
				// either step, the catch resets gold to 0.
				Gold = int.Parse( CommonMethod.DeCrypt( PlayerPrefs.GetString (userGoldKey)));				
			}catch(Exception){
				// Setting Gold here also overwrites the bad stored value with encrypted "0".
				Gold = 0;				
			}
		} else {
			Gold = 0;
		}
		/// 加速道具数量
		if (PlayerPrefs.HasKey(run2CountKey))
		{
			try
			{
				// Same load-or-reset pattern as gold, under the booster key.
				Run2Count = int.Parse(CommonMethod.DeCrypt(PlayerPrefs.GetString(run2CountKey)));
			}
			catch (Exception)
			{
				Run2Count = 0;
			}
		}
		else
		{
			Run2Count = 0;
		}
		/// 用户拥有汽车列表
		userCarList = new List<byte>();
		// Car 0 is always owned; any other id is owned when the encrypted "userCarList"+id key
		// exists. For example, with keys for cars 3 and 7 the list becomes [0, 3, 7] and LastCar
		// ends as 7.
		for (byte i = 0;i<carDatas.Count;++i)
		{
			if (i == 0 || PlayerPrefs.HasKey(CommonMethod.EnCrypt(userCarListKey + i)))
			{//默认第一辆车
				userCarList.Add(i);
				LastCar = i;
			}
		}
		/// 过关记录
		userLevelStars = new Dictionary<byte, byte> ();
		// Loads stars for levels 1 to CurrentLevel−1; PlayerPrefs.GetInt returns 0 for an absent
		// key, so a passed level with no saved stars reads as 0. With CurrentLevel 5 this reads
		// levels 1–4.
		for (byte level = 1; level < CurrentLevel; ++level) {
			userLevelStars.Add(level,(byte)PlayerPrefs.GetInt(userLevelsKey + level));
		}
		/// 金币随机挡指
		levelRandomGolds = new Dictionary<byte, byte> ();
		// Unlike the star loop, only levels whose key exists are added; other levels then read as
		// 0 through GetRandomGoldCount.
		for (byte level = 1; level < CurrentLevel; ++level) {
			if (PlayerPrefs.HasKey(userLevelRandomGoldsKey + level)) {
				levelRandomGolds.Add (level,(byte)PlayerPrefs.GetInt(userLevelRandomGoldsKey + level));
			}
		}
		if (PlayerPrefs.HasKey(gameSetKey))
		{//读取游戏设置
			string values = PlayerPrefs.GetString(gameSetKey);
			// Expects the five fields in SaveGameSet's order: background volume, background on,
			// effect volume, effects on, quality. For example "0.7;True;0.7;True;0". A missing or
			// unparsable field throws here, because there is no catch.
			string[] sets = values.Split(setSeparator);
			gameSet = new clGameSet(float.Parse(sets[0]), bool.Parse(sets[1]), 
				float.Parse(sets[2]), bool.Parse(sets[3]),
				byte.Parse(sets[4]));
		}
		else
		{
			// With no saved settings, the parameterless constructor supplies the defaults.
			gameSet = new clGameSet();
		}
		/// 获得的漫行
		manXingList = new List<byte>();
		// Roaming types are numbered 1 to 50; a type counts as owned when its key exists.
		for (byte i = 1; i <= 50; ++i)
		{
			if (PlayerPrefs.HasKey(manXingKey + i))
			{
				manXingList.Add(i);
			}
		}
		/// 每辆车解锁的关卡
		carLevels = new Dictionary<byte, List<byte>>();
		// Every car id gets a list, possibly empty, so SetCarLevel can index any id. This costs 20
		// cars × 200 levels = 4000 HasKey checks on each call.
		for (byte car = 0;car<carDatas.Count;++car)
		{
			carLevels.Add(car, new List<byte>());
			for (byte level = 1; level <= maxLevel; ++level)
			{
				if (PlayerPrefs.HasKey(carLevelInfosKey + car + "-" + level))
				{
					carLevels[car].Add(level);
				}
			}			
		}
		/// 得的火朵数
		for (byte rateIndex = 0; rateIndex < goldRates.Count; ++rateIndex) {
			// Rate index r fills table indices 10r to 10r+9.
			for (int i = rateIndex * 10; i < rateIndex * 10 + 10; ++i) {
				// The table has 99 slots, so index 99, which equals the array length, is skipped;
				// the tenth rate fills only slots 90–98.
				if (i != goldRateTable.Length) {
					// For example, slots 0–9 get 50/1000 = 0.05 and slots 90–98 get 1/1000 =
					// 0.001.
					goldRateTable[i] = goldRates[rateIndex] / 1000f;
				}
			}
		}
	}
	/// <summary>
	/// 得到赛车列表
	/// </summary>
	public static List<byte> GetUserCarList()
	{
		// Returns the live list rather than a copy, so callers see later CarListAdd and
		// CarListRemove changes.
		return userCarList;
	}
	/// <summary>
	/// 解锁赛车
	/// </summary>	
	public static void CarListAdd(byte carId)
	{
		// Does not check for an existing entry; adding an owned id twice lists it twice in memory,
		// while the stored key is simply rewritten.
		userCarList.Add(carId);
		// The key is the encrypted form of "userCarList" plus the id. Its empty value is never
		// read; InitGameData only tests whether the key exists.
		PlayerPrefs.SetString(CommonMethod.EnCrypt(userCarListKey + carId),string.Empty);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// 重置解锁
	/// </summary>
	public static void CarListRemove (byte carId)
	{
		// Removes only the first matching entry from memory, then deletes the key so the car is
		// not owned on the next load.
		userCarList.Remove(carId);
		PlayerPrefs.DeleteKey(CommonMethod.EnCrypt(userCarListKey + carId));
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// 当前星星数
	/// </summary>
	public static byte GetUserLevelStar(byte level)
	{
		// Levels without a record, including those not yet reached, report 0 stars.
		if (userLevelStars.ContainsKey(level))
		{
			return userLevelStars[level];
		}
		return 0;
	}
	/// <summary>
	/// 刷新当前星星数
	/// </summary>
	/// <param name="level">当前关卡</param>
	/// <param name="star">星星数</param>
	public static void ChangeUserLevelStar(byte level,byte star)
	{
		if (userLevelStars.ContainsKey(level))
		{
			// Only a better result is kept: with 2 stars stored, a star value of 3 replaces it,
			// but a value of 1 leaves it unchanged.
			if (userLevelStars[level] < star)
			{
				userLevelStars[level] = star;
				PlayerPrefs.SetInt(userLevelsKey + level, star);
			}
		}
		else
		{
			// The first result for a level is stored whatever its value.
			userLevelStars.Add(level, star);
			PlayerPrefs.SetInt(userLevelsKey + level, star);
		}
		// Save is called even when nothing was written because the new value was not higher.
		PlayerPrefs.Save();
	}
	/// <summary>
	/// 关卡随机金币数
	/// </summary>
	public static byte GetRandomGoldCount(byte level)
	{
		// Unset levels report 0, which is also the value the page check below requires before
		// raising a page.
		if (levelRandomGolds.ContainsKey(level))
			return levelRandomGolds[level];
		return 0;
	}
	/// <summary>
	/// 设置关卡随机金币数
	/// </summary>
	public static void SetRandomGoldCount(byte level,byte count)
	{
		if (levelRandomGolds.ContainsKey(level))
		{
			// Unlike ChangeUserLevelStar, this overwrites the value even when it is lower.
			levelRandomGolds[level] = count;
		}
		else
		{
			levelRandomGolds.Add(level, count);
		}
		// The value is stored under "userLevelRandomGoldsList" plus the level number.
		PlayerPrefs.SetInt(userLevelRandomGoldsKey + level, count);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// 检查这一页的金币算法是否可以进阶
	/// </summary>
	public static void CheckPageRandomGoldCount(byte level)
	{
		// Finds the first level of the page holding the given level. For level 7: (7−1)/4 = 1,
		// 1×4+1 = 5, so the page is levels 5–8. For level 4: 3/4 = 0, giving page 1–4.
		byte page = (byte)( ((level - 1 ) / pageLevelCount ) * pageLevelCount + 1 );
		for (byte i = page; i < page + pageLevelCount; ++i)
		{
			// Stops as soon as a level on the page has not yet been passed.
			if (i >= CurrentLevel) { return; }
			// Every level on the page must have exactly 3 stars.
			if (userLevelStars[i] != 3) { return; }
		}
		for (byte i = page; i < page + pageLevelCount; ++i)
		{
			// Raises the page only when all four levels are still at 0, so a page moves up once,
			// from 0 to 1, and never further through this method.
			if (GetRandomGoldCount(i) != 0) { return; }
		}
		for (byte i = page; i < page + pageLevelCount; ++i)
		{
			// Each level goes from 0 to 1, and each call to SetRandomGoldCount saves at once.
			SetRandomGoldCount(i,(byte)(GetRandomGoldCount(i) + 1));
		}
	}
	/// <summary>
	/// 设置数字sprite
	/// </summary>
	public static void NumberSprite(List<UISprite> sprites,string prefix,float number,bool center = false)
	{
		// CommonMethod.NumberToSingleChar supplies the characters that are drawn.
		char[] chars = CommonMethod.NumberToSingleChar(number);
		for (byte index = 0; index < chars.Length; ++index)
		{
			// Fills sprites from the right end of the text, so sprites[0] shows the last
			// character. For "305", sprites[0] gets prefix+"5", sprites[1] gets "0" and sprites[2]
			// gets "3".
			string ch = chars[chars.Length - 1 - index].ToString();
			string name;
			if (ch == ".") {
				// A decimal point uses the sprite named prefix+"dot".
				name  = prefix + "dot";
			} else {
				name  = prefix + ch;
			}
			// Characters beyond the number of sprites are dropped, losing the leading digits.
			if (index < sprites.Count)
			{
				sprites[index].spriteName = name;
				sprites[index].gameObject.SetActive(true);
			}
		}
		// Hides every sprite beyond the text length, so a shorter number leaves no old digits
		// showing.
		for (byte hideIndex = (byte)chars.Length; hideIndex < sprites.Count; ++hideIndex)
		{
			sprites[hideIndex].gameObject.SetActive(false);
		}
		if (center)
		{
			// Centring uses number.ToString() to count characters.
			NumberSpriteCenter(sprites ,number.ToString());
		}
	}
	/// <summary>
	/// 设置数字sprite
	/// </summary>
	public static void NumberSprite(List<UISprite> sprites,string prefix,string number ,bool center = false )
	{		
		// Same drawing as the float overload, but uses the given text as is, so the caller
		// controls formatting.
		char[] chars = number.ToCharArray();
		for (byte i = 0; i < chars.Length; ++i)
		{
			// Also reversed: sprites[0] shows the rightmost character.
			string ch = chars[chars.Length - 1 - i].ToString();
			string name;
			if (ch == "."){
				name  = prefix + "dot";
			} else {
				name  = prefix + ch;
			}
			if (i < sprites.Count)
			{
				sprites[i].spriteName = name;
				sprites[i].gameObject.SetActive(true);
			}
		}
		// Unused sprites are hidden, as in the float overload.
		for (byte j = (byte)chars.Length; j < sprites.Count; ++j)
		{
			sprites[j].gameObject.SetActive(false);
		}
		if (center)
		{
			// Centring counts the characters of the given text.
			NumberSpriteCenter(sprites,number);
		}
	}
	/// <summary>
	/// 设置数字居中
	/// </summary>
	private static void NumberSpriteCenter(List<UISprite> sprittes,string number)
	{
		// Full row width minus half of the drawn width. With 6 sprites 20 wide and the text "305":
		// 6×20 − 3×20/2 = 120 − 30 = 90.
		float len = sprittes.Count * sprittes[0].width - number.Length * sprittes[0].width/2;
		// Moves the sprites' shared parent to x = −90 in that example and keeps its y and z; all
		// sprites are assumed to share one parent.
		sprittes[0].transform.parent.localPosition = new Vector3(-len, sprittes[0].transform.parent.localPosition.y, sprittes[0].transform.parent.localPosition.z);
	}
	/// <summary>
	/// 清除游戏数据
	/// </summary>
	public static void ClearGameData()
	{
		/// 清除解锁关卡
		for (byte i = 1; i <= maxLevel; ++i)
		{
			// Star keys are deleted for all 200 levels, not only for passed ones.
			PlayerPrefs.DeleteKey (userLevelsKey + i);
		}
		/// 清除汽车列表
		for (byte i = 0;i<carDatas.Count;++i)
		{
			// Car ownership keys are deleted for every car, including car 0, which InitGameData
			// adds back anyway.
			PlayerPrefs.DeleteKey(CommonMethod.EnCrypt(userCarListKey + i));
		}
		/// 清除随机金币算法挡位
		for (byte i = 1;i<CurrentLevel;++i )
		{
			// Reads the in-memory CurrentLevel, which still holds the old progress, because the
			// level key is deleted only further down.
			PlayerPrefs.DeleteKey(userLevelRandomGoldsKey + i);
		}
		for (byte i = 1; i <= 50; ++i)
		{
			// Removes roaming keys 1 to 50, matching the range InitGameData scans.
			PlayerPrefs.DeleteKey(manXingKey+ i);
		}
		/// 每辆车解锁的关卡
		for (byte car = 0; car < carDatas.Count; ++car)
		{
			for (byte level = 1; level <= maxLevel; ++level)
			{
				// Deletes every car–level key, 4000 in total.
				PlayerPrefs.DeleteKey(carLevelInfosKey + car + "-" + level);
			}
		}
		/// 清空游戏币
		PlayerPrefs.DeleteKey(userGoldKey);
		// The saved settings under gameSetKey are not deleted, so volume and quality choices
		// survive a reset.
		PlayerPrefs.DeleteKey (currentLevelKey);		
		PlayerPrefs.DeleteKey (run2CountKey);
		firstEnter = true;
		// Reloads the first scene in the build order; the in-memory statics are left as they are
		// here.
		Application.LoadLevel(0);
	}
	/// <summary>
	/// 保存游戏设置
	/// </summary>
	public static void SaveGameSet()
	{
		// Joins the five fields in the exact order InitGameData parses them. A bool becomes "True"
		// or "False", which bool.Parse reads back.
		string values = gameSet.backgroundVolume.ToString() + setSeparator + gameSet.backgroundSoundOn.ToString() + setSeparator + gameSet.soundVolume.ToString() + setSeparator + gameSet.soundOn.ToString() + setSeparator + gameSet.quality.ToString();
		PlayerPrefs.SetString(gameSetKey, values);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// 播放游戏声音
	/// </summary>
	public static void PlayGameSound(enSound type)
	{
		// Applies the current gameSet to whichever scene's audio sources exist.
		switch(type)
		{
		case enSound.BackgroundMusic:
			// The lobby is checked first; the game scene is used only when no lobby instance
			// exists.
			if(LobbyScene.Instance != null)
			{

				// The lobby plays background music at the full set volume.
				LobbyScene.Instance.backGroundAudioSource.volume = gameSet.backgroundVolume;
				// Starts the music only when it is stopped and switched on, and pauses it only
				// when it is playing and switched off; otherwise only the volume changes.
				if(!LobbyScene.Instance.backGroundAudioSource.isPlaying)
				{
					if(gameSet.backgroundSoundOn)
					{
						LobbyScene.Instance.backGroundAudioSource.Play();
					}
				}
				else
				{
					if(!gameSet.backgroundSoundOn)
					{
						LobbyScene.Instance.backGroundAudioSource.Pause();
					}
				}
			} else if (GameScene.instance != null){
				// The game scene plays background music at 60% of the setting; for example 0.7 ×
				// 0.6 = 0.42.
				GameScene.instance.backGroundAudioSource.volume = gameSet.backgroundVolume * 0.6f;
				if(!GameScene.instance.backGroundAudioSource.isPlaying)
				{
					if(gameSet.backgroundSoundOn)
					{
						GameScene.instance.backGroundAudioSource.Play();
					}
				}
				else
				{
					if(!gameSet.backgroundSoundOn)
					{
						GameScene.instance.backGroundAudioSource.Pause();
					}
				}
			}
			break;
		case enSound.RunSound:
			// This case and the others that use GameScene.instance directly need a loaded game
			// scene. The sound restarts only after it has finished, so repeated calls do not
			// stack.
			if(!GameScene.instance.runAudioSource.isPlaying && gameSet.soundOn)
			{
				GameScene.instance.runAudioSource.Play();
				// The volume is applied after Play, on the same frame.
				GameScene.instance.runAudioSource.volume = gameSet.soundVolume;
			}
			break;
		case enSound.BreakSound:
			// The brake sound uses the same rule: it plays only if it is not already playing and
			// effects are on.
			if(!GameScene.instance.stopAudioSource.isPlaying && gameSet.soundOn)
			{
				GameScene.instance.stopAudioSource.Play();
				GameScene.instance.stopAudioSource.volume = gameSet.soundVolume;
			}
			break;
		case enSound.CountDown:
			if(gameSet.soundOn)
			{
				// PlayOneShot lets countdown beeps overlap on the shared one-shot source.
				GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
				GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.countdownClip);
			}
			break;
		case enSound.Go:
			if(gameSet.soundOn)
			{
				GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
				// The same shared source and volume as the countdown, with the go clip.
				GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.goClip);
			}
			break;
		case enSound.ButtonClick:
			if(gameSet.soundOn)
			{
				// Button clicks work in both scenes, preferring the lobby's source, like the
				// background music.
				if(LobbyScene.Instance != null)
				{
					LobbyScene.Instance.shotAudioSource.volume = gameSet.soundVolume;
					LobbyScene.Instance.shotAudioSource.PlayOneShot(LobbyScene.Instance.buttonClip);
				} else if (GameScene.instance != null){
					GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
					GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.buttonClip);
				}
			}
			break;
		case enSound.Success:
			if(gameSet.soundOn)
			{
				GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
				// The success clip goes through the game scene's shared one-shot source.
				GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.successClip);
			}
			break;
		case enSound.Fail:
			if(gameSet.soundOn)
			{
				GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
				// The fail clip follows the same path as the success clip.
				GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.failClip);
			}
			break;
		case enSound.Gold:
			if(gameSet.soundOn)
			{
				// Gold pickups use the same lobby-first choice as button clicks.
				if(LobbyScene.Instance != null)
				{
					LobbyScene.Instance.shotAudioSource.volume = gameSet.soundVolume;
					LobbyScene.Instance.shotAudioSource.PlayOneShot(LobbyScene.Instance.goldClip);
				} else if (GameScene.instance != null){
					GameScene.instance.shotAudioSource.volume = gameSet.soundVolume;
					GameScene.instance.shotAudioSource.PlayOneShot(GameScene.instance.goldClip);
				}
			}
			break;
		}
	}
	/// <summary>
	/// 获得漫行
	/// </summary>
	/// <param name="type">漫行类型</param>
	public static void GetManXing(byte type)
	{
		// Adds to the list without checking for duplicates. It does not call PlayerPrefs.Save, so
		// the key is written to disk at the next Save from another method or when Unity saves on
		// quit.
		manXingList.Add(type);
		PlayerPrefs.SetString(manXingKey + type,string.Empty);
	}
	/// <summary>
	/// 解锁关卡后设置汽车对应关卡信息
	/// </summary>
	/// <param name="carId">Car ID</param>
	/// <param name="level">关卡</param>
	public static void SetCarLevel(byte carId,byte level)
	{
		// Skips levels already recorded for this car, so each car–level pair is stored once.
		if (carLevels[carId].Contains(level)){ return ; }
		carLevels[carId].Add(level);
		// Only the existence of the key matters; it also waits for a later PlayerPrefs.Save.
		PlayerPrefs.SetString(carLevelInfosKey + carId + "-" + level, string.Empty);
	}
}
/// <summary>
/// 汽车特殊性质
/// </summary>
public enum enCarSpecialType : byte
{
	/// <summary>
	/// Cars with no special trait; carSpecialDescriptions still has a text for this value.
	/// </summary>
	NULL,
	/// <summary>
	/// 小转弯
	/// </summary>
	SmallRotate,
	/// <summary>
	/// 大转弯
	/// </summary>
	BigRotate,
	/// <summary>
	/// 好加速
	/// </summary>
	GoodSpeedAdd,
	/// <summary>
	/// 坏加速
	/// </summary>
	BadSpeedAdd
}

/// <summary>
/// 汽车品质
/// </summary>
public enum enCarQualityType : byte
{
	/// <summary>
	/// Grades go from lowest to highest, H to S: carDatas assigns them in that order and
	/// qualityRunCounts grows along it.
	/// </summary>
	H,
	G,
	F,
	E,
	D,
	C,
	B,
	A,
	S
}
/// <summary>
/// 关卡路面类型
/// </summary>
public enum enMaxSpeedResultType : byte
{
	/// <summary>
	/// 砖路面
	/// </summary>
	Brick,
	/// <summary>
	/// 长障碍
	/// </summary>
	LongBarrier,
	/// <summary>
	/// 短障碍
	/// </summary>
	ShortBarrier,
	/// <summary>
	/// 判出道
	/// </summary>
	GoOut,
	/// <summary>
	/// 翻车
	/// </summary>
	TurnOverCar,
	/// <summary>
	/// 下斜坡
	/// </summary>
	DownSlope,
	/// <summary>
	/// 上斜坡
	/// </summary>
	UpSlope
}
/// <summary>
/// 游戏设置数据
/// </summary>
public class clGameSet
{
	/// <summary>
	/// 背景音量
	/// </summary>
	public float backgroundVolume;
	/// <summary>
	/// 背景声音开关
	/// </summary>
	public bool backgroundSoundOn;
	/// <summary>
	/// 音效音量
	/// </summary>
	public float soundVolume;
	/// <summary>
	/// 音效开关
	/// </summary>
	public bool soundOn;
	/// <summary>
	/// 画质
	/// </summary>
	public byte quality;
	/// <summary>
	/// 构造函数
	/// </summary>
	public clGameSet(){
		// Defaults: both volumes at 0.7, both sounds on, quality 0.
		backgroundVolume = 0.7f;
		backgroundSoundOn = true;
		soundVolume = 0.7f;
		soundOn = true;
		quality = 0;
	}
	/// <summary>
	/// 构造函数
	/// </summary>
	public clGameSet (float backgroundVolume, bool backgroundSoundOn, float soundVolume, bool soundOn, byte quality)
	{
		this.backgroundVolume = backgroundVolume;
		this.backgroundSoundOn = backgroundSoundOn;
		this.soundVolume = soundVolume;
		this.soundOn = soundOn;
		this.quality = quality;
	}
}
/// <summary>
/// 游戏的平台
/// </summary>
public enum enChannel
{
	/// <summary>
	/// 聚能
	/// </summary>
	JuNeng = 1,
	/// <summary>
	/// 手游自有渠道
	/// </summary>
	OwnChannel = 2,
	/// <summary>
	/// Values are set explicitly and are not in declaration order; OfficalWebSite is 3 although it
	/// is declared after the 4.
	/// </summary>
	BaiDu91 = 4,
	/// <summary>
	/// 官网自有渠道
	/// </summary>
	OfficalWebSite = 3
}
/// <summary>
/// 声音类型
/// </summary>
public enum enSound
{
	/// <summary>
	/// 背景音乐
	/// </summary>
	BackgroundMusic,
	/// <summary>
	/// 加速声音
	/// </summary>
	RunSound,
	/// <summary>
	/// 刹车声音
	/// </summary>
	BreakSound,
	/// <summary>
	/// 倒计时
	/// </summary>
	CountDown,
	/// <summary>
	/// Go
	/// </summary>
	Go,
	/// <summary>
	/// 点击按钮
	/// </summary>
	ButtonClick,
	/// <summary>
	/// 胜利
	/// </summary>
	Success,
	/// <summary>
	/// 失败
	/// </summary>
	Fail,
	/// <summary>
	/// 获取火朵时
	/// </summary>
	Gold	
}

/// <summary>
/// 大厅一级菜单类型
/// </summary>
public enum enLobbyPanel
{
	/// <summary>
	/// 主界面
	/// </summary>
	MainPanel,
	/// <summary>
	/// 解锁界面
	/// </summary>
	UnClockMenu,
	/// <summary>
	/// 升级界面
	/// </summary>
	UpGradeMenu,
	/// <summary>
	/// 出车界面
	/// </summary>
	OutCarMenu,
	SelectLevelPanel,
	/// <summary>
	/// 故事界面
	/// </summary>
	StoryMenu
}
/// <summary>
/// 赛车模拟器
/// </summary>
public enum enCarControllerType
{
	/// <summary>
	/// 正常赛车
	/// </summary>
	Formal,
	/// <summary>
	/// 出车界面
	/// </summary>
	Display
}
/// <summary>
/// 赛车地形
/// </summary>
public enum enRoadType
{
	Land,
	Jump,
	ObstacleLong,
	ObstacleShort,
	AirWall
}
/// <summary>
/// 广告类型
/// </summary>
public enum enADType
{
	NULL,
	APPX,
	SSP
}
