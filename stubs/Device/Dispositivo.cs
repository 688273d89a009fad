// Stand-in for the phone the app runs on: it boots the app's launcher activity, takes a person's input (typing,
// taps, lists, menus, action-bar tabs, dialogs, back, GPS fixes, network on/off, the scanner, push messages) and shows each screen as
// text. Its data folder is the phone's: $HOME, whose Documents folder is SpecialFolder.Personal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Res = Android.Content.Res.Resources;

namespace ObvaRiaDispositivo
{
	public class Dispositivo
	{
		public static readonly Assembly App = typeof (ObvaRia.Resource).Assembly;

		// carpeta: the phone's data folder; servidor: the server stand-in's URL (the device's proxy)
		public Dispositivo (string carpeta, string servidor)
		{
			System.Environment.SetEnvironmentVariable ("HOME", carpeta);
			Directory.CreateDirectory (Path.Combine (carpeta, "Documents"));
			Android.Net.Red.UsarServidor (servidor);
			Res.RegistrarApp (App);
			HiloUI.Iniciar ();
			// a phone of its own: nothing left on screen or listening from an earlier one
			lock (Toast.Mostrados) Toast.Mostrados.Clear ();
			lock (Android.Speech.Tts.TextToSpeech.Dichos) Android.Speech.Tts.TextToSpeech.Dichos.Clear ();
			lock (NotificationManager.Mostradas) NotificationManager.Mostradas.Clear ();
			lock (BroadcastReceiver.registrados) BroadcastReceiver.registrados.Clear ();
			lock (Android.Locations.LocationManager.oyentes) Android.Locations.LocationManager.oyentes.Clear ();
			lock (HiloUI.Fallos) HiloUI.Fallos.Clear ();
			Android.Locations.LocationManager.Ultima = null;
			Android.Net.ConnectivityManager.RedActiva = true;
		}

		public Activity Actual => PilaDeActividades.Visible;

		// the phone boots the app: its MainLauncher activity, as the launcher icon does
		public void Encender ()
		{
			var lanzador = App.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			Abrir (new Intent (Android.App.Application.Context, lanzador));
		}

		// `am start`: any activity the app registers with [Activity], with string extras
		public void Abrir (string clase, params (string clave, string valor)[] extras)
		{
			var tipo = App.GetTypes ().FirstOrDefault (t => t.Name == clase && t.GetCustomAttribute<ActivityAttribute> () != null)
				?? throw new ArgumentException ("No hay actividad " + clase);
			var intent = new Intent (Android.App.Application.Context, tipo);
			foreach (var (clave, valor) in extras) intent.PutExtra (clave, valor);
			Abrir (intent);
		}

		void Abrir (Intent intent)
		{
			HiloUI.Publicar (() => PilaDeActividades.Iniciar (intent, null, -1));
			Esperar ();
		}

		// the app closed: every activity destroyed, its dialogs gone
		public void Apagar ()
		{
			HiloUI.Ejecutar (() => { foreach (var a in PilaDeActividades.Pila.ToList ()) a.Finish (); });
			Esperar ();
			lock (Dialog.Abiertos) Dialog.Abiertos.Clear ();
		}

		// waits until the app is quiet: no message queued, no delayed one due soon, no progress dialog showing
		public void Esperar (int segundos = 30)
		{
			var fin = DateTime.Now.AddSeconds (segundos);
			int quieto = 0;
			while (DateTime.Now < fin && quieto < 3) {
				Thread.Sleep (100);
				bool ocupado = !HiloUI.Ocioso || HiloUI.HayDemorados || Dialogos ().Any (d => d is ProgressDialog);
				quieto = ocupado ? 0 : quieto + 1;
			}
		}

		// waits until the condition holds (what a job does in the background), on the UI thread
		public bool EsperarQue (Func<bool> condicion, int segundos = 30)
		{
			var fin = DateTime.Now.AddSeconds (segundos);
			while (DateTime.Now < fin) {
				bool listo = false;
				HiloUI.Ejecutar (() => listo = condicion ());
				if (listo) return true;
				Thread.Sleep (100);
			}
			return false;
		}

		public static List<Dialog> Dialogos () { lock (Dialog.Abiertos) return Dialog.Abiertos.ToList (); }

		// a view by its id name; "LISTA/N/ID" is the view ID in row N of the list LISTA, as laid out on screen
		public View Vista (string id)
		{
			var p = id.Split ('/');
			if (p.Length == 3) return Fila ((AbsListView)Vista (p [0]), int.Parse (p [1])).FindViewById (Res.Id ("Id", p [2]));
			int n = Res.Id ("Id", id);
			if (n == 0) throw new ArgumentException ("No hay id " + id);
			View v = null;
			foreach (var d in Enumerable.Reverse (Dialogos ())) { v = d.FindViewById (n); if (v != null) return v; }
			v = Actual?.FindViewById (n);
			return v ?? throw new ArgumentException ($"No hay vista {id} en {Actual?.GetType ().Name}");
		}

