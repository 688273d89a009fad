/*
 * Shows a list of Cobro entries with a per-row delete button, filters them by TipoPago prefix, and
 * supplies a spinner adapter for TipoPago values. CobroAdapterList keeps two references:
 * listaCobros, which is what the rows display, and listaOriginal, the full set that filtering
 * reads from. CobroAdapterListFilter builds its matches from listaOriginal during PerformFiltering
 * and keeps them in its own ListaOriginal field. PublishResults then copies that field into the
 * adapter's listaCobros, so the two steps must run as a pair. Deletions remove the item from both
 * lists, so a later reset does not bring it back.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using System;
using Java.Lang;
using Android.Content;

namespace ObvaRia
{

    public class CobroAdapterList : BaseAdapter<Cobro>, IFilterable
    {

        private Activity actividad;
        public List<Cobro> listaCobros;

        public List<Cobro> listaOriginal;

        Filter modelFilter;

        ImageButton btnDel;

        ModelHolder holder;

        TextView orden;
        TextView tipoPago;
        TextView descripcion;
        TextView importe;
        ImageButton delete;



        TextView titlefecha;

        int pos;

        /// <summary>
        /// Both lists start as the same List instance, so until a filter is published, listaCobros
        /// and listaOriginal refer to one collection.
        /// </summary>
        public CobroAdapterList(Activity actividad, List<Cobro> listaCobros)
        {
            this.actividad = actividad;
            this.listaCobros = listaCobros;
            this.listaOriginal = listaCobros;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return listaCobros.ElementAt(position).ToString();
        }
        public override long GetItemId(int position)
        {
            return position;
        }


        /// <summary>
        /// The delete handler is attached only when a row is first inflated. Recycled rows keep
        /// that handler, so the handler reads the row index from the button's Tag when it is
        /// clicked rather than capturing position. For that reason Tag is rewritten on every call,
        /// further down.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            holder = new ModelHolder();
            var lacobroViewModel = listaCobros[position];

            if (view == null)
            {
                view = actividad.LayoutInflater.Inflate(Resource.Layout.lista_cobros, null);
                btnDel = view.FindViewById<ImageButton>(Resource.Id.list_delete_cobro);

                btnDel.Click += (sender, e) =>
                {
                    var buttonClicked = sender as ImageButton;
                    int indice = (int)buttonClicked.Tag;
                    var item = listaCobros[indice];
                    listaCobros.Remove(item);
                    // Removing from listaOriginal too keeps a deleted item from coming back on
                    // resetData or on the next filter. When both names refer to one list, a second
                    // Remove would act on that same list, so it is skipped.
                    if (!ReferenceEquals(listaCobros, listaOriginal))
                        listaOriginal.Remove(item);
                    NotifyDataSetChanged();
                };
            }
            else
            {
                btnDel = view.FindViewById<ImageButton>(Resource.Id.list_delete_cobro);
                btnDel.SetTag(Resource.Id.list_delete_cobro, position);
            }


            // The order column is one-based: position 0 shows "1".
            view.FindViewById<TextView>(Resource.Id.list_orden_cobro).Text = (position + 1).ToString();
            view.FindViewById<TextView>(Resource.Id.list_tp_cobro).Text = listaCobros[position].TipoPago.ToString();
            view.FindViewById<TextView>(Resource.Id.list_importe_cobro).Text = listaCobros[position].Importe.ToString();
            view.FindViewById<TextView>(Resource.Id.list_descripcion_cobro).Text = listaCobros[position].Descripcion.ToString();


            btnDel.Tag = position;

            return view;
        }

        /// <summary>
        /// Index into whatever list is currently displayed, which is the filtered list after a
        /// filter is published.
        /// </summary>
        public override Cobro this[int index]
        {
            get { return listaCobros[index]; }
        }

        /// <summary>
        /// One filter instance is created lazily and reused, so its ListaOriginal field carries
        /// over from PerformFiltering to PublishResults.
        /// </summary>
        public Filter Filter
        {
            get
            {
                if (modelFilter == null)
                    modelFilter = new CobroAdapterListFilter(this);
                return modelFilter;
            }
        }

        public override int Count
        {
            get { return listaCobros.Count; }
        }


        class ModelHolder : Java.Lang.Object
        {
            public TextView tp { get; set; }
            public TextView im { get; set; }
            public TextView desc { get; set; }
            public ImageButton del { get; set; }
            public int Position { get; set; }
        }


        /// <summary>
        /// Restores the full list reference but does not notify, so the rows refresh only on the
        /// caller's next notify call.
        /// </summary>
        public void resetData()
        {
            listaCobros = listaOriginal;
        }

        public Cobro getCobro(int posicion)
        {
            // Returns null for an empty list or the -1 "no selection" index. Any other index past
            // the end reaches ElementAt, which throws ArgumentOutOfRangeException.
            if (listaCobros.Count > 0 && posicion != -1)
            {
                return listaCobros.ElementAt(posicion);
            }
            else
            {
                return null;
            }
        }


        public List<Cobro> getFilter(string query, List<Cobro> _list)
        {
            // Matches anywhere in TipoPago, case-sensitively, against the currently displayed
            // listaCobros rather than the full list.
            List<Cobro> result = listaCobros.Where(q => q.TipoPago.ToString().Contains(query)).ToList();
            return result;
        }

    }


    public class CobroAdapterListFilter : Filter
    {
        public CobroAdapterList listaAdapter;

        public List<Cobro> ListaOriginal;


        public CobroAdapterListFilter(CobroAdapterList listaAdapter)
        {
            this.listaAdapter = listaAdapter;
        }

        /// <summary>
        /// Android runs this off the UI thread and passes the result to PublishResults. The Values
        /// array holds only ToString copies; the matching Cobro objects are handed over through
        /// ListaOriginal.
        /// </summary>
        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            FilterResults returnObj = new FilterResults();

            if (constraint == null || constraint.Length() == 0)
            {
                // The constraint is empty here, and every string contains "", so every entry whose
                // TipoPago is non-null passes through.
                var results = listaAdapter.listaOriginal.Where(q => q.TipoPago.ToString().Contains(constraint?.ToString() ?? "")).ToList();
                ListaOriginal = results.ToList();

                var nlist = new Java.Lang.Object[results.Count];

                for (int i = 0; i < results.Count; i++)
                {
                    nlist[i] = new Java.Lang.String(results[i].ToString());
                }

                returnObj.Count = results.Count;
                returnObj.Values = nlist;
            }
            else
            {

                var filteredResults = new List<Cobro>();

                foreach (Cobro a in listaAdapter.listaOriginal)
                {

                    // The constraint is upper-cased, but TipoPago is compared as stored. For
                    // example, "ef" becomes "EF" and matches "EFECTIVO" but not "efectivo".
                    if ((a.TipoPago ?? "").StartsWith(constraint.ToString().ToUpper()))
                        filteredResults.Add(a);
                }

                // Every prefix match also contains the constraint, so this pass keeps the same
                // entries as the loop above.
                var results = filteredResults.Where(q => q.TipoPago.ToString().Contains(constraint.ToString().ToUpper())).ToList();
                ListaOriginal = results.ToList();

                var nlist = new Java.Lang.Object[results.Count];

                for (int i = 0; i < results.Count; i++)
                {
                    nlist[i] = new Java.Lang.String(results[i].ToString());
                }
                returnObj.Values = nlist;
                returnObj.Count = results.Count();

            }
            return returnObj;


        }

        /// <summary>
        /// Both branches show the ListaOriginal saved in PerformFiltering. An empty result
        /// invalidates the data set; otherwise the rows are refreshed.
        /// </summary>
        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
            if (results.Count == 0)
            {
                listaAdapter.listaCobros = ListaOriginal;
                listaAdapter.NotifyDataSetInvalidated();
            }
            else
            {
                listaAdapter.listaCobros = ListaOriginal;
                listaAdapter.NotifyDataSetChanged();
            }

        }
    }


    public class TipoPagoSpinAdapter : ArrayAdapter<TipoPago>
    {

        private Context context;
        private int textViewResourceId;
        public TipoPago[] values;

        public TipoPagoSpinAdapter(Context context, int textViewResourceId, TipoPago[] values) : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;
            this.values = values;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Returns the TipoPago object itself, unlike the base GetItem.
        /// </summary>
        public TipoPago getItem(int position)
        {
            return values[position];
        }

        /// <summary>
        /// Builds a fresh TextView on each call, ignoring convertView, and shows the description in
        /// white for the closed spinner.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView label = new TextView(context);
            label.SetTextColor(Color.White);
            label.Text = values[position].getDescription();
            return label;
        }

        public override int Count
        {
            get
            {
                return values.Count();
            }
        }

        // This is the "dropdown"   people... "dropdown"!!!!!
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            View mySpinner = inflater.Inflate(Resource.Layout.spinner_tipos_ventas, parent, false);
            TextView main_text = (TextView)mySpinner.FindViewById(Resource.Id.tipos_ventasSpin);
            main_text.Text = values[position].getDescription();
            main_text.SetTextColor(Color.White);

            return mySpinner;
        }

    }
}
