/*
 * Shows the pending dispatches from a local SQLite database as a searchable list beside a Google
 * map, and tracks the device with a location client that redraws a truck marker on each fix.
 * llenarLista reads the WTC_DESPACHOS rows into listaLugares, which an AdapterList displays, and a
 * timer started from a background worker reloads them every two minutes. Places the user taps or
 * shows all get markers and are flagged Seleccionado, and btnCrearRuta_Click sends the flagged
 * places that have coordinates, sorted by Secuencia, to BuscadorLocalizacion on a worker thread
 * before drawing the returned legs as polylines on the UI thread. Announcements are read one at a
 * time from the Anuncio table, scrolled in a TextView, and then marked processed. OnCreate runs
 * its setup in a fixed order because later steps use the list, map and views that earlier steps
 * create.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Util;
using System.Data;
using System.Threading;
using Android.Graphics;
using System.Globalization;
using ConeccionesExternas;
using BusinessEntities;
using ParserSQL;
using Mono.Data.Sqlite;
using Android.Preferences;
using Android.Views.InputMethods;
using Android.Speech.Tts;
using Android.Views.Animations;
using Android.Text.Style;
using Android.Text;

using System.Reflection.Emit;
using LogLibreria;


namespace ObvaRia
{
    /// <summary>
    /// Because orientation and screen size are listed as handled changes, rotating the device does
    /// not recreate the activity; OnConfigurationChanged re-applies the layout instead.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Rutas", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Rutas : Activity, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// Database name passed to every FunctionSqLite existence check and open call in this
        /// class.
        /// </summary>
        static string dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// Replaced with a new instance by llenarLista and guardarLatLng; every other query method
        /// uses whichever instance was stored last.
        /// </summary>
        FunctionSqLite fsqlite;
        Retail retail;
        /// <summary>
        /// Shared by all query methods, including obtenerAnuncio, which runs on a worker thread;
        /// each method overwrites it on open and closes it before returning.
        /// </summary>
        SqliteConnection sqlConn;

        //Variables Mapa
        GoogleMap map;
        /// <summary>
        /// Created and registered in iniciarAnuncios from OnResume, and unregistered in OnPause.
        /// </summary>
        private BroadCastAnuncios anuncios;

        //Variables Localizacion
        private Location _currentLocation;
        /// <summary>
        /// Assigned in both iniciarGPS and OnResume, and only used to ask whether the GPS provider
        /// is enabled.
        /// </summary>
        LocationManager _locationManager;

        string _locationProvider;
        /// <summary>
        /// Read from the "Movil" key of the UserPreferences file and used as the title of the truck
        /// marker.
        /// </summary>
        string _movilpref;


        /// <summary>
        /// Created in iniciarGPS with this activity as its connection, failure and location
        /// callbacks; connected in OnStart and disconnected in OnStop.
        /// </summary>
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;

        private Button btnCrearRuta;
        private Button btnMostrarTodos;
        private Button btnLimpiar;
        private Button btnIngresarGuia;

        /// <summary>
        /// Rebuilt as a new list by every llenarLista call, so any adapter built on the old list
        /// has to be recreated afterwards, as OnResume and the timer tick do.
        /// </summary>
        private List<Lugar> listaLugares;
        private ListView lstLugares;

        private AdapterList listaAdapter;
        private ProgressDialog dialogo;
        /// <summary>
        /// The truck marker. It stays null when the map fragment returns no map, and ColocaAuto
        /// replaces it with a new marker object on each fix.
        /// </summary>
        private Marker miMarkador;

        private BuscadorLocalizacion localizacion;

        private EditText edtBuscar;

        /// <summary>
        /// Checked in OnConnected; while true, connecting the client also starts periodic location
        /// updates.
        /// </summary>
        bool mUpdatesRequested = true;
        bool focus = true;
        bool isPrimeraApertura = true;
        /// <summary>
        /// Adding the first tab fires its TabSelected event immediately; this flag lets that first
        /// event pass, and any later select or reselect of that tab finishes the activity.
        /// </summary>
        bool isPrimeraApertura2 = true;

        //INICIO ORIENTACION TABLET
        int posicionSeleccionada = -1;
        private LinearLayout lytContenido;
        private LinearLayout lytLista;
        //FIN ORIENTACION TABLET


        //ActionBar
        private ActionBar bar;
        /// <summary>
        /// Read from the default shared preferences key "minSize"; when true OnCreate locks the
        /// activity to portrait.
        /// </summary>
        private bool minSize;

        //INICIO ANUNCIOS

        private TextView txtAnuncio;
        private Android.Views.Animations.Animation animacion;
        /// <summary>
        /// Allows only one announcement animation at a time; set before the worker thread starts
        /// and cleared in Animation_AnimationEnd.
        /// </summary>
        private bool mostrandoAnuncios;

        private Android.App.AlertDialog.Builder builder;
        private Android.App.AlertDialog _alertDialog;
        public TextToSpeech SpeechText { get; set; }
        /// <summary>
        /// Set when iniciarGPS already showed the GPS dialog during creation, so the OnResume check
        /// that follows does not stack a second one; cleared when the user taps Aceptar.
        /// </summary>
        private bool iniciado;
        /// <summary>
        /// mostrarAnuncio(string) only speaks its message while this is true.
        /// </summary>
        bool puedeHablar;
        //FIN ANUNCIOS

        //GPS AUTOMATICO
        private bool centrarMapa;


        /// <summary>
        /// The order matters: the location client must exist before OnStart connects it,
        /// listaLugares must be filled before inicializarElementos builds the adapter, and
        /// getOrientation needs the layouts that inicializarElementos looks up.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {


            base.OnCreate(bundle);

            // Tab navigation has to be on before InicializaActionbarNavigator adds the two tabs.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            SetContentView(Resource.Layout.rutas_scroll_main);

            // This activity is also the TextToSpeech init listener, whose OnInit callback is
            // empty.
            SpeechText = new TextToSpeech(this, this);

            obtenerTamano();
            if (minSize)
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }


            // Create your application here
            InicializaActionbarNavigator();
            iniciarGPS();
            inicializarMapa();
            llenarLista();



            inicializarElementos();

            //ACTUALIZA RUTA
            getOrientation();


            // Starts the periodic reload of the list in addition to the llenarLista call above.
            ActualizaLista();

 
            // Keeps the soft keyboard closed on entry, even though the search box is on screen.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Kept in a field so OnStop can dispose it and stop the periodic reloads.
        /// </summary>
        Timer _timer;
        BackgroundWorker hiloActualiza;
        /// <summary>
        /// Reload period in milliseconds: 120000 ms is 120 seconds, i.e. two minutes.
        /// </summary>
        const int interval = 120000;
        /// <summary>
        /// Creates and subscribes the worker only once; later calls only rerun it when it is idle.
        /// Each run creates a new Timer and stores it in _timer.
        /// </summary>
        private void ActualizaLista()
        {
            if (hiloActualiza == null)
            {
                Log.Debug("ACTUALIZA LISTA RUTAS", "ACTUALIZANDO LISTADO DE RUTAS");
                hiloActualiza = new BackgroundWorker();
                hiloActualiza.DoWork += hiloActualiza_DoWork;
                hiloActualiza.RunWorkerAsync();
            }
            else if (!hiloActualiza.IsBusy)
            {
                hiloActualiza.RunWorkerAsync();
            }
        }
        /// <summary>
        /// The work only creates the timer and returns, so the worker finishes almost at once. With
        /// a due time of 0 the first tick fires immediately and then every interval; each tick runs
        /// on a pool thread, starts a thread, and posts the reload to the UI thread because it
        /// touches the ListView.
        /// </summary>
        void hiloActualiza_DoWork(object sender, DoWorkEventArgs e)
        {
            _timer = new Timer(
                o =>
                {
                    new Thread(new ThreadStart(delegate
                    {
                        RunOnUiThread(() =>
                        {
                            llenarLista();
                            // A new adapter is needed because llenarLista replaced listaLugares
                            // with a new list object.
                            listaAdapter = new AdapterList(this, listaLugares);
                            lstLugares.Adapter = listaAdapter;
                        });
                    })).Start();
                }
                , null, 0, interval);
        }

        /// <summary>
        /// Queues the spoken text with QueueMode.Add, so it plays after any speech already queued.
        /// The text scrolled on screen is not this message but the oldest unprocessed row from the
        /// Anuncio table.
        /// </summary>
        public void mostrarAnuncio(string mensajeHablar)
        {
            if (puedeHablar)
            {
                Dictionary<string, string> hash = new Dictionary<string, string>();
                SpeechText.Speak(mensajeHablar, QueueMode.Add, hash);
            }

            if (!mostrandoAnuncios)
            {
                mostrandoAnuncios = true;
                // Resets the shared animation so the next StartAnimation plays it from the
                // beginning.
                animacion.Reset();
                // The database read runs off the UI thread, and only the view updates are posted
                // back with RunOnUiThread.
                new Thread(new ThreadStart(delegate
                {
                    string anuncioAMostrar = obtenerAnuncio();
                    RunOnUiThread(() =>
                    {
                        txtAnuncio.Text = anuncioAMostrar;
                        txtAnuncio.StartAnimation(animacion);
                        // RepeatCount 1 makes the animation play twice before AnimationEnd fires.
                        txtAnuncio.Animation.RepeatCount = 1;
                        // txtAnuncio.Animation is the shared animacion instance here, so the
                        // handler's unsubscribe in Animation_AnimationEnd removes this
                        // subscription and handlers do not pile up over repeated announcements.
                        txtAnuncio.Animation.AnimationEnd += Animation_AnimationEnd;
                    });
                })).Start();
            }
        }

        /// <summary>
        /// Same display path without speech; Animation_AnimationEnd calls this overload to chain
        /// the next announcement.
        /// </summary>
        public void mostrarAnuncio()
        {
            if (!mostrandoAnuncios)
            {
                mostrandoAnuncios = true;
                animacion.Reset();
                new Thread(new ThreadStart(delegate
                {
                    string anuncioAMostrar = obtenerAnuncio();
                    RunOnUiThread(() =>
                    {
                        txtAnuncio.Text = anuncioAMostrar;
                        txtAnuncio.StartAnimation(animacion);
                        txtAnuncio.Animation.RepeatCount = 1;
                        txtAnuncio.Animation.AnimationEnd += Animation_AnimationEnd;
                    });
                })).Start();
            }
        }

        /// <summary>
        /// Returns the Mensaje of the lowest-ID row with Procesado = 0, or an empty string when the
        /// database file does not exist.
        /// </summary>
        private string obtenerAnuncio()
        {
            string mensaje = "";

            string query = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";


            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    DataTable dtbl = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (dtbl != null)
                        mensaje = dtbl.Rows[0]["Mensaje"].ToString();
                }
                finally
                {
                    sqlConn.Close();
                }
            }
            return mensaje;
        }
        /// <summary>
        /// Runs the same oldest-unprocessed query to get the ID of the row just shown, then marks
        /// it processed, so the next query moves on to the following row. The ID lookup must come
        /// before the update. For example, with unprocessed IDs 4 and 7, ID 4 is marked, then 7 is
        /// shown, and the text is cleared after 7 ends.
        /// </summary>
        void Animation_AnimationEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            animacion.AnimationEnd -= Animation_AnimationEnd;
            mostrandoAnuncios = false;
            int idAnuncio = obtenerIdAnuncioMostrado();

            modificarRegistroAnuncio(idAnuncio);

            if (existenMasAnuncios())
            {
                mostrarAnuncio();
            }
            else
            {
                txtAnuncio.Text = "";
            }
        }

        /// <summary>
        /// True when the oldest-unprocessed query returns at least one row; false when there is
        /// none or the database is missing.
        /// </summary>
        private bool existenMasAnuncios()
        {
            bool existeMasAnuncios = false;

            string query = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";


            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    DataTable dtbl = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (dtbl != null && dtbl.Rows.Count > 0)
                        existeMasAnuncios = true;
                }
                finally
                {
                    sqlConn.Close();
                }
            }
            return existeMasAnuncios;
        }

        /// <summary>
        /// A parameterized update that sets Procesado to 1 for a single ID; nothing happens when
        /// the database file is missing.
        /// </summary>
        private void modificarRegistroAnuncio(int idAnuncio)
        {
            string sentencia = "Update Anuncio set Procesado = 1 where ID = @ID";


            bool existDatabase = fsqlite.ExistDataBase(dataBaseName);
            string[] param = new string[] { "@ID" };
            string[] valor = new string[] { idAnuncio.ToString() };


            if (existDatabase)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    fsqlite.ExecuteCommandNonReturn(sqlConn, sentencia, param, valor);
                }
                finally
                {
                    sqlConn.Close();
                }
            }
        }

        /// <summary>
        /// Returns -1 when the database file does not exist; otherwise it parses the ID of the
        /// first row returned.
        /// </summary>
        private int obtenerIdAnuncioMostrado()
        {
            int idAnuncioMostrado = -1;
            string query = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";


            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                DataTable dtbl = fsqlite.ExecuteCommandReturn(sqlConn, query);

                if (dtbl != null)
                {
                    idAnuncioMostrado = int.Parse(dtbl.Rows[0]["ID"].ToString());
                }

            }
            return idAnuncioMostrado;
        }

        private void obtenerTamano()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            minSize = prefs.GetBoolean("minSize", false);
        }

        /// <summary>
        /// Builds two tabs. The first finishes the activity on any select or reselect after the
        /// initial automatic selection. The second, Móvil, toggles follow mode: turning it on jumps
        /// the camera to the truck at zoom 15 and swaps in the alternate marker icon, and turning
        /// it off restores the icon.
        /// </summary>
        private void InicializaActionbarNavigator()
        {
            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);



            ActionBar.Tab tab = this.ActionBar.NewTab();
            tab.SetText(this.Resources.GetString(Resource.String.ActionBar_Rutas));
            tab.SetIcon(Resource.Drawable.icon_truck);
            // Reselect and select share the same logic, so tapping the tab again also leaves the
            // activity once the first event has passed.
            tab.TabReselected += (object sender, ActionBar.TabEventArgs args) => { if (!isPrimeraApertura2) { Finish(); } else { isPrimeraApertura2 = false; } };
            tab.TabSelected += (object sender, ActionBar.TabEventArgs args) => { if (!isPrimeraApertura2) { Finish(); } else { isPrimeraApertura2 = false; } };


            ActionBar.Tab tab2 = this.ActionBar.NewTab();
            tab2.SetText("Móvil");
            tab2.SetIcon(Resource.Drawable.GoogleMapMarkerIcon50X50);
            tab2.TabReselected += (object sender, ActionBar.TabEventArgs args) =>
            {
                if (centrarMapa)
                {
                    tab2.SetIcon(Resource.Drawable.GoogleMapMarkerIcon50X50);
                    centrarMapa = false;
                }
                else
                {
                    // MapCamera2 moves the camera instantly, without animation, so the first
                    // centring is immediate.
                    MapCamera2(miMarkador.Position, 15);
                    centrarMapa = true;
                    tab2.SetIcon(Resource.Drawable.GoogleMapMarkerIcon50X50_2);
                }
            };

            tab2.TabSelected += (object sender, ActionBar.TabEventArgs args) =>
            {
                if (centrarMapa)
                {
                    tab2.SetIcon(Resource.Drawable.GoogleMapMarkerIcon50X50);
                    centrarMapa = false;
                }
                else
                {
                    MapCamera2(miMarkador.Position, 15);
                    centrarMapa = true;
                    tab2.SetIcon(Resource.Drawable.GoogleMapMarkerIcon50X50_2);
                }
            };


            this.ActionBar.AddTab(tab);
            this.ActionBar.AddTab(tab2);
        }

        /// <summary>
        /// Tells the push handler and broadcast receiver, through their static fields, that
        /// announcements are active on the route screen. It then registers the receiver and reloads
        /// the list so dispatches changed elsewhere show up on return.
        /// </summary>
        protected override void OnResume()
        {
            ObvaRia.PushHandlerService.isAnunciosActiva = true;
            base.OnResume();
            ObvaRia.BroadCastAnuncios.anuncios = ActividadesAnuncios.Ruta;
            iniciarAnuncios();

            llenarLista();
            listaAdapter = new AdapterList(this, listaLugares);
            lstLugares.Adapter = listaAdapter;

            _locationManager = (LocationManager)GetSystemService(LocationService);

            // The GPS check repeats on each resume, so returning from settings with GPS still off
            // prompts again, unless OnCreate has just shown the dialog.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                if (!iniciado)
                {
                    showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
                }
            }
        }
        /// <summary>
        /// Resets the static announcement target so broadcasts are not routed to this screen while
        /// it is paused.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            BroadCastAnuncios.anuncios = ActividadesAnuncios.None;
            try
            {
                // The exception is caught and ignored, so a failed unregister does not crash the
                // pause.
                UnregisterReceiver(anuncios);
            }
            catch (Exception ex)
            {
                var msgExcepcion = ex.Message;
            }
        }

        /// <summary>
        /// Requests high-accuracy fixes about every 5000 ms, and accepts them as often as every
        /// 1000 ms when another client gets them sooner. The request is only used once the client
        /// connects in OnConnected.
        /// </summary>
        private void iniciarGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);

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

        /// <summary>
        /// What Aceptar does depends on the exact title text: the GPS title opens the location
        /// settings screen and clears iniciado, and any other title just dismisses the dialog.
        /// Changing that title string at a call site changes the button's behaviour.
        /// </summary>
        private void showDialogResponse(string message, string title = "")
        {
            builder = new Android.App.AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);

            _alertDialog.SetButton("Aceptar", delegate(object s, DialogClickEventArgs ev)
            {
                if (title == "Debe tener activado el GPS")
                {
                    StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                    iniciado = false;
                }
                else
                {
                    _alertDialog.Dismiss();
                }
            });

            _alertDialog.Show();
        }

        /// <summary>
        /// When the fragment has no map, nothing below runs and miMarkador stays null. On a first
        /// call miMarkador is null, so the truck starts at fixed default coordinates at zoom 15
        /// until a fix arrives.
        /// </summary>
        private void inicializarMapa()
        {
            MapFragment mapFrag = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map_rutas);
            map = mapFrag.Map;
            var prefs = GetSharedPreferences("UserPreferences", FileCreationMode.Private);
            _movilpref = prefs.GetString("Movil", "");
            if (map != null)
            {
                map.UiSettings.ZoomControlsEnabled = true;
                map.UiSettings.CompassEnabled = true;
                map.MapType = GoogleMap.MapTypeNormal;

                map.TrafficEnabled = false;

                // Only reached when a marker already exists; ColocaAuto does nothing while
                // _currentLocation is still null.
                if (miMarkador != null)
                {
                    ColocaAuto(_currentLocation);
                    MapCamera(miMarkador.Position, 15);
                }
                else
                {
                    MarkerOptions markerOpt1 = new MarkerOptions();
                    markerOpt1.SetPosition(new LatLng(-12.052908, -77.057196));
                    markerOpt1.SetTitle(_movilpref);
                    markerOpt1.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.truckmap));

                    miMarkador = map.AddMarker(markerOpt1);

                    MapCamera(new LatLng(-12.052908, -77.057196), 15);
                }
            }
        }

        /// <summary>
        /// Removes the marker and adds a new one instead of moving it, so the icon and rotation can
        /// change. Bearings strictly between 90 and 270 use the inverted truck icon: 180 is
        /// inverted, while 45 and exactly 90 use the normal one. The rotation is then set to the
        /// raw bearing in both cases. Nothing happens when the marker or location is null.
        /// </summary>
        private void ColocaAuto(Location location)
        {
            if (miMarkador != null && location != null)
            {
                miMarkador.Remove();
                LatLng latlng = new LatLng(location.Latitude, location.Longitude);


                MarkerOptions markerOpt1 = new MarkerOptions();
                markerOpt1.SetPosition(latlng);
                markerOpt1.SetTitle(_movilpref);

                if (location.Bearing > 90 && location.Bearing < 270)
                {
                    markerOpt1.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.truckmapinvert));
                }
                else
                {
                    markerOpt1.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.truckmap));
                }

                markerOpt1.InvokeRotation(location.Bearing);

                miMarkador = map.AddMarker(markerOpt1);
            }

        }

        //Metodo que llena la lista de Lugares.
        public void llenarLista()
        {
            //Instanciamos la Lista
            listaLugares = new List<Lugar>();

            // Creates fresh helpers each call and loads only dispatches with estado '40' or a null
            // estado, ordered by Secuencia.
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    //obtenemos informacion

                    String query = "SELECT WTC_DESPACHOS.nro_guia, WTC_DESPACHOS.Direccion, WTC_DESPACHOS.estado, WTC_DESPACHOS.latcli, WTC_DESPACHOS.loncli, WTC_DESPACHOS.Nombre, WTC_DESPACHOS.Rut, WTC_DESPACHOS.Secuencia, WTC_DESPACHOS.Cliente, WTC_DESPACHOS.FechaEmi FROM WTC_DESPACHOS WHERE WTC_DESPACHOS.estado = '40' OR WTC_DESPACHOS.estado isnull ORDER BY Secuencia ASC";
                    // Rows are read by column name, so these names must match the SELECT list
                    // above.
                    DataTable dtbl = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    String Cliente;
                    String Direccion;
                    LatLng latLong = null;
                    String latitud;
                    String longitud;
                    String NumeroGuia;
                    String FechaEmi;
                    if (dtbl != null)
                    {
                        for (int i = 0; i < dtbl.Rows.Count; i++)
                        {
                            Direccion = dtbl.Rows[i]["Direccion"].ToString();
                            latitud = dtbl.Rows[i]["latcli"].ToString();
                            longitud = dtbl.Rows[i]["loncli"].ToString();
                            NumeroGuia = dtbl.Rows[i]["nro_guia"].ToString();
                            // int.Parse throws on an empty or non-numeric Secuencia; the catch
                            // below then logs a generic error, and the list keeps only the rows
                            // added before the failing one.
                            int Secuencia = int.Parse(dtbl.Rows[i]["Secuencia"].ToString());
                            Cliente = dtbl.Rows[i]["Cliente"].ToString();
                            FechaEmi = dtbl.Rows[i]["FechaEmi"].ToString();

                            // Placeholder text is shown in the list instead of an empty field.
                            if (FechaEmi == "") { FechaEmi = "Sín Información"; }

                            if (Cliente == "")
                            {
                                Cliente = "Sín Información";
                            }
                            // Three cases: coordinates plus an address; coordinates without an
                            // address, stored with an empty address; and no coordinates, built
                            // with the constructor that takes no position and a placeholder
                            // address.
                            if (latitud != "" && longitud != "" && Direccion != "")
                            {
                                latitud = latitud.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                longitud = longitud.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                latLong = new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud));

                                //Creando el lugar externamente
                                Lugar aux = new Lugar(Cliente, Direccion, latLong.Latitude, latLong.Longitude, NumeroGuia, FechaEmi);

                                aux.Secuencia = Secuencia;

                                listaLugares.Add(aux);

                            }//FIN IF
                            else if (latitud != "" && longitud != "")
                            {
                                latitud = latitud.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                longitud = longitud.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                latLong = new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud));

                                //Creando el lugar externamente
                                Lugar aux = new Lugar(Cliente, "", latLong.Latitude, latLong.Longitude, NumeroGuia, FechaEmi);

                                aux.Secuencia = Secuencia;

                                listaLugares.Add(aux);
                            }
                            else
                            {
                                Direccion = "Sín Información";

                                //Creando el lugar externamente
                                Lugar aux = new Lugar(Cliente, Direccion, NumeroGuia, FechaEmi);

                                aux.Secuencia = Secuencia;

                                listaLugares.Add(aux);
                            }
                        }
                    }
                }
                catch
                {
                    LogLibreria.LogInterno logInt = new LogLibreria.LogInterno();
                    logInt.ingresarError(Errores.ErrorEnApp);
                }
                finally
                {
                    // Runs whether or not the read failed.
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Must run after llenarLista, because the first adapter is built from listaLugares.
        /// </summary>
        public void inicializarElementos()
        {
            // The scroll animation used for announcements; both mostrarAnuncio overloads reset and
            // reuse it.
            animacion = Android.Views.Animations.AnimationUtils.LoadAnimation(this, Resource.Animation.anim_texto_desplazamiento);

            localizacion = new BuscadorLocalizacion();

            btnCrearRuta = FindViewById<Button>(Resource.Id.btnCrearRuta);
            btnMostrarTodos = FindViewById<Button>(Resource.Id.btnMostrarTodos);
            btnLimpiar = FindViewById<Button>(Resource.Id.btnLimpiar);
            btnIngresarGuia = FindViewById<Button>(Resource.Id.btnIngresarGuia);

            lstLugares = FindViewById<ListView>(Resource.Id.lstLugares);
            edtBuscar = FindViewById<EditText>(Resource.Id.edtBUsqueda);

            //tablet
            lytLista = FindViewById<LinearLayout>(Resource.Id.lytLista); ;
            lytContenido = FindViewById<LinearLayout>(Resource.Id.lytContenido);

            txtAnuncio = FindViewById<TextView>(Resource.Id.anuncios);

            listaAdapter = new AdapterList(this, listaLugares);
            lstLugares.Adapter = listaAdapter;

            // Shared progress dialog; btnMostrarTodos_Click and buscarRutas replace it with new
            // instances.
            dialogo = new ProgressDialog(this);
            dialogo.Indeterminate = true;
            dialogo.SetTitle("Buscando");
            dialogo.SetMessage("Buscando  dirección por favor espere");

            edtBuscar.TextChanged += edtBuscar_TextChanger;

            lstLugares.ItemClick += lstLugares_itemClick;

            btnCrearRuta.Click += btnCrearRuta_Click;
            btnMostrarTodos.Click += btnMostrarTodos_Click;
            btnLimpiar.Click += btnLimpiar_Click;

            btnIngresarGuia.Click += btnIngresarGuia_Click;
        }

        /// <summary>
        /// Opens IngresarGuia with the guide number of the selected row, looked up through the
        /// adapter so a filtered list gives the right item; a null guide number is sent as an empty
        /// string.
        /// </summary>
        void btnIngresarGuia_Click(object sender, EventArgs e)
        {
            var adapt = lstLugares.Adapter as AdapterList;
            Lugar lu = adapt.getLugar(posicionSeleccionada);


            if (lu != null)
            {
                var guia = lu.NumeroGuia;

                Intent intent = new Intent(this, typeof(IngresarGuia));
                intent.PutExtra("guia", guia ?? "");
                StartActivity(intent);
            }
            else
            {
                Toast.MakeText(this, "Debe seleccionar una guía.", ToastLength.Short).Show();
            }
        }


        //BUSCADOR

        private void edtBuscar_TextChanger(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Clears the selection because positions change once the list is filtered. Empty text
            // restores the adapter's full data before the filter runs.
            posicionSeleccionada = -1;
            if (edtBuscar.Text.Length == 0)
            {
                listaAdapter.resetData();
            }
            listaAdapter.Filter.InvokeFilter(edtBuscar.Text);
        }

        /// <summary>
        /// Marks every loaded place as selected and drops a marker for each, then zooms out to 11
        /// around the truck. SetTabletOrientation runs right away on click, before the posted work
        /// finishes, so in portrait the map is shown while the markers are still being added.
        /// </summary>
        private void btnMostrarTodos_Click(object sender, EventArgs e)
        {
            dialogo = new Android.App.ProgressDialog(this);
            dialogo.SetMessage("Buscando Todas las direcciones");
            dialogo.Show();
            new Thread(new ThreadStart(delegate
            {
                localizacion = new BuscadorLocalizacion();
                RunOnUiThread(() =>
                {
                    ColocaAuto(_currentLocation);
                    for (int i = 0; i < listaLugares.Count(); i++)
                    {
                        Lugar actual = listaLugares.ElementAt(i);

                        listaLugares.ElementAt(i).Seleccionado = true;
                        colocarMarker(actual, i);
                    }
                    // Makes the full, now fully selected list the adapter's base data, so later
                    // searches filter from it.
                    listaAdapter.listaOriginal = listaLugares;
                    lstLugares.Adapter = listaAdapter;
                    MapCamera(miMarkador.Position, 11);
                    dialogo.Dismiss();
                });
            })).Start();
            SetTabletOrientation();
        }


        /// <summary>
        /// Clearing the map also removes the truck marker and any route lines; the next location
        /// fix redraws the truck.
        /// </summary>
        private void btnLimpiar_Click(object sender, EventArgs e)
        {
            if (map != null)
            {
                map.Clear();
            }

            foreach (Lugar item in listaLugares)
            {
                item.Seleccionado = false;
            }
        }

        /// <summary>
        /// Needs connectivity first; otherwise it shows an error dialog. It collects the selected
        /// places whose coordinates are not both 0, and clears their selection so the next route
        /// starts empty. With none found it only shows a toast.
        /// </summary>
        private void btnCrearRuta_Click(object sender, EventArgs e)
        {
            if (localizacion.checkConnectivity())
            {
                // ',' becomes '.' so the text always uses a dot as decimal separator, whatever the
                // culture: "-12,05" becomes "-12.05".
                string latitude = miMarkador.Position.Latitude.ToString().Replace(",", ".");

                string longitude = miMarkador.Position.Longitude.ToString().Replace(",", ".");

                string origin = String.Format("{0},{1}", latitude, longitude);

                String stringLugares = "";
                List<Lugar> nuevaListaLugar = new List<Lugar>();
                foreach (Lugar item in listaLugares)
                {
                    if (item.Seleccionado)
                    {
                        // A place at exactly 0,0 is treated as having no coordinates and is left
                        // out of the route.
                        if (item.Lat != 0 || item.Lng != 0)
                        {
                            stringLugares += item.Direccion + "|";
                            nuevaListaLugar.Add(item);
                            item.Seleccionado = false;
                        }
                    }
                }

                if (stringLugares != "")
                {
                    // Drops the trailing '|' separator: "A|B|" becomes "A|B".
                    stringLugares = stringLugares.Substring(0, stringLugares.Length - 1);

                    // Clears the map, then redraws only the truck and the stops on this route
                    // before requesting directions.
                    LimpiaMapa();
                    ColocaAuto(_currentLocation);
                    for (int i = 0; i < nuevaListaLugar.Count(); i++)
                    {
                        Lugar actual = nuevaListaLugar.ElementAt(i);

                        Lugar lug = new Lugar();
                        lug = actual;

                        if (lug.Lat != 0 || lug.Lng != 0)
                        {
                            colocarMarker(lug, i);
                        }
                    }
                    buscarRutas(nuevaListaLugar);
                }
                else
                {
                    Toast.MakeText(this, "Debes seleccionar al menos un cliente para crear la ruta", ToastLength.Short).Show();
                }
            }
            else
            {
                showDialogResponse("Error al intentar mostrar ruta. Verificar si existe conectividad.", "Error al intentar conectarse al servidor");
            }
            // In portrait this switches to the map view even when no route was made.
            SetTabletOrientation();
        }

        /// <summary>
        /// Método que limpia el mapa pero no calcula las rutas
        /// </summary>
        private void LimpiaMapa()
        {
            if (map != null)
            {
                map.Clear();
            }
        }
        /// <summary>
        /// In landscape the list gets a fixed width of 270 pixels beside the visible map content.
        /// In portrait the content is hidden and the list fills the screen.
        /// </summary>
        public void getOrientation()
        {
            LinearLayout.LayoutParams LParms = new LinearLayout.LayoutParams(270, LinearLayout.LayoutParams.MatchParent);
            LinearLayout.LayoutParams LParms2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {

                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = LParms;

                lytContenido.Visibility = ViewStates.Visible;
            }
            else
            {
                lytContenido.Visibility = ViewStates.Gone;
                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = LParms2;
            }
        }
        /// <summary>
        /// Only changes anything in portrait: true shows the map content and hides the list, and
        /// false does the reverse. In landscape both panes stay as getOrientation set them.
        /// </summary>
        public void SetTabletOrientation(bool toContainer = true)
        {
            if (toContainer)
            {
                LinearLayout.LayoutParams LParms = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    lytContenido.Visibility = ViewStates.Visible;
                    lytLista.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                LinearLayout.LayoutParams LParms2 = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    lytContenido.Visibility = ViewStates.Gone;
                    lytLista.Visibility = ViewStates.Visible;
                }
            }
        }
        /// <summary>
        /// Sorts the stops by Secuencia (OrderBy keeps equal values in input order), then reads the
        /// truck position on the UI thread before starting the worker. The directions call runs off
        /// the UI thread, and drawing is posted back; colocarInstrucciones dismisses the progress
        /// dialog.
        /// </summary>
        private void buscarRutas(List<Lugar> listaLugaresString)
        {

            IEnumerable<Lugar> sortedEnum = listaLugaresString.OrderBy(l => l.Secuencia);
            List<Lugar> nuevaListaLugar = sortedEnum.ToList();

            double latitude = miMarkador.Position.Latitude;

            double longitude = miMarkador.Position.Longitude;

            dialogo = new ProgressDialog(this);
            dialogo.SetMessage("Creando Rutas");
            dialogo.Show();

            new Thread(new ThreadStart(delegate
            {
                List<DireccionesLista> listaDirecciones = localizacion.obtenerIndicacion(nuevaListaLugar, latitude, longitude);

                RunOnUiThread(() =>
                {
                    colocarInstrucciones(listaDirecciones);
                });
            })).Start();
        }

        /// <summary>
        /// Draws one polyline for each DireccionesLista, adding the start and end point of each
        /// step in order. Inicio and Termino therefore need at least as many entries as
        /// Indicaciones. Each line gets a random opaque colour and a width of 5.
        /// </summary>
        private void colocarInstrucciones(List<DireccionesLista> direccionList)
        {
            foreach (DireccionesLista item in direccionList)
            {
                PolylineOptions polylineOpt = new PolylineOptions();
                for (int i = 0; i < item.Indicaciones.Count; i++)
                {
                    double lat1 = item.Inicio.ElementAt(i).Latitude;
                    double lon1 = item.Inicio.ElementAt(i).Longitude;
                    double lat2 = item.Termino.ElementAt(i).Latitude;
                    double lon2 = item.Termino.ElementAt(i).Longitude;
                    polylineOpt.Add(new LatLng(lat1, lon1), new LatLng(lat2, lon2));
                }
                Polyline poly = map.AddPolyline(polylineOpt);

                Random rnd = new Random();
                poly.Color = Color.Argb(255, rnd.Next(256), rnd.Next(256), rnd.Next(256));
                poly.Width = 5;

            }
            dialogo.Dismiss();
        }
        /// <summary>
        /// Resets every row currently attached to the ListView to white, then highlights the tapped
        /// row. Each row view must be a LinearLayout whose parent is the ListView.
        /// </summary>
        private void colocarHover(View view)
        {
            LinearLayout items = view as LinearLayout;
            ListView itemsParent = items.Parent as ListView;

            for (int i = 0; i < itemsParent.ChildCount; i++)
            {
                LinearLayout item = itemsParent.GetChildAt(i) as LinearLayout;
                item.SetBackgroundResource(Resource.Color.blanco);
            }
            items.SetBackgroundResource(Resource.Drawable.capsula_seleccionado);
        }
        /// <summary>
        /// Records the position, highlights the row and redraws the truck. The place is then looked
        /// up through the adapter so a filtered list maps to the right item. Places with
        /// coordinates get a marker and the camera animates to them at zoom 15; otherwise a toast
        /// explains that the address could not be located.
        /// </summary>
        private void lstLugares_itemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            posicionSeleccionada = e.Position;
            colocarHover(e.View);
            ColocaAuto(_currentLocation);
            var listAdapter = (sender as ListView).Adapter as AdapterList;
            Lugar lugar = listAdapter.getLugar(e.Position);


            if (lugar.Lat != 0 || lugar.Lng != 0)
            {
                colocarMarker(lugar, e.Position);
                MapCamera(new LatLng(lugar.Lat, lugar.Lng), 15);
            }
            else
            {
                Toast.MakeText(this, "No fue posible encontrar esta dirección. Revíse si este item posee dirección, o si esta fue bien referenciada.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Writes the place's coordinates back for its guide number through Retail.UpdateLatLng;
        /// param and valor are paired by index. Errors are logged, and the connection is closed in
        /// every case.
        /// </summary>
        private void guardarLatLng(Lugar lugar)
        {

            retail = new Retail();
            fsqlite = new FunctionSqLite();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] param = { "@latitud", "@longitud", "@nro_guia" };
                    string[] valor = { lugar.Lat.ToString(), lugar.Lng.ToString(), lugar.NumeroGuia.ToString() };

                    retail.UpdateLatLng(sqlConn, valor, param);
                }
                catch
                {
                    LogLibreria.LogInterno logInt = new LogLibreria.LogInterno();
                    logInt.ingresarError(Errores.ErrorEnApp);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Also flags the place as selected, which is what btnCrearRuta_Click later uses to pick
        /// route stops. The marker is titled with the guide number.
        /// </summary>
        private void colocarMarker(Lugar lugar, int posicion)
        {
            lugar.Seleccionado = true;

            MarkerOptions markerOpt1 = new MarkerOptions();
            markerOpt1.SetPosition(new LatLng(lugar.Lat, lugar.Lng));
            markerOpt1.SetTitle(lugar.NumeroGuia ?? "");
            markerOpt1.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marcador_lugar));

            map.AddMarker(markerOpt1);
        }

        /// <summary>
        /// Animated camera move; MapCamera2 below is the instant variant used by the Móvil tab.
        /// </summary>
        private void MapCamera(LatLng latlng, int intZoom)
        {
            CameraUpdate cameraUpdtate = CameraUpdateFactory.NewLatLngZoom(latlng, intZoom);
            map.AnimateCamera(cameraUpdtate);
        }
        private void MapCamera2(LatLng latlng, int intZoom)
        {
            CameraUpdate cameraUpdtate = CameraUpdateFactory.NewLatLngZoom(latlng, intZoom);

            map.MoveCamera(cameraUpdtate);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ab_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// In portrait map view the list is hidden, so Home brings the list back through
        /// getOrientation instead of leaving. Otherwise Home finishes the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Android.Net.ConnectivityManager connectivityManager = ((Android.Net.ConnectivityManager)GetSystemService(Context.ConnectivityService));

            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                if (lytLista.Visibility == ViewStates.Gone)
                {
                    getOrientation();
                    return true;
                }
                else
                {
                    Finish();
                    return true;
                }
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }

        }
        /// <summary>
        /// Stops location updates and the periodic list reload, and tells the push handler that
        /// announcements are no longer active.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            PushHandlerService.isAnunciosActiva = false;
            mLocationClient.Disconnect();
            _timer.Dispose();
        }

        /// <summary>
        /// Connecting triggers OnConnected, which places the marker and starts updates.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            
            mLocationClient.Connect();
        }

        /// <summary>
        /// Registers a new receiver for the BroadCastAnuncios response action with the default
        /// category; OnPause unregisters it.
        /// </summary>
        private void iniciarAnuncios()
        {
            IntentFilter filtroRespuesta = new IntentFilter(ObvaRia.BroadCastAnuncios.ACTION_RESP);
            filtroRespuesta.AddCategory(Intent.CategoryDefault);
            this.anuncios = new ObvaRia.BroadCastAnuncios();

            this.RegisterReceiver(anuncios, filtroRespuesta);
        }

        /// <summary>
        /// Called on rotation instead of recreating the activity, because of the handled changes in
        /// the Activity attribute.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            getOrientation();
        }
        /// <summary>
        /// Uses the client's last known location, if any, to place the truck and animate the camera
        /// at zoom 15; with no known location nothing changes.
        /// </summary>
        private void establecerMarker()
        {
            Location currentLocation = mLocationClient.LastLocation;
            if (currentLocation != null)
            {
                miMarkador.Position = new LatLng(currentLocation.Latitude, currentLocation.Longitude);
                MapCamera(new LatLng(currentLocation.Latitude, currentLocation.Longitude), 15);
            }
        }
        /// <summary>
        /// Positions the marker first, then starts periodic updates when mUpdatesRequested is set.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            establecerMarker();
            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {
        }

        /// <summary>
        /// Only a short toast is shown; the client is not reconnected here.
        /// </summary>
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Moves the marker, follows with the camera while centrarMapa is set, and stores the fix.
        /// ColocaAuto then replaces the marker with one rotated to the new bearing.
        /// </summary>
        public void OnLocationChanged(Location p0)
        {
            miMarkador.Position = new LatLng(p0.Latitude, p0.Longitude);
            if (centrarMapa)
            {
                MapCamera(new LatLng(p0.Latitude, p0.Longitude), 15);
            }
            _currentLocation = p0;

            ColocaAuto(_currentLocation);
        }
        public void OnInit(OperationResult status)
        {

        }
    }
}
