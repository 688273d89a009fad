/*
 * Presents a choice of pause reasons, hands the chosen one to the TiempoPausa activity and then
 * closes itself. OnCreate wires the buttons, sets up a fused location client and reads the
 * incoming intent, so PantallaAnterior (and, after a trip, tViaje_Tiempo) is ready before any
 * button is pressed. Four buttons send a fixed reason. Externa and Otro reveal a free-text panel,
 * and its Guardar button sends the typed text instead. Every hand-off goes through savedata, which
 * copies the trip time and the "ot" extra forward, while location callbacks keep latitud, longitud
 * and Alt current as dot-decimal strings.
 */
using System;
using System.Data;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BusinessLayer;
using BusinessEntities;
using ParserSQL;
using Mono.Data.Sqlite;
using Java.Util;
using Java.Text;
using Android.Util;
using Android.Sax;
using Android.Speech.Tts;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Android.Locations;
using Android.Media;
using Android.Gms.Maps.Utils.Clustering;
using Android.Support.V4.Widget;
using System.Timers;
using Java.IO;
using System.IO;
using Android.Support.V4.App;
using Android.Gms.Maps.Utils.Geometry;
using CrossCutting;
using BusinessLayer.Controller;
using LogLibreria;
using Android.Graphics.Drawables;

namespace ObvaRia
{
    /// <summary>
    /// Listing Orientation and ScreenSize in ConfigurationChanges means rotation does not recreate
    /// the activity, so values read once in OnCreate, such as pantallaAnterior and tViaje_Tiempo,
    /// survive a turn of the device.
    /// </summary>
    [Activity(Label = "Pausa", Theme = "@style/AppTheme2", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Icon = "@drawable/ic_icon_white")]
    public class MenuPausa : Activity, Android.Gms.Maps.GoogleMap.IInfoWindowAdapter, Android.Gms.Common.IGooglePlayServicesClientConnectionCallbacks, Android.Gms.Common.IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {

        private ParserSQL.FunctionSqLite fsqlite;
        private ParserSQL.Retail retail;
        private SqliteConnection sqlConn;
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;
        /// <summary>
        /// Checked in OnConnected; while it is true, connecting also subscribes to periodic
        /// location updates.
        /// </summary>
        private bool mUpdatesRequested = true;
        private string path = "";
        private string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        private static string dataBaseName = "GPS_MOBILE";

        private LinearLayout LyGrupoTrabajos;
        private Button btnColacion;
        private Button btnBaño;
        private Button btnFallaMecanica;
        private Button btnDescanso;
        private Button btnExterna;
        private Button btnOtro;
        private Button btnGuardar;
        private Button btnCancelar;
        private TextView lblActividad;
        private EditText txtMotivo;
        private bool viajeActivo;
        private bool trabajoActivo;
        private bool colacionActivo;
        private bool otroActivo;


        //GPS
        LocationManager _locationManager;
        /// <summary>
        /// Coordinates are kept as strings with '.' as the decimal separator, or empty when no last
        /// location was known at connect time.
        /// </summary>
        string latitud;
        string longitud;
        string Alt;
        /// <summary>
        /// Trip time received from TiempoViaje. It stays 0 when the previous screen was any other,
        /// and it is forwarded unchanged to TiempoPausa.
        /// </summary>
        private long tViaje_Tiempo;
        private string myEstado;
        string paginaAnterior;


        public TextToSpeech SpeechText { get; set; }
        ActionBar bar;
        ProgressDialog dialogo;
        /// <summary>
        /// Set when GPS was found off during setup, so OnResume does not show the same warning
        /// again.
        /// </summary>
        bool iniciado;


        int posicionEstados;
        int posicionParentescos;
        string _filename;
        string otraActividad;
        ISharedPreferences preferencias;
        string idMobile;
        string pantallaAnterior;
        private bool puedeHablar;

