/*
 * Holds the chat connection settings and starts the connection. InitChat initializes WarpClient
 * with the key pair, registers the one shared Listener for every request and notification type,
 * and connects under the name that ChatController supplies. Awake stores I, and the client
 * disconnects when the application quits.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Velnotia;
using com.shephertz.app42.gaming.multiplayer.client;
using Velnotia.Notifications;


public class appwarp : MonoBehaviour {
    public static appwarp I;

	private static Dictionary<string, string> Rooms = new Dictionary<string, string>()
	{
		{"en", "673868024"},
		{"ru", "673868024"},
	};

	/// <summary>
	/// Both entries hold the same room, and the getter always reads the en entry.
	/// </summary>
	public static string roomid
	{
		get
		{
			return Rooms["en"];
		}

	}

	public static string apiKey = "YOUR_APPWARP_API_KEY";
	public static string secretKey = "YOUR_APPWARP_SECRET_KEY";

    public static string username
    {
        get
        {
			// The name is read at connect time, so ChatController.I must exist before InitChat is
			// called.
			return ChatController.I.GetUsername();
        }
    }

	Listener listen = new Listener();

    void Awake() {
        I = this;
    }

	void Start ()
	{
		
    }

	public void InitChat()
	{
		WarpClient.initialize(apiKey, secretKey);
		// The listeners are added before Connect, so the connection result reaches listen.
		WarpClient.GetInstance().AddConnectionRequestListener(listen);
		WarpClient.GetInstance().AddChatRequestListener(listen);
		WarpClient.GetInstance().AddUpdateRequestListener(listen);
		WarpClient.GetInstance().AddLobbyRequestListener(listen);
		WarpClient.GetInstance().AddNotificationListener(listen);
		WarpClient.GetInstance().AddRoomRequestListener(listen);
		WarpClient.GetInstance().AddZoneRequestListener(listen);
		WarpClient.GetInstance().AddTurnBasedRoomRequestListener(listen);
		WarpClient.GetInstance().Connect(username);
	}
	
	void OnApplicationQuit () {
		WarpClient.GetInstance().Disconnect();
    }
}
