/*
 * Runs a screen that shows a GPS unit validation web page for the device id and client passed in
 * its intent, while tracking the phone's location. On creation it copies every work-order extra
 * into fields, fills the work-order number and GPS id boxes, and picks one of two validator pages
 * depending on the company extra. It also builds a Play Services location client that connects in
 * OnStart and disconnects in OnStop, and location callbacks keep latitud, longitud and Alt as
 * dot-decimal strings. The system back button returns every field to VisitaTecnico through
 * SaveDataBill, while the Volver button and the home arrow only finish. Three spinner adapters at
 * the end render arrays of Solucion, RegionNumero and Empresa items.
 */
using System;
using ParserSQL;
using BusinessEntities;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using BusinessLayer;
using System.Linq;
using Java.Lang;
using Java.Util;
using Android.Net.Http;
using Android.Locations;
using Android.Util;
using System.Net.Http;
using Android.Content.PM;
using ZXing.Mobile;
using Android.Preferences;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using CrossCutting;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.V4.Content.PM;
using Mono.Data.Sqlite;
using Android.Content.Res;
using Newtonsoft.Json;
using System.IO;
using System.Runtime;
using Android.Support.V4.Hardware.Fingerprint;
using System.Runtime.Serialization.Json;
using PushSharp.Client;



namespace ObvaRia
{
    /// <summary>
    /// Besides being the screen, the class answers map info-window, location, Play Services
    /// connection and text-to-speech callbacks. Orientation and ScreenSize are declared as handled
    /// configuration changes, so rotating the device does not recreate the activity, and the loaded
    /// WebView page and the connected location client survive a turn of the screen.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Valida GPS", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Icon = "@drawable/ic_icon_white")]
    public class ValidaGPS : Activity, GoogleMap.IInfoWindowAdapter,
        Android.Gms.Location.ILocationListener,
        Android.Gms.Common.IGooglePlayServicesClientOnConnectionFailedListener,
        Android.Gms.Common.IGooglePlayServicesClientConnectionCallbacks,
        Android.Speech.Tts.TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// These three are created anew on each getNameCustomer call.
        /// </summary>
        private FunctionSqLite fsqlite;
        private Retail retail;
        private SqliteConnection sqlConn;
        /// <summary>
        /// Created in InicializaGPS, connected in OnStart and disconnected in OnStop; OnStart
        /// relies on OnCreate having assigned it first.
        /// </summary>
        private Android.Gms.Location.LocationClient mLocationClient = null;
        /// <summary>
        /// Starts true and nothing in this class changes it, so OnConnected subscribes to periodic
        /// updates on every connection.
        /// </summary>
        private bool mUpdatesRequested = true;
        private Android.Gms.Location.LocationRequest mLocationRequest;
        private ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already warned that GPS is off, so the OnResume that follows
        /// OnCreate does not stack a second, identical dialog. Nothing here clears it, so once it
        /// is set, later resumes no longer warn.
        /// </summary>
        private bool iniciado = false;
        int posicionParentescos;
        string path = "";
        string _filename;
        private ISharedPreferences preferencias;

        /// <summary>
        /// Read from default shared preferences in OnCreate; it is an empty string when the key was
        /// never stored.
        /// </summary>
        private string idMobile;
        private bool estado;

        private LocationManager _locationManager;
        /// <summary>
        /// Coordinates use '.' as decimal separator whatever the locale; latitud and longitud are
        /// empty when the client had no last fix at connection time.
        /// </summary>
        private string latitud;
        private string longitud;
        private string Alt;
        private string paginaAnterior;

