// Stand-ins for the outside libraries the app links: Google Play services maps (a map records its markers, lines
// and camera, and draws nothing), ZXing.Mobile's camera scanner (it returns the text the device is shown),
// the Galaxyofandroid SpinnerDialog (a list to pick from), and namespaces the app only imports.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng (double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
		public double Latitude { get; }
		public double Longitude { get; }
		public override string ToString () => $"lat/lng: ({Latitude},{Longitude})";
	}

	public class BitmapDescriptor : Java.Lang.Object { }

	public static class BitmapDescriptorFactory
	{
		/// <summary>
		/// The resource id is ignored in this stub and every call gives a new empty descriptor,
		/// where the Maps library builds the icon from that drawable resource.
		/// </summary>
		public static BitmapDescriptor FromResource (int resourceId) => new BitmapDescriptor ();
	}

	public class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public string Title { get; private set; }
		public MarkerOptions SetPosition (LatLng position) { Position = position; return this; }
		public MarkerOptions SetTitle (string title) { Title = title; return this; }
		/// <summary>
		/// The icon and rotation are dropped in this stub, so a marker made from these options
		/// carries only its position and title; the Maps library shows both on the map.
		/// </summary>
		public MarkerOptions InvokeIcon (BitmapDescriptor icon) => this;
		public MarkerOptions InvokeRotation (float rotation) => this;
	}

	public class Marker : Java.Lang.Object
	{
		internal Marker (MarkerOptions o) { Position = o.Position; Title = o.Title; }
		public LatLng Position { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// Removing does nothing in this stub: the marker stays in GoogleMap.Marcadores and still
		/// appears in the device's screen text, unlike the Maps library, which takes it off the
		/// map.
		/// </summary>
		public void Remove () { }
	}

	public class PolylineOptions : Java.Lang.Object
	{
		public readonly List<LatLng> Puntos = new List<LatLng> ();
		public PolylineOptions Add (params LatLng[] points) { Puntos.AddRange (points); return this; }
		public PolylineOptions Geodesic (bool geodesic) => this;
	}

	public class Polyline : Java.Lang.Object
	{
		internal Polyline (PolylineOptions o) { Puntos = o.Puntos.ToList (); }
		public List<LatLng> Puntos { get; }
		public int Color { get; set; }
		public float Width { get; set; }
	}
}

namespace Android.Gms.Maps
{
	using Android.Gms.Maps.Model;

	public class CameraUpdate : Java.Lang.Object
	{
		internal LatLng Centro;
		internal float? Zoom;
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLng (LatLng latLng) => new CameraUpdate { Centro = latLng };
		public static CameraUpdate NewLatLngZoom (LatLng latLng, float zoom) => new CameraUpdate { Centro = latLng, Zoom = zoom };
		public static CameraUpdate ZoomTo (float zoom) => new CameraUpdate { Zoom = zoom };
	}

	public class UiSettings : Java.Lang.Object
	{
		public bool ZoomControlsEnabled { get; set; }
		public bool CompassEnabled { get; set; }
	}

	// what the map shows: markers, lines and where the camera looks
	public class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1, MapTypeSatellite = 2;
		public readonly List<Marker> Marcadores = new List<Marker> ();
		public readonly List<Polyline> Lineas = new List<Polyline> ();
		public LatLng Centro { get; private set; }
		public float Zoom { get; private set; } = 2;
		public int MapType { get; set; } = MapTypeNormal;
		public bool TrafficEnabled { get; set; }
		public UiSettings UiSettings { get; } = new UiSettings ();
		public Marker AddMarker (MarkerOptions options) { var m = new Marker (options); Marcadores.Add (m); return m; }
		public Polyline AddPolyline (PolylineOptions options) { var p = new Polyline (options); Lineas.Add (p); return p; }
		public void Clear () { Marcadores.Clear (); Lineas.Clear (); }
		public void MoveCamera (CameraUpdate update) { Centro = update.Centro ?? Centro; Zoom = update.Zoom ?? Zoom; }
		/// <summary>
		/// The camera jumps at once in this stub, where the Maps library moves it through an
		/// animation.
		/// </summary>
		public void AnimateCamera (CameraUpdate update) => MoveCamera (update);

		public interface IInfoWindowAdapter
		{
			Android.Views.View GetInfoContents (Marker marker);
			Android.Views.View GetInfoWindow (Marker marker);
		}
	}

	public class MapFragment : Android.App.Fragment
	{
		public GoogleMap Map { get; } = new GoogleMap ();
	}
}

