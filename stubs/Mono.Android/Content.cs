// Stand-in for Android.Content of Mono.Android: contexts and shared preferences kept in a file per name
// under the device's data folder (Environment.SpecialFolder.Personal: $HOME/Documents on .NET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Android.Content
{
	/// <summary>
	/// System services are a new object on each call, and broadcast receivers are kept in one list
	/// shared by all contexts. Preferences are stored as a JSON dictionary, and Commit merges its
	/// changes into it under a lock.
	/// </summary>
	public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32 }

	public abstract class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";
		public const string LocationService = "location";
		public const string NotificationService = "notification";
		public const string PowerService = "power";
		public const string TelephonyService = "phone";
		public const string LayoutInflaterService = "layout_inflater";
		public const string InputMethodService = "input_method";
		public const string VibratorService = "vibrator";

		/// <summary>
		/// One fixed name for every context; on Android it is the package of the installed app.
		/// </summary>
		public virtual string PackageName => "cl.eldelio.obvaria";

		public virtual Context ApplicationContext => Android.App.Application.Context;

		public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

		public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager ();

		public virtual ContentResolver ContentResolver => new ContentResolver ();

		public virtual Java.Lang.Object GetSystemService (string name)
		{
			switch (name) {
			case ConnectivityService: return new Android.Net.ConnectivityManager ();
			case LocationService: return new Android.Locations.LocationManager ();
			case NotificationService: return new Android.App.NotificationManager ();
			case PowerService: return new Android.OS.PowerManager ();
			case TelephonyService: return new Android.Telephony.TelephonyManager ();
			case LayoutInflaterService: return new Android.Views.LayoutInflater (this);
			case InputMethodService: return new Android.Views.InputMethods.InputMethodManager ();
			case VibratorService: return new Android.OS.Vibrator ();
			default: return null;
			}
		}

		/// <summary>
		/// The mode is ignored; on recent Android versions the world-readable and world-writeable
		/// modes throw SecurityException.
		/// </summary>
		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			return SharedPreferences.Abrir (name);
		}

		public string GetString (int resId) => Resources.GetString (resId);

		public virtual void StartActivity (Intent intent) => Android.App.PilaDeActividades.Iniciar (intent, this as Android.App.Activity, -1);

		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (BroadcastReceiver.registrados) BroadcastReceiver.registrados.Add ((receiver, filter, this));
			// Always null here; Android returns the sticky broadcast matching the filter, if there
			// is one.
			return null;
		}

		public virtual void UnregisterReceiver (BroadcastReceiver receiver)
		{
			lock (BroadcastReceiver.registrados)
				if (BroadcastReceiver.registrados.RemoveAll (r => r.receptor == receiver) == 0)
					throw new Java.Lang.IllegalArgumentException ("Receiver not registered: " + receiver);
		}

		// delivered on the UI thread to each receiver whose filter names the action
		public virtual void SendBroadcast (Intent intent)
		{
			List<(BroadcastReceiver receptor, IntentFilter filtro, Context contexto)> destino;
			// Only the action is compared; categories, data and type take no part, unlike
			// Android's intent filter matching.
			lock (BroadcastReceiver.registrados) destino = BroadcastReceiver.registrados.Where (r => r.filtro.HasAction (intent.Action)).ToList ();
			foreach (var r in destino)
				Android.OS.HiloUI.Publicar (() => r.receptor.OnReceive (r.contexto, intent));
		}
	}

	public class ContextWrapper : Context { }

	public class ContentResolver : Java.Lang.Object { }

	public class BroadcastReceiver : Java.Lang.Object
	{
		public static readonly List<(BroadcastReceiver receptor, IntentFilter filtro, Context contexto)> registrados = new List<(BroadcastReceiver, IntentFilter, Context)> ();

		public virtual void OnReceive (Context context, Intent intent) { }
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> acciones = new List<string> ();
		public IntentFilter (string action) { acciones.Add (action); }
		public void AddCategory (string category) { }
		public bool HasAction (string action) => acciones.Contains (action);
	}

	[Flags]
	public enum ActivityFlags { NewTask = 268435456, ClearTop = 67108864, SingleTop = 536870912, ClearTask = 32768, NoHistory = 1073741824, GrantReadUriPermission = 1 }

	public class Intent : Java.Lang.Object
	{
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";

		Android.OS.Bundle extras;
		public Intent () { }
		public Intent (string action) { Action = action; }
		public Intent (Context packageContext, Type type) { Component = type; }

		public Type Component { get; set; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public ActivityFlags Flags { get; set; }
		public Android.OS.Bundle Extras => extras;

		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetData (Android.Net.Uri data) { Data = data; return this; }
		public Intent SetFlags (ActivityFlags flags) { Flags = flags; return this; }
		/// <summary>
		/// Category and type are dropped here; on Android the intent keeps them, and they count
		/// when it is matched.
		/// </summary>
		public Intent AddCategory (string category) => this;
		public Intent SetType (string type) => this;

		Intent Poner (string name, object value) { (extras ??= new Android.OS.Bundle ()).valores [name] = value; return this; }
		public Intent PutExtra (string name, string value) => Poner (name, value);
		public Intent PutExtra (string name, int value) => Poner (name, value);
		public Intent PutExtra (string name, long value) => Poner (name, value);
		public Intent PutExtra (string name, bool value) => Poner (name, value);
		public Intent PutExtra (string name, Java.Lang.Object value) => Poner (name, value);
		public void RemoveExtra (string name) => extras?.Remove (name);

		public string GetStringExtra (string name) => extras?.GetString (name);
		public long GetLongExtra (string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong (name, defaultValue);
		public bool GetBooleanExtra (string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean (name, defaultValue);
	}

	public interface IDialogInterface
	{
		void Dismiss ();
		void Cancel ();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		string GetString (string key, string defValue);
		bool GetBoolean (string key, bool defValue);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		bool Commit ();
	}

	// One file a name, read on each access so that every Context sees the same values.
	class SharedPreferences : ISharedPreferences
	{
		static readonly object candado = new object ();
		readonly string ruta;

		SharedPreferences (string ruta) { this.ruta = ruta; }

		internal static SharedPreferences Abrir (string nombre)
		{
			string carpeta = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "shared_prefs");
			return new SharedPreferences (Path.Combine (carpeta, nombre + ".json"));
		}

		Dictionary<string, object> Leer ()
		{
			lock (candado)
				return File.Exists (ruta) ? JsonConvert.DeserializeObject<Dictionary<string, object>> (File.ReadAllText (ruta)) : new Dictionary<string, object> ();
		}

		T Valor<T> (string key, T defValue)
		{
			return Leer ().TryGetValue (key, out object v) && v != null ? (T)Convert.ChangeType (v, typeof (T)) : defValue;
		}

		public string GetString (string key, string defValue) => Leer ().TryGetValue (key, out object v) ? v?.ToString () : defValue;
		public bool GetBoolean (string key, bool defValue) => Valor (key, defValue);
		public ISharedPreferencesEditor Edit () => new Editor (this);

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> cambios = new Dictionary<string, object> ();

			public Editor (SharedPreferences prefs) { this.prefs = prefs; }

			ISharedPreferencesEditor Poner (string key, object value) { cambios [key] = value; return this; }
			public ISharedPreferencesEditor PutString (string key, string value) => Poner (key, value);
			public ISharedPreferencesEditor PutBoolean (string key, bool value) => Poner (key, value);

			public bool Commit ()
			{
				lock (candado) {
					var datos = prefs.Leer ();
					foreach (var par in cambios) datos [par.Key] = par.Value;
					Directory.CreateDirectory (Path.GetDirectoryName (prefs.ruta));
					File.WriteAllText (prefs.ruta, JsonConvert.SerializeObject (datos));
				}
				// True or an exception here; Android's Commit reports a failed write as false.
				return true;
			}
		}
	}
}

namespace Android.Preferences
{
	using Android.Content;

	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences (Context context)
		{
			return context.GetSharedPreferences ((context?.PackageName ?? "cl.eldelio.obvaria") + "_preferences", FileCreationMode.Private);
		}
	}
}
