/*
 * Filters the bill list by the typed text against each bill's title 1 and gives the matches back
 * to the adapter that created it. PerformFiltering builds the match list and stores it in
 * origBillListModel. PublishResults then assigns that same list to the adapter's modelsArrayList,
 * so the two methods pass the bills through that field rather than through results.Values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using Java.Lang;
using BusinessEntities;

namespace ObvaRia
{
	class BillListViewFilter : Filter
	{
		public BillsListViewAdapter billsListViewAdapter;
		public List<BillModel> origBillListModel;
		public System.String estados;
	
		public BillListViewFilter(BillsListViewAdapter _billsListViewAdapter)
		{
			billsListViewAdapter = _billsListViewAdapter;
		}
		
	    protected override Filter.FilterResults PerformFiltering(ICharSequence constraint)
		{
			Filter.FilterResults results = new Filter.FilterResults();	
			// With null or empty text, Contains with an empty string is true for any title, so
			// every bill in origModelsArrayList is kept.
			if (constraint == null || constraint.Length() == 0) {
				List<BillModel> filteredItems = billsListViewAdapter.origModelsArrayList.Where(q =>(q.getTitle(1).Contains(constraint == null ? "" : constraint.ToString()))).ToList();
				origBillListModel = filteredItems.ToList();
				Java.Lang.Object[] filteredItemJava = new Java.Lang.Object[filteredItems.Count];
				for(int i=0;i<filteredItems.Count;i++) {
					// results.Values holds only each bill's ToString text; the BillModel objects
					// themselves travel through origBillListModel.
					filteredItemJava[i] = new Java.Lang.String (filteredItems[i].ToString ());
				}
				results.Count = filteredItems.Count;
				results.Values = filteredItemJava;
			} 
			else {
				List<BillModel> filteredItems = new List<BillModel>();
				foreach (BillModel value in billsListViewAdapter.origModelsArrayList) {
					// This is a case-insensitive prefix match made by upper-casing both sides:
					// text "ab" keeps a title "ABC-1" but not "XAB".
					if (value.getTitle(1).ToUpper().StartsWith(constraint.ToString().ToUpper())) {
						filteredItems.Add(value);
					}
				}
				// Any title that starts with the text also contains it, so this pass keeps the
				// same bills as the loop above.
				var filteredItems2 = filteredItems.Where(q =>(q.getTitle(1).ToUpper().Contains(constraint.ToString().ToUpper()))).ToList();	
				origBillListModel = filteredItems2.ToList();
				Java.Lang.Object[] filteredItemsJava = new Java.Lang.Object[filteredItems2.Count];
				for(int i=0;i<filteredItems2.Count;i++) {
					filteredItemsJava[i] = new Java.Lang.String (filteredItems2[i].ToString ());
				}
				results.Values = filteredItemsJava;
				results.Count = filteredItems2.Count();
			}
			return results;
		}
		
		protected override void PublishResults(ICharSequence constraint, Filter.FilterResults results)
		{	
			// With zero matches the list is invalidated and shows empty; otherwise the adapter
			// redraws with the new items.
			if (results.Count == 0) {
				billsListViewAdapter.modelsArrayList = origBillListModel;
				billsListViewAdapter.NotifyDataSetInvalidated();
			} else {
				billsListViewAdapter.modelsArrayList = origBillListModel;
				billsListViewAdapter.NotifyDataSetChanged();
			}
		}	
	}
}
