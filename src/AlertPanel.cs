using UnityEngine;

/// <summary>
/// The wrong-way warning, shown for alertTime seconds after the last call.
/// </summary>
public class AlertPanel : MonoBehaviour
{
	private float alertTime = 2;
	private float showTime;

	// Update is called once per frame
	void Update ()
	{
		if (Time.time - showTime > alertTime) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 显示逆行提示
	/// </summary>
	public void ShowPanel ()
	{
		showTime = Time.time;
		gameObject.SetActive (true);
	}
}
