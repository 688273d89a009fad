/*
 * Lets the user time one field activity at a time and opens the follow-up screens. Travel, work
 * and lunch each have a toggle button. Starting one resets the shared chronometer to zero, names
 * the activity in lblActividad and disables the other buttons, so only that button can end it.
 * Ending travel or lunch re-enables them, while ending work opens InformeVisitaTerreno and closes
 * this screen. The other-activity button opens OtraActividad, and when this screen is started with
 * the matching "Vista" extra, cargaOtraActividad restores that state. Location tracking and the
 * BroadcastHablar receiver follow the lifecycle: they are connected and registered in OnStart, the
 * receiver is unregistered in OnPause and the client is disconnected in OnStop.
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
    [Activity(Theme = "@style/AppTheme2", Label = "Tracking", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Tracking : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        static string dataBaseName = "GPS_MOBILE";
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;

        /// <summary>
        /// One chronometer shared by all activity toggles. Each start branch looks it up again with
        /// FindViewById, because ending travel or lunch disposes the wrapper.
        /// </summary>
        Chronometer dcTiempo;
        Button bntViaje;
        Button btnInformeSeguridad;
        Button btnInicioTrabajo;
        Button btnVisitaTerreno;
        Button btnColacion;
        Button btnOtro;
        TextView lblActividad;
        /// <summary>
        /// One flag per activity; each click handler reads its own flag to choose between its start
        /// and end branch.
        /// </summary>
        Boolean viajeActivo = false;
        Boolean trabajoActivo = false;
        Boolean colacionActivo = false;
        Boolean otroActivo = false;
        /// <summary>
        /// Nothing in this class changes it, so OnConnected always requests periodic updates.
        /// </summary>
        bool mUpdatesRequested = true;

        LocationManager _locationManager;

        string latitud;
        string longitud;
        string Alt;

        string paginaAnterior;
        string myEstado;
        ActionBar bar;
        ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS finds GPS off and shows the warning; OnResume reads it so that
        /// warning does not appear a second time.
        /// </summary>
        bool iniciado;

        int posicionEstados;
        int posicionParentescos;

        string _filename;
        string path = "";

        string CodCliente = string.Empty;
        string tipoflujo = string.Empty;
        string otraActividad;

        public TextToSpeech SpeechText { get; set; }

        ISharedPreferences preferencias;
        String idMobile;

        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;

        Location _currentLocation;

        bool puedeHablar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Tracking);

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            // The buttons must be found before cargaOtraActividad runs below, because it changes
            // their text and enabled state.
            InicializaElementos();

            InicializaGPS();

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            // Keeps the soft keyboard hidden when the screen opens.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // Compared exactly with "OtraAcvidad" as spelled here; any other or missing value
            // leaves all buttons in their starting state.
            if (Intent.GetStringExtra("Vista") == "OtraAcvidad")
            {
                cargaOtraActividad();
            }
        }

        /// <summary>
        /// Looks up the label and the six buttons and attaches a click handler to each button; the
        /// label uses the id btnLblActividad.
        /// </summary>
        private void InicializaElementos()
        {
            lblActividad = FindViewById<TextView>(Resource.Id.btnLblActividad);
            bntViaje = FindViewById<Button>(Resource.Id.btnViaje);
            btnInformeSeguridad = FindViewById<Button>(Resource.Id.btnInformeSeguridad);
            btnInicioTrabajo = FindViewById<Button>(Resource.Id.btnInicioTrabajo);
            btnVisitaTerreno = FindViewById<Button>(Resource.Id.btnVisitaTerreno);
            btnColacion = FindViewById<Button>(Resource.Id.btnColacion);
            btnOtro = FindViewById<Button>(Resource.Id.btnOtro);

            bntViaje.Click += bntViaje_Click;
            btnInformeSeguridad.Click += btnInformeSeguridad_Click;
            btnInicioTrabajo.Click += btnInicioTrabajo_Click;
            btnVisitaTerreno.Click += btnVisitaTerreno_Click;
            btnColacion.Click += btnColacion_Click;
            btnOtro.Click += btnOtro_Click;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Home is the up arrow enabled in OnCreate; it closes this screen.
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

        /// <summary>
        /// A disabled GPS only triggers a warning dialog; the client and request are built either
        /// way.
        /// </summary>
        void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);

            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) )
            {
                // Recording the warning here keeps OnResume from repeating it.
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
            // Pairs with Disconnect in OnStop; location fields stay null until OnConnected runs.
            mLocationClient.Connect();

            iniciarAnuncios();


        }

        BroadcastHablar hablar;
        /// <summary>
        /// A new BroadcastHablar is registered on each OnStart, for action
        /// BroadcastHablar.ACTION_RESP and the default category; OnPause unregisters it.
        /// </summary>
        private void iniciarAnuncios()
        {

            IntentFilter filter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, filter);
        }


        /// <summary>
        /// Builds a fresh dialog on each call with one "Aceptar" button that only dismisses it;
        /// builder and _alertDialog are overwritten every time.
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
        /// Uses the last known fix as a starting value, then subscribes this activity to periodic
        /// updates.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            Android.Locations.Location location = mLocationClient.LastLocation;
            // LastLocation is null when the device has no fix; then latitud and longitud become
            // empty and Alt keeps its earlier value.
            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // Replace turns a comma decimal separator from the current culture into a dot,
                // e.g. "-33,4489" becomes "-33.4489".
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
        /// Each fix overwrites all three position strings with the newest values.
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
        /// Disconnecting ends the location updates requested in OnConnected; the next OnStart
        /// connects again.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        protected override void OnResume()
        {
            base.OnResume();

            _locationManager = (LocationManager)GetSystemService(LocationService);

            // If GPS is off at launch, InicializaGPS warns and sets iniciado, so this check stays
            // quiet. If GPS was on at launch, iniciado stays false, and every resume with GPS off
            // shows the warning.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }

        }

        protected override void OnPause()
        {
            base.OnPause();

            // UnregisterReceiver throws when hablar is not registered, e.g. on a second OnPause
            // with no OnStart in between; the exception is caught and only its message is read.
            try { UnregisterReceiver(hablar); } catch (Exception e) { var mess = e.Message; }

        }

        #endregion

        private void SaveDataBill(Intent intent)
        {

        }
        /// <summary>
        /// Toggles travel. Starting resets and runs the chronometer and disables every other
        /// activity button; ending stops it and enables them again.
        /// </summary>
        private void bntViaje_Click(object sender, EventArgs e)
        {
            try
            {
                if (!viajeActivo)
                {
                    dcTiempo = FindViewById<Chronometer>(Resource.Id.dcTiempo);
                    // Setting Base to the current elapsed realtime makes the display start at
                    // 00:00.
                    dcTiempo.Base = SystemClock.ElapsedRealtime();
                    dcTiempo.Start();
                    lblActividad.Text = "Actividad: En viaje";
                    viajeActivo = true;
                    bntViaje.Text = "Fin del Viaje";

                    //Disabled buttons
                    btnInformeSeguridad.Enabled = false;
                    btnInicioTrabajo.Enabled = false;
                    btnVisitaTerreno.Enabled = false;
                    btnColacion.Enabled = false;
                    btnOtro.Enabled = false;
                }
                else
                {
                    dcTiempo.Stop();
                    // Dispose releases the managed wrapper of the view, so the next start looks
                    // the chronometer up again.
                    dcTiempo.Dispose();
                    lblActividad.Text = "Actividad:";
                    viajeActivo = false;
                    bntViaje.Text = "Inicio del Viaje";

                    //Enabled buttons
                    btnInformeSeguridad.Enabled = true;
                    btnInicioTrabajo.Enabled = true;
                    btnVisitaTerreno.Enabled = true;
                    btnColacion.Enabled = true;
                    btnOtro.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions thrown while toggling are caught here and not rethrown.
                var mess = ex.Message;
            }   
        }

        private void btnInformeSeguridad_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(Seguridad2));
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Toggles work. Starting works like starting travel; ending leaves the other buttons
        /// disabled because this screen closes.
        /// </summary>
        private void btnInicioTrabajo_Click(object sender, EventArgs e)
        {
            if (!trabajoActivo) // si aun no esta activo el trabajo lo ponemos en estado de activo
            {
                dcTiempo = FindViewById<Chronometer>(Resource.Id.dcTiempo);
                dcTiempo.Base = SystemClock.ElapsedRealtime();
                dcTiempo.Start();
                lblActividad.Text = "Actividad: Trabajando";
                trabajoActivo = true;
                btnInicioTrabajo.Text = "Fin de Trabajo";

                //Disabled buttons
                bntViaje.Enabled = false;
                btnInformeSeguridad.Enabled = false;
                btnVisitaTerreno.Enabled = false;
                btnColacion.Enabled = false;
                btnOtro.Enabled = false;
            }
            else // si esta en estado activa lo ponemos en estado inactivo
            {

                
                // Stops the chronometer without disposing it, clears the flag and hands over to
                // InformeVisitaTerreno.
                lblActividad.Text = "Actividad:";
                dcTiempo.Stop();
                trabajoActivo = false;

                //Have to lunch the next page
                var intent = new Intent(this, typeof(InformeVisitaTerreno));
                StartActivity(intent);
                Finish();

            }

        }

        private void btnVisitaTerreno_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Lunch toggle, with the same start and end steps as travel but using its own flag and
        /// button text.
        /// </summary>
        private void btnColacion_Click(object sender, EventArgs e)
        {
            if (!colacionActivo) // si aun no esta activo el trabajo lo ponemos en estado de activo
            {
                dcTiempo = FindViewById<Chronometer>(Resource.Id.dcTiempo);
                dcTiempo.Base = SystemClock.ElapsedRealtime();
                dcTiempo.Start();
                lblActividad.Text = "Actividad: En colacion";
                colacionActivo = true;
                btnColacion.Text = "Fin de Colación";


                //Disabled buttons
                bntViaje.Enabled = false;
                btnInformeSeguridad.Enabled = false;
                btnInicioTrabajo.Enabled = false;
                btnVisitaTerreno.Enabled = false;
                btnOtro.Enabled = false;
            }
            else // si esta en estado activa lo ponemos en estado inactivo
            {
                // Ending lunch stops and disposes the chronometer, so the next start branch
                // fetches it again.
                dcTiempo.Stop();
                dcTiempo.Dispose();
                lblActividad.Text = "Actividad:";
                colacionActivo = false;
                btnColacion.Text = "Inicio de Colación";

                //Enabled buttons
                bntViaje.Enabled = true;
                btnInformeSeguridad.Enabled = true;
                btnInicioTrabajo.Enabled = true;
                btnVisitaTerreno.Enabled = true;
                btnOtro.Enabled = true;

            }
        }

        /// <summary>
        /// Toggles the other activity. Starting only relabels the button, sets the flag and opens
        /// OtraActividad; it does not finish this screen, start the chronometer or disable buttons.
        /// </summary>
        private void btnOtro_Click(object sender, EventArgs e)
        {

            // The flag was set here or by cargaOtraActividad; whichever of the two set it decides
            // what this screen already shows.
            if (!otroActivo) // si aun no esta activo el trabajo lo ponemos en estado de activo
            {
                //Have to lunch the next page
                btnOtro.Text = "Fin otra actividad";
                otroActivo = true;
                var intent = new Intent(this, typeof(OtraActividad));
                StartActivity(intent);
            }
            else // si esta en estado activa lo ponemos en estado inactivo
            {

                // Fetched again so Stop has a view even if no start branch on this screen has
                // assigned dcTiempo.
                dcTiempo = FindViewById<Chronometer>(Resource.Id.dcTiempo);
                dcTiempo.Stop();
                otroActivo = false;
                btnOtro.Text = "Inicio Otra Actividad";
                // The label is emptied entirely, not reset to "Actividad:" as the other end
                // branches do.
                lblActividad.Text = "";

                //Enabled buttons
                bntViaje.Enabled = true;
                btnInformeSeguridad.Enabled = true;
                btnInicioTrabajo.Enabled = true;
                btnVisitaTerreno.Enabled = true;
                btnColacion.Enabled = true;

            }

        }

        /// <summary>
        /// Rebuilds the other-activity state on a newly created screen. The chronometer starts from
        /// zero, btnOtro shows its end text, the flag is set and the remaining buttons are
        /// disabled, so only btnOtro can end it.
        /// </summary>
        public void cargaOtraActividad()
        {
            
            dcTiempo = FindViewById<Chronometer>(Resource.Id.dcTiempo);
            dcTiempo.Base = SystemClock.ElapsedRealtime();
            dcTiempo.Start();

            btnOtro.Text = "Fin otra actividad";
            otroActivo = true;
            // Requires the "OtraActividad" extra; if it is missing, GetStringExtra returns null
            // and ToString throws a NullReferenceException.
            lblActividad.Text = "Actividad: "+Intent.GetStringExtra("OtraActividad").ToString();

             //Disabled buttons
             bntViaje.Enabled = false;
             btnInformeSeguridad.Enabled = false;
             btnInicioTrabajo.Enabled = false;
             btnVisitaTerreno.Enabled = false;
             btnColacion.Enabled = false;
        }

    }
}