namespace Android.Gms.Maps.Utils.Geometry { public class Point : Java.Lang.Object { } }
namespace Android.Gms.Maps.Utils.Clustering { public class ClusterManager : Java.Lang.Object { } }
namespace Android.Gms.Common.Apis { public class GoogleApiClient : Java.Lang.Object { } }
namespace Android.Gms.Location.Places { public class Place : Java.Lang.Object { } }

namespace ZXing.Mobile
{
	public class MobileBarcodeScanningOptions : Java.Lang.Object { }

	// the camera scanner: it reads what the device is shown (`scan TEXT`), or returns null when cancelled (`back`)
	public class MobileBarcodeScanner : Java.Lang.Object
	{
		static TaskCompletionSource<ZXing.Result> enCurso;

		public MobileBarcodeScanner (Context context) { }
		public static bool Escaneando => enCurso != null;

		public Task<ZXing.Result> Scan () => Scan (null);
		/// <summary>
		/// The context and options are ignored and no camera opens: the task completes only when
		/// Mostrar is called, from the device's scan (with its text) or back (with null).
		/// </summary>
		public Task<ZXing.Result> Scan (MobileBarcodeScanningOptions options)
		{
			enCurso = new TaskCompletionSource<ZXing.Result> (TaskCreationOptions.RunContinuationsAsynchronously);
			return enCurso.Task;
		}

		// the code in front of the camera: a Code 128 barcode with that text
		public static bool Mostrar (string texto)
		{
			var t = enCurso;
			if (t == null) return false;
			enCurso = null;
			t.SetResult (texto == null ? null : new ZXing.Result (texto, null, null, ZXing.BarcodeFormat.CODE_128));
			return true;
		}
	}
}

namespace IN.Galaxyofandroid.Spinerdialog
{
	public interface IOnSpinerItemClick { void OnClick (string item, int position); }

	// a searchable list dialog: shows its items, the device picks one by its text
	public class SpinnerDialog : Android.App.AlertDialog
	{
		readonly List<string> items;
		IOnSpinerItemClick oyente;

		public SpinnerDialog (Android.App.Activity activity, List<string> items, string dialogTitle) : base (activity)
		{
			this.items = items;
			SetTitle (dialogTitle);
		}

		public void BindOnSpinerListener (IOnSpinerItemClick listener) => oyente = listener;
		public void ShowSpinerDialog ()
		{
			Botones.Clear ();
			foreach (var (item, i) in items.Select ((x, i) => (x, i)))
				Botones.Add ((item, () => { oyente?.OnClick (item, i); Dismiss (); }));
			Show ();
		}
	}
}

// namespaces the app imports and takes no type from: one type each, so that the using compiles
namespace Android.Support.V4.Widget { public class DrawerLayout : Java.Lang.Object { } }
namespace Android.Support.V4.View { public class ViewPager : Java.Lang.Object { } }
namespace Android.Support.V4.Print { public class PrintHelper : Java.Lang.Object { } }
namespace Android.Support.V4.Hardware.Fingerprint { public class FingerprintManagerCompat : Java.Lang.Object { } }
namespace Android.Support.V4.Content.PM { public class ShortcutManagerCompat : Java.Lang.Object { } }
namespace Android.Hardware { public class SensorManager : Java.Lang.Object { } }
namespace Android.Bluetooth { public class BluetoothAdapter : Java.Lang.Object { } }
namespace Android.Net.Wifi { public class WifiManager : Java.Lang.Object { } }
namespace Android.Net.Http { public class SslError : Java.Lang.Object { } }
namespace Android.Text.Style { public class UnderlineSpan : Java.Lang.Object { } }
namespace Android.Graphics.Drawables.Shapes { public class RectShape : Java.Lang.Object { } }
namespace Android.Sax { public class RootElement : Java.Lang.Object { } }
namespace Java.Text { public class SimpleDateFormat : Java.Lang.Object { } }
namespace Java.Interop { [AttributeUsage (AttributeTargets.Method)] public class ExportAttribute : Attribute { } }
namespace Org.Json { public class JSONObject : Java.Lang.Object { } }
namespace Android.Locations.GeofenceAPI { public class GeofenceHelper : Java.Lang.Object { } }
namespace Java.Util { public class Locale : Java.Lang.Object { } }
namespace Android.Text.Method { public interface IKeyListener { } }
namespace SearchableSpinner.SpinnerLib { public class SearchableSpinner : Java.Lang.Object { } }
