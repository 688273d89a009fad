/*
 * Four Spinner adapters bind arrays of business entities (service groups, service subgroups,
 * applications and environments) and show each item's getDescription() text. Each class keeps the
 * array it is given in `values`, and the overridden Count, GetView and GetDropDownView all read
 * that array. GetView and GetDropDownView show the same text in the same white 20sp style, so the
 * closed spinner and its open list look alike. GetView builds its TextView in code, while
 * GetDropDownView inflates a row from the `spinner` layout.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using BusinessEntities;

namespace ObvaRia
{
	/// <summary>
	/// Adapter for service groups. The other three classes repeat this same structure for their own
	/// entity types.
	/// </summary>
	public class ServiceGroupSpinAdapter : ArrayAdapter<GrupoServicio>
	{
		private Context context;
		
		private int textViewResourceId;
		
		/// <summary>
		/// `values` and `newValues` refer to the same array passed to the constructor, so any
		/// change to one array's elements is seen through both fields.
		/// </summary>
		public GrupoServicio[] values;
		
		public GrupoServicio[] newValues;
		
		public ServiceGroupSpinAdapter(Context context, int textViewResourceId, GrupoServicio[] values)
			: base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}
		
		/// <summary>
		/// The id is just the position. With three items, positions 0, 1 and 2 get ids 0, 1 and 2,
		/// so an id follows the item's place in the array and not the item itself.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		
		/// <summary>
		/// C# is case-sensitive, so this lowercase method is separate from the inherited GetItem
		/// and does not override it. A position outside 0..Count-1 throws IndexOutOfRangeException.
		/// </summary>
		public GrupoServicio getItem(int position)
		{
			return values[position];
		}
		
		/// <summary>
		/// Builds a new TextView on every call and ignores convertView. This is the view the closed
		/// spinner shows for the selected position.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView textView = new TextView(context);
			textView.SetTextColor(Color.White);
			textView.SetTextSize(Android.Util.ComplexUnitType.Sp,
													 20);
			textView.Text = values[position].getDescription();
			return textView;
		}
		
		/// <summary>
		/// Counts `values` with LINQ, so the spinner sees exactly as many rows as that array holds.
		/// If `values` is null, this getter throws.
		/// </summary>
		public override int Count
		{
			get
			{ return values.Count(); }
		}
		
		/// <summary>
		/// Inflates with attachToRoot false, so the row takes its layout parameters from the parent
		/// while the spinner attaches it itself. The layout must contain a TextView with id
		/// textView1, or FindViewById returns null and setting Text fails.
		/// </summary>
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			View row = inflater.Inflate(Resource.Layout.spinner, parent, false);
			TextView label = row.FindViewById<TextView>(Resource.Id.textView1);
			label.Text = values[position].getDescription();
			label.SetTextColor(Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			return row;
		}
	}

	/// <summary>
	/// Service subgroups are bound the same way as groups. Item ids are positions, so they change
	/// if the array order changes.
	/// </summary>
	public class ServiceSubGroupSpinAdapter : ArrayAdapter<SubGrupoServicio>
	{
		private Context context;
		
		private int textViewResourceId;
		
		public SubGrupoServicio[] values;
		
		public SubGrupoServicio[] newValues;
		
		public ServiceSubGroupSpinAdapter(Context context, int textViewResourceId, SubGrupoServicio[] values)
			: base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}
		
		public override long GetItemId(int position)
		{
			return position;
		}
		
		public SubGrupoServicio getItem(int position)
		{
			return values[position];
		}
		
		/// <summary>
		/// For example, with three subgroups and position 2, this shows the third subgroup's
		/// description.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView textView = new TextView(context);
			textView.SetTextColor(Color.White);
			textView.SetTextSize(Android.Util.ComplexUnitType.Sp,
													 20);
			textView.Text = values[position].getDescription();
			return textView;
		}
		
		public override int Count
		{
			get
			{ return values.Count(); }
		}
		
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			View row = inflater.Inflate(Resource.Layout.spinner, parent, false);
			TextView label = row.FindViewById<TextView>(Resource.Id.textView1);
			label.Text = values[position].getDescription();
			label.SetTextColor(Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			return row;
		}
	}


	/// <summary>
	/// Application adapter. Display and dropdown rows follow the same rules as the group adapter.
	/// </summary>
	public class AplicationSpinAdapter : ArrayAdapter<Aplicacion>
	{
		private Context context;
		
		private int textViewResourceId;
		
		public Aplicacion[] values;
		
		public Aplicacion[] newValues;
		
		public AplicationSpinAdapter(Context context, int textViewResourceId, Aplicacion[] values)
			: base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}
		
		public override long GetItemId(int position)
		{
			return position;
		}
		
		/// <summary>
		/// Returns the array element directly, so changes to it are seen by the caller and by later
		/// renders.
		/// </summary>
		public Aplicacion getItem(int position)
		{
			return values[position];
		}
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView textView = new TextView(context);
			textView.SetTextColor(Color.White);
			textView.SetTextSize(Android.Util.ComplexUnitType.Sp,
													 20);
			textView.Text = values[position].getDescription();
			return textView;
		}
		
		public override int Count
		{
			get
			{ return values.Count(); }
		}
		
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			View row = inflater.Inflate(Resource.Layout.spinner, parent, false);
			TextView label = row.FindViewById<TextView>(Resource.Id.textView1);
			label.Text = values[position].getDescription();
			label.SetTextColor(Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			return row;
		}

	}
	
	/// <summary>
	/// Environment adapter. Its Count and rendering depend entirely on the `values` array set in
	/// the constructor.
	/// </summary>
	public class AmbientSpinAdapter : ArrayAdapter<Ambiente>
	{

		private Context context;
		
		private int textViewResourceId;
		
		public Ambiente[] values;
		
		public Ambiente[] newValues;
		
		public AmbientSpinAdapter(Context context, int textViewResourceId, Ambiente[] values)
			: base(context, textViewResourceId, values)
		{

			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}
		
		public override long GetItemId(int position)
		{
			return position;
		}
		
		public Ambiente getItem(int position)
		{
			return values[position];
		}
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView textView = new TextView(context);
			textView.SetTextColor(Color.White);
			textView.SetTextSize(Android.Util.ComplexUnitType.Sp,
													 20);
			textView.Text = values[position].getDescription();
			return textView;
		}
		
		public override int Count
		{
			get
			{ return values.Count(); }
		}
		
		/// <summary>
		/// Each dropdown row is inflated fresh. Position must lie within `values`, as it does in
		/// every adapter here.
		/// </summary>
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			View row = inflater.Inflate(Resource.Layout.spinner, parent, false);
			TextView label = row.FindViewById<TextView>(Resource.Id.textView1);
			label.Text = values[position].getDescription();
			label.SetTextColor(Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			return row;
		}
		
	}
}
