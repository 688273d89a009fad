// Stand-ins for the outside libraries the app links: Google Play services maps (a map records its markers, lines
// and camera, and draws nothing), ZXing.Mobile's camera scanner (it returns the text the device is shown),
// the Galaxyofandroid SpinnerDialog and SearchableSpinner (a list to pick from), and namespaces the app only imports.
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
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public override string ToString () => $"lat/lng: ({Latitude},{Longitude})";
	}

	public class BitmapDescriptor : Java.Lang.Object { }

	public static class BitmapDescriptorFactory
	{
		public static BitmapDescriptor FromResource (int resourceId) => new BitmapDescriptor ();
		public static BitmapDescriptor DefaultMarker () => new BitmapDescriptor ();
		public static BitmapDescriptor DefaultMarker (float hue) => new BitmapDescriptor ();
	}

	public class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public string Title { get; private set; }
		public string Snippet { get; private set; }
		public MarkerOptions SetPosition (LatLng position) { Position = position; return this; }
		public MarkerOptions SetTitle (string title) { Title = title; return this; }
		public MarkerOptions SetSnippet (string snippet) { Snippet = snippet; return this; }
		public MarkerOptions InvokeIcon (BitmapDescriptor icon) => this;
		public MarkerOptions InvokeRotation (float rotation) => this;
		public MarkerOptions Draggable (bool draggable) => this;
	}

	public class Marker : Java.Lang.Object
	{
		internal Marker (MarkerOptions o) { Position = o.Position; Title = o.Title; Snippet = o.Snippet; }
		public LatLng Position { get; set; }
		public string Title { get; set; }
		public string Snippet { get; set; }
		public void Remove () { }
		public void ShowInfoWindow () { }
	}

	public class PolylineOptions : Java.Lang.Object
	{
		public readonly List<LatLng> Puntos = new List<LatLng> ();
		public PolylineOptions Add (params LatLng[] points) { Puntos.AddRange (points); return this; }
		public PolylineOptions InvokeColor (int color) => this;
		public PolylineOptions InvokeWidth (float width) => this;
		public PolylineOptions Geodesic (bool geodesic) => this;
	}

	public class Polyline : Java.Lang.Object
	{
		internal Polyline (PolylineOptions o) { Puntos = o.Puntos.ToList (); }
		public List<LatLng> Puntos { get; }
		public int Color { get; set; }
		public float Width { get; set; }
		public void Remove () { }
	}

	public class CameraPosition : Java.Lang.Object
	{
		public CameraPosition (LatLng target, float zoom) { Target = target; Zoom = zoom; }
		public LatLng Target { get; }
		public float Zoom { get; }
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
		public static CameraUpdate NewCameraPosition (CameraPosition cameraPosition) => new CameraUpdate { Centro = cameraPosition.Target, Zoom = cameraPosition.Zoom };
	}

	public class UiSettings : Java.Lang.Object
	{
		public bool ZoomControlsEnabled { get; set; }
		public bool CompassEnabled { get; set; }
		public bool MyLocationButtonEnabled { get; set; }
	}

	// what the map shows: markers, lines and where the camera looks
	public class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
		public readonly List<Marker> Marcadores = new List<Marker> ();
		public readonly List<Polyline> Lineas = new List<Polyline> ();
		public LatLng Centro { get; private set; }
		public float Zoom { get; private set; } = 2;
		public int MapType { get; set; } = MapTypeNormal;
		public bool TrafficEnabled { get; set; }
		public bool MyLocationEnabled { get; set; }
		public UiSettings UiSettings { get; } = new UiSettings ();
		public Marker AddMarker (MarkerOptions options) { var m = new Marker (options); Marcadores.Add (m); return m; }
		public Polyline AddPolyline (PolylineOptions options) { var p = new Polyline (options); Lineas.Add (p); return p; }
		public void Clear () { Marcadores.Clear (); Lineas.Clear (); }
		public void MoveCamera (CameraUpdate update) { Centro = update.Centro ?? Centro; Zoom = update.Zoom ?? Zoom; }
		public void AnimateCamera (CameraUpdate update) => MoveCamera (update);
		public void SetInfoWindowAdapter (IInfoWindowAdapter adapter) { }
		public event EventHandler<MarkerClickEventArgs> MarkerClick;
		public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

		public interface IInfoWindowAdapter
		{
			Android.Views.View GetInfoContents (Marker marker);
			Android.Views.View GetInfoWindow (Marker marker);
		}

		public class MarkerClickEventArgs : EventArgs { public MarkerClickEventArgs (bool handled, Marker marker) { Handled = handled; Marker = marker; } public bool Handled { get; set; } public Marker Marker { get; } }
		public class InfoWindowClickEventArgs : EventArgs { public InfoWindowClickEventArgs (Marker marker) { Marker = marker; } public Marker Marker { get; } }
	}

	public interface IOnMapReadyCallback { void OnMapReady (GoogleMap googleMap); }

	public class MapFragment : Android.App.Fragment
	{
		public GoogleMap Map { get; } = new GoogleMap ();
		public void GetMapAsync (IOnMapReadyCallback callback) => Android.OS.HiloUI.Publicar (() => callback.OnMapReady (Map));
		public static MapFragment NewInstance () => new MapFragment ();
	}

	public static class MapsInitializer { public static void Initialize (Context context) { } }
}

