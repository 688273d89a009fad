// Stand-in for Android.Net of Mono.Android: the device's network is on unless the device says `net off`.
namespace Android.Net
{
	public enum ConnectivityType { Mobile = 0, Wifi = 1 }

	public class ConnectivityManager : Java.Lang.Object
	{
		// the device's network switch (`net on` / `net off`)
		public static bool RedActiva = true;

		public NetworkInfo ActiveNetworkInfo => RedActiva ? new NetworkInfo () : null;

		/// <summary>
		/// The type is ignored: every type reports the single network switch.
		/// </summary>
		public NetworkInfo GetNetworkInfo (ConnectivityType networkType) => new NetworkInfo ();
	}

	public class NetworkInfo : Java.Lang.Object
	{
		// a class, as Mono.Android binds Java's enum
		public sealed class State : Java.Lang.Object
		{
			public static readonly State Connected = new State (), Disconnected = new State ();
		}

		public bool IsConnected => ConnectivityManager.RedActiva;

		public State GetState () => IsConnected ? State.Connected : State.Disconnected;
	}
}
