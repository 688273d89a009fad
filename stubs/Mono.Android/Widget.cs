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
		public static Toast MakeText (Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast { texto = text?.ToString () };
		public static Toast MakeText (Context context, int resId, ToastLength duration) => new Toast { texto = context.GetString (resId) };
		public void Show () { lock (Mostrados) Mostrados.Add (texto); }
		public void SetGravity (GravityFlags gravity, int xOffset, int yOffset) { }
		public void Cancel () { }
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
		public string Error { get; set; }
		public Android.Text.InputTypes InputType { get; set; }
		public GravityFlags Gravity { get; set; }
		public float TextSize { get; set; } = 14;
		public Android.Content.Res.ColorStateList TextColors => new Android.Content.Res.ColorStateList ();
		public Android.Graphics.Typeface Typeface { get; set; }
		public int Length () => Text.Length;
		public Android.Text.IEditable EditableText => new Android.Text.Editable (Text);
		public Android.Text.Method.IKeyListener KeyListener { get; set; }

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
		public event EventHandler<Android.Text.TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void SetText (string text, BufferType type) => Text = text;
		public void SetText (Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString ();
		public void SetText (int resid) => Text = Context.GetString (resid);
		public void Append (string text) => Text += text;
		public void SetTextColor (Android.Graphics.Color color) { }
		public void SetTextColor (Android.Content.Res.ColorStateList colors) { }
		public void SetTextSize (Android.Util.ComplexUnitType unit, float size) => TextSize = size;
		public void SetTypeface (Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) => Typeface = tf;
		public void SetTextAppearance (Context context, int resId) { }
		public void SetSingleLine (bool singleLine) { }
		public void SetLines (int lines) { }
		public void SetMaxLines (int lines) { }
		public void SetCompoundDrawablesWithIntrinsicBounds (int left, int top, int right, int bottom) { }
		public void AddTextChangedListener (Android.Text.ITextWatcher watcher) => AfterTextChanged += (s, e) => watcher.AfterTextChanged (e.Editable);

		public class EditorActionEventArgs : EventArgs { public bool Handled { get; set; } public Android.Views.InputMethods.ImeAction ActionId { get; set; } }
		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet attrs) : base (context) { }
		public void SetSelection (int index) { }
		public void SetHintTextColor (Android.Graphics.Color color) { }
		public void SelectAll () { }
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView (Context context) : base (context) { }
		public AutoCompleteTextView (Context context, IAttributeSet attrs) : base (context) { }
		public IListAdapter Adapter { get; set; }
		public int Threshold { get; set; }
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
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
		public CompoundButton (Context context, IAttributeSet attrs) : base (context) { }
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
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class Switch : CompoundButton
	{
		public Switch (Context context) : base (context) { }
		public Switch (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ToggleButton : CompoundButton
	{
		public ToggleButton (Context context) : base (context) { }
		public ToggleButton (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton (Context context) : base (context) { }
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
		public void SetImageBitmap (Android.Graphics.Bitmap bm) => Imagen = bm;
		public void SetImageDrawable (Android.Graphics.Drawables.Drawable drawable) { }
		public void SetImageURI (Android.Net.Uri uri) { }
		public void SetScaleType (ScaleType scaleType) { }
		public void SetAdjustViewBounds (bool adjust) { }
		public enum ScaleType { FitXy, CenterCrop, CenterInside, FitCenter, Center }
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { }
		public ImageButton (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }
		public ProgressBar (Context context, IAttributeSet attrs) : base (context) { }
		public int Progress { get; set; }
		public int Max { get; set; } = 100;
		public bool Indeterminate { get; set; }
	}

	public class Chronometer : TextView
	{
		// it counts from Base (the boot clock when it is made), and shows the time counted when started, stopped or rebased
		long inicio = Android.OS.SystemClock.ElapsedRealtime ();
		public Chronometer (Context context) : base (context) { Mostrar (); }
		public Chronometer (Context context, IAttributeSet attrs) : base (context) { Mostrar (); }
		public long Base { get => inicio; set { inicio = value; Mostrar (); } }
		public string Format { get; set; }
		public bool Corriendo { get; private set; }
		public void Start () { Corriendo = true; Mostrar (); }
		public void Stop () { Corriendo = false; Mostrar (); }
		void Mostrar () { long s = Math.Max (0, Android.OS.SystemClock.ElapsedRealtime () - inicio) / 1000; Text = $"{s / 60:00}:{s % 60:00}"; }
		public event EventHandler ChronometerTick;
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context) { }
		public void SetGravity (GravityFlags gravity) { }
		public Orientation Orientation { get; set; }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float weight) : base (width, height) { Weight = weight; }
			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context) { }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public void AddRule (LayoutRules verb) { }
			public void AddRule (LayoutRules verb, int anchor) { }
		}
	}

	public enum LayoutRules { AlignParentLeft = 9, AlignParentRight = 11, Below = 3, CenterInParent = 13, RightOf = 1, LeftOf = 0 }

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context) { }
		public ScrollView (Context context, IAttributeSet attrs) : base (context) { }
		public bool FullScroll (Android.Views.FocusSearchDirection direction) => true;
		public void ScrollTo (int x, int y) { }
		public void SmoothScrollTo (int x, int y) { }
	}

	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView (Context context) : base (context) { }
		public HorizontalScrollView (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout (Context context) : base (context) { }
		public TableLayout (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context) { }
		public TableRow (Context context, IAttributeSet attrs) : base (context) { }
	}

	public class RadioGroup : LinearLayout
	{
		int marcado = -1;
		public RadioGroup (Context context) : base (context) { }
		public RadioGroup (Context context, IAttributeSet attrs) : base (context) { }
		public int CheckedRadioButtonId => marcado;
		public void Check (int id) { if (FindViewById (id) is RadioButton r) r.Checked = true; }
		public void ClearCheck ()
		{
			foreach (var r in Botones ()) r.Checked = false;
			if (marcado != -1) { marcado = -1; CheckedChange?.Invoke (this, new CheckedChangeEventArgs (-1)); }
		}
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
		public TimePicker (Context context) : base (context) { }
		public TimePicker (Context context, IAttributeSet attrs) : base (context) { }
		public Java.Lang.Integer CurrentHour { get; set; } = new Java.Lang.Integer (DateTime.Now.Hour);
		public Java.Lang.Integer CurrentMinute { get; set; } = new Java.Lang.Integer (DateTime.Now.Minute);
		public int Hour { get => CurrentHour.IntValue (); set => CurrentHour = new Java.Lang.Integer (value); }
		public int Minute { get => CurrentMinute.IntValue (); set => CurrentMinute = new Java.Lang.Integer (value); }
		public void SetIs24HourView (Java.Lang.Boolean is24HourView) { }
	}

	public class DatePicker : FrameLayout
	{
		public DatePicker (Context context) : base (context) { }
		public DatePicker (Context context, IAttributeSet attrs) : base (context) { }
		public DateTime DateTime { get; set; } = DateTime.Today;
		public int Year => DateTime.Year;
		public int Month => DateTime.Month - 1;
		public int DayOfMonth => DateTime.Day;
		public void UpdateDate (int year, int month, int dayOfMonth) => DateTime = new DateTime (year, month + 1, dayOfMonth);
	}

	public class ShareActionProvider : Java.Lang.Object
	{
		public void SetShareIntent (Intent shareIntent) { }
	}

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
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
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

		public ArrayAdapter (Context context, int textViewResourceId) : this (context, textViewResourceId, 0, new List<object> ()) { }
		public ArrayAdapter (Context context, int textViewResourceId, System.Collections.IList objects) : this (context, textViewResourceId, 0, objects?.Cast<object> ()) { }
		public static ArrayAdapter CreateFromResource (Context context, int textArrayResId, int textViewResId) => new ArrayAdapter (context, textViewResId, context.Resources.GetStringArray (textArrayResId));
		internal ArrayAdapter (Context context, int resource, int textViewResourceId, IEnumerable<object> objects)
		{
			contexto = context; recurso = recursoLista = resource; campo = textViewResourceId; datos = new List<object> (objects ?? new object [0]);
		}

		public Context Context => contexto;
		public override int Count => datos.Count;
		public override Java.Lang.Object GetItem (int position) => datos [position] as Java.Lang.Object ?? new Java.Lang.JavaHolder (datos [position]);
		public override long GetItemId (int position) => position;
		public void Clear () { datos.Clear (); NotifyDataSetChanged (); }
		public void SetDropDownViewResource (int resource) => recursoLista = resource;
		public virtual Filter Filter => null;

		View Fila (int position, int layout, ViewGroup parent)
		{
			var v = new LayoutInflater (contexto).Inflate (layout, parent, false);
			var t = (campo != 0 ? v.FindViewById (campo) : v as TextView ?? v.FindViewById (Android.Resource.Id.Text1)) as TextView;
			if (t != null) t.Text = datos [position]?.ToString ();
			return v;
		}
		public override View GetView (int position, View convertView, ViewGroup parent) => Fila (position, recurso, parent);
		public override View GetDropDownView (int position, View convertView, ViewGroup parent) => Fila (position, recursoLista, parent);
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter (Context context, int textViewResourceId) : base (context, textViewResourceId, 0, null) { }
		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects) : base (context, textViewResourceId, 0, objects?.Cast<object> ()) { }
		public ArrayAdapter (Context context, int textViewResourceId, T[] objects) : base (context, textViewResourceId, 0, objects?.Cast<object> ()) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId, IList<T> objects) : base (context, resource, textViewResourceId, objects?.Cast<object> ()) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId, T[] objects) : base (context, resource, textViewResourceId, objects?.Cast<object> ()) { }

		public new virtual T GetItem (int position) => (T)datos [position];
		public int GetPosition (T item) => datos.IndexOf (item);
		public void Add (T item) { datos.Add (item); NotifyDataSetChanged (); }
		public void AddAll (ICollection<T> items) { datos.AddRange (items.Cast<object> ()); NotifyDataSetChanged (); }
		public void Insert (T item, int index) { datos.Insert (index, item); NotifyDataSetChanged (); }
		public void Remove (T item) { datos.Remove (item); NotifyDataSetChanged (); }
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
			var r = PerformFiltering (constraint);
			Android.OS.HiloUI.Publicar (() => PublishResults (constraint, r));
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView (Context context) : base (context) { }
		public const int InvalidPosition = -1;

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemLongClickEventArgs : ItemClickEventArgs
		{
			public ItemLongClickEventArgs (bool handled, AdapterView parent, View view, int position, long id) : base (parent, view, position, id) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id) : base (parent, view, position, id) { }
		}

		public class NothingSelectedEventArgs : EventArgs { }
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
		public bool TextFilterEnabled { get; set; }
		public ChoiceMode ChoiceMode { get; set; }
		public bool FastScrollEnabled { get; set; }
		public int CheckedItemPosition { get; private set; } = -1;
		public void SetItemChecked (int position, bool value) => CheckedItemPosition = value ? position : -1;
		public void SetSelection (int position) { }
		public void SmoothScrollToPosition (int position) { }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
		public bool PerformItemClick (View view, int position, long id)
		{
			ItemClick?.Invoke (this, new ItemClickEventArgs (this, view, position, id));
			return ItemClick != null;
		}
		public void PerformItemLongClick (View view, int position, long id) => ItemLongClick?.Invoke (this, new ItemLongClickEventArgs (true, this, view, position, id));
	}

	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

	public class ListView : AbsListView
	{
		public ListView (Context context) : base (context) { }
		public ListView (Context context, IAttributeSet attrs) : base (context) { }
		public int DividerHeight { get; set; }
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
		public void AddHeaderView (View v) { }
	}

	public class GridView : AbsListView
	{
		public GridView (Context context) : base (context) { }
		public GridView (Context context, IAttributeSet attrs) : base (context) { }
		public int NumColumns { get; set; }
	}

	public class Spinner : AdapterView<ISpinnerAdapter>
	{
		int posicion = -1;
		public Spinner (Context context) : base (context) { }
		public Spinner (Context context, IAttributeSet attrs) : base (context) { }
		public int SelectedItemPosition => posicion;
		public long SelectedItemId => posicion < 0 ? long.MinValue : GetItemIdAtPosition (posicion);
		public Java.Lang.Object SelectedItem => posicion < 0 ? null : GetItemAtPosition (posicion);
		public View SelectedView => posicion < 0 ? null : Adapter.GetView (posicion, null, this);
		public string Prompt { get; set; }
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;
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

	public class SearchView : LinearLayout
	{
		public SearchView (Context context) : base (context) { }
		public SearchView (Context context, IAttributeSet attrs) : base (context) { }
		public string Query { get; private set; } = "";
		public string QueryHint { get; set; }
		public void SetQuery (string query, bool submit)
		{
			Query = query ?? "";
			QueryTextChange?.Invoke (this, new QueryTextChangeEventArgs (true, Query));
			if (submit) QueryTextSubmit?.Invoke (this, new QueryTextSubmitEventArgs (true, Query));
		}
		public void SetIconifiedByDefault (bool iconified) { }
		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
		public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
		public class QueryTextChangeEventArgs : EventArgs { public QueryTextChangeEventArgs (bool handled, string newText) { Handled = handled; NewText = newText; } public bool Handled { get; set; } public string NewText { get; } }
		public class QueryTextSubmitEventArgs : EventArgs { public QueryTextSubmitEventArgs (bool handled, string query) { Handled = handled; Query = query; } public bool Handled { get; set; } public string Query { get; } }
	}
}

namespace Android
{
	// the platform's own resources (android.R)
	public static class Resource
	{
		public static class Id
		{
			public const int Home = 16908332, Text1 = 16908308, Text2 = 16908309, Icon = 16908294, Title = 16908310, Content = 16908290;
			internal static int Valor (string nombre) => nombre switch { "text1" => Text1, "text2" => Text2, "icon" => Icon, "title" => Title, "home" => Home, _ => 0 };
		}
		public static class Layout
		{
			public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049, ActivityListItem = 17367040, SimpleDropDownItem1Line = 17367050;
		}
		public static class Drawable
		{
			public const int SymActionEmail = 17301570, IcDialogAlert = 17301543, IcMenuCamera = 17301559;
		}
		public static class Color
		{
			public const int White = 17170443, Black = 17170444, Transparent = 17170445;
		}
	}

	public static class Manifest
	{
		public static class Permission
		{
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string Camera = "android.permission.CAMERA";
			public const string CallPhone = "android.permission.CALL_PHONE";
		}
	}
}
