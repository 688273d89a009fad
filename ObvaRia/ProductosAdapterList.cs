/*
 * Displays Producto rows in a ListView with a one-based line number. listaProductos is the list
 * currently shown, and listaOriginal is the full list given at construction; both start as the
 * same instance. ProductoAdapterListFilter replaces listaProductos with filtered results, and
 * resetData points it back to listaOriginal.
 */
namespace ObvaRia
{
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using BusinessEntities;
    using Java.Lang;

    public class ProductosAdapterList : BaseAdapter<Producto>, IFilterable
    {
        private readonly Activity actividad;

        public List<Producto> listaProductos;
        public List<Producto> listaOriginal;
        private Filter modelFilter;

        public ProductosAdapterList(Activity actividad, List<Producto> listaProductos)
            : base()
        {
            this.actividad = actividad;
            this.listaProductos = listaProductos;

            // Filtering always starts from this list, so it must hold the complete set.
            this.listaOriginal = listaProductos;
        }

        /// <summary>
        /// Returns the product's ToString text rather than the Producto; the indexer below returns
        /// the object itself.
        /// </summary>
        public override Object GetItem(int position)
        {
            return listaProductos.ElementAt(position).ToString();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reuses convertView when one is given and inflates ListProductosRow only otherwise, so
        /// every field must be set again for each position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            if (view == null)
            {
                view = actividad.LayoutInflater.Inflate(Resource.Layout.ListProductosRow, null);
            }

            // The line number is position + 1, for example "1" for the first row, and it follows
            // the filtered list rather than the original order.
            view.FindViewById<TextView>(Resource.Id.tvLinea).Text = (position + 1).ToString();
            view.FindViewById<TextView>(Resource.Id.tvCodProducto).Text = listaProductos[position].Codproducto.ToString();
            view.FindViewById<TextView>(Resource.Id.txtImporte).Text = listaProductos[position].Importe.ToString();
            view.FindViewById<TextView>(Resource.Id.tvUM).Text = listaProductos[position].UM.ToString();
            view.FindViewById<TextView>(Resource.Id.tvDesc).Text = listaProductos[position].Descripcion.ToString();
            view.FindViewById<TextView>(Resource.Id.tvCantidad).Text = listaProductos[position].Cantidad.ToString();
            view.FindViewById<TextView>(Resource.Id.tvRechazo).Text = listaProductos[position].Rechazo.ToString();
            view.FindViewById<TextView>(Resource.Id.tvDescuento).Text = listaProductos[position].Descuento.ToString();
            // Rows with a discount are highlighted. The else branch resets recycled rows that were
            // highlighted for a previous product.
            if (listaProductos[position].Descuento > 0)
            {
                view.SetBackgroundColor(Color.DarkCyan);
            }
            else
            {
                view.SetBackgroundColor(Color.Transparent);
            }

            return view;
        }

        public override Producto this[int index]
        {
            get { return listaProductos[index]; }
        }

        public Filter Filter
        {
            get
            {
                // The filter is created on first use and reused afterwards, so its ListaOriginal
                // field carries over between searches.
                if (modelFilter == null)
                {
                    modelFilter = new ProductoAdapterListFilter(this);
                }

                return modelFilter;
            }
        }

        public override int Count
        {
            get { return this.listaProductos.Count; }
        }

        /// <summary>
        /// Does not notify the view itself; the caller's next filter or notify call refreshes the
        /// list.
        /// </summary>
        public void resetData()
        {
            this.listaProductos = this.listaOriginal;
        }

        /// <summary>
        /// Returns null when the list is empty or the position is -1; any other out-of-range
        /// position throws from ElementAt.
        /// </summary>
        public Producto getProducto(int posicion)
        {
            if (this.listaProductos.Count > 0 && posicion != -1)
            {
                return this.listaProductos.ElementAt(posicion);
            }

            return null;
        }

        /// <summary>
        /// Searches the currently shown listaProductos with a case-sensitive Contains on the code;
        /// the _list argument is not used.
        /// </summary>
        public List<Producto> getFilter(string query, List<Producto> _list)
        {
            return this.listaProductos.Where(q => q.Codproducto.ToString().Contains(query)).ToList();
        }
    }
}