		public T Vista<T> (string id) where T : View => (T)Vista (id);

		void Hacer (Action accion) { HiloUI.Ejecutar (accion); Esperar (); }

		public void Escribir (string id, string texto) => Hacer (() => ((TextView)Vista (id)).Text = texto);

		public void Pulsar (string id) => Hacer (() => Vista (id).PerformClick ());

		public void Marcar (string id) => Hacer (() => Vista (id).PerformClick ());

		// a spinner's item, by position or by the text its row shows
		public void Elegir (string id, string item) => Hacer (() => {
			var s = (Spinner)Vista (id);
			s.SetSelection (int.TryParse (item, out int i) ? i : Filas (s).IndexOf (item));
		});

		public void Item (string id, string item) => Hacer (() => {
			var l = (AbsListView)Vista (id);
			int i = int.TryParse (item, out int n) ? n : Filas (l).FindIndex (f => f.Contains (item));
			// Fila takes the list's child N as adapter row N. On Android, GetChildAt counts from
			// the first visible row, so the two agree only while the list sits at its top.
			l.PerformItemClick (Fila (l, i), i, l.Adapter.GetItemId (i));
		});

		// row N of a list: the one laid out on screen, or as its adapter draws it where the list lays out none
		static View Fila (AbsListView l, int n) => l.GetChildAt (n) ?? l.Adapter.GetView (n, null, l);

		public void Menu (string item) => Hacer (() => {
			var a = Actual;
			int id = item == "home" ? Android.Resource.Id.Home : Res.Id ("Id", item);
			// An id that the options menu lacks is still delivered, as a new item, which a real
			// phone cannot do: there only the items the menu shows can be chosen, apart from the
			// home button.
			a.OnOptionsItemSelected (a.MenuDeOpciones?.FindItem (id) ?? new Android.Views.MenuItem (id, item));
		});

		public bool Dialogo (string boton)
		{
			bool hecho = false;
			Hacer (() => hecho = Dialogos ().OfType<AlertDialog> ().Reverse ().Any (d => d.Pulsar (boton)));
			return hecho;
		}

		public void Atras () => Hacer (() => {
			var d = Dialogos ().LastOrDefault ();
			if (ZXing.Mobile.MobileBarcodeScanner.Escaneando) ZXing.Mobile.MobileBarcodeScanner.Mostrar (null);
			else if (d != null) { if (d.Cancelable) d.Cancel (); }
			else if (Actual is Activity a && !a.OnKeyDown (Keycode.Back, new KeyEvent (KeyEventActions.Down, Keycode.Back))) a.OnBackPressed ();
		});

		// a finger on the view: down at the first point, moving through the others, up at the last (a tap: one point);
		// a group hands each touch to its children first, the one on top first, as they cover it
		public void Tocar (string id, params (float x, float y)[] trazo) => Hacer (() => {
			var v = Vista (id);
			if (trazo.Length == 0) trazo = new[] { (v.Width / 2f, v.Height / 2f) };
			for (int i = 0; i <= trazo.Length; i++) {
				var (x, y) = trazo [Math.Min (i, trazo.Length - 1)];
				Tocar (v, new MotionEvent (i == 0 ? MotionEventActions.Down : i == trazo.Length ? MotionEventActions.Up : MotionEventActions.Move, x, y));
			}
		});
		static bool Tocar (View v, MotionEvent e) => v is ViewGroup g && g.Hijos.Reverse ().Any (h => Tocar (h, e)) || v.Tocar (e);

		// a tap on the action bar's tab with that text
		public void Pestana (string texto) => Hacer (() => {
			var b = Actual.ActionBar;
			b.SelectTab (b.Tabs.FirstOrDefault (t => t.Text == texto) ?? throw new ArgumentException ("No hay pestaña " + texto));
		});

		public void Gps (double lat, double lng) { Android.Locations.LocationManager.Fijar (lat, lng); Esperar (); }

		public void Red (bool activa) => Android.Net.ConnectivityManager.RedActiva = activa;

		public void Escanear (string texto) { ZXing.Mobile.MobileBarcodeScanner.Mostrar (texto); Esperar (); }

		public void Push (string texto) { PushSharp.Client.PushClient.Entregar (texto); Esperar (); }

		static List<string> Filas (AdapterView v) =>
			((IEnumerable<View>)v.GetType ().GetMethod ("Filas").Invoke (v, null)).Select (Texto).ToList ();

		// the text a row or a view shows: its text views, in order
		public static string Texto (View v) => v switch {
			TextView t => t.Text,
			ViewGroup g => string.Join (" | ", g.Hijos.Where (h => h.Visibility == ViewStates.Visible).Select (Texto).Where (x => x != "")),
			_ => ""
		};

