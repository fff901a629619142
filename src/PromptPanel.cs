/*
 * Shows a one-line prompt that rises from 60 below centre at 50 units per second and hides once it
 * reaches 60 above, which takes 2.4 seconds.
 */
using UnityEngine;

public class PromptPanel : MonoBehaviour {

	public UILabel promptLabel;
	private float moveSpeed  = 50;
	private float stopPosition= 60;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(promptLabel.transform.localPosition.y < stopPosition)
		{
			promptLabel.transform.localPosition = new Vector3(0,promptLabel.transform.localPosition.y + Time.deltaTime * moveSpeed,0);
		}
		else
		{
			HidePrompt();
		}
	}

	public void ShowPrompt(string str)
	{
		promptLabel.text = str;
		// The start position is the negative of the stop height, so each prompt travels 120 units.
		promptLabel.transform.localPosition = new Vector3(0,-stopPosition,0);
		gameObject.SetActive(true);
	}

	private void HidePrompt()
	{
		promptLabel.text = string.Empty;
		gameObject.SetActive(false);
	}



}
