/*
 * Shows a safety questionnaire whose questions are read from table TBT_SEGURIDAD in GPS_MOBILE and
 * listed through SeguridadAdapter. Meanwhile a LocationClient keeps the latest latitude, longitude
 * and altitude as strings. On submit, the answers of all counted questions are joined with the AFI
 * and a timestamp into one string and written to TBT_OUT, followed by a check-in update and a
 * checkout record. The guide state is then updated before the next activity, chosen by the
 * "TipoTarea" extra, is opened. OnStart and OnStop pair the location client connection with the
 * BroadcastHablar receiver registration, and each database method opens and closes its own
 * connection.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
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
using Android.Locations;
using Android.Provider;
using Android.Support.V4.Widget;
using System.Text;
using Android.Views;
using Android.Views.InputMethods;
using BusinessEntities;
using LogLibreria;
using Android.Net;
using BusinessLayer;
using System.Linq;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;
using Android.Gms.Location;
using Android.Speech.Tts;

namespace ObvaRia
{
    [Activity(Theme = "@style/AppTheme2", Label = "Informe de Seguridad", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class Seguridad2 : Activity, GoogleMap.IInfoWindowAdapter, Android.Gms.Common.IGooglePlayServicesClientConnectionCallbacks, Android.Gms.Common.IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {

        LocationClient mLocationClient;
        /// <summary>
        /// Read in OnConnected; while it is true, connecting also starts periodic location updates.
        /// </summary>
        private bool mUpdatesRequested = true;
        private string mBillId = "0";
        LocationRequest mLocationRequest;
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;
        EditText txtAfi;
        TextView Codigo;
        TextView Pregunta;
        CheckBox ChkPregunta;
        LinearLayout LyTipo;
        Button btnIngresarGuia;
        ListView PreguntasListView;
        /// <summary>
        /// Holds one Encuesta per TBT_SEGURIDAD row in Orden order. The same list instance is given
        /// to SeguridadAdapter, and BtnIngresarGuia_Click reads the answers back from its items.
        /// </summary>
        List<Encuesta> adapter;
        EditText inputSearch;
        SeguridadAdapter seguridadAdapter;
        ActionBar bar;
        StatesSpinAdapter spinnerAdapter;
        /// <summary>
        /// Number of loaded rows whose tipo is "2"; a submit requires exactly this many appended
        /// answers.
        /// </summary>
        int contadorPreguntas;
        private static string dataBaseName = "GPS_MOBILE";

        bool mDualPane;
        int mCurCheckPosition = 0;
        LocationManager _locationManager;
        /// <summary>
        /// Null until OnConnected or the first location update; it is stored with '.' as the
        /// decimal separator.
        /// </summary>
        string latitud;
        string longitud;
        string Alt;
        string path = "";
        string paginaAnterior;
        ProgressDialog dialogo;
        bool iniciado;
        int posicionEstados;
        int posicionParentescos;
        string _filename;
        ISharedPreferences preferencias;
        string idMobile;
        AlertDialog _alertDialog;
        Android.App.AlertDialog.Builder builder;
        AlertDialog dialogoEditar;
        string CodCliente = string.Empty;
        string tipoflujo = string.Empty;

        Location _currentLocation;
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        public TextToSpeech SpeechText { get; set; }
        bool puedeHablar;
        BroadcastHablar hablar;

        /// <summary>
        /// Order matters: dataGenerator must load the question list before any submit, and
        /// InicializaGPS must create mLocationClient before OnStart calls Connect on it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Seguridad2);

            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            inicializaElementos();
            dataGenerator();
            InicializaGPS();

        }

        /// <summary>
        /// Only the AFI field and the submit button are bound here; the question list is bound
        /// later, by InicializaLista.
        /// </summary>
        private void inicializaElementos()
        {
            btnIngresarGuia = FindViewById<Button>(Resource.Id.btnIngresarGuia);
            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);
            btnIngresarGuia.Click += BtnIngresarGuia_Click;
            CargaDataIntent();

        }

        /// <summary>
        /// If the GPS provider is off, a dialog is shown and iniciado is set, but the client is
        /// created either way. The request asks for high accuracy with an interval of 5000 ms, and
        /// accepts updates as often as every 1000 ms.
        /// </summary>
        private void InicializaGPS()
        {
            //GPS INTERNO
            _locationManager = (LocationManager)GetSystemService(LocationService);

            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000); // 5 segundos
            mLocationRequest.SetFastestInterval(1000); // 1 segundo

        }

        /// <summary>
        /// Connects the location client and registers the receiver each time the activity starts;
        /// OnStop undoes both, so the two methods must stay paired.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();

            iniciarAnuncios();
        }

        /// <summary>
        /// UnregisterReceiver needs the receiver that was registered in the matching OnStart.
        /// </summary>
        protected override void OnStop()
        {
            mLocationClient.Disconnect();
            UnregisterReceiver(hablar);
            base.OnStop();
        }

        private void iniciarAnuncios()
        {
            IntentFilter updateFilter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            updateFilter.AddCategory(Android.Content.Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, updateFilter);
        }


        /// <summary>
        /// Each call builds a new dialog and replaces _alertDialog; the Aceptar button only
        /// dismisses it.
        /// </summary>
        void showDialogResponse(string message, string title = "")
        {
            builder = new Android.App.AlertDialog.Builder(this);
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
        /// Returning null from both adapter methods lets the map draw its default info window.
        /// </summary>
        public Android.Views.View GetInfoContents(Marker p0)
        {
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker p0)
        {
            return null;
        }

        /// <summary>
        /// Seeds the position from the last known location as soon as the client connects, then
        /// subscribes with mLocationRequest so that later fixes arrive in OnLocationChanged.
        /// </summary>
        public void OnConnected(Android.OS.Bundle p0)
        {
            Android.Locations.Location location = mLocationClient.LastLocation;

            if (location != null)
            {
                //Ubicación
                latitud = location.Latitude.ToString().Replace(',', '.');
                // Replacing ',' with '.' keeps the stored text the same under a locale that writes
                // decimals with a comma: -33,45 becomes -33.45.
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }
            else
            {
                // When no last location exists, latitude and longitude become empty strings and
                // Alt keeps its previous value.
                latitud = "";
                longitud = "";
            }

            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {

        }

        /// <summary>
        /// Only a short toast is shown; no retry is made here.
        /// </summary>
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Overwrites the three position strings on each update, so a submit uses the fix that
        /// arrived last.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }

        /// <summary>
        /// Inflates the shared menu; the compartir item is handled in OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_generico, menu);
            var share = menu.FindItem(Resource.Id.compartir).ActionProvider;
            var shareActionProvider = share.JavaCast<ShareActionProvider>();
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// compartir opens lista_Trabajos with "PantallaAnterior" set to "Seguridad2" and closes
        /// this screen. If starting it throws, a toast with ErorrFunction404 is shown and the
        /// screen stays open.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                case Resource.Id.compartir:
                    try
                    {
                        Intent intent = new Intent(this, typeof(lista_Trabajos));
                        intent.PutExtra("PantallaAnterior", "Seguridad2");
                        StartActivity(intent);
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, Resource.String.ErorrFunction404, ToastLength.Long).Show();
                    }

                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }


        /// <summary>
        /// Builds the answer string as AFI, "|", timestamp, "|", followed by the getRadiobutton
        /// value of each item that is not a group header, has a value above 0, and whose
        /// getTitle(3) is not "1". With AFI "123" and three such answers 1, 2 and 1, the result is
        /// "123|yyyyMMdd HH:mm|121". The values are appended with no separator between them.
        /// </summary>
        private void BtnIngresarGuia_Click(object sender, EventArgs e)
        {
            string respuestas = ((Android.Widget.TextView)txtAfi).Text.ToString() + "|" + DateTime.Now.ToString("yyyyMMdd HH:mm") + "|";
            int contador = 0;
            if (adapter != null)
            {
                for (int i = 0; i < adapter.Count(); i++)
                {

                    if (!adapter[i].getIsGroupHeader() && adapter[i].getRadiobutton() > 0 && adapter[i].getTitle(3) != "1")
                    {
                        respuestas = respuestas + adapter[i].getRadiobutton();
                        contador++;
                    }
                }
                // An unanswered counted question leaves contador below contadorPreguntas, which
                // blocks the submit and shows a dialog instead.
                if (contadorPreguntas == contador)
                {

                    // launchActivity runs only when the whole save chain in GuiasRecibidas
                    // returned true.
                    if (GuiasRecibidas(respuestas))
                    {
                        launchActivity();
                        Toast.MakeText(this, "Tarea Realizada", ToastLength.Long).Show();
                    }

                }
                else
                {
                    showDialogResponse("Debe responder todas las preguntas de la encuesta de Riesgos.", "Error");
                }
            }

        }

        /// <summary>
        /// Requires a non-empty AFI, then writes the answer string, device id and position to
        /// TBT_OUT with code "SE". Only if that succeeds, UpdateCheckin sets state "97" for the AFI
        /// together with a yyyy/MM/dd HH:mm:ss timestamp and the position. Only if that also
        /// succeeds, a checkout record with Activo "0" is written to TBT_OUT with code "CHK". A
        /// failed first insert returns false with no dialog; a failed check-in update shows an
        /// error and returns false. Exceptions show their text and are logged with
        /// COD_ERROR_SQLITE.
        /// </summary>
        protected bool GuiasRecibidas(string respuestas)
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

                    // Coordinates that are still null because no fix has arrived are stored as
                    // empty strings instead.
                    if (latitud == null)
                    {
                        latitud = "";
                    }
                    if (longitud == null)
                    {
                        longitud = "";
                    }
                    string[] valores = { respuestas, idMobile, latitud, longitud };
                    string[] parametros = { "@respuestas", "@idMobile", "@latitud", "@longitud" };

                    string mensaje = "";

                    res = retail.InsertaData(sqlConn, valores, parametros, "TBT_OUT", "SE");

                    if (res)
                    {
                        var _guia = ((Android.Widget.TextView)txtAfi).Text.ToString();
                        // This timestamp uses a different format from the one embedded in the
                        // answer string.
                        var _CheckFecha = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        var _CheckEstado = "97";
                        var _actividad = "0";
                        if (latitud == null)
                        {
                            latitud = "";
                        }
                        if (longitud == null)
                        {
                            longitud = "";
                        }

                        string[] valoresActualiza = { _guia, _CheckEstado, _CheckFecha, latitud, longitud };
                        string[] parametrosActualiza = { "@AFI", "@estado", "@FechaHora", "@latitud", "@longitud" };

                        bool resActualizaCheck = retail.UpdateCheckin(sqlConn, valoresActualiza, parametrosActualiza);

                        mensaje = "Datos Ingresados Correctamente.";

                        if (resActualizaCheck)
                        {
                            // ALMACENA EL CHECKOUT
                            string[] valoresChkOut = { _guia, _CheckEstado, _CheckFecha, _actividad, latitud, longitud };
                            string[] parametrosChkOut = { "@AFI", "@estado", "@FechaHora", "@Activo", "@latitud", "@longitud" };

                            retail.InsertaData(sqlConn, valoresChkOut, parametrosChkOut, "TBT_OUT", "CHK");

                            showDialogResponse(mensaje, "Tarea Realizada");
                        }
                        else
                        {
                            showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                            res = false;
                        }
                    }

                }
                catch (Exception ex)
                {
                    showDialogResponse(ex.ToString(), "Error");
                    new LogInterno().ingresarError(Errores.COD_ERROR_SQLITE);
                }
                finally
                {
                    // Runs on every path: the connection is closed and EnviarListaMensajes is
                    // called even when an insert failed or threw.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }

            }
            return res;
        }


        /// <summary>
        /// Opens its own connection, since GuiasRecibidas has already closed its one, and sets
        /// state "43" for the guide through UpdateIVTSeguridad. If the update fails, nothing is
        /// started and this screen stays open. EnviarListaMensajes is called again in the finally
        /// block.
        /// </summary>
        protected void launchActivity()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool validaConexion = fsqlite.ExistDataBase(dataBaseName);

            if (validaConexion)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
            }
            try
            {
                var _numGuia = ((Android.Widget.TextView)txtAfi).Text;
                var _estado = "43";

                string[] valores = { _numGuia, _estado };
                string[] parametros = { "@nro_guia", "@estado" };
                var resActWms = retail.UpdateIVTSeguridad(sqlConn, valores, parametros);
                // Equals is called on the literal, so a missing TipoTarea extra gives false
                // instead of throwing. That case falls through to the InformeVisitaTerreno branch.
                if (resActWms && "MP".Equals(this.Intent.GetStringExtra("TipoTarea")))
                {
                    Intent nextActivity = new Intent(this, typeof(MantencionPreventiva));
                    nextActivity.PutExtra("myAFI", _numGuia);
                    StartActivity(nextActivity);
                    Finish();
                }
                else if (resActWms)
                {
                    Intent nextActivity = new Intent(this, typeof(InformeVisitaTerreno));
                    SaveDataBill(nextActivity);
                    StartActivity(nextActivity);
                    Finish();
                }
                
            }
            catch (Exception ex)
            {
                showDialogResponse(ex.ToString(), "Error");
                new LogInterno().ingresarError(Errores.COD_ERROR_SQLITE);
            }
            finally
            {
                fsqlite.CloseConection(sqlConn);
                envioDatos.EnviarListaMensajes(idMobile, this);
            }
        }

        /// <summary>
        /// The next screen receives the AFI under "guia" and the string "false" under "fromSign".
        /// </summary>
        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("guia", ((Android.Widget.TextView)txtAfi).Text);
            intent.PutExtra("fromSign", "false");
        }

        private bool validaFormulario()
        {
            if (((Android.Widget.TextView)txtAfi).Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo AFI", "Error al ingreso de datos");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prefills AFI from the "ot" extra only when that extra is present.
        /// </summary>
        private void CargaDataIntent()
        {
            if (this.Intent.GetStringExtra("ot") != null)
            {
                ((Android.Widget.TextView)txtAfi).Text = this.Intent.GetStringExtra("ot");
            }
        }

        /// <summary>
        /// Loads codigo, pregunta and tipo from TBT_SEGURIDAD in Orden order and adds one Encuesta
        /// per row with an initial answer of 0. The list view is bound only when the query returns
        /// a table. If the database is missing or the query throws, the list stays empty and the
        /// error goes only to the Android log.
        /// </summary>
        private void dataGenerator()
        {
            adapter = new List<Encuesta>();
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool validaConexion = fsqlite.ExistDataBase(dataBaseName);
            if (validaConexion)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);

                try
                {
                    //Preguntas
                    string query = "SELECT codigo, pregunta, tipo FROM TBT_SEGURIDAD ORDER BY Orden ASC";
                    DataTable myPreguntas = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (myPreguntas != null)
                    {

                        for (int i = 0; i < myPreguntas.Rows.Count; i++)
                        {
                            string codigo = myPreguntas.Rows[i]["codigo"].ToString();
                            string pregunta = myPreguntas.Rows[i]["pregunta"].ToString();
                            string tipo = myPreguntas.Rows[i]["tipo"].ToString();

                            // Only rows with tipo "2" are counted as required; rows of other types
                            // are still added to the list.
                            if (tipo == "2")
                            {
                                contadorPreguntas++;
                            }
                            adapter.Add(new Encuesta(codigo, pregunta, tipo, 0));
                        }
                        InicializaLista();
                    }
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Error("SQLite", ex.Message);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Binds the list view to a SeguridadAdapter over the same adapter list, so both share the
        /// same Encuesta items.
        /// </summary>
        private void InicializaLista()
        {
            PreguntasListView = FindViewById<ListView>(Resource.Id.PreguntasListView);
            seguridadAdapter = new SeguridadAdapter(this, adapter);
            PreguntasListView.Adapter = seguridadAdapter;

        }
        
    }
}
