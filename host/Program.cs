// The start: stands in for the engine's player. It registers the scenes and prefabs, loads
// LobbyScene and runs frames until Application.Quit or a few seconds of game time, then writes
// PlayerPrefs and prints what is on screen. A frame that does not come back in time is reported
// as not responding.
using System;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    const int FrameTimeoutMs = 3000;
    const int MaxFrames = 150;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Register();
        if (!Responds(() => Application.LoadLevel("LobbyScene")))
        {
            return NotResponding();
        }
        for (int i = 0; i < MaxFrames && !Engine.QuitRequested; i++)
        {
            if (!Responds(Engine.Frame))
            {
                return NotResponding();
            }
        }
        PlayerPrefs.Save();
        Console.Write(Screen());
        return 0;
    }

    /// <summary>Runs one step of the game on its own thread and waits for it as a phone would.</summary>
    static bool Responds(Action step)
    {
        Thread thread = new Thread(() => step()) { IsBackground = true };
        thread.Start();
        return thread.Join(FrameTimeoutMs);
    }

    static int NotResponding()
    {
        Console.WriteLine("The game is not responding: a frame did not return within " + FrameTimeoutMs / 1000 + " seconds.");
        return 1;
    }

    /// <summary>The text of every active label, the name of every active sprite, and what OnGUI drew.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            Walk(root.transform, root.name, text);
        }
        foreach (string drawn in GUI.Drawn)
        {
            text.AppendLine("OnGUI: " + drawn);
        }
        return text.ToString();
    }

    static void Walk(Transform t, string path, StringBuilder text)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
        {
            text.AppendLine(path + ": " + label.text);
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            text.AppendLine(path + " [" + sprite.spriteName + "]");
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, text);
        }
    }
}
