/*
 * Shows a list of Encuesta questions, each with a two-button radio pair, and records the answer
 * both on the item through setRadiobutton and in the RadioChecked array indexed by position.
 * GetView inflates a new ItemSeguridad row on every call, attaches click handlers to both buttons,
 * then restores their checked state from RadioChecked. That restore keeps answers visible as rows
 * are rebuilt while scrolling. Rows whose third title is "1" are drawn as headers, with the radio
 * group hidden and a coloured background. Stored values are 0 for unanswered, 1 for rbSi and 2 for
 * rbNo.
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
using ObvaRia;

namespace ObvaRia
{
    public class SeguridadAdapter : BaseAdapter<Encuesta>
    {
        private Context context;
        public List<Encuesta> modelsArrayList;
        public List<Encuesta> origModelsArrayList;
        private TextView Codigo;
        private TextView Pregunta;
        private LinearLayout LyTipo;
        private ModelHolder holder;
        private int pos;

        private RadioGroup Rg1;
        private RadioButton rbSi;
        private RadioButton rbNo;
        /// <summary>
        /// Holds the answer for each position: 0 for none, 1 for rbSi, 2 for rbNo. It is sized from
        /// the list count in the constructor, so a position beyond that count has no slot.
        /// </summary>
        private int[] RadioChecked;
        /// <summary>
        /// A shared scratch value that every row's handlers write just before copying it to the
        /// item and to RadioChecked.
        /// </summary>
        private int RbValue;

        public SeguridadAdapter(Context context, List<Encuesta> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;
            this.origModelsArrayList = modelsArrayList;
            // Every question starts unanswered, with value 0.
            RadioChecked = new int[modelsArrayListparam.Count];
            for(int a=0; a < modelsArrayListparam.Count; a++)
            {
                RadioChecked[a] = 0;
            }
        }

        public override long GetItemId(int position)
        {
            return this.modelsArrayList[position].GetHashCode();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            holder = new ModelHolder();
            v = ((LayoutInflater)context
                        .GetSystemService(Context.LayoutInflaterService))   //Creamos el INFLADOR que convierte item.xml
                        .Inflate(Resource.Layout.ItemSeguridad, parent, false);  //en un View

            Codigo = v.FindViewById<TextView>(Resource.Id.Codigo);
            Pregunta = v.FindViewById<TextView>(Resource.Id.PreguntaIncidencias);
            LyTipo = v.FindViewById<LinearLayout>(Resource.Id.LagridvieDetalleABMencuesta);

            //nuevo
            Rg1 = v.FindViewById<RadioGroup>(Resource.Id.radioGroup11);
            rbSi = v.FindViewById<RadioButton>(Resource.Id.radioB31);
            rbNo = v.FindViewById<RadioButton>(Resource.Id.radioB32);

            holder.cod = Codigo;
            holder.preg = Pregunta;
            holder.tipo = LyTipo;

            //Nuevo
            holder.rb = Rg1;
            holder.rb1 = rbSi;
            holder.rb2 = rbNo;
            
            this.pos = position;
            v.SetTag(Resource.Layout.ItemSeguridad, holder);   //Se guarda el Holder que contiene las referencias
                                                                 //  a las Views del Layout
            holder = (ModelHolder)v.GetTag(Resource.Layout.ItemSeguridad);
            //Obtenemos la tarjeta que se ha de mostrar
            Encuesta myPregunta = modelsArrayList[position];

            if (!modelsArrayList[position].getIsGroupHeader())
            {
                holder.cod.Text = myPregunta.getTitle(1);
                holder.preg.Text = myPregunta.getTitle(2);
                //nuevo
                holder.rb1.Tag = holder;
                holder.rb2.Tag = holder;
                // A third title of "1" marks a header row. Its answer is forced to 0, the code
                // text is blanked and the radio group is hidden, leaving only the coloured
                // question text.
                if (myPregunta.getTitle(3) == "1")
                {
                    this.RbValue = 0;
                    myPregunta.setRadiobutton(this.RbValue);
                    Codigo.Text = "";
                    this.Rg1.Visibility = Android.Views.ViewStates.Invisible;
                    Color Morado = Color.ParseColor("#ff546e7a");
                    Color Blanco = Color.ParseColor("#FFFFFF");
                    this.LyTipo.SetBackgroundColor(Morado);
                    this.Pregunta.SetTextColor(Blanco);
                }
                //Nuevo
                this.rbSi.Click += (sender, e) =>
                {
                    ModelHolder sHolder = (ModelHolder)((RadioButton)sender).Tag;
                    Encuesta Preg = modelsArrayList[sHolder.Position];
                    Encuesta PregPosition = modelsArrayList[this.pos];
                    // Clicking rbSi stores 1 when the button ends up checked and 0 otherwise. For
                    // example, tapping it on row 4 sets RadioChecked[4] to 1 and calls
                    // setRadiobutton(1) on item 4.
                    if (sHolder.rb1.Checked)
                    {
                        this.RbValue = 1;
                        Preg.setRadiobutton(this.RbValue);
                    }
                    else
                    {
                        this.RbValue = 0;
                        Preg.setRadiobutton(this.RbValue);
                    }
                    RadioChecked[position] = this.RbValue;
                };

                this.rbNo.Click += (sender, e) =>
                {
                    ModelHolder sHolder = (ModelHolder)((RadioButton)sender).Tag;
                    Encuesta Preg = modelsArrayList[sHolder.Position];
                    Encuesta PregPosition = modelsArrayList[this.pos];
                    // Follows the same pattern for rbNo, using the value 2.
                    if (sHolder.rb2.Checked)
                    {
                        this.RbValue = 2;
                        Preg.setRadiobutton(this.RbValue);
                    }
                    else
                    {
                        this.RbValue = 0;
                        Preg.setRadiobutton(this.RbValue);
                    }
                    RadioChecked[position] = this.RbValue;
                };
            }
            holder.Position = position;
            // Restores the saved answer on the new row. Value 0 clears both buttons, while 1 or 2
            // sets only the matching button.
            switch (RadioChecked[position])
            {
                case 0:
                    this.rbSi.Checked = false;
                    this.rbNo.Checked = false;
                    break;

                case 1:
                    this.rbSi.Checked = true;
                    break;

                case 2:
                    this.rbNo.Checked = true;
                    break;
            }
            return v;
        }

        public void resetData()
        {
            // Points modelsArrayList back at the constructor's list. RadioChecked is neither
            // resized nor cleared, so answers stay tied to positions.
            modelsArrayList = origModelsArrayList;
        }

        public override int Count
        {
            get
            {
                return modelsArrayList.Count();
            }
        }

        public Encuesta getObject(int posicion)
        {
            return modelsArrayList.ElementAt(posicion);
        }

        public override Encuesta this[int index]
        {
            get { return modelsArrayList[index]; }
        }

        private class ModelHolder : Java.Lang.Object
        {
            public TextView cod { get; set; }
            public TextView preg { get; set; }
            public LinearLayout tipo { get; set; }

            public RadioGroup rb { get; set; }
            public RadioButton rb1 { get; set; }
            public RadioButton rb2 { get; set; }

            public int Position { get; set; }
        }
    }
}
