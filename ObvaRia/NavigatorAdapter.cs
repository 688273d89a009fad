/*
 * Builds the rows of a navigation drawer list from NavigatorDrawerList entries, choosing one of
 * two layouts for each entry. Entries flagged as group headers show only their title 0 in the
 * header layout. All other entries show an icon, title 1 and a counter text. The list passed to
 * the constructor is kept by reference and is not copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using BusinessEntities;

namespace ObvaRia
{
	class NavigatorAdapter : BaseAdapter<NavigatorDrawerList>
	{
		Context context;
		public List<NavigatorDrawerList>modelsArrayList;
		
		ImageView imgView;
		TextView titleView;
		TextView counterView;
		
		public NavigatorAdapter(Context context, List<NavigatorDrawerList> modelsArrayList)
		{
			this.context = context;
			this.modelsArrayList = modelsArrayList;
		}
		
		public override long GetItemId (int position)
		{
			// Ids are row positions, so an entry's id changes when its place in the list changes.
			return position;
		}
		
		public override int Count 
		{
			get { return modelsArrayList.Count(); }
		}
		
	    public override NavigatorDrawerList this[int position]
	    {
	      // indexer declaration
	      get { return modelsArrayList[position];}
	    }
	    
	    public override View GetView (int position, View convertView, ViewGroup parent)
		{
	    	// Each call inflates a fresh view, and convertView is never reused.
	    	LayoutInflater inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
			View view = null;
			
			// getIsGroupHeader picks the layout: false gives NavigatorItemView, and true gives
			// NavigatorHeaderView.
			if (!modelsArrayList[position].getIsGroupHeader()) {
			    view = inflater.Inflate(Resource.Layout.NavigatorItemView, parent, false);

				imgView = view.FindViewById<ImageView>(Resource.Id.iconimageview);
				titleView = view.FindViewById<TextView>(Resource.Id.lbl_title);
				counterView = view.FindViewById<TextView>(Resource.Id.lbl_counter);
				
				imgView.SetImageResource(modelsArrayList[position].getIcon());
				titleView.Text = modelsArrayList[position].getTitle(1);
				counterView.Text = modelsArrayList[position].getCounter();
			}
			else {
				view = inflater.Inflate(Resource.Layout.NavigatorHeaderView, parent, false);
				titleView = view.FindViewById<TextView>(Resource.Id.lbl_groupTitle);
				titleView.Text = modelsArrayList[position].getTitle(0);
			}
			
			return view;
		}
	}
}
