// Stand-in for Android.Net of Mono.Android: the device's network is on unless the device says `net off`.
namespace Android.Net
{
	public enum ConnectivityType { Mobile = 0, Wifi = 1 }

	public class ConnectivityManager : Java.Lang.Object
	{
		// the device's network switch (`net on` / `net off`)
		public static bool RedActiva = true;

		public NetworkInfo ActiveNetworkInfo => RedActiva ? new NetworkInfo () : null;

		public NetworkInfo GetNetworkInfo (ConnectivityType networkType) => new NetworkInfo ();
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public enum State { Connected, Connecting, Disconnected, Disconnecting, Suspended, Unknown }

		public bool IsConnected => ConnectivityManager.RedActiva;

		public State GetState () => IsConnected ? State.Connected : State.Disconnected;
	}
}
