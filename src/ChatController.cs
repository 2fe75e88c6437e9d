using UnityEngine;

/// <summary>
/// The chat window. Opening it connects to the chat (once) under the player's name.
/// </summary>
public class ChatController : MonoBehaviour
{
    public static ChatController I;

    public GameObject chatWindow;

    private bool _connected;

    void Awake()
    {
        I = this;
    }

    public string GetUsername()
    {
        return RpgData.PlayerName;
    }

    public void OpenChat()
    {
        chatWindow.SetActive(true);
        if (!_connected)
        {
            _connected = true;
            appwarp.I.InitChat();
        }
    }

    public void CloseChat()
    {
        chatWindow.SetActive(false);
    }
}
