/*
 * Shows a list of Lugar records as rows of an Android list view and filters them by guide number.
 * GetView fills each row from listaLugares, and Count, the indexer and getLugar read that same
 * list, so whatever list it points to is what the view shows. The constructor points listaLugares
 * and listaOriginal at one list, and resetData points listaLugares back at listaOriginal. The
 * Filter property hands out one cached AdapterListFilter built around this adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using BusinessLayer;
using BusinessEntities;
using Android.Util;
using Android.Content;
using Java.Lang;
using Android.Locations;
using Java.Util;

namespace ObvaRia
{
    public class AdapterList : BaseAdapter<Lugar>, IFilterable
    {
        Activity actividad;
        public List<Lugar> listaLugares;
        public List<Lugar> listaOriginal;
        private Filter modelFilter;
        /// <summary>
        /// Both fields get the same list reference, so changes to that list show through either
        /// field until listaLugares is reassigned.
        /// </summary>
        public AdapterList(Activity actividad, List<Lugar> listaLugares)
            : base()
        {
            this.actividad = actividad;
            this.listaLugares = listaLugares;
            this.listaOriginal = listaLugares;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the Lugar's string form as a Java object, not the record itself; use the
            // indexer or getLugar for the record.
            return this.listaLugares.ElementAt(position).ToString();

        }
        public override long GetItemId(int position)
        {
            // The position is used as the id, so ids follow the current order of listaLugares
            // rather than a fixed record.
            return position;
        }
        /// <summary>
        /// Metodo que recibe una lista de tipo Lugar y la recibe en el listView
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Rows are reused, and a new layout is inflated only when Android passes no recycled
            // view.
            View view = convertView;
            if (view == null)
            {
                view = actividad.LayoutInflater.Inflate(Resource.Layout.lippcurvas, null);
            }
            // The shown sequence starts at one, so position 0 displays "1".
            view.FindViewById<TextView>(Resource.Id.tvwSecuenciaCurvas).Text = Convert.ToString(position + 1);
            view.FindViewById<TextView>(Resource.Id.tvwNroGuiaCurva).Text = (listaLugares[position].NumeroGuia).ToString();
            view.FindViewById<TextView>(Resource.Id.tvwCnuCurva).Text = listaLugares[position].Direccion;
            view.FindViewById<TextView>(Resource.Id.tvwReferenciaCurva).Text = listaLugares[position].Secuencia.ToString();
            view.FindViewById<TextView>(Resource.Id.tvwCantidadCurva).Text = (listaLugares[position].Cliente).ToString();
            view.FindViewById<TextView>(Resource.Id.tvwFechaCurva).Text = (listaLugares[position].Fecha_emi).ToString();
       // Rows whose Distancia is exactly 2000000 turn red. The else branch clears the color,
       // because a recycled row may still be red from an earlier item.
       if(listaLugares[position].Distancia == 2000000)
                    {
                        view.SetBackgroundColor(Color.Red);
                    }
				else{
						view.SetBackgroundColor(Color.Transparent);
				}
            return view;
        }
        public override Lugar this[int index]
        {
            get { return listaLugares[index]; }
        }

        /// <summary>
        /// Metodo que devuelve el filtro de la lista
        /// </summary>
        public Filter Filter
        {
            get
            {
                // The filter is built on first access and then cached, so every caller shares one
                // instance.
                if (modelFilter == null)
                    modelFilter = new AdapterListFilter(this);
                return modelFilter;
            }
        }
        public override int Count
        {
            get
            {
                return listaLugares.Count;
            }
        }
        /// <summary>
        /// Metodo que restablece la lista original de lugares
        /// </summary>
        public void resetData()
        {
            listaLugares = listaOriginal;
        }
        /// <summary>
        /// Metodo que devuelve el lugar de la posicion indicada
        /// </summary>
        public Lugar getLugar(int posicion)
        {
            // An empty list or position -1 gives null, and any other position outside the list
            // makes ElementAt throw.
            if (listaLugares.Count > 0)
            {
                if (posicion != -1)
                return listaLugares.ElementAt(posicion);
                else
                  return null;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Metodo que busca los numeros de guia que coincidan con el parametro que se envia
        /// </summary>
        public List<Lugar> getFilter(string query, List<Lugar> _list)
        {
            // Keeps items from the current listaLugares whose guide number, as text, contains the
            // query, so "12" matches 3120. An empty query matches every item, and a null query
            // throws.
            return listaLugares.Where(q => (q.NumeroGuia).ToString().Contains(query)).ToList();
        }
    }
}
