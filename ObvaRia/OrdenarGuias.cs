/*
 * Loads pending delivery guides from the local SQLite database into a list and a Google map, lets
 * the user add, edit, reorder and geocode them, and writes their sequence back to the database.
 * OnCreate builds the map, the location client, the list and the buttons, and the location
 * callbacks then keep the car marker at the device position. That car position is the origin for
 * sorting by distance and for drawing routes. Slow work such as geocoding, route requests and
 * saving runs on background threads that post results back through RunOnUiThread, and all of these
 * paths share the progress dialog, listaLugares and the single sqlConn field. A broadcast receiver
 * is registered in OnResume and removed in OnPause, and announcements are read from the Anuncio
 * table, blinked and optionally spoken one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Speech.Tts;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using BusinessEntities;
using BusinessLayer;
using ConeccionesExternas;
using LogLibreria;
using Mono.Data.Sqlite;
using ParserSQL;

namespace ObvaRia
{
    // Usar Theme AppTheme2 = Blue Action Bar
	[Activity (Theme = "@style/AppTheme2", Label = "Ordenar Guías", Icon="@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]			
	public class OrdenarGuias : Activity, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
	{
        /// <summary>
        /// Database helper used by nearly every method here. It is first assigned in llenarLista
        /// during OnCreate, so any method that uses it must run after that call.
        /// </summary>
        FunctionSqLite fsqlite;
        Retail retail;



		/// <summary>
		/// Name passed to every ExistDataBase and OpenConection call in this class.
		/// </summary>
		private static string dataBaseName = "GPS_MOBILE";
		/// <summary>
		/// A single connection field that each database method overwrites. Each method opens it,
		/// then closes it in its finally block, so no connection is kept open between calls.
		/// </summary>
		SqliteConnection sqlConn;

        /// <summary>
        /// Created in OnCreate with this activity as the init listener. Only mostrarAnuncio(string)
        /// speaks through it, and only while puedeHablar is true.
        /// </summary>
        public TextToSpeech SpeechText { get; set; }
		/// <summary>
		/// Nothing in this class changes it, so OnConnected requests periodic location updates on
		/// every connection.
		/// </summary>
		private bool mUpdatesRequested = true;
        /// <summary>
        /// The working list of guides in display order. It is handed to AdapterList, updated in
        /// place by sorting and editing, and its index positions are the positions shown in the
        /// list and in the edit dialog spinner.
        /// </summary>
        List<Lugar> listaLugares = new List<Lugar>();
        /// <summary>
        /// Markers placed for guides. Edit handlers search it by exact coordinates so they can move
        /// an existing marker instead of adding a second one.
        /// </summary>
        List<Marker> listaMarcadores = new List<Marker>();

		/// <summary>
		/// Connected in OnStart and disconnected in OnStop. This activity receives its connection
		/// and location callbacks.
		/// </summary>
		LocationClient mLocationClient;
		/// <summary>
		/// Built in iniciarGPS and used by OnConnected when requesting updates.
		/// </summary>
		LocationRequest mLocationRequest;

        /// <summary>
        /// Created and registered in iniciarAnuncios on each resume, and unregistered in OnPause.
        /// </summary>
        BroadCastAnuncios anuncios;
        /// <summary>
        /// The order matters: inicializarElementos binds lytLista and lytContenido, so
        /// getOrientation must come after it. llenarLista creates fsqlite, which later database
        /// methods rely on.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
			SetContentView (Resource.Layout.OrdenarGuias);
            SpeechText = new TextToSpeech(this, this);
            // Reads the minSize preference. When it is true, the screen is locked to portrait.
            obtenerTamano();
            if (minSize)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
			// Adds the single tab whose reselection closes the screen.
			InicializaActionbarNavigator();            
			// Obteniendo Mapa
			inicarMapa();
			// Iniciando Obtencion de GPS
			iniciarGPS();
			//Inicializamos los elementos de la vista
			llenarLista();
			// Binds views and attaches handlers. Handlers can fire only after this step.
			inicializarElementos();
			//Comprovando la orientación de la pantalla
			getOrientation();		
            // Keeps the keyboard closed on entry, even though the search box is on screen.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Set in inicarMapa from the map fragment. It can be null if the fragment provides no map.
        /// </summary>
        GoogleMap map;

        // Elementos de la vista
        Button btnAgregarDireccion, btnCrearRuta, btnOrdenarPorDistancia, btnGuardarRuta;

        /// <summary>
        /// Geocoding and routing helper. Handlers and worker threads recreate it before use, and
        /// Ordenar uses whichever instance was assigned last.
        /// </summary>
        BuscadorLocalizacion buscador;

        /// <summary>
        /// Shared indeterminate progress dialog. Each operation rewrites its title and message, and
        /// btnCrearRuta_Click replaces it with a new instance.
        /// </summary>
        ProgressDialog dialogo;

        /// <summary>
        /// The visible guide list. Assigning its Adapter again is how the code refreshes it after
        /// reordering.
        /// </summary>
        ListView lstLugares;
       
        /// <summary>
        /// Adapter over listaLugares. It also provides the text filter used by filtrar.
        /// </summary>
        AdapterList listaAdapter;
        // Marcador de auto
        Marker miMarkador;
        LocationManager _locationManager;
        string _locationProvider;

        Button btnIngAceptar, btnIngCancelar, btnLimpiar;
        EditText edtBusqueda;
        /// <summary>
        /// Value of "Movil" from UserPreferences, or empty if the key is absent. It is used as the
        /// car marker title.
        /// </summary>
        string _movilpref;
        LinearLayout lytContenido;
        LinearLayout lytLista;
        /// <summary>
        /// Set when iniciarGPS shows the GPS prompt and cleared when the user accepts it. While it
        /// is true, OnResume does not show the prompt a second time.
        /// </summary>
        bool iniciado;

        // Elementos del dialogo de edición
        Button btnEdtAceptar, btnEdtCancelar, btnEdtOrdenar;
        /// <summary>
        /// Spinners of the item edit dialog, rebound on every list click. spinnerTarea picks the
        /// task and spLista the target position.
        /// </summary>
        Spinner spinnerTarea, spLista;
        /// <summary>
        /// Address field of the edit dialog, shown only when the "Modificar Guías" task is
        /// selected.
        /// </summary>
        EditText edtDireccionEditar;

        // Anuncios
        TextView txtAnuncio;
        /// <summary>
        /// True from the moment an announcement starts until its animation ends. It keeps a second
        /// announcement from overlapping the first.
        /// </summary>
        bool mostrandoAnuncios;
        /// <summary>
        /// Controls whether mostrarAnuncio(string) passes the message to the speech engine.
        /// </summary>
        bool puedeHablar;

        /// <summary>
        /// Queues the spoken message with QueueMode.Add, so it plays after any speech already
        /// queued. If no announcement is animating, it then loads the oldest unprocessed one on a
        /// worker thread and blinks it on the UI thread.
        /// </summary>
        public void mostrarAnuncio(string mensajeHablar)
        {

            if (puedeHablar)
            {
                // An empty parameter map, as required by this Speak overload.
                var dic = new Dictionary<string, string>();
                SpeechText.Speak(mensajeHablar, QueueMode.Add, dic);
            }
            if (!mostrandoAnuncios)
            {

                // The flag is set before the thread starts, so a second call made meanwhile
                // returns without starting another announcement.
                mostrandoAnuncios = true;
                // Rewinds the shared blink animation so it can start again from the beginning.
                animacion.Reset();
                System.Threading.Thread thrVal = new System.Threading.Thread(() =>
                {
                    // The database read runs on the worker thread. Only the view updates are
                    // posted to the UI thread.
                    string anuncioAMostrar = obtenerAnuncio();

                    RunOnUiThread(() =>
                    {
                        txtAnuncio.Text = anuncioAMostrar;
                        txtAnuncio.StartAnimation(animacion);
                        // StartAnimation has just attached animacion to the view, so this sets the
                        // repeat count on that same animation.
                        txtAnuncio.Animation.RepeatCount = 1;
                        // A handler is subscribed on every start. Animation_AnimationEnd
                        // unsubscribes it, so at most one subscription is active at a time.
                        txtAnuncio.Animation.AnimationEnd += Animation_AnimationEnd;
                    }

                        );

                });

                thrVal.Start();
            }


        }


        /// <summary>
        /// Same as the string overload but without speech. Animation_AnimationEnd uses it to show
        /// the next queued announcement.
        /// </summary>
        public void mostrarAnuncio()
        {

            if (!mostrandoAnuncios)
            {

                mostrandoAnuncios = true;
                animacion.Reset();
                System.Threading.Thread thrVal = new System.Threading.Thread(() =>
                {
                    string anuncioAMostrar = obtenerAnuncio();

                    RunOnUiThread(() =>
                    {
                        txtAnuncio.Text = anuncioAMostrar;
                        txtAnuncio.StartAnimation(animacion);
                        txtAnuncio.Animation.RepeatCount = 1;
                        txtAnuncio.Animation.AnimationEnd += Animation_AnimationEnd;
                    }

                        );

                });

                thrVal.Start();
            }


        }
        /// <summary>
        /// Returns the Mensaje of the unprocessed Anuncio row with the lowest ID. It returns ""
        /// when the database does not exist or the query returns no table. It runs on the worker
        /// thread started by mostrarAnuncio.
        /// </summary>
        string obtenerAnuncio()
        {
            string rValue = "";

            // The same query as obtenerIdAnuncioMostrado, so the message shown and the ID later
            // marked as processed come from the same row as long as the table does not change in
            // between.
            string cmdAnuncio = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    DataTable dtTable = fsqlite.ExecuteCommandReturn(sqlConn, cmdAnuncio);
                    if (dtTable != null)
                    {
                        rValue = dtTable.Rows[0]["Mensaje"].ToString();
                    }
                }
                finally
                {
                    sqlConn.Close();
                }
            }

            return rValue;
        }
        /// <summary>
        /// Evento que se ejecuta cuando termina la animación del anuncio 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Animation_AnimationEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            // Detaches this handler so the next mostrarAnuncio call can attach it again without
            // duplicates.
            animacion.AnimationEnd -= Animation_AnimationEnd;
            // Must be cleared before mostrarAnuncio is called below, because that method returns
            // immediately while the flag is set.
            mostrandoAnuncios = false;
            // The order matters: read the head row's ID, mark it processed, then check for more
            // rows. For example, with unprocessed IDs 3 and 5, ID 3 is marked here, and
            // existenMasAnuncios then finds 5 and shows it next.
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
        /// True when at least one Anuncio row still has Procesado = 0. It returns false when the
        /// database file does not exist.
        /// </summary>
        bool existenMasAnuncios()
        {
            bool rValue = false;
            string cmdCountAnuncio = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    DataTable dtAnuncios = fsqlite.ExecuteCommandReturn(sqlConn, cmdCountAnuncio);
                    if (dtAnuncios != null && dtAnuncios.Rows.Count > 0)
                    {
                        rValue = true;
                    }
                }
                finally
                {
                    sqlConn.Close();
                }
            }
            return rValue;
        }
        /// <summary>
        /// Modifica mensaje para que se publique solo una vez.
        /// </summary>
        /// <param name="idAnuncio"></param>
        void modificarRegistroAnuncio(int idAnuncio)
        {
            string cmdUpdateAnuncio = "Update Anuncio set Procesado = 1 where ID = @ID";
            bool existeBD = fsqlite.ExistDataBase(dataBaseName);
            string[] camposAnuncios = { "@ID" };
            string[] valorAnuncio = { idAnuncio.ToString() };
            if (existeBD)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    fsqlite.ExecuteCommandNonReturn(sqlConn, cmdUpdateAnuncio, camposAnuncios, valorAnuncio);
                }
                finally
                {
                    sqlConn.Close();
                }
            }
        }
        /// <summary>
        /// Returns the ID of the same head row that obtenerAnuncio reads, or -1 when the database
        /// does not exist or the query returns no table.
        /// </summary>
        int obtenerIdAnuncioMostrado()
        {
            int rValue = -1;
            string cmdAnuncio = "select * from Anuncio where Procesado = 0 ORDER BY ID ASC LIMIT 1";
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    DataTable dtTable = fsqlite.ExecuteCommandReturn(sqlConn, cmdAnuncio);
                    if (dtTable != null)
                    {
                        // The ID is read as text and parsed with int.Parse.
                        rValue = int.Parse(dtTable.Rows[0]["ID"].ToString());
                    }
                }
                finally
                {
                    sqlConn.Close();
                }
            }
            return rValue;
        }
        /// <summary>
        /// Read from default preferences in obtenerTamano. When true, OnCreate forces portrait.
        /// </summary>
        bool minSize;

        void obtenerTamano()
        {
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);

            // Defaults to false when the preference has never been saved.
            minSize = settings.GetBoolean("minSize", false);
        }
        /// <summary>
        /// Inicializa el actionbar y agregar Listener click a opciones del actionbar(Action Item)
        /// </summary>
        void InicializaActionbarNavigator()
        {
            // Keeps a reference to the action bar. Home-as-up clicks are handled in
            // OnOptionsItemSelected.
            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true); // ICONO

            var tab1 = this.ActionBar.NewTab();
            tab1.SetText(Resources.GetString(Resource.String.txtOrdenarGuias));
            tab1.SetIcon(Resource.Drawable.ic_add_direccion);
            // Tapping the already selected tab closes the activity.
            tab1.TabReselected += delegate(Object sender, ActionBar.TabEventArgs args)
            {
                this.Finish();
            };
            this.ActionBar.AddTab(tab1);
        }
        /// <summary>
        /// _alertDialog holds the latest showDialogResponse dialog, dialogoAlerta the add-guide
        /// dialog, and dialogoEditar the item edit dialog whose views the edit handlers read back.
        /// </summary>
        AlertDialog _alertDialog, dialogoAlerta, dialogoEditar;
        AlertDialog.Builder builder;
        ActionBar bar;
		/// <summary>
		/// Prompts for GPS when the GPS provider is off. The prompt title is matched in
		/// showDialogResponse, so its Aceptar button opens location settings. The method then
		/// creates the location client with this activity as all three callback handlers, plus a
		/// high-accuracy request every 5000 ms that accepts updates at most every 1000 ms.
		/// </summary>
		void iniciarGPS (){
			_locationManager = (LocationManager)GetSystemService(LocationService);
			if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
			{
                // Marks the prompt as shown so OnResume, which runs right after OnCreate, does not
                // show it again.
                iniciado = true;
				showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema","Debe tener activado el GPS");
			}
			// Create new location client, using this class as handler for connection and location events
			mLocationClient = new LocationClient (this, this, this);

			// Create the LocationRequest object
			mLocationRequest = LocationRequest.Create ();
			mLocationRequest.SetPriority (LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000L);
            mLocationRequest.SetFastestInterval(1000L);
		}
        /// <summary>
        /// Inicializa un mapa y sus opciones.
        /// </summary>
		void inicarMapa(){
			// Obteniendo Mapa
			MapFragment mFr =(MapFragment) FragmentManager.FindFragmentById(Resource.Id.map);
			// Reads the map from the fragment. Every setting below is skipped when the map is
			// null.
			map = mFr.Map;
			//Obteniendo patente
			ISharedPreferences prefs1 = GetSharedPreferences("UserPreferences", FileCreationMode.Private);
			// The car marker title, or an empty string when no vehicle is stored.
			_movilpref = prefs1.GetString("Movil", "");
			if(map != null){
				map.UiSettings.ZoomControlsEnabled = true;
				map.UiSettings.CompassEnabled = true;
				map.MapType = GoogleMap.MapTypeNormal;
                // miMarkador is still null the first time OnCreate runs this, so the else branch
                // creates the car marker at a fixed starting point. OnConnected and
                // OnLocationChanged move it to the real position later.
                if (miMarkador != null)
                {
                    ColocaAuto();
                    MapCamera(miMarkador.Position, 15);
                }
                else
                {

                    MarkerOptions options = new MarkerOptions();
                    options.SetPosition(new LatLng(-33.4379794, -70.6307399));
                    options.SetTitle(_movilpref);
                    options.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.car_icon));

                    miMarkador = map.AddMarker(options);

                    MapCamera(new LatLng(-33.4379794, -70.6307399), 15);
                }

            }
		}

        /// <summary>
        /// Adds a new car marker at the current car position and makes it the tracked marker. It is
        /// called after map.Clear, which removes every marker, including the old car marker.
        /// </summary>
        void ColocaAuto() {
            if (miMarkador != null)
            {
                LatLng pos = miMarkador.Position;


                MarkerOptions optionss = new MarkerOptions();
                optionss.SetPosition(pos);
                optionss.SetTitle(_movilpref);
                optionss.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.car_icon));

                miMarkador = map.AddMarker(optionss);
            }
        }
        /// <summary>
        /// Mueve cámara dentro del mapa.
        /// </summary>
        /// <param name="latlng">Latitud y Longitud.</param>
        /// <param name="intZoom">Zoom de la cámara.</param>
        void MapCamera(LatLng latlng, int intZoom) {
            // Moves the camera with animation to the given point at the given zoom. Callers here
            // use zoom 15.
            CameraUpdate camera = CameraUpdateFactory.NewLatLngZoom(latlng, intZoom);
            map.AnimateCamera (camera);
		}
        /// <summary>
        /// Blink animation loaded in inicializarElementos and shared by both mostrarAnuncio
        /// overloads.
        /// </summary>
        Animation animacion;
        /// <summary>
        /// Inicializa elementos, botones, edit, listas, dialogos, funciones para clicks y filtros.
        /// </summary>
        void inicializarElementos() {
            // Loaded first so any announcement that arrives after binding has an animation to run.
            animacion = Android.Views.Animations.AnimationUtils.LoadAnimation(this, Resource.Animation.blink);
            btnAgregarDireccion = FindViewById<Button>(Resource.Id.btnAgregarDireccion);
			btnCrearRuta = FindViewById<Button> (Resource.Id.btnCrearRuta);
            btnOrdenarPorDistancia = FindViewById<Button>(Resource.Id.btnOrdenarPorDistancia);
            btnGuardarRuta = FindViewById<Button>(Resource.Id.btnGuardarRuta);
            btnLimpiar = FindViewById<Button>(Resource.Id.btnLimpiarMapa);
            lstLugares = FindViewById<ListView>(Resource.Id.lstLugares);

            edtBusqueda = FindViewById<EditText>(Resource.Id.edtBusqueda);

            lytLista = FindViewById<LinearLayout>(Resource.Id.lytLIsta);
            lytContenido = FindViewById<LinearLayout>(Resource.Id.lytContenido);
            // The adapter is built over listaLugares, so the list shows whatever order that list
            // holds when the adapter is reassigned.
            listaAdapter = new AdapterList(this, listaLugares);
            txtAnuncio = FindViewById<TextView>(Resource.Id.txtAnuncio);
            lstLugares.Adapter = listaAdapter;
            // Indeterminate because none of the background tasks report progress.
            dialogo = new ProgressDialog(this)
            {
                Indeterminate = true
            };
            dialogo.SetTitle("Buscando");
            dialogo.SetMessage("Buscando  dirección por favor espere");
            // Each keystroke refilters the list through filtrar.
            edtBusqueda.TextChanged += filtrar;

            btnAgregarDireccion.Click += btnAgregarDireccion_Click;
            btnCrearRuta.Click += btnCrearRuta_Click;
            btnGuardarRuta.Click += btnGuardarRuta_Click;
            btnOrdenarPorDistancia.Click += btnOrdenarPorDistancia_Click;
            btnLimpiar.Click += btnLimpiar_Click;
            lstLugares.ItemClick += lstLugares_itemClick;
        }

        /// <summary>
        /// Filtering is delegated to the adapter's Filter. When the box becomes empty, the adapter
        /// data is reset first and the empty text is then applied.
        /// </summary>
        void filtrar(object sender, Android.Text.TextChangedEventArgs e)
        {

            if (edtBusqueda.Text.Length == 0)
            {
                listaAdapter.resetData();
            }
            listaAdapter.Filter.InvokeFilter(edtBusqueda.Text);

        }
        void btnLimpiar_Click(object sender, EventArgs e)
        {


            LimpiaMapa();
        }

        /// <summary>
        /// map.Clear removes all markers and polylines, including the car marker, which is why
        /// btnCrearRuta_Click calls ColocaAuto right after this.
        /// </summary>
        void LimpiaMapa()
        {
            // Obteniendo Mapa
            if (map != null)
            {
                map.Clear();
            }
        }
        /// <summary>
        /// Carga las guías pendientes desde la base de datos, ordenadas por secuencia.
        /// </summary>
        public void llenarLista()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string cmdGuias = "SELECT WTC_DESPACHOS.nro_guia, WTC_DESPACHOS.Cliente, WTC_DESPACHOS.Direccion, WTC_DESPACHOS.latcli, WTC_DESPACHOS.loncli, WTC_DESPACHOS.Secuencia, WTC_DESPACHOS.AFI, WTC_DESPACHOS.TipoTarea FROM WTC_DESPACHOS WHERE WTC_DESPACHOS.estado isnull OR  WTC_DESPACHOS.estado = '40' ORDER BY Secuencia ASC";
                    DataTable dtGuias = fsqlite.ExecuteCommandReturn(sqlConn, cmdGuias);
                    if (dtGuias != null)
                    {
                        for (int i = 0; i < dtGuias.Rows.Count; i++)
                        {
                            string cliente = dtGuias.Rows[i]["Cliente"].ToString();
                            string direccion = dtGuias.Rows[i]["Direccion"].ToString();
                            string nroGuia = dtGuias.Rows[i]["nro_guia"].ToString();
                            string latitud = dtGuias.Rows[i]["latcli"].ToString();
                            string longitud = dtGuias.Rows[i]["loncli"].ToString();
                            // A Secuencia that is not numeric throws here, which ends the loop
                            // through the catch block.
                            int secuencia = int.Parse(dtGuias.Rows[i]["Secuencia"].ToString());
                            Lugar lugar;
                            // The three cases are: both coordinates and an address, coordinates
                            // only, or anything else. For example, latcli "" with direccion "Calle
                            // 1" falls through to the last branch and is stored with the "Sín
                            // Informacion" text.
                            if (latitud != "" && longitud != "" && direccion != "")
                            {
                                double lat = BuscadorLocalizacion.convertirString(latitud);
                                double lng = BuscadorLocalizacion.convertirString(longitud);
                                lugar = new Lugar(cliente, direccion, lat, lng, nroGuia);
                                lugar.Secuencia = secuencia;
                                listaLugares.Add(lugar);
                            }
                            else if (latitud != "" && longitud != "")
                            {
                                LatLng posicion = new LatLng(Convert.ToDouble(latitud), Convert.ToDouble(longitud));
                                lugar = new Lugar(cliente, posicion.Latitude, posicion.Longitude, nroGuia);
                                lugar.Secuencia = secuencia;
                                listaLugares.Add(lugar);
                            }
                            else
                            {
                                lugar = new Lugar(cliente, direccion, nroGuia, "Sín Informacion");
                                lugar.Secuencia = secuencia;
                                listaLugares.Add(lugar);
                            }
                        }
                    }
                }
                catch
                {
                    // Logs a generic query error. The exception details are not kept.
                    LogInterno li = new LogInterno();
                    li.ingresarError(Errores.DBQueryInsertSql);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }
        /// <summary>
        /// Listener de boton de ordenar por distancia
        /// </summary>        
        void btnOrdenarPorDistancia_Click(object sender, EventArgs e)
        {
            buscador = new BuscadorLocalizacion();
            if (buscador.checkConnectivity())
            {

            ComprobarLatLng();
               
            }
            else {
                showDialogResponse("Error al realizar Ordenamiento por distancia. Verificar si existe conectividad.", "Error al intentar conectarse al servidor");
            }
        }
        /// <summary>
        /// Ordena segun distancia osea, ordena la lista segun cercnia del auto respecto a los puntos de entrega.
        /// </summary>
        void Ordenar()
        {
            dialogo.SetTitle("Buscando");
            dialogo.SetMessage("Creando Rutas");
            dialogo.Show();
            // The car position is read on the UI thread before the worker starts. Map objects are
            // used only from the UI thread.
            double lati = miMarkador.Position.Latitude;
            double lngi = miMarkador.Position.Longitude;
            string origen = string.Format("{0},{1}", lati, lngi);
            Thread thrVal = new Thread(() =>
            {

                // Uses the buscador assigned by the most recent geocoding or button handler.
                List<Lugar> listaLugarOrdenada = buscador.ordenarDistanciaRuta(listaLugares, lati, lngi);
                RunOnUiThread(() =>
               {
                   // The reordered result is written back to the list and to the database on the
                   // UI thread.
                   ordenarOrdenes(listaLugarOrdenada);
                   dialogo.Dismiss();
               });
            });
            thrVal.Start();
        }
        /// <summary>
        /// Comprueba que las posiciones geográficas no estén en 0. Si se da el 0 entonces comienza busqueda atravez de generador de coordenadas Geo.
        /// </summary>

        private void ComprobarLatLng()
        {
            // Failure counter, written by the worker and read inside the UI callback.
            int _contErr = 0;
            dialogo.SetCancelable(false);
            dialogo.SetTitle("Buscando");
            dialogo.SetMessage("Geo Referenciando las direcciones");
            dialogo.Show();
            try
            {

                List<Lugar> lugaresAux = new List<Lugar>();
                Thread thrVal = new Thread(() =>
                {
                    buscador = new BuscadorLocalizacion();
                    _contErr = 0;
                    for (int i = 0; i < listaLugares.Count(); i++)
                    {
                        if (listaLugares[i].Lat.ToString() == "" || listaLugares[i].Lng.ToString() == "")
                        {
                            listaLugares[i].Lat = 0;
                            listaLugares[i].Lng = 0;

                        }
                        // A zero in either coordinate counts as missing. For example, a Lat of
                        // -33.4 with a Lng of 0 is looked up again.
                        if (listaLugares[i].Lat == 0 || listaLugares[i].Lng == 0)
                        {

                            // The returned Lugar replaces the list entry in place.
                            listaLugares[i] = buscador.obtenerLatLng(listaLugares[i]);
                            // Still zero after the lookup means the address was not found, so it
                            // is counted as a failure.
                            if (listaLugares[i].Lat == 0 || listaLugares[i].Lng == 0)
                            {
                                _contErr++;
                            }
                        }

                    }
                    RunOnUiThread(() =>
                    {

                        dialogo.Dismiss();
                        // Ordenar shows its own progress dialog and runs asynchronously, so the
                        // summary message below appears before sorting finishes.
                        Ordenar();
                        if (_contErr > 0)
                        {
                            showDialogResponse("Hubo problemas para realizar la busqueda de localización, por lo que puede que algunas direcciones esten incorrectas.", "Problemas al Ordenar Rutas");
                        }
                        else
                        {
                            showDialogResponse("Guías oredenadas correctamente", "Tarea Realizada.");
                        }
                    });
                });
                thrVal.Start();
            }
            catch (Exception)
            {
                dialogo.Dismiss();
                showDialogResponse("Hubo problemas para realizar la busqueda de localización. Por favor verificar si hay conexión disponible .", "Error al Ordenar Rutas");
            }
        }
        /// <summary>
        /// Listener de Boton para guardar modificaciones en lista.
        /// </summary>
        void btnGuardarRuta_Click(object sender, EventArgs e)
        {
            bool err = false;
            bool ans = false;
            dialogo.SetCancelable(false);
            dialogo.SetTitle("Ruta");
            dialogo.SetMessage("Guardando Ruta...");
            dialogo.Show();

            Thread thrVal = new Thread(() =>
            {

                for (int i = 0; i < listaLugares.Count; i++)
                {
                    // A false result does not stop the loop. err stays true once any guide fails.
                    ans = ActualizaLista(listaLugares[i].Secuencia, listaLugares[i].NumeroGuia);
                    if (!ans)
                    {
                        err = true;
                    }
                }
                RunOnUiThread(() =>
                {
                    dialogo.Dismiss();
                    if (err)
                    {
                        showDialogResponse("Hubo problemas al actualizar uno o más datos. Por favor revisar.", "Error");
                    }
                    else
                    {
                        showDialogResponse("Datos Actualizados Correctamente.", "Tarea Realizada.");
                    }
                });
            });

            thrVal.Start();

        }
        /// <summary>
        /// Ordenar Lista a partir de datos no ordenados previastes.
        /// </summary>
        /// <param name="ll">Lista no ordenada.</param>
        void ordenarOrdenes(List<Lugar> ll)
        {
            List<Lugar> lstLugarAux = new List<Lugar>();
            List<int> sacados = new List<int>();
            List<Lugar> lstCopia = new List<Lugar>();
            // Snapshot taken before entries are overwritten, so the removal below targets the
            // objects that originally sat at the removed indices.
            lstCopia.AddRange(listaLugares.Select(x => x));

            for (int i = 0; i < ll.Count; i++)
            {

                if (ll[i].Lat == 0 || ll[i].Lng == 0)
                {
                    // 2000000 marks a guide without a location. btnCrearRuta_Click and
                    // btnEdtAceptar_Click test for this value.
                    ll[i].Distancia = 2000000;
                    // 9999 sorts unlocated guides after every real sequence.
                    ll[i].Secuencia = 9999;
                    lstLugarAux.Add(ll[i]);
                    sacados.Add(i);
                }
                else
                {
                    listaLugares[i] = ll[i];
                    listaLugares[i].Secuencia = i + 1;
                    // Persists the coordinates and address of the located guide. Secuencia itself
                    // is saved later, in OnPause or by Guardar.
                    modificarTabla(listaLugares[i]);
                }

            }

            foreach (int value in sacados)
            {
                listaLugares.Remove(lstCopia[value]);
            }
            listaLugares.AddRange(lstLugarAux.Select(x => x));
            // Sequence numbers can have gaps here, such as 1, 3 and 9999, until
            // btnEdtOrdenar_Click renumbers them.
            listaLugares.Sort((a, b) => a.Secuencia.CompareTo(b.Secuencia));
            // Reassigning the adapter redraws the list with the new order.
            lstLugares.Adapter = listaAdapter;
            dialogo.Dismiss();
        }

        /// <summary>
        /// Marks announcements as inactive for the shared services, removes the receiver, then
        /// saves the current order on every pause.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            PushHandlerService.isAnunciosActiva = false;
            BroadCastAnuncios.anuncios = ActividadesAnuncios.None;
            try
            {
                // Wrapped in try because unregistering a receiver that is not registered throws an
                // exception. The error is discarded.
                this.UnregisterReceiver(anuncios);
            }
            catch (Exception e)
            {
                string error = e.Message;
            }
            modificarSecuencia();
        }
        /// <summary>
        /// Modifica la secuencia de la lista en base de datos, según ordenamiento de lista de usuario
        /// </summary>
        void modificarSecuencia()
        {
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    foreach (Lugar lugar in listaLugares)
                    {
                        string[] camposWhere = { lugar.NumeroGuia.ToString(), lugar.Secuencia.ToString() };
                        string[] camposWhereString = { "@nro_guia", "@Secuencia" };
                        retail.UpdateSecuency(sqlConn, camposWhere, camposWhereString, true);
                    }
                }
                catch
                {
                    LogInterno li = new LogInterno();
                    li.ingresarError(Errores.DBQueryUpdateSql);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }
        /// <summary>
        /// Evento al hacer click en elemento edit de item seleccionado. ¡Dialogo no funcional!
        /// </summary>
        void editar_click(object sender, EventArgs e)
        {
            var dialog = sender as AlertDialog;

            TextView txtPosision = dialog.FindViewById<TextView>(Resource.Id.textPosision);//Guarda la poscion que posteriormente será posición de la lista.

            EditText edtDireccion = dialog.FindViewById<EditText>(Resource.Id.edtDireccionEditar);
            // The hidden textPosision holds the list index written when the item was clicked.
            int lugar = int.Parse(txtPosision.Text);
            Lugar lugarInterno = listaLugares[lugar];
            lugarInterno.Direccion = edtDireccion.Text;
            listaLugares[lugar] = lugarInterno;
            lstLugares.Adapter = listaAdapter;

            //Obteniendo marcador sin cambios, el marcador ya existente le crearemos una nueva posición.
            double mLat = lugarInterno.Lat;
            double mLng = lugarInterno.Lng;
            Marker inMar = null;
            int cont = 0;
            foreach (Marker item2 in listaMarcadores)
            {

                double a = item2.Position.Latitude;
                double o = item2.Position.Longitude;

                // Exact equality works because marker coordinates are copied back from
                // marker.Position when markers are added. When several markers match, the last one
                // wins.
                if (mLat == a && mLng == o)
                {
                    inMar = item2;
                }
                cont++;
            }

            dialogo.Show();
            Thread thrVal = new Thread(() =>
            {
                buscador = new BuscadorLocalizacion();
                Lugar Nuevolugar = buscador.obtenerLatLng(lugarInterno);
                RunOnUiThread(() =>
                {
                    colocarMarker(Nuevolugar, inMar, lugar);
                }
                );
            });

            thrVal.Start();

        }
        /// <summary>
        /// Evento al hacer click en elemento ordenar de item seleccionado. ¡Dialogo no funcional!
        /// </summary>
        void ordenar_click(object sender, EventArgs e)
        {
            var dialog = sender as AlertDialog;
            Spinner spDia = dialog.FindViewById<Spinner>(Resource.Id.spDiaEditar);
            TextView txtPosision = dialog.FindViewById<TextView>(Resource.Id.textPosision);
            int origen = int.Parse(txtPosision.Text); //Guarda la poscion que posteriormente será posición de la lista.

            int destino = int.Parse(spDia.SelectedItem.ToString()) - 1;
            Lugar Lorigen = listaLugares.ElementAt(origen);
            Lugar Ldestino = listaLugares.ElementAt(destino);
            listaLugares[destino] = Lorigen;
            listaLugares[origen] = Ldestino;
            lstLugares.Adapter = listaAdapter;

        }
        /// <summary>
        /// Evento al hacer click en item de la lista
        /// </summary>        
        void colocarHover(View view)
        {
            LinearLayout info = view as LinearLayout;
            ListView lstV = info.Parent as ListView;
            for (int i = 0; i < lstV.ChildCount; i++)
            {
                LinearLayout lytInfo = lstV.GetChildAt(i) as LinearLayout;
                lytInfo.SetBackgroundResource(Resource.Color.jalvelia_list_selector);
            }
            info.SetBackgroundResource(Resource.Drawable.holo_blue_bright);
        }

        /// <summary>
        /// Builds the edit dialog for the clicked guide: a task spinner, a position spinner
        /// numbered 1 to n with the current row preselected, and a hidden position field. If the
        /// guide has coordinates, a marker is added now. Otherwise it is geocoded in the
        /// background, saved when found, and marked later.
        /// </summary>
        void lstLugares_itemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            colocarHover(e.View);
            ListView lst = sender as ListView;
            AdapterList ta = (AdapterList)lst.Adapter;
            // The code below indexes listaLugares with the same position, so it relies on the
            // adapter listing the guides in the same order as listaLugares.
            Lugar lugarItem = ta.getLugar(e.Position);

            View inflatedView;
            inflatedView = LayoutInflater.Inflate(Resource.Layout.EditarDireccion, null);
            //Creamos un dialogo para editar la información a mostrar
            edtDireccionEditar = inflatedView.FindViewById<EditText>(Resource.Id.edtDireccionEditar);// editar direccion

            // realizar ordenar
            TextView textPosision = inflatedView.FindViewById<TextView>(Resource.Id.textPosision);// Lugar Mapa

            spinnerTarea = inflatedView.FindViewById<Spinner>(Resource.Id.spinnerJOb);// spinner tareas
            spLista = inflatedView.FindViewById<Spinner>(Resource.Id.spDiaEditar);  // spinner lista
            
            btnEdtAceptar = inflatedView.FindViewById<Button>(Resource.Id.btnEdtAceptar);
            btnEdtCancelar = inflatedView.FindViewById<Button>(Resource.Id.btnEdtCancelar);
            btnEdtOrdenar = inflatedView.FindViewById<Button>(Resource.Id.btnEdtOrdenar);
            string[] opciones = { "Seleccione tarea", "Modificar Guías", "Ordenar Guías" }; // Spinner de opciones a realizar sobre una guía
            ArrayAdapter spinnerTareasAd = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, opciones);

            string[] lista = crearLista(listaLugares);
            ArrayAdapter spinnerListaAd = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, lista);
            spinnerTarea.Adapter = spinnerTareasAd;
            spLista.Adapter = spinnerListaAd;
            spinnerTarea.ItemSelected += SelectedItemJob;
            // Preselects the guide's own position so ordering starts from where it is.
            spLista.SetSelection(e.Position);
            edtDireccionEditar.Text = lugarItem.Direccion;
            // The index is stored in a hidden TextView. btnEdtAceptar_Click and
            // btnEdtOrdenar_Click read it back from dialogoEditar.
            textPosision.Text = e.Position.ToString();
            textPosision.Visibility = ViewStates.Gone;

            builder = new Android.App.AlertDialog.Builder(this);

            btnEdtAceptar.Click += btnEdtAceptar_Click;
            // Cancel shares btnIngCancelar_Click, which uses the button's Tag to decide which
            // dialog to close.
            btnEdtCancelar.Click += btnIngCancelar_Click;
            btnEdtOrdenar.Click += btnEdtOrdenar_Click;


            // Only Cancel is visible until a task is picked in spinnerTarea.
            edtDireccionEditar.Visibility = ViewStates.Gone;
            btnEdtAceptar.Visibility = ViewStates.Gone;
            btnEdtCancelar.Visibility = ViewStates.Visible;
            btnEdtOrdenar.Visibility = ViewStates.Gone;
            spLista.Visibility = ViewStates.Gone;
            if (listaLugares != null)
            {
                LatLng buscado;
                // Either coordinate being nonzero counts as known here. For example, (0, 5) gets a
                // marker without a lookup.
                if (listaLugares[e.Position].Lat != 0 || listaLugares[e.Position].Lng != 0)
                {
                    buscado = new LatLng(listaLugares[e.Position].Lat, listaLugares[e.Position].Lng);
                }
                else {

                    int posicionBuscada = e.Position;
                    Lugar lugarBuscado = listaLugares[posicionBuscada];
                    new Thread(() =>
                    {
                        BuscadorLocalizacion bl = new BuscadorLocalizacion();
                        Lugar laux = bl.obtenerLatLng(lugarBuscado);
                        // The result is saved only when both coordinates were found.
                        if (laux.Lat != 0 && laux.Lng != 0)
                        {
                            guardarLatLng(laux);
                        }
                        RunOnUiThread(() =>
                        {
                            if (laux.Lat != 0 && laux.Lng != 0)
                            {
                                // lugarBuscado is the list entry itself, so the flag is set on
                                // listaLugares.
                                lugarBuscado.Seleccionado = true;
                                colocarMarker(laux, null, posicionBuscada);
                            }
                            else
                            {
                                Toast.MakeText(this, "Posicion no encotrada", ToastLength.Short).Show();
                            }
                        });
                    }).Start();
                    // Setting (0,0) skips the synchronous marker block below. The worker's
                    // callback places this marker instead.
                    buscado = new LatLng(0, 0);

                }
                if (buscado.Latitude != 0 && buscado.Longitude != 0)
                {
                    listaLugares[e.Position].Seleccionado = true;
                    MarkerOptions options = new MarkerOptions();
                    options.SetPosition(buscado);
                    options.SetTitle("Secuencia: "+listaLugares[e.Position].Secuencia.ToString() + "; Guia: " + listaLugares[e.Position].NumeroGuia);
                    options.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.parkingPos));

                    Marker marcador = map.AddMarker(options);
                    // Copies the coordinates back from the marker so later exact-match searches in
                    // listaMarcadores find it.
                    listaLugares[e.Position].Lat = marcador.Position.Latitude;
                    listaLugares[e.Position].Lng = marcador.Position.Longitude;

                    LatLng latln = new LatLng(listaLugares[e.Position].Lat, listaLugares[e.Position].Lng);
                    listaMarcadores.Add(marcador);
                    CameraUpdate camera = CameraUpdateFactory.NewLatLngZoom(latln, 15);
                    map.AnimateCamera(camera);
                }
            }
            // In portrait this switches to the map so the selected guide's marker is visible.
            SetTabletOrientation();
            builder.SetView(inflatedView);
            dialogoEditar = builder.Show();


        }
        /// <summary>
        /// Guarda Latitud y Longitud en base de datos
        /// </summary>
        void guardarLatLng(Lugar lugar)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] parameterOut = { "@latitud","@longitud","@nro_guia" };
                    string[] valueParameterOut = { lugar.Lat.ToString(), lugar.Lng.ToString(), lugar.NumeroGuia.ToString() };
                    retail.UpdateLatLng(sqlConn, valueParameterOut, parameterOut);
                }
                catch
                {
                    LogInterno li = new LogInterno();
                    li.ingresarError(Errores.DBQueryInsertSql);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }

        }
        /// <summary>
        /// Listener del spinner pertenecientes a la edición de guías
        /// </summary>
        void SelectedItemJob(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            switch (e.Position)
            {
                case 1:
                    edtDireccionEditar.Visibility = ViewStates.Visible;
                    btnEdtAceptar.Visibility = ViewStates.Visible;
                    btnEdtOrdenar.Visibility = ViewStates.Gone;
                    spLista.Visibility = ViewStates.Gone;
                    break;

                case 2:
                    edtDireccionEditar.Visibility = ViewStates.Gone;
                    btnEdtAceptar.Visibility = ViewStates.Gone;
                    btnEdtOrdenar.Visibility = ViewStates.Visible;
                    spLista.Visibility = ViewStates.Visible;
                    break;

                default:
                    edtDireccionEditar.Visibility = ViewStates.Gone;
                    btnEdtAceptar.Visibility = ViewStates.Gone;
                    btnEdtOrdenar.Visibility = ViewStates.Gone;
                    spLista.Visibility = ViewStates.Gone;
                    break;
            }
        }
        /// <summary>
        /// Listener del boton aceptar guía editada
        /// </summary>
        void btnEdtAceptar_Click(object sender, EventArgs e)
        {

            TextView txtPosision = dialogoEditar.FindViewById<TextView>(Resource.Id.textPosision);
            EditText edtDireccion = dialogoEditar.FindViewById<EditText>(Resource.Id.edtDireccionEditar);
            int lugar = int.Parse(txtPosision.Text);
            // The address is changed in memory before the lookup, so it stays changed even when
            // the lookup fails.
            listaLugares[lugar].Direccion = edtDireccion.Text;
            Lugar lugarInterno = listaLugares[lugar];
            lstLugares.Adapter = listaAdapter;
            double mLat = lugarInterno.Lat;
            double mLng = lugarInterno.Lng;
            Marker inMar = null;
            int cont = 0;
            foreach (Marker item2 in listaMarcadores)
            {
                double a = item2.Position.Latitude;
                double o = item2.Position.Longitude;
                if (mLat == a && mLng == o)
                {
                    inMar = item2;
                    // Stops at the first marker at the same coordinates.
                    break;
                }
                cont++;
            }

            
            // Non-cancelable, so the user cannot interact until the lookup returns.
            dialogo.SetCancelable(false);
            dialogo.Show();
            Thread thrVal = new Thread(() =>
            {
                buscador = new BuscadorLocalizacion();
                Lugar Nuevolugar = buscador.obtenerLatLng(lugarInterno);
                // The same test is repeated on the UI thread. Nuevolugar is not changed in
                // between, so both checks give the same result.
                if (Nuevolugar.Lat != 0 && Nuevolugar.Lng != 0 && Nuevolugar.Distancia != 2000000)
                {
                    modificarTabla(Nuevolugar);
                }
                RunOnUiThread(() =>
                       {
                           if (Nuevolugar.Lat != 0 && Nuevolugar.Lng != 0 && Nuevolugar.Distancia != 2000000)
                           {
                               dialogoEditar.Dismiss();
                               colocarMarker(Nuevolugar, inMar, lugar);
                           }
                           else
                           {

                               Toast.MakeText(this, "Lugar no encontrado", ToastLength.Short).Show();
                           }
                           dialogo.Dismiss(); 
                       });
            });

            thrVal.Start();
        }

        /// <summary>
        /// Modifica Lat, Lng, Direccion  de guía en base de datos
        /// </summary>
        void modificarTabla(Lugar Nuevolugar)
        {
            string cmdGuia = "UPDATE WTC_DESPACHOS SET latcli = @latitud, loncli = @longitud, Direccion = @Direccion WHERE  nro_guia = @nro_guia";
            string[] parametroOut = { "@latitud", "@longitud", "@Direccion", "@nro_guia" };
            string[] valorParametroOut = { Nuevolugar.Lat.ToString(), Nuevolugar.Lng.ToString(), Nuevolugar.Direccion.ToString(), Nuevolugar.NumeroGuia.ToString() };
            sqlConn = fsqlite.OpenConection(dataBaseName);
            try
            {
                fsqlite.ExecuteCommandNonReturn(sqlConn, cmdGuia, parametroOut, valorParametroOut);
            }
            catch
            {
            }
            finally
            {
                sqlConn.Close();
            }
        }
        /// <summary>
        /// Listener de boton dentro del dialog de la edición, al ordenar elementos de la lista.
        /// </summary>
        void btnEdtOrdenar_Click(object sender, EventArgs e)
        {
            dialogoEditar.Dismiss();
            Spinner spDia = dialogoEditar.FindViewById<Spinner>(Resource.Id.spDiaEditar);
            TextView txtPosision = dialogoEditar.FindViewById<TextView>(Resource.Id.textPosision);
            int origen = int.Parse(txtPosision.Text);
            int destino = int.Parse(spDia.SelectedItem.ToString()) - 1;
            Lugar Lorigen = listaLugares.ElementAt(origen);
            listaLugares.Remove(Lorigen);
            // Remove followed by Insert is a move, not a swap, so the entries between the two
            // positions shift by one.
            listaLugares.Insert(destino, Lorigen);

            for (int i = 0; i < listaLugares.Count; i++)
            {
                int sec = i + 1;
                listaLugares[i].Secuencia = sec;
            }

            lstLugares.Adapter = listaAdapter;

            string exito_error_message = "Datos Actualizados Correctamente.";
            // showDialogResponse also closes dialogoEditar if it is still showing.
            showDialogResponse(exito_error_message, "Tarea Realizada.");
        }

        /// <summary>
        /// Ordena la lista de Lugar segun secuencia.
        /// </summary>
        void ordenarListaAsc(int lugar, int posicionActual, Lugar lugarActual)
        {
            Lugar tmpLugar = lugarActual;
            while (lugar < listaLugares.Count)
            {
                if (lugar <= posicionActual)
                {
                    Lugar rmvLugar = listaLugares[lugar];
                    listaLugares[lugar] = tmpLugar;
                    tmpLugar = rmvLugar;
                    listaLugares[lugar].Secuencia = lugar + 1;
                }
                lugar++;
            }
        }
        /// <summary>
        /// Ordena la lista de Lugar segun secuencia al revés del reachazo en base de datos.
        /// </summary>
        void ordenarListaDesc(int lugar, int posicionActual, Lugar lugarActual)
        {

            Lugar tmpLugar = lugarActual;
            while (lugar > -1)
            {
                if (lugar >= posicionActual)
                {
                    Lugar rmvLugar = listaLugares[lugar];
                    listaLugares[lugar] = tmpLugar;
                    tmpLugar = rmvLugar;
                    listaLugares[lugar].Secuencia = lugar + 1;
                }
                lugar--;
            }
        }
        /// <summary>
        /// Actualiza secuencia de la lista datos base de datos
        /// </summary>
        public bool ActualizaLista(int secuencia, string guia)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool res = false;
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    // Despite the names, parameterOut holds the values and valueParameterOut holds
                    // the parameter names, in the values-then-names order the Retail methods take.
                    string[] parameterOut = { guia.ToString(), secuencia.ToString() };
                    string[] valueParameterOut = { "@nro_guia", "@Secuencia" };
                    string cmd = "SELECT Secuencia FROM WTC_DESPACHOS WHERE nro_guia = @nro_guia";
                    retail.InsertaData(sqlConn, parameterOut, valueParameterOut, "TBT_OUT", "Sec");
                    // Queries directly on the open connection with a bound @nro_guia parameter.
                    SqliteCommand cmdSecuencia = new SqliteCommand(cmd, sqlConn);
                    cmdSecuencia.Parameters.AddWithValue("@nro_guia", guia);
                    DataTable dt = new DataTable();
                    new SqliteDataAdapter(cmdSecuencia).Fill(dt);

                    if (dt != null)
                    {
                        // Only the first matching row is compared.
                        string secuencia1 = dt.Rows[0]["Secuencia"].ToString();
                        if (secuencia != int.Parse(secuencia1))
                        {
                            res = retail.UpdateSecuency(sqlConn, parameterOut, valueParameterOut);
                        }
                        else
                        {
                            res = true;
                        }
                    }

                }
                catch
                {
                    LogInterno li = new LogInterno();
                    li.ingresarError(Errores.DBQueryUpdateSec);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    // Runs even after an error, so outgoing messages are sent once per guide
                    // during a save.
                    ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
                    string idMobile = prefs.GetString("idMobile", String.Empty);
                    COM_ProcessMessagesOUT ss = new BusinessLayer.COM_ProcessMessagesOUT();
                    ss.EnviarListaMensajes(idMobile, this);

                }
            }
            return res;
        }
        /// <summary>
        /// Muestra dialogo de acept.
        /// </summary>
        void showDialogResponse(String message, String title = "")
        {

            builder = new Android.App.AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", delegate(object s, DialogClickEventArgs ev)
            {
                // A literal comparison, so the titles passed from iniciarGPS and OnResume must
                // stay identical to this text.
                if (title == "Debe tener activado el GPS")
                {
                    this.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                    iniciado = false;
                }
                else
                {
                    _alertDialog.Dismiss();
                }

            });
            _alertDialog.Show();

            if (dialogoEditar != null && dialogoEditar.IsShowing)
            {
                dialogoEditar.Dismiss();
            }
        }
        /// <summary>
        /// Crear lista segun la cantidad de elementos de la lista padre.
        /// </summary>
        string[] crearLista(List<Lugar> listaLugares)
        {
            string[] dato = new string[listaLugares.Count];
            for (int x = 0; x < listaLugares.Count; x++)
            {
                dato[x] = (x + 1).ToString();
            }
            return dato;
        }
        /// <summary>
        /// Listener del boton de crear rutas.
        /// </summary>
        void btnCrearRuta_Click(object sender, EventArgs e)
        {
            buscador = new BuscadorLocalizacion();
            if (buscador.checkConnectivity())
            {
                // Replaces the shared dialog, so later operations show and dismiss this new
                // instance.
                dialogo = new ProgressDialog(this)
                {
                    Indeterminate = true
                };
                dialogo.SetCancelable(false);
                dialogo.SetTitle("Buscando");
                dialogo.SetMessage("Creando Rutas");
                dialogo.Show();
                // The car position is read on the UI thread before the worker starts.
                double lati = miMarkador.Position.Latitude;
                double lngi = miMarkador.Position.Longitude;
                if (listaLugares.Count() > 0)
                {
                    LimpiaMapa();
                    ColocaAuto();
                    Thread thrVal = new Thread(() =>
                    {
                        // Leaves out guides that ordenarOrdenes marked as unlocated.
                        List<Lugar> listaLugaresInterna = listaLugares.Where(item => item.Distancia != 2000000).ToList();
                        List<DireccionesLista> listaDirecciones = buscador.obtenerIndicacion(listaLugaresInterna, lati, lngi);
                        RunOnUiThread(() =>
                        {
                            for (int i = 0; i < listaLugaresInterna.Count(); i++)
                            {
                                Lugar lugarEle = listaLugaresInterna.ElementAt(i);
                                Lugar ultimolugarEle = new Lugar();
                                if (lugarEle.Lat == 0 || lugarEle.Lng == 0)
                                {
                                    // This lookup runs inside the UI callback, not on the worker.
                                    ultimolugarEle = buscador.obtenerLatLng(lugarEle);
                                    // IndexOf maps the entry back to its position in listaLugares
                                    // so the list entry can be replaced.
                                    colocarMarker(ultimolugarEle, listaLugares.IndexOf(lugarEle));
                                }
                                else
                                {
                                    ultimolugarEle = lugarEle;
                                    colocarMarker(ultimolugarEle, listaLugares.IndexOf(lugarEle));
                                }
                            }
                            colocarInstrucciones(listaDirecciones);
                            dialogo.Dismiss();
                        });
                    });
                    thrVal.Start();


                }
                else
                {
                    dialogo.Dismiss();
                    var alert = new Android.App.AlertDialog.Builder(this);
                    var _alertDialog = alert.Create();
                    _alertDialog.SetMessage("No existen direcciones para buscar. Si desea buscar alguna, por favor ingresar en botón 'Agregar Dirección' ");
                    _alertDialog.SetButton("Aceptar", delegate(object s, DialogClickEventArgs ev)
                    {                       
                        _alertDialog.Dismiss();
                    });
                    _alertDialog.Show();
                }
            }
            else
            {

                showDialogResponse("Error al intentar mostrar ruta. Verificar si existe conectividad.", "Error al intentar conectarse al servidor");

            }
            // Runs right away, while routing may still be in progress, so in portrait the map is
            // shown.
            SetTabletOrientation();
        }
        /// <summary>
        /// Dibuja en el mapa las líneas de la ruta según las indicaciones entregadas.
        /// </summary>
        void colocarInstrucciones(List<DireccionesLista> direccionList)
        {
            foreach (DireccionesLista itemLinea in direccionList)
            {
                PolylineOptions opcioneslineas = new PolylineOptions();
                int x = itemLinea.Indicaciones.Count;
                for (int i = 0; i < itemLinea.Indicaciones.Count; i++)
                {
                    double iLatInicial = itemLinea.Inicio.ElementAt(i).Latitude;
                    double iLngInicial = itemLinea.Inicio.ElementAt(i).Longitude;
                    double iLatFinal = itemLinea.Termino.ElementAt(i).Latitude;
                    double iLngFinal = itemLinea.Termino.ElementAt(i).Longitude;
                    opcioneslineas.Add(new LatLng(iLatInicial, iLngInicial));
                    opcioneslineas.Add(new LatLng(iLatFinal, iLngFinal));
                }

                Polyline lineas = map.AddPolyline(opcioneslineas);

                Random rnd = new Random();
                // Alpha 255 with random red, green and blue values from 0 to 255.
                lineas.Color = (int)Color.Argb(255, rnd.Next(256), rnd.Next(256), rnd.Next(256));
                lineas.Width = 5f;
            }
            // Also dismissed here because the caller dismisses only after this returns.
            dialogo.Dismiss();
        }

        /// <summary>
        /// Evento del boton de Agregar Guías.
        /// </summary>     
        void btnAgregarDireccion_Click(object sender, EventArgs e)
        {

            View inflatedView;
            inflatedView = LayoutInflater.Inflate(Resource.Layout.CrearDireccion, null);
            AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetView(inflatedView);

            btnIngAceptar = inflatedView.FindViewById<Button>(Resource.Id.btnCrdAceptar);
            btnIngCancelar = inflatedView.FindViewById<Button>(Resource.Id.btnCrdCancelar);
            btnIngAceptar.Click += btnIngAceptar_Click;
            btnIngCancelar.Click += btnIngCancelar_Click;


            dialogoAlerta = builder.Show();

        }

        /// <summary>
        /// Shared by the create and edit dialogs. The button's Tag in the layout chooses which
        /// dialog closes: "Crear" closes the add dialog and "Editar" the edit dialog. Any other tag
        /// does nothing.
        /// </summary>
        void btnIngCancelar_Click(object sender, EventArgs e)
        {
            Button btnCancelar = sender as Button;
            if (btnCancelar.Tag.ToString() == "Crear")
            {
                dialogoAlerta.Dismiss();
            }
            else if (btnCancelar.Tag.ToString() == "Editar")
            {
                dialogoEditar.Dismiss();
            }
        }

        /// <summary>
        /// Requires both the guide number and the address. Otherwise it closes the dialog, geocodes
        /// a new Lugar on a worker thread, and hands it to colocarMarker, which also checks for
        /// duplicates.
        /// </summary>
        void btnIngAceptar_Click(object sender, EventArgs e)
        {
            EditText edtNroGuia = dialogoAlerta.FindViewById<EditText>(Resource.Id.edtCrdGuia);
            EditText edtDireccion = dialogoAlerta.FindViewById<EditText>(Resource.Id.edtCrdDireccion);
            string direccion = edtDireccion.Text;

            if (edtNroGuia.Text == "" || edtDireccion.Text == "")
            {
                var alert = new Android.App.AlertDialog.Builder(this);
                var _alertDialog = alert.Create();
                _alertDialog.SetMessage("Debe ingresar Número de Guía y Dirección.");
                _alertDialog.SetButton("Aceptar", delegate(object s, DialogClickEventArgs ev)
                {
                    _alertDialog.Dismiss();
                });
                _alertDialog.Show();

            }
            else
            {
                dialogoAlerta.Dismiss();
                Lugar lugar = new Lugar();
                lugar.NumeroGuia = edtNroGuia.Text.ToString();
                lugar.Direccion = direccion;

                dialogo.Show();
                Thread thrVal = new Thread(() =>
                {
                    buscador = new BuscadorLocalizacion();
                    Lugar Nuevolugar = buscador.obtenerLatLng(lugar);
                    RunOnUiThread(() =>
                   {
                       colocarMarker(Nuevolugar);
                   }
                    );

                });

                thrVal.Start();
            }

        }

        /// <summary>
        /// Coloca un marcador en el mapa segun el Lugar entregado por parametro. Cuando se agrega nuevas direcciones.
        /// </summary>        
        void colocarMarker(Lugar lugar)
        {
            if (lugar.Lat != 0 || lugar.Lng != 0)
            {

                dialogo.Dismiss();
                lugar.Seleccionado = true;
                MarkerOptions options = new MarkerOptions();
                options.SetPosition(new LatLng(lugar.Lat, lugar.Lng));
                options.SetTitle(lugar.NumeroGuia.ToString());
                options.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.parkingPos));

                Marker marcador = map.AddMarker(options);
                lugar.Lat = marcador.Position.Latitude;
                lugar.Lng = marcador.Position.Longitude;
                string val = "";
                if (listaLugares.Count > 0)
                {
                    try
                    {
                        // First throws when nothing matches, and the catch turns that into "". For
                        // example, a new guide "123" next to an existing "123" sets val to "123"
                        // and triggers the alert.
                        val = Convert.ToString(listaLugares.Where(q => q.NumeroGuia == lugar.NumeroGuia).Select(a => a.NumeroGuia).First());
                    }
                    catch
                    {
                        val = "";
                    }
                }
                if (val == "")
                {
                    listaLugares.Add(lugar);
                    listaMarcadores.Add(marcador);
                    LatLng latln = new LatLng(lugar.Lat, lugar.Lng);
                    CameraUpdate camera = CameraUpdateFactory.NewLatLngZoom(latln, 15);
                    map.AnimateCamera(camera);
                }
                else
                {
                    var alert = new Android.App.AlertDialog.Builder(this);
                    var _alertDialog = alert.Create();
                    _alertDialog.SetMessage("La Guía " + val + " ya existe.");
                    _alertDialog.SetButton("Aceptar", delegate(object s, DialogClickEventArgs ev)
                    {
                        _alertDialog.Dismiss();
                        
                    });
                    _alertDialog.Show();
                }
            }
            else
            {
                Toast.MakeText(this, "Lugar no encontrado, reintente porfavor", ToastLength.Short).Show();
                dialogo.Dismiss();
            }
        }
        /// <summary>
        /// Coloca un marcador en el mapa segun lugar entregado por parametro, esto una vez que se realiza la busqueda de direcciones y colocarlas en el mapa.
        /// </summary>        
        void colocarMarker(Lugar lugar, int posicion)
        {
            lugar.Seleccionado = true;
            MarkerOptions options = new MarkerOptions();
            options.SetPosition(new LatLng(lugar.Lat, lugar.Lng));
            options.SetTitle(lugar.NumeroGuia.ToString());
            options.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.parkingPos));

            map.AddMarker(options);
            listaLugares[posicion] = lugar;
        }

        /// <summary>
        /// Coloca un marcador en el mapa segun lugar y marker entregado por parametro. 
        /// </summary>        
        void colocarMarker(Lugar lugar, Marker marker, int posicion)
        {
            dialogo.Dismiss();
            if (marker != null)
            {
                lugar.Seleccionado = true;
                LatLng imarcador = new LatLng(lugar.Lat, lugar.Lng);
                marker.Position = imarcador;
            }
            else
            {
                LatLng imarcador = new LatLng(lugar.Lat, lugar.Lng);
                MarkerOptions options = new MarkerOptions();
                options.SetPosition(imarcador);
                options.SetTitle("Secuencia: " + listaLugares[posicion].Secuencia.ToString() + "; Guia: " + listaLugares[posicion].NumeroGuia);
                options.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.parkingPos));

                marker = map.AddMarker(options);
                listaLugares[posicion].Lat = marker.Position.Latitude;
                listaLugares[posicion].Lng = marker.Position.Longitude;
                listaMarcadores.Add(marker);
                
            }
            MapCamera(new LatLng(lugar.Lat, lugar.Lng), 15);
        }
        /// <summary>
        /// Ajusta la vista segun la orientación dada.
        /// </summary>
        public void getOrientation()
        {
            LinearLayout.LayoutParams parametros = new LinearLayout.LayoutParams(290, ViewGroup.LayoutParams.MatchParent);
            LinearLayout.LayoutParams parametros2 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            //Se obtiene la orientación nueva
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            { //Si es horizontal, modificamos la visibilidad y parámetros para mostrar la lista
                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = parametros;
                lytContenido.Visibility = ViewStates.Visible;
            }
            else
            { //Si es vertical, modificamos la visibilidad y parámetros para mostrar el mapa
                lytContenido.Visibility = ViewStates.Gone;
                lytLista.Visibility = ViewStates.Visible;
                lytLista.LayoutParameters = parametros2;
            }

        }
        /// <summary>
        /// Obtiene y compara la orientación de la pantalla y la modifica segun corresponda.
        /// </summary>
        /// <param name="toContainer">Bool true= portrait false=landscape.</param>

        public void SetTabletOrientation(bool toContainer = true)
        {
            if (toContainer)
            {
                LinearLayout.LayoutParams parametros = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    lytContenido.Visibility = ViewStates.Visible;
                    lytLista.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                LinearLayout.LayoutParams parametros = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    lytContenido.Visibility = ViewStates.Gone;
                    lytLista.Visibility = ViewStates.Visible;
                }
            }
        }
        /// <summary>
        /// Paired with OnStart. Disconnecting stops the location updates requested in OnConnected.
        /// </summary>
        protected override void OnStop ()
		{
            mLocationClient.Disconnect();
			base.OnStop();
		}
        /// <summary>
        /// Connecting triggers OnConnected or OnConnectionFailed.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();       
        }   

        /// <summary>
        /// Coloca el marcador del auto en la última ubicación conocida.
        /// </summary>   
        private void establecerMarker() {
			Android.Locations.Location loc = mLocationClient.LastLocation;
			if (loc != null) {
				miMarkador.Position = new LatLng (loc.Latitude, loc.Longitude);
                MapCamera(new LatLng(loc.Latitude, loc.Longitude), 15);
			}
		}

        /// <summary>
        /// Registers the announcement receiver and the shared flags, then checks GPS again. For
        /// example, on first launch with GPS off, iniciarGPS has already prompted, so this is
        /// skipped. After returning from settings with GPS still off, iniciado is false and the
        /// prompt appears again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            BroadCastAnuncios.anuncios = ActividadesAnuncios.OrdenarGuias;
            iniciarAnuncios();
            PushHandlerService.isAnunciosActiva = true;
            _locationManager = (LocationManager)GetSystemService(LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        /// <summary>
        /// Registers a new receiver for ACTION_RESP in the default category. OnPause removes it.
        /// </summary>
        void iniciarAnuncios()
        {
            IntentFilter intentFilter = new IntentFilter(BroadCastAnuncios.ACTION_RESP);
            intentFilter.AddCategory(Intent.CategoryDefault);
            anuncios = new BroadCastAnuncios();
            RegisterReceiver(anuncios, intentFilter);
        }
        /// <summary>
        /// Cuando se cambia de orientación.
        /// </summary>
        /// <param name="newConfig"></param>
        public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			getOrientation(); // Actualiazmos la visibilidad de la lista y el mapa
		}
      
        /// <summary>
        /// Intflajter del menu.
        /// </summary>       
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.action_bar_items, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// Listener del menu.
        /// </summary>    
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
               ConnectivityManager cm = (ConnectivityManager)GetSystemService(ConnectivityService);
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        //Comprobamos si el lstview esta visible
                        if (lytLista.Visibility == ViewStates.Gone)
                        {
                            getOrientation();
                        }
                        else
                        {
                            this.Finish();
                        }
                        return true;                   
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            
        }
        /// <summary>
        /// Eventos que se ejecutan al estar conectado a la api de Google Maps.
        /// </summary> 
        public void OnConnected(Bundle p0)
        {
			establecerMarker();
			// If already requested, start periodic updates
			if (mUpdatesRequested) {
				mLocationClient.RequestLocationUpdates (mLocationRequest, this);
			}
        }   
        /// <summary>
        /// Eventos que se ejecutan al desconectarse de la api de Google Maps.
        /// </summary> 
        public void OnDisconnected()
        {
        }
        /// <summary>
        /// Eventos que se ejecutan al no lograr conectarse de la api de Google Maps.
        /// </summary> 
        public void OnConnectionFailed(ConnectionResult p0)
        {
            // Only a toast is shown. No reconnection is attempted.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }
        /// <summary>
        /// Eventos que se ejecutan al moverse y cambiar de ubicación coordenada.
        /// </summary> 
        public void OnLocationChanged(Android.Locations.Location p0)
        {
			
			// Moves only the car marker. The camera stays where it is.
			miMarkador.Position = new LatLng (p0.Latitude,p0.Longitude);
		}
        /// <summary>
        /// Eventos que se ejecutan al iniciar la síntesis de voz.
        /// </summary> 
        public void OnInit(OperationResult status)
        {
        }
    }
}