        private string guia;
        private bool existeGuia;

        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();
        /// <summary>
        /// Name of the local SQLite database that getNameCustomer checks for and opens.
        /// </summary>
        static string dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// Work-order values are copied from the launching intent by CargaDataIntent and sent back,
        /// key for key, by SaveDataBill. This screen overwrites only NumInformeTecnico and IdGpsIN.
        /// </summary>
        private string NumInformeTecnico;
        private string Cliente;
        private string CodEmpresa;
        private string CodSolucion;
        private string CodRegion;
        private string Comuna;
        private string Direccion;
        private string HoraLlegada;
        private string HoraInicio;
        private string HoraFin;
        private string HoraSalida;
        private string Patente;
        private string NumMovil;
        private string Marca;
        private string Modelo;
        private string Year;
        private string IdGpsIN;
        private string SimIN;
        private string SimIN2;
        private string IdGpsOUT;
        private string SimOUT;
        private string SimOUT2;
        private string Observaciones;
        private string NombreFirma;
        private string RutFirma;
        private string CargoFirma;
        private string ObservacionesFinalCliente;
        private string SkyWave;
        private string Can;
        private string Ojo;
        private string Horometro;
        private string Pnd200;
        private string CodBarra;
        private string Fatiga;
        private string Ibutton;
        private string id2D;
        private string CorteCombustible;
        private string Panico;
        private string Puertas;
        private string Temperatura;
        private string Buzzer;
        private string SensorGiro;
        private string SensorTolva;
        private string AperturaPuerta;

        private string tipoTrabajo;
        private string Estado;

        private Button btnVolver;

        /// <summary>
        /// Holds the dialog most recently built by showDialogResponse.
        /// </summary>
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;

        AlertDialog dialogoEditar;

        private Android.Locations.Location _currentLocation;

        public Android.Speech.Tts.TextToSpeech SpeechText { get; set; }

        static readonly int CODIGO_FOTO = 10;
        bool seActualiza = false;

        Java.IO.File archivo;
        Java.IO.File carpeta;
        EditText txtNumInformeTecnico;
        EditText txtCliente;
        EditText txtCodSolucion;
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

        Button btnScannerIdGpsIN;
        Button btnScannerSimIN;
        Button btnScannerSimIN2;
        Button btnScannerIdGpsOUT;
        Button btnScannerSimOUT;
        Button btnScannerSimOUT2;

        MobileBarcodeScanner ScannerIdGpsIN;
        MobileBarcodeScanner ScannerSimIN;
        MobileBarcodeScanner ScannerSimIN2;
        MobileBarcodeScanner ScannerIdGpsOUT;
        MobileBarcodeScanner ScannerSimOUT;
        MobileBarcodeScanner ScannerSimOUT2;
        EditText txtNumeroOT;
        EditText txtIDGPS;

        bool puedeHablar;
        /// <summary>
        /// Broadcast receiver that OnPause tries to unregister.
        /// </summary>
        private BroadcastHablar hablar;

