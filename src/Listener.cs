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

		public void onSendChatDone(byte result)
		{
			Debug.Log("[Chat] send chat done: " + result);
		}

		public void onChatReceived(ChatEvent eventObj)
		{
			Debug.Log("[Chat] " + eventObj.getSender() + ": " + eventObj.getMessage());
		}

		public void onSubscribeRoomDone(RoomEvent eventObj)
		{
			Debug.Log("[Chat] subscribe room done: " + eventObj.getResult());
		}

		public void onJoinRoomDone(RoomEvent eventObj)
		{
			Debug.Log("[Chat] join room done: " + eventObj.getResult());
		}
	}
}
