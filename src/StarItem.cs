using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One time display on the race HUD, drawn digit by digit with GameData.NumberSprite.
/// </summary>
public class StarItem : MonoBehaviour
{
	public List<UISprite> timeSpriteList = new List<UISprite> ();
}
