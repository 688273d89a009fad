// Stand-in for Android.App of Mono.Android: the application, activities on one stack with their lifecycle,
// dialogs that record what they show, notifications, services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// Starting an activity posts its creation: the new one is made by reflection from the intent's
	/// type, and the one below is paused and later stopped. Finish posts the removal, so the
	/// activity below comes back later from the queue.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ServiceAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute { public string Permission { get; set; } }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
	}

	public class Application : ContextWrapper
	{
		static Application contexto;

		public static Context Context => contexto ??= new Application ();

		public override Context ApplicationContext => this;
	}

	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	// The activity stack of the device: what `am start`, StartActivity and Finish act on, always on the UI thread.
	public static class PilaDeActividades
	{
		public static readonly List<Activity> Pila = new List<Activity> ();

		public static Activity Visible { get { lock (Pila) return Pila.LastOrDefault (); } }

		public static void Iniciar (Intent intent, Activity llamador, int requestCode)
		{
			if (intent.Action == Android.Provider.MediaStore.ActionImageCapture) { HiloUI.Publicar (() => Camara (intent, llamador, requestCode)); return; }
			// An intent without a class is dropped here with no error; Android resolves it against
			// intent filters and throws ActivityNotFoundException when none matches.
			if (intent.Component == null) return;
			HiloUI.Publicar (() => Crear (intent, llamador, requestCode));
		}

		static void Crear (Intent intent, Activity llamador, int requestCode)
		{
			Android.Content.Res.Resources.RegistrarApp (intent.Component.Assembly);
			var anterior = Visible;
			var nueva = (Activity)Activator.CreateInstance (intent.Component);
			nueva.Intent = intent;
			nueva.llamador = requestCode >= 0 ? llamador : null;
			nueva.codigoPedido = requestCode;
			if ((intent.Flags & ActivityFlags.ClearTop) != 0 && Pila.Any (a => a.GetType () == intent.Component))
				foreach (var vieja in Pila.Skip (Pila.FindIndex (a => a.GetType () == intent.Component)).Reverse ().ToList ())
					if (vieja != anterior) Destruir (vieja);
			anterior?.Pausar ();
			lock (Pila) Pila.Add (nueva);
			nueva.Crear ();
			if (nueva.IsFinishing) {
				Quitar (nueva);
				return;
			}
			nueva.Mostrar (false);
			if (anterior != null && Pila.Contains (anterior)) {
				anterior.Detener ();
				if (anterior.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true) Destruir (anterior);
			}
		}

		// the camera app: a small blank JPEG at the file it is asked for, and the caller gets OK back
		static void Camara (Intent intent, Activity llamador, int requestCode)
		{
			var salida = intent.Extras?.Get (Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
			if (salida != null) {
				System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (salida.Path));
				System.IO.File.WriteAllBytes (salida.Path, Android.Graphics.Imagen.Jpeg (640, 480));
			}
			if (llamador == null) return;
			llamador.Detener ();
			if (requestCode >= 0) llamador.EntregarResultado (requestCode, salida != null ? Result.Ok : Result.Canceled, new Intent ());
			llamador.Mostrar (true);
		}

		static void Destruir (Activity a)
		{
			lock (Pila) Pila.Remove (a);
			a.Destruir ();
		}

		// a finished activity leaves the stack; the one below comes back, told Canceled if it asked for a result
		internal static void Quitar (Activity a)
		{
			if (a.destruida) return;
			bool visible = Visible == a;
			if (visible && a.reanudada) a.Pausar ();
			lock (Pila) Pila.Remove (a);
			// Canceled with null data is the only result sent, since there is no SetResult; on
			// Android a result set before finishing is what the caller receives.
			if (a.llamador != null && Pila.Contains (a.llamador))
				a.llamador.EntregarResultado (a.codigoPedido, Result.Canceled, null);
			var debajo = Visible;
			if (visible && debajo != null && !debajo.IsFinishing) debajo.Mostrar (true);
			a.Destruir ();
		}
	}

	public class Activity : ContextThemeWrapper
	{
		internal Activity llamador;
		internal int codigoPedido = -1;
		internal bool creada, reanudada, detenida, destruida;
		View contenido;
		Window ventana;
		ActionBar barra;
		internal Menu menu;

		public Activity () { }

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public string Title { get; set; }
		public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
		public Window Window => ventana ??= new Window (this);
		/// <summary>
		/// Never null here; on Android it is null when the theme has no action bar.
		/// </summary>
		public ActionBar ActionBar => barra ??= new ActionBar ();
		public LayoutInflater LayoutInflater => new LayoutInflater (this);
		public MenuInflater MenuInflater => new MenuInflater (this);
		public FragmentManager FragmentManager => new FragmentManager (this);
		public View ContentView => contenido;
		public IMenu MenuDeOpciones => menu;

		internal void Crear ()
		{
			Title ??= GetType ().GetCustomAttribute<ActivityAttribute> ()?.Label ?? GetType ().Name;
			OnCreate (null);
			creada = true;
			if (!IsFinishing) OnPostCreate (null);
		}

		internal void Mostrar (bool volviendo)
		{
			if (volviendo && detenida) OnRestart ();
			if (volviendo && !detenida) { OnResume (); reanudada = true; return; }
			OnStart ();
			detenida = false;
			if (IsFinishing && !volviendo) return;
			OnResume ();
			reanudada = true;
			if (menu == null) {
				menu = new Menu (this);
				OnCreateOptionsMenu (menu);
			}
		}

		internal void Pausar () { if (!reanudada) return; reanudada = false; OnPause (); }
		internal void Detener () { Pausar (); if (detenida) return; detenida = true; OnStop (); }
		// its dialogs go with its window
		internal void Destruir () { if (destruida) return; Detener (); destruida = true; OnDestroy (); lock (Dialog.Abiertos) Dialog.Abiertos.RemoveAll (d => d.Context == this); }

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnPostCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnRestart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
		internal void EntregarResultado (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);
		public virtual void OnBackPressed () => Finish ();
		public virtual bool OnKeyDown (Keycode keyCode, KeyEvent e) => false;
		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

		public void SetContentView (int layoutResID) => SetContentView (LayoutInflater.Inflate (layoutResID, null));
		public void SetContentView (View view) => contenido = view;
		public View FindViewById (int id) => contenido?.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => (T)FindViewById (id);
		/// <summary>
		/// Always true here, at any time; on Android asking for a feature after content is set
		/// throws.
		/// </summary>
		public bool RequestWindowFeature (WindowFeatures featureId) => true;

		public void RunOnUiThread (Action action)
		{
			if (HiloUI.EsHiloUI) action (); else HiloUI.Publicar (action);
		}

		public override void StartActivity (Intent intent) => PilaDeActividades.Iniciar (intent, this, -1);
		public void StartActivityForResult (Intent intent, int requestCode) => PilaDeActividades.Iniciar (intent, this, requestCode);

		public virtual void Finish ()
		{
			if (IsFinishing) return;
			IsFinishing = true;
			if (creada) HiloUI.Publicar (() => PilaDeActividades.Quitar (this));
		}

		public override Java.Lang.Object GetSystemService (string name) =>
			name == LayoutInflaterService ? LayoutInflater : base.GetSystemService (name);
	}

	public class ContextThemeWrapper : ContextWrapper { }

	public class Service : ContextWrapper { }

	public abstract class IntentService : Service
	{
		protected IntentService () { }
		protected IntentService (string name) { }
		protected abstract void OnHandleIntent (Intent intent);
	}

	public enum ActionBarNavigationMode { Standard = 0, List = 1, Tabs = 2 }

	public class ActionBar : Java.Lang.Object
	{
		public readonly List<Tab> Tabs = new List<Tab> ();
		public ActionBarNavigationMode NavigationMode { get; set; }
		/// <summary>
		/// Does nothing here; on Android it shows the up arrow beside the title.
		/// </summary>
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) { }
		public void SetDisplayUseLogoEnabled (bool useLogo) { }
		public Tab SelectedTab { get; private set; }
		public Tab NewTab () => new Tab ();
		// in tab mode the first tab added is selected at once
		public void AddTab (Tab tab) { Tabs.Add (tab); if (SelectedTab == null && NavigationMode == ActionBarNavigationMode.Tabs) SelectTab (tab); }

		// a tap on a tab: the selected one is reselected; another unselects the old one, then is selected
		public void SelectTab (Tab tab)
		{
			if (tab == SelectedTab) { tab.Reseleccionada (); return; }
			var anterior = SelectedTab;
			SelectedTab = tab;
			anterior?.oyente?.OnTabUnselected (anterior, new FragmentTransaction ());
			tab.Seleccionada ();
		}

		public interface ITabListener
		{
			void OnTabReselected (Tab tab, FragmentTransaction ft);
			void OnTabSelected (Tab tab, FragmentTransaction ft);
			void OnTabUnselected (Tab tab, FragmentTransaction ft);
		}

		public class TabEventArgs : EventArgs { }

		public class Tab : Java.Lang.Object
		{
			internal ITabListener oyente;
			public string Text { get; private set; }
			public Tab SetText (string text) { Text = text; return this; }
			public Tab SetIcon (int resId) => this;
			public Tab SetTabListener (ITabListener listener) { oyente = listener; return this; }
			public event EventHandler<TabEventArgs> TabSelected;
			public event EventHandler<TabEventArgs> TabReselected;
			internal void Seleccionada () { TabSelected?.Invoke (this, new TabEventArgs ()); oyente?.OnTabSelected (this, new FragmentTransaction ()); }
			internal void Reseleccionada () { TabReselected?.Invoke (this, new TabEventArgs ()); oyente?.OnTabReselected (this, new FragmentTransaction ()); }
		}
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity actividad;
		public FragmentManager (Activity actividad) { this.actividad = actividad; }
		public Fragment FindFragmentById (int id) => (actividad.FindViewById (id) as Android.Views.FragmentView)?.Fragmento;
	}

	public class FragmentTransaction : Java.Lang.Object { }
}
