/*
 * Fits the UI root height and a perspective camera's field of view to the screen aspect, once in
 * Awake, using 960×540 as the reference.
 */
using UnityEngine;

public class Resize : MonoBehaviour
{
	public UIRoot uiRoot;
	public Camera setCamera;
	public float currentFOV;//保证各种比例的手机背景图都能应用，根据像素配置fov范围
	//在此默认的16:9下手机的可视范围

	public int manualWidth = 960;
	public int manualHeight = 540;
	// Use this for initialization
	void Awake ()
	{
		AdaptiveUI ();
		GetCameraFOV ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// 分辨率自适应
	/// </summary>
	private void AdaptiveUI ()
	{
		if (uiRoot != null) {
			//自适应
			if (Screen.height * manualWidth > manualHeight * Screen.width)
			{
				// On screens taller than 16:9, the height grows so the full 960 width fits; for
				// example, 1440×1080 gives 960·1080/1440 = 720.
				uiRoot.manualHeight = manualWidth * Screen.height / Screen.width;
			}
			else
			{
				uiRoot.manualHeight = manualHeight;
			}
		}
	}

	/// <summary>
	/// 固定背景图的宽高比
	/// </summary>
	private void GetCameraFOV ()
	{
		if (setCamera != null && setCamera.isOrthoGraphic == false)
		{
			//把FOV转换成弧度
			float ScreenRatio =  (float)(manualWidth * Screen.height) / (Screen.width * manualHeight);
			float HalfHeight = Mathf.Tan(Mathf.PI * currentFOV / 2.0f / 180.0f);
			float HalfWidth = HalfHeight * ScreenRatio;
			//实际的FOV
			float fStandardFieldOfView = Mathf.Atan(HalfWidth) * 180.0f / Mathf.PI * 2.0f;

			setCamera.fieldOfView = fStandardFieldOfView;
		}
	}

}
