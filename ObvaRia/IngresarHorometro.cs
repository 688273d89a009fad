/*
 * Collects an hourmeter inspection form and stores it in a local SQLite database, tagged with GPS
 * coordinates and a timestamp. The fields hold the AFI, the reading, the operator, damages,
 * observations, three condition spinners, and a signer name and role or a no-signature checkbox.
 * On save, the values go through Retail into the hourmeter table, and on success a copy goes to
 * TBT_OUT before EnviarListaMensajes runs. Photos use the camera intent: tomarFoto picks a file
 * under App._dir, and OnActivityResult resizes it, records it, and uploads it on a worker thread,
 * queuing it for resend if the upload fails. The signature and pause screens receive the form as
 * Intent extras from SaveDataBill, and CargaDataIntent reads those same keys back when the
 * activity is started with fromSign. OnCreate builds the location client, OnStart connects it,
 * OnConnected seeds Lat and Lon and subscribes to updates, and OnStop disconnects.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Net;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using System.Collections.Generic;
using Android.Content.PM;
using Mono.Data.Sqlite;
using System.Data;
using Android.Content.Res;
using ParserSQL;
using BusinessLayer;
using Android.Speech.Tts;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Provider;
using Java.IO;
using BusinessEntities;
using System.Threading;
using ConeccionesExternas;
using LogLibreria;

namespace ObvaRia
{
    /// <summary>
    /// Declaring Orientation and ScreenSize as handled configuration changes keeps the activity
    /// from being recreated on rotation, so fields such as Lat, Lon, _filename and path keep their
    /// values.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Ingresar Horometro", Icon = "@drawable/ic_icon_white"
             , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class IngresarHorometro : Activity, GoogleMap.IInfoWindowAdapter,
        IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener,
        Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// Request code passed to StartActivityForResult when tomarFoto launches the camera.
        /// </summary>
        private static readonly int CODIGO_FOTO = 10;
        /// <summary>
        /// When true, OnConnected subscribes this activity to periodic location updates using
        /// mLocationRequest.
        /// </summary>
        private bool mUpdatesRequested = true;
        /// <summary>
        /// These three are re-created or reopened by each persistence method, so sqlConn refers to
        /// whichever connection was opened most recently.
        /// </summary>
        private FunctionSqLite fsqlite;
        private Retail retail;
        private SqliteConnection sqlConn;

        /// <summary>
        /// Created in InicializaGPS with this activity as the connection callback and failure
        /// listener, then connected in OnStart and disconnected in OnStop.
        /// </summary>
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;

        //Datos del ingreso
        private EditText txtAfi;
        private EditText txtHorometro;
        private EditText txtOperador;
        private EditText txDaños;
        private EditText txObservaciones;
        private Button btnGuardar;
        private Button btnImagenes;
        private Button btnFirma;
        private Button btnGrabar;

        /// <summary>
        /// Each spinner's selection is stored as its SelectedItemId string, and CargaDataIntent
        /// restores it with SetSelection. For an ArrayAdapter the item id equals the position, so
        /// an id of "2" selects the third entry.
        /// </summary>
        private Spinner spnNeumatico;
        private Spinner spnDesgaste;
        private Spinner spnLubricacion;

        private EditText txtNombre;
        private EditText txtCargo;
        /// <summary>
        /// Lets the form pass validation without a signer name or role; its state is stored as "1"
        /// or "0" through convertBit.
        /// </summary>
        private CheckBox chkSinFirma;
        private Spinner spnEvaluacion;

        /// <summary>
        /// Used only to ask whether the GPS provider is enabled; the coordinates themselves come
        /// from mLocationClient.
        /// </summary>
        LocationManager _locationManager;
        /// <summary>
        /// Absolute path of the last captured photo, set in OnActivityResult and read by the upload
        /// thread, SaveImgForResent and deleteImages.
        /// </summary>
        private string path = "";

        /// <summary>
        /// Coordinates are kept as strings with a dot decimal separator, and they are empty when no
        /// fix was available at connection time.
        /// </summary>
        private string Lat;
        private string Lon;
        private string Alt;
        public TextToSpeech SpeechText { get; set; }

        private string paginaAnterior;
        private string CodCliente = string.Empty;

        private ActionBar bar;

        /// <summary>
        /// Name of the SQLite database that every persistence method checks with ExistDataBase
        /// before opening it.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";

        private ProgressDialog dialogo;
        /// <summary>
        /// Set when OnCreate has already warned that GPS is off, so the OnResume that follows does
        /// not show a second warning. This class does not reset it.
        /// </summary>
        private bool iniciado = false;

        private int posicionEstados;
        private int posicionParentescos;
        /// <summary>
        /// Base name of the photo without its extension; tomarFoto sets it and OnActivityResult
        /// uses it to rebuild the file path.
        /// </summary>
        private string _filename;
        private ISharedPreferences preferencias;

        /// <summary>
        /// Datos de IdMobile para uso en el envío de datos
        /// </summary>
        private string idMobile;
        private string tipoflujo = string.Empty;
        /// <summary>
        /// EnviarListaMensajes is called in the finally block after each database write in
        /// ingresarFormulario and RegistraAlmacenamientoImagen.
        /// </summary>
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        /// <summary>
        /// Reassigned on every call to showDialogResponse.
        /// </summary>
        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;

        private AlertDialog dialogoEditar;
        private Android.Locations.Location _currentLocation;

        private bool seActualiza;

        /// <summary>
        /// carpeta is set by crearCarpetaFoto; tomarFoto counts its entries to number new photo
        /// files.
        /// </summary>
        File archivo;
        File carpeta;

        private bool puedeHablar = false;
        /// <summary>
        /// OnPause unregisters this receiver inside a try block, so an exception thrown there does
        /// not stop the pause.
        /// </summary>
        private BroadcastHablar hablar;

        /// <summary>
        /// CREA LA INTERFAZ 
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout must be set before Inicializaelementos and InicializaSpinner, because
            // they look up their views in it.
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.BuscarData_Layout);

            // Enabling home-as-up makes the action bar's back arrow reach the
            // Android.Resource.Id.Home case in OnOptionsItemSelected, which finishes the activity.
            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            //Inicializa elementos de la interfaz
            Inicializaelementos();

            //Agrega Spinner
            InicializaSpinner();

            //Inicializa GPS
            InicializaGPS();

            // idMobile defaults to an empty string when the preference is missing, and it is
            // passed to every EnviarListaMensajes call.
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // GetStringExtra returns null for a missing key, and null differs from "", so a
            // missing extra still enters this branch and stores null.
            if (Intent.GetStringExtra("pagina") != "")
                paginaAnterior = Intent.GetStringExtra("pagina");

            if (Intent.GetStringExtra("guia") != "")
            {
                string guia = Intent.GetStringExtra("guia");

                // fromSign marks a return from the signature screen. The form is then refilled
                // from the extras that SaveDataBill wrote before leaving, instead of starting
                // blank.
                if (Intent.GetBooleanExtra("fromSign", false))
                {
                    CargaDataIntent();
                }
                else
                {
                    ExisteGuia();
                }
            }
        }

        /// <summary>
        /// INICIALIZA ELEMENTOS DE LA INTERFAZ
        /// </summary>
        private void Inicializaelementos()
        {
            //textview
            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);
            // The IDs must exist in BuscarData_Layout; otherwise FindViewById returns null and the
            // event wiring below fails.
            txtHorometro = FindViewById<EditText>(Resource.Id.txtHorometro);
            txtOperador = FindViewById<EditText>(Resource.Id.txtOperador);
            txDaños = FindViewById<EditText>(Resource.Id.txtDañosCliente);
            txObservaciones = FindViewById<EditText>(Resource.Id.txtObservaciones);
            txtNombre = FindViewById<EditText>(Resource.Id.txtFirmaName);
            txtCargo = FindViewById<EditText>(Resource.Id.txtCargo);
            chkSinFirma = FindViewById<CheckBox>(Resource.Id.chkSinFirma);
            //button
            btnGuardar = FindViewById<Button>(Resource.Id.btnAccept);
            btnImagenes = FindViewById<Button>(Resource.Id.btnImagen);
            btnFirma = FindViewById<Button>(Resource.Id.btnfirma);

            //Manejador de eventos de Button
            btnGuardar.Click += new EventHandler(btnGuardar_Click);
            // Handlers are attached once here; the activity is not recreated on rotation, so they
            // are not attached twice.
            btnImagenes.Click += new EventHandler(btnImagenes_Click);
            btnFirma.Click += new EventHandler(btnFirma_Click);
        }

        /// <summary>
        /// INICIALIZA SPINNER
        /// </summary>
        private void InicializaSpinner()
        {
            // The spinners are looked up here and not in Inicializaelementos, so this must run
            // after SetContentView.
            spnLubricacion = FindViewById<Spinner>(Resource.Id.spnLubricacion);
            spnDesgaste = FindViewById<Spinner>(Resource.Id.spnDesgaste);
            spnNeumatico = FindViewById<Spinner>(Resource.Id.spnNeumatico);

            //handler de spinner
            spnLubricacion.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spnLubricacion_ItemSelected);
            //Cargar spinner 
            var adapter = ArrayAdapter.CreateFromResource(
                this, Resource.Array.spnArrayLubricacionHorometro, Android.Resource.Layout.SimpleSpinnerItem);
            // Each adapter reads its entries from a string-array resource and shows them with the
            // stock spinner item and drop-down layouts.
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnLubricacion.Adapter = adapter;

            //handler de spinner
            spnDesgaste.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spnDesgaste_ItemSelected);
            //Cargar spinner 
            var adapterDesgaste = ArrayAdapter.CreateFromResource(
                this, Resource.Array.spnArrayDesgasteHorometro, Android.Resource.Layout.SimpleSpinnerItem);
            // Positions in this array are what the form saves as the Desgaste value.
            adapterDesgaste.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnDesgaste.Adapter = adapterDesgaste;

            //handler de spinner
            spnNeumatico.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spnNeumatico_ItemSelected);
            //Cargar spinner 
            var adapterNeumatico = ArrayAdapter.CreateFromResource(
                this, Resource.Array.spnArrayDesgasteHorometro, Android.Resource.Layout.SimpleSpinnerItem);
            // The tyre spinner is filled from the same wear array resource as spnDesgaste, so both
            // offer the same options at the same positions.
            adapterNeumatico.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnNeumatico.Adapter = adapterNeumatico;
        }

        /// <summary>
        /// METODOS DE SPINNERS
        /// </summary>
        private void spnLubricacion_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The form reads the current choice later through SelectedItemId, not from this
            // handler.
            spnLubricacion = (Spinner)sender;
            string value = spnLubricacion.GetItemIdAtPosition(e.Position).ToString();
        }

        private void spnDesgaste_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnDesgaste = (Spinner)sender;
            string value = spnDesgaste.GetItemIdAtPosition(e.Position).ToString();
        }

        private void spnNeumatico_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnNeumatico = (Spinner)sender;
            string value = spnNeumatico.GetItemIdAtPosition(e.Position).ToString();
        }

        /// <summary>
        /// METODOS DE GPS
        /// </summary>
        private void InicializaGPS()
        {
            // GPS HABILITIADO
            _locationManager = (LocationManager)GetSystemService(LocationService);
            // If the GPS provider is off, the user is warned once here and iniciado is set to keep
            // OnResume quiet.
            if (!(_locationManager.IsProviderEnabled(LocationManager.GpsProvider)))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            //CONECTA GPS
            mLocationClient = new LocationClient(this, this, this);

            // High accuracy with a 5000 ms interval asks for a fix about every five seconds, and
            // the 1000 ms fastest interval accepts fixes that arrive as often as once a second.
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }

        /// <summary>
        /// METODOS DE ONCLICK
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // ingresarFormulario returns false both when validation fails and when the insert
            // fails, so either case ends in this error dialog, raised after any dialog that
            // ingresarFormulario already showed.
            if (ingresarFormulario())
                showDialogResponse("Horómetro ingresado con exito.", "Ingreso exitoso");
            else
                showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
        }

        private void btnImagenes_Click(object sender, EventArgs e)
        {
            // tomarFoto checks for a camera app and a filled AFI and reading before launching the
            // camera.
            tomarFoto();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            // The inflated menu provides the menu_share item looked up here and the menu_pausa
            // item handled in OnOptionsItemSelected.
            MenuInflater.Inflate(Resource.Menu.compartirmenu, menu);

            var item = menu.FindItem(Resource.Id.menu_share);
            var shareActionProvider = (ShareActionProvider)item.ActionProvider;

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Metodo abstracto de menu
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            var ManagerConnectivity = (ConnectivityManager)GetSystemService(Context.ConnectivityService);

            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                // The pause screen receives the whole form through SaveDataBill plus the name of
                // this screen, and this activity then finishes, so the form's data survives only
                // in those extras.
                case Resource.Id.menu_pausa:
                    try
                    {
                        Intent nuevaVentana = new Intent(this, typeof(MenuPausa));
                        nuevaVentana.PutExtra("PantallaAnterior", "IngresarHorometro");
                        SaveDataBill(nuevaVentana);
                        StartActivity(nuevaVentana);
                        Finish();
                    }
                    catch (Exception)
                    { 
                        Toast.MakeText(this, Resource.String.ErrorMenu, ToastLength.Long).Show();
                    }

                    return true;

                default:

                    return base.OnOptionsItemSelected(item);
            }
        }
        #region metodos de persistencia de datos

        /// <summary>
        /// Validates, opens the database if it exists, inserts the hourmeter row, and on success
        /// queues a TBT_OUT copy. It returns true only when validation passed and
        /// InsertaTBTHorometro reported success.
        /// </summary>
        protected bool ingresarFormulario()
        {
            //CODIGOSQLITE
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            // The connection is opened only when this check finds the database.
            bool existData = fsqlite.ExistDataBase(dataBaseName);
            bool answerIngreso = false;

            if (validaFormulario())
            {
                if (existData)
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string afi = txtAfi.Text.ToString();
                    string horometro = txtHorometro.Text.ToString();
                    string operador = txtOperador.Text.ToString();
                    string observaciones = txObservaciones.Text.ToString();
                    string danoCliente = txDaños.Text.ToString();

                    string nombre = txtNombre.Text.ToString();
                    string cargo = txtCargo.Text.ToString();

                    string estado = spnLubricacion.SelectedItemId.ToString();
                    string parentesco = spnDesgaste.SelectedItemId.ToString();
                    string evaluacion = spnNeumatico.SelectedItemId.ToString();

                    // Checked.ToString() yields "True" or "False", which convertBit maps to "1" or
                    // "0".
                    string signed = convertBit(chkSinFirma.Checked.ToString());
                    // Timestamp format is eight date digits, a space, then 24-hour hours and
                    // minutes.
                    string fecha = DateTime.Now.ToString("yyyyMMdd HH:mm");

                    string cod = "";
                    string tipoTarea = "IHO";

                    // Lat and Lon stay null until OnConnected or OnLocationChanged runs, so they
                    // are stored as empty strings in that case.
                    if (Lat == null)
                        Lat = "";

                    if (Lon == null)
                        Lon = "";

                    // The key here is the AFI, a hyphen and today's date as yyyyMMdd, so AFI "A12"
                    // gives "A12-" followed by eight digits. Photos and the signature flow build
                    // their key as AFI-hyphen-reading instead.
                    string guia = afi + "-" + DateTime.Now.ToString("yyyyMMdd");
                    answerIngreso = true;

                    // Values are matched to parameter names by position: the 17 entries here pair
                    // one to one with the 17 names below. Lubricacion, Desgaste and Neumatico take
                    // estado, parentesco and evaluacion, so the order of both arrays must change
                    // together.
                    string[] vector = { guia, tipoTarea, afi, cod, horometro, operador, danoCliente, observaciones, nombre
                        , cargo, signed, estado, parentesco, evaluacion, Lat, Lon, fecha };

                    string[] vector2 = { "@nro_guia", "@TipoTarea", "@AFI", "@Cod_tec", "@Horometro", "@Operador",
                        "@DañosCliente", "@Observaciones", "@NombreFirma", "@CargoFirma", "@SinFirma", "@Lubricacion",
                        "@Desgaste", "@Neumatico", "@Lat", "@Lon", "@Fecha"};

                    string mensajeUsuario = "";

                    // The success flag from this insert becomes the method's result unless an
                    // exception follows.
                    answerIngreso = retail.InsertaTBTHorometro(sqlConn, vector, vector2);

                    mensajeUsuario = "Datos Ingresados Correctamente.";


                    // The outgoing copy is written only after the main insert succeeded, with
                    // table name TBT_OUT and task code IHO.
                    if (answerIngreso)
                    {
                        //TBT OUT
                        string[] vector3 = { guia, tipoTarea, afi, cod, horometro, operador, danoCliente, observaciones, nombre
                        , cargo, signed, estado, parentesco, evaluacion, Lat, Lon, fecha };

                        string[] vector4 = { "@nro_guia", "@TipoTarea", "@AFI", "@Cod_tec", "@Horometro", "@Operador",
                        "@DañosCliente", "@Observaciones", "@NombreFirma", "@CargoFirma", "@SinFirma", "@Lubricacion",
                        "@Desgaste", "@Neumatico", "@Lat", "@Lon", "@Fecha"};
                        retail.InsertaData(sqlConn, vector3, vector4, "TBT_OUT", "IHO");

                        showDialogResponse(mensajeUsuario, "Tarea Realizada");
                    }
                    else
                        showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");

                }
                catch (Exception e)
                {
                    // Any exception in the block makes the method return false, shows the full
                    // exception text, and logs a database error.
                    answerIngreso = false;
                    showDialogResponse(e.ToString(), "Error");
                    new LogInterno().ingresarError(Errores.ErrorDatabase);
                }
                finally
                {
                     // Runs after success and failure alike, so message sending is triggered even
                     // when nothing was inserted.
                     fsqlite.CloseConection(sqlConn);
                     envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
            return answerIngreso;
        }

        /// <summary>
        /// proceso que crea un popup que muestra en pantalla el resultado del proceso que se ha solicitado 
        /// e informa de que ha ocurrido en el formulario
        /// </summary>
        private void showDialogResponse(string message, string title = "")
        {
            // A fresh builder and dialog are made on each call; Aceptar simply dismisses the
            // dialog. The title defaults to an empty string.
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
        #endregion

        #region Metodos de Google Maps
        public View GetInfoContents(Marker p0)
        {
            // Returning null from both adapter methods makes Google Maps fall back to its default
            // info window.
            return null;
        }
        public View GetInfoWindow(Marker p0)
        {
            return null;
        }
        #endregion

        #region metodos de GPS
        public void OnConnected(Bundle p0)
        {
            // LastLocation can be null when no fix is known yet; Lat and Lon are then cleared,
            // while Alt keeps its previous value.
            Android.Locations.Location location = mLocationClient.LastLocation;

            if (location == null)
            {
                Lat = "";
                Lon = "";
            }
            else
            {
                // ToString uses the current culture, so in a comma-decimal locale a value such as
                // -33,45 becomes -33.45 after the replace.
                Lat = location.Latitude.ToString().Replace(',', '.');
                Lon = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }

            // Si la aplicación configuró solicitar actualizaciones, las iniciamos.
            if (mUpdatesRequested)
            {
                // Updates go to OnLocationChanged with the 5000 ms and 1000 ms intervals set in
                // InicializaGPS.
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionFailed(ConnectionResult p0)
        {
            // A failed connection shows only a toast; Lat and Lon then stay as they were, possibly
            // null, and ingresarFormulario stores them as empty.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        public void OnLocationChanged(Android.Locations.Location p0)
        {
            // Each update overwrites the previous coordinates, so a save uses the most recent fix,
            // with the same dot-separator normalisation as OnConnected.
            Lat = p0.Latitude.ToString().Replace(',', '.');
            Lon = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        #endregion

        #region Metodos de Hablar
        public void OnInit([GeneratedEnum] Android.Speech.Tts.OperationResult status)
        {

        }
        #endregion

        #region Metodos de Bit vs Bool
        /// <summary>
        /// Both "true" and "True" give "1"; any other input, including null, gives "0".
        /// </summary>
        private string convertBit(string dato)
        {
            string bit;
            if (dato == "true" || dato == "True")
                bit = "1";
            else
                bit = "0";

            return bit;
        }
        #endregion

        /// <summary>
        /// Metodo que valida el formulario
        /// </summary>
        /// <returns></returns>
        private bool validaFormulario()
        {
            // Only the AFI is required here, so an empty reading still passes validation.
            if (txtAfi.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo AFI", "Error al ingreso de datos");
                return false;
            }

            // The signer check fails only when name and role are both empty and the checkbox is
            // unchecked. An empty name with role "Jefe" and the box unchecked passes.
            if (txtNombre.Text == "" && txtCargo.Text == "" && !chkSinFirma.Checked)
            {
                showDialogResponse("Debe validar con el cliente", "Error en ingreso de datos.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// PROCESOS ADICIONALES
        /// </summary>
        protected override void OnStart()
        {
            // Connecting here and disconnecting in OnStop ties location tracking to the activity
            // being visible. mLocationClient was created in OnCreate, which runs first.
            base.OnStart();
            mLocationClient.Connect();
        }

        protected override void OnStop()
        {
            base.OnStop();

            mLocationClient.Disconnect();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // GPS HABILITIADO
            _locationManager = (LocationManager)GetSystemService(LocationService);
            // Rechecks GPS on every resume, but only while iniciado is false, that is, when
            // OnCreate found GPS enabled.
            if (!(_locationManager.IsProviderEnabled(LocationManager.GpsProvider)) && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        /// <summary>
        /// Metodo que se ejecuta cuando la vista se encuentra pausada y libera los recursos del sistema cuando no los ocupa
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            // UnregisterReceiver throws when the receiver is not registered, and the catch keeps
            // that from breaking the pause.
            try
            {
                UnregisterReceiver(hablar);
            }
            catch(Exception e)
            {
                string errorMessage = e.Message;
            }
        }

        private bool PodemosSacarFoto()
        {
            // MatchDefaultOnly restricts the query to activities that accept the default category;
            // the method returns true only if at least one can capture an image.
            Intent intentFotos = new Intent(MediaStore.ActionImageCapture);
            IList<ResolveInfo> appsList = PackageManager.QueryIntentActivities(intentFotos, PackageInfoFlags.MatchDefaultOnly);
            if (appsList != null && appsList.Count > 0)
                return true;

            return false;
        }

        private void crearCarpetaFoto()
        {
            // The folder is created inside the public Pictures directory if it is missing. It is
            // then stored in App._dir, which tomarFoto and OnActivityResult use to build photo
            // paths.
            carpeta = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), "Eldelio_FirmasFotos");

            if (!carpeta.Exists())
                carpeta.Mkdir();

            App._dir = carpeta;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            bool answer;
            // Every result except Canceled is handled as a finished capture.
            if (resultCode != Result.Canceled)
            {
                // Make it available in the gallery
                Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                // contentUri points at the capture file so the media scanner broadcast below can
                // add it to the gallery.
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);

                // The target size is the screen height in pixels and a fixed width of 2064, and
                // the portrait flag tells the resize helper which way the screen is turned.
                int height = Resources.DisplayMetrics.HeightPixels;
                int width = 2064;
                bool bolVeritcal = false;
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                    bolVeritcal = true;

                var bytes = BitmapHelpers.ResizeBitmapInMemory(App._file.Path, width, height, bolVeritcal);
                path = App._file.AbsolutePath;

                // When the camera wrote to App._file as set in tomarFoto, this names the same file
                // (App._dir plus _filename and .jpg). The resized bytes then replace the full-size
                // image, and path refers to the resized photo.
                Java.IO.File newFile = new Java.IO.File(App._dir, _filename + ".jpg");
                newFile.CreateNewFile();
                Java.IO.FileOutputStream outs = new Java.IO.FileOutputStream(newFile);
                outs.Write(bytes);
                outs.Close();

                // The image is registered under the AFI-hyphen-reading key, for example AFI "A1"
                // and reading "350" give "A1-350".
                string guia = txtAfi.Text + "-" + txtHorometro.Text;
                RegistraAlmacenamientoImagen(_filename + ".jpg", guia);

                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);

                showDialogResponse("Foto almacenada correctamente.", "Tarea Realizada");

                dialogo = new ProgressDialog(this);
                dialogo.SetMessage("Subiendo la foto al servidor, por favor espere");
                dialogo.Show();

                // The upload runs on a worker thread to keep the UI responsive. Dismissing the
                // progress dialog and showing the result must go through RunOnUiThread.
                new Thread(new ThreadStart(delegate
                {
                    SubirArchivos ftp = new SubirArchivos();
                    string respuesaSubida = ftp.subirFoto(path);
                    RunOnUiThread(() =>
                    {
                        dialogo.Dismiss();

                        // Only the exact reply "Guardado" counts as success; any other reply
                        // queues the file for a later resend.
                        if (respuesaSubida == "Guardado")
                            showDialogResponse("Foto enviada correctamente.", "Tarea Realizada");
                        else
                        {
                            answer = SaveImgForResent(path);
                            if (answer == true)
                            {
                                showDialogResponse("Error al enviar la foto. Si existe un problema de conectividad, se reenviará la imagen cuando esta ultima se restablezca.", "Error");
                            }
                            else
                            {
                                showDialogResponse("Ha ocurrido un error al intentar reenviar la imagen. Por favor contactese con el administrador de la aplicación", "Error");
                            }
                        }
                    });
                })).Start();

                // The base handler is called only on this branch.
                base.OnActivityResult(requestCode, resultCode, data);
            }
            else
            {
                showDialogResponse("No se ha guardado la foto.", "Tarea no Realizada");
            }
        }
        /// <summary>
        /// Registra nombre y fecha de almacenamiento de lainagen
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="guia"></param>
        private void RegistraAlmacenamientoImagen(string filename, string guia)
        {
            // If the database is missing, nothing is recorded and no sending is triggered, because
            // both steps sit inside this check.
            string fecha = DateTime.Now.ToString("yyyyMMdd HH:mm");

            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool existData = fsqlite.ExistDataBase(dataBaseName);

            if (existData)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] data = { guia, filename, fecha };

                    string[] propertyName = { "@nro_guia", "@filename", "@fechahora" };

                    // The row holds the key, the file name and the timestamp, written with table
                    // name TBT_OUT and type Img.
                    retail.InsertaData(sqlConn, data, propertyName, "TBT_OUT", "Img");

                }
                catch
                {
                    new LogInterno().ingresarError(Errores.ErrorFormatBD);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
        }

        /// <summary>
        /// Metodo que hace el llamado de la camara del dispositivo y realiza las fotografias
        /// </summary>
        private void tomarFoto()
        {
            // Empresa and Movil default to empty strings; an empty Empresa means the camera is not
            // started below.
            ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(this);
            string nroEmpresa = pref.GetString("Empresa", "");
            string nroMovil = pref.GetString("Movil", "");

            string guiaTrans = txtAfi.Text + "-" + txtHorometro.Text;
            //validamos si podemos usar la camara
            if (PodemosSacarFoto())
            {
                crearCarpetaFoto();

                if (guiaTrans != "")
                {
                    // ExisteGuia requires both the AFI and the reading to be non-empty.
                    if (ExisteGuia())
                    {
                        //si la guia contiene datos
                        string nombreFoto = "foto_" + guiaTrans;
                        if (nroEmpresa != "")
                        {
                            //si el movil viene agregar al nombre
                            nombreFoto = nombreFoto + "_" + nroMovil;
                            //concatenar el nombre con la empresa
                            nombreFoto = nombreFoto + "_" + nroEmpresa;
                        }

                        //agregamos datos al nombre de la foto
                        if (nroEmpresa != "")
                        {
                            Intent intentFoto = new Intent(MediaStore.ActionImageCapture); //ActionImageCapture es el nombre de la intencion, que en este caso es hacer foto
                            // The suffix is the number of entries already in the folder; with 4
                            // entries the base name becomes "foto_A1-350_7_3_4", so names grow
                            // with the folder's contents.
                            string[] archivos = carpeta.List();
                            _filename = string.Format(nombreFoto + "_{0}", archivos.Length);

                            App._file = new Java.IO.File(App._dir, _filename + ".jpg");
                            //parsear file a uri para enviar el uri
                            intentFoto.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
                            StartActivityForResult(intentFoto, CODIGO_FOTO);
                        }
                    }
                    else
                    {
                        string mensaje = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una foto";
                        string title = "Denegado";
                        showDialogResponse(mensaje, title);
                        showDialogResponse("La guía informada aún no ha sido ingresada. Por favor, ingrese esta guía antes de asignar una foto", "Denegado");
                    }
                }
                else
                {
                    string mensaje = "Primero debe ingresar un número de orden";
                    string title = "Denegado";
                    showDialogResponse(mensaje, title);
                }

            }
            else
            {
                string mensaje = "No es posible utilizar esta característica";
                string title = "Error";
                showDialogResponse(mensaje, title);
            }
        }


        /// <summary>
        /// Registra la imagen no enviada para su posterior reenvío
        /// </summary>
        private bool SaveImgForResent(string path)
        {
            // Queues a failed upload by inserting its path with Procesado "0". It returns false
            // when the database is missing or the insert throws.
            bool answer = false;
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool existData = fsqlite.ExistDataBase(dataBaseName);

            if (existData)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] data = { path, "0" };

                    string[] propertyName = { "@Path", "@Procesado" };

                    answer = retail.InsertaImgsNoEnviadas(sqlConn, data, propertyName);

                }
                catch
                {
                    new LogInterno().ingresarError(Errores.ErrorFormatBD);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return answer;
        }

        private void deleteImages()
        {
            // Deletes the local copy at path if it exists; a missing file is ignored.
            Java.IO.File photoFile = new Java.IO.File(path);

            if (photoFile.Exists())
                photoFile.Delete();
        }

        /// <summary>
        /// Shows the existing progress dialog, so dialogo must already be set, as OnActivityResult
        /// does. On a "Guardado" reply the local file is deleted.
        /// </summary>
        private void subirFoto(string path)
        {
            dialogo.SetMessage("Subiendo la pagina al servidor, por favor espere");
            dialogo.Show();

            new Thread(new ThreadStart(delegate
            {
                SubirArchivos ftp = new SubirArchivos();
                string isReady = ftp.subirFoto(path);
                RunOnUiThread(() =>
                {
                    if (isReady == "Guardado")
                    {
                        deleteImages();
                    }

                    dialogo.Dismiss();
                });

            })).Start();
        }

        /// <summary>
        /// Opens the signature screen with the form in extras and finishes this activity, so the
        /// form comes back only if that screen restarts this one with those extras and fromSign.
        /// </summary>
        private void btnFirma_Click(object sender, EventArgs e)
        {
            string titulo, mensaje;
            string existGuia = txtAfi.Text + "-" + txtHorometro.Text;
            if (existGuia != "")
                if (ExisteGuia())
                {
                    Intent nuevaVentana = new Intent(this, typeof(Firma));
                    SaveDataBill(nuevaVentana);
                    StartActivity(nuevaVentana);
                    Finish();
                }
                else
                {
                    mensaje = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una firma";
                    titulo = "Denegado";
                    showDialogResponse(mensaje, titulo);
                }
            else
            {
                mensaje = "Debe ingresar un número de orden primero.";
                titulo = "Error al almacenar firma";
                showDialogResponse(mensaje, titulo);
            }
        }

        /// <summary>
        /// Guarda los datos que el usuario ingrese
        /// </summary>
        /// <param name="intent"></param>
        private void SaveDataBill(Intent intent)
        {
            // The extra keys written here are the ones CargaDataIntent reads back, so renaming one
            // requires changing both methods.
            string guia = txtAfi.Text + "-" + txtHorometro.Text;
            intent.PutExtra("guia", guia);               //Numero de guia 
            intent.PutExtra("TipoTarea", "IHO");                               //Tipo de Tarea
            intent.PutExtra("AFI", txtAfi.Text.ToString());
            intent.PutExtra("Cod_tec", "");
            intent.PutExtra("Horometro", txtHorometro.Text.ToString());
            intent.PutExtra("Operador", txtOperador.Text.ToString());
            intent.PutExtra("DañosCliente", txDaños.Text.ToString());
            intent.PutExtra("Observaciones", txObservaciones.Text.ToString());
            intent.PutExtra("NombreFirma", txtNombre.Text.ToString());
            intent.PutExtra("CargoFirma", txtCargo.Text.ToString());
            // SinFirma travels as "1" or "0" and is turned back into a checkbox state by
            // convertBool.
            intent.PutExtra("SinFirma", convertBit(chkSinFirma.Checked.ToString()));
            // Spinner ids are sent as strings and parsed with Int32.Parse on return; this works
            // because an ArrayAdapter's item id is its position.
            intent.PutExtra("Lubricacion", spnLubricacion.SelectedItemId.ToString());
            intent.PutExtra("Desgaste", spnDesgaste.SelectedItemId.ToString());
            intent.PutExtra("Neumatico", spnNeumatico.SelectedItemId.ToString());
            intent.PutExtra("Lat", Lat);
            intent.PutExtra("Lon", Lon);
            intent.PutExtra("Fecha", DateTime.Now.ToString("yyyyMMdd HH:mm"));
            intent.PutExtra("Vista", "IngresoHorometro");
        }


        /// <summary>
        /// Valida que existan los datos minimos para continuar, compara afiTotal y Horometro no vacios
        /// </summary>
        /// <returns></returns>
        private bool ExisteGuia()
        {
            // Returns true only when both the AFI and the reading are non-empty; no database
            // lookup is made.
            bool answer = false;
            string guia = txtAfi.Text + "-" + txtHorometro.Text;

            if (txtAfi.Text == "" || txtHorometro.Text == "")
                answer = false;
            else
                answer = true;

            return answer;
        }

        /// <summary>
        /// Carga el data que viene del intent
        /// </summary>
        private void CargaDataIntent()
        {
            // Expects extras shaped by SaveDataBill. Int32.Parse throws if any spinner extra is
            // missing or not numeric, which would stop OnCreate.
            txtAfi.Text = Intent.GetStringExtra("AFI");
            txtHorometro.Text = Intent.GetStringExtra("Horometro");
            txtOperador.Text = Intent.GetStringExtra("Operador");
            txObservaciones.Text = Intent.GetStringExtra("Observaciones");
            txDaños.Text = Intent.GetStringExtra("DañosCliente");
            txtNombre.Text = Intent.GetStringExtra("NombreFirma");
            txtCargo.Text = Intent.GetStringExtra("CargoFirma");
            // Setear el estado de desgaste
            spnLubricacion.SetSelection((Int32.Parse(Intent.GetStringExtra("Lubricacion"))));
            spnDesgaste.SetSelection((Int32.Parse(Intent.GetStringExtra("Desgaste"))));
            spnNeumatico.SetSelection((Int32.Parse(Intent.GetStringExtra("Neumatico"))));
            chkSinFirma.Checked = convertBool(Intent.GetStringExtra("SinFirma"));

            // Restored coordinates are kept until OnConnected or OnLocationChanged overwrites them
            // with a fresh fix.
            Lat = Intent.GetStringExtra("Lat");
            Lon = Intent.GetStringExtra("Lon");
        }
        /// <summary>
        /// Only "1" maps to true; "0", null or anything else gives false.
        /// </summary>
        private bool convertBool(string dato)
        {
            if (dato == "1")
                return true;
            else
                return false;
        }

    }
}
