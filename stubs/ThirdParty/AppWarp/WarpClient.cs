// Stand-in for the ShepHertz AppWarp client SDK (appwarp.cs, the chat window and AssemblyCSharp.Listener): a local "server" that logs calls, connects to nothing and answers with success callbacks.
using System;
using System.Collections.Generic;

namespace com.shephertz.app42.gaming.multiplayer.client
{
	public static class WarpResponseResultCode { public const byte SUCCESS = 0, BAD_REQUEST = 4; }

	public class ConnectEvent
	{
		readonly byte _result;
		public ConnectEvent(byte result) { _result = result; }
		public byte getResult() => _result;
	}

	public interface ConnectionRequestListener { void onConnectDone(ConnectEvent eventObj); void onDisconnectDone(ConnectEvent eventObj); }
	// Nothing in the game chats, joins rooms or sends updates, lobby, zone or turn-based requests: markers only.
	public interface ChatRequestListener { }
	public interface NotifyListener { }
	public interface RoomRequestListener { }
	public interface UpdateRequestListener { }
	public interface LobbyRequestListener { }
	public interface ZoneRequestListener { }
	public interface TurnBasedRoomListener { }

	public class WarpClient
	{
		static WarpClient _instance;

		readonly List<object> _listeners = new List<object>();
		string _user;

		static void Record(string call) { Console.WriteLine("WarpClient." + call); }

		/// <summary>
		/// The secretKey argument is ignored here, while the real SDK uses the key pair to
		/// authenticate with the service.
		/// </summary>
		public static void initialize(string apiKey, string secretKey) { Record("initialize " + apiKey); GetInstance(); }
		public static WarpClient GetInstance() => _instance ?? (_instance = new WarpClient());

		void Add(object l, string what) { Record(what); if (l != null && !_listeners.Contains(l)) _listeners.Add(l); }
		public void AddConnectionRequestListener(ConnectionRequestListener l) => Add(l, "AddConnectionRequestListener");
		public void AddChatRequestListener(ChatRequestListener l) => Add(l, "AddChatRequestListener");
		public void AddNotificationListener(NotifyListener l) => Add(l, "AddNotificationListener");
		public void AddRoomRequestListener(RoomRequestListener l) => Add(l, "AddRoomRequestListener");
		public void AddUpdateRequestListener(UpdateRequestListener l) => Add(l, "AddUpdateRequestListener");
		public void AddLobbyRequestListener(LobbyRequestListener l) => Add(l, "AddLobbyRequestListener");
		public void AddZoneRequestListener(ZoneRequestListener l) => Add(l, "AddZoneRequestListener");
		public void AddTurnBasedRoomRequestListener(TurnBasedRoomListener l) => Add(l, "AddTurnBasedRoomRequestListener");

		void Each<T>(Action<T> call) { foreach (var l in _listeners.ToArray()) if (l is T) call((T)l); }

		public void Connect(string userName)
		{
			Record("Connect " + userName);
			bool ok = !string.IsNullOrEmpty(userName);
			if (ok) _user = userName;
			// Listeners hear onConnectDone synchronously, before Connect returns, while the real
			// client answers only after the server replies.
			Each<ConnectionRequestListener>(l => l.onConnectDone(new ConnectEvent(ok ? WarpResponseResultCode.SUCCESS : WarpResponseResultCode.BAD_REQUEST)));
		}

		public void Disconnect()
		{
			Record("Disconnect");
			if (_user == null) return;
			_user = null;
			Each<ConnectionRequestListener>(l => l.onDisconnectDone(new ConnectEvent(WarpResponseResultCode.SUCCESS)));
		}
	}
}
