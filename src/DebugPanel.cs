using UnityEngine;

/// <summary>
/// Debug panel placeholder referenced by LobbyScene and GameScene; nothing calls it.
/// </summary>
public class DebugPanel : MonoBehaviour
{
}
