/*
 * Narrows an AdapterList's items by their NumeroGuia. PerformFiltering picks matching Lugar items
 * from listaAdapter.listaOriginal and keeps them in ListaOriginal. PublishResults then gives that
 * same list to listaAdapter.listaLugares. The FilterResults carry only ToString copies and a
 * count.
 */
using System;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using BusinessEntities;
using System.Linq;

namespace ObvaRia
{
	public class AdapterListFilter : Filter
	{
		public AdapterList listaAdapter;
		public List<BusinessEntities.Lugar> ListaOriginal;

		public AdapterListFilter(AdapterList listaAdapter)
		{
			this.listaAdapter = listaAdapter;
		}
		protected override FilterResults PerformFiltering(ICharSequence constraint)
		{			
			FilterResults returnObj = new FilterResults();

			// With no constraint every item is kept, because any string contains the empty string.
			if (constraint == null || constraint.Length() == 0)
			{
				var list = listaAdapter.listaOriginal.Where(q => (q.NumeroGuia ?? "").ToString().Contains(constraint?.ToString() ?? "")).ToList();
				ListaOriginal = list.ToList();
				var values = new Java.Lang.Object[list.Count];
				for (int i = 0; i < list.Count; i++)
					values[i] = new Java.Lang.String(list[i].ToString());

				returnObj.Count = list.Count;
				returnObj.Values = values;
			}
			else
			{
				List<BusinessEntities.Lugar> resultList = new List<BusinessEntities.Lugar>();
				foreach (var item in listaAdapter.listaOriginal)
				{
					// Matching is a prefix test against the upper-cased constraint: "ab" becomes
					// "AB", which keeps "AB12" but not "ab12" or "XAB".
					if ((item.NumeroGuia ?? "").StartsWith(constraint.ToString().ToUpper()))
					{
						resultList.Add(item);
					}
				}
				var list = resultList.Where(q => (q.NumeroGuia ?? "").ToString().Contains(constraint.ToString().ToUpper())).ToList();
				ListaOriginal=list.ToList();
				var values = new Java.Lang.Object[list.Count];
				for (int i = 0; i < list.Count; i++)
					values[i] = new Java.Lang.String(list[i].ToString());

				returnObj.Values = values;
				returnObj.Count = list.Count();
			}


			return returnObj;
		}
		protected override void PublishResults(ICharSequence constraint, FilterResults results)
		{
			// A zero count invalidates the adapter's views instead of refreshing them, but both
			// branches show the list built in PerformFiltering.
			if (results.Count == 0)
			{
				listaAdapter.listaLugares = ListaOriginal;
				listaAdapter.NotifyDataSetInvalidated();
			}
			else
			{
				listaAdapter.listaLugares = ListaOriginal;
				listaAdapter.NotifyDataSetChanged();
			}

		} 
	}
}
