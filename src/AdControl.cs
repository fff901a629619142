/*
 * Forwards ad setup, interstitial display and a package-name check to the current Android
 * activity, reached through UnityPlayer, as Java method calls. ShowSpot calls through only once
 * UmengControl has chosen an ad type, and it passes that type's name.
 */
using UnityEngine;


public class AdControl{

    public static AdControl _AdControl = new AdControl();
    AndroidJavaClass jc;
    //通过AndroidJavaObject获得一个实例化的对象
    AndroidJavaObject jo;

    private AdControl() {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void AddAdData(string type, string id, string pass) {
        jo.Call("AddAdData", new string[]{ type, id, pass});
    }

    public void ShowSpot() {
        if (!UmengControl._UmengControl.InitAd()) {
            return;
        }
        jo.Call("showSpot", new string[] { UmengControl._UmengControl.adType.ToString() });
    }

    public void CheckPackageName(string temp) {
        try {
            // GetManifest returns fields joined by ';', and only the first field is compared with
            // the expected package name.
            string[] strArr = jo.Call<string>("GetManifest").Split(';');
            if (strArr[0] != temp) {
                CheckFial();
            }
        } catch (System.Exception) {
            CheckFial();
        }
    }

    void CheckFial() {
        while(true) {
 
        }
    }
    
}
