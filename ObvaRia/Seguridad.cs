/*
 * Collects a safety checklist for one AFI value: 6 first-group and 20 second-group checkboxes plus
 * risk and measure text, stored in the local SQLite database GPS_MOBILE. On creation the AFI field
 * is filled first from the "myAFI" intent extra and then, if a value is found, from table
 * WTC_SEGURIDAD. The submit button checks that AFI is not empty and writes the answers through
 * Retail as two strings of 0/1 characters. On success it also writes them to TBT_OUT, calls
 * EnviarListaMensajes with the device id, and opens a follow-up activity chosen by the "TipoTarea"
 * extra. Each database method opens its own connection and closes it in a finally block.
 */
using System;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using System.IO;
using System.Data;
using Mono.Data.Sqlite;
using Android.App;
using Android.Content;
using Android.Content.PM;
using ParserSQL.V2;
using ParserSQL;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using SearchableSpinner.SpinnerLib;
using Android.Locations;
using Android.Provider;
using Android.Graphics;
using Java.Util;
using Java.Text;
using Android.Graphics.Drawables;
using Android.Views;
using Java.IO;
using BusinessLayer;
using BusinessEntities;
using Android;
using Android.Net;
using Android.Net.Wifi;
using Android.Gms.Location;
using Android.Speech.Tts;
using CrossCutting;
using LogLibreria;

