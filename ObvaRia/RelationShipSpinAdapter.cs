/*
 * Shows Parentesco values in a spinner with white text. The closed spinner shows a TextView built
 * in code for the chosen item. Each open drop-down row inflates SpinnerRow. Both read
 * getDescription from the values array, which also gives Count.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BusinessEntities;

namespace ObvaRia
{
	public class RelationShipSpinAdapter : ArrayAdapter<Parentesco> 
	{
		Context context;
		int textViewResourceId;
		public Parentesco[] values;
		
		public RelationShipSpinAdapter(Context context, int textViewResourceId,Parentesco[] values) : base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
	    	this.values = values;
		}
		
		public override long GetItemId (int position)
		{
			// Returns the position itself, so id 2 means the third entry of values.
			return position;
		}
		
		/// <summary>
		/// Reads values directly by index, so a position outside 0 to Count-1 throws.
		/// </summary>
		public Parentesco getItem(int position) {
			return values[position];
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{ 
			// A new TextView is made on each call without a layout, and convertView is not reused.
			TextView textView = new TextView (this.context); 
			textView.SetTextColor(Color.White);
			textView.Text = values[position].getDescription();
			return textView;
		}
		
		public override int Count 
		{
			get { return values.Count(); } 
		}
		
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) 
		{
			LayoutInflater inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
	    	View view = inflater.Inflate (Resource.Layout.SpinnerRow,parent,false);
			
			TextView textView = view.FindViewById<TextView>(Resource.Id.textView1);
			textView.Text = values[position].getDescription();
			textView.SetTextColor(Color.White);
	    	
	    	return view;
	    }
	}
}
