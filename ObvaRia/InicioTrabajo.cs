/*
 * Records the start of a job for the AFI code on screen, together with the device id and the
 * current position. OnCreate reads idMobile from the default shared preferences, fills the AFI
 * field from the "myAFI" intent extra and prepares a high-accuracy location request. OnStart
 * connects the location client and registers the BroadcastHablar receiver. OnConnected and
 * OnLocationChanged keep latitud, longitud and Alt as dot-decimal strings, which the save path
 * reads later. Pressing the save button builds an "SJ" message, and GuiasRecibidas validates the
 * field, writes to the local SQLite database and sends outgoing messages; only when it returns
 * true is the AFI handed to Seguridad2 and this screen closed.
 */
using System;
using System.Text;
using LogLibreria;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Views;
using Android.Widget;
using Android.App;

using Android.Content.PM;
using Android.Graphics;
using ParserSQL;
using Mono.Data.Sqlite;
using System.Data;
using ConeccionesExternas;

using BusinessLayer;

using System.Runtime;
using System.Drawing;
using ExtensionClass;

namespace ObvaRia
{
    [Activity(Theme = "@style/AppTheme2", Label = "Inicio de Trabajo", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class InicioTrabajo : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// Database name given to FunctionSqLite both for the existence check and for opening the
        /// connection.
        /// </summary>
        static string dataBaseName = "GPS_MOBILE";
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;

        EditText txtAfi;
        TextView Codigo;
        TextView Pregunta;
        CheckBox ChkPregunta;
        LinearLayout LyTipo;
        Button btnGuardar;

        ActionBar bar;
        /// <summary>
        /// Nothing in this class changes it, so OnConnected always subscribes to periodic location
        /// updates.
        /// </summary>
        private bool mUpdatesRequested = true;

        bool mDualPane;
        int mCurCheckPosition = 0;
        LocationManager _locationManager;

        /// <summary>
        /// Position as text with '.' as decimal separator. It is null until the location client
        /// first connects, and latitud and longitud are empty when no last fix exists.
        /// </summary>
        string latitud;
        string longitud;
        string Alt;

        string paginaAnterior;
        ProgressDialog dialogo;
        bool iniciado;

        int posicionEstados;
        int posicionParentescos;
        string mBillId = "0";

        string _filename;
        string path = "";

        String AfiTrabajo;

        string CodCliente = string.Empty;
        string tipoflujo = string.Empty;

        public TextToSpeech SpeechText { get; set; }

        ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier read from preferences under "idMobile", empty if never stored; it goes
        /// into every record written and is passed to the message sender.
        /// </summary>
        String idMobile;

        /// <summary>
        /// Sends queued outgoing messages; GuiasRecibidas calls it after every save attempt that
        /// passed validation.
        /// </summary>
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;

        Location _currentLocation;

        bool puedeHablar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.InicioTrabajo);

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            inicializaElementos();

            // The location client is created here because OnStart calls Connect on it, so it must
            // exist before the activity starts.
            InicializaGPS();

        }

        /// <summary>
        /// Wires the save button, then reads the intent extras so AfiTrabajo is set before the
        /// field is filled.
        /// </summary>
        private void inicializaElementos()
        {
            btnGuardar = FindViewById<Button>(Resource.Id.btnInicioTrabajo);

            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);

            btnGuardar.Click += btnGuardar_Click;
            CargaDataIntent();

