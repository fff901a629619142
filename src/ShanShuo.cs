/*
 * Pulses the object's scale between 1 and shanshuoScale, growing and shrinking by shanshuoSpeed
 * per second, judged on the x axis alone.
 */
using UnityEngine;

public class ShanShuo : MonoBehaviour {
	public float shanshuoSpeed = 0.5f;
	public float shanshuoScale = 1.2f;
	private bool scaleBig =  true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(scaleBig)
		{
			transform.localScale += Vector3.one*shanshuoSpeed*Time.deltaTime;
			if(transform.localScale.x >= shanshuoScale)
			{
				scaleBig = false;
			}
		}
		else
		{
			transform.localScale -= Vector3.one*shanshuoSpeed*Time.deltaTime;
			if(transform.localScale.x <= 1)
			{
				scaleBig = true;
			}
		}
	}
}
