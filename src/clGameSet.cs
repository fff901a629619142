using UnityEngine;

public class clGameSet
{
	public float goldScale;
	public bool isOpenSound;
	public float SFXScale;
	public bool isOpneShake;
	/// <summary>
	/// Byte, so the page index stays within 0 to 255.
	/// </summary>
	public byte loadingPage;//用来记录当前加载到哪一页了

	/// <summary>
	/// Defaults: full gold and SFX scale, sound and shake on, loadingPage 3.
	/// </summary>
	public clGameSet ()
	{
		this.goldScale = 1;
		this.isOpenSound = true;
		this.SFXScale = 1;
		this.isOpneShake = true;
		this.loadingPage = 3;
	}

	public clGameSet (float goldScale, bool isOpenSound, float SFXScale, bool isOpneShake,byte loadingPage)
	{
		this.goldScale = goldScale;
		this.isOpenSound = isOpenSound;
		this.SFXScale = SFXScale;
		this.isOpneShake = isOpneShake;
		this.loadingPage = loadingPage;
	}
}