namespace Android.Gms.Maps.Utils.Geometry { public class Point : Java.Lang.Object { } }
namespace Android.Gms.Maps.Utils.Clustering { public class ClusterManager : Java.Lang.Object { } }
namespace Android.Gms.Common.Apis { public class GoogleApiClient : Java.Lang.Object { } }
namespace Android.Gms.Location.Places { public class Place : Java.Lang.Object { } }

namespace ZXing.Mobile
{
	public class MobileBarcodeScanningOptions : Java.Lang.Object
	{
		public List<ZXing.BarcodeFormat> PossibleFormats { get; set; }
		public bool? TryHarder { get; set; }
		public bool? AutoRotate { get; set; }
	}

	// the camera scanner: it reads what the device is shown (`scan TEXT`), or returns null when cancelled (`back`)
	public class MobileBarcodeScanner : Java.Lang.Object
	{
		static TaskCompletionSource<ZXing.Result> enCurso;

		public MobileBarcodeScanner () { }
		public MobileBarcodeScanner (Context context) { }
		public string TopText { get; set; }
		public string BottomText { get; set; }
		public bool UseCustomOverlay { get; set; }
		public static bool Escaneando => enCurso != null;

		public Task<ZXing.Result> Scan () => Scan (null);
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

		public void Cancel () => Mostrar (null);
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
		public SpinnerDialog (Android.App.Activity activity, List<string> items, string dialogTitle, int style) : this (activity, items, dialogTitle) { }
		public SpinnerDialog (Android.App.Activity activity, List<string> items, string dialogTitle, string closeTitle) : this (activity, items, dialogTitle) { }

		public void BindOnSpinerListener (IOnSpinerItemClick listener) => oyente = listener;
		public void ShowSpinerDialog ()
		{
			Botones.Clear ();
			foreach (var (item, i) in items.Select ((x, i) => (x, i)))
				Botones.Add ((item, () => { oyente?.OnClick (item, i); Dismiss (); }));
			Show ();
		}
		public void CloseSpinerDialog () => Dismiss ();
	}
}

namespace SearchableSpinner.SpinnerLib
{
	public class SearchableSpinner : Android.Widget.Spinner
	{
		public SearchableSpinner (Context context) : base (context) { }
		public SearchableSpinner (Context context, Android.Views.IAttributeSet attrs) : base (context, attrs) { }
		public void SetTitle (string title) { }
		public void SetPositiveButton (string text) { }
	}
}

// namespaces the app imports and takes no type from: one type each, so that the using compiles
namespace Android.Support.V4.Widget { public class DrawerLayout : Android.Views.ViewGroup { public DrawerLayout (Context context) : base (context) { } } }
namespace Android.Support.V4.View { public class ViewPager : Android.Views.ViewGroup { public ViewPager (Context context) : base (context) { } } }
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
