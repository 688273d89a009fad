/*
 * Supplies bill rows to an Android list and lets them be narrowed by a text filter. Two lists hold
 * the data. origModelsArrayList keeps the full set given to the constructor, while modelsArrayList
 * is what Count, the indexer, getObject and GetView read. The filter returned by the Filter
 * property replaces modelsArrayList with its match list, and resetData points it back at the full
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using Newtonsoft.Json;
using Android.Graphics;
using System.Net.Mail;
using AndroidApp;
using BusinessLayer;

namespace ObvaRia
{
	public class BillsListViewAdapter : BaseAdapter<BillModel>, IFilterable {
				
		private Context context;
		public List<BillModel> modelsArrayList;
		public List<BillModel> origModelsArrayList;
		
		private ImageView imgView;
		private TextView titleGuia;
		private TextView lblOT;
		private TextView lblTrabajo;
		private TextView lblCliente; 
		private TextView lblPatente;
		
		private Filter modelFilter = null;
			
		private ModelHolder holder;
			
		public BillsListViewAdapter(Context context, List<BillModel> modelsArrayListparam)
		{
			this.context = context;
			modelsArrayList = modelsArrayListparam;
			// Both fields start as the same list reference; filtering assigns a new list instead
			// of changing this one.
			origModelsArrayList = modelsArrayList;
		}
		
		public override long GetItemId(int position)
		{
			// The id is the bill's hash code, not its position in the list.
			return modelsArrayList[position].GetHashCode();
		}
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			holder = new ModelHolder();
			
			// A new row is inflated on every call, and convertView is not reused.
			view = ((LayoutInflater) context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.BillItemView, parent, false);
				
			imgView = view.FindViewById<ImageView>(Resource.Id.iconimageview);
			lblOT = view.FindViewById<TextView>(Resource.Id.lbl_item_ot);
			lblTrabajo = view.FindViewById<TextView>(Resource.Id.lbl_item_trabajo);
			lblCliente = view.FindViewById<TextView>(Resource.Id.lbl_item_cliente);
			lblPatente = view.FindViewById<TextView>(Resource.Id.lbl_item_patente);
			
			holder.iv = imgView;
			// tg and maintitle are both the OT label, so a header's title 0 is written into the
			// same view that a normal row uses for title 1.
			holder.tg =  lblOT ;
			holder.afi = lblCliente;
			holder.fecEn = lblPatente;
			holder.cli = lblTrabajo;
			holder.maintitle = lblOT;
				
			// The holder is stored with the layout id as the tag key and is read straight back on
			// the next line.
			view.SetTag(Resource.Layout.BillItemView, holder);	
			
			holder = (ModelHolder) view.GetTag(Resource.Layout.BillItemView);
				
			BillModel model = modelsArrayList[position];
				
			// Normal rows fill the icon and titles 1 to 4, while group headers fill only the icon
			// and title 0.
			if (!modelsArrayList[position].getIsGroupHeader()) {
				holder.iv.SetImageResource(model.getIcon ());
				holder.tg.Text = model.getTitle (1);
				holder.afi.Text = model.getTitle(2);
				holder.fecEn.Text = model.getTitle (3);
				holder.cli.Text = model.getTitle (4);				
			}
			else {
				holder.iv.SetImageResource(model.getIcon ());
				holder.maintitle.Text = model.getTitle (0);
			}
				
			return view;
		}
		
		class ModelHolder : Java.Lang.Object {
			public ImageView iv {get; set; }
			public TextView tg {get;set;}
			public TextView afi {get; set; }
			public TextView fecEn  {get;set;}
			public TextView cli {get; set;}
			public TextView maintitle {get; set; }					
		} 
		
		public void resetData()
		{
			modelsArrayList = origModelsArrayList;
		}
		
		public override int Count
		{
			get {return modelsArrayList.Count(); }
		}
		
		public BillModel getObject(int posicion) {
			return modelsArrayList.ElementAt(posicion);
		}
		
		public override BillModel this[int index]
		{
			get {return modelsArrayList[index]; }
		}
		
		public List<BillModel> getFilter(String query, List<BillModel> _list)
		{
			// Matches title 1 case-sensitively within the currently shown list; the _list argument
			// is not read.
			return modelsArrayList.Where(q => (q.getTitle(1).Contains(query))).ToList();
		}
		
		public Filter Filter
		{
			get {
				// The filter is created once on first access and then reused, so every call
				// returns the same filter bound to this adapter.
				if (modelFilter == null)
				{
					modelFilter = new BillListViewFilter(this);				 
				}
				return modelFilter;
			}
		}
	}
}
