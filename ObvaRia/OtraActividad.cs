/*
 * Asks for the name of another activity and, once a name is typed, opens the Tracking activity
 * with it and closes this form. OnCreate builds the views, the location client and its request,
 * and reads idMobile from the default shared preferences. Guardar checks that the name is not
 * empty and passes it on through SaveData, which also adds a "Vista" marker extra. Location
 * callbacks keep latitud, longitud and Alt as dot-decimal strings.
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
    /// Rotation and screen-size changes do not recreate the activity, so OnCreate and its setup do
    /// not run again when the device turns.
    /// </summary>
    [Activity(Label = "Lubricantes/Uso", Theme = "@style/AppTheme2", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Icon = "@drawable/ic_icon_white")]
    public class OtraActividad : Activity, Android.Gms.Maps.GoogleMap.IInfoWindowAdapter, Android.Gms.Common.IGooglePlayServicesClientConnectionCallbacks, Android.Gms.Common.IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {

        private ParserSQL.FunctionSqLite fsqlite;
        private ParserSQL.Retail retail;
        private SqliteConnection sqlConn;
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;
        private bool mUpdatesRequested = true;
        private string path = "";
        private string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        private static string dataBaseName = "GPS_MOBILE";
        private static readonly int CODIGO_FOTO = 10;

        Button btnGuardar;
        Button btnCancelar;
        EditText txtActividad;

        //GPS
        LocationManager _locationManager;
        string latitud;
        string longitud;
        string Alt;


        public TextToSpeech SpeechText { get; set; }


        string paginaAnterior;
        ActionBar bar;
        ProgressDialog dialogo;
        /// <summary>
        /// Becomes true when GPS was off at creation, which stops OnResume from repeating the
        /// warning.
        /// </summary>
        bool iniciado;

        int posicionEstados;
        int posicionParentescos;
        string _filename;
        ISharedPreferences preferencias;
        string idMobile;

        private bool seActualiza;
        private Java.IO.File archivo;
        private Java.IO.File carpeta;
        private bool puedeHablar;


        /// <summary>
        /// InicializaGPS runs after the views exist because it may show a dialog on this activity.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.m_actividades);
            InicializaElementos();
            InicializaGPS();
            cargaBundle();
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        private void InicializaElementos()
        {
            txtActividad = FindViewById<EditText>(Resource.Id.txtNombreActividad);
            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
            btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);

            btnGuardar.Click += btnGuardar_Click;
            btnCancelar.Click += btnCancelar_Click;
            cargaBundle();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                // Only a warning is shown; setup of the location client continues either way.
                this.iniciado = true;
                this.showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Requests high-accuracy fixes about every 5000 ms and accepts them as often as every
            // 1000 ms.
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }

        //dialog edit


        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;
        private AlertDialog dialogoEditar;

        private Location _currentLocation;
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
            // With no cached fix, LastLocation is null. The coordinates become empty strings, and
            // Alt keeps its earlier value.
            Location location = mLocationClient.LastLocation;
            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // Replacing ',' with '.' undoes comma-decimal locales, so 70,2 is stored as
                // "70.2".
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }

            if (mUpdatesRequested)
            {
                // Passing this activity as the listener routes each later fix to
                // OnLocationChanged.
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
            // Ends location updates when the activity leaves the screen.
            mLocationClient.Disconnect();
        }
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // Shown on each resume while GPS is off, unless setup already showed the warning and
            // set iniciado.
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
                // Exceptions from unregistering are swallowed, so pausing always completes.
                this.UnregisterReceiver(hablar);
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
            }
        }


        private BroadcastHablar hablar;



        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // The text is compared with "" exactly, so a name made only of spaces passes the
            // check.
            String actividad = ((TextView)txtActividad).Text.ToString();
            if (actividad.ToString() != "")
            {
                SaveData();
            }
            else
            {
                // The dialog explains the rejection, and the user stays on this screen to type a
                // name.
                this.showDialogResponse("Debe ingresar un nombre de actividad.", "Error");
                return;
            }
        }
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Tracking));
        }

        public void cargaBundle()
        {

        }



        private void SaveData()
        {

            // Tracking receives the typed name under "OtraActividad" and a "Vista" marker. The
            // marker value is sent exactly as written, so any code matching on it must use the
            // same literal.
            Intent intent = new Intent(this, typeof(Tracking));

            intent.PutExtra("OtraActividad", ((TextView)txtActividad).Text.ToString());
            intent.PutExtra("Vista", "OtraAcvidad");

            StartActivity(intent);
            // Finishing removes this form from the back stack, so Back from Tracking does not
            // return to it.
            Finish();


        }

    }
}
