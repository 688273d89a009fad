/*
 * Supplies an array of Modelo objects to a spinner, labelling each one with getDescription in
 * white. The collapsed spinner shows a plain TextView built in code, while the open list inflates
 * SpinnerModelsRow with 20 sp text. Both read the values array, which is also passed to the base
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
    public class ModelosSpinAdapter : ArrayAdapter<Modelo>
    {
        private Context context;
        private int textViewResourceId;
        public Modelo[] values;

        public ModelosSpinAdapter(Context context, int textViewResourceId,
             Modelo[] values) : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;
            this.values = values;
        }

        public override long GetItemId(int position)
        {
            // The id is the position itself, so it changes if the array order changes.
            return position;
        }

        public Modelo getItem(int position)
        {
            return values[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Return a TextView with custom text here.
            TextView text = new TextView(context);
            // A new view is built on every call and convertView is ignored, so the collapsed item
            // gets no styling from a layout resource.
            text.SetTextColor(Android.Graphics.Color.White);
            text.Text = values[position].getDescription();

            return text;
        }


        public override int Count
        {
            get
            {

                // The count comes from values, so the spinner shows exactly the array's elements.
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
            // Sp units scale with the user's font-size setting.
            mensaje1.SetTextSize(Android.Util.ComplexUnitType.Sp,(float) 20);
            return row;
        }
    }
}
