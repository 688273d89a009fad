/*
 * Shows a web page for swapping a GPS device, built from the outgoing and incoming device ids
 * passed in the launching intent, while tracking the phone's position through the Google Play
 * Services LocationClient. OnCreate sets up the action bar, reads idMobile from the default shared
 * preferences, fills the fields, loads the WebView and then builds the location client. OnStart
 * connects the client, OnConnected takes the last known fix and subscribes to updates, and OnStop
 * disconnects it, so latitud, longitud and Alt hold the latest position as dot-decimal strings.
 * Back, Home, the work-list menu item and the signature button all end by finishing this activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using ParserSQL;
using Mono.Data.Sqlite;
using BusinessLayer;
using BusinessEntities;
using Java.IO;
using Android.Text;
using Android.Text.Method;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Webkit;
using ZXing.Mobile;
using Android.Runtime;
using Android.Views.InputMethods;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Hardware;
using Android.Speech.Tts;
using CrossCutting;
using LogLibreria;
using ConeccionesExternas;
using Object = Java.Lang.Object;
using System.Data;

namespace ObvaRia
{
    /// <summary>
    /// Declaring Orientation and ScreenSize as handled configuration changes means a rotation does
    /// not recreate the activity, so the connected location client and the loaded WebView survive
    /// it.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Cambiar Equipo",
        Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]

    public class CambiarEquipo : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks,
        IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        private FunctionSqLite fsqlite;
        private Retail retail;
        /// <summary>
        /// Static, so every instance shares the same database name.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        private SqliteConnection sqlConn;
        /// <summary>
        /// Gates the call to RequestLocationUpdates in OnConnected; while it stays true, each
        /// connection subscribes to periodic fixes.
        /// </summary>
        private bool mUpdatesRequested = true;
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        private ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when the GPS warning was already shown during creation, so OnResume, which runs
        /// right after OnCreate, does not show a second copy of the same dialog.
        /// </summary>
        private bool iniciado = false;
        private string path = "";
        private int posicionParentescos;
        public TextToSpeech SpeechText { get; set; }
        private string _filename;
        ISharedPreferences preferencias;
        string idMobile;
		
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        
        bool estado;
        LocationManager _locationManager;
        /// <summary>
        /// Position values are kept as strings with '.' as the decimal separator; they are empty
        /// when no last known location exists at connect time.
        /// </summary>
        string latitud;
        string longitud;
        string Alt;
        string paginaAnterior;
        string guia;
        static readonly int CODIGO_FOTO = 10;
        bool existeGuia;

        string NumInformeTecnico;
        string Cliente;
        string CodEmpresa;
        string CodSolucion;
        string CodRegion;
        string Comuna;
        string Direccion;
        string HoraLlegada;
        string HoraInicio;
        string HoraFin;
        string HoraSalida;
        string Patente;
        string NumMovil;
        string Marca;
        string Modelo;
        string Year;
        string IdGpsIN;
        string SimIN;
        string SimIN2;
        string IdGpsOUT;
        string SimOUT;
        string SimOUT2;
        string Observaciones;
        string NombreFirma;
        string RutFirma;
        string CargoFirma;
        string ObservacionesFinalCliente;
        string SkyWave;
        string Can;
        string Ojo;
        string Horometro;
        string Pnd200;
        string CodBarra;
        string Fatiga;
        string Ibutton;
        string id2D;
        string CorteCombustible;
        string Panico;
        string Puertas;
        string Temperatura;
        string Buzzer;
        string SensorGiro;
        string SensorTolva;
        string AperturaPuerta;
        string tipoTrabajo;
        string Estado;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;
        Location _currentLocation;
        bool seActualiza = false;
        File archivo;
        File carpeta;
        EditText txtNumInformeTecnico;
        EditText txtIDGPS_OUT;
        EditText txtIDGPS_IN;
        EditText txtCodRegion;
        EditText txtComuna;
        EditText txtDireccion;
        TimePicker txtHoraLlegada;
        TimePicker txtHoraInicio;
        TimePicker txtHoraFin;
        TimePicker txtHoraSalida;
        EditText txtPatente;
        EditText txtNumMovil;
        EditText txtMarca;
        EditText txtModelo;
        EditText txtYear;
        EditText txtIdGpsIN;
        EditText txtSimIN;
        EditText txtSimIN2;
        EditText txtIdGpsOUT;
        EditText txtSimOUT;
        EditText txtSimOUT2;
        EditText txtObservaciones;
        EditText txtNombreFirma;
        EditText txtRutFirma;
        EditText txtCargoFirma;
        EditText txtObservacionesFinalCliente;
        Spinner spnSolucion;
        Spinner spnRegion;
        Spinner spnEstados;
        RadioButton rbRecamTecnologico;
        RadioButton rbDesintalacion;
        RadioButton rbMantenimiento;
        RadioButton rbReinstalacion;
        RadioButton rbInstalacion;
        RadioGroup rgTipoTrabajo;
        Button btnPatente;
        Button btnIDGPS;
        Button btnInformeTecnico;
        Button btnFirma;
        Button btnGuardar;
        // Equipamiento
        Button btnScannerIdGpsIN;
        Button btnScannerSimIN;
        Button btnScannerSimIN2;
        Button btnScannerIdGpsOUT;
        Button btnScannerSimOUT;
        Button btnScannerSimOUT2;
        // Scanners
        MobileBarcodeScanner ScannerIdGpsIN;
        MobileBarcodeScanner ScannerSimIN;
        MobileBarcodeScanner ScannerSimIN2;
        MobileBarcodeScanner ScannerIdGpsOUT;
        MobileBarcodeScanner ScannerSimOUT;
        MobileBarcodeScanner ScannerSimOUT2;
        EditText txtNumeroOT;
        EditText txtIDGPS;
        bool puedeHablar = false;
        BroadcastHablar hablar;
        /// <summary>
        /// Order matters: InicializaGPS must create mLocationClient here because OnStart, which
        /// runs next, calls Connect on it. The fromSign extra is read but not used further in this
        /// method.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CambiarEquipo);            

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Falls back to an empty string when no id has been stored in preferences.
            idMobile = preferencias.GetString("idMobile", "");
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            // find the name of the page to returned
            var actividadAnterior = Intent.GetStringExtra("fromSign") ?? "";

            InicializaElementos();
            InicializaGPS();

        }

        /// <summary>
        /// Creates the location client and the request settings used later by OnConnected; it does
        /// not connect anything itself.
        /// </summary>
        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);
            // Only shows an informational dialog whose button dismisses it; no settings screen is
            // opened from this code.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            // Create a new global location parameters object
            mLocationClient = new LocationClient(this, this, this);
            // Create the LocationRequest object
            mLocationRequest = LocationRequest.Create();
            // Use high accuracy
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Set the update interval to 5 seconds
            mLocationRequest.SetInterval(5 * 1000);
            // Set the fastest update interval to 1 second
            mLocationRequest.SetFastestInterval(1 * 1000);
        }

        /// <summary>
        /// Copies the three device values from the intent into the fields, then loads a page whose
        /// query string carries them as salegps (outgoing id), entragps (incoming id) and empresa
        /// (the order-number field).
        /// </summary>
        private void InicializaElementos()
        {
            txtNumeroOT = FindViewById<EditText>(Resource.Id.txtNumeroOT);
            txtIDGPS_OUT = FindViewById<EditText>(Resource.Id.txtIDGPS_OUT);
            txtIDGPS_IN = FindViewById<EditText>(Resource.Id.txtIDGPS_IN);

            WebView webview2 = FindViewById<WebView>(Resource.Id.webViewEnlaceSgt);
            // Giving the WebView its own WebViewClient keeps link navigation inside this view
            // instead of handing it to an external browser.
            webview2.SetWebViewClient(new WebViewClient());
            webview2.Settings.JavaScriptEnabled = true;
            

            // GetStringExtra returns null for a missing extra, so these fields can end up holding
            // null text.
            txtNumeroOT.Text = Intent.GetStringExtra("ClienteDisp");
            txtIDGPS_OUT.Text = Intent.GetStringExtra("SalidaDisp");
            txtIDGPS_IN.Text = Intent.GetStringExtra("EntradaDisp");

            // Each value is guarded with ?? "" and escaped with EscapeDataString, so a missing
            // extra becomes an empty parameter and a value like "AB 12/3" is sent as "AB%2012%2F3"
            // without breaking the query.
            string urlTest = "http://203.0.113.24/sendit/mantencion.html?salegps=" + System.Uri.EscapeDataString(txtIDGPS_OUT.Text ?? "") + "&entragps=" + System.Uri.EscapeDataString(txtIDGPS_IN.Text ?? "") + "&empresa=" + System.Uri.EscapeDataString(txtNumeroOT.Text ?? "");

            webview2.LoadUrl(urlTest);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Connection is asynchronous; position values are only filled once OnConnected or
            // OnLocationChanged fires.
            mLocationClient.Connect();
        }

        /// <summary>
        /// Reuses the builder and _alertDialog fields, so each call replaces the previous dialog
        /// reference; the Aceptar button only dismisses.
        /// </summary>
        private void showDialogResponse(string message, string title = "")
        {
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (object s, DialogClickEventArgs ev) =>
            {
                _alertDialog.Dismiss();
            });
            _alertDialog.Show();


        }

        /// <summary>
        /// Returning null from both info-window methods lets Google Maps fall back to its default
        /// marker info window.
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
        /// Takes the last known fix immediately so values exist before the first periodic update,
        /// then subscribes using the 5 s / 1 s request built in InicializaGPS.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            var location = mLocationClient.LastLocation;
            if (location == null)
            {
                // Alt is not cleared here, so it keeps whatever value it held before.
                latitud = "";
                longitud = "";
            }
            else
            {
                // ToString follows the device culture, so in a locale that writes -33,4372 the
                // replace turns it into -33.4372; values already using '.' are unchanged.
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

        /// <summary>
        /// The failure result is not inspected; only a short toast is shown.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Each update overwrites all three position strings with the same dot-decimal conversion
        /// used in OnConnected.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        /// <summary>
        /// Text-to-speech initialisation callback required by the interface; the status is ignored.
        /// </summary>
        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }

        protected override void OnStop()
        {
            base.OnStop();
            // Paired with Connect in OnStart so updates stop whenever the activity is no longer
            // visible.
            mLocationClient.Disconnect();
        }
        /// <summary>
        /// Re-checks the GPS provider on every resume, so turning GPS off while the screen is away
        /// shows the warning again, unless it was already shown during creation.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                if (!iniciado)
                {
                    showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
                }

            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                // UnregisterReceiver throws when the receiver is not currently registered; the
                // catch reads only the message, so pausing continues either way.
                UnregisterReceiver(hablar);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }

        }

        /// <summary>
        /// SaveDataBill(intent, ...) has an empty body, so the Firma activity starts with an intent
        /// carrying no extras from this screen; Finish then removes this screen from the back
        /// stack.
        /// </summary>
        private void btnFirma_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Firma));
            SaveDataBill(intent, "btnFirma");
            StartActivity(intent);
            Finish();
        }

        void SaveDataBill(Intent intent, string botton)
        {
        }

        public void cargaBundle()
        {
           
        }

        /// <summary>
        /// Inflates the action bar items and looks up the work-list item's action provider; the
        /// result is then delegated to the base implementation.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {

            MenuInflater.Inflate(Resource.Layout.actionbarItems, menu);
            var shareItem = menu.FindItem(Resource.Id.menu_item_lista_trabajo);
            var shareActionProvider = (ShareActionProvider)shareItem.ActionProvider;

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Home and the work-list item both leave this screen; any other item id falls through to
        /// the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var connectivityManager = (Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService);
            
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Calls the parameterless overload, which only finishes the activity.
                    SaveDataBill();
                    return true;
                        
                case Resource.Id.menu_item_lista_trabajo:
                    try
                    {
                        Intent intent = new Intent(this, typeof(lista_Trabajos));
                        // Tells the work-list screen which screen it came from, so it can route
                        // back accordingly.
                        intent.PutExtra("PantallaAnterior", "InformeVisitaTerreno");
                        SaveDataBill(intent, "btnPause");
                        StartActivity(intent);
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or starting the work-list activity shows a
                        // localized toast instead of crashing; the menu event is still reported as
                        // handled.
                        Toast.MakeText(this, Resource.String.SettingActivity2, ToastLength.Long).Show();
                    }


                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Copies every job field from the launching intent into the matching string field; each
        /// one is null when its extra is absent.
        /// </summary>
        private void CargaDataIntent()
        {
            NumInformeTecnico = Intent.GetStringExtra("NumInformeTecnico");
            Cliente = Intent.GetStringExtra("Cliente");
            CodEmpresa = Intent.GetStringExtra("CodEmpresa");
            CodSolucion = Intent.GetStringExtra("CodSolucion");
            CodRegion = Intent.GetStringExtra("CodRegion");
            Comuna = Intent.GetStringExtra("Comuna");
            Direccion = Intent.GetStringExtra("Direccion");
            HoraLlegada = Intent.GetStringExtra("HoraLlegada");
            HoraInicio = Intent.GetStringExtra("HoraInicio");
            HoraFin = Intent.GetStringExtra("HoraFin");
            HoraSalida = Intent.GetStringExtra("HoraSalida");
            Patente = Intent.GetStringExtra("Patente");
            NumMovil = Intent.GetStringExtra("NumMovil");
            Marca = Intent.GetStringExtra("Marca");
            Modelo = Intent.GetStringExtra("Modelo");
            Year = Intent.GetStringExtra("Year");
            IdGpsIN = Intent.GetStringExtra("IdGpsIN");
            SimIN = Intent.GetStringExtra("SimIN");
            SimIN2 = Intent.GetStringExtra("SimIN2");
            IdGpsOUT = Intent.GetStringExtra("IdGpsOUT");
            SimOUT = Intent.GetStringExtra("SimOUT");
            SimOUT2 = Intent.GetStringExtra("SimOUT2");
            Observaciones = Intent.GetStringExtra("Observaciones");
            NombreFirma = Intent.GetStringExtra("NombreFirma");
            RutFirma = Intent.GetStringExtra("RutFirma");
            CargoFirma = Intent.GetStringExtra("CargoFirma");
            ObservacionesFinalCliente = Intent.GetStringExtra("ObservacionesFinalCliente");
            SkyWave = Intent.GetStringExtra("SkyWave");
            Can = Intent.GetStringExtra("Can");
            Ojo = Intent.GetStringExtra("Ojo");
            Horometro = Intent.GetStringExtra("Horometro");
            Pnd200 = Intent.GetStringExtra("Pnd200");
            CodBarra = Intent.GetStringExtra("CodBarra");
            Fatiga = Intent.GetStringExtra("Fatiga");
            Ibutton = Intent.GetStringExtra("Ibutton");
            id2D = Intent.GetStringExtra("id2D");
            CorteCombustible = Intent.GetStringExtra("CorteCombustible");
            Panico = Intent.GetStringExtra("Panico");
            Puertas = Intent.GetStringExtra("Puertas");
            Temperatura = Intent.GetStringExtra("Temperatura");
            Buzzer = Intent.GetStringExtra("Buzzer");
            SensorGiro = Intent.GetStringExtra("SensorGiro");
            SensorTolva = Intent.GetStringExtra("SensorTolva");
            AperturaPuerta = Intent.GetStringExtra("AperturaPuerta");
            tipoTrabajo = Intent.GetStringExtra("tipoTrabajo");
            Estado = Intent.GetStringExtra("Estado");
        }

		/// <summary>
		/// Leaving is reduced to finishing; nothing is persisted before the activity closes.
		/// </summary>
		public void SaveDataBill()
        {
			Finish();
        }

        /// <summary>
        /// Overrides back navigation without calling the base method, so Back and the Home arrow
        /// take the same exit path.
        /// </summary>
        public override void OnBackPressed()
        {
            SaveDataBill();
        }
    }

    internal enum RequestCode
    {
        LinkToDropboxRequest = 0
    }

    public enum ActividadesAnuncios
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if the members are reordered.
        /// </summary>
        Ruta = 0,
        OrdenarGuias = 1,
        None = 2
    }
}