            // Appending "" turns a null AfiTrabajo (no "myAFI" extra) into an empty field.
            txtAfi.Text = AfiTrabajo +"";
        }

      

        /// <summary>
        /// A disabled GPS only produces a warning dialog; the client and request are built either
        /// way.
        /// </summary>
        void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);

            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                // Marks that the GPS-off warning was already shown while creating the screen.
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            mLocationClient = new LocationClient(this, this, this);

            mLocationRequest = LocationRequest.Create();

            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);

            // 5 * 1000 = 5000 ms between wanted updates; the fastest interval lets updates arrive
            // at most once every 1000 ms.
            mLocationRequest.SetInterval(5 * 1000);

            mLocationRequest.SetFastestInterval(1 * 1000);

        }

        protected override void OnStart()
        {
            base.OnStart();
            // Connecting is asynchronous, so the position fields stay null until OnConnected runs;
            // this is why GuiasRecibidas replaces null with empty strings.
            mLocationClient.Connect();

            iniciarAnuncios();


        }

        BroadcastHablar hablar;
        /// <summary>
        /// A new BroadcastHablar is registered on every OnStart, for intents with action
        /// BroadcastHablar.ACTION_RESP and the default category.
        /// </summary>
        private void iniciarAnuncios()
        {

            IntentFilter filter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, filter);
        }


        /// <summary>
        /// Builds a fresh dialog on each call with a single "Aceptar" button that only dismisses
        /// it; builder and _alertDialog are overwritten every time, and the title defaults to
        /// empty.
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

        #region Metodos Override
        /// <summary>
        /// Returning null from both adapter methods lets the Maps library draw its default info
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

        /// <summary>
        /// Uses the last known fix as a starting value. LastLocation is null when the device has
        /// none; then latitud and longitud become empty while Alt keeps its earlier value.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            Android.Locations.Location location = mLocationClient.LastLocation;
            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // Replace turns a comma decimal separator from the current culture into a dot,
                // e.g. "-33,4489" becomes "-33.4489"; text with no comma is unchanged.
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }
            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }


        public void OnDisconnected()
        {
        }

        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }


        /// <summary>
        /// Each fix overwrites all three values, so a save uses the latest position received.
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

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Home is the up arrow enabled in OnCreate; it closes this screen without saving.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConnectivityManager cnnManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        Finish();
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }


        #endregion

        /// <summary>
        /// The message is "SJ|" + AFI + "|" + local time as yyyyMMdd HH:mm + "|". For AFI 123 it
        /// becomes "SJ|123|", then an eight-digit date, a space, hours:minutes and a closing "|".
        /// </summary>
        void btnGuardar_Click(object sender, EventArgs e)
        {
            string mensaje =  "SJ|" + txtAfi.Text.ToString() + "|" + DateTime.Now.ToString("yyyyMMdd HH:mm")+ "|";

            // Moves on only when the save path returned true.
            if (GuiasRecibidas(mensaje))
            {
                launchActivity();
                Toast.MakeText(this, "Tarea Realizada", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Returns false without touching the database when the AFI field is empty. Otherwise it
        /// opens the connection if the database exists and inserts the message into TBT_OUT with
        /// type "SJ"; only if that succeeds does it update the check-in for the AFI. result holds
        /// the insert's outcome and is reset to false when the check-in update fails; an exception
        /// after a successful insert leaves it true.
        /// </summary>
        protected Boolean GuiasRecibidas(string respuestas)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            // Comprobar si existe la base de datos.

            Boolean databaseBoolean = fsqlite.ExistDataBase(dataBaseName);
            Boolean result = false;
            if (validaFormulario())
            {
                if (databaseBoolean == true)
                {
                    // La base de datos existe.
                    // Conectarse a la misma.
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                }

                try
                {
                    // The position fields are null when no location callback has run yet; empty
                    // strings keep the parameter arrays free of nulls.
                    if (latitud == null)
                    {
                        latitud = "";
                    }
                    if (longitud == null)
                    {
                        longitud = "";
                    }
                    // data and argument are paired by index, respuestas with @respuestas, idMobile
                    // with @idMobile and so on, so both arrays must keep the same order and
                    // length.
                    String[] data = { respuestas, idMobile, latitud, longitud };
                    String[] argument = { "@respuestas", "@idMobile", "@latitud", "@longitud" };
                    string response = "";

                    result = retail.InsertaData(sqlConn, data, argument, "TBT_OUT", "SJ");

                    if (result)
                    {
                        string afi = txtAfi.Text.ToString();
                        string fechaHora = DateTime.Now.ToString("yyyyMMdd HH:mm");
                        string estado = "1";
                        if (latitud == null)
                        {
                            latitud = "";
                        }
                        if (longitud == null)
                        {
                            longitud = "";
                        }
                        // Check-in values, paired by index with argumentChekin in the same way;
                        // estado is sent as the literal "1".
                        String[] dataChekin = { afi, fechaHora, estado, idMobile, latitud, longitud };
                        String[] argumentChekin = { "@AFI", "@FechaHora", "@estado", "@idMobile", "@latitud", "@longitud" };
                        Boolean cheking = retail.UpdateCheckin(sqlConn, dataChekin, argumentChekin);
                        response = "Datos Ingresados Correctamente.";
                        if (cheking)
                        {
                            String[] dataInicio = { afi, fechaHora, estado, idMobile, latitud, longitud };
                            String[] argumentInicio = { "@AFI", "@FechaHora", "@estado", "@idMobile", "@latitud", "@longitud" };
                            // Writes a second TBT_OUT record from the check-in values; its return
                            // value is not read, so the success dialog follows whatever it
                            // reports.
                            retail.InsertaData(sqlConn, dataInicio, argumentInicio, "TBT_OUT", "SJ");

                            showDialogResponse(response, "Tarea Realizada");
                        }
                        else
                        {
                            showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                            // Clearing result stops btnGuardar_Click from opening the next screen.
                            result = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is shown to the user, and an entry with code
                    // Errores.CargaCuentaObtenerGuias1 is logged.
                    showDialogResponse(ex.ToString(), "Error");
                    new LogInterno().ingresarError(Errores.CargaCuentaObtenerGuias1);
                }
                finally
                {
                    // Runs after success, failure or exception alike: it closes the connection and
                    // sends queued messages for this device.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the AFI to Seguridad2, then finishes this activity so back navigation does not
        /// return here.
        /// </summary>
        protected void launchActivity()
        {
            var activity2 = new Intent(this, typeof(Seguridad2));
            SaveDataBill(activity2);
            StartActivity(activity2);
            Finish();
        }

        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("ot",txtAfi.Text);
            // "fromSign" is sent as the string "false", not as a boolean extra.
            intent.PutExtra("fromSign", "false");

        }

        private Boolean validaFormulario()
        {
            // Only an exactly empty field is rejected; a field holding only spaces passes.
            if (txtAfi.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo AFI", "Error al ingreso de datos");
                return false;
            }
            else
            {
                return true;
            }
        }

        private void CargaDataIntent()
        {
            // Without the "myAFI" extra, AfiTrabajo stays null.
            if (Intent.GetStringExtra("myAFI") != null)
            {
                AfiTrabajo = Intent.GetStringExtra("myAFI");
            }
        }

    }
}
