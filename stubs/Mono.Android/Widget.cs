// Stand-in for Android.Widget of Mono.Android: widgets with their state and events, adapter views that ask their
// adapter for Count and GetView as a screen draws them, the platform's own layouts, toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	// the platform's layouts (Android.Resource.Layout.*), built in code
	static class Plataforma
	{
		internal static View Layout (int id, Context ctx)
		{
			if (id == Android.Resource.Layout.SimpleSpinnerItem || id == Android.Resource.Layout.SimpleSpinnerDropDownItem
				|| id == Android.Resource.Layout.SimpleListItem1 || id == Android.Resource.Layout.SimpleDropDownItem1Line)
				return new TextView (ctx) { Id = Android.Resource.Id.Text1 };
			if (id == Android.Resource.Layout.ActivityListItem || id == Android.Resource.Layout.SimpleListItem2) {
				var fila = new LinearLayout (ctx);
				fila.AddView (new ImageView (ctx) { Id = Android.Resource.Id.Icon });
				fila.AddView (new TextView (ctx) { Id = Android.Resource.Id.Text1 });
				fila.AddView (new TextView (ctx) { Id = Android.Resource.Id.Text2 });
				return fila;
			}
			return null;
		}
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		// every toast shown, for the device to print
		public static readonly List<string> Mostrados = new List<string> ();
		string texto;
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast { texto = text };
		public static Toast MakeText (Context context, int resId, ToastLength duration) => new Toast { texto = context.GetString (resId) };
		/// <summary>
		/// Show only records the text in Mostrados, where Android puts a toast on screen; the
		/// duration passed to MakeText is ignored.
		/// </summary>
		public void Show () { lock (Mostrados) Mostrados.Add (texto); }
	}

	public class TextView : View
	{
		string texto = "";
		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context) { }

		public string Text
		{
			get => texto;
			set {
				value ??= "";
				// Setting the same text returns here without raising the three text events, where
				// Android's setText notifies its text watchers even when the text is unchanged.
				if (value == texto) return;
				var antes = texto;
				BeforeTextChanged?.Invoke (this, new Android.Text.TextChangedEventArgs (antes, 0, antes.Length, value.Length));
				texto = value;
				TextChanged?.Invoke (this, new Android.Text.TextChangedEventArgs (value, 0, antes.Length, value.Length));
				AfterTextChanged?.Invoke (this, new Android.Text.AfterTextChangedEventArgs (new Android.Text.Editable (value)));
			}
		}
		public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String (Text); set => Text = value?.ToString (); }
		public string Hint { get; set; }
		public Android.Text.InputTypes InputType { get; set; }
		public GravityFlags Gravity { get; set; }
		public float TextSize { get; set; } = 14;
		public Android.Content.Res.ColorStateList TextColors => new Android.Content.Res.ColorStateList ();

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
		public event EventHandler<Android.Text.TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

		public void SetText (string text, BufferType type) => Text = text;
		/// <summary>
		/// Both SetTextColor overloads drop the colour, where Android repaints the text in it.
		/// </summary>
		public void SetTextColor (Android.Graphics.Color color) { }
		public void SetTextColor (Android.Content.Res.ColorStateList colors) { }
		/// <summary>
		/// The unit is ignored and the number kept as is, where Android converts the size by the
		/// unit into pixels before storing it.
		/// </summary>
		public void SetTextSize (Android.Util.ComplexUnitType unit, float size) => TextSize = size;

		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet attrs) : base (context) { }
		public void SetHintTextColor (Android.Graphics.Color color) { }
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView (Context context, IAttributeSet attrs) : base (context) { }
		public IListAdapter Adapter { get; set; }
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		public Button (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class CompoundButton : Button
	{
		bool marcado;
		public CompoundButton (Context context) : base (context) { }
		public bool Checked
		{
			get => marcado;
			set { if (marcado == value) return; marcado = value; CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value)); AlCambiar (); }
		}
		internal virtual void AlCambiar () { }
		public void Toggle () => Checked = !Checked;
		internal override void AlPulsar () { if (this is RadioButton) Checked = true; else Toggle (); }
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs (bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton (Context context, IAttributeSet attrs) : base (context) { }
		internal override void AlCambiar () { if (Checked && Parent is RadioGroup g) g.Marcar (this); }
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context) { }
		public int Recurso { get; private set; }
		public Android.Graphics.Bitmap Imagen { get; private set; }
		public void SetImageResource (int resId) => Recurso = resId;
		/// <summary>
		/// The drawable is ignored, where Android shows it; Recurso records only what
		/// SetImageResource gives.
		/// </summary>
		public void SetImageDrawable (Android.Graphics.Drawables.Drawable drawable) { }
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class Chronometer : TextView
	{
		// it counts from Base (the boot clock when it is made), and shows the time counted when started, stopped or rebased
		long inicio = Android.OS.SystemClock.ElapsedRealtime ();
		public Chronometer (Context context, IAttributeSet attrs) : base (context) { Mostrar (); }
		public long Base { get => inicio; set { inicio = value; Mostrar (); } }
		public bool Corriendo { get; private set; }
		public void Start () { Corriendo = true; Mostrar (); }
		public void Stop () { Corriendo = false; Mostrar (); }
		void Mostrar () { long s = Math.Max (0, Android.OS.SystemClock.ElapsedRealtime () - inicio) / 1000; Text = $"{s / 60:00}:{s % 60:00}"; }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context) { }
		/// <summary>
		/// The gravity is dropped, where Android uses it to place the children.
		/// </summary>
		public void SetGravity (GravityFlags gravity) { }
		public Orientation Orientation { get; set; }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float weight) : base (width, height) { Weight = weight; }
			public float Weight { get; set; }
		}
	}

	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context, IAttributeSet attrs) : base (context) { }
		/// <summary>
		/// Gives true without moving anything, where Android scrolls to the top or bottom and
		/// reports whether it handled the move.
		/// </summary>
		public bool FullScroll (Android.Views.FocusSearchDirection direction) => true;
	}

	public class RadioGroup : LinearLayout
	{
		int marcado = -1;
		public RadioGroup (Context context, IAttributeSet attrs) : base (context) { }
		IEnumerable<RadioButton> Botones () => Hijos.OfType<RadioButton> ();
		internal void Marcar (RadioButton elegido)
		{
			foreach (var r in Botones ()) if (r != elegido) r.Checked = false;
			if (marcado == elegido.Id) return;
			marcado = elegido.Id;
			CheckedChange?.Invoke (this, new CheckedChangeEventArgs (elegido.Id));
		}
		internal void Enlazar () { var r = Botones ().LastOrDefault (b => b.Checked); if (r != null) marcado = r.Id; }
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs (int checkedId) { CheckedId = checkedId; } public int CheckedId { get; } }
	}

	public class TimePicker : FrameLayout
	{
		public TimePicker (Context context, IAttributeSet attrs) : base (context) { }
		public Java.Lang.Integer CurrentHour { get; set; } = new Java.Lang.Integer (DateTime.Now.Hour);
		public Java.Lang.Integer CurrentMinute { get; set; } = new Java.Lang.Integer (DateTime.Now.Minute);
	}

	public class ShareActionProvider : Java.Lang.Object { }

	public interface IAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem (int position);
		long GetItemId (int position);
		View GetView (int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter { }

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView (int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		internal event EventHandler Cambio;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView (int position, View convertView, ViewGroup parent) => GetView (position, convertView, parent);
		public virtual void NotifyDataSetChanged () => Cambio?.Invoke (this, EventArgs.Empty);
		public virtual void NotifyDataSetInvalidated () => NotifyDataSetChanged ();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }
		public override Java.Lang.Object GetItem (int position) => this [position] as Java.Lang.Object ?? new Java.Lang.JavaHolder (this [position]);
	}

	public class ArrayAdapter : BaseAdapter, IFilterable
	{
		protected readonly Context contexto;
		readonly int recurso, campo;
		int recursoLista;
		internal readonly List<object> datos;

		public ArrayAdapter (Context context, int textViewResourceId, System.Collections.IList objects) : this (context, textViewResourceId, 0, objects?.Cast<object> ()) { }
		public static ArrayAdapter CreateFromResource (Context context, int textArrayResId, int textViewResId) => new ArrayAdapter (context, textViewResId, context.Resources.GetStringArray (textArrayResId));
		internal ArrayAdapter (Context context, int resource, int textViewResourceId, IEnumerable<object> objects)
		{
			contexto = context; recurso = recursoLista = resource; campo = textViewResourceId; datos = new List<object> (objects ?? new object [0]);
		}

		public override int Count => datos.Count;
		public override Java.Lang.Object GetItem (int position) => datos [position] as Java.Lang.Object ?? new Java.Lang.JavaHolder (datos [position]);
		public override long GetItemId (int position) => position;
		public void SetDropDownViewResource (int resource) => recursoLista = resource;
		/// <summary>
		/// No filter is offered, where Android's ArrayAdapter returns one that narrows the items by
		/// prefix.
		/// </summary>
		public virtual Filter Filter => null;

		View Fila (int position, int layout, ViewGroup parent)
		{
			// A new row is inflated on each call and convertView is ignored, where Android's
			// ArrayAdapter reuses convertView when one is passed.
			var v = new LayoutInflater (contexto).Inflate (layout, parent, false);
			var t = (campo != 0 ? v.FindViewById (campo) : v as TextView ?? v.FindViewById (Android.Resource.Id.Text1)) as TextView;
			// When the layout has no TextView at the chosen id, the row is returned blank, where
			// Android's ArrayAdapter throws an exception.
			if (t != null) t.Text = datos [position]?.ToString ();
			return v;
		}
		public override View GetView (int position, View convertView, ViewGroup parent) => Fila (position, recurso, parent);
		public override View GetDropDownView (int position, View convertView, ViewGroup parent) => Fila (position, recursoLista, parent);
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter (Context context, int textViewResourceId, T[] objects) : base (context, textViewResourceId, 0, objects?.Cast<object> ()) { }
	}

	public interface IFilterable { Filter Filter { get; } }

	public abstract class Filter : Java.Lang.Object
	{
		public class FilterResults : Java.Lang.Object
		{
			public Java.Lang.Object Values { get; set; }
			public int Count { get; set; }
		}

		protected abstract FilterResults PerformFiltering (Java.Lang.ICharSequence constraint);
		protected abstract void PublishResults (Java.Lang.ICharSequence constraint, FilterResults results);
		public void InvokeFilter (string constraint) => InvokeFilter (new Java.Lang.String (constraint ?? ""));
		public void InvokeFilter (Java.Lang.ICharSequence constraint)
		{
			// PerformFiltering runs at once on the calling thread, where Android runs it on a
			// worker thread.
			var r = PerformFiltering (constraint);
			Android.OS.HiloUI.Publicar (() => PublishResults (constraint, r));
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView (Context context) : base (context) { }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id) : base (parent, view, position, id) { }
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		T adaptador;
		protected AdapterView (Context context) : base (context) { }
		public virtual T Adapter
		{
			get => adaptador;
			set {
				if (adaptador is BaseAdapter anterior) anterior.Cambio -= AlCambiarDatos;
				adaptador = value;
				if (adaptador is BaseAdapter nuevo) nuevo.Cambio += AlCambiarDatos;
				AlCambiarDatos (this, EventArgs.Empty);
			}
		}
		protected virtual void AlCambiarDatos (object sender, EventArgs e) { }
		public int Count => adaptador?.Count ?? 0;
		public Java.Lang.Object GetItemAtPosition (int position) => adaptador?.GetItem (position);
		public long GetItemIdAtPosition (int position) => adaptador?.GetItemId (position) ?? -1;

		// the rows as the adapter draws them now
		public virtual IEnumerable<View> Filas ()
		{
			for (int i = 0; i < Count; i++) yield return adaptador.GetView (i, null, this);
		}
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		protected AbsListView (Context context) : base (context) { }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public bool PerformItemClick (View view, int position, long id)
		{
			ItemClick?.Invoke (this, new ItemClickEventArgs (this, view, position, id));
			return ItemClick != null;
		}
	}

	public class ListView : AbsListView
	{
		public ListView (Context context, IAttributeSet attrs) : base (context) { }
		public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;
		public class ChildViewRemovedEventArgs : EventArgs { public View Child { get; set; } public View Parent { get; set; } }

		// its rows are its children, laid out on the UI thread's next pass; a new adapter first removes the rows shown
		// (as resetList does, announced by ChildViewRemoved). The screen's id lookups don't reach into the rows.
		bool porDisponer;
		protected override void AlCambiarDatos (object sender, EventArgs e)
		{
			if (sender == this)
				foreach (var h in Hijos.ToList ()) { RemoveView (h); ChildViewRemoved?.Invoke (this, new ChildViewRemovedEventArgs { Child = h, Parent = this }); }
			if (!porDisponer) { porDisponer = true; Android.OS.HiloUI.Publicar (Disponer); }
		}
		void Disponer ()
		{
			porDisponer = false;
			RemoveAllViews ();
			for (int i = 0; i < Count; i++) AddView (Adapter.GetView (i, null, this));
		}
		public override View FindViewById (int id) => Id == id ? this : null;
	}

	public class Spinner : AdapterView<ISpinnerAdapter>
	{
		int posicion = -1;
		public Spinner (Context context, IAttributeSet attrs) : base (context) { }
		public int SelectedItemPosition => posicion;
		public long SelectedItemId => posicion < 0 ? long.MinValue : GetItemIdAtPosition (posicion);
		public Java.Lang.Object SelectedItem => posicion < 0 ? null : GetItemAtPosition (posicion);
		/// <summary>
		/// The adapter builds a new view on each read, where Android returns the view it is showing
		/// for the selection.
		/// </summary>
		public View SelectedView => posicion < 0 ? null : Adapter.GetView (posicion, null, this);
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		// a new adapter starts over: its first item is selected and announced, as setAdapter does
		public override ISpinnerAdapter Adapter { get => base.Adapter; set { posicion = -1; base.Adapter = value; } }

		// as a spinner lays out: the first item is selected and announced once the adapter has data
		protected override void AlCambiarDatos (object sender, EventArgs e)
		{
			if (Count == 0) { posicion = -1; return; }
			if (posicion < 0 || posicion >= Count) SetSelection (0);
		}

		public void SetSelection (int position) => SetSelection (position, false);
		public void SetSelection (int position, bool animate)
		{
			if (position < 0 || position >= Count) return;
			bool cambia = position != posicion;
			posicion = position;
			// a spinner that is gone is never laid out: it announces nothing
			if (cambia) Android.OS.HiloUI.Publicar (() => { if (posicion == position && Visibility != ViewStates.Gone) ItemSelected?.Invoke (this, new ItemSelectedEventArgs (this, null, position, GetItemIdAtPosition (position))); });
		}

		public override IEnumerable<View> Filas ()
		{
			for (int i = 0; i < Count; i++) yield return Adapter.GetDropDownView (i, null, this);
		}
	}
}

namespace Android
{
	// the platform's own resources (android.R)
	public static class Resource
	{
		public static class Id
		{
			public const int Home = 16908332, Text1 = 16908308, Text2 = 16908309, Icon = 16908294, Title = 16908310;
			internal static int Valor (string nombre) => nombre switch { "text1" => Text1, "text2" => Text2, "icon" => Icon, "title" => Title, "home" => Home, _ => 0 };
		}
		public static class Layout
		{
			public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049, ActivityListItem = 17367040, SimpleDropDownItem1Line = 17367050;
		}
		public static class Drawable
		{
			public const int SymActionEmail = 17301570;
		}
	}

	public static class Manifest
	{
		public static class Permission
		{
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
			public const string Camera = "android.permission.CAMERA";
		}
	}
}
