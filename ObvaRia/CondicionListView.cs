/*
 * Turns a list of Condicion items into checkbox rows for an Android list. GetView builds each row,
 * copies the item's code, text and check state into it, and hooks the checkbox so that a click
 * writes the new state back into that same item. Because every redraw reads the state from the
 * item again, a row's tick survives scrolling. Group-header items get an empty row, and items
 * whose third title is "T" are drawn as section rows with no code and no visible checkbox.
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
    public class CondicionListView : BaseAdapter<Condicion>
    {
        /// <summary>
        /// The list the adapter reads. It is public, so callers may swap it, and resetData later
        /// puts back the list given to the constructor.
        /// </summary>
        public List<Condicion> modelsArrayList;
        Context context;
        public  List<Condicion> origModelsArrayList;
        TextView Codigo,txtCondicion;
        LinearLayout LyTipo;
        ModelHolder holder;
        int pos;
        CheckBox ChkCondicion;

        public CondicionListView(Context context, List<Condicion> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;;
            // Both fields start as the same list object, so resetData only changes anything after
            // modelsArrayList has been replaced from outside.
            this.origModelsArrayList = this.modelsArrayList;
        }
       public override long GetItemId(int position)
       {
           // The id is the item's hash code rather than its position, so two items with the same
           // hash code get the same id.
           return modelsArrayList[position].GetHashCode();
       }
       public override View GetView(int position, View convertView, ViewGroup parent)
       {
           View view = convertView;

           holder = new ModelHolder();

           // The passed convertView is replaced by a freshly inflated row on each call, so every
           // row gets its own holder and its own click handler.
           view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.list_checkbox_condiciones, parent, false);
           this.Codigo = view.FindViewById<TextView>(Resource.Id.txtCodigo);
           this.txtCondicion = view.FindViewById<TextView>(Resource.Id.txtCondicion);
           this.LyTipo = view.FindViewById<LinearLayout>(Resource.Id.LyTipo);
           this.ChkCondicion = view.FindViewById<CheckBox>(Resource.Id.chkCondicion);

           holder.cod = this.Codigo;
           holder.preg = this.txtCondicion;
           holder.tipo = this.LyTipo;
           holder.chk = this.ChkCondicion;

           this.pos = position;
           // The holder is stored under the layout id as key and read straight back, so holder is
           // still the same object afterwards.
           view.SetTag(Resource.Layout.list_checkbox_condiciones, holder);
           holder = (ModelHolder)view.GetTag(Resource.Layout.list_checkbox_condiciones);
       
           Condicion item = modelsArrayList[position];
           // Group-header items skip this block and keep the layout's default text and checkbox
           // state.
           if (modelsArrayList[position].getIsGroupHeader() == false) 
           {
               holder.cod.Text = item.getTitle(1);
               holder.preg.Text = item.getTitle(2);
               holder.chk.Checked = item.getCheck();
               // The checkbox carries its holder so that the click handler can find the row
               // position.
               holder.chk.Tag = holder;
               // A third title of "T" marks a section row: the code is blanked, the checkbox is
               // made Invisible (it still takes space), and the row gets a coloured background
               // with white text.
               if (item.getTitle(3) == "T")
               {
                   this.Codigo.Text = "";
                   ChkCondicion.Visibility = ViewStates.Invisible;

                   Color fColor = Color.ParseColor("#ff546e7a");
                   Color tColor = Color.ParseColor("#FFFFFF");
                   
                   LyTipo.SetBackgroundColor(fColor);
                   txtCondicion.SetTextColor(tColor);
               }
               // Runs at click time, when holder.Position has already been set below. It copies
               // the box's new state into the item, and GetView shows that state again on the next
               // redraw.
               holder.chk.Click += (sender,e)=>
               {
                   ModelHolder h;
                   h = (ModelHolder)((CheckBox)sender).Tag;
                   Condicion o;
                   o = modelsArrayList[h.Position];               
                   Condicion data = modelsArrayList[h.Position];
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
       public Condicion getObject(int posicion)
       {
           // ElementAt on a List uses its indexer, so this returns the same item as this[index]; a
           // position out of range throws.
           return modelsArrayList.ElementAt(posicion);
       }
       public override Condicion this[int index]
       {
           get { return modelsArrayList[index]; }
       }
       /// <summary>
       /// Deriving from Java.Lang.Object lets the holder be stored with SetTag and as a view Tag,
       /// both of which take Java objects.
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
