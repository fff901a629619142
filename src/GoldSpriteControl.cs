/*
 * Moves a gold icon toward a target transform at 300 units per second, spinning it and shrinking
 * it from 1.5 back to normal scale. On arrival it calls the optional callback from InitData and
 * destroys itself.
 */
using UnityEngine;

public class GoldSpriteControl : MonoBehaviour
{
	public delegate void DelDoAnimationOver ();

	private Transform targetPosition;
	private DelDoAnimationOver delDoAnimationOver;
	private float moveSpeed = 300;//移动速度
	private float rotateSpeed = 270;//旋转速度
	private float scaleSpeed = 0.5F;//缩放速度

	// Use this for initialization
	void Start ()
	{
		transform.localScale = Vector3.one*1.5f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// InitData must run before the first Update, since targetPosition is read every frame.
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, targetPosition.localPosition, moveSpeed * Time.deltaTime);
		transform.Rotate (new Vector3 (0, rotateSpeed * Time.deltaTime, 0));
		transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one, scaleSpeed * Time.deltaTime);
		if (transform.localPosition== targetPosition.localPosition) {
			if (delDoAnimationOver != null) {
				delDoAnimationOver ();
			}
			Destroy (gameObject);
		}
	}

	public void InitData (Transform target, DelDoAnimationOver del)
	{
		targetPosition = target;
		delDoAnimationOver = del;
	}
}