		public List<string> Filas (string id) { List<string> f = null; HiloUI.Ejecutar (() => f = Filas ((AdapterView)Vista (id))); return f; }

		public static List<string> Toasts () { lock (Toast.Mostrados) return Toast.Mostrados.ToList (); }
		public static List<string> Dichos () { lock (Android.Speech.Tts.TextToSpeech.Dichos) return Android.Speech.Tts.TextToSpeech.Dichos.ToList (); }
		public static List<Notification> Notificaciones () { lock (NotificationManager.Mostradas) return NotificationManager.Mostradas.Values.ToList (); }

		// the screen as text: title, every view with its id, type and state, list rows, dialogs, toasts, speech
		public string Pantalla ()
		{
			var sb = new StringBuilder ();
			HiloUI.Ejecutar (() => {
				var a = Actual;
				sb.AppendLine ("== " + (a == null ? "(ninguna actividad)" : a.GetType ().Name + ": " + a.Title));
				if (a?.ActionBar.NavigationMode == ActionBarNavigationMode.Tabs)
					foreach (var t in a.ActionBar.Tabs) sb.AppendLine ("  [pestaña] " + t.Text + (t == a.ActionBar.SelectedTab ? " (elegida)" : ""));
				if (a?.ContentView != null) Escribir (sb, a.ContentView, 1);
				foreach (var d in Dialogos ()) {
					sb.AppendLine ("[dialogo] " + d.Titulo + (d is AlertDialog ad && ad.Mensaje != null ? ": " + ad.Mensaje : ""));
					if (d.Contenido != null) Escribir (sb, d.Contenido, 1);
					if (d is AlertDialog al) foreach (var b in al.Botones) sb.AppendLine ("  [boton] " + b.texto);
				}
				foreach (var n in Notificaciones ()) sb.AppendLine ("[notificacion] " + n.Titulo + ": " + n.Texto);
			});
			foreach (var t in Toasts ().Skip (toastVisto)) sb.AppendLine ("[toast] " + t);
			foreach (var t in Dichos ().Skip (dichoVisto)) sb.AppendLine ("[voz] " + t);
			toastVisto = Toasts ().Count;
			dichoVisto = Dichos ().Count;
			lock (HiloUI.Fallos) foreach (var e in HiloUI.Fallos) sb.AppendLine ("[fallo] " + e.GetType ().Name + ": " + e.Message);
			lock (HiloUI.Fallos) HiloUI.Fallos.Clear ();
			return sb.ToString ();
		}
		int toastVisto, dichoVisto;

		static void Escribir (StringBuilder sb, View v, int nivel)
		{
			if (v.Visibility == ViewStates.Gone) return;
			string id = v.Id > 0 ? Res.Nombre (v.Id) ?? v.Id.ToString () : null;
			string estado = v switch {
				CompoundButton c => (c.Checked ? "[x] " : "[ ] ") + c.Text,
				EditText e => "\"" + e.Text + "\"" + (string.IsNullOrEmpty (e.Hint) ? "" : " (" + e.Hint + ")"),
				TextView t => t.Text,
				Spinner s => s.SelectedItemPosition < 0 ? "(vacio)" : Texto (s.SelectedView) + $" ({s.SelectedItemPosition + 1}/{s.Count})",
				Android.Webkit.WebView w => w.Url,
				ImageView i => i.Imagen != null ? "(foto)" : "",
				_ => null
			};
			if (id != null || estado != null)
				sb.AppendLine (new string (' ', nivel * 2) + (id ?? "") + " <" + v.GetType ().Name + ">" + (estado == null ? "" : " " + estado)
					+ (v.Visibility == ViewStates.Invisible ? " (invisible)" : "") + (v.Enabled ? "" : " (deshabilitado)"));
			if (v is AbsListView l)
				for (int i = 0; i < l.Count; i++) sb.AppendLine (new string (' ', nivel * 2 + 2) + $"{i}: " + Texto (l.Adapter.GetView (i, null, l)));
			else if (v is Android.Views.FragmentView f && f.Fragmento is Android.Gms.Maps.MapFragment m) {
				sb.AppendLine (new string (' ', nivel * 2 + 2) + $"[camara] {m.Map.Centro?.Latitude},{m.Map.Centro?.Longitude} zoom {m.Map.Zoom}");
				foreach (var mk in m.Map.Marcadores) sb.AppendLine (new string (' ', nivel * 2 + 2) + $"[marcador] {mk.Title} {mk.Position?.Latitude},{mk.Position?.Longitude}");
				foreach (var p in m.Map.Lineas) sb.AppendLine (new string (' ', nivel * 2 + 2) + $"[linea] {p.Puntos.Count} puntos");
			} else if (v is ViewGroup g)
				foreach (var h in g.Hijos) Escribir (sb, h, nivel + 1);
		}
	}
}
