/*
 * Turns a list of Trabajos items into checkbox rows for an Android list. GetView inflates each
 * row, fills the code, text and check state from the item, and attaches a click handler that
 * copies the box's state back into the item; later redraws read that state again. Group-header
 * items get an empty row. Items whose third title is "T" become styled section rows with the code
 * blanked and the checkbox hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;

using Android.Widget;


using BusinessEntities;
using Android.Content.Res;

namespace ObvaRia
{
    public class TrabajosListView : BaseAdapter<Trabajos>
    {
        /// <summary>
        /// Public list read by every member. resetData restores the list passed to the constructor
        /// if a caller has replaced this one.
        /// </summary>
        public List<Trabajos> modelsArrayList;
        Context context;
        public  List<Trabajos> origModelsArrayList;
        TextView Codigo,txtTrabajos;
        LinearLayout LyTipo;
        ModelHolder holder;
        int pos;
        CheckBox ChkTrabajos;

        public TrabajosListView(Context context, List<Trabajos> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;;
            // Both fields start out referring to one list object, so resetData has an effect only
            // after modelsArrayList has been reassigned.
            this.origModelsArrayList = this.modelsArrayList;
        }
       public override long GetItemId(int position)
       {
           // The id comes from the item's hash code, not its index, so items with equal hash codes
           // share an id.
           return modelsArrayList[position].GetHashCode();
       }
       public override View GetView(int position, View convertView, ViewGroup parent)
       {
           View view = convertView;

           holder = new ModelHolder();

           // A fresh row is inflated on every call in place of convertView, which gives each row
           // its own holder and handler.
           view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.list_checkbox_trabajos, parent, false);
           this.Codigo = view.FindViewById<TextView>(Resource.Id.txtCodigo);
           this.txtTrabajos = view.FindViewById<TextView>(Resource.Id.txtTrabajos);           
           this.LyTipo = view.FindViewById<LinearLayout>(Resource.Id.LyTipo);
           this.ChkTrabajos = view.FindViewById<CheckBox>(Resource.Id.chkTrabajos);

           holder.cod = this.Codigo;
           holder.preg = this.txtTrabajos;
           holder.tipo = this.LyTipo;
           holder.chk = this.ChkTrabajos;

           this.pos = position;
           // The holder is stored under the layout id and fetched back at once, so it is the same
           // object afterwards.
           view.SetTag(Resource.Layout.list_checkbox_trabajos,holder);
           holder = (ModelHolder)view.GetTag(Resource.Layout.list_checkbox_trabajos);
       
           Trabajos item = modelsArrayList[position];
           // Header items leave this block out and show the layout's defaults.
           if (modelsArrayList[position].getIsGroupHeader() == false) 
           {
               holder.cod.Text = item.getTitle(1);
               holder.preg.Text = item.getTitle(2);
               holder.chk.Checked = item.getCheck();
               // The checkbox's Tag points to its holder so that the handler can read the row
               // position.
               holder.chk.Tag = holder;
               // A third title of "T" turns the row into a section line: the code is emptied, the
               // checkbox is Invisible but still takes space, and the row gets a coloured
               // background with white text.
               if (item.getTitle(3) == "T")
               {
                   this.Codigo.Text="";
                   ChkTrabajos.Visibility=ViewStates.Invisible;

                   Color fColor = Color.ParseColor("#ff546e7a");
                   Color tColor = Color.ParseColor("#FFFFFF");
                   
                   LyTipo.SetBackgroundColor(fColor);
                   txtTrabajos.SetTextColor(tColor);
               }
               // Runs when the box is clicked, after Position has been assigned below, and writes
               // the checkbox state into the matching item so that the next redraw keeps it.
               holder.chk.Click += (sender,e)=>
               {
                   ModelHolder h;
                   h = (ModelHolder)((CheckBox)sender).Tag;
                   Trabajos o;
                   o = modelsArrayList[h.Position];               
                   Trabajos data = modelsArrayList[h.Position];
                   if (h.chk.Checked)
                       o.setCheck(true);
                   else
                       o.setCheck(false);
               };
           }
           holder.Position = position;
           return view;    
       }
       public void resetData()
       {
           modelsArrayList = origModelsArrayList;
       }
       public override int Count
       {
           get { return modelsArrayList.Count(); }
       }
       public Trabajos getObject(int posicion)
       {
           // On a List, ElementAt goes through the indexer, so this matches this[index]; an
           // invalid position throws.
           return modelsArrayList.ElementAt(posicion);
       }
       public override Trabajos this[int index]
       {
           get { return modelsArrayList[index]; }
       }
       /// <summary>
       /// The Java.Lang.Object base is what lets the holder be passed to SetTag and stored as a
       /// view Tag.
       /// </summary>
       class ModelHolder : Java.Lang.Object
       {
           public TextView cod {get;set;}
           public TextView preg {get;set;}
           public LinearLayout tipo {get;set;}
           public CheckBox chk {get;set;}
           public int Position {get;set;}
       }
    }
}
