// Stand-in for the NGUI UI kit, not NGUI itself: the widgets and helpers the game's panels use.
// Nothing is drawn; a click is a test calling a listener's onClick with its GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";

    // Size in characters of the text, one line high.
    public Vector3 relativeSize
    {
        get { return new Vector3(text == null ? 0 : text.Length, 1, 1); }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public int width;
}

public class UITexture : UIWidget
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
}

public class UISlider : MonoBehaviour
{
    public delegate void OnDragFinished();
    public float sliderValue;
    public OnDragFinished onDragFinished;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight;
}

public static class NGUITools
{
    // A copy of prefab under parent at local position zero and scale one; it wakes as Instantiate does.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
