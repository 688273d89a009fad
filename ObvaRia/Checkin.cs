/*
 * Records a check-in for an AFI code typed by the user and routes to the next screen according to
 * the check-ins already stored for today. OnCreate wires the views and builds the location client.
 * OnStart connects it, and OnConnected and OnLocationChanged then keep latitud, longitud and Alt
 * current as dot-decimal strings. On save, buscaAFI reads the open check-in state for the AFI from
 * the local SQLite database, and btnGuardar_Click picks a destination from it, inserting a new
 * check-in first when none exists. ingresaCheckin writes a row to the check-in table and to
 * TBT_OUT, then always closes the connection and calls envioDatos.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;
using System.Data;
using Android.Provider;
using System.IO;
using ParserSQL;
using Android.Locations;
using Android.Gms.Maps;
using Android.Graphics;
using Android.Locations;
using System.Text;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Java.Util;
using Java.Lang;
using Android.Preferences;
using System.Data;
using Android.Speech.Tts;
using Android.Runtime;
using Android.Net;
using BusinessLayer;

namespace ObvaRia
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity, so the
    /// location client, the captured coordinates and the typed AFI survive a rotation.
    /// </summary>
    [Activity(Label = "Check-in", Theme = "@style/AppTheme2", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Checkin : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {

        /// <summary>
        /// Name of the local SQLite database that both buscaAFI and ingresaCheckin open.
        /// </summary>
        static string dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// Checked in OnConnected: while true, periodic location updates are requested as soon as
        /// the client connects.
        /// </summary>
        bool mUpdatesRequested = true;
        string path = "";
        private ParserSQL.FunctionSqLite fsqlite;
        private ParserSQL.Retail retail;
        private SqliteConnection sqlConn;
        string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        private EditText txtAFI;
        private TextView lblFecha;
        private Button btnGuardar;
        private Button btnCerrarJornada;
        private LocationManager _locationManager;
        /// <summary>
        /// Latest latitude as text with '.' as the decimal separator. It is empty when no fix was
        /// cached at connect time and null before the first connection. OnConnected and
        /// OnLocationChanged write it, and ingresaCheckin reads it.
        /// </summary>
        private string latitud;
        private string longitud;
        private string Alt;
        private string paginaAnterior;

        private string myEstado;
        ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already warned that GPS is off, so the OnResume that follows
        /// creation does not show the same warning a second time. It is never cleared afterwards.
        /// </summary>
        bool iniciado = false;
        private int posicionEstados;
        private int posicionParentescos;


        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Checkin);
            //ActionBar
            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            InicializaElementos();
            InicializaGPS();
            // idMobile is stored in every check-in row and is passed to the message upload. It is
            // an empty string when the preference was never saved.
            preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            // Keeps the soft keyboard hidden when the screen opens, even though the AFI field can
            // take focus.
            Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysHidden);
        }

        private string _filename;
        private ISharedPreferences preferencias;
        private string idMobile;
        private AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;
        private Android.Locations.Location _currentLocation;

        private void InicializaElementos()
        {

            lblFecha = FindViewById<TextView>(Resource.Id.lblFecha);
            txtAFI = FindViewById<EditText>(Resource.Id.txtAfi);
            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
            btnCerrarJornada = FindViewById<Button>(Resource.Id.btnCerrarJornada);
            btnGuardar.Click += btnGuardar_Click;
            btnCerrarJornada.Click += btnCerrarJornada_Click;
            // The slashes are quoted so they print literally instead of being replaced by the
            // culture's date separator. The label shows the moment the screen was opened and is
            // not refreshed.
            lblFecha.Text = (DateTime.Now.ToString("dd'/'MM'/'yyyy HH:mm"));
        }



        public override bool OnCreateOptionsMenu(IMenu menu)
        {         
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConnectivityManager _conetividad = (ConnectivityManager)this.GetSystemService(Context.ConnectivityService);
            switch (item.ItemId)
            {
                // The action-bar Up arrow, enabled in OnCreate, simply closes this screen.
                case Android.Resource.Id.Home:
                    Finish();
                    return true;               
            }
            return base.OnOptionsItemSelected(item);
        }


        private void InicializaGPS()
        {


            _locationManager = (LocationManager)this.GetSystemService(Context.LocationService);
            // Only a warning dialog is shown here; its single Aceptar button just dismisses it.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            mLocationClient = new LocationClient(this, this, this);

            // The request is built here but only takes effect in OnConnected, after OnStart has
            // called Connect.
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Se establece el intervalo de actualización en 5 segundos
            mLocationRequest.SetInterval(5000);
            // Intervalo mínimo entre actualizaciones de 1 segundo
            mLocationRequest.SetFastestInterval(1000);

        }


        protected override void OnStart()
        {
            base.OnStart();
            // Connect is asynchronous, so the coordinates stay null until OnConnected runs. A save
            // before then stores empty latitud and longitud.
            mLocationClient.Connect();
            // Paired with the UnregisterReceiver call in OnPause.
            iniciarAnuncios();
        }

        private void iniciarAnuncios()
        {
            // Matches broadcasts with action BroadcastHablar.ACTION_RESP in the default category.
            // The receiver instance is kept in hablar so that OnPause unregisters the same object.
            IntentFilter counterActionFilter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            counterActionFilter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, counterActionFilter);
        }



        /// <summary>
        /// Builds a new AlertDialog on every call and stores it in _alertDialog. Show does not
        /// block, so callers continue, and may call Finish, right after it.
        /// </summary>
        private void showDialogResponse(string message, string title = "")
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
        /// Returning null from both adapter methods lets the map fall back to its default info
        /// window.
        /// </summary>
        public View GetInfoContents(Marker p0)
        {
            return null;
        }

        public View GetInfoWindow(Marker p0)
        {
            return null;
        }

        public void OnConnected(Bundle p0)
        {
            // Get the current location
            Android.Locations.Location currentLocation = mLocationClient.LastLocation;
            // LastLocation is null when no fix is cached. In that case the fields are cleared
            // rather than kept from an earlier connection.
            if (currentLocation == null)
            {
                latitud = "";
                longitud = "";

            }
            else
            {

                // The Replace forces a dot decimal separator in cultures that format doubles with
                // a comma; for example, -33,4489 becomes -33.4489.
                latitud = currentLocation.Latitude.ToString().Replace(',', '.');
                longitud = currentLocation.Longitude.ToString().Replace(',', '.');
                Alt = currentLocation.Altitude.ToString().Replace(',', '.');
            }
            //Si hay actualizaciones periódicas de localización las activamos para este componente
            if (mUpdatesRequested)
            {
                // Fixes from this request arrive in OnLocationChanged, which overwrites the same
                // three fields.
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }



        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionFailed(ConnectionResult p0)
        {
            // After a failure no updates are requested, so latitud and longitud keep whatever they
            // last held, possibly null.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        public void OnLocationChanged(Android.Locations.Location p0)
        {
            // Uses the same formatting as OnConnected, so every stored coordinate uses '.'
            // whatever the device culture.
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        private BroadcastHablar hablar;
        private bool puedeHablar = false;
        public TextToSpeech SpeechText { get; set; }

        // SpeechText on INIT

        public void OnInit([GeneratedEnum] OperationResult status)
        {
        }


        protected override void OnStop()
        {
            base.OnStop();
            // Disconnect ends the update stream, so the coordinates stop refreshing while the
            // screen is stopped.
            mLocationClient.Disconnect();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)this.GetSystemService(Context.LocationService);
            // Warns on each resume while GPS is off, unless InicializaGPS already warned during
            // this activity's creation.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !this.iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // UnregisterReceiver throws when the receiver is not currently registered. The
            // exception is caught and ignored so that pausing does not crash the activity.
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (System.Exception e)
            {
                var message = e.Message;
            }
        }

       

        void btnGuardar_Click(object sender, EventArgs e)
        {
            // An empty AFI only shows an error dialog; nothing is looked up or written.
            if (txtAFI.Text != "")
            {
                // buscaAFI returns "9" when the query result is null and the last matching row's
                // estado otherwise. It returns "" when the database is missing, the table is empty
                // or the query threw. For "" or any value other than "9", "0" and "1", the user
                // stays on this screen.
                string estado = buscaAFI();
                if (estado == "9")
                {
                    // The new check-in is stored with state "0", and the flow continues to
                    // TiempoViaje only when that insert succeeds. Finish removes this screen so
                    // that Back does not return to it.
                    if (ingresaCheckin("0"))
                    {
                        var intento1 = new Intent(this, typeof(TiempoViaje));
                        SaveDataBill(intento1);
                        StartActivity(intento1);
                        Finish();
                    }

                }
                else if (estado == "0")
                {
                    // For a stored state "0", no new row is written and the flow goes straight to
                    // InicioTrabajo.
                    var intento2 = new Intent(this, typeof(InicioTrabajo));
                    SaveDataBill(intento2);
                    StartActivity(intento2);
                    Finish();
                }else
                {
                    if (estado == "1")
                    {
                        // For a stored state "1", the flow goes to InformeVisitaTerreno, again
                        // without writing a check-in.
                        var intento3 = new Intent(this, typeof(InformeVisitaTerreno));
                        SaveDataBill(intento3);
                        StartActivity(intento3);
                        Finish();
                    }
                }
            }
            else
            {
                string message = "Se debe ingresar una AFI";
                string title = "Error";
                showDialogResponse(message, title);
            }
        }

        /// <summary>
        /// Every destination screen receives the same three extras: the AFI under both myAFI and
        /// guia, and fromSign as the string "false" rather than a boolean.
        /// </summary>
        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("myAFI", txtAFI.Text.ToString());
            intent.PutExtra("guia", txtAFI.Text.ToString());
            intent.PutExtra("fromSign", "false");
        }

        void btnCerrarJornada_Click(object sender, EventArgs e)
        {
            // Writes a check-in with state "3"; buscaAFI's query excludes rows in that state.
            if (ingresaCheckin("3") == true)
            {
                string message = "";
                string title = "Jornada de trabajo Finalizada";
                // The dialog is shown and the activity is finished in the same call, because Show
                // does not wait for the user.
                showDialogResponse(message, title);
                Finish();
            }
        }

        /// <summary>
        /// Returns true only when InsertaCheckin reports success, and every outcome calls the
        /// message upload in finally. The parameter shadows the myEstado field, which is not read
        /// here.
        /// </summary>
        protected bool ingresaCheckin(string myEstado)
        {
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            bool ExisteDB = fsqlite.ExistDataBase(dataBaseName);
            bool result = false;
            if (ExisteDB)
            {
                //Abrimos la BD
                sqlConn = fsqlite.OpenConection(dataBaseName);
            }
            try
            {
                string AFI = txtAFI.Text.ToString();
                // The timestamp is written as yyyyMMdd HH:mm. buscaAFI's FechaHora comparison
                // relies on its eight-digit day prefix.
                string txtFechaHora = DateTime.Now.ToString("yyyyMMdd HH:mm");

                string estado = myEstado;

                // A coordinate that is still null, because no fix has arrived yet, is stored as an
                // empty string.
                if (latitud == null || latitud == "")
                {
                    latitud = "";
                }

                if (longitud == null || longitud == "")
                {
                    longitud = "";
                }

                // Values and parameter names are paired by position, so both arrays must keep the
                // same order and the same length of six.
                string[] arrayDatos = new string[] { AFI, txtFechaHora, estado, idMobile, latitud, longitud };
                string[] arrayCampos = new string[] { "@AFI", "@FechaHora", "@estado", "@idMobile", "@latitud", "@longitud" };
                string mensaje = "";

                //Ejecutamos el procedimiento almacenado...
                result = retail.InsertaCheckin(sqlConn, arrayDatos, arrayCampos);
              
                 
                mensaje = "Datos Ingresados Correctamente.";
                if (result) {


                    string[] arrayDatosTBT = new string[] { AFI, txtFechaHora, estado, idMobile, latitud, longitud };
                    string[] arrayCamposTBT = new string[] { "@AFI", "@FechaHora", "@estado", "@idMobile", "@latitud", "@longitud" };
                    // The TBT_OUT write, tagged "CHK", runs only after the check-in insert
                    // succeeded. If it throws, the catch shows an error while result is already
                    // true and the check-in row already exists.
                    retail.InsertaData(sqlConn, arrayDatosTBT, arrayCamposTBT,"TBT_OUT","CHK");

                    showDialogResponse(mensaje, "Tarea Realizada");

                }else
                {
                    showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");

                }

            }
            catch (System.Exception ex)
            {
                // The full exception text is shown to the user and an InsertarCheckin_Metodo entry
                // is logged. result keeps the value it had when the exception occurred.
                showDialogResponse(ex.ToString(), "Error");

                new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.InsertarCheckin_Metodo);
            }
            finally
            {
                //Se cierra la conexión.
                fsqlite.CloseConection(sqlConn);
                // Runs after every attempt, successful or not, so EnviarListaMensajes is called
                // with idMobile even when this insert failed.
                envioDatos.EnviarListaMensajes(idMobile, this);
            }
            
            return result;
        }


        /// <summary>
        /// Returns the estado of this AFI's check-ins that are dated today and not in state "3" or
        /// "2". When several rows match, the loop leaves the last row's value.
        /// </summary>
        protected string buscaAFI()
        {
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            bool ExisteDB = fsqlite.ExistDataBase(dataBaseName);
            string estado = "";
            if (ExisteDB)
            {
                //Abrimos la BD
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {

                    // Single quotes in the AFI are doubled so that they stay inside the SQL string
                    // literal. FechaHora is compared as text with today's yyyyMMdd: a stored value
                    // from today shares that 8-character prefix and is longer, so it compares
                    // greater, while earlier days compare smaller.
                    var comando = "SELECT estado FROM WTC_Checkin WHERE AFI = '" + txtAFI.Text.ToString().Replace("'", "''") + "' and (estado <> '3' and estado <> '2') and FechaHora > '" + DateTime.Today.ToString("yyyyMMdd") + "'";
                    DataTable datos = fsqlite.ExecuteCommandReturn(sqlConn, comando);

                    // A null result is read as "no check-in yet" and returns "9". An empty but
                    // non-null table leaves estado as "", which btnGuardar_Click does not act on.
                    if (datos != null)
                    {
                        for (int i = 0; i < datos.Rows.Count; i++)
                        {
                            estado = datos.Rows[i]["estado"].ToString();
                        }
                    }
                    else
                    {
                        estado = "9";
                    }
                }
                catch (System.Exception)
                {
                    // Shown when the query throws; estado stays "" in that case.
                    string mensaje = "No fue posible validar orden";
                    string titulo = "Error al almacenar imagen";
                    showDialogResponse(mensaje, titulo);
                }
                finally
                {
                    //Se cierra la conexión.
                    fsqlite.CloseConection(sqlConn);
                }
            }

            return estado;
        }



    }
}
