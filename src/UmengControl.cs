/*
 * Holds ad account data per ad type and reports gameplay events to Umeng analytics. The
 * constructor runs the package check, starts analytics, and keeps channelID and branch, whose
 * concatenation is the online-config key that names the ad type. InitAd reads that key and, if the
 * chosen type has registered data, passes every registered entry to AdControl. After a success
 * adType stays set, so later calls return at once. AddAdData must run before the first successful
 * InitAd for its entry to be forwarded.
 */
using UnityEngine;
using System.Collections.Generic;

public class clADData {
    public string id = string.Empty;
    public string pass = string.Empty;
    public clADData(string ID, string PASS) {
        id = ID;
        pass = PASS;
    }
}

public class UmengControl {
    public static UmengControl _UmengControl = null;

    private string key;
    private string value;


    public string channelID;
    public enADType adType = enADType.NULL;
    /// <summary>
    /// Keyed by ad type; Dictionary.Add throws if the same type is added twice.
    /// </summary>
    public Dictionary<enADType, clADData> adDataDict = new Dictionary<enADType,clADData>();

    public UmengControl(string packageName, string appKeyAndroid, string onlineParams, string channelID, string branch) {
        // key and value are used only as the pair key+value when reading the online config.
        key = channelID;
        value = branch;

        AdControl._AdControl.CheckPackageName(packageName);
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKeyAndroid, channelID);


    }

    public void AddAdData(enADType type, string id, string pass) {
        adDataDict.Add(type, new clADData(id, pass));
    }

    bool InitOnlineConfig() {
        Umeng.Analytics.UpdateOnlineConfig();
        // For example, channel "c1" and branch "b" give the key "c1b"; the returned text must
        // equal an enADType name exactly.
        string temp = Umeng.Analytics.GetConfigParamForKey(key + value);
       if (temp == enADType.NULL.ToString()) {
            adType = enADType.NULL;
            JMessage.AddDebugText("获取到广告参数NULL");
        }
       else if (temp == enADType.APPX.ToString()) {
            adType = enADType.APPX;
            JMessage.AddDebugText("获取到广告参数APPX");
        }
        else if (temp == enADType.SSP.ToString()) {
            adType = enADType.SSP;
            JMessage.AddDebugText("获取到广告参数SSP");
        }
        else {
            JMessage.AddDebugText("未请求到广告参数");
            adType = enADType.NULL;
        }

        // A missing or unrecognised value leaves NULL and returns false, so the next InitAd
        // queries again.
        return adType != enADType.NULL;
    }

    public   bool InitAd() {
        // Once a type is set, the online config is not read again.
        if (adType != enADType.NULL) {
            return true;
        }
        if (InitOnlineConfig()) {

            // A type with no registered data resets adType, so a later call queries the config
            // again.
            if (!adDataDict.ContainsKey(adType)) {
                JMessage.AddDebugText("未设置" + adType + "广告类型数据！");
                JMessage.showMessage = true;
                adType = enADType.NULL;
                return false;
            }

            // Every registered type is forwarded, not only the selected one.
            foreach(var kv in adDataDict) {
                AdControl._AdControl.AddAdData(kv.Key.ToString(), kv.Value.id, kv.Value.pass);
            }
            return true;
        }
        return false;
    }

    public   void StartLevel(string temp) {
        Umeng.GA.StartLevel(temp);
    }

    public  void FinishLevel(string temp) {
        Umeng.GA.FinishLevel(temp);
    }

    public  void FailLevel(string temp) {
        Umeng.GA.FailLevel(temp);
    }

    public void Use(string temp) {
        // Reports one use of the item with a price of 0.
        Umeng.GA.Use(temp, 1, 0);
    }

    public void BuyProp(string temp, int num, double price) {
        Umeng.GA.Buy(temp, num, price);
    }
    //进间交易界面
    public void TradeCar() {
        Umeng.Analytics.Event("TradeCar");
    }

    public void ShiJia(string temp) {
        Umeng.Analytics.Event("ShiJia", temp);
    }

    public void StartLevelWithCarID(string level, string index, string carID) {
        // The three fields are joined with ';' into one event label, for example "5;2;3".
        Umeng.Analytics.Event("StartLevelWithCarID", level + ";" + index + ";" + carID);
    }

    public void FinishLevelWithCarID(string level, string index, string carID) {
        Umeng.Analytics.Event("FinishLevelWithCarID", level + ";" + index + ";" + carID);
    }

    public void FailLevelWithCarID(string level, string index, string carID) {
        Umeng.Analytics.Event("FailLevelWithCarID", level + ";" + index + ";" + carID);
    }
}
