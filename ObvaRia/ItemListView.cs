/*
 * Adapts a list of ItemEstado entries to ItemListadoEstados rows, showing each entry's first title
 * as its code and its second title as its description. GetView inflates a new row on every call
 * and keeps the row's views in a ModelHolder tag. Count, the indexer and getObject all read the
 * current modelsArrayList, which resetData points back at the list given to the constructor.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Android.Support.V4.Print;
using Android.Preferences;
using Java.IO;
using Android.Text;
using BusinessLayer;

namespace ObvaRia
{
    public class ItemListView : BaseAdapter<ItemEstado>
    {
        private Context context;
        public List<ItemEstado> modelsArrayList;
        public List<ItemEstado> origModelsArrayList;
        private TextView Codigo;
        private TextView Pregunta;
        private LinearLayout LyTipo;
        private ModelHolder holder;
        private int pos;

        private CheckBox ChkPregunta;

        public ItemListView(Context context, List<ItemEstado> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;
            // Both list fields start as the same list object, so changes made through one show
            // through the other until modelsArrayList is reassigned.
            this.origModelsArrayList = modelsArrayList;
        }

        public override long GetItemId(int position)
        {
            // Ids are the item's hash code, not its position, so they depend on how ItemEstado
            // defines GetHashCode and are not guaranteed to be unique.
            return this.modelsArrayList[position].GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            holder = new ModelHolder();
            // convertView is replaced by a newly inflated row on every call, so recycled rows are
            // not reused and no stale text carries over.
            v = ((LayoutInflater)context
                        .GetSystemService(Context.LayoutInflaterService))   //Creamos el INFLADOR que convierte ItemListadoEstados
                        .Inflate(Resource.Layout.ItemListadoEstados, parent, false);  //en un View

            Codigo = v.FindViewById<TextView>(Resource.Id.Codigo);
            Pregunta = v.FindViewById<TextView>(Resource.Id.txtDescriptionItemEstado);
            LyTipo = v.FindViewById<LinearLayout>(Resource.Id.LagridvieDetalleABMencuesta);

            holder.cod = Codigo;
            holder.preg = Pregunta;
            holder.tipo = LyTipo;

            this.pos = position;

            // The holder is stored under the layout's resource id as key and read straight back,
            // so holder refers to the same object either way.
            v.SetTag(Resource.Layout.ItemListadoEstados, holder);

            holder = (ModelHolder)v.GetTag(Resource.Layout.ItemListadoEstados);

            //Obtenemos la tarjeta que se ha de mostrar
            ItemEstado myPregunta = modelsArrayList[position];

            // Group-header entries skip the text assignment and keep whatever text the layout
            // defines.
            if (!modelsArrayList[position].getIsGroupHeader())
            {
                holder.cod.Text = myPregunta.getTitle(1);
                holder.preg.Text = myPregunta.getTitle(2);
            }
        


            holder.Position = position;
            return v;
        }

        public void resetData()
        {
            // Restores the list given to the constructor, undoing any replacement of the public
            // modelsArrayList.
            modelsArrayList = origModelsArrayList;
        }

        public override int Count
        {
            get
            {
                return this.modelsArrayList.Count();
            }
        }

        public ItemEstado getObject(int posicion)
        {
            return modelsArrayList.ElementAt(posicion);
        }

        public override ItemEstado this[int index]
        {
            get { return modelsArrayList[index]; }
        }
       
        private class ModelHolder : Java.Lang.Object
        {
            public TextView cod { get; set; }
            public TextView preg { get; set; }
            public LinearLayout tipo { get; set; }

            public int Position { get; set; }
        }
    }
}
