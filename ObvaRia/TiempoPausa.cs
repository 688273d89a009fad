/*
 * Runs a pause screen. A chronometer counts the pause while a map marker follows the device, and
 * the finish button returns the user to the screen named by the launching intent. OnCreate reads
 * the pause reason, the previous screen's name and a saved travel time from the intent, then
 * builds the location client and the map. OnStart connects the client and registers the speech
 * broadcast receiver, OnPause unregisters that receiver, and OnStop disconnects the client. Each
 * location fix refreshes the coordinate strings and redraws the marker. On finish, the saved
 * travel time and the incoming "ot" extra go into the new intent so the next screen can resume
 * from them.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Text;
using System.Data;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Database;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Preferences;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Common;
using Android.Gms.Location;
using ZXing.Mobile;
using Android.Media;
using Android.Speech.Tts;
using Android.Telephony;
using Android.Runtime;
using Java.Lang;

using BusinessLayer;
using Newtonsoft.Json;
using ParserSQL;
using Mono.Data.Sqlite;
using BusinessEntities;
using LogLibreria;
using CrossCutting;
using ConeccionesExternas;
using SearchableSpinner;
using System.Drawing;
namespace ObvaRia
{
    /// <summary>
    /// Because the activity handles orientation and screen size changes itself, Android does not
    /// recreate it on rotation, so the running chronometer and the marker survive.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Tiempo Pausa", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class TiempoPausa : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        #region variables
        private FunctionSqLite fsqlite = new FunctionSqLite();
        private Retail retail = new Retail();
        private SqliteConnection sqlConn;
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        private GoogleMap map;
        public TextToSpeech SpeechText { get; set; }
        /// <summary>
        /// Started in InicializaElementos without a Base being set, so it counts from when the
        /// screen was built; its reading is never forwarded to another screen.
        /// </summary>
        private Chronometer dcTiempo;
        private Button btnFinalizar;
        private TextView lblActividad;

        private bool mUpdatesRequested = true;
        private string path = "";
        private string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        private static string dataBaseName = "GPS_MOBILE";

        private bool viajeActivo;
        private bool trabajoActivo;
        private bool colacionActivo;
        private bool otroActivo;

        LocationManager _locationManager;
        string latitud;
        string longitud;
        string Alt;
        string paginaAnterior;
        string myEstado;
        ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already shown the GPS prompt. OnResume runs right after
        /// OnCreate and checks this flag so the dialog does not appear twice. The flag is never
        /// reset, so later resumes also skip the prompt.
        /// </summary>
        bool iniciado;
        int posicionEstados;
        int posicionParentescos;
        string _filename;
        string otraActividad;
        /// <summary>
        /// Stays false, so location updates move the marker but leave the camera where
        /// establecerMarker put it.
        /// </summary>
        bool centrarMapa = false;
        string _movilpref;

        /// <summary>
        /// The reference changes on each ColocaAuto call, because that method removes the old
        /// marker and adds a new one.
        /// </summary>
        Marker miMarkador;
        ISharedPreferences preferencias;
        string idMobile;
        string PantallaAnterior;
        /// <summary>
        /// Travel milliseconds received from the caller. SaveDataBill returns the value unchanged
        /// so TiempoViaje can restore its chronometer from it.
        /// </summary>
        private long tViaje_Tiempo;
        AlertDialog dialogoEditar;
        Android.Locations.Location _currentLocation;
        bool puedeHablar;
        BroadcastHablar hablar;
        #endregion
        /// <summary>
        /// The map and its marker are built here, before OnStart connects the location client, so
        /// OnConnected finds a marker to move.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TiempoPausa);

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            InicializaElementos();
            InicializaGPS();

            inicializarMapa();
            // idMobile comes from the default preference file, which is separate from the
            // "UserPreferences" file read in inicializarMapa.
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
     
            Window.SetSoftInputMode(SoftInput.StateHidden | SoftInput.AdjustResize);
        }

        private void InicializaElementos()
        {
            lblActividad = FindViewById<TextView>(Resource.Id.lblactividad);
          
            dcTiempo = FindViewById<Chronometer>(Resource.Id.tiempoStop);
            btnFinalizar = FindViewById<Button>(Resource.Id.btnFinContadorMenu);
            btnFinalizar.Click += btnFinalizar_Click;

            dcTiempo.Start();

            cargaDatos();
        }

        /// <summary>
        /// No menu is inflated, so the action bar offers only the home arrow.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

       
        /// <summary>
        /// Home only finishes this screen and returns to whatever lies below it on the back stack.
        /// Unlike the finish button, it starts no screen and forwards no travel time.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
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
        /// The GPS check only informs the user; the location client is created either way. Updates
        /// are requested at high accuracy every 5000 ms, and accepted as often as every 1000 ms
        /// when fixes are available sooner.
        /// </summary>
        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }

        /// <summary>
        /// Connect is asynchronous, so location work begins in OnConnected. The speech receiver is
        /// registered again on every start.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();
            iniciarAnuncios();
        }

        /// <summary>
        /// A new receiver replaces the field each time, so OnPause can only unregister the most
        /// recent one.
        /// </summary>
        private void iniciarAnuncios()
        {
            IntentFilter intentFilter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            intentFilter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, intentFilter);
        }

        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        /// <summary>
        /// The builder and dialog fields are overwritten on every call. The single Aceptar button
        /// only dismisses the dialog.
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
        /// Returning null from this method and from GetInfoWindow makes the map draw its default
        /// info window.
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
        /// LastLocation can be null before any fix. In that case the coordinate strings are cleared
        /// while Alt keeps its previous value. Commas are replaced so that a culture using a
        /// decimal comma still yields dot-separated text; for example, "-33,4" becomes "-33.4".
        /// </summary>
        public void OnConnected(Android.OS.Bundle p0)
        {
            Android.Locations.Location location = mLocationClient.LastLocation;
            if (location != null)
            {
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }
            else
            {
                latitud = "";
                longitud = "";
            }
            establecerMarker();
            if (mUpdatesRequested == true)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {

        }

        /// <summary>
        /// Only reports the failure. No reconnection is attempted, so no updates arrive until the
        /// next OnStart connects again.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Runs once per connection: it moves the marker to the last known fix and animates the
        /// camera there at zoom 15. With no fix, the marker keeps its starting position.
        /// </summary>
        private void establecerMarker()
        {
            Android.Locations.Location location = mLocationClient.LastLocation;
            if (location != null)
            {
                miMarkador.Position = new LatLng(location.Latitude, location.Longitude);
                MapCamera(new LatLng(location.Latitude, location.Longitude), 15);
            }
        }


        /// <summary>
        /// Refreshes the coordinate strings as OnConnected does, then hands the fix to ColocaAuto,
        /// which replaces the marker whose position was just set.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');

            miMarkador.Position = new LatLng(p0.Latitude, p0.Longitude);
            if (centrarMapa)
            {
                MapCamera(new LatLng(p0.Latitude, p0.Longitude), 15);
            }

            _currentLocation = p0;
            ColocaAuto(_currentLocation);
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {
            
        }

        #region overrides

        /// <summary>
        /// Disconnecting stops the updates requested in OnConnected; OnStart reconnects and they
        /// are requested again.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        /// <summary>
        /// Re-reads the GPS provider state, since it may have changed while the screen was hidden.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        /// <summary>
        /// The receiver is registered only in OnStart. A pause that follows a resume without a stop
        /// therefore finds it already unregistered, and the catch swallows the exception that
        /// results.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (System.Exception ex)
            {
                var exception = ex.Message;
            }
        }

        #region Linkeo
        /// <summary>
        /// Renames the incoming "ot" extra to "guia", the key TiempoViaje reads.
        /// </summary>
        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("tViaje_Tiempo", tViaje_Tiempo);
            intent.PutExtra("guia", Intent.GetStringExtra("ot"));
        }

        /// <summary>
        /// ToString is called on the MotivoPausa and PantallaAnterior extras, so both must be
        /// present in the launching intent. A missing tViaje_Tiempo defaults to 0, which
        /// TiempoViaje treats as a fresh start.
        /// </summary>
        private void cargaDatos()
        {
            lblActividad.Text = Intent.GetStringExtra("MotivoPausa").ToString();
            PantallaAnterior = Intent.GetStringExtra("PantallaAnterior").ToString();
            tViaje_Tiempo = Intent.GetLongExtra("tViaje_Tiempo",0);
        }
        #endregion


        #endregion
        /// <summary>
        /// Picks the next screen by an exact, case-sensitive match on PantallaAnterior. For
        /// example, "TiempoViaje" with a travel time of 120000 reopens TiempoViaje, whose
        /// chronometer shows 02:00 and keeps counting. When no name matches, no screen is started
        /// and Finish just falls back to the back stack.
        /// </summary>
        private void btnFinalizar_Click(object sender, EventArgs e)
        {
            dcTiempo.Stop();
            if (PantallaAnterior.Equals("InformeVisitaTerreno"))
            {
                Intent intent = new Intent(this, typeof(InformeVisitaTerreno));
                SaveDataBill(intent);
                StartActivity(intent);
            }else if (PantallaAnterior.Equals("Seguridad2"))
            {
                Intent intent = new Intent(this, typeof(Seguridad2));
                SaveDataBill(intent);
                StartActivity(intent);
            }else if (PantallaAnterior.Equals("IngresarHorometro"))
            {
                Intent intent = new Intent(this, typeof(IngresarHorometro));
                SaveDataBill(intent);
                StartActivity(intent);
            }else if (PantallaAnterior.Equals("TiempoViaje"))
            {
                Intent intent = new Intent(this, typeof(TiempoViaje));
                SaveDataBill(intent);
                StartActivity(intent);
            }
            
            // Runs on every path, so the pause screen never remains behind the screen it opened.
            Finish();
        }


        #region MAPA
        /**
        * Inicializa el mapa
        * */
        private void inicializarMapa()
        {
            // Map can be null. In that case the whole setup below is skipped and no marker is
            // created, so ColocaAuto draws nothing.
            MapFragment mapFrag = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);
            map = mapFrag.Map;


    
            ISharedPreferences pref = GetSharedPreferences("UserPreferences", 0);
            _movilpref = pref.GetString("Movil", "");
   
                if (map != null)
                {
                    map.UiSettings.ZoomControlsEnabled = true;
                    map.UiSettings.CompassEnabled = true;
                    map.MapType = GoogleMap.MapTypeNormal;
                    map.TrafficEnabled = false;
                    /*Determinamos el marker con icono personalizado, si aun no esta agregado añadimos uno. */

                    if (miMarkador == null)
                    {
                        MarkerOptions markerOpt = new MarkerOptions();
                        // Fixed starting coordinates, shown until the first fix moves the marker.
                        markerOpt.SetPosition(new LatLng(-33.4379794, -70.6307399));
                        markerOpt.SetTitle(_movilpref);
                        markerOpt.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.icono_carro));
                        miMarkador = map.AddMarker(markerOpt);
                        MapCamera(new LatLng(-33.4379794, -70.6307399), 15);
                    }
                    else
                    {
                        ColocaAuto(_currentLocation);
                        MapCamera(miMarkador.Position, 15);
                    }


            }
        }

        private void MapCamera(LatLng latlng, int intZoom)
        {
            CameraUpdate yourLocation = CameraUpdateFactory.NewLatLngZoom(latlng, intZoom);
            map.AnimateCamera(yourLocation);
        }

        /// <summary>
        /// Removes the marker and adds a new one instead of moving it, so the icon can change with
        /// heading.
        /// </summary>
        private void ColocaAuto(Android.Locations.Location location)
        {
            if (miMarkador != null)
            {
                miMarkador.Remove();
                /*Actualizamos los valores de latitud y longitud con la de la nueva posicion*/
                var position = new LatLng(location.Latitude, location.Longitude);
                /* Añadimos un Marker con las nuevas coordenadas en la posicion actual */
                MarkerOptions markerOpt = new MarkerOptions();
                markerOpt.SetPosition(position);
                markerOpt.SetTitle(_movilpref);

                // Only a bearing strictly between 90 and 270 degrees selects the reversed car
                // icon. A bearing of 180 gives the reversed icon, while 45, 90 and 270 give the
                // normal one.
                if (location.Bearing > 90 && location.Bearing < 270)
                {
                    //Hacia la izquiera
                    markerOpt.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.icono_carro_alreves));
                }
                else
                {
                    //Hacia la derecha
                    markerOpt.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.icono_carro));
                }
                // The chosen icon is also rotated by the bearing. A fix without a bearing reports
                // 0, so it shows the normal icon upright.
                markerOpt.InvokeRotation(location.Bearing);
                miMarkador = map.AddMarker(markerOpt);
            }

        }
        #endregion
    }
}
