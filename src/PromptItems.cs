using UnityEngine;
using System.Collections.Generic;

public class PromptItems : MonoBehaviour {

	/// <summary>
	/// LoadPanel shows exactly one of these hints at random.
	/// </summary>
	public List<GameObject> loadPromptList = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
