/*
 * Shows Estado values in a spinner with white 20 sp text. The closed spinner shows a TextView made
 * in code for the chosen item. Each drop-down row inflates SpinnerRow and sets the same text,
 * colour and size. Count, getItem and both views read the values array.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using Android.Graphics;

namespace ObvaRia
{
	public class StatesSpinAdapter : ArrayAdapter<Estado>, IFilterable 
	{
		Context context;
		int textViewResourceId;
		public Estado[] values;
		public Estado[] newValues;
		
		public StatesSpinAdapter(Context context, int textViewResourceId,Estado[] values) : base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			// newValues and values end up as the same array reference.
			newValues = values;
	    	this.values = newValues;
		}
		
		public override long GetItemId (int position)
		{
			// The position doubles as the id.
			return position;
		}
		
		public Estado getItem(int position) {
			return values[position];
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{ 
			TextView textView = new TextView (this.context); 
			textView.SetTextColor(Color.White);
			// Sp units scale the size of 20 with the user's font size setting.
			textView.SetTextSize(ComplexUnitType.Sp, 20);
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
			// Uses the same 20 sp size as GetView.
			textView.SetTextSize(ComplexUnitType.Sp, 20);
	    	
	    	return view;
	    }
	}
}
