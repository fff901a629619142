using UnityEngine;

public class LevelControl : MonoBehaviour
{
	/// <summary>
	/// Root transform holding the road pieces.
	/// </summary>
	public Transform roadRoot;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
