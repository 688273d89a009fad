// Stand-in for the resources of an Android app (Android.Content.Res, aapt's R): ids are read from the app's own
// generated Resource class, layouts, menus and values from the app's Resources/ files shipped in its assembly, the
// package's version from its manifest shipped there too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		/// <summary>
		/// This one instance reads the app's own values, where Android's system resources hold only
		/// the platform's.
		/// </summary>
		public static Resources System { get; } = new Resources ();

		internal static Assembly App;
		static Dictionary<int, (string clase, string nombre)> nombres;
		static readonly Dictionary<string, XDocument> archivos = new Dictionary<string, XDocument> ();
		internal static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		// the app's assembly, from the first of its activities that starts
		public static void RegistrarApp (Assembly app)
		{
			if (App != null) return;
			App = app;
			nombres = new Dictionary<int, (string, string)> ();
			var recurso = app.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Id") != null);
			if (recurso == null) return;
			foreach (var clase in recurso.GetNestedTypes ())
				foreach (var campo in clase.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.FieldType == typeof (int)))
					nombres [(int)campo.GetValue (null)] = (clase.Name, campo.Name);
		}

		public static string Nombre (int id) => nombres != null && nombres.TryGetValue (id, out var n) ? n.nombre : null;

		public static int Id (string clase, string nombre)
		{
			if (nombres != null)
				foreach (var par in nombres)
					if (par.Value.clase == clase && par.Value.nombre == nombre) return par.Key;
			return 0;
		}

		internal static XDocument Archivo (string ruta)
		{
			lock (archivos) {
				if (archivos.TryGetValue (ruta, out var doc)) return doc;
				using var flujo = App?.GetManifestResourceStream (ruta);
				doc = flujo == null ? null : XDocument.Load (flujo);
				archivos [ruta] = doc;
				return doc;
			}
		}

		static IEnumerable<XElement> Valores () =>
			App == null ? Enumerable.Empty<XElement> () :
			App.GetManifestResourceNames ().Where (n => n.StartsWith ("values/")).SelectMany (n => Archivo (n).Root.Elements ());

		static XElement Valor (string tipo, int id) => Valores ().FirstOrDefault (e => e.Name.LocalName == tipo && (string)e.Attribute ("name") == Nombre (id));

		// "@string/x" resolved, any other text as it is
		internal static string Texto (string valor)
		{
			if (valor == null || !valor.StartsWith ("@string/")) return valor;
			return Valores ().FirstOrDefault (e => e.Name.LocalName == "string" && (string)e.Attribute ("name") == valor.Substring (8))?.Value ?? valor;
		}

		public string GetString (int id) => Valor ("string", id)?.Value ?? throw new NotFoundException ("String resource ID #0x" + id.ToString ("x"));
		public string[] GetStringArray (int id) => Valor ("string-array", id)?.Elements ("item").Select (i => Texto (i.Value)).ToArray () ?? throw new NotFoundException ("Array resource ID #0x" + id.ToString ("x"));
		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics ();
		public Configuration Configuration { get; } = new Configuration ();

		public class NotFoundException : Exception
		{
			public NotFoundException (string message) : base (message) { }
		}
	}

	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	public class Configuration : Java.Lang.Object
	{
		/// <summary>
		/// Always portrait, whichever way the device is turned.
		/// </summary>
		public Orientation Orientation => Orientation.Portrait;
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32, Locale = 4 }

	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4, Nosensor = 5 }

	public enum Permission { Denied = -1, Granted = 0 }

	[Flags]
	public enum PackageInfoFlags { Activities = 1, MetaData = 128, MatchDefaultOnly = 65536 }

	public class ResolveInfo : Java.Lang.Object { }

	public class PackageManager : Java.Lang.Object
	{
		/// <summary>
		/// Any package name and flags give the app's own info; Android throws NameNotFoundException
		/// for a package that isn't installed.
		/// </summary>
		public PackageInfo GetPackageInfo (string packageName, int flags) => new PackageInfo ();
		// the device has a camera app and nothing else that answers an intent
		public System.Collections.Generic.IList<ResolveInfo> QueryIntentActivities (Intent intent, PackageInfoFlags flags) =>
			new System.Collections.Generic.List<ResolveInfo> (intent.Action == Android.Provider.MediaStore.ActionImageCapture ? new [] { new ResolveInfo () } : new ResolveInfo [0]);
	}

	public class PackageInfo : Java.Lang.Object
	{
		// as the app's manifest, shipped in its assembly, says
		public string VersionName => (string)Android.Content.Res.Resources.Archivo ("AndroidManifest.xml")?.Root.Attribute (Android.Content.Res.Resources.android + "versionName");
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		// a 7" tablet, 1200x1920 px at 320 dpi
		public int WidthPixels => 1200;
		public int HeightPixels => 1920;
		public float Density => 2f;
	}
}
