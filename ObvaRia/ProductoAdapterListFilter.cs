/*
 * Filters a ProductosAdapterList by product code. PerformFiltering builds the matching list from
 * the adapter's listaOriginal and keeps it in the ListaOriginal field. PublishResults then makes
 * that list the adapter's listaProductos and notifies the view. The FilterResults values are
 * string copies; only their Count is read back.
 */
namespace ObvaRia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using BusinessEntities;
    using Java.Lang;

    public class ProductoAdapterListFilter : Filter
    {
        public ProductosAdapterList listaAdapter;
        public List<Producto> ListaOriginal;

        public ProductoAdapterListFilter(ProductosAdapterList listaAdapter)
        {
            this.listaAdapter = listaAdapter;
        }

        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            var results = new FilterResults();
            // An empty or null constraint selects every product, copied into a new list.
            if (constraint == null || constraint.Length() == 0)
            {
                var todosModelos = this.listaAdapter.listaOriginal.ToList();
                ListaOriginal = todosModelos.ToList();

                var intArray = new Java.Lang.Object[todosModelos.Count];
                for (int i = 0; i < todosModelos.Count; i++)
                {
                    intArray.SetValue(new Java.Lang.String(todosModelos[i].ToString()), i);
                }

                results.Count = todosModelos.Count;
                results.Values = intArray;
            }
            else
            {
                var auxLista = new List<Producto>();
                foreach (Producto mod in listaAdapter.listaOriginal)
                {
                    // Null codes count as empty strings. The constraint is uppercased but the code
                    // is not, so "ab" matches "AB12" but not "ab12" or "XAB".
                    string p = mod.Codproducto ?? "";
                    if (p.StartsWith(constraint.ToString().ToUpper()))
                    {
                        auxLista.Add(mod);
                    }
                }

                // This Contains check keeps the same items, since every code that starts with the
                // constraint also contains it.
                var results_Model = auxLista.Where(q => q.Codproducto.ToString().Contains(constraint.ToString().ToUpper())).ToList();
                ListaOriginal = results_Model.ToList();

                var intArray = new Java.Lang.Object[results_Model.Count];
                for (int i = 0; i < results_Model.Count; i++)
                {
                    intArray.SetValue(new Java.Lang.String(results_Model[i].ToString()), i);
                }

                results.Values = intArray;
                results.Count = results_Model.Count();
            }

            // At the end, we push objects into the Results, then return it.
            // It goes directly to PublishResults
            return results;
        }

        /// <summary>
        /// Both branches show the list built during filtering; zero matches invalidate the view,
        /// while any other result only signals a data change.
        /// </summary>
        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
            // In case there is no results found, inform the Activity.
            if (results.Count == 0)
            {
                listaAdapter.listaProductos = ListaOriginal;
                listaAdapter.NotifyDataSetInvalidated();
            }
            else
            {
                listaAdapter.listaProductos = ListaOriginal;

                // Else add them to the Adapter, refreshing it.
                listaAdapter.NotifyDataSetChanged();
            }
        }
    }
}
