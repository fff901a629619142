/*
 * Counts frames and, every 2 seconds, shows the average frame rate rounded up, in displayLabel if
 * one is assigned, otherwise in a GUI label at the top right.
 */
using UnityEngine;

public class DisplayFps : MonoBehaviour
{

	/// <summary>
	/// 每隔2秒更新fps（取得为计算时间内的平均值）
	/// </summary>
	public UILabel displayLabel;
	private float startTime;
	private string fps;
	private int fpsCount;
	const float TIME_FPS = 2;
	// Use this for initialization
	void Start ()
	{
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		fpsCount++;

		if (Time.time - startTime >= TIME_FPS) {
			fps = (int)Mathf.Ceil (fpsCount / (Time.time - startTime)) + "FPS";
			startTime = Time.time;
			fpsCount = 0;
		} else if (fps == null) {
			// Until the first 2 s window closes, the rate is estimated from a single frame.
			fps = (int)Mathf.Ceil (1 / Time.deltaTime) + "FPS";
		}
	}

	void OnGUI ()
	{
		if (displayLabel == null) {
			GUI.Label (new Rect (Screen.width - 60, 0, 60, 25), fps);
		} else {
			displayLabel.text = fps;
		}
	}

}
