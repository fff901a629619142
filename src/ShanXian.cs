using UnityEngine;

public class ShanXian : MonoBehaviour
{
	private float startScale = 1.2f;//闪现特效的初始缩放
	/// <summary>
	/// Velocity carries over between enables, since OnEnable does not reset it.
	/// </summary>
	private Vector3 currentVelocity = Vector3.zero ;
	private float smoothTime = 0.2f;
	// Use this for initialization
	void Start ()
	{
	
	}


	void OnEnable ()
	{
		// Starts enlarged by 1.2 and SmoothDamp settles it back to 1 in about 0.2 seconds.
		transform.localScale = Vector3.one * startScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.localScale = Vector3.SmoothDamp (transform.localScale, Vector3.one, ref currentVelocity, smoothTime);
	}
}
