using UnityEngine;

/// <summary>
/// Holds the two labels of one gold line on the end screen.
/// </summary>
public class EndGoldItem : MonoBehaviour
{

	public UILabel goldLabel;
	public UILabel textLabel;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
