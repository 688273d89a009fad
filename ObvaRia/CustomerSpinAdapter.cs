/*
 * Spinner adapter over an array of Cliente objects that shows each item's getDescription() as
 * white 20sp text. The closed spinner gets a fresh TextView on every GetView call, while each
 * drop-down row is inflated from the dropdownspin layout. Count and positions come straight from
 * the array passed to the constructor.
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
    public class CustomerSpinAdapter : ArrayAdapter<Cliente>
    {
        Context context;
        int textViewResourceId;
        public Cliente[] values;
        public Cliente[] newValues;

        public CustomerSpinAdapter(Context context, int textViewResourceId, Cliente[] values) :
            base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;
            // Both fields end up pointing to the same array passed in; no copy is made, so changes
            // to that array show up in the spinner.
            this.newValues = values;
            this.values = newValues;
        }

        /// <summary>
        /// Uses the position as the id, so ids are only stable while the array order is unchanged.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Lowercase name, so this does not override ArrayAdapter.GetItem; it returns the Cliente
        /// directly and throws IndexOutOfRangeException for a position outside the array.
        /// </summary>
        public Cliente getItem(int position)
        {
            return values[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is ignored, so a new TextView is built on each call.
            TextView v = new TextView(context);
            v.SetTextColor(Android.Graphics.Color.White);
            v.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            v.Text = values[position].getDescription();
            return v;
        }
        public override int Count
        {
            get
            {
                // Equals the array length; an empty array gives 0 and the spinner shows no items.
                return values.Count();
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View v = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.dropdownspin, parent, false);
            TextView t = v.FindViewById<TextView>(Resource.Id.textDropDown);
            t.Text = values[position].getDescription();
            t.SetTextColor(Android.Graphics.Color.White);
            t.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            return v;
        }
    }
}