        /// <summary>
        /// Order matters here. CargaDataIntent fills the work-order fields before
        /// InicializaElementos, which then replaces NumInformeTecnico and IdGpsIN with the NumTec
        /// and GpsIn extras. InicializaGPS must also run here, before OnStart connects the client
        /// it creates.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ValidaGPS);
            this.bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);

            bar.SetDisplayUseLogoEnabled(true);
            this.preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            this.idMobile = preferencias.GetString("idMobile", "");
            
            // Keeps the soft keyboard hidden when the screen opens.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            var fromSign = Intent.GetStringExtra("fromSign");
            CargaDataIntent();
            InicializaElementos();

            // Create our location client and locationRequest objects
            InicializaGPS();
        }
        /// <summary>
        /// Binds the two header boxes and the Volver button, then loads the validator page for the
        /// GPS id when a network is connected.
        /// </summary>
        private void InicializaElementos()
        {
            txtNumeroOT = FindViewById<EditText>(Resource.Id.txtTitNumOT);
            txtIDGPS = FindViewById<EditText>(Resource.Id.txtTitIdGPS);
            btnVolver = FindViewById<Button>(Resource.Id.btnVolver);
            // This overwrites the value CargaDataIntent read under NumInformeTecnico, so
            // SaveDataBill later forwards the NumTec extra instead.
            NumInformeTecnico = Intent.GetStringExtra("NumTec");
            txtNumeroOT.Text = NumInformeTecnico;
            // Likewise, IdGpsIN now holds the GpsIn extra, and that is what SaveDataBill sends
            // back under the IdGpsIN key.
            IdGpsIN = Intent.GetStringExtra("GpsIn");
            txtIDGPS.Text = IdGpsIN;
            // This local shadows the Cliente field, so the field keeps the value of the Cliente
            // extra and SaveDataBill is unaffected.
            var Cliente = Intent.GetStringExtra("ClienteDisp");

            WebView webview = FindViewById<WebView>(Resource.Id.wbGPS);
            // A plain WebViewClient keeps link navigation inside this WebView instead of handing
            // it to an external browser. JavaScript is enabled so the loaded page's scripts run.
            webview.SetWebViewClient(new WebViewClient());
            webview.Settings.JavaScriptEnabled = true;
            string Cliente2 = Intent.GetStringExtra("ClienteDisp");
            var empresa = Intent.GetStringExtra("EmpresaDisp");
            // The company extra chooses the page: a value such as "XMIGPS1" contains "MIGPS" and
            // loads ValidadorB, and any other value loads ValidadorA. Both pages get the text of
            // txtIDGPS as gps and the ClienteDisp extra as empresa, appended as-is.
            if (NetworkAvailable())
            {
                if (empresa.Contains("MIGPS"))
                {
                    webview.LoadUrl("http://203.0.113.10/ValidadorB/index.html?gps=" + txtIDGPS.Text + "&empresa=" + Cliente2);
                }
                else
                {
                    webview.LoadUrl("http://203.0.113.10/ValidadorA/index.html?gps=" + txtIDGPS.Text + "&empresa=" + Cliente2);
                }
            }
            else
            {
                // Without a connection no page is loaded, and the user only sees this dialog.
                showDialogResponse("Debes tener conexion a internet", "No es posible Validar");
            }
          

            // Volver only finishes the screen, unlike the system back button.
            btnVolver.Click += btnVolver_Click;
        }
        /// <summary>
        /// Returns true only when the connectivity service reports an active network that is
        /// connected. With no active network, for example in airplane mode, ActiveNetworkInfo is
        /// null and the result is false.
        /// </summary>
        private bool NetworkAvailable()
        {
            var connectivityManager = (Android.Net.ConnectivityManager)GetSystemService(ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            return (activeConnection != null) && activeConnection.IsConnected;
        }
        /// <summary>
        /// Connecting is asynchronous; the outcome arrives in OnConnected or OnConnectionFailed.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();
        }


        /// <summary>
        /// Warns when the GPS provider is off, then builds the client, with this activity as both
        /// connection and failure listener, and the request that OnConnected later subscribes with.
        /// </summary>
        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);

            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                // Marks that the warning was shown, so the OnResume following creation skips it.
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            mLocationClient = new Android.Gms.Location.LocationClient(this, this, this);

            // Create the LocationRequest object
            mLocationRequest = Android.Gms.Location.LocationRequest.Create();
            // Use high accuracy
            mLocationRequest.SetPriority(Android.Gms.Location.LocationRequest.PriorityHighAccuracy);
            // Set the update interval to 5 seconds
            mLocationRequest.SetInterval(5000);
            // Set the fastest update interval to 1 second
            mLocationRequest.SetFastestInterval(1000);
        }

        /// <summary>
        /// Builds and shows a fresh alert each call, with the title defaulting to empty. Its single
        /// Aceptar button only dismisses the dialog and opens nothing else.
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
        /// When both adapter methods return null, Google Maps falls back to its default info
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
        /// Seeds the coordinate fields from the client's last known fix before live updates arrive.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            var location = mLocationClient.LastLocation;
            if (location == null)
            {
                // With no last fix, latitud and longitud are cleared, but Alt keeps any earlier
                // value.
                latitud = "";
                longitud = "";
            }
            else
            {
                // ToString uses the current culture, so under a comma-decimal locale the text
                // "-33,4489" becomes "-33.4489" after the replace.
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }



            if (mUpdatesRequested)
            {
                // Subscribes this activity with the request from InicializaGPS; OnLocationChanged
                // then receives each fix.
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {
        }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            // A failed connection only shows a short toast; nothing here retries.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        public void OnLocationChanged(Android.Locations.Location p0)
        {

            // Overwrites all three fields on each fix, using the same dot-decimal formatting as
            // OnConnected.
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        /// <summary>
        /// The text-to-speech init status is ignored.
        /// </summary>
        public void OnInit([Android.Runtime.GeneratedEnum] Android.Speech.Tts.OperationResult status)
        {
        }

        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        /// <summary>
        /// Re-checks GPS each time the screen returns to the foreground, for example after the user
        /// changes it in settings. It warns only when GPS is still off and InicializaGPS did not
        /// already warn.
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

        protected override void OnPause()
        {
            base.OnPause();

            // Any exception from unregistering, such as the receiver not being registered, is
            // caught and discarded so that pausing continues.
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (System.Exception ex)
            {

                var met = ex.Message;
            }

        }


        /// <summary>
        /// SaveDataBill runs before the Firma intent starts: it launches VisitaTecnico with all
        /// fields and finishes this activity. Only then is Firma launched and Finish called again.
        /// </summary>
        private void btnFirma_Click(object sender, EventArgs e)
        {
            Intent intent4 = new Intent(this, typeof(Firma));

            SaveDataBill();

            this.StartActivity(intent4);
            Finish();


        }
      
        /// <summary>
        /// Starts VisitaTecnico with every work-order field as an extra, under the same key
        /// CargaDataIntent read it from, so a field that arrived null goes back null. It adds
        /// fromSign "true" and then finishes this screen. It is called from OnBackPressed and
        /// btnFirma_Click.
        /// </summary>
        public void SaveDataBill()
        {
            Intent intent4 = new Intent(this, typeof(VisitaTecnico));
            intent4.PutExtra("NumInformeTecnico", NumInformeTecnico);
            intent4.PutExtra("Cliente", Cliente);
            intent4.PutExtra("CodEmpresa", CodEmpresa);
            intent4.PutExtra("CodSolucion", CodSolucion);
            intent4.PutExtra("CodRegion", CodRegion);
            intent4.PutExtra("Comuna", Comuna);
            intent4.PutExtra("Direccion", Direccion);
            intent4.PutExtra("HoraLlegada", HoraLlegada);
            intent4.PutExtra("HoraInicio", HoraInicio);
            intent4.PutExtra("HoraFin", HoraFin);
            intent4.PutExtra("HoraSalida", HoraSalida);
            intent4.PutExtra("Patente", Patente);
            intent4.PutExtra("NumMovil", NumMovil);
            intent4.PutExtra("Marca", Marca);
            intent4.PutExtra("Modelo", Modelo);
            intent4.PutExtra("Year", Year);
            intent4.PutExtra("IdGpsIN", IdGpsIN);
            intent4.PutExtra("SimIN", SimIN);
            intent4.PutExtra("SimIN2", SimIN2);
            intent4.PutExtra("IdGpsOUT", IdGpsOUT);
            intent4.PutExtra("SimOUT", SimOUT);
            intent4.PutExtra("SimOUT2", SimOUT2);
            intent4.PutExtra("Observaciones", Observaciones);
            intent4.PutExtra("NombreFirma", NombreFirma);
            intent4.PutExtra("RutFirma", RutFirma);
            intent4.PutExtra("CargoFirma", CargoFirma);
            intent4.PutExtra("ObservacionesFinalCliente", ObservacionesFinalCliente);
            intent4.PutExtra("SkyWave", SkyWave);
            intent4.PutExtra("Can", Can);
            intent4.PutExtra("Ojo", Ojo);
            intent4.PutExtra("Horometro", Horometro);
            intent4.PutExtra("Pnd200", Pnd200);
            intent4.PutExtra("CodBarra", CodBarra);
            intent4.PutExtra("Fatiga", Fatiga);
            intent4.PutExtra("Ibutton", Ibutton);
            intent4.PutExtra("id2D", id2D);
            intent4.PutExtra("CorteCombustible", CorteCombustible);
            intent4.PutExtra("Panico", Panico);
            intent4.PutExtra("Puertas", Puertas);
            intent4.PutExtra("Temperatura", Temperatura);
            intent4.PutExtra("Buzzer", Buzzer);
            intent4.PutExtra("SensorGiro", SensorGiro);
            intent4.PutExtra("SensorTolva", SensorTolva);
            intent4.PutExtra("AperturaPuerta", AperturaPuerta);
            intent4.PutExtra("tipoTrabajo", tipoTrabajo);
            intent4.PutExtra("Estado", Estado);
            // This marker extra is added on every return made through this method.
            intent4.PutExtra("fromSign", "true");
            this.StartActivity(intent4);
            Finish();

        }
        /// <summary>
        /// Copies each extra into the field of the same name; a missing extra leaves its field
        /// null.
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
        /// Inflates main_menu and casts the share item's provider. main_menu must contain an item
        /// with id share whose action provider is a ShareActionProvider; otherwise the lookup
        /// yields null or the cast throws.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.main_menu, menu);
            var shareItem = menu.FindItem(Resource.Id.share);
            var shareActionProvider = (ShareActionProvider)shareItem.ActionProvider;

            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// The action-bar home arrow finishes the screen without calling SaveDataBill; every other
        /// item goes to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var connectivityManager = (Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService);
            var id = item.ItemId;
            switch (id)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void btnVolver_Click(object sender, EventArgs e)
        {

           
            Finish();
           
        }

        /// <summary>
        /// Looks up a client's description by id in WTC_CLIENTES. It returns an empty string when
        /// the database file does not exist, no row matches, or the query throws.
        /// </summary>
        private string getNameCustomer(string idCliente)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            string nombreCliente = "";
            if (fsqlite.ExistDataBase(ValidaGPS.dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(ValidaGPS.dataBaseName);
                try
                {
                    // Single quotes in the id are doubled so it stays inside the SQL string
                    // literal; for example A'1 becomes A''1. A null id becomes an empty string.
                    string strcommand = "SELECT DESCRIPCION FROM WTC_CLIENTES WHERE ID = '" + (idCliente ?? "").Replace("'", "''") + "'";
                    System.Data.DataTable dt = fsqlite.ExecuteCommandReturn(sqlConn, strcommand);
                    if (dt != null)
                    {

                        // When several rows match, each one overwrites the previous value, so the
                        // last row's description is returned.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // When no exact match exists, DataTable column names match
                            // case-insensitively, so "Descripcion" finds the DESCRIPCION column.
                            nombreCliente = dt.Rows[i]["Descripcion"].ToString();

                        }
                    }

                }
                catch (System.Exception)
                {
                    // Any exception is logged as NO_TERMINO_PROCESO, and the connection is still
                    // closed in the finally block.
                    LogLibreria.LogInterno aLog = new LogLibreria.LogInterno();
                    aLog.ingresarError(LogLibreria.Errores.NO_TERMINO_PROCESO);

                }
                finally { fsqlite.CloseConection(sqlConn); }
            }
            return nombreCliente;
        }

        /// <summary>
        /// The base handler is not called; back always returns to VisitaTecnico through
        /// SaveDataBill, carrying the current field values.
        /// </summary>
        public override void OnBackPressed()
        {
            
            SaveDataBill();

        }
    }

    /// <summary>
    /// Spinner adapter over a Solucion array. The item id is the position, both the closed view and
    /// each drop-down row show getDescription in white 20sp text, and Count comes straight from the
    /// array.
    /// </summary>
    public class SolutionSpinAdapter : ArrayAdapter<Solucion>, IFilterable
    {
        private Context context;
        int textViewResourceId;
        public Solucion[] values;
        public Solucion[] newValues;


        public SolutionSpinAdapter(Context context, int textViewResourceId,
                Solucion[] values)
            : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;

            // values, newValues and the base adapter all refer to the same array, so changing an
            // element shows in all three.
            newValues = values;
            this.values = newValues;

        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public Solucion getItem(int position)
        {
            return values[position];
        }


        /// <summary>
        /// A new TextView is created on each call; convertView is not reused.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = new TextView(this.context);
            view.SetTextColor(Android.Graphics.Color.White);
            view.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            view.Text = values[position].getDescription();
            return view;
        }



        /// <summary>
        /// Requires a non-null array; an empty array gives a spinner with no rows.
        /// </summary>
        public override int Count
        {
            get
            {

                return values.Count();

            }
        }

        /// <summary>
        /// Drop-down rows are inflated from SpinnerRow, which must contain textView1 or the lookup
        /// returns null.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View itemView = LayoutInflater.From(this.context).Inflate(Resource.Layout.SpinnerRow, parent, false);

            TextView text = itemView.FindViewById<TextView>(Resource.Id.textView1);
            text.Text = values[position].getDescription();
            text.SetTextColor(Android.Graphics.Color.White);
            text.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            return itemView;
        }
    }

    /// <summary>
    /// Behaves the same as SolutionSpinAdapter, for RegionNumero items; getItem is declared new and
    /// returns the element at the given position.
    /// </summary>
    public class RegionSpinAdapter : ArrayAdapter<RegionNumero>, IFilterable
    {
        private Context context;
        int textViewResourceId;
        public RegionNumero[] values;
        public RegionNumero[] newValues;


        public RegionSpinAdapter(Context context, int textViewResourceId,
                RegionNumero[] values)
            : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;

            newValues = values;
            this.values = newValues;

        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public new RegionNumero getItem(int position)
        {
            return values[position];
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = new TextView(this.context);
            view.SetTextColor(Android.Graphics.Color.White);
            view.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            view.Text = values[position].getDescription();
            return view;
        }



        public override int Count
        {
            get
            {

                return values.Count();

            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View itemView = LayoutInflater.From(this.context).Inflate(Resource.Layout.SpinnerRow, parent, false);

            TextView text = itemView.FindViewById<TextView>(Resource.Id.textView1);
            text.Text = values[position].getDescription();
            text.SetTextColor(Android.Graphics.Color.White);
            text.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            return itemView;
        }
    }

    /// <summary>
    /// Follows the same pattern for Empresa items, showing each company's getDescription text in
    /// white 20sp rows.
    /// </summary>
    public class CompanySpinAdapter : ArrayAdapter<Empresa>, IFilterable
    {
        private Context context;
        int textViewResourceId;
        public Empresa[] values;
        public Empresa[] newValues;


        public CompanySpinAdapter(Context context, int textViewResourceId,
                Empresa[] values)
            : base(context, textViewResourceId, values)
        {
            this.textViewResourceId = textViewResourceId;
            this.context = context;

            newValues = values;
            this.values = newValues;

        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public new Empresa getItem(int position)
        {
            return values[position];
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = new TextView(this.context);
            view.SetTextColor(Android.Graphics.Color.White);
            view.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            view.Text = values[position].getDescription();
            return view;
        }



        public override int Count
        {
            get
            {

                return values.Count();

            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View itemView = LayoutInflater.From(this.context).Inflate(Resource.Layout.SpinnerRow, parent, false);

            TextView text = itemView.FindViewById<TextView>(Resource.Id.textView1);
            text.Text = values[position].getDescription();
            text.SetTextColor(Android.Graphics.Color.White);
            text.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
            return itemView;
        }
    }


}
