// Stand-in for Android.Views of Mono.Android: views that keep their state and raise their events, view groups,
// the layout inflater that builds them from the app's own layout files, menus and the window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum WindowFeatures { NoTitle = 1, ActionBar = 8, IndeterminateProgress = 5 }
	[Flags] public enum SoftInput { StateAlwaysHidden = 3, StateHidden = 2, AdjustResize = 16, AdjustPan = 32, StateVisible = 4 }
	[Flags] public enum GravityFlags { Center = 17, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterHorizontal = 1, CenterVertical = 16, Start = 8388611, End = 8388613 }
	public enum Keycode { Back = 4, Home = 3, Menu = 82, Enter = 66 }
	public enum KeyEventActions { Down = 0, Up = 1 }
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Mask = 255 }
	public enum FocusSearchDirection { Down = 130, Up = 33 }

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent (KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent (MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; }
		public MotionEventActions Action { get; }
		public float X { get; }
		public float Y { get; }
		public float GetX () => X;
		public float GetY () => Y;
	}

	public interface IAttributeSet { }

	class Atributos : IAttributeSet { }

	public class View : Java.Lang.Object
	{
		public View (Context context) { Context = context; }

		public Context Context { get; }
		public int Id { get; set; } = -1;
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public bool Clickable { get; set; }
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		public Java.Lang.Object Tag { get; set; }
		readonly Dictionary<int, Java.Lang.Object> etiquetas = new Dictionary<int, Java.Lang.Object> ();
		public void SetTag (int key, Java.Lang.Object tag) => etiquetas [key] = tag;
		public Java.Lang.Object GetTag (int key) => etiquetas.TryGetValue (key, out var t) ? t : null;
		public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams (-2, -2);
		public IViewParent Parent { get; internal set; }
		/// <summary>
		/// Sizes come from positive layout params, else 100 (wrap and match too), with no layout
		/// pass; Android's Width and Height are 0 until the view is laid out.
		/// </summary>
		public int Width => LayoutParameters?.Width > 0 ? LayoutParameters.Width : 100;
		public int Height => LayoutParameters?.Height > 0 ? LayoutParameters.Height : 100;

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public virtual View FindViewById (int id) => Id == id ? this : null;
		public T FindViewById<T> (int id) where T : View => (T)FindViewById (id);

		public virtual bool PerformClick ()
		{
			// A disabled view gives false with no click, and an enabled one gives true with or
			// without a handler; Android's performClick ignores Enabled and gives true only when a
			// click listener ran.
			if (!Enabled) return false;
			AlPulsar ();
			Click?.Invoke (this, EventArgs.Empty);
			return true;
		}
		internal virtual void AlPulsar () { }
		public bool Tocar (MotionEvent e)
		{
			if (Touch != null) { Touch (this, new TouchEventArgs (true, e)); return true; }
			return OnTouchEvent (e);
		}
		public virtual bool OnTouchEvent (MotionEvent e) => false;
		protected virtual void OnDraw (Android.Graphics.Canvas canvas) { }
		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh) { }
		/// <summary>
		/// Focus is granted whatever Focusable says, and no other view hears that it lost focus,
		/// unlike Android, which refuses an unfocusable view and moves focus off the old one.
		/// </summary>
		public bool RequestFocus () { FocusChange?.Invoke (this, new FocusChangeEventArgs (true)); return true; }
		public void Invalidate () { }
		public bool Post (Action action) { Android.OS.HiloUI.Publicar (action); return true; }
		public void SetBackgroundColor (Android.Graphics.Color color) { }
		public void SetBackgroundResource (int resid) { }
		public void SetPadding (int left, int top, int right, int bottom) { }
		public void SetMinimumHeight (int minHeight) { }
		public void SetMinimumWidth (int minWidth) { }
		/// <summary>
		/// Each call adds another handler rather than replacing the listener as Android does.
		/// </summary>
		public void SetOnTouchListener (IOnTouchListener l) => Touch += (s, e) => e.Handled = l.OnTouch (this, e.Event);
		/// <summary>
		/// The animation is only stored: nothing plays and AnimationEnd is never raised.
		/// </summary>
		public void StartAnimation (Android.Views.Animations.Animation animation) => Animation = animation;
		public Android.Views.Animations.Animation Animation { get; set; }
		public Android.Graphics.Bitmap DrawingCache => Android.Graphics.Bitmap.CreateBitmap (Width, Height, Android.Graphics.Bitmap.Config.Argb8888);
		public bool DrawingCacheEnabled { get; set; }

		public interface IOnTouchListener { bool OnTouch (View v, MotionEvent e); }

		public class TouchEventArgs : EventArgs { public TouchEventArgs (bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
		public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs (bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
	}

	public interface IViewParent { void RequestDisallowInterceptTouchEvent (bool disallowIntercept); }

	public class ViewGroup : View, IViewParent
	{
		public void RequestDisallowInterceptTouchEvent (bool disallowIntercept) { }
		readonly List<View> hijos = new List<View> ();

		public ViewGroup (Context context) : base (context) { }

		public int ChildCount => hijos.Count;
		public View GetChildAt (int index) => index >= 0 && index < hijos.Count ? hijos [index] : null;
		public int IndexOfChild (View child) => hijos.IndexOf (child);
		public virtual void AddView (View child) => AddView (child, -1);
		public virtual void AddView (View child, int index)
		{
			// A child that already has a parent is moved here; Android throws
			// IllegalStateException.
			if (child.Parent is ViewGroup anterior) anterior.hijos.Remove (child);
			if (index < 0 || index > hijos.Count) hijos.Add (child); else hijos.Insert (index, child);
			child.Parent = this;
		}
		public void RemoveView (View view) { if (hijos.Remove (view)) view.Parent = null; }
		public void RemoveViewAt (int index) { var v = hijos [index]; hijos.RemoveAt (index); v.Parent = null; }
		public virtual void RemoveAllViews () { foreach (var v in hijos) v.Parent = null; hijos.Clear (); }
		public IEnumerable<View> Hijos => hijos;

		public override View FindViewById (int id)
		{
			if (Id == id) return this;
			foreach (var h in hijos.ToList ()) {
				var v = h.FindViewById (id);
				if (v != null) return v;
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1, MatchParent = -1, WrapContent = -2;
			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
		}
	}

	// a <fragment> of a layout: holds the fragment the code finds by id
	public class FragmentView : ViewGroup
	{
		public FragmentView (Context context, Android.App.Fragment fragmento) : base (context) { Fragmento = fragmento; }
		public Android.App.Fragment Fragmento { get; }
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context contexto;

		public LayoutInflater (Context contexto) { this.contexto = contexto; }

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var raiz = Android.Widget.Plataforma.Layout (resource, contexto);
			if (raiz == null) {
				var nombre = Resources.Nombre (resource) ?? throw new Resources.NotFoundException ("Resource ID #0x" + resource.ToString ("x"));
				var doc = Resources.Archivo ("layout/" + nombre + ".axml") ?? throw new Resources.NotFoundException ("layout/" + nombre + ".axml");
				raiz = Construir (doc.Root);
			}
			if (root != null && attachToRoot) { root.AddView (raiz); return root; }
			return raiz;
		}

		View Construir (XElement e)
		{
			// A <merge> yields only its first child instead of all of them joined to root, and an
			// <include> builds its own first child element, not the layout its layout attribute
			// names.
			if (e.Name.LocalName == "merge" || e.Name.LocalName == "include") return Construir (e.Elements ().First ());
			var a = Resources.android;
			View v;
			if (e.Name.LocalName == "fragment") {
				string clase = (string)e.Attribute (a + "name") ?? (string)e.Attribute ("class");
				var tipo = Tipo (clase);
				var fragmento = (Android.App.Fragment)Activator.CreateInstance (tipo);
				fragmento.Activity = contexto as Android.App.Activity;
				v = new FragmentView (contexto, fragmento);
			} else {
				var tipo = Tipo (e.Name.LocalName);
				v = (View)(tipo.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) }) != null
					? Activator.CreateInstance (tipo, contexto, new Atributos ())
					: Activator.CreateInstance (tipo, contexto));
			}
			string id = (string)e.Attribute (a + "id");
			if (id != null) v.Id = id.StartsWith ("@android:id/") ? Android.Resource.Id.Valor (id.Substring (12)) : Resources.Id ("Id", id.Substring (id.IndexOf ('/') + 1));
			v.Visibility = (string)e.Attribute (a + "visibility") switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
			if ((string)e.Attribute (a + "enabled") == "false") v.Enabled = false;
			v.LayoutParameters = new ViewGroup.MarginLayoutParams (Medida ((string)e.Attribute (a + "layout_width")), Medida ((string)e.Attribute (a + "layout_height")));
			if (v is Android.Widget.TextView t) {
				t.Text = Resources.Texto ((string)e.Attribute (a + "text")) ?? "";
				t.Hint = Resources.Texto ((string)e.Attribute (a + "hint"));
				if ((string)e.Attribute (a + "inputType") is string tipoEntrada) t.InputType = tipoEntrada.Contains ("Password") ? Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText : Android.Text.InputTypes.ClassText;
			}
			if (v is Android.Widget.CompoundButton c && (string)e.Attribute (a + "checked") == "true") c.Checked = true;
			if (v is ViewGroup g)
				foreach (var hijo in e.Elements ()) g.AddView (Construir (hijo));
			if (v is Android.Widget.RadioGroup rg) rg.Enlazar ();
			return v;
		}

		/// <summary>
		/// Leading digits are read as pixels, so "48dp" gives 48, not 96 at this stub's density of
		/// 2.
		/// </summary>
		static int Medida (string valor) => valor switch { null => -2, "match_parent" or "fill_parent" => -1, "wrap_content" => -2, _ => int.TryParse (new string (valor.TakeWhile (char.IsDigit).ToArray ()), out int n) ? n : -2 };

		// <Button> is Android.Widget.Button; <obvaria.FirmaVista> is the app's ObvaRia.FirmaVista
		static Type Tipo (string nombre)
		{
			var ensamblados = new [] { Resources.App, typeof (View).Assembly }.Concat (AppDomain.CurrentDomain.GetAssemblies ()).Where (x => x != null).Distinct ();
			string corto = nombre.Substring (nombre.LastIndexOf ('.') + 1);
			if (!nombre.Contains ('.'))
				foreach (var ns in new [] { "Android.Widget.", "Android.Views.", "Android.Webkit." }) {
					var t = typeof (View).Assembly.GetType (ns + nombre);
					if (t != null) return t;
				}
			foreach (var ens in ensamblados) {
				Type [] tipos;
				try { tipos = ens.GetTypes (); } catch { continue; }
				var t = tipos.FirstOrDefault (x => string.Equals (x.FullName, nombre, StringComparison.OrdinalIgnoreCase))
					?? tipos.FirstOrDefault (x => x.Name == corto && (typeof (View).IsAssignableFrom (x) || typeof (Android.App.Fragment).IsAssignableFrom (x)));
				if (t != null) return t;
			}
			throw new InflateException ("Binary XML file: Error inflating class " + nombre);
		}
	}

	public class InflateException : Exception { public InflateException (string message) : base (message) { } }

	public interface IMenuItem
	{
		int ItemId { get; }
		string TitleFormatted { get; }
		Java.Lang.Object ActionProvider { get; }
	}

	public interface IMenu
	{
		IMenuItem Add (int groupId, int itemId, int order, string title);
		IMenuItem FindItem (int id);
	}

	public class MenuItem : Java.Lang.Object, IMenuItem
	{
		public MenuItem (int id, string titulo) { ItemId = id; TitleFormatted = titulo; }
		public int ItemId { get; }
		public string TitleFormatted { get; private set; }
		public Java.Lang.Object ActionProvider => null;
	}

	public class Menu : Java.Lang.Object, IMenu
	{
		public readonly List<MenuItem> Items = new List<MenuItem> ();
		public Menu (Context contexto) { }
		public IMenuItem Add (int groupId, int itemId, int order, string title) { var m = new MenuItem (itemId, title); Items.Add (m); return m; }
		public IMenuItem FindItem (int id) => Items.FirstOrDefault (i => i.ItemId == id);
	}

	public class MenuInflater : Java.Lang.Object
	{
		public MenuInflater (Context contexto) { }

		public void Inflate (int menuRes, IMenu menu)
		{
			// like getLayout(id): the XML the id names, a menu written in the layout folder too
			string nombre = Resources.Nombre (menuRes);
			var doc = Resources.Archivo (menuRes == Resources.Id ("Layout", nombre) ? "layout/" + nombre + ".axml" : "menu/" + nombre + ".xml")
				?? throw new Resources.NotFoundException ("menu " + menuRes);
			foreach (var item in doc.Descendants ("item")) {
				string id = (string)item.Attribute (Resources.android + "id") ?? "";
				menu.Add (0, Resources.Id ("Id", id.Substring (id.IndexOf ('/') + 1)), 0, Resources.Texto ((string)item.Attribute (Resources.android + "title")));
			}
		}
	}

	public class Window : Java.Lang.Object
	{
		public Window (Context contexto) { }
		public void SetSoftInputMode (SoftInput mode) { }
	}
}

namespace Android.Views.InputMethods
{
	public class InputMethodManager : Java.Lang.Object { }
}

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
		public int RepeatCount { get; set; }
		public void Reset () { }
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public class AnimationEndEventArgs : EventArgs { }
	}
	public static class AnimationUtils { public static Animation LoadAnimation (Android.Content.Context context, int id) => new Animation (); }
}

namespace Android.OS
{
	public class Vibrator : Java.Lang.Object { }
}
