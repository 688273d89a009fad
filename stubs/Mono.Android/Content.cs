// Stand-in for Android.Content of Mono.Android: contexts and shared preferences kept in a file per name
// under the device's data folder (Environment.SpecialFolder.Personal: $HOME/Documents on .NET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32 }

	public abstract class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";

		public virtual string PackageName => "cl.eldelio.obvaria";

		public virtual Context ApplicationContext => Android.App.Application.Context;

		public virtual object GetSystemService (string name)
		{
			return name == ConnectivityService ? new Android.Net.ConnectivityManager () : null;
		}

		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			return SharedPreferences.Abrir (name);
		}
	}

	public class ContextWrapper : Context { }

	public interface ISharedPreferences
	{
		IDictionary<string, object> All { get; }
		bool Contains (string key);
		string GetString (string key, string defValue);
		bool GetBoolean (string key, bool defValue);
		int GetInt (string key, int defValue);
		long GetLong (string key, long defValue);
		float GetFloat (string key, float defValue);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutLong (string key, long value);
		ISharedPreferencesEditor PutFloat (string key, float value);
		ISharedPreferencesEditor Remove (string key);
		ISharedPreferencesEditor Clear ();
		bool Commit ();
		void Apply ();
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

		public IDictionary<string, object> All => Leer ();
		public bool Contains (string key) => Leer ().ContainsKey (key);
		public string GetString (string key, string defValue) => Leer ().TryGetValue (key, out object v) ? v?.ToString () : defValue;
		public bool GetBoolean (string key, bool defValue) => Valor (key, defValue);
		public int GetInt (string key, int defValue) => Valor (key, defValue);
		public long GetLong (string key, long defValue) => Valor (key, defValue);
		public float GetFloat (string key, float defValue) => Valor (key, defValue);
		public ISharedPreferencesEditor Edit () => new Editor (this);

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> cambios = new Dictionary<string, object> ();
			readonly HashSet<string> quitar = new HashSet<string> ();
			bool limpiar;

			public Editor (SharedPreferences prefs) { this.prefs = prefs; }

			ISharedPreferencesEditor Poner (string key, object value) { cambios [key] = value; quitar.Remove (key); return this; }
			public ISharedPreferencesEditor PutString (string key, string value) => Poner (key, value);
			public ISharedPreferencesEditor PutBoolean (string key, bool value) => Poner (key, value);
			public ISharedPreferencesEditor PutInt (string key, int value) => Poner (key, value);
			public ISharedPreferencesEditor PutLong (string key, long value) => Poner (key, value);
			public ISharedPreferencesEditor PutFloat (string key, float value) => Poner (key, value);
			public ISharedPreferencesEditor Remove (string key) { quitar.Add (key); cambios.Remove (key); return this; }
			public ISharedPreferencesEditor Clear () { limpiar = true; return this; }
			public void Apply () => Commit ();

			public bool Commit ()
			{
				lock (candado) {
					var datos = limpiar ? new Dictionary<string, object> () : prefs.Leer ();
					foreach (var k in quitar) datos.Remove (k);
					foreach (var par in cambios) datos [par.Key] = par.Value;
					Directory.CreateDirectory (Path.GetDirectoryName (prefs.ruta));
					File.WriteAllText (prefs.ruta, JsonConvert.SerializeObject (datos));
				}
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
