/*
 * Keeps a static debug log and draws it in a GUI box while showMessage is set.
 */
using UnityEngine;

public class JMessage : MonoBehaviour
{
	private static string debugText = string.Empty;
	public static bool showMessage = false;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI ()
	{
		if (showMessage) {
			GUILayout.Box (debugText);
		}
	}

	public void DoJMessage (string str)
	{
		AddDebugText (str);
	}

	public static void AddDebugText (string str)
	{
		// Once the text passes 1000 characters it is cleared before the new line is added.
		if (debugText.Length > 1000) {
			debugText = string.Empty;
		}
		
		if (debugText == string.Empty) {
			debugText = str;
		} else {
			debugText = debugText + "\n" + str;
		}
	}
}
