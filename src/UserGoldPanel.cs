using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserGoldPanel : MonoBehaviour {

    public GameObject preGoldSprite;
    public Transform userGoldPosition;
    public UILabel userGoldLabel;
    public int showGold = 0;

    int addGold;
    List<GameObject> goldSpriteList = new List<GameObject>();
    int goldNum = 20;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Splits the gain across goldNum coins, stops an earlier run's pending coins and destroys its
    /// spawned ones. For example, 45 gold gives ceil(45/20) = 3 per coin.
    /// </summary>
    public void ShowGoldAnimation(int gold) {
        StopAllCoroutines();
        foreach (GameObject go in goldSpriteList) {
            if (go != null) {
                Destroy(go);
            }
            
        }
        goldSpriteList.Clear();


        addGold = (int)Mathf.Ceil((float)gold / goldNum);

        for (byte i = 0; i < goldNum; i++) {
            StartCoroutine(CreateGoldSprite(i));
        }
    }

    IEnumerator CreateGoldSprite(byte index) {
        // Coins spawn 0.1 s apart, the last at 1.9 s.
        yield return new WaitForSeconds(index * 0.1f);
        //播放音乐
        GameData.PlayGameSound(enSound.Gold);
        GameObject goldSprite = NGUITools.AddChild(gameObject, preGoldSprite);
        goldSprite.GetComponent<GoldSpriteControl>().InitData(userGoldPosition, GoldAnimationOver);
        goldSpriteList.Add(goldSprite);
    }

    void GoldAnimationOver() {
        // Cap each step so the label lands exactly on GameData.Gold, which is already updated.
        if (GameData.Gold - showGold >= addGold) {
            showGold += addGold;
        }
        else {
            showGold = GameData.Gold;
        }
        RefreshUserGold(showGold);
        // Once the count finishes, rerun GameCheck so the car hint reflects the new gold.
        if (showGold == GameData.Gold && LobbyScene.Instance.selectLevelPanel.gameObject.activeSelf) {
            LobbyScene.Instance.selectLevelPanel.GameCheck();
        }
    }

    public void RefreshUserGold(int gold) {
        showGold = gold;
        userGoldLabel.text = showGold.ToString() ;
    }
}
