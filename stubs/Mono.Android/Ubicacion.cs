// Stand-in for Android.Locations and Google Play services' location client: the fixes the device is given
// (`gps lat lng`) reach every registered listener and are the last known location.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location (string provider) { Provider = provider; }
		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Altitude { get; set; }
		public float Bearing { get; set; }
		public float Speed { get; set; }
		/// <summary>
		/// Accuracy starts at 5 m here; a new android.location.Location has none and reports 0.
		/// </summary>
		public float Accuracy { get; set; } = 5;
		public long Time { get; set; }

		// great-circle distance in metres, as Location.distanceBetween gives it
		public static void DistanceBetween (double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
		{
			// Only results[0] is written, from the haversine on a sphere of this radius; Android's
			// distanceBetween works on the WGS84 ellipsoid and also writes the initial and final
			// bearings into results[1] and results[2] when the array is long enough.
			const double radio = 6371008.8;
			double f1 = startLatitude * Math.PI / 180, f2 = endLatitude * Math.PI / 180;
			double df = f2 - f1, dl = (endLongitude - startLongitude) * Math.PI / 180;
			double a = Math.Sin (df / 2) * Math.Sin (df / 2) + Math.Cos (f1) * Math.Cos (f2) * Math.Sin (dl / 2) * Math.Sin (dl / 2);
			results [0] = (float)(2 * radio * Math.Atan2 (Math.Sqrt (a), Math.Sqrt (1 - a)));
		}
	}

	public interface ILocationListener
	{
		void OnLocationChanged (Location location);
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";

		// the device's position: the last fix given and who listens for the next
		public static Location Ultima;
		public static readonly List<object> oyentes = new List<object> ();

		public static void Fijar (double lat, double lng)
		{
			var fix = new Location (GpsProvider) { Latitude = lat, Longitude = lng, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () };
			Ultima = fix;
			List<object> destino;
			lock (oyentes) destino = oyentes.ToList ();
			foreach (var o in destino)
				Android.OS.HiloUI.Publicar (() => {
					if (o is ILocationListener l) l.OnLocationChanged (fix);
					else if (o is Android.Gms.Location.ILocationListener g) g.OnLocationChanged (fix);
				});
		}

		public bool IsProviderEnabled (string provider) => true;
	}
}

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
	}

	public static class GooglePlayServicesUtil
	{
		public static int IsGooglePlayServicesAvailable (Android.Content.Context context) => ConnectionResult.Success;
		public static bool IsUserRecoverableError (int errorCode) => false;
		public static string GetErrorString (int errorCode) => "SUCCESS";
	}

	public interface IGooglePlayServicesClientConnectionCallbacks
	{
		void OnConnected (Android.OS.Bundle connectionHint);
		void OnDisconnected ();
	}

	public interface IGooglePlayServicesClientOnConnectionFailedListener
	{
		void OnConnectionFailed (ConnectionResult result);
	}
}

namespace Android.Gms.Location
{
	using Android.Gms.Common;

	public interface ILocationListener
	{
		void OnLocationChanged (Android.Locations.Location location);
	}

	public class LocationRequest : Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;
		public static LocationRequest Create () => new LocationRequest ();
		public LocationRequest SetPriority (int priority) => this;
		public LocationRequest SetInterval (long millis) => this;
		public LocationRequest SetFastestInterval (long millis) => this;
	}

	// the old Play services location client
	public class LocationClient : Java.Lang.Object
	{
		readonly IGooglePlayServicesClientConnectionCallbacks alConectar;
		public LocationClient (Android.Content.Context context, IGooglePlayServicesClientConnectionCallbacks connectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener connectionFailedListener)
		{
			alConectar = connectionCallbacks;
		}
		public bool IsConnected { get; private set; }
		public Android.Locations.Location LastLocation => Android.Locations.LocationManager.Ultima;
		public void Connect ()
		{
			if (IsConnected) return;
			IsConnected = true;
			Android.OS.HiloUI.Publicar (() => alConectar?.OnConnected (null));
		}
		public void Disconnect () { IsConnected = false; lock (Android.Locations.LocationManager.oyentes) Android.Locations.LocationManager.oyentes.RemoveAll (o => o is ILocationListener); }
		public void RequestLocationUpdates (LocationRequest request, ILocationListener listener) { lock (Android.Locations.LocationManager.oyentes) if (!Android.Locations.LocationManager.oyentes.Contains (listener)) Android.Locations.LocationManager.oyentes.Add (listener); }
	}
}
