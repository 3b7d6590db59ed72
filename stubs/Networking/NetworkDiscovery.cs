// Stand-in for Unity's UNET NetworkDiscovery: UDP broadcasts on this machine only (127.0.0.1).
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking {
	public class NetworkDiscovery : MonoBehaviour {
		public int broadcastPort = 47777;
		public string broadcastData = "";
		/// <summary>
		/// Nothing reads showGUI in this stub; UNET's NetworkDiscovery draws an on-screen start
		/// panel while it is set.
		/// </summary>
		public bool showGUI = true;

		UdpClient socket;
		Timer timer;
		ConcurrentQueue<KeyValuePair<string, string>> received = new ConcurrentQueue<KeyValuePair<string, string>>();

		public bool Initialize() {
			if (broadcastData == "") {
				broadcastData = "NetworkManager:" + NetworkManager.singleton.networkAddress + ":" + NetworkManager.singleton.networkPort;
			}
			return true;
		}

		public bool StartAsServer() {
			byte[] data = Encoding.UTF8.GetBytes(broadcastData);
			IPEndPoint to = new IPEndPoint(IPAddress.Loopback, broadcastPort);
			UdpClient sender = socket = new UdpClient();
			timer = new Timer(_ => Send(sender, data, to), null, 0, 1000);
			return true;
		}

		public bool StartAsClient() {
			try {
				socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, broadcastPort));
			} catch (SocketException e) {
				Debug.LogError("NetworkDiscovery StartAsClient: " + e.Message);
				return false;
			}
			UdpClient listener = socket;
			new Thread(() => Receive(listener)) { IsBackground = true }.Start();
			Loop.FrameEnded += HandleReceived;
			return true;
		}

		public void StopBroadcast() {
			timer?.Dispose();
			socket?.Close();
			Loop.FrameEnded -= HandleReceived;
		}

		public virtual void OnReceivedBroadcast(string fromAddress, string data) {
		}

		protected void OnDestroy() {
			StopBroadcast();
		}

		static void Send(UdpClient sender, byte[] data, IPEndPoint to) {
			try {
				sender.Send(data, data.Length, to);
			} catch (System.ObjectDisposedException) {
			} catch (SocketException) {
			}
		}

		void Receive(UdpClient listener) {
			IPEndPoint from = new IPEndPoint(IPAddress.Loopback, 0);
			try {
				while (true) {
					byte[] data = listener.Receive(ref from);
					received.Enqueue(new KeyValuePair<string, string>(from.Address.ToString(), Encoding.UTF8.GetString(data)));
				}
			} catch (System.ObjectDisposedException) {
			} catch (SocketException) {
			}
		}

		void HandleReceived() {
			KeyValuePair<string, string> message;
			if (received.TryDequeue(out message)) {
				OnReceivedBroadcast(message.Key, message.Value);
			}
		}
	}
}
