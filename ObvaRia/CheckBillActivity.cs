/*
 * Shows a list of technical visits read from the local SQLite database, beside a detail pane and a
 * Google map that follows the device's own position. dataGenerator fills the adapter list, and
 * InicializaLista binds that list to the ListView. Picking a row runs SendDataToContainer, which
 * queries that visit, fills the text views and drops a marker with a line drawn from the vehicle's
 * last position. A LocationClient connected in OnStart and disconnected in OnStop delivers fixes,
 * and each fix replaces the vehicle marker. Landscape shows both panes; in portrait choosing a row
 * hides the list and Home brings it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;		
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Gms.Location;
using Android.Gms.Common;
using Android.Widget;
using Parser = ParserSQL;
using System.Globalization;

using Mono.Data.Sqlite;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Speech.Tts;
using Android.Media;
using CrossCutting;
using Android.Hardware;

using Android.Runtime;
using Android.Support.V4.Content;
using Android.Bluetooth;


using BusinessLayer;
using BusinessEntities;

using File = Java.IO.File;
using ZXing;
using ZXing.Mobile;


namespace ObvaRia
{
    /// <summary>
    /// ConfigurationChanges keeps the activity alive on rotation, so OnConfigurationChanged
    /// re-applies the pane layout through getOrientation instead of the activity being rebuilt.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Histórico Visitas", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CheckBillActivity : Activity, IGooglePlayServicesClientConnectionCallbacks,
        IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {

        /// <summary>
        /// Backing list of visits; dataGenerator and refreshContainer replace it with a new
        /// instance rather than clearing it, and InicializaContenido reads its first entry to fill
        /// the detail pane on start.
        /// </summary>
        List<BillModel> adapter;
        EditText inputSearch;
        BillsListViewAdapter billsListViewAdapter;
        Button btnIngresarGuia;
        ActionBar bar;
        StatesSpinAdapter spinnerAdapter;

        bool mDualPane;
        int mCurCheckPosition;
        string myTarea;
        string myAFI;
        bool satelital;
        string mBillId = "0";
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;
        bool mUpdatesRequested = true;
        string status = "Todos";
        bool puedeHablar = true;
        string tecnico = "";

        Activity actividad;
        private int _currentCheckPosition;

        private LinearLayout lytContenido;
        private LinearLayout lytLista;

        private TextView lbGuia;
        private TextView lbDir;
        private TextView lbFechaE;

        private TextView txtNumInformeTecnico;
        private TextView txtCliente;
        private TextView txtSolucion;
        private TextView txtFecha;
        private TextView txtTrabajo;
        private TextView txtRegion;
        private TextView txtComuna;
        private TextView txtDireccion;
        private TextView txtPatente;
        private TextView txtNumMovil;
        private TextView txtMarca;
        private TextView txtModelo;

        private ImageView item_icon;

        BroadcastHablar hablar;

        Button btnRefresh;
        Spinner statusSpn;
        private Android.App.AlertDialog _alertDialog;
        Android.App.AlertDialog.Builder builder;
        Estado[] estados;
        DataTable list_estados;
        int posicionEstados;
        string billStatus;
        bool centrarMapa;
        /// <summary>
        /// Name passed to every FunctionSqLite call; when ExistDataBase reports it missing, each
        /// query method skips its work and leaves the UI untouched.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";

        //ParserSQL
        private Parser.FunctionSqLite fsqlite;
        private Parser.Retail retail;
        SqliteConnection sqlConn;

        #region Android and google map variables
        ISharedPreferences preferencias;
        LocationManager _locationManager;
        string ot_latitud;
        string ot_longitud;
        /// <summary>
        /// Start point of the route line drawn by CreaRuta; ColocaAuto overwrites it with the
        /// vehicle's latest position, so it stays empty until the first fix arrives.
        /// </summary>
        string latitudDestino = "";
        string longitudDestino = "";
        GoogleMap map;
        MapFragment _mapFragment;
        /// <summary>
        /// Read from the "minSize" preference in obtenerTamano; when true, OnCreate locks the
        /// screen to portrait.
        /// </summary>
        bool minSize = false;

        /// <summary>
        /// Vehicle marker; it exists only after InitMapFragment adds it, and ColocaAuto does
        /// nothing while it is null.
        /// </summary>
        Marker miMarkador;
        Polyline miRuta;
        Location _currentLocation;
        /// <summary>
        /// Set when the GPS dialog was already shown in iniciarGPS, so OnResume does not show the
        /// same dialog again for this instance.
        /// </summary>
        bool iniciado = false;
        Button btnCentrarOrigen;
        Button btnCentrarDestino;
        Button btnCambiaMapa;
        /// <summary>
        /// Coordinates of the selected visit, already converted to the current culture's separator,
        /// used by btnCentrarDestino_Click.
        /// </summary>
        string latDestino;
        string lonDestino;

        /// <summary>
        /// Last vehicle position as culture-formatted strings, set by ColocaAuto and used to center
        /// the map on the origin.
        /// </summary>
        string latitudOrigen;
        string longitudOrigen;

        string _movilpref;
        System.Threading.Timer _timer;
        BackgroundWorker hiloActualiza;

        #endregion

        #region drawer
        //DRAWER
        ListView mDrawerListView;
        List<NavigatorDrawerList> MenuItemList = new List<NavigatorDrawerList>();
        FragmentTransaction transaction;

        ProgressDialog _progressDialog;

        /// <summary>
        /// Refresh period of the list timer in milliseconds: 120000 ms is two minutes.
        /// </summary>
        const int interval = 120000;
        int item;

        #endregion

        #region Voz
        public TextToSpeech SpeechText {get; set;}

        #endregion

        #region ciclos de vida de la ventana

        /// <summary>
        /// Each init step depends on the one before it: InicializaLista finds btnRefresh, which
        /// InicializaContenido wires up; InicializaContenido reads the adapter list filled by
        /// dataGenerator; getOrientation needs lytLista and lytContenido from both.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            
            
            // Recuperamos las preferencias de la aplicación, definidas en el activity settings
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            // Preferences are read before base.OnCreate, and the technician name comes from the
            // "Username" key, with empty as the default.
            tecnico = preferencias.GetString("Username", "");
           

            // Debe ir antes del  base.OnCreate y SetContentView
            base.OnCreate(bundle);
            // Tab navigation mode is set before SetContentView so the tab added in
            // InicializaActionbarNavigator has a tab bar to live in.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            SetContentView(Resource.Layout.main_menu);
            // The activity is its own init listener, so OnInit is called back once the speech
            // engine is ready.
            SpeechText = new TextToSpeech(this, this);

            obtenerTamano();
            if (minSize)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            // Any failure during setup is caught and only its message kept, so the activity stays
            // open with whatever parts were already initialized.
            try
            {
                iniciarGPS();
                InicializaActionbarNavigator();
                InitMapFragment();
                cargoDatos();
                dataGenerator();
                InicializaLista();
                InicializaContenido();
                getOrientation();
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                
            }
            catch (Exception ex1)
            {
                String message1 = ex1.Message;
            }

        }
        /// <summary>
        /// The first call creates the worker and starts it; later calls start it again only if it
        /// is not currently busy, so overlapping runs are not queued.
        /// </summary>
        private void ActualizaLista() // actualiza la lista de guias por pedido
        {
            if (hiloActualiza == null)
            {
                Android.Util.Log.Debug("ACTUALIZA LISTA GUIAS", "ACTUALIZANDO LISTADO DE GUIAS");
                hiloActualiza = new BackgroundWorker();
                hiloActualiza.DoWork += hiloActualiza_DoWork;
                hiloActualiza.RunWorkerAsync();


            }
            else
            {
                if (!hiloActualiza.IsBusy)
                {
                    hiloActualiza.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// DoWork only creates the timer and returns, so the worker finishes almost at once. The
        /// timer fires immediately (due time 0) and then every interval on a pool thread,
        /// rebuilding the adapter list there and handing InicializaLista to the UI thread, because
        /// views may only be touched from it.
        /// </summary>
        private void hiloActualiza_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each run assigns a new timer to _timer; OnStop disposes whichever timer _timer holds
            // at that moment.
            _timer = new System.Threading.Timer((o) =>
            {
                dataGenerator();
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    RunOnUiThread(() =>
                    {
                        InicializaLista();
                    });

                })).Start();

            }, null, 0, interval);




        }

        private void obtenerTamano()
        {
            ISharedPreferences preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            minSize = preferencias.GetBoolean("minSize", false);
        }

        /// <summary>
        /// When GPS is off it warns the user and sets iniciado. It then builds the location client,
        /// with this activity as its connection and failure callback, and a high-accuracy request
        /// asking for fixes every 5000 ms but accepting them as often as every 1000 ms.
        /// </summary>
        private void iniciarGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);

            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }

        private void InicializaActionbarNavigator()
        {
            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            ActionBar.Tab tab = this.ActionBar.NewTab();
            tab.SetText(this.Resources.GetString(Resource.String.CheckBillActivity_Tab_Ruta));
            tab.SetIcon(Resource.Drawable.ic_action_gps);
            // Tapping the already selected tab closes the activity.
            tab.TabReselected += (sender, args) => Finish();
            ActionBar.AddTab(tab);


        }
        /// <summary>
        /// The map is configured only if the fragment returned one. On the first call no vehicle
        /// marker exists yet, so one is placed at fixed default coordinates with the unit title
        /// from the "Movil" key of the "UserPreferences" file, and the camera moves there at zoom
        /// 15.
        /// </summary>
        private void InitMapFragment()
        {

            _mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);

            map = _mapFragment.Map;

            ISharedPreferences preferences = GetSharedPreferences("UserPreferences", FileCreationMode.Private);
            _movilpref = preferences.GetString("Movil", "");
            if (map != null)
            {
                map.UiSettings.ZoomControlsEnabled = true;
                map.UiSettings.CompassEnabled = true;
                map.MapType = GoogleMap.MapTypeNormal;
                map.TrafficEnabled = false;
                if (miMarkador == null)
                {
                    MarkerOptions _miMarkador = new MarkerOptions();
                    _miMarkador.SetPosition(new LatLng(-33.3222044, -70.7216838));
                    _miMarkador.SetTitle(_movilpref);
                    _miMarkador.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.ruta));
                    miMarkador = map.AddMarker(_miMarkador);
                    MapCamera(new LatLng(-33.3222044, -70.7216838), 15);
                }
                else
                {
                    // When a marker already exists, it is replaced using _currentLocation, the
                    // last fix stored by OnLocationChanged.
                    ColocaAuto(_currentLocation);


                }
            }


        }

        /// <summary>
        /// Animates the camera so that it centers on the point at the given zoom level; callers use
        /// 15 for the overview and 20 for a close-up.
        /// </summary>
        private void MapCamera(LatLng latlng, int intZoom)
        {
            CameraUpdate camara = CameraUpdateFactory.NewLatLngZoom(latlng, intZoom);
            map.AnimateCamera(camara);
        }

        private void CreaRuta(LatLng PuntosDestino)
        {
            PolylineOptions _miRuta = new PolylineOptions();

            Random random = new Random();
            LatLng Punto01 = new LatLng(Convert.ToDouble(latitudDestino), Convert.ToDouble(longitudDestino));
            LatLng Punto02 = PuntosDestino;
            _miRuta.Add(Punto01);
            _miRuta.Add(Punto02);
            _miRuta.Geodesic(true);

            Polyline polyline = map.AddPolyline(_miRuta);

            // Alpha 255 keeps the line opaque; each RGB channel draws from 0 to 255, because
            // Next(256) excludes its upper bound.
            polyline.Color = Color.Argb(255, random.Next(256), random.Next(256), random.Next(256));
            polyline.Width = 5;

        }

        /// <summary>
        /// Removes the old vehicle marker and adds a new one at the fix, and stores the position
        /// both as origin and as the route start.
        /// </summary>
        private void ColocaAuto(Location location)
        {
            if (miMarkador != null)
            {
                miMarkador.Remove();
                latitudOrigen = location.Latitude.ToString();
                longitudOrigen = location.Longitude.ToString();
                latitudDestino = location.Latitude.ToString();
                longitudDestino = location.Longitude.ToString();
                LatLng _miMarkador = new LatLng(location.Latitude, location.Longitude);
                MarkerOptions _MiAuto = new MarkerOptions();
                _MiAuto.SetPosition(_miMarkador);
                _MiAuto.SetTitle(_movilpref);

                // Bearings strictly between 90 and 270 degrees get the rear-view icon, for example
                // 180; 45, 300 and exactly 90 or 270 get the other icon. The marker is then
                // rotated by the bearing.
                if (location.Bearing > 90 && location.Bearing < 270)
                {
                    _MiAuto.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.camion_espalda));
                }
                else
                {
                    _MiAuto.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.camionsindesp));
                }
                _MiAuto.InvokeRotation(location.Bearing);
                miMarkador = map.AddMarker(_MiAuto);

            }


        }


        /// <summary>
        /// Called again on refresh, on resume and from the timer, so it builds a fresh view adapter
        /// over the current adapter list each time.
        /// </summary>
        private void InicializaLista()
        {

             mDrawerListView = (ListView)FindViewById(Resource.Id.menu_listview);

            billsListViewAdapter = new BillsListViewAdapter(this, adapter);
            inputSearch = FindViewById<EditText>(Resource.Id.bills_search_bar);
            lytLista = FindViewById<LinearLayout>(Resource.Id.lytListView);
            btnRefresh = FindViewById<Button>(Resource.Id.btnRefresh);

            mDrawerListView.Adapter = billsListViewAdapter;
            // Detaching before attaching keeps exactly one SelectItem and one search handler on
            // each view, however often this method runs.
            mDrawerListView.ItemClick -= SelectItem;
            mDrawerListView.ItemClick += SelectItem;
            inputSearch.TextChanged -= InputSearchOnTextChanged;
            inputSearch.TextChanged += InputSearchOnTextChanged;

        }

        /// <summary>
        /// Moves the existing vehicle marker to the client's last known location and centers there;
        /// with no known location, nothing changes.
        /// </summary>
        private void establecerMarker()
        {
            Location lastLocation = mLocationClient.LastLocation;
            if (lastLocation != null)
            {
                miMarkador.Position = new LatLng(lastLocation.Latitude, lastLocation.Longitude);
                MapCamera(new LatLng(lastLocation.Latitude, lastLocation.Longitude), 15);
            }
        }

        /// <summary>
        /// Called by the LocationClient after Connect in OnStart; continuous updates are requested
        /// only while mUpdatesRequested is true, which it is by default.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            establecerMarker();

            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }
        #endregion

        /// <summary>
        /// Connecting here pairs with Disconnect in OnStop. The announcement context is set to Ruta
        /// before the speech receiver is registered.
        /// </summary>
        protected override void OnStart()
        {   
            base.OnStart();
            mLocationClient.Connect();
            BroadCastAnuncios.anuncios = ActividadesAnuncios.Ruta;
            iniciarAnuncios();
        }

        /// <summary>
        /// Reloads visits from the database and rebinds the list. The toast shows whether or not
        /// the database exists.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            dataGenerator();
            InicializaLista();
            
                Toast.MakeText(this, "Lista Actualizada", ToastLength.Long).Show();
           
            
            
        }


        /// <summary>
        /// Marks the visit whose title is at index 1 of the model as received, with state "0" and a
        /// timestamp formatted as "yyyyMMdd HH:mm". The same values go into TBT_OUT tagged "Rec",
        /// but only if the update succeeded. Exceptions are swallowed, and the finally block always
        /// closes the connection and sends the pending outgoing messages for the stored idMobile.
        /// </summary>
        private void GuiasRecibidas(BillModel billModel)
        {
            fsqlite = new Parser.FunctionSqLite();
            retail = new Parser.Retail();

            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {

                    String nro_informe = billModel.getTitle(1);
                    String estado = "0";
                    String fechaRecibe = DateTime.Now.ToString("yyyyMMdd HH:mm");
                    string[] parametros = { nro_informe, estado, fechaRecibe };
                    string[] campos = { "@nro_guia", "@estado", "@fechaRecibido" };

                    if (retail.UpdateRecibeGuia(sqlConn, parametros, campos))
                    {
                        retail.InsertaData(sqlConn, parametros, campos, "TBT_OUT", "Rec");
                    }
                    else
                    {
                        showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                    }

                }
                catch (Exception)
                {
                    
                }
                


                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    string idMobile = preferencias.GetString("idMobile", "");
                    COM_ProcessMessagesOUT procesaSqlite = new COM_ProcessMessagesOUT();
                    procesaSqlite.EnviarListaMensajes(idMobile, this);
                }

            }
           
        }

        /// <summary>
        /// A new dialog is built on each call; its Aceptar button only closes it.
        /// </summary>
        void showDialogResponse(string message, string title = "")
        {

            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) => { });
            _alertDialog.Show();

        }


        /// <summary>
        /// Binds the detail views and the button handlers, then, if any visit was loaded, shows the
        /// first one, which is the newest because dataGenerator orders by ID descending. btnRefresh
        /// must already have been found by InicializaLista.
        /// </summary>
        private void InicializaContenido()
        {

            lbGuia = FindViewById<TextView>(Resource.Id.line_a);
            lbDir = FindViewById<TextView>(Resource.Id.lbDir);
            lbFechaE = FindViewById<TextView>(Resource.Id.lbFechaE);

            txtNumInformeTecnico = FindViewById<TextView>(Resource.Id.txtNumInformeTecnico);
            txtCliente = FindViewById<TextView>(Resource.Id.txtCliente);
            txtSolucion = FindViewById<TextView>(Resource.Id.txtSolucion);
            txtFecha = FindViewById<TextView>(Resource.Id.txtFecha);
            txtTrabajo = FindViewById<TextView>(Resource.Id.txtTrabajo);
            txtRegion = FindViewById<TextView>(Resource.Id.txtRegion);
            txtComuna = FindViewById<TextView>(Resource.Id.txtComuna);
            txtDireccion = FindViewById<TextView>(Resource.Id.txtDireccion);
            txtPatente = FindViewById<TextView>(Resource.Id.txtPatente);
            txtNumMovil = FindViewById<TextView>(Resource.Id.txtNumMovil);
            txtMarca = FindViewById<TextView>(Resource.Id.txtMarca);
            txtModelo = FindViewById<TextView>(Resource.Id.txtModelo);

            item_icon = FindViewById<ImageView>(Resource.Id.line_icon);
            btnIngresarGuia = FindViewById<Button>(Resource.Id.btnIngresarGuia);
            btnIngresarGuia.Click += btnIngresarGuia_Click;
            lytContenido = FindViewById<LinearLayout>(Resource.Id.content);

            btnIngresarGuia.Text = "Ver Visita";
            // The Click handler is added here without first being removed, so this method must run
            // only once; OnCreate is its only caller.
            btnRefresh.Click += btnRefresh_Click;

            if (adapter.Count() > 0)
            {
                SendDataToContainer(adapter[0]);
            }

        }

        /// <summary>
        /// Opens VisitaTecnico for the visit shown in the detail pane, passing its report number
        /// together with the task and AFI values; nothing happens when billStatus is "40".
        /// </summary>
        private void btnIngresarGuia_Click(object sender, EventArgs e)
        {

            if (billStatus != "40")
            {
                Intent intentMapActivity = new Intent(this, typeof(VisitaTecnico));

                intentMapActivity.PutExtra("TipoTarea", myTarea);
                intentMapActivity.PutExtra("myAFI", myAFI);
                intentMapActivity.PutExtra("NumInformeTecnico", txtNumInformeTecnico.Text);
                intentMapActivity.PutExtra("pagina", "ConsultarGuia");
                this.StartActivity(intentMapActivity);
            }
        }

        private void btnCentrarOrigen_Click(object sender, EventArgs e)
        {
            MapCamera(new LatLng(Convert.ToDouble(latitudOrigen), Convert.ToDouble(longitudOrigen)), 20);
        }
        private void btnCentrarDestino_Click(object sender, EventArgs e)
        {
            MapCamera(new LatLng(Convert.ToDouble(latDestino), Convert.ToDouble(lonDestino)), 20);
        }
        #region 
        /// <summary>
        /// Reloads the list and the detail pane on each return to the foreground and registers the
        /// speech receiver again after OnPause. The GPS warning is repeated only if the one in
        /// iniciarGPS was not already shown.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                dataGenerator();
                InicializaLista();
                iniciarAnuncios();
                refreshContainer();
                _locationManager = (LocationManager)GetSystemService(Context.LocationService);
                if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider)&& (!iniciado))
                {
                    showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
                }


            }
            catch (Exception ex1)
            {
                String message1 = ex1.Message;
            }
        }

        /// <summary>
        /// Stops location updates and the periodic list refresh while the activity is not visible.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
            if (_timer != null)
            {
                _timer.Dispose();
            }
        }

        /// <summary>
        /// The null check prevents registering the receiver twice, since both OnStart and OnResume
        /// call this; OnPause unregisters it and clears hablar so it can be registered again.
        /// </summary>
        private void iniciarAnuncios()
        {
            if (hablar != null) return;
            IntentFilter filtro = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filtro.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, filtro);
        }


        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            getOrientation();
        }
        /// <summary>
        /// In landscape, the list takes a fixed width of 270 pixels beside the visible detail pane.
        /// In portrait, the detail pane is hidden and the list fills the screen. This method also
        /// brings the list back after SendDataToContainer has collapsed it.
        /// </summary>
        public void getOrientation()
        {
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(270, LinearLayout.LayoutParams.MatchParent);
            LinearLayout.LayoutParams layoutParamsPhone = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            // Checks the orientation of the screen
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = layoutParams;

                lytContenido.Visibility = ViewStates.Visible;
            }
            else
            {
                lytContenido.Visibility = ViewStates.Gone;
                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = layoutParamsPhone;
            }
        }

        /// <summary>
        /// Reloads the visit whose number is shown in lbGuia, taking the row with the latest
        /// HORA_FIN, and refreshes its address, date and map marker. This method also replaces the
        /// adapter list with an empty one. An empty result makes Rows[0] throw, which the catch
        /// logs.
        /// </summary>
        private void refreshContainer()
        {

            adapter = new List<BillModel>();
            fsqlite = new Parser.FunctionSqLite();
            retail = new Parser.Retail();

            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    
                    // Single quotes in the number are doubled before it is placed in the SQL text;
                    // a value such as A'B becomes A''B, so it stays inside the string literal.
                    String sql = "SELECT V.NUM_INFORME, C.DESCRIPCION AS CLIENTE, S.DESCRIPCION AS SOLUCION, V.TIPO_TRABAJO, R.REG_NOMBRE AS REGION, V.COMUNA, V.DIRECCION, V.PATENTE, V.NUM_MOVIL, V.MARCA, V.MODELO, V.HORA_FIN, V.INFORME_ESTADO, strftime('%Y%m%d %H:%M', V.FECHA_FIN) AS ot_FechaSol, V.LATITUD AS ot_Latitud, V.LONGITUD AS ot_Longitud "
                        + "FROM WTC_VISITA_TECNICA V "
                        + "INNER JOIN WTC_CLIENTES C ON C.ID = V.NOMBRE_CLIENTE "
                        + "INNER JOIN TBT_REGIONES R ON R.ID = V.REGION "
                        + "INNER JOIN WTC_SOLUCION S ON S.ID = V.TIPO_SOLUCION "
                        + "WHERE NUM_INFORME = '" + (lbGuia.Text ?? "").Replace("'", "''") +"' "
                        + "ORDER BY HORA_FIN DESC";
                    DataTable dataTable = fsqlite.ExecuteCommandReturn(sqlConn, sql);

                    if (dataTable != null)
                    {

                        int i = 0;

                            #region Datos de la Direccion

                            if (dataTable.Rows[i]["INFORME_ESTADO"].ToString() != null && dataTable.Rows[i]["INFORME_ESTADO"].ToString() != "")
                            {
                                // DataTable column lookup falls back to a case-insensitive match,
                                // so "Direccion" finds the DIRECCION column.
                                if (dataTable.Rows[i]["Direccion"].ToString() !=null && dataTable.Rows[i]["Direccion"].ToString() != "")
                                {
                                    this.lbDir.Text = dataTable.Rows[i]["Direccion"].ToString();
                                }
                                else
                                {
                                    this.lbDir.Text = "Dirección no Informada";
                                }
                                #region Datos de la FechaEntrega
                                // ot_FechaSol comes from strftime as "yyyyMMdd HH:mm". The
                                // substrings at 0–3, 4–5 and 6–7 are year, month and day; 9–13 is
                                // the time, after the space at 8. Together they become "yyyy/MM/dd
                                // HH:mm". A non-empty value shorter than 14 characters would
                                // throw.
                                String year, month, day;
                                String fechaEntrega = dataTable.Rows[i]["ot_FechaSol"].ToString();
                                if(fechaEntrega.Length>0)
                                {
                                    year = fechaEntrega.Substring(0, 4);
                                    month = fechaEntrega.Substring(4, 2);
                                    day = fechaEntrega.Substring(6, 2);
                                    string hora = fechaEntrega.Substring(9, 5);
                                    string fechaformateada = year + "/" + month + "/" + day+" "+hora;

                                    this.lbFechaE.Text = fechaformateada;
                                }
                                #endregion

                            }
                            else
                            {
                                this.lbDir.Text = "Dirección no Informada";
                                this.lbFechaE.Text = "No Informada";
                            }
                            #endregion


                            if (billStatus != "40")
                            {
                                btnIngresarGuia.Text = "Modificar Orden";
                            }
                            string latitud = dataTable.Rows[i]["ot_Latitud"].ToString();
                            string longitud = dataTable.Rows[i]["ot_Longitud"].ToString();
                            latitud = latitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                            longitud = longitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                            if (latitud != "" && longitud != "")
                            {
                                ShowInfoMap(latitud, longitud, this.lbGuia.Text);
                            }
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
        /// Unregisters the speech receiver. If it was never registered, the exception is caught and
        /// ignored, and hablar is left as it was.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                UnregisterReceiver(hablar);
                hablar = null;
            }
            catch (Exception ex1)
            {
                String message1 = ex1.Message;
            }
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        Intent CreateIntent()
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("Imagen/*");
            return intent;
        }

        /// <summary>
        /// Home either restores the list (when it was hidden after a row was picked in portrait) or
        /// closes the activity; other items fall through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Android.Net.ConnectivityManager conn = (Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService);
            int id = item.ItemId;

           
            if (id == Android.Resource.Id.Home)
            {
                if (lytLista.Visibility== ViewStates.Gone)
                {
                    getOrientation();
                }
                else
                {
                    Finish();
                }
                
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

    

        /// <summary>
        /// Shows the progress dialog, then has a worker thread post onSuccessfulLogOut back to the
        /// UI thread. The UI work runs only after the dialog has been shown.
        /// </summary>
        private void loggOffWithThread()
        {
            try
            {
                _progressDialog = new ProgressDialog(this);
                _progressDialog.SetMessage("Cerrando Sesión, por favor espere...");
                _progressDialog.Show();
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    RunOnUiThread(() =>
                    {
                        onSuccessfulLogOut();
                    });

                })).Start();

            }
            catch (Exception ex1)
            {
                String message1 = ex1.Message.ToString();
            }
        }

        private void onSuccessfulLogOut()
        {
            CleanSharedPreference();
            _progressDialog.Dismiss();
            StartActivity(typeof(Login));
        }
        /// <summary>
        /// Blanks the five stored session keys in the default preferences; Commit writes them
        /// synchronously.
        /// </summary>
        void CleanSharedPreference()
        {

            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
            editor.PutString("Username", "");
            editor.PutString("Password", "");
            editor.PutString("Movil", "");
            editor.PutString("idMobile", "");
            editor.PutString("Empresa", "");
            editor.Commit();
        }
        #endregion
         
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        /// <summary>
        /// Queued speech (QueueMode.Add) waits for any current utterance to finish instead of
        /// cutting it off; an empty parameter map is passed.
        /// </summary>
        public void Hablar(string mensajeHablar)
        {
            if (puedeHablar)
            {
                Dictionary<string, string> hashHablar = new Dictionary<string, string>();
                SpeechText.Speak(mensajeHablar, QueueMode.Add, hashHablar);
            }
        }

        #region TTS
        public void OnInit(OperationResult status)
        {

        }

        /// <summary>
        /// The vehicle marker is moved to the fix and the camera follows only when centrarMapa is
        /// set. The fix is then kept in _currentLocation and ColocaAuto replaces the marker with
        /// one that reflects the bearing.
        /// </summary>
        public void OnLocationChanged(Location p0)
        {
            if (miMarkador!=null)
            {
                 miMarkador.Position = new LatLng(p0.Latitude, p0.Longitude);
                if (centrarMapa)
                {
                    MapCamera(new LatLng(p0.Latitude, p0.Longitude), 15);
                }
            }
           
            _currentLocation = p0;
            ColocaAuto(_currentLocation);
        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        #endregion

        /// <summary>
        /// Toggles between satellite and normal map types. The button label always names the mode
        /// that the next tap will switch to.
        /// </summary>
        private void btnCambiaMapa_Click(object sender, EventArgs e)
        {
            if (!satelital)
            {
                map.MapType = GoogleMap.MapTypeSatellite;
                btnCambiaMapa.Text = "Mapa";
                satelital = true;
            }
            else
            {
                map.MapType = GoogleMap.MapTypeNormal;
                btnCambiaMapa.Text = "Satelital";
                satelital = false;
            }
        }

        /// <summary>
        /// The clicked row is read through the adapter attached to the clicked ListView, using the
        /// click position.
        /// </summary>
        private void SelectItem(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            if (adapter != null)
            {
                BillModel billModel = ((BillsListViewAdapter)(sender as ListView).Adapter).getObject(e.Position);
                SendDataToContainer(billModel);
            }
        }

        /// <summary>
        /// Runs the parser's load step before dataGenerator reads the visit table in OnCreate; the
        /// idMobile value read here is not passed to it.
        /// </summary>
        private void cargoDatos()
        {
            string idMobile = preferencias.GetString("idMobile", "");
            Parser.RetailParser retailParser = new Parser.RetailParser();
            retailParser.CargarInformacion();
        
        }


        /// <summary>
        /// The map is cleared first so that the previous visit's marker and route disappear. lbGuia
        /// is set before the query, because refreshContainer later reads the visit number from it.
        /// The row with the highest ID is shown.
        /// </summary>
        private void SendDataToContainer(BillModel billModel)
        {
            LimpiaMapa();
            lbGuia.Text = (billModel.getTitle(1));
            item_icon.SetImageResource(billModel.getIcon());

            fsqlite = new Parser.FunctionSqLite();
            retail = new Parser.Retail();

            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    String sql = "SELECT V.NUM_INFORME, C.DESCRIPCION AS CLIENTE, S.DESCRIPCION AS SOLUCION, V.TIPO_TRABAJO, R.REG_NOMBRE AS REGION, V.COMUNA, V.DIRECCION, V.PATENTE, V.NUM_MOVIL, V.MARCA, V.MODELO, V.FECHA_FIN, V.LATITUD, V.LONGITUD "
                    + "FROM WTC_VISITA_TECNICA V "
                    + "INNER JOIN WTC_CLIENTES C ON C.ID = V.NOMBRE_CLIENTE "
                    + "INNER JOIN TBT_REGIONES R ON R.ID = V.REGION "
                    + "INNER JOIN WTC_SOLUCION S ON S.ID = V.TIPO_SOLUCION "
                    + "WHERE NUM_INFORME = '" + (billModel.getTitle(1) ?? "").Replace("'", "''") + "' "
                    + "ORDER BY V.ID DESC";
                    DataTable dataTable = fsqlite.ExecuteCommandReturn(sqlConn, sql);

                    if (dataTable != null)
                    {
                        int i = 0;
                        String numInforme = dataTable.Rows[i]["NUM_INFORME"].ToString();
                        txtNumInformeTecnico.Text = dataTable.Rows[i]["NUM_INFORME"].ToString();
                        txtCliente.Text = dataTable.Rows[i]["CLIENTE"].ToString();
                        txtSolucion.Text = dataTable.Rows[i]["SOLUCION"].ToString();
                        txtTrabajo.Text = dataTable.Rows[i]["TIPO_TRABAJO"].ToString();
                        txtRegion.Text = dataTable.Rows[i]["REGION"].ToString();
                        txtComuna.Text = dataTable.Rows[i]["COMUNA"].ToString();
                        txtDireccion.Text = dataTable.Rows[i]["DIRECCION"].ToString();
                        txtPatente.Text = dataTable.Rows[i]["PATENTE"].ToString();
                        txtNumMovil.Text = dataTable.Rows[i]["NUM_MOVIL"].ToString();
                        txtMarca.Text = dataTable.Rows[i]["MARCA"].ToString();
                        txtModelo.Text = dataTable.Rows[i]["MODELO"].ToString();
                        txtFecha.Text = dataTable.Rows[i]["FECHA_FIN"].ToString();
                        ot_latitud = dataTable.Rows[i]["LATITUD"].ToString();
                        ot_longitud = dataTable.Rows[i]["LONGITUD"].ToString();

                        // The marker and route are placed only when both coordinates are present;
                        // the converted strings are also kept in latDestino and lonDestino for
                        // centering.
                        if (!string.IsNullOrEmpty(ot_latitud) && !string.IsNullOrEmpty(ot_longitud))
                        {
                            ot_latitud = ot_latitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                            ot_longitud = ot_longitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                            latDestino = ot_latitud;
                            lonDestino = ot_longitud;
                            colocarMarker(ot_latitud, ot_longitud, numInforme);
                        }
                        
                    }
                    else
                    {
                        txtPatente.Text = "";
                        txtCliente.Text = "";
                        txtDireccion.Text = "";
                        txtFecha.Text = "";
                        LimpiaMapa();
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


            // In portrait, a detail view replaces the list: the list gets zero width and is
            // hidden, and Home restores it through getOrientation.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                lytLista.LayoutParameters = layoutParams;
                lytContenido.Visibility = ViewStates.Visible;
                lytLista.Visibility = ViewStates.Gone;
            }

        }

        private void ReStartMap()
        {
            if (map != null)
            {
                String latitud = "-33.3222044";
                String longitud = "-70.7216838";

                latitud = latitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                longitud = longitud.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);

                CameraUpdate camera = CameraUpdateFactory.NewLatLng(new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud)));
                CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                map.MoveCamera(camera);
                map.AnimateCamera(zoom);
            }
        }

        /// <summary>
        /// Adds the visit marker titled with the report number (an empty title when it is null),
        /// zooms in to 20, and draws the route from the vehicle to it.
        /// </summary>
        private void colocarMarker(String latitud, String longitud, String ot)
        {
            MarkerOptions _miMarkador = new MarkerOptions();
            _miMarkador.SetPosition(new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud)));
            _miMarkador.SetTitle(ot ?? "");
            _miMarkador.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.OTDetalle));

            map.AddMarker(_miMarkador);
            LatLng latlng = new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud));
            MapCamera(latlng, 20);
            CreaRuta(latlng);

        }

        private void LimpiaMapa()
        {
            if (map != null)
            {

                map.Clear();
            }
        }

        /// <summary>
        /// Adds the visit marker at the given culture-formatted coordinates and centers on it. The
        /// camera move is instant, then the zoom to 15 is animated. Nothing happens when the map is
        /// unavailable.
        /// </summary>
        private void ShowInfoMap(string lat, string lon, string title)
        {
            if (map != null)
            {

                BitmapFactory.Options opciones = new BitmapFactory.Options();
                opciones.InJustDecodeBounds = true;
                MarkerOptions _miMarkador = new MarkerOptions();
                LatLng latLng = new LatLng(Convert.ToDouble(lat), Convert.ToDouble(lon));

                _miMarkador.SetTitle(title);
                _miMarkador.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.OTDetalle));
                _miMarkador.SetPosition(latLng);
                map.AddMarker(_miMarkador);
                CameraUpdate camera = CameraUpdateFactory.NewLatLng(latLng);
                CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                map.MoveCamera(camera);
                map.AnimateCamera(zoom);


            }
        }
        

        #region buscador

        /// <summary>
        /// An empty search box first resets the adapter to its full data. The filter then always
        /// runs with the current text, including the empty text.
        /// </summary>
        private void InputSearchOnTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            //Reset Data only in case empty
            if (inputSearch.Text.Length == 0)
                billsListViewAdapter.resetData();

            billsListViewAdapter.Filter.InvokeFilter(inputSearch.Text);
        }
        #endregion

        /// <summary>
        /// Rebuilds the adapter list from every visit, newest ID first, with each row joined to its
        /// client name. The list stays empty if the database is missing or the query returns null.
        /// </summary>
        private void dataGenerator()
        {
            adapter = new List<BillModel>();

            fsqlite = new Parser.FunctionSqLite();
            retail = new Parser.Retail();

            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                
                try
                {
                        String sql = "SELECT V.NUM_INFORME, C.DESCRIPCION AS CLIENTE, V.TIPO_TRABAJO, V.PATENTE, V.INFORME_ESTADO "
                            + "FROM WTC_VISITA_TECNICA V "
                            + "INNER JOIN WTC_CLIENTES C ON C.ID = V.NOMBRE_CLIENTE "
                            + "ORDER BY V.ID DESC";

                        DataTable dataTable = fsqlite.ExecuteCommandReturn(sqlConn, sql);
                        if (dataTable != null)
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                
                                    int icon = Resource.Drawable.ruta;
                                    String title = dataTable.Rows[i]["NUM_INFORME"].ToString();
                                    String origen = dataTable.Rows[i]["CLIENTE"].ToString();
                                    String destino = dataTable.Rows[i]["TIPO_TRABAJO"].ToString();
                                    String fecha = dataTable.Rows[i]["PATENTE"].ToString();
                                    // Arguments in order: icon, report number as title, client as
                                    // origin, plate in the fecha slot, and work type in the
                                    // destino slot.
                                    adapter.Add(new BillModel(icon, title, origen, fecha, destino));
                                
                            }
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
    }



}
