using UnityEngine;

public class GoldControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	void OnTriggerEnter (Collider con){
		// Only the car's bottom collider collects; others pass through.
		if(con.name != "ColliderBottom"){
			return;
		}
		// Adds the level's per-coin value, then destroys the coin so it counts once.
		GameScene.instance.currentGold += GameScene.instance.currentLevelInfo.levelGold;
		GameScene.instance.controlPanel.PickupGold();
		Destroy(gameObject);
	}
}
