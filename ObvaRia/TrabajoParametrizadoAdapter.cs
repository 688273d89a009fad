/*
 * Supplies an array of TrabajoParametrizado objects to a spinner, labelling each one with
 * getDescription in white. The selected item is a TextView built in code, and each open-list entry
 * inflates SpinnerModelsRow. Both read the values array, which is also handed to the base
 * ArrayAdapter.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using System;
using System.Linq;



namespace ObvaRia
{
    public class TrabajoParametrizadoAdapter : ArrayAdapter<TrabajoParametrizado>
    {
        private Context context;
        private int textViewResourceId;
        public TrabajoParametrizado[] values;

        public TrabajoParametrizadoAdapter(Context context, int textViewResourceId,
             TrabajoParametrizado[] values) : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;
            this.values = values;
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the id, so it changes if the array order changes.
            return position;
        }

        /// <summary>
        /// Indexes values directly, so an out-of-range position throws IndexOutOfRangeException.
        /// </summary>
        public TrabajoParametrizado getItem(int position)
        {
            return values[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Return a TextView with custom text here.
            TextView text = new TextView(context);
            // convertView is ignored and a new TextView is created on every call.
            text.SetTextColor(Android.Graphics.Color.White);
            text.Text = values[position].getDescription();

            return text;
        }


        public override int Count
        {
            get
            {

                // The count comes from values, so the list shows exactly the array's elements.
                return values.Count();
            }
        }



        public override View GetDropDownView(int position, View convertView,
                    ViewGroup parent)
        {
            //Creamos el INFLADOR que convierte SpinnerModelsRow
            // en un View
            View row = ((LayoutInflater)context
                    .GetSystemService(Context.LayoutInflaterService))
                    .Inflate(Resource.Layout.SpinnerModelsRow, parent, false);
            TextView mensaje1 = row
                    .FindViewById<TextView>(Resource.Id.lblSpinnerModel);
            mensaje1.Text = values[position].getDescription();
            mensaje1.SetTextColor(Android.Graphics.Color.White);
            // Unlike ModelosSpinAdapter, no text size is set here, so the size defined in the row
            // layout applies.
            return row;
        }
    }
}
