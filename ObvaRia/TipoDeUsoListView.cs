/*
 * Shows TipoDeUso entries as rows with a checkbox and keeps each entry's checked state on the
 * entry itself through setCheck and getCheck. GetView inflates a new TipoDeUsoItems row on every
 * call and fills its code and description from the first two titles. It then restores the checkbox
 * from the entry and attaches a click handler that writes the new state back. Entries whose third
 * title is "T" are drawn as headers with no checkbox and a coloured background.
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
    public class TipoDeUsoListView : BaseAdapter<TipoDeUso>
    {
        private Context context;
        public List<TipoDeUso> modelsArrayList;
        public List<TipoDeUso> origModelsArrayList;
        private TextView Codigo;
        private TextView txtTipoDeUso;
        private LinearLayout LyTipo;
        private ModelHolder holder;
        private int pos;

        private CheckBox ChkTipoDeUso;

        public TipoDeUsoListView(Context context, List<TipoDeUso> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;
            this.origModelsArrayList = modelsArrayList;
        }

        public override long GetItemId(int position)
        {
            // Hash-code ids depend on how TipoDeUso defines GetHashCode and are not guaranteed to
            // be unique.
            return this.modelsArrayList[position].GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            holder = new ModelHolder();
            // A new row is inflated every time, so the click handler below is attached once per
            // row object.
            v = ((LayoutInflater)context
                        .GetSystemService(Context.LayoutInflaterService))   //Creamos el INFLADOR que convierte TipoDeUsoItems
                        .Inflate(Resource.Layout.TipoDeUsoItems, parent, false);  //en un View

            Codigo = v.FindViewById<TextView>(Resource.Id.Codigo);
            txtTipoDeUso = v.FindViewById<TextView>(Resource.Id.txtTipoDeUso);
            LyTipo = v.FindViewById<LinearLayout>(Resource.Id.LagridvieDetalleABMencuesta);
            ChkTipoDeUso = v.FindViewById<CheckBox>(Resource.Id.CheckBoxEncuestaCustom);

            holder.cod = Codigo;
            holder.preg = txtTipoDeUso;
            holder.tipo = LyTipo;
            holder.chk = ChkTipoDeUso;
            this.pos = position;

            v.SetTag(Resource.Layout.TipoDeUsoItems, holder);

            holder = (ModelHolder)v.GetTag(Resource.Layout.TipoDeUsoItems);

            //Obtenemos la tarjeta que se ha de mostrar
            TipoDeUso myPregunta = modelsArrayList[position];

            if (!modelsArrayList[position].getIsGroupHeader())
            {
                holder.cod.Text = myPregunta.getTitle(1);
                holder.preg.Text = myPregunta.getTitle(2);
                // The checked state comes from the entry, not from the view, so it stays correct
                // even though rows are rebuilt while scrolling.
                holder.chk.Checked = myPregunta.getCheck();
                // The holder in the Tag lets the click handler find the entry's position from the
                // sender.
                holder.chk.Tag = holder;
                // A third title of "T" marks a header: the code text is cleared and the checkbox
                // hidden. An invisible checkbox receives no taps, so the handler below cannot fire
                // for that row.
                if (myPregunta.getTitle(3) == "T")
                {
                    Codigo.Text = "";
                    this.ChkTipoDeUso.Visibility = Android.Views.ViewStates.Invisible;
                    Color Morado = Color.ParseColor("#ff546e7a");
                    Color Blanco = Color.ParseColor("#FFFFFF");
                    this.LyTipo.SetBackgroundColor(Morado);
                    this.txtTipoDeUso.SetTextColor(Blanco);
                }
                //Nuevo
                this.ChkTipoDeUso.Click += (sender, e) =>
                {
                    // Reads the position set on the holder at the end of GetView. For example,
                    // checking the box on row 2 calls setCheck(true) on modelsArrayList[2], and
                    // unchecking it calls setCheck(false).
                    ModelHolder sHolder = (ModelHolder)((CheckBox)sender).Tag;
                    TipoDeUso Preg = modelsArrayList[sHolder.Position];
                    TipoDeUso PregPosition = modelsArrayList[sHolder.Position];
                    if (sHolder.chk.Checked)
                    {
                        Preg.setCheck(true);
                    }
                    else
                    {
                        Preg.setCheck(false);
                    }
                };
            }
        


            holder.Position = position;
            return v;
        }

        public void resetData()
        {
            // Restores the constructor's list; the entries keep any check state that was set on
            // them.
            modelsArrayList = origModelsArrayList;
        }

        public override int Count
        {
            get
            {
                // Count, the indexer and getObject all read the current modelsArrayList.
                return this.modelsArrayList.Count();
            }
        }

        public TipoDeUso getObject(int posicion)
        {
            return modelsArrayList.ElementAt(posicion);
        }

        public override TipoDeUso this[int index]
        {
            get { return modelsArrayList[index]; }
        }
       
        private class ModelHolder : Java.Lang.Object
        {
            public TextView cod { get; set; }
            public TextView preg { get; set; }
            public LinearLayout tipo { get; set; }
            public CheckBox chk { get; set; }

            public int Position { get; set; }
        }
    }
}