        /// <summary>
        /// The order matters. The views must exist before InicializaGPS can show a dialog,
        /// mLocationClient must exist before OnStart connects it, and cargaDatos must fill
        /// pantallaAnterior before any click can forward it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.m_pausa);
            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);
            InicializaElementos();
            InicializaGPS();
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            // Keeps the soft keyboard closed on entry even though txtMotivo can take focus.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            cargaDatos();
        }



        private void InicializaElementos()
        {
            btnColacion = FindViewById<Button>(Resource.Id.btnColacion);
            btnBaño = FindViewById<Button>(Resource.Id.btnBaño);
            btnFallaMecanica = FindViewById<Button>(Resource.Id.btnFallaMecanica);
            btnDescanso = FindViewById<Button>(Resource.Id.btnDescanso);
            btnExterna = FindViewById<Button>(Resource.Id.btnExterna);
            btnOtro = FindViewById<Button>(Resource.Id.btnOtro);
            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
            btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);
            LyGrupoTrabajos = FindViewById<LinearLayout>(Resource.Id.LyGrupoTrabajos);
            txtMotivo = FindViewById<EditText>(Resource.Id.txtMotivo);

            btnColacion.Click += btnColacion_Click;
            btnBaño.Click += btnBaño_Click;
            btnFallaMecanica.Click += btnFallaMecanica_Click;
            btnDescanso.Click += btnDescanso_Click;
            btnExterna.Click += btnExterna_Click;
            btnOtro.Click += btnOtro_Click;
            btnGuardar.Click += btnGuardar_Click;
            btnCancelar.Click += btnCancelar_Click;

            // Invisible rather than Gone, so the free-text panel keeps its space in the layout
            // while hidden.
            LyGrupoTrabajos.Visibility = ViewStates.Invisible;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Android.Net.ConnectivityManager conMgr = (Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService);

            int itemId = item.ItemId;
            // The action-bar Up arrow, enabled in OnCreate, just finishes this screen without
            // sending any reason.
            if (itemId == Android.Resource.Id.Home)
            {
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }


        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // Only warns; the location client below is created whether GPS is on or not.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                this.iniciado = true;
                this.showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Asks for high-accuracy fixes about every 5000 ms, but accepts them as often as every
            // 1000 ms.
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }


        protected override void OnStart()
        {
            base.OnStart();
            // Connecting is asynchronous, so latitud and longitud stay null until OnConnected
            // runs.
            mLocationClient.Connect();
            iniciarAnuncios();
        }

        private void iniciarAnuncios()
        {
            // Listens for BroadcastHablar.ACTION_RESP broadcasts in the default category. A new
            // receiver is registered on each start and released in OnPause.
            IntentFilter filter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, filter);
        }
        //dialog edit


        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;
        private AlertDialog dialogoEditar;

        private Location _currentLocation;

        /// <summary>
        /// Builds a fresh one-button dialog on each call and keeps it in _alertDialog so the
        /// Aceptar handler can dismiss it.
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


        public Android.Views.View GetInfoContents(Marker p0)
        {
            return null;
        }

        public Android.Views.View GetInfoWindow(Marker p0)
        {
            return null;
        }

        public void OnConnected(Android.OS.Bundle p0)
        {
            // LastLocation may be null right after connecting when no fix is cached. The empty
            // strings mark that case, and Alt keeps whatever it held before.
            Location location = mLocationClient.LastLocation;
            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // ToString uses the current culture, so in a comma-decimal locale -33,4489 becomes
                // "-33.4489" here.
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }

            // Updates arrive through OnLocationChanged because this activity is passed as the
            // listener.
            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        public void OnLocationChanged(Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }

        protected override void OnStop()
        {
            base.OnStop();
            // Disconnecting ends the updates requested in OnConnected. OnStart reconnects, and
            // OnConnected then subscribes again.
            mLocationClient.Disconnect();
        }
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // Shown on each resume while GPS is off, unless setup already showed it and set
            // iniciado, which is never cleared.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !iniciado)
            {
                this.showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                // Any exception from unregistering is caught and dropped, so the pause still
                // completes.
                this.UnregisterReceiver(hablar);
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
            }
        }


        private BroadcastHablar hablar;



        private void SaveDataBill(Intent intent)
        {

        }


        /// <summary>
        /// Each fixed-reason button follows the same pattern: target TiempoPausa, reason text,
        /// previous screen, then savedata before starting. Finish removes this menu so Back does
        /// not return to it.
        /// </summary>
        private void btnColacion_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TiempoPausa));
            intent.PutExtra("MotivoPausa", "Colación");
            intent.PutExtra("PantallaAnterior", pantallaAnterior);
            savedata(intent);
            StartActivity(intent);
            Finish();
        }
        private void btnBaño_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TiempoPausa));
            intent.PutExtra("MotivoPausa", "Baño");
            intent.PutExtra("PantallaAnterior", pantallaAnterior);
            savedata(intent);
            StartActivity(intent);
            Finish();
        }
        private void btnFallaMecanica_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TiempoPausa));
            intent.PutExtra("MotivoPausa", "Falla Mecánica");
            intent.PutExtra("PantallaAnterior", pantallaAnterior);
            savedata(intent);
            StartActivity(intent);
            Finish();
        }
        private void btnDescanso_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TiempoPausa));
            intent.PutExtra("PantallaAnterior", pantallaAnterior);
            intent.PutExtra("MotivoPausa", "Descanso");
            savedata(intent);
            StartActivity(intent);
            Finish();
        }
        /// <summary>
        /// Externa and Otro send nothing; they only reveal the panel where the reason is typed and
        /// then confirmed with btnGuardar.
        /// </summary>
        private void btnExterna_Click(object sender, EventArgs e)
        {
            LyGrupoTrabajos.Visibility = ViewStates.Visible;
        }
        private void btnOtro_Click(object sender, EventArgs e)
        {
            LyGrupoTrabajos.Visibility = ViewStates.Visible;
        }
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TiempoPausa));
            intent.PutExtra("PantallaAnterior", pantallaAnterior);
            // Sends whatever is in txtMotivo, so an empty box gives an empty MotivoPausa.
            intent.PutExtra("MotivoPausa", txtMotivo.Text);
            savedata(intent);
            StartActivity(intent);
            Finish();
        }
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Hides the panel but keeps any typed text in txtMotivo.
            LyGrupoTrabajos.Visibility = ViewStates.Invisible;
        }
        private void cargaDatos()
        {
            // GetStringExtra returns null when the caller gave no PantallaAnterior, and that null
            // is forwarded as is.
            pantallaAnterior = Intent.GetStringExtra("PantallaAnterior");
            if (pantallaAnterior == "TiempoViaje")
            {
                // The default 0 applies when the extra is missing. For example, PantallaAnterior
                // "TiempoViaje" without tViaje_Tiempo yields 0.
                tViaje_Tiempo = Intent.GetLongExtra("tViaje_Tiempo", 0);
            }
        }

        /// <summary>
        /// Called after the reason extras are set and before StartActivity. "ot" is read from this
        /// activity's own incoming intent, so it passes through untouched.
        /// </summary>
        private void savedata(Intent intent)
        {
            intent.PutExtra("tViaje_Tiempo", tViaje_Tiempo);
            intent.PutExtra("ot", Intent.GetStringExtra("ot"));
        }

    }

}
