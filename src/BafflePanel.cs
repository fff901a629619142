using UnityEngine;

/// <summary>
/// A cover over the scene while it loads.
/// </summary>
public class BafflePanel : MonoBehaviour
{
	/// <summary>
	/// 移除遮挡
	/// </summary>
	public void StartHide ()
	{
		gameObject.SetActive (false);
	}
}
