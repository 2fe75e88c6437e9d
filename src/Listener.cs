using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;

namespace AssemblyCSharp
{
	/// <summary>
	/// The one object appwarp adds as every AppWarp listener; it logs the client's answers.
	/// </summary>
	public class Listener : ConnectionRequestListener, ChatRequestListener, UpdateRequestListener, LobbyRequestListener,
		NotifyListener, RoomRequestListener, ZoneRequestListener, TurnBasedRoomListener
	{
		public void onConnectDone(ConnectEvent eventObj)
		{
			Debug.Log("[Chat] connect done: " + eventObj.getResult());
		}

		public void onDisconnectDone(ConnectEvent eventObj)
		{
			Debug.Log("[Chat] disconnect done: " + eventObj.getResult());
		}
	}
}