namespace ObvaRia
{
    [Activity(Label = "Seguridad", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class Seguridad : Activity
    {

        Android.Gms.Location.LocationClient mLocationClient;
        private bool mUpdatesRequested = true;
        LocationRequest mLocationRequest;
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;
        EditText txtAfi;

        CheckBox chkG1Q1;
        CheckBox chkG1Q2;
        CheckBox chkG1Q3;
        CheckBox chkG1Q4;
        CheckBox chkG1Q5;
        CheckBox chkG1Q6;

        CheckBox chG2Q1;
        CheckBox chG2Q2;
        CheckBox chG2Q3;
        CheckBox chG2Q4;
        CheckBox chG2Q5;
        CheckBox chG2Q6;
        CheckBox chG2Q7;
        CheckBox chG2Q8;
        CheckBox chG2Q9;
        CheckBox chG2Q10;
        CheckBox chG2Q11;
        CheckBox chG2Q12;
        CheckBox chG2Q13;
        CheckBox chG2Q14;
        CheckBox chG2Q15;
        CheckBox chG2Q16;
        CheckBox chG2Q17;
        CheckBox chG2Q18;
        CheckBox chG2Q19;
        CheckBox chG2Q20;

        EditText txtRiesgo;
        EditText txtMedida;
        Button btnIngresarGuia;
        LocationManager _locationManager;
        String Lat,Lon,Alt;
        string paginaAnterior;
        ActionBar bar;
        ProgressDialog dialogo;
        bool iniciado;
        int posicionEstados;
        int posicionParentescos;
        string _filename;

        /// <summary>
        /// Default shared preferences; only the "idMobile" key is read, once in OnCreate.
        /// </summary>
        ISharedPreferences preferencias;
        string idMobile;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;

        Location _currentLocation;

        bool seActualiza;
        Java.IO.File archivo;
        Java.IO.File carpeta;
        /// <summary>
        /// Name of the SQLite database checked with ExistDataBase and opened by every database
        /// method in this activity.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        String path = "";
        string CodCliente = string.Empty;
        string tipoflujo = string.Empty;
        /// <summary>
        /// Used in the finally block of ingresarFormulario with idMobile, so it is called whether
        /// the insert succeeded, failed or threw.
        /// </summary>
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        private static readonly int CODIGO_FOTO = 10;
        public TextToSpeech SpeechText { get; set; }
        bool puedeHablar;
        BroadcastHablar hablar;

        /// <summary>
        /// Order matters: the layout must be set before inicializaElementos looks up views, and
        /// idMobile must be read before any submit reaches ingresarFormulario.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Seguridad);

            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            inicializaElementos();
        }

        /// <summary>
        /// Binds the text fields and the 26 checkboxes, hooks the submit button, then prefills AFI.
        /// CargaDataIntent runs before verTabla, so a non-empty AFI found in WTC_SEGURIDAD
        /// overwrites the value passed in the intent.
        /// </summary>
        private void inicializaElementos()
        {
            btnIngresarGuia = FindViewById<Button>(Resource.Id.btnIngresarGuia);
            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);

            chkG1Q1 = FindViewById<CheckBox>(Resource.Id.chkG1Q1);
            chkG1Q2 = FindViewById<CheckBox>(Resource.Id.chkG1Q2);
            chkG1Q3 = FindViewById<CheckBox>(Resource.Id.chkG1Q3);
            chkG1Q4 = FindViewById<CheckBox>(Resource.Id.chkG1Q4);
            chkG1Q5 = FindViewById<CheckBox>(Resource.Id.chkG1Q5);
            chkG1Q6 = FindViewById<CheckBox>(Resource.Id.chkG1Q6);

            chG2Q1 = FindViewById<CheckBox>(Resource.Id.chG2Q1);
            chG2Q2 = FindViewById<CheckBox>(Resource.Id.chG2Q2);
            chG2Q3 = FindViewById<CheckBox>(Resource.Id.chG2Q3);
            chG2Q4 = FindViewById<CheckBox>(Resource.Id.chG2Q4);
            chG2Q5 = FindViewById<CheckBox>(Resource.Id.chG2Q5);
            chG2Q6 = FindViewById<CheckBox>(Resource.Id.chG2Q6);
            chG2Q7 = FindViewById<CheckBox>(Resource.Id.chG2Q7);
            chG2Q8 = FindViewById<CheckBox>(Resource.Id.chG2Q8);
            chG2Q9 = FindViewById<CheckBox>(Resource.Id.chG2Q9);
            chG2Q10 = FindViewById<CheckBox>(Resource.Id.chG2Q10);
            chG2Q11 = FindViewById<CheckBox>(Resource.Id.chG2Q11);
            chG2Q12 = FindViewById<CheckBox>(Resource.Id.chG2Q12);
            chG2Q13 = FindViewById<CheckBox>(Resource.Id.chG2Q13);
            chG2Q14 = FindViewById<CheckBox>(Resource.Id.chG2Q14);
            chG2Q15 = FindViewById<CheckBox>(Resource.Id.chG2Q15);
            chG2Q16 = FindViewById<CheckBox>(Resource.Id.chG2Q16);
            chG2Q17 = FindViewById<CheckBox>(Resource.Id.chG2Q17);
            chG2Q18 = FindViewById<CheckBox>(Resource.Id.chG2Q18);
            chG2Q19 = FindViewById<CheckBox>(Resource.Id.chG2Q19);
            chG2Q20 = FindViewById<CheckBox>(Resource.Id.chG2Q20);

            txtRiesgo = FindViewById<EditText>(Resource.Id.txtRiesgo);
            txtMedida = FindViewById<EditText>(Resource.Id.txtMedida);
            
            btnIngresarGuia.Click += BtnIngresarGuia_Click;
            CargaDataIntent();
            verTabla();

        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_generico, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Only the action bar Home item is handled here, and it closes the activity; other items
        /// fall through to the base implementation.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }



        /// <summary>
        /// Validation runs here and again inside ingresarFormulario. Navigation happens only when
        /// the insert returned true; otherwise an error dialog is shown and the form stays filled.
        /// </summary>
        private void BtnIngresarGuia_Click(object sender, EventArgs e)
        {
            if (validaFormulario())
            {
                
                if (ingresarFormulario())
                {
                    launchActivity();
                }
                else
                {
                    showDialogResponse("Error al registrar formulario","Error");
                }
                
            }

        }


        /// <summary>
        /// Chooses the next screen from the "TipoTarea" extra. "IVT" opens InformeVisitaTerreno
        /// with the AFI under both "myAFI" and "guia", and "MP" opens MantencionPreventiva with
        /// "myAFI" only. For any other value no activity is started and this screen stays open.
        /// Both branches call Finish, so Back does not return to this form.
        /// </summary>
        protected void launchActivity()
        {
            string tipoTarea = this.Intent.GetStringExtra("TipoTarea");
            if (tipoTarea.Equals("IVT"))
            {
                Intent nextActivity = new Intent(this, typeof(InformeVisitaTerreno));
                SaveDataBill(nextActivity);
                nextActivity.PutExtra("guia", txtAfi.Text);
                StartActivity(nextActivity);
                Finish();

            }
            else if (tipoTarea.Equals("MP"))
            {
                Intent nextActivity = new Intent(this, typeof(MantencionPreventiva));
                SaveDataBill(nextActivity);
                StartActivity(nextActivity);
                Finish();
            }
        }

        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("myAFI", txtAfi.Text);
        }

        /// <summary>
        /// Builds a new single-button dialog on every call and stores it in _alertDialog, so the
        /// field always holds the latest one; the Aceptar button only dismisses it.
        /// </summary>
        void showDialogResponse(string message, string title = "")
        {
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) =>
            {
                _alertDialog.Dismiss();
            });
            _alertDialog.Show();
        }

        /// <summary>
        /// Maps the text of a bool to a digit. bool.ToString gives "True" or "False", so a checked
        /// box becomes "1" and anything else, including "False" or null, becomes "0".
        /// </summary>
        private string convertBit(string dato)
        {
            string retorno;
            if ((dato == "true") || (dato == "True"))
            {
                retorno = "1";
            }
            else
            {
                retorno = "0";
            }
            return retorno;
        }

        /// <summary>
        /// Only the AFI field is required; risk, measure and every checkbox may be left empty or
        /// unchecked.
        /// </summary>
        private bool validaFormulario()
        {
            if (txtAfi.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo AFI", "Error al ingreso de datos");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads every row of WTC_SEGURIDAD and copies the first column into AFI whenever it is
        /// non-empty, so the last non-empty row wins: rows "A1", "", "B2" leave AFI as "B2".
        /// Returns true whenever the query gives a table, even an empty one. Returns false when the
        /// database is missing or the query throws; in the second case an error dialog is also
        /// shown.
        /// </summary>
        protected bool verTabla()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool validaConexion = fsqlite.ExistDataBase(dataBaseName);
            bool res = false;

            if (validaConexion)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);

                try
                {
                    string query = "SELECT * FROM WTC_SEGURIDAD";
                    DataTable myOT = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (myOT != null)
                    {
                        res = true;
                        for (int i = 0; i < myOT.Rows.Count; i++)
                        {
                            if (myOT.Rows[i][0].ToString() != "")
                            {
                                txtAfi.Text = myOT.Rows[i][0].ToString();
                            }
                        }
                    }


                }
                catch
                {
                    res = false;
                    string message = "No fue posible validar orden";
                    string title = "Error al almacenar imagen";
                    showDialogResponse(message, title);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return res;
        }

        /// <summary>
        /// Gathers the form and inserts it through InsertaTBTSeguridad. Only if that returns true,
        /// the same six values are also written to TBT_OUT with the "SEG" code. The connection is
        /// opened only when the database exists. An exception is logged with COD_ERROR_SQLITE; if
        /// it happens before the first insert returns, the result stays false.
        /// </summary>
        protected bool ingresarFormulario()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool validaConexion = fsqlite.ExistDataBase(dataBaseName);
            bool res = false;

            if (validaFormulario())
            {
                if (validaConexion)
                {
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                }

                try
                {
                    string _txtAfi = txtAfi.Text.ToString();
                    string _txtRiesgo = txtRiesgo.Text.ToString();
                    string _txtMedida = txtMedida.Text.ToString();

                    string _chkG1Q1 = convertBit(chkG1Q1.Checked.ToString());
                    string _chkG1Q2 = convertBit(chkG1Q2.Checked.ToString());
                    string _chkG1Q3 = convertBit(chkG1Q3.Checked.ToString());
                    string _chkG1Q4 = convertBit(chkG1Q4.Checked.ToString());
                    string _chkG1Q5 = convertBit(chkG1Q5.Checked.ToString());
                    string _chkG1Q6 = convertBit(chkG1Q6.Checked.ToString());

                    string _chG2Q1 = convertBit(chG2Q1.Checked.ToString());
                    string _chG2Q2 = convertBit(chG2Q2.Checked.ToString());
                    string _chG2Q3 = convertBit(chG2Q3.Checked.ToString());
                    string _chG2Q4 = convertBit(chG2Q4.Checked.ToString());
                    string _chG2Q5 = convertBit(chG2Q5.Checked.ToString());
                    string _chG2Q6 = convertBit(chG2Q6.Checked.ToString());
                    string _chG2Q7 = convertBit(chG2Q7.Checked.ToString());
                    string _chG2Q8 = convertBit(chG2Q8.Checked.ToString());
                    string _chG2Q9 = convertBit(chG2Q9.Checked.ToString());
                    string _chG2Q10 = convertBit(chG2Q10.Checked.ToString());
                    string _chG2Q11 = convertBit(chG2Q11.Checked.ToString());
                    string _chG2Q12 = convertBit(chG2Q12.Checked.ToString());
                    string _chG2Q13 = convertBit(chG2Q13.Checked.ToString());
                    string _chG2Q14 = convertBit(chG2Q14.Checked.ToString());
                    string _chG2Q15 = convertBit(chG2Q15.Checked.ToString());
                    string _chG2Q16 = convertBit(chG2Q16.Checked.ToString());
                    string _chG2Q17 = convertBit(chG2Q17.Checked.ToString());
                    string _chG2Q18 = convertBit(chG2Q18.Checked.ToString());
                    string _chG2Q19 = convertBit(chG2Q19.Checked.ToString());
                    string _chG2Q20 = convertBit(chG2Q20.Checked.ToString());

                    // Timestamp in local time, formatted as yyyyMMdd HH:mm with no seconds.
                    string _Fecha = DateTime.Now.ToString("yyyyMMdd HH:mm");


                    // Concatenation follows the checkbox numbering, so each character's position
                    // is its question number: boxes 1 and 3 checked in the first group give
                    // "101000". The second group always yields exactly 20 characters.
                    string _respuestaG1 = _chkG1Q1 + _chkG1Q2 + _chkG1Q3 + _chkG1Q4 + _chkG1Q5 + _chkG1Q6;
                    string _respuestaG2 = _chG2Q1 + _chG2Q2 + _chG2Q3 + _chG2Q4 + _chG2Q5 + _chG2Q6 + _chG2Q7 + _chG2Q8 + _chG2Q9 + _chG2Q10 +
                        _chG2Q11 + _chG2Q12 + _chG2Q13 + _chG2Q14 + _chG2Q15 + _chG2Q16 + _chG2Q17 + _chG2Q18 + _chG2Q19 + _chG2Q20;


                    // valores and parametros are parallel arrays: each value binds to the
                    // parameter name at the same index, so reordering one without the other
                    // misassigns columns.
                    string[] valores = {_txtAfi, _txtRiesgo, _txtMedida, _respuestaG1, _respuestaG2,
                        _Fecha};
                    string[] parametros = { "@AFI", "@Riesgo", "@Medida", "@Grupo1", "@Grupo2", "@Fecha" };

                    string mensaje = "";
                    
                    res = retail.InsertaTBTSeguridad(sqlConn, valores, parametros);
                    // The success text is set before the result is known, but it is shown only
                    // when res is true.
                    mensaje = "Datos Ingresados Correctamente.";

                    if (res)
                    {
                        string[] valoresOut = { _txtAfi, _txtRiesgo, _txtMedida, _respuestaG1, _respuestaG2, _Fecha };
                        string[] parametrosOut = { "@AFI", "@Riesgo", "@Medida", "@Grupo1", "@Grupo2", "@Fecha" };
                        // The return value of this second insert is not read; the success dialog
                        // depends only on the first insert.
                        retail.InsertaData(sqlConn, valoresOut, parametrosOut, "TBT_OUT", "SEG");

                        showDialogResponse(mensaje, "Tarea Realizada");
                    }
                    else
                    {
                        showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                    }

                }
                catch
                {
                    new LogInterno().ingresarError(Errores.COD_ERROR_SQLITE);
                }
                finally
                {
                    // Runs on every path through the try, so the connection is closed and
                    // EnviarListaMensajes is called even after a failed or thrown insert.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }

            }
            return res;
        }

        /// <summary>
        /// Copies the "myAFI" extra into AFI only when it is present; the later verTabla call can
        /// still overwrite it.
        /// </summary>
        private void CargaDataIntent()
        {
            if (this.Intent.GetStringExtra("myAFI") != null)
            {
                txtAfi.Text = this.Intent.GetStringExtra("myAFI");
            }
        }
    }
}
