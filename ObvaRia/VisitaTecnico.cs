/*
 * Runs a technician visit form whose data lives in one local SQLite database. Lists of companies,
 * solutions, regions, clients and status codes are read into searchable pick dialogs, and the form
 * is saved as a draft row in WTC_UltimaAcciones whenever focus changes. OnCreate binds views and
 * loads the lists, starts location tracking, may load a stored visit by report number, and then
 * restores the draft. Photo buttons start the camera under a name built from the report number;
 * the result is resized, recorded and uploaded on a worker thread. Saving validates the form,
 * inserts or updates the visit, queues an outbound row and clears the draft.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Util;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using BusinessLayer;
using ConeccionesExternas;
using Mono.Data.Sqlite;
using ParserSQL;
using Exception = System.Exception;
using File = Java.IO.File;
using FileOutputStream = Java.IO.FileOutputStream;
using Uri = Android.Net.Uri;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using Android.Preferences;
using Android.Gms.Common;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;
using Android.Gms.Location;
using IN.Galaxyofandroid.Spinerdialog;
using System.Threading;
using Android.Graphics;
using LogLibreria;

namespace ObvaRia
{
    /// <summary>
    /// The ScreenSize and Orientation config changes make Android hand rotation to this instance
    /// instead of recreating it. So fields such as _filename, guia and the confirmation flags stay
    /// set while the camera or a scanner is in front. OnActivityResult still reads the orientation
    /// at the moment it runs.
    /// </summary>
    [Activity(Theme="@style/AppTheme2",Label = "Visita Tecnico", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class VisitaTecnico : Activity,
          GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks
        , IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener, IOnSpinerItemClick
    {
        #region Variables
        /// <summary>
        /// Every FunctionSqLite ExistDataBase and OpenConection call in this class gets this name,
        /// so the lists, the draft table, visits and outbound queues all share the same SQLite
        /// file.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        /// <summary>
        /// Request code passed to StartActivityForResult when the camera starts. OnActivityResult
        /// does not compare it and acts only on resultCode.
        /// </summary>
        static readonly int CODIGO_FOTO = 10;

        /// <summary>
        /// fsqlite, retail and sqlConn are shared working objects. Most data methods replace
        /// fsqlite and retail with new instances and overwrite sqlConn with a newly opened
        /// connection, so whichever method ran last owns them. fsqlite is first assigned by
        /// GetStatusList inside InicializaElementos, and CargarUltimosDatos and GrabarUltimosDatos
        /// depend on that.
        /// </summary>
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;

        /// <summary>
        /// Login helper. OnCreate uses CompruebaDatosCombos to decide whether the screen may stay
        /// open, and GuardarDatos calls RetornaLogin to read the user name and app version stored
        /// with the visit.
        /// </summary>
        LoginClass log = new LoginClass();
        /// <summary>
        /// Nothing in this class sets it to false, so OnConnected always subscribes to periodic
        /// updates after reading the last known location.
        /// </summary>
        bool mUpdatesRequested = true;
        LocationClient mLocationClient;
        LocationRequest mLocationRequest;
        /// <summary>
        /// Status code sent as Estado with the saved visit and with every intent built by
        /// SaveDataBill. It starts as this literal and changes only through the hidden status
        /// spinner (SelectedItemStatus) or CargaDataIntent. validaFormulario refuses to continue
        /// while it equals "40".
        /// </summary>
        string EstadoGuia = "41";
        /// <summary>
        /// Absolute path of the photo last handled by OnActivityResult. The upload thread,
        /// SaveImgForResent and deleteImages all read this field directly, not a copy of it.
        /// </summary>
        string path = "";

        /// <summary>
        /// Each list is kept in three parallel forms: the raw DataTable, an array of typed items
        /// with code and description that FindIndex searches, and a spin adapter built over that
        /// array. The arrays stay null when the database file is absent, and every method that
        /// calls ToList on them needs the lists to have loaded.
        /// </summary>
        DataTable list_Empresas;
        Empresa[] empresas;
        CompanySpinAdapter adapterEmpresa;

        DataTable list_estados;
        Estado[] estados;
        StatesSpinAdapter adapterEstados;

        DataTable list_Solucion;
        Solucion[] soluciones;
        SolutionSpinAdapter adapterSolucion;

        DataTable list_Region;
        RegionNumero[] regionesNumero;
        RegionSpinAdapter adapterRegion;

        DataTable list_Cliente;
        Cliente[] clientes;
        CustomerSpinAdapter adapterCliente;


        int ActivoCliente;
        int posicionEmpresa;
        int posicionEstados;
        int posicionSolucion;
        int posicionRegion;
        int posicionCliente;
        
        ActionBar bar;

        ProgressDialog dialogo;

        /// <summary>
        /// Set only in InicializaGPS, when GPS is off at creation, and never cleared. If that first
        /// prompt appeared, OnResume never prompts again for this instance; if GPS was on at
        /// creation, OnResume prompts each time it finds GPS off.
        /// </summary>
        bool iniciado;

        private int posicionParentescos;

        /// <summary>
        /// Base file name, without extension, of the photo being taken. tomarFoto or
        /// ReconocimientoDePatente sets it just before starting the camera, and OnActivityResult
        /// writes the resized image and the database record under this name plus ".jpg".
        /// </summary>
        string _filename;

        /// <summary>
        /// Outbound sender. EnviarListaMensajes is called with idMobile after an image record or a
        /// visit is written, each time from a finally block, so it runs even when the write failed.
        /// </summary>
        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();

        ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier from the default shared preferences, or empty when none is stored; it
        /// is passed to every EnviarListaMensajes call.
        /// </summary>
        string idMobile;

        bool estado;

        LocationManager _locationManager;
        /// <summary>
        /// Coordinates stored as text with '.' decimals. They are null until OnConnected or
        /// OnLocationChanged runs and empty when the client has no last location. BuscaGuia
        /// overwrites them with stored values, and GuardarDatos turns null into empty before
        /// saving.
        /// </summary>
        string latitud = null;
        string longitud = null;
        string Alt = null;
        string paginaAnterior;

        /// <summary>
        /// Report number used in photo names and as nro_guia when an image is registered. It comes
        /// from the NumInformeTecnico extra in OnCreate or from the report box in tomarFoto and
        /// ReconocimientoDePatente, and stays null if neither has supplied it.
        /// </summary>
        string guia;

        /// <summary>
        /// Set to true in OnCreate when the fromSign extra parses as true.
        /// </summary>
        bool existeGuia;

        /// <summary>
        /// Holds the latest dialog built by showDialogResponse. Each call replaces it, so the
        /// Dismiss in btnGuardar_Click closes only the last dialog shown.
        /// </summary>
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;

        AlertDialog dialogoEditar;

        Location _currentLocation;

        /// <summary>
        /// Becomes true once BuscaGuia loads a visit for the given report number; after that
        /// GuardarDatos calls UpdateVisita instead of InsertaVisita.
        /// </summary>
        bool seActualiza;

        /// <summary>
        /// carpeta is set by crearCarpetaFoto. Its current number of entries gives the numeric
        /// suffix of each new photo name.
        /// </summary>
        private File archivo;
        private File carpeta;
        #endregion

        #region LOAD INPUTS

        //PARTE 1: TERRENO 
        EditText txtNumInformeTecnico;
        /// <summary>
        /// The txtCod* boxes hold the numeric list codes that are validated and saved, while the
        /// spn* boxes hold the descriptions the user sees. OnClick, CargarUltimosDatos and
        /// BuscaGuia keep each pair in step by looking one up from the other.
        /// </summary>
        EditText txtCodCliente;
        EditText txtCodEmpresa;
        EditText txtCodSolucion;

        EditText txtCodRegion;

        EditText txtComuna;
        EditText txtDireccion;

        /// <summary>
        /// Four time pickers. Their hour and minute are joined as "H:M" without zero padding when
        /// saved or passed on, and they are not part of the autosaved draft.
        /// </summary>
        TimePicker txtHoraLlegada;
        TimePicker txtHoraInicio;
        TimePicker txtHoraFin;
        TimePicker txtHoraSalida;

        //PARTE 2: RECUERSOS
        EditText txtPatente;
        EditText txtNumMovil;
        EditText txtMarca;
        EditText txtModelo;
        EditText txtYear;

        //PARTE 3: ACCIONES
        EditText txtIdGpsIN;
        EditText txtSimIN;
        EditText txtSimIN2;

        EditText txtIdGpsOUT;
        EditText txtSimOUT;
        EditText txtSimOUT2;


        // PARTE 4: COMPONENTES
        EditText txtObservaciones;
        EditText txtNombreFirma;
        EditText txtRutFirma;
        EditText txtCargoFirma;
        EditText txtObservacionesFinalCliente;

        // PARTE 5: SENSORES
        EditText txtSkyWave, txtCan,
                 txtOjo, txtHorometro,
                 txtPnd200, txtCodBarra,
                 txtFatiga, txtIbutton,
                 txt2D, txtCorteCombustible,
                 txtPanico, txtPuertas,
                 txtTemperatura, txtBuzzer,
                 txtSensorGiro, txtSensorTolva,
                 txtAperturaPuerta;

        AutoCompleteTextView autocomplete_Cliente;
        /// <summary>
        /// Each pick field pairs a SpinnerDialog with a list of description strings. SpinnerDialog
        /// reports a choice only by its text, and OnClick maps that text back to a code.
        /// </summary>
        SpinnerDialog SpinerspnClienteDialog;
        EditText TextSpinnerCliente;


        SpinnerDialog SpinerspnEmpresaDialog;
        EditText TextSpinnerEmpresa;


        SpinnerDialog SpinerspnSolucionDialog;
        EditText TextSpinnerSolucion;

        SpinnerDialog SpinerspnRegionDialog;
        EditText TextSpinnerRegion;


        /// <summary>
        /// spnEmpresa, spnSolucion and spnRegion are bound inside GetEmpresas, GetSolucion and
        /// GetRegion, and only when the database exists. spnCliente is bound earlier in
        /// InicializaElementos, because GetClientes attaches its touch handler to a view that must
        /// already exist.
        /// </summary>
        EditText spnEmpresa;

        EditText spnSolucion;

        EditText spnRegion;

        /// <summary>
        /// Hidden spinner over the WTC_CODIGOS status list. Its item selection is the path by which
        /// EstadoGuia changes from the UI.
        /// </summary>
        Spinner statusSpn;

        EditText spnCliente;

        /// <summary>
        /// The five job-type radio buttons. BuscaTrabajos returns the Text of the checked one, and
        /// validaFormulario, VerificaValidaciones and BuscaGuia compare it with literal strings, so
        /// the layout labels must match those literals exactly, accents included.
        /// </summary>
        RadioButton rbRecamTecnologico;
        RadioButton rbDesintalacion;
        RadioButton rbMantenimiento;
        RadioButton rbReinstalacion;
        RadioButton rbInstalacion;
        RadioGroup rgTipoTrabajo;
        Button btnPatente;
        Button btnIDGPS;
        Button btnInformeTecnico;
        Button btnImagenes;
        Button btnFirma;
        Button btnGuardar;

        //BOTONES DE SCANNER
        Button btnScannerIdGpsIN, btnScannerSimIN, btnScannerSimIN2;
        Button btnScannerIdGpsOUT, btnScannerSimOUT, btnScannerSimOUT2;

        Button btnValidaGPS;
        Button btnCambiarEquipo;

        /// <summary>
        /// These scanner objects are created in InicializaElementos. Each scan click handler builds
        /// its own new MobileBarcodeScanner for the actual scan.
        /// </summary>
        private MobileBarcodeScanner ScannerIdGpsIN;
        private MobileBarcodeScanner ScannerSimIN;
        private MobileBarcodeScanner ScannerSimIN2;

        private MobileBarcodeScanner ScannerIdGpsOUT;
        private MobileBarcodeScanner ScannerSimOUT;
        private MobileBarcodeScanner ScannerSimOUT2;


        LinearLayout LayoutEstadosBotoncambioequipo;

        /// <summary>
        /// Starts false. GrabarUltimosDatos ignores its first call in this instance and sets this
        /// flag, so the earliest focus change, button press or scan after opening writes no draft.
        /// </summary>
        bool primeravez = false;

        //Layout para los LayotGPSIN
        LinearLayout LayoutGPSIN;
        LinearLayout LayoutGPSOUT;

        /// <summary>
        /// Confirmation flags read by VerificaValidaciones. Every radio click resets the three job
        /// flags to false, and within this class only btnCambiarEquipo_Click sets one of them
        /// (MantencionApi) to true. errorApi only chooses the branch and wording in
        /// btnGuardar_Click.
        /// </summary>
        bool desintalacionApi = false;
        bool MantencionApi = false;
        bool InstalacionApi = false;
        bool errorApi = false;
        bool puedeHablar = false;

        /// <summary>
        /// Description lists fed to each SpinnerDialog, filled in the same order as the typed
        /// arrays. Each paired timestamp is the last touch on that pick field and drives the 250 ms
        /// filter in the Get* methods. They start at construction time, so touches in the first 250
        /// ms after the activity is built are ignored.
        /// </summary>
        List<string> SpinnerClienteString = new List<string>();
        DateTime ClienteDateUltimo = DateTime.Now;

        List<string> SpinnerEmpresaString = new List<string>();
        DateTime EmpresaDateUltimo = DateTime.Now;

        List<string> SpinnerSolucionString = new List<string>();
        DateTime SolucionDateUltimo = DateTime.Now;

        List<string> SpinnerRegionString = new List<string>();
        DateTime RegionDateUltimo = DateTime.Now;
        /// <summary>
        /// Receiver that OnPause unregisters; any failure there is caught.
        /// </summary>
        BroadcastHablar hablar;

        /// <summary>
        /// Created in OnCreate on the UI thread, so actions posted to it run on that thread.
        /// btnCambiarEquipo_Click uses it to start the next screen from a worker thread.
        /// </summary>
        Handler mHandler;
        #endregion
        #region IMPLEMENTACION DE VOZ
        public TextToSpeech SpeechText { get; set; }
        #endregion
        #region ON CREATE
        /// <summary>
        /// The order of steps matters. InicializaElementos binds views and loads the lists before
        /// BuscaGuia and CargarUltimosDatos read them, and InicializaGPS must create
        /// mLocationClient before OnStart connects it. The login check runs after a stored visit
        /// may already have been loaded; if it fails, the activity finishes without wiring
        /// autosave.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.VisitaTecnico);
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            // An empty string comes back when no idMobile preference exists; EnviarListaMensajes
            // then receives that empty id.
            idMobile = preferencias.GetString("idMobile", "");

            // Keeps the soft keyboard closed when the screen opens, until the user taps a text
            // field.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            InicializaElementos();
            // Creates the location client and request; it connects later in OnStart, which Android
            // calls after OnCreate returns.
            InicializaGPS();

            // Opening with a report number loads that visit from WTC_VISITA_TECNICA. Fields with
            // stored values are filled and locked, and GuardarDatos switches to update mode.
            if (Intent.GetStringExtra("NumInformeTecnico") != null)
            {
                guia = Intent.GetStringExtra("NumInformeTecnico");
                BuscaGuia(guia);
            }

            mHandler = new Handler();

            // bool.Parse accepts "true" or "false" in any letter case. Any other non-null text
            // throws FormatException, which would stop OnCreate here.
            string desdeFirma = Intent.GetStringExtra("fromSign");
            if (desdeFirma != null && bool.Parse(desdeFirma))
            {
                existeGuia = true;
            }

            log.RetornaLogin();
            // If the login's list data is incomplete, the screen closes at once. Autosave handlers
            // are then not attached and the draft is not restored.
            if (!log.CompruebaDatosCombos())
            {
                SessionActual.ACCION = "SALIR";
                Finish();
                return;
            }

            // A missing pagina extra also passes this test, because null differs from
            // "ConsultarGuia"; only that exact value skips autosave and draft restore. Handlers
            // are attached before the restore, and setting Text in code does not move focus, so
            // the restore itself does not save.
            if (Intent.GetStringExtra("pagina") != "ConsultarGuia")
            {
                CreateEventFocusCharger();
                CargarUltimosDatos();
            }
        }
        #endregion
        #region VOLVER A CARGAR ESTADO
        /// <summary>
        /// Restores the autosaved draft. A first query checks whether WTC_UltimaAcciones returned a
        /// table, and a null result is treated as no draft; a second query reads all draft columns.
        /// Text values go into locals and reach the views after the loop, so with several rows the
        /// last row wins. List codes are recovered by matching the stored description text, and
        /// radio states by parsing the stored "True"/"False".
        /// </summary>
        public void CargarUltimosDatos()
        {
            sqlConn = fsqlite.OpenConection(dataBaseName);
            string sql = "SELECT txtNumInformeTecnico FROM WTC_UltimaAcciones";
            DataTable dtForm1 = null;
            dtForm1 = fsqlite.ExecuteCommandReturn(sqlConn, sql);
            string txtNumInformeTecnico = "";
            string spnEmpresa = "";
            string spnSolucion = "";
            string spnRegion = "";
            string spnCliente = "";
            string txtComuna = "";
            string txtDireccion = "";
            string txtPatente = "";
            string txtNumMovil = "";
            string txtMarca = "";
            string txtModelo = "";
            string txtYear = "";
            string txtIdGpsIN = "";
            string txtSimIN = "";
            string txtSimIN2 = "";
            string txtIdGpsOUT = "";
            string txtSimOUT = "";
            string txtSimOUT2 = "";
            string txtObservaciones = "";
            string txtNombreFirma = "";
            string txtRutFirma = "";
            string txtCargoFirma = "";
            string txtObservacionesFinalCliente = "";
            string txtSkyWave = "";
            string txtCan = "";
            string txtOjo = "";
            string txtHorometro = "";
            string txtPnd200 = "";
            string txtCodBarra = "";
            string txtFatiga = "";
            string txtIbutton = "";
            string txt2D = "";
            string txtCorteCombustible = "";
            string txtPanico = "";
            string txtPuertas = "";
            string txtTemperatura = "";
            string txtBuzzer = "";
            string txtSensorGiro = "";
            string txtSensorTolva = "";
            string txtAperturaPuerta = "";

            // Without a draft table nothing below runs, and every field keeps what
            // InicializaElementos or BuscaGuia gave it.
            if (dtForm1 != null)
            {
                sql = @"SELECT txtNumInformeTecnico
                        ,spnEmpresa    
                        ,spnSolucion   
                        ,spnRegion     
                        ,spnCliente    
                        ,rbRecamTecnologico
                        ,rbDesintalacion   
                        ,rbMantenimiento   
                        ,rbReinstalacion   
                        ,rbInstalacion     
                        ,rgTipoTrabajo     
                        ,txtComuna          
                        ,txtDireccion       
                        ,txtPatente         
                        ,txtNumMovil        
                        ,txtMarca           
                        ,txtModelo          
                        ,txtYear            
                        ,txtIdGpsIN         
                        ,txtSimIN           
                        ,txtSimIN2          
                        ,txtIdGpsOUT        
                        ,txtSimOUT          
                        ,txtSimOUT2         
                        ,txtObservaciones   
                        ,txtNombreFirma     
                        ,txtRutFirma        
                        ,txtCargoFirma      
                        ,txtObservacionesFinalCliente  
                        ,txtSkyWave          
                        ,txtCan              
                        ,txtOjo              
                        ,txtHorometro        
                        ,txtPnd200           
                        ,txtCodBarra         
                        ,txtFatiga           
                        ,txtIbutton          
                        ,txt2D               
                        ,txtCorteCombustible 
                        ,txtPanico           
                        ,txtPuertas          
                        ,txtTemperatura      
                        ,txtBuzzer           
                        ,txtSensorGiro       
                        ,txtSensorTolva      
                        ,txtAperturaPuerta FROM WTC_UltimaAcciones";
                DataTable dtForm2 = null;
                dtForm2 = fsqlite.ExecuteCommandReturn(sqlConn, sql);
                // Lists let FindIndex search list items by description. ToList throws if the
                // matching array was never built, so the lists must have loaded.
                var findEmpresa = empresas.ToList();
                var findCliente = clientes.ToList();

                var findSolucion = soluciones.ToList();
                var findRegion = regionesNumero.ToList();


                if (dtForm1 != null)
                {
                    // The loop uses dtForm1's row count but reads dtForm2. Both come from the same
                    // table, so the counts line up unless the table changes between the two
                    // queries.
                    for (int i = 0; i < dtForm1.Rows.Count; i++)
                    {
                        txtNumInformeTecnico = dtForm2.Rows[i]["txtNumInformeTecnico"].ToString();
                        spnEmpresa = dtForm2.Rows[i]["spnEmpresa"].ToString();
                        spnSolucion = dtForm2.Rows[i]["spnSolucion"].ToString();
                        spnRegion = dtForm2.Rows[i]["spnRegion"].ToString();
                        spnCliente = dtForm2.Rows[i]["spnCliente"].ToString();
                        // A stored description yields a code only on an exact match with a list
                        // item. The placeholder "Seleccione Cliente" matches nothing, so FindIndex
                        // returns -1 and the code box keeps its earlier value. A description found
                        // at index 3 copies clientes[3].code into txtCodCliente.
                        int posCliente = findCliente.FindIndex(x => x.description == dtForm2.Rows[i]["spnCliente"].ToString());
                        int posRegion = findRegion.FindIndex(x => x.description == dtForm2.Rows[i]["spnRegion"].ToString());
                        int posEmpresa = findEmpresa.FindIndex(x => x.description == dtForm2.Rows[i]["spnEmpresa"].ToString());
                        int posSolucion = findSolucion.FindIndex(x => x.description == dtForm2.Rows[i]["spnSolucion"].ToString());
                        if (posCliente >= 0)
                        {
                            this.txtCodCliente.Text = Convert.ToString(findCliente[posCliente].code);

                        }

                        if (posEmpresa >= 0)
                        {
                            this.txtCodEmpresa.Text = Convert.ToString(findEmpresa[posEmpresa].code);
                        }
                        if (posRegion >= 0)
                        {
                            this.txtCodRegion.Text = Convert.ToString(findRegion[posRegion].code);
                        }

                        if (posSolucion >= 0)
                        {
                            this.txtCodSolucion.Text = Convert.ToString(findSolucion[posSolucion].code);
                        }

                        // Radio states were saved with bool.ToString, giving "True" or "False",
                        // which Convert.ToBoolean parses back. An empty or malformed value throws,
                        // and the empty catch leaves the remaining buttons as they were. Only
                        // Mantenimiento changes the device sections here; other job types keep the
                        // visibility set in InicializaElementos.
                        try
                        {
                            this.rbRecamTecnologico.Checked = Convert.ToBoolean(dtForm2.Rows[i]["rbRecamTecnologico"].ToString());
                            this.rbDesintalacion.Checked = Convert.ToBoolean(dtForm2.Rows[i]["rbDesintalacion"].ToString());
                            this.rbMantenimiento.Checked = Convert.ToBoolean(dtForm2.Rows[i]["rbMantenimiento"].ToString());
                            this.rbReinstalacion.Checked = Convert.ToBoolean(dtForm2.Rows[i]["rbReinstalacion"].ToString());
                            this.rbInstalacion.Checked = Convert.ToBoolean(dtForm2.Rows[i]["rbInstalacion"].ToString());
                            if (this.rbMantenimiento.Checked)
                            {
                                this.LayoutGPSIN.Visibility = ViewStates.Visible;
                                this.LayoutGPSOUT.Visibility = ViewStates.Visible;
                            }

                        }
                        catch
                        {

                        }
                        txtComuna = dtForm2.Rows[i]["txtComuna"].ToString();
                        txtDireccion = dtForm2.Rows[i]["txtDireccion"].ToString();
                        txtPatente = dtForm2.Rows[i]["txtPatente"].ToString();
                        txtNumMovil = dtForm2.Rows[i]["txtNumMovil"].ToString();
                        txtMarca = dtForm2.Rows[i]["txtMarca"].ToString();
                        txtModelo = dtForm2.Rows[i]["txtModelo"].ToString();
                        txtYear = dtForm2.Rows[i]["txtYear"].ToString();
                        txtIdGpsIN = dtForm2.Rows[i]["txtIdGpsIN"].ToString();
                        txtSimIN = dtForm2.Rows[i]["txtSimIN"].ToString();
                        txtSimIN2 = dtForm2.Rows[i]["txtSimIN2"].ToString();
                        txtIdGpsOUT = dtForm2.Rows[i]["txtIdGpsOUT"].ToString();
                        txtSimOUT = dtForm2.Rows[i]["txtSimOUT"].ToString();
                        txtSimOUT2 = dtForm2.Rows[i]["txtSimOUT2"].ToString();
                        txtObservaciones = dtForm2.Rows[i]["txtObservaciones"].ToString();
                        txtNombreFirma = dtForm2.Rows[i]["txtNombreFirma"].ToString();
                        txtRutFirma = dtForm2.Rows[i]["txtRutFirma"].ToString();
                        txtCargoFirma = dtForm2.Rows[i]["txtCargoFirma"].ToString();
                        txtObservacionesFinalCliente = dtForm2.Rows[i]["txtObservacionesFinalCliente"].ToString();
                        txtSkyWave = dtForm2.Rows[i]["txtSkyWave"].ToString();
                        txtCan = dtForm2.Rows[i]["txtCan"].ToString();
                        txtOjo = dtForm2.Rows[i]["txtOjo"].ToString();
                        txtHorometro = dtForm2.Rows[i]["txtHorometro"].ToString();
                        txtPnd200 = dtForm2.Rows[i]["txtPnd200"].ToString();
                        txtCodBarra = dtForm2.Rows[i]["txtCodBarra"].ToString();
                        txtFatiga = dtForm2.Rows[i]["txtFatiga"].ToString();
                        txtIbutton = dtForm2.Rows[i]["txtIbutton"].ToString();
                        txt2D = dtForm2.Rows[i]["txt2D"].ToString();
                        txtCorteCombustible = dtForm2.Rows[i]["txtCorteCombustible"].ToString();
                        txtPanico = dtForm2.Rows[i]["txtPanico"].ToString();
                        txtPuertas = dtForm2.Rows[i]["txtPuertas"].ToString();
                        txtTemperatura = dtForm2.Rows[i]["txtTemperatura"].ToString();
                        txtBuzzer = dtForm2.Rows[i]["txtBuzzer"].ToString();
                        txtSensorGiro = dtForm2.Rows[i]["txtSensorGiro"].ToString();
                        txtSensorTolva = dtForm2.Rows[i]["txtSensorTolva"].ToString();
                        txtAperturaPuerta = dtForm2.Rows[i]["txtAperturaPuerta"].ToString();
                    }
                    // Values reach the views only after the loop. The spn* boxes receive the
                    // stored description text, which is the placeholder when nothing had been
                    // picked before the save.
                    this.txtNumInformeTecnico.Text = txtNumInformeTecnico;
                    this.spnEmpresa.Text = spnEmpresa;
                    this.spnSolucion.Text = spnSolucion;
                    this.spnRegion.Text = spnRegion;
                    this.spnCliente.Text = spnCliente;
                    this.txtComuna.Text = txtComuna;
                    this.txtDireccion.Text = txtDireccion;
                    this.txtPatente.Text = txtPatente;
                    this.txtNumMovil.Text = txtNumMovil;
                    this.txtMarca.Text = txtMarca;
                    this.txtModelo.Text = txtModelo;
                    this.txtYear.Text = txtYear;
                    this.txtIdGpsIN.Text = txtIdGpsIN;
                    this.txtSimIN.Text = txtSimIN;
                    this.txtSimIN2.Text = txtSimIN2;
                    this.txtIdGpsOUT.Text = txtIdGpsOUT;
                    this.txtSimOUT.Text = txtSimOUT;
                    this.txtSimOUT2.Text = txtSimOUT2;
                    this.txtObservaciones.Text = txtObservaciones;
                    this.txtNombreFirma.Text = txtNombreFirma;
                    this.txtRutFirma.Text = txtRutFirma;
                    this.txtCargoFirma.Text = txtCargoFirma;
                    this.txtObservacionesFinalCliente.Text = txtObservacionesFinalCliente;
                    this.txtSkyWave.Text = txtSkyWave;
                    this.txtCan.Text = txtCan;
                    this.txtOjo.Text = txtOjo;
                    this.txtHorometro.Text = txtHorometro;
                    this.txtPnd200.Text = txtPnd200;
                    this.txtCodBarra.Text = txtCodBarra;
                    this.txtFatiga.Text = txtFatiga;
                    this.txtIbutton.Text = txtIbutton;
                    this.txt2D.Text = txt2D;
                    this.txtCorteCombustible.Text = txtCorteCombustible;
                    this.txtPanico.Text = txtPanico;
                    this.txtPuertas.Text = txtPuertas;
                    this.txtTemperatura.Text = txtTemperatura;
                    this.txtBuzzer.Text = txtBuzzer;
                    this.txtSensorGiro.Text = txtSensorGiro;
                    this.txtSensorTolva.Text = txtSensorTolva;
                    this.txtAperturaPuerta.Text = txtAperturaPuerta;
                }
            }
        }
        /// <summary>
        /// Wires autosave: each listed text field, pick field and radio control calls
        /// GrabarUltimosDatos on every focus change. Android raises FocusChange both when a view
        /// gains focus and when it loses it, and HasFocus is not checked, so moving from one field
        /// to another writes the draft twice. The time pickers are not wired.
        /// </summary>
        public void CreateEventFocusCharger()
        {
            #region parte 1
            //TERRENO

            this.txtNumInformeTecnico.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            this.spnEmpresa.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.spnSolucion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.spnRegion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.spnCliente.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            // In touch mode radio buttons do not take focus by default, so radio changes are
            // mostly captured by the explicit GrabarUltimosDatos calls in the photo, signature,
            // GPS and scan handlers.
            this.rbRecamTecnologico.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.rbDesintalacion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.rbMantenimiento.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.rbReinstalacion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.rbInstalacion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.rgTipoTrabajo.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            this.txtComuna.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtDireccion.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            // RECURSOS

            this.txtPatente.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtNumMovil.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtMarca.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtModelo.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtYear.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };


            //PARTE ACCIONES

            this.txtIdGpsIN.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSimIN.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSimIN2.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            this.txtIdGpsOUT.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSimOUT.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSimOUT2.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            //PARTE COMPONENTES

            this.txtObservaciones.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtNombreFirma.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtRutFirma.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtCargoFirma.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtObservacionesFinalCliente.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };

            // PARTE SENSORES

            this.txtSkyWave.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtCan.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtOjo.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtHorometro.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtPnd200.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtCodBarra.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtFatiga.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtIbutton.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txt2D.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtCorteCombustible.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtPanico.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtPuertas.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtTemperatura.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtBuzzer.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSensorGiro.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtSensorTolva.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            this.txtAperturaPuerta.FocusChange += delegate (object sender, View.FocusChangeEventArgs eventArgs)
            {
                GrabarUltimosDatos();
            };
            #endregion
        }
        /// <summary>
        /// Writes the whole form as one draft row. It reads each view's text or radio state into a
        /// string and pairs it with a parameter name. It then asks Retail.InsertaData to UPDATE
        /// WTC_UltimaAcciones when the check query returns a table, and to INSERT otherwise. Any
        /// exception, including one from an unbound view, is swallowed, so a failed autosave gives
        /// no sign.
        /// </summary>
        public void GrabarUltimosDatos()
        {
            // The first call in each activity instance only sets the flag and returns without
            // writing.
            if (!primeravez)
            {
                primeravez = true;
                return;
            }
            sqlConn = fsqlite.OpenConection(dataBaseName);
            try
            {
                #region VARIABLES
                //TERRENO
                string sTxtNumInformeTecnico = txtNumInformeTecnico.Text.ToString();
                string sSpnEmpresa = spnEmpresa.Text.ToString();
                string sSpnSolucion = spnSolucion.Text.ToString();
                string sSpnRegion = spnRegion.Text.ToString();
                string sSpnCliente = spnCliente.Text.ToString();
                // bool.ToString gives "True" or "False"; CargarUltimosDatos relies on exactly that
                // form when parsing them back.
                string sRbRecamTecnologico = rbRecamTecnologico.Checked.ToString();
                string sRbDesintalacion = rbDesintalacion.Checked.ToString();
                string sRbMantenimiento = rbMantenimiento.Checked.ToString();
                string sRbReinstalacion = rbReinstalacion.Checked.ToString();
                string sRbInstalacion = rbInstalacion.Checked.ToString();
                // The group is stored as an empty string; the job type is carried by the five
                // radio values around it.
                string sRgTipoTrabajo = "";
                string sTxtComuna = txtComuna.Text.ToString();
                string sTxtDireccion = txtDireccion.Text.ToString();
                //RECUSOS
                string sTxtPatente = txtPatente.Text.ToString();
                string sTxtNumMovil = txtNumMovil.Text.ToString();
                string sTxtMarca = txtMarca.Text.ToString();
                string sTxtModelo = txtModelo.Text.ToString();
                string sTxtYear = txtYear.Text.ToString();
                //ACIONES
                string sTxtIdGpsIN = txtIdGpsIN.Text.ToString();
                string sTxtSimIN = txtSimIN.Text.ToString();
                string sTxtSimIN2 = txtSimIN2.Text.ToString();

                string sTxtIdGpsOUT = txtIdGpsOUT.Text.ToString();
                string sTxtSimOUT = txtSimOUT.Text.ToString();
                string sTxtSimOUT2 = txtSimOUT2.Text.ToString();
                // COMPONENTES

                string sTxtObservaciones = txtObservaciones.Text.ToString();
                string sTxtNombreFirma = txtNombreFirma.Text.ToString();
                string sTxtRutFirma = txtRutFirma.Text.ToString();
                string sTxtCargoFirma = txtCargoFirma.Text.ToString();
                string sTxtObservacionesFinalCliente = txtObservacionesFinalCliente.Text.ToString();

                // SENSORES

                string sTxtSkyWave = txtSkyWave.Text.ToString();
                string sTxtCan = txtCan.Text.ToString();
                string sTxtOjo = txtOjo.Text.ToString();
                string sTxtHorometro = txtHorometro.Text.ToString();
                string sTxtPnd200 = txtPnd200.Text.ToString();
                string sTxtCodBarra = txtCodBarra.Text.ToString();
                string sTxtFatiga = txtFatiga.Text.ToString();
                string sTxtIbutton = txtIbutton.Text.ToString();
                string sTxt2D = txt2D.Text.ToString();
                string stxtCorteCombustible = txtCorteCombustible.Text.ToString();
                string sTxtPanico = txtPanico.Text.ToString();
                string sTxtPuertas = txtPuertas.Text.ToString();
                string sTxtTemperatura = txtTemperatura.Text.ToString();
                string sTxtBuzzer = txtBuzzer.Text.ToString();
                string sTxtSensorGiro = txtSensorGiro.Text.ToString();
                string sTxtSensorTolva = txtSensorTolva.Text.ToString();
                string sTxtAperturaPuerta = txtAperturaPuerta.Text.ToString();



                #endregion

                // vals and name are kept in the same order, 46 entries each, because each value
                // goes with the parameter name at the same position. A new draft field needs a
                // value here, a name at the same index below, a column in WTC_UltimaAcciones and a
                // read in CargarUltimosDatos.
                string[] vals = {
                                sTxtNumInformeTecnico,
                                sSpnEmpresa    ,
                                sSpnSolucion   ,
                                sSpnRegion     ,
                                sSpnCliente    ,
                                sRbRecamTecnologico,
                                sRbDesintalacion   ,
                                sRbMantenimiento   ,
                                sRbReinstalacion   ,
                                sRbInstalacion     ,
                                sRgTipoTrabajo     ,
                                sTxtComuna          ,
                                sTxtDireccion       ,
                                sTxtPatente         ,
                                sTxtNumMovil        ,
                                sTxtMarca           ,
                                sTxtModelo          ,
                                sTxtYear            ,
                                sTxtIdGpsIN         ,
                                sTxtSimIN           ,
                                sTxtSimIN2          ,
                                sTxtIdGpsOUT        ,
                                sTxtSimOUT          ,
                                sTxtSimOUT2         ,
                                sTxtObservaciones   ,
                                sTxtNombreFirma     ,
                                sTxtRutFirma        ,
                                sTxtCargoFirma      ,
                                sTxtObservacionesFinalCliente  ,
                                sTxtSkyWave          ,
                                sTxtCan              ,
                                sTxtOjo              ,
                                sTxtHorometro        ,
                                sTxtPnd200           ,
                                sTxtCodBarra         ,
                                sTxtFatiga           ,
                                sTxtIbutton          ,
                                sTxt2D               ,
                                stxtCorteCombustible ,
                                sTxtPanico           ,
                                sTxtPuertas          ,
                                sTxtTemperatura      ,
                                sTxtBuzzer           ,
                                sTxtSensorGiro       ,
                                sTxtSensorTolva      ,
                                sTxtAperturaPuerta
                                  };


                string[] name = {
                                    "@STRtxtNumInformeTecnico",
                                    "@STRspnEmpresa",
                                    "@STRspnSolucion",
                                    "@STRspnRegion",
                                    "@STRspnCliente",
                                    "@STRrbRecamTecnologico",
                                    "@STRrbDesintalacion",
                                    "@STRrbMantenimiento",
                                    "@STRrbReinstalacion",
                                    "@STRrbInstalacion",
                                    "@STRrgTipoTrabajo",
                                    "@STRtxtComuna",
                                    "@STRtxtDireccion",
                                    "@STRtxtPatente",
                                    "@STRtxtNumMovil",
                                    "@STRtxtMarca",
                                    "@STRtxtModelo",
                                    "@STRtxtYear",
                                    "@STRtxtIdGpsIN",
                                    "@STRtxtSimIN",
                                    "@STRtxtSimIN2",
                                    "@STRtxtIdGpsOUT",
                                    "@STRtxtSimOUT",
                                    "@STRtxtSimOUT2",
                                    "@STRtxtObservaciones",
                                    "@STRtxtNombreFirma",
                                    "@STRtxtRutFirma",
                                    "@STRtxtCargoFirma",
                                    "@STRtxtObservacionesFinalCliente",
                                    "@STRtxtSkyWave",
                                    "@STRtxtCan",
                                    "@STRtxtOjo",
                                    "@STRtxtHorometro",
                                    "@STRtxtPnd200",
                                    "@STRtxtCodBarra",
                                    "@STRtxtFatiga",
                                    "@STRtxtIbutton",
                                    "@STRtxt2D",
                                    "@STRtxtCorteCombustible",
                                    "@STRtxtPanico",
                                    "@STRtxtPuertas",
                                    "@STRtxtTemperatura",
                                    "@STRtxtBuzzer",
                                    "@STRtxtSensorGiro",
                                    "@STRtxtSensorTolva",
                                    "@STRtxtAperturaPuerta"
                                    };
                sqlConn = fsqlite.OpenConection(dataBaseName);

                string sql = "SELECT txtNumInformeTecnico FROM WTC_UltimaAcciones";

                // A non-null result means a draft table already exists, so its row is updated;
                // otherwise a first row is inserted.
                if (fsqlite.ExecuteCommandReturn(sqlConn, sql) != null)
                {
                    retail.InsertaData(sqlConn, vals, name, "WTC_UltimaAcciones", "UPDATE");
                }
                else
                {
                    retail.InsertaData(sqlConn, vals, name, "WTC_UltimaAcciones", "INSERT");
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region INICIALIZA ELEMENTOS
        /// <summary>
        /// Binds every view, creates scanner objects and attaches click handlers. It sets the
        /// default job type to Instalación with the outgoing section hidden, hides the GPS
        /// validation layout, and then loads the five lists. It must run before anything touches
        /// views or lists; the list loaders also leave fsqlite and retail assigned for later use.
        /// </summary>
        void InicializaElementos()
        {

            this.txtNumInformeTecnico = this.FindViewById<EditText>(Resource.Id.txtNumInformeTecnico);
            this.txtCodCliente = this.FindViewById<EditText>(Resource.Id.txtCodCliente);
            this.spnCliente = this.FindViewById<EditText>(Resource.Id.spnCliente);
            this.txtCodEmpresa = this.FindViewById<EditText>(Resource.Id.txtCodEmpresa);
            this.txtCodSolucion = this.FindViewById<EditText>(Resource.Id.txtCodSolucion);
            this.txtCodRegion = this.FindViewById<EditText>(Resource.Id.txtCodRegion);
            this.txtComuna = this.FindViewById<EditText>(Resource.Id.txtComuna);
            this.txtDireccion = this.FindViewById<EditText>(Resource.Id.txtDireccion);
            this.txtHoraLlegada = this.FindViewById<TimePicker>(Resource.Id.txtHoraLlegada);
            this.txtHoraInicio = this.FindViewById<TimePicker>(Resource.Id.txtHoraInicio);
            this.txtHoraFin = this.FindViewById<TimePicker>(Resource.Id.txtHoraFin);
            this.txtHoraSalida = this.FindViewById<TimePicker>(Resource.Id.txtHoraSalida);
            this.txtPatente = this.FindViewById<EditText>(Resource.Id.txtPatente);
            this.txtNumMovil = this.FindViewById<EditText>(Resource.Id.txtNumMovil);
            this.txtMarca = this.FindViewById<EditText>(Resource.Id.txtMarca);
            this.txtModelo = this.FindViewById<EditText>(Resource.Id.txtModelo);
            this.txtYear = this.FindViewById<EditText>(Resource.Id.txtYear);
            this.txtIdGpsIN = this.FindViewById<EditText>(Resource.Id.txtIdGpsIN);
            this.txtSimIN = this.FindViewById<EditText>(Resource.Id.txtSimIN);
            this.txtSimIN2 = this.FindViewById<EditText>(Resource.Id.txtSimIN2);
            this.txtIdGpsOUT = this.FindViewById<EditText>(Resource.Id.txtIdGpsOUT);
            this.txtSimOUT = this.FindViewById<EditText>(Resource.Id.txtSimOUT);
            this.txtSimOUT2 = this.FindViewById<EditText>(Resource.Id.txtSimOUT2);
            this.txtObservaciones = this.FindViewById<EditText>(Resource.Id.txtObservaciones);
            this.txtNombreFirma = this.FindViewById<EditText>(Resource.Id.txtNombreFirma);
            this.txtRutFirma = this.FindViewById<EditText>(Resource.Id.txtRutFirma);
            this.txtCargoFirma = this.FindViewById<EditText>(Resource.Id.txtCargoFirma);
            this.txtObservacionesFinalCliente = this.FindViewById<EditText>(Resource.Id.txtObservacionesFinalCliente);
            this.txtSkyWave = this.FindViewById<EditText>(Resource.Id.txtSkyWave);
            this.txtCan = this.FindViewById<EditText>(Resource.Id.txtCan);
            this.txtOjo = this.FindViewById<EditText>(Resource.Id.txtOjo);
            this.txtHorometro = this.FindViewById<EditText>(Resource.Id.txtHorometro);
            this.txtPnd200 = this.FindViewById<EditText>(Resource.Id.txtPnd200);
            this.txtCodBarra = this.FindViewById<EditText>(Resource.Id.txtCodBarra);
            this.txtFatiga = this.FindViewById<EditText>(Resource.Id.txtFatiga);
            this.txtIbutton = this.FindViewById<EditText>(Resource.Id.txtIbutton);
            this.txt2D = this.FindViewById<EditText>(Resource.Id.txt2D);
            this.txtCorteCombustible = this.FindViewById<EditText>(Resource.Id.txtCorteCombustible);
            this.txtPanico = this.FindViewById<EditText>(Resource.Id.txtPanico);
            this.txtPuertas = this.FindViewById<EditText>(Resource.Id.txtPuertas);
            this.txtTemperatura = this.FindViewById<EditText>(Resource.Id.txtTemperatura);
            this.txtBuzzer = this.FindViewById<EditText>(Resource.Id.txtBuzzer);
            this.txtSensorGiro = this.FindViewById<EditText>(Resource.Id.txtSensorGiro);
            this.txtSensorTolva = this.FindViewById<EditText>(Resource.Id.txtSensorTolva);
            this.txtAperturaPuerta = this.FindViewById<EditText>(Resource.Id.txtAperturaPuerta);
            this.rbRecamTecnologico = this.FindViewById<RadioButton>(Resource.Id.rbRecamTecnologico);
            this.rbDesintalacion = this.FindViewById<RadioButton>(Resource.Id.rbDesintalacion);
            this.rbMantenimiento = this.FindViewById<RadioButton>(Resource.Id.rbMantenimiento);
            this.rbReinstalacion = this.FindViewById<RadioButton>(Resource.Id.rbReinstalacion);
            this.rbInstalacion = this.FindViewById<RadioButton>(Resource.Id.rbInstalacion);
            this.rgTipoTrabajo = this.FindViewById<RadioGroup>(Resource.Id.rgTipoTrabajo);
            this.btnPatente = this.FindViewById<Button>(Resource.Id.btnPatente);
            this.btnIDGPS = this.FindViewById<Button>(Resource.Id.btnIDGPS);
            this.btnInformeTecnico = this.FindViewById<Button>(Resource.Id.btnInformeTecnico);
            this.btnImagenes = this.FindViewById<Button>(Resource.Id.btnImagenes);
            this.btnFirma = this.FindViewById<Button>(Resource.Id.btnFirma);
            this.btnGuardar = this.FindViewById<Button>(Resource.Id.btnGuardar);
            this.btnValidaGPS = this.FindViewById<Button>(Resource.Id.btnValidaGPS);
            this.btnCambiarEquipo = this.FindViewById<Button>(Resource.Id.btnCambioEquipos);

            this.LayoutEstadosBotoncambioequipo = this.FindViewById<LinearLayout>(Resource.Id.layoutbotoncambioequipo);

            this.ScannerIdGpsIN = new MobileBarcodeScanner(this);
            this.ScannerSimIN = new MobileBarcodeScanner(this);
            this.ScannerSimIN2 = new MobileBarcodeScanner(this);
            this.ScannerIdGpsOUT = new MobileBarcodeScanner(this);
            this.ScannerSimOUT = new MobileBarcodeScanner(this);
            this.ScannerSimOUT2 = new MobileBarcodeScanner(this);
            this.btnScannerIdGpsIN = this.FindViewById<Button>(Resource.Id.btnScanIdGpsIN);
            this.btnScannerSimIN = this.FindViewById<Button>(Resource.Id.btnScanSimIN);
            this.btnScannerSimIN2 = this.FindViewById<Button>(Resource.Id.btnScanSimIN2);
            this.btnScannerIdGpsOUT = this.FindViewById<Button>(Resource.Id.btnScanIdGpsOUT);
            this.btnScannerSimOUT = this.FindViewById<Button>(Resource.Id.btnScanSimOUT);
            this.btnScannerSimOUT2 = this.FindViewById<Button>(Resource.Id.btnScanSimOUT2);

            this.LayoutGPSIN = this.FindViewById<LinearLayout>(Resource.Id.layoutGpsIn);
            this.LayoutGPSOUT = this.FindViewById<LinearLayout>(Resource.Id.layoutGpsout);

            this.FindViewById<LinearLayout>(Resource.Id.layoutValidaGPS).Visibility = ViewStates.Gone;

            this.btnPatente.Click += btnPatente_Click;
            this.btnIDGPS.Click += btnIDGPS_Click;
            this.btnInformeTecnico.Click += btnInformeTecnico_Click;
            this.btnImagenes.Click += btnImagenes_Click;
            this.btnFirma.Click += btnFirma_Click;
            this.btnGuardar.Click += btnGuardar_Click;
            this.btnValidaGPS.Click += btnValidaGPS_Click;
            this.btnCambiarEquipo.Click += btnCambiarEquipo_Click;

            this.btnScannerIdGpsIN.Click += btnScannerIdGpsIN_Click;
            this.btnScannerSimIN.Click += btnScannerSimIN_Click;
            this.btnScannerSimIN2.Click += btnScannerSimIN2_Click;
            this.btnScannerIdGpsOUT.Click += btnScannerIdGpsOUT_Click;
            this.btnScannerSimOUT.Click += btnScannerSimOUT_Click;
            this.btnScannerSimOUT2.Click += btnScannerSimOUT2_Click;

            // Sets the default job type. Setting Checked in code does not raise Click, so
            // rbInstalacion_Click does not run here, which is why the outgoing section is hidden
            // on the next line.
            this.rbInstalacion.Checked = true;
            this.LayoutGPSOUT.Visibility = ViewStates.Gone;

            this.rbInstalacion.Click += rbInstalacion_Click;
            this.rbDesintalacion.Click += rbDesintalacion_Click;
            this.rbRecamTecnologico.Click += rbRecamTecnologico_Click;
            this.rbMantenimiento.Click += rbMantenimiento_Click;
            this.rbReinstalacion.Click += rbReinstalacion_Click;

            // Each loader opens and closes its own connection. The last loader decides which
            // fsqlite and retail instances remain, and spnCliente must already be bound before
            // GetClientes runs.
            GetStatusList();
            GetEmpresas();
            GetSolucion();
            GetRegion();
            GetClientes();

            // subirFoto later reuses this dialog, while OnActivityResult creates a replacement of
            // its own.
            dialogo = new ProgressDialog(this);
            dialogo.SetMessage("Guardando Foto, Por Favor Espere");

        }
        #endregion
        #region INICIALIZAR GPS
        /// <summary>
        /// Connects the location client on every start; OnStop disconnects it, so updates arrive
        /// only while the screen is visible.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();
        }
        /// <summary>
        /// Warns when the GPS provider is off. It then builds the location client and a
        /// high-accuracy request asking for a reading every 5000 ms and accepting them as often as
        /// every 1000 ms. The warning dialog's button only closes the dialog.
        /// </summary>
        void InicializaGPS()
        {
             
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");

            }
            // The activity passes itself as connection callback and failure listener.
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }
        /// <summary>
        /// Builds and shows a new alert dialog with one Aceptar button on each call. Earlier
        /// dialogs are not closed, so calls made one after another stack dialogs. Passing "Cierre"
        /// as v makes the button also finish the activity after dismissing, which btnGuardar_Click
        /// uses after a successful save.
        /// </summary>
        void showDialogResponse(string message, string title = "", string v = null)
        {
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();

            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) =>
            {
                _alertDialog.Dismiss();

                if (v == "Cierre")
                    Finish();


            });

            _alertDialog.Show();


        }
        /// <summary>
        /// Returning null from both adapter methods makes the map use its default info window.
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
        /// Takes the starting coordinates from the last known location, then subscribes to updates.
        /// </summary>
        public void OnConnected(Bundle p0)
        {

            var lastLocation = mLocationClient.LastLocation;
            // With no last known location, latitude and longitude become empty strings and
            // altitude keeps its previous value.
            if (lastLocation == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // ToString uses the current culture, so in a locale with comma decimals a latitude
                // printed as -33,45 becomes -33.45 after Replace.
                latitud = lastLocation.Latitude.ToString().Replace(',', '.');
                longitud = lastLocation.Longitude.ToString().Replace(',', '.');
                Alt = lastLocation.Altitude.ToString().Replace(',', '.');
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
            // A failed connection only shows a short toast; coordinates keep whatever they held.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }
        /// <summary>
        /// Each update overwrites the stored coordinates, including values BuscaGuia copied from a
        /// saved visit, and uses the same comma-to-point conversion.
        /// </summary>
        public void OnLocationChanged(Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }
        public void OnInit([GeneratedEnum] OperationResult status)
        {
        }
        /// <summary>
        /// Stops location updates when the screen is no longer visible; OnStart connects again.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }
        /// <summary>
        /// Checks the GPS provider on every resume, but only prompts when no prompt was shown at
        /// creation.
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
        /// Unregisters the broadcast receiver. Any exception, for example when the receiver was
        /// never registered, is caught and its message ignored.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                this.UnregisterReceiver(hablar);
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }
        #endregion
        #region PARA LA FOTO

        /// <summary>
        /// Asks the package manager for activities that accept the image-capture intent with the
        /// default category. Returns true only when at least one exists, so tomarFoto can refuse
        /// instead of starting an intent nothing can handle.
        /// </summary>
        private bool PodemosSacarFoto()
        {
            var intent = new Intent(MediaStore.ActionImageCapture);

            IList<ResolveInfo> availableActivities = PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);

            return availableActivities != null && availableActivities.Count > 0;
        }

        private void crearCarpetaFoto()
        {
            // Points at a fixed subfolder of the public Pictures directory and creates it when
            // absent.
            carpeta = new File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "Eldelio_FirmasFotos");

            if (!carpeta.Exists())
            {
                carpeta.Mkdir();
            }

            // App._dir is shared through App so OnActivityResult can find the folder after the
            // camera returns.
            App._dir = carpeta;
        }

        /// <summary>
        /// Handles the camera's return; any result other than 0 counts as a capture. The image at
        /// App._file is resized in memory and written back under App._dir/_filename.jpg, the same
        /// path the camera wrote to. It is then recorded in TBT_OUT and announced to the media
        /// scanner. Last, it is uploaded on a worker thread and, if the upload fails, queued for
        /// resending.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // Result.Ok is -1 and Result.Canceled is 0, so only a cancelled capture takes the else
            // branch.
            if (resultCode != 0)
            {
                Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                Uri contentUri = Uri.FromFile(App._file);
                // The resizer gets a fixed width of 2064 and the screen height in pixels, and
                // portraitMode tells it the current orientation.
                int height = Resources.DisplayMetrics.HeightPixels;

                int width = 2064;
                bool portraitMode = false;
                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    portraitMode = true;
                }
                byte[] bitmapData = BitmapHelpers.ResizeBitmapInMemory(App._file.Path, width, height, portraitMode);

                // path keeps the absolute camera-file path. The output below uses the same folder
                // and name, so the upload sends the resized bytes.
                path = App._file.AbsolutePath;

                // CreateNewFile returns false when the file already exists, which is the usual
                // case here. FileOutputStream then truncates the file and overwrites it.
                File file = new File(App._dir, _filename + ".jpg");
                file.CreateNewFile();

                FileOutputStream outs = new FileOutputStream(file);
                outs.Write(bitmapData);
                outs.Close();

                // Records the file name against the report number before the upload starts, so the
                // record exists even if the upload fails.
                RegistraAlmacenamientoImagen(_filename + ".jpg", guia);


                // The media scan broadcast makes the gallery index the photo file.
                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);

                showDialogResponse("Foto almacenada correctamente.", "Tarea Realizada");

                // A new progress dialog replaces the earlier one, and the worker thread dismisses
                // it through RunOnUiThread.
                dialogo = new ProgressDialog(this);
                dialogo.SetMessage("Subiendo la foto al servidor, por favor espere");
                dialogo.Show();


                bool answer;
                // The upload runs off the UI thread so the screen keeps responding while
                // SubirArchivos.subirFoto works, and UI updates go back through RunOnUiThread.
                new Thread(new ThreadStart(() =>
                {
                    SubirArchivos sa = new SubirArchivos();
                    string respuesaSubida = sa.subirFoto(path);
                    RunOnUiThread(() =>
                    {
                        dialogo.Dismiss();
                        // Only the exact answer "Guardado" counts as success. Any other answer
                        // stores the path in the resend table, and the message shown depends on
                        // whether that insert worked.
                        if (respuesaSubida == "Guardado")
                        {
                            showDialogResponse("Foto enviada correctamente.", "Tarea Realizada");
                        }
                        else
                        {
                            answer = SaveImgForResent(path);
                            if (answer)
                                showDialogResponse("Error al enviar la foto. Si existe un problema de conectividad, se reenviará la imagen cuando esta ultima se restablezca.", "Error");
                            else
                                showDialogResponse("Ha ocurrido un error al intentar reenviar la imagen. Por favor contactese con el administrador de la aplicación", "Error");
                        }

                    });
                })).Start();

                // base.OnActivityResult is called only on this branch; the cancelled branch shows
                // its message without it.
                base.OnActivityResult(requestCode, resultCode, data);
            }
            else
            {
                showDialogResponse("No se ha guardado la foto.", "Tarea no Realizada");
            }
        }

        #region registra imagenes
        /// <summary>
        /// Inserts an "Img" row into TBT_OUT holding the report number, the file name and a local
        /// timestamp: an eight-digit date, a space and 24-hour HH:mm. Nothing happens when the
        /// database file is absent. The connection is closed and pending messages are sent in
        /// finally, so sending is tried even after a failed insert, whose error is only logged.
        /// </summary>
        private void RegistraAlmacenamientoImagen(string filename, string guia)
        {
            DateTime dateNow = DateTime.Now;
            string fechaHoraFormateada = dateNow.ToString("yyyyMMdd HH:mm");

            // Replaces the shared fsqlite and retail instances, so later methods that use them get
            // these new ones.
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool ckeckDB = fsqlite.ExistDataBase(dataBaseName);

            if (ckeckDB)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] vals = { guia, filename, fechaHoraFormateada };
                    string[] nameCol = { "@nro_guia", "@filename", "@fechahora" };
                    retail.InsertaData(sqlConn, vals, nameCol, "TBT_OUT", "Img");
                }
                catch
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
        }
        #endregion
        /// <summary>
        /// Only checks that the report number box is not empty. It does not look the number up in
        /// the database, so any typed value passes.
        /// </summary>
        private bool ExisteGuia()
        {
            bool existeGuia;
            if (txtNumInformeTecnico.Text == "")
            {
                existeGuia = false;
            }
            else
            {
                existeGuia = true;
            }
            return existeGuia;
        }





        /// <summary>
        /// Starts the camera with a name built as
        /// foto_&lt;report&gt;#img_&lt;movil&gt;_&lt;empresa&gt;_&lt;n&gt;, where movil and empresa
        /// come from preferences and n is the current number of entries in carpeta. Report 500,
        /// movil 7, empresa 2 and a folder already holding 4 files give foto_500#img_7_2_4.jpg.
        /// Unlike tomarFoto it runs no checks, so carpeta must already have been set by
        /// crearCarpetaFoto.
        /// </summary>
        public void ReconocimientoDePatente()
        {
            string nombreFoto = "img";
            guia = txtNumInformeTecnico.Text;

            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            string empresa = preferences.GetString("Empresa", "");
            string movil = preferences.GetString("Movil", "");



            string nombreFirma = "foto_" + guia + "#" + nombreFoto;
            nombreFirma = nombreFirma + "_" + movil;
            nombreFirma = nombreFirma + "_" + empresa;


            var intent = new Intent(MediaStore.ActionImageCapture);
            string[] filesInDir = carpeta.List();
            // filesInDir.Length counts every entry in the folder, so the suffix grows across all
            // photos there, not per report.
            _filename = string.Format(nombreFirma + "_{0}", filesInDir.Length);

            App._file = new File(App._dir, _filename + ".jpg");

            // The camera writes its output to this file Uri, which OnActivityResult later reads
            // through App._file.
            intent.PutExtra(MediaStore.ExtraOutput, Uri.FromFile(App._file));

            StartActivityForResult(intent, CODIGO_FOTO);
        }

        /// <summary>
        /// Checks before starting the camera: a camera app must exist, the folder is created, and
        /// the report number is taken from the box when present. The name is built and the camera
        /// started only when a company is stored in preferences. The name follows
        /// ReconocimientoDePatente with nombreFoto as the label; label Patente, report 500, movil
        /// 7, empresa 2 and 3 files give foto_500#Patente_7_2_3.
        /// </summary>
        private void tomarFoto(string nombreFoto)
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            string empresa= preferences.GetString("Empresa", "");
            string movil = preferences.GetString("Movil", "");


            if (PodemosSacarFoto())
            {
                crearCarpetaFoto();
                // An empty box leaves guia as it was, which may be the number from the opening
                // intent or a value set by an earlier photo.
                if (txtNumInformeTecnico.Text != "")
                {
                    guia = txtNumInformeTecnico.Text;
                }

                // guia is still null when the box is empty and no intent gave it a value. null
                // differs from "", so that case reaches ExisteGuia, which returns false, and both
                // denial dialogs are shown.
                if (guia != "")
                {
                    if (ExisteGuia())
                    {
                        string nombreFirma = "foto_" + guia + "#" + nombreFoto;
                        if (empresa != "")
                        {
                            nombreFirma = nombreFirma + "_" + movil;
                            nombreFirma = nombreFirma + "_" + empresa;

                        }
                        // The suffix and the camera start depend on the same company test. With an
                        // empty company nothing is started and no message appears.
                        if (empresa != "")
                        {
                            var intent = new Intent(MediaStore.ActionImageCapture);
                            string[] filesInDir = carpeta.List();
                            _filename = string.Format(nombreFirma + "_{0}", filesInDir.Length);

                            App._file = new File(App._dir, _filename + ".jpg");

                            intent.PutExtra(MediaStore.ExtraOutput, Uri.FromFile(App._file));

                            StartActivityForResult(intent, CODIGO_FOTO);
                        }
                    }
                    else
                    {
                        // Two denial dialogs are shown one after another here, so two stacked
                        // dialogs appear.
                        string message = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una foto";
                        string title = "Denegado";
                        showDialogResponse(message, title);
                        showDialogResponse("La guía informada aún no ha sido ingresada. Por favor, ingrese esta guía antes de asignar una foto", "Denegado");
                    }

                }
                else
                {
                    string message = "Primero debe ingresar un número de orden";
                    string title = "Denegado";
                    showDialogResponse(message, title);
                }
            }
            else
            {
                string message = "No es posible utilizar esta característica";
                string title = "Error";
                showDialogResponse(message, title);
            }

        }

        /// <summary>
        /// Queues a photo path for a later resend by inserting it with Procesado "0" through
        /// InsertaImgsNoEnviadas. Returns that call's result, or false when the database is absent
        /// or the insert throws, in which case the error is logged.
        /// </summary>
        private bool SaveImgForResent(string path)
        {
            bool respuesta = false;


            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool ckeckDB = fsqlite.ExistDataBase(dataBaseName);

            if (ckeckDB)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] vals = { path, "0" };
                    string[] nameCol = { "@Path", "@Procesado" };
                    respuesta = retail.InsertaImgsNoEnviadas(sqlConn, vals, nameCol);
                }
                catch
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }

            return respuesta;

        }
        /// <summary>
        /// Deletes the file at the path field, not at any argument passed elsewhere; a file that
        /// does not exist is skipped.
        /// </summary>
        private void deleteImages()
        {
            File file = new File(path);
            if (file.Exists()) { file.Delete(); }
        }

        /// <summary>
        /// Uploads the given file on a worker thread and shows the shared dialogo for progress. The
        /// local file at the path field is deleted only when the server answers "Guardado", and the
        /// dialog is dismissed on the UI thread whenever the upload call returns.
        /// </summary>
        private void subirFoto(string path)
        {

            dialogo.SetMessage("Subiendo la pagina al servidor, por favor espere");
            dialogo.Show();

            new Thread(new ThreadStart(() =>
            {
                SubirArchivos sa = new SubirArchivos();
                string isReady = sa.subirFoto(path);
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
        #endregion



        #region EVENTOS CLICK 
        /// <summary>
        /// Opens the signature screen only after full validation and a non-empty report number. The
        /// draft is saved first, and the whole form travels as intent extras built by SaveDataBill.
        /// </summary>
        void btnFirma_Click(object sender, EventArgs e)
        {

            if (validaFormulario())
            {
                if (this.txtNumInformeTecnico.Text != "")
                {
                    GrabarUltimosDatos();
                    Intent intent = new Intent(this, typeof(Firma));


                    SaveDataBill(intent, "btnFirma");
                    this.StartActivity(intent);
                }
                else
                {
                    showDialogResponse("Debe ingresar numero de informe tecnico", "Advertencia!");
                }

            }

        }

        /// <summary>
        /// Copies every form value into string extras for the next screen, plus tipoTrabajo from
        /// BuscaTrabajos and the current EstadoGuia. Times are "hour:minute" built from the picker
        /// values without padding, so 9:05 is sent as "9:5".
        /// </summary>
        void SaveDataBill(Intent intent, string botton)
        {
            intent.PutExtra("guia", this.txtNumInformeTecnico.Text.ToString());
            intent.PutExtra("Cliente", this.txtCodCliente.Text.ToString());
            intent.PutExtra("CodEmpresa", this.txtCodEmpresa.Text.ToString());
            intent.PutExtra("CodSolucion", this.txtCodSolucion.Text.ToString());
            intent.PutExtra("CodRegion", this.txtCodRegion.Text.ToString());
            intent.PutExtra("Comuna", this.txtComuna.Text.ToString());
            intent.PutExtra("Direccion", this.txtDireccion.Text.ToString());
            intent.PutExtra("HoraLlegada", this.txtHoraLlegada.CurrentHour.ToString() + ":" +
                            this.txtHoraLlegada.CurrentMinute.ToString());
            intent.PutExtra("HoraInicio", this.txtHoraInicio.CurrentHour.ToString() + ":" +
                            this.txtHoraInicio.CurrentMinute.ToString());
            intent.PutExtra("HoraFin", this.txtHoraFin.CurrentHour.ToString() + ":" +
                            this.txtHoraFin.CurrentMinute.ToString());
            intent.PutExtra("HoraSalida", this.txtHoraSalida.CurrentHour.ToString() + ":" +
                            this.txtHoraSalida.CurrentMinute.ToString());
            intent.PutExtra("Patente", this.txtPatente.Text.ToString());
            intent.PutExtra("NumMovil", this.txtNumMovil.Text.ToString());
            intent.PutExtra("Marca", this.txtMarca.Text.ToString());
            intent.PutExtra("Modelo", this.txtModelo.Text.ToString());
            intent.PutExtra("Year", this.txtYear.Text.ToString());
            intent.PutExtra("IdGpsIN", this.txtIdGpsIN.Text.ToString());
            intent.PutExtra("SimIN", this.txtSimIN.Text.ToString());
            intent.PutExtra("SimIN2", this.txtSimIN2.Text.ToString());
            intent.PutExtra("IdGpsOUT", this.txtIdGpsOUT.Text.ToString());
            intent.PutExtra("SimOUT", this.txtSimOUT.Text.ToString());
            intent.PutExtra("SimOUT2", this.txtSimOUT2.Text.ToString());
            intent.PutExtra("Observaciones", this.txtObservaciones.Text.ToString());
            intent.PutExtra("NombreFirma", this.txtNombreFirma.Text.ToString());
            intent.PutExtra("RutFirma", this.txtRutFirma.Text.ToString());
            intent.PutExtra("CargoFirma", this.txtCargoFirma.Text.ToString());
            intent.PutExtra("ObservacionesFinalCliente", this.txtObservacionesFinalCliente.Text.ToString());
            intent.PutExtra("SkyWave", this.txtSkyWave.Text.ToString());
            intent.PutExtra("Can", this.txtCan.Text.ToString());
            intent.PutExtra("Ojo", this.txtOjo.Text.ToString());
            intent.PutExtra("Horometro", this.txtHorometro.Text.ToString());
            intent.PutExtra("Pnd200", this.txtPnd200.Text.ToString());
            intent.PutExtra("CodBarra", this.txtCodBarra.Text.ToString());
            intent.PutExtra("Fatiga", this.txtFatiga.Text.ToString());
            intent.PutExtra("Ibutton", this.txtIbutton.Text.ToString());
            intent.PutExtra("id2D", this.txt2D.Text.ToString());
            intent.PutExtra("CorteCombustible", this.txtCorteCombustible.Text.ToString());
            intent.PutExtra("Panico", this.txtPanico.Text.ToString());
            intent.PutExtra("Puertas", this.txtPuertas.Text.ToString());
            intent.PutExtra("Temperatura", this.txtTemperatura.Text.ToString());
            intent.PutExtra("Buzzer", this.txtBuzzer.Text.ToString());
            intent.PutExtra("SensorGiro", this.txtSensorGiro.Text.ToString());
            intent.PutExtra("SensorTolva", this.txtSensorTolva.Text.ToString());
            intent.PutExtra("AperturaPuerta", this.txtAperturaPuerta.Text.ToString());
            // The job type is sent as the radio label, which CargaTrabajo matches back against the
            // same labels.
            intent.PutExtra("tipoTrabajo", BuscaTrabajos());

            intent.PutExtra("Estado", EstadoGuia);

        }

        /// <summary>
        /// The reverse of SaveDataBill: fills the form from intent extras. Int32.Parse on a code
        /// extra throws when the extra is absent or not numeric, and the same holds for the status
        /// parse. Each time string is split at ':' into hour and minute, so "9:5" sets 9 and 5.
        /// </summary>
        void CargaDataIntent()
        {
            this.txtNumInformeTecnico.Text = Intent.GetStringExtra("NumInformeTecnico");
            this.txtCodCliente.Text = Intent.GetStringExtra("Cliente");
            // These obtenerCodigoSeleccionado* calls receive the parsed code, so the parse decides
            // whether the method can go on.
            obtenerCodigoSeleccionadoCliente(Int32.Parse(this.txtCodCliente.Text));
            this.txtCodEmpresa.Text = Intent.GetStringExtra("CodEmpresa");
            obtenerCodigoSeleccionadoEmpresa(Int32.Parse(this.txtCodEmpresa.Text));
            this.txtCodSolucion.Text = Intent.GetStringExtra("CodSolucion");
            obtenerCodigoSeleccionadoSolucion(Int32.Parse(this.txtCodSolucion.Text));
            this.txtCodRegion.Text = Intent.GetStringExtra("CodRegion");
            obtenerCodigoSeleccionadoRegion(Int32.Parse(this.txtCodRegion.Text));
            this.txtComuna.Text = Intent.GetStringExtra("Comuna");
            this.txtDireccion.Text = Intent.GetStringExtra("Direccion");
            this.txtPatente.Text = Intent.GetStringExtra("Patente");
            this.txtNumMovil.Text = Intent.GetStringExtra("NumMovil");
            this.txtMarca.Text = Intent.GetStringExtra("Marca");
            this.txtModelo.Text = Intent.GetStringExtra("Modelo");
            this.txtYear.Text = Intent.GetStringExtra("Year");
            this.txtIdGpsIN.Text = Intent.GetStringExtra("IdGpsIN");
            this.txtSimIN.Text = Intent.GetStringExtra("SimIN");
            this.txtSimIN2.Text = Intent.GetStringExtra("SimIN2");
            this.txtIdGpsOUT.Text = Intent.GetStringExtra("IdGpsOUT");
            this.txtSimOUT.Text = Intent.GetStringExtra("SimOUT");
            this.txtSimOUT2.Text = Intent.GetStringExtra("SimOUT2");
            this.txtObservaciones.Text = Intent.GetStringExtra("Observaciones");
            this.txtNombreFirma.Text = Intent.GetStringExtra("NombreFirma");
            this.txtRutFirma.Text = Intent.GetStringExtra("RutFirma");
            this.txtCargoFirma.Text = Intent.GetStringExtra("CargoFirma");
            this.txtObservacionesFinalCliente.Text = Intent.GetStringExtra("ObservacionesFinalCliente");
            this.txtSkyWave.Text = Intent.GetStringExtra("SkyWave");
            this.txtCan.Text = Intent.GetStringExtra("Can");
            this.txtOjo.Text = Intent.GetStringExtra("Ojo");
            this.txtHorometro.Text = Intent.GetStringExtra("Horometro");
            this.txtPnd200.Text = Intent.GetStringExtra("Pnd200");
            this.txtCodBarra.Text = Intent.GetStringExtra("CodBarra");
            this.txtFatiga.Text = Intent.GetStringExtra("Fatiga");
            this.txtIbutton.Text = Intent.GetStringExtra("Ibutton");
            this.txt2D.Text = Intent.GetStringExtra("id2D");
            this.txtCorteCombustible.Text = Intent.GetStringExtra("CorteCombustible");
            this.txtPanico.Text = Intent.GetStringExtra("Panico");
            this.txtPuertas.Text = Intent.GetStringExtra("Puertas");
            this.txtTemperatura.Text = Intent.GetStringExtra("Temperatura");
            this.txtBuzzer.Text = Intent.GetStringExtra("Buzzer");
            this.txtSensorGiro.Text = Intent.GetStringExtra("SensorGiro");
            this.txtSensorTolva.Text = Intent.GetStringExtra("SensorTolva");
            this.txtAperturaPuerta.Text = Intent.GetStringExtra("AperturaPuerta");

            // EstadoGuia takes the status from the previous screen and is then used to select the
            // matching row in the hidden status spinner.
            this.EstadoGuia = Intent.GetStringExtra("Estado");
            obtenerCodigoSeleccionadoStatus(Int32.Parse(this.EstadoGuia));


            //Guardado de las horas.
            string horaLlegada = Intent.GetStringExtra("HoraLlegada");
            string horasLlegadas = "";
            string minutosLlegadas = "";
            // IndexOf > 0 needs at least one character before the colon. A string without ':'
            // leaves both parts empty, and Int32.Parse("") then throws FormatException.
            if (horaLlegada.IndexOf(":",StringComparison.Ordinal) > 0)
            {
                string[] strList = horaLlegada.Split(':');
                horasLlegadas = strList[0].ToString();
                minutosLlegadas = strList[1].ToString();
            }
            this.txtHoraLlegada.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasLlegadas));
            this.txtHoraLlegada.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosLlegadas));
            
            //Guardado de las horas.
            string horaInicio = Intent.GetStringExtra("HoraInicio");
            horasLlegadas = "";
            minutosLlegadas = "";
            if (horaInicio.IndexOf(":",StringComparison.Ordinal) > 0)
            {
                string[] strList = horaInicio.Split(':');
                horasLlegadas = strList[0].ToString();
                minutosLlegadas = strList[1].ToString();
            }
            this.txtHoraInicio.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasLlegadas));
            this.txtHoraInicio.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosLlegadas));

            //Guardado de Horas.
            string horaFin = Intent.GetStringExtra("HoraFin");
            horasLlegadas = "";
            minutosLlegadas = "";
            if (horaFin.IndexOf(":",StringComparison.Ordinal) > 0)
            {
                string[] strList = horaFin.Split(':');
                horasLlegadas = strList[0].ToString();
                minutosLlegadas = strList[1].ToString();
            }
            this.txtHoraFin.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasLlegadas));
            this.txtHoraFin.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosLlegadas));

            //Guardado de las horas.
            string horaSalida = Intent.GetStringExtra("HoraSalida");
            horasLlegadas = "";
            minutosLlegadas = "";
            if (horaSalida.IndexOf(":",StringComparison.Ordinal) > 0)
            {
                string[] strList = horaSalida.Split(':');
                horasLlegadas = strList[0].ToString();
                minutosLlegadas = strList[1].ToString();
            }
            this.txtHoraSalida.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasLlegadas));
            this.txtHoraSalida.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosLlegadas));


            // Checks the radio whose label equals the tipoTrabajo extra; an unknown label leaves
            // the current choice.
            CargaTrabajo(Intent.GetStringExtra("tipoTrabajo"));

        }

        /// <summary>
        /// Photo buttons validate with "foto", which adds the commune, address and per-job-type
        /// device checks. They then save the draft and start the camera with a label that becomes
        /// part of the file name.
        /// </summary>
        void btnPatente_Click(object sender, EventArgs e)
        {
            if (validaFormulario("foto"))
            {
                GrabarUltimosDatos();
                this.tomarFoto("Patente");
            }
        }
        /// <summary>
        /// Same flow with the IdGPS label.
        /// </summary>
        void btnIDGPS_Click(object sender, EventArgs e)
        {
            if (validaFormulario("foto"))
            {
                GrabarUltimosDatos();
                this.tomarFoto("IdGPS");
            }
        }
        /// <summary>
        /// Same flow with the InformeTecnico label.
        /// </summary>
        void btnInformeTecnico_Click(object sender, EventArgs e)
        {
            if (validaFormulario("foto"))
            {
                GrabarUltimosDatos();
                this.tomarFoto("InformeTecnico");
            }
        }
        /// <summary>
        /// Same flow with the generic foto label.
        /// </summary>
        void btnImagenes_Click(object sender, EventArgs e)
        {
            if (validaFormulario("foto"))
            {
                GrabarUltimosDatos();
                this.tomarFoto("foto");
            }
        }

        /// <summary>
        /// Saves the visit after full validation. All three branches call GuardarDatos(true) and
        /// clear the draft on success. The first branch, taken when VerificaValidaciones is false,
        /// passes "Cierre" so accepting the success dialog closes the screen; the errorApi branch
        /// first dismisses the latest dialog. GuardarDatos also shows a success dialog of its own,
        /// so two dialogs stack.
        /// </summary>
        void btnGuardar_Click(object sender, EventArgs e)
        {
            // Both values are computed before validation; ultimaAccion is the checked radio label,
            // for example "Mantenimiento".
            bool validaOpciones = VerificaValidaciones();
            string ultimaAccion=BuscaTrabajos();

            if (validaFormulario())
            {
                if (validaOpciones == false)
                {
                    string resp = "Aún no ha validado " + ultimaAccion +" desea enviarlo de todas formas?. ";
                    if (errorApi == true)
                    {
                        resp = "La accion " + ultimaAccion + " no se completo de forma exitosa desea enviarlo de todas formas?. ";
                    }

                    bool respuesta = GuardarDatos(true);
                    
                    if (respuesta)
                    {
                        showDialogResponse("Visita a terreno ingresada con exito.", "Ingreso exitoso","Cierre");

                        // Deleting every row of WTC_UltimaAcciones means the next opening restores
                        // no saved draft values.
                        sqlConn = fsqlite.OpenConection(dataBaseName);
                        string sql = "DELETE FROM WTC_UltimaAcciones";
                        fsqlite.ExecuteCommandReturn(sqlConn, sql); //Borra la Ultima accion guardada.
                    }
                    else
                    {
                        showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
                    }
                }
                else
                {
                    if (errorApi == true)
                    {
                        string resp = "La accion " + ultimaAccion + " no se completo de forma exitosa desea enviarlo de todas formas?. ";
                        // Closes the most recent dialog before saving; the dialogs shown by
                        // GuardarDatos and after it are new ones.
                        _alertDialog.Dismiss();
                        bool respuesta = GuardarDatos(true);
                        if (respuesta)
                        {
                            showDialogResponse("Visita a terreno ingresada con exito.", "Ingreso exitoso");

                            sqlConn = fsqlite.OpenConection(dataBaseName);
                            string sql = "DELETE FROM WTC_UltimaAcciones";
                            fsqlite.ExecuteCommandReturn(sqlConn, sql); //Borra la Ultima accion guardada.
                        }
                        else
                        {
                            showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
                        }

                    }
                    else
                    {
                        bool respuesta = GuardarDatos(true);
                        if (respuesta)
                        {
                            showDialogResponse("Visita a terreno ingresada con exito.", "Ingreso exitoso");

                            sqlConn = fsqlite.OpenConection(dataBaseName);
                            string sql = "DELETE FROM WTC_UltimaAcciones";
                            fsqlite.ExecuteCommandReturn(sqlConn, sql); //Borra la Ultima accion guardada.
                        }
                        else
                        {
                            showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
                        }
                    }
                }



            }
        }
        #endregion

        /// <summary>
        /// "1" maps to true; anything else, including "true", maps to false.
        /// </summary>
        private bool convertBool(string dato)
        {
            if (dato == "1")
                return true;

            return false;
        }
        /// <summary>
        /// "true" in any letter case maps to "1" and any other text to "0"; a null argument throws
        /// on ToLower.
        /// </summary>
        private string convertBit(string dato)
        {
            string respuesta;

            if (dato.ToLower() == "true")
            {
                respuesta = "1";
            }
            else
            {
                respuesta = "0";
            }

            return respuesta;
        }
        #region VALIDAR FORMULARIO

        /// <summary>
        /// Checks fields in a fixed order, stops at the first failure, focuses that field and shows
        /// a dialog, so the user fixes one problem at a time. Without opcion it checks status,
        /// report number, the four list codes, plate, make and model. With "foto" it also needs
        /// commune and address plus device fields chosen by job type. Any other job label passes.
        /// </summary>
        bool validaFormulario(string opcion = "")
        {
            // Status "40" is refused before any field is checked.
            if (EstadoGuia == "40")
            {
                showDialogResponse("El estado no puede ser En Proceso", "Error al ingreso de datos");
                return false;
            }
            // With an empty box the Contains('#') part is always true, so this test comes down to
            // an empty-text check.
            if (this.txtNumInformeTecnico.Text == "" && !this.txtNumInformeTecnico.Text.ToString().Contains('#'))
            {
                this.txtNumInformeTecnico.RequestFocus();
                showDialogResponse("Debes ingresar un Número de Informe Técnico", "Error al ingreso de datos");
                return false;
            }
            // The code boxes are filled only by a pick-dialog choice or by restored data, so an
            // empty code means no list item was matched.
            if (this.txtCodCliente.Text == "" || this.txtCodCliente.Text == null)
            {
                this.txtCodCliente.RequestFocus();
                showDialogResponse("Debe ingresar un Cliente , si no hay para seleccionar (cierre session y vuelva a entrar a la app)");
                return false;
            }
            if (this.txtCodEmpresa.Text == "" || this.txtCodEmpresa.Text == null)
            {
                this.txtCodEmpresa.RequestFocus();
                showDialogResponse("Debe ingresar una empresa , si no hay para seleccionar (cierre session y vuelva a entrar a la app)");
                return false;
            }
            if (this.txtCodSolucion.Text == "" || this.txtCodSolucion.Text == null)
            {
                this.txtCodSolucion.RequestFocus();
                showDialogResponse("Debe ingresar una solucion , si no hay para seleccionar (cierre session y vuelva a entrar a la app)");
                return false;
            }
            if (this.txtCodRegion.Text == "" || this.txtCodRegion.Text == null)
            {
                this.txtCodRegion.RequestFocus();
                showDialogResponse("Debe ingresar una region , si no hay para seleccionar (cierre session y vuelva a entrar a la app)");
                return false;
            }
            if (this.txtPatente.Text == "")
            {
                this.txtPatente.RequestFocus();
                showDialogResponse("Debes ingresar Patente", "Error al ingreso de datos");
                return false;
            }
            if (this.txtMarca.Text == "")
            {
                this.txtMarca.RequestFocus();
                showDialogResponse("Debes ingresar Marca", "Error al ingreso de datos");
                return false;
            }
            if (this.txtModelo.Text == "")
            {
                this.txtModelo.RequestFocus();
                showDialogResponse("Debes ingresar Modelo", "Error al ingreso de datos");
                return false;
            }
            if (opcion == "foto")
            {
                if (this.txtComuna.Text == "")
                {
                    this.txtComuna.RequestFocus();
                    showDialogResponse("Debes ingresar Comuna", "Error al ingreso de datos");
                    return false;
                }
                if (this.txtDireccion.Text == "")
                {
                    this.txtDireccion.RequestFocus();
                    showDialogResponse("Debes ingresar Direccion", "Error al ingreso de datos");
                    return false;
                }

                //SE VALIDAN POR EL TIPO DE TRABAJO SELECCIONADO
                if (BuscaTrabajos() == "Instalación")
                {
                    if (this.txtIdGpsIN.Text == "")
                    {
                        this.txtIdGpsIN.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimIN.Text == "")
                    {
                        this.txtSimIN.RequestFocus();
                        showDialogResponse("Debes ingresar Sim nueva", "Error al ingreso de datos");
                        return false;
                    }

                    return true;
                }
                if (BuscaTrabajos() == "Reinstalación")
                {
                    if (this.txtIdGpsIN.Text == "")
                    {
                        this.txtIdGpsIN.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimIN.Text == "")
                    {
                        this.txtSimIN.RequestFocus();
                        showDialogResponse("Debes ingresar Sim nueva", "Error al ingreso de datos");
                        return false;
                    }

                    return true;
                }
                if (BuscaTrabajos() == "Mantenimiento")
                {
                    if (this.txtIdGpsIN.Text == "")
                    {
                        this.txtIdGpsIN.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimIN.Text == "")
                    {
                        this.txtSimIN.RequestFocus();
                        showDialogResponse("Debes ingresar Sim nueva", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtIdGpsOUT.Text == "")
                    {
                        this.txtIdGpsOUT.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimOUT.Text == "")
                    {
                        this.txtSimOUT.RequestFocus();
                        showDialogResponse("Debes ingresar Sim Anterior", "Error al ingreso de datos");
                        return false;
                    }
                    return true;

                }
                if (BuscaTrabajos() == "Desintalación")
                {
                    if (this.txtIdGpsOUT.Text == "")
                    {
                        this.txtIdGpsOUT.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimOUT.Text == "")
                    {
                        this.txtSimOUT.RequestFocus();
                        showDialogResponse("Debes ingresar Sim Anterior", "Error al ingreso de datos");
                        return false;
                    }
                    return true;
                }
                if (BuscaTrabajos() == "Recamb.Tecnológico")
                {
                    if (this.txtIdGpsIN.Text == "")
                    {
                        this.txtIdGpsIN.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimIN.Text == "")
                    {
                        this.txtSimIN.RequestFocus();
                        showDialogResponse("Debes ingresar Sim Nueva", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtIdGpsOUT.Text == "")
                    {
                        this.txtIdGpsOUT.RequestFocus();
                        showDialogResponse("Debes ingresar un ID GPS", "Error al ingreso de datos");
                        return false;
                    }
                    if (this.txtSimOUT.Text == "")
                    {
                        this.txtSimOUT.RequestFocus();
                        showDialogResponse("Debes ingresar Sim anterior", "Error al ingreso de datos");
                        return false;
                    }
                    return true;
                }
            }

            return true;


        }
        #endregion

        #region GUARDAR DATOS

        /// <summary>
        /// Collects fields, times, job type, status, coordinates, timestamp, user and app version
        /// into 51 parallel values and parameter names. It writes them with UpdateVisita when
        /// BuscaGuia loaded this report and with InsertaVisita otherwise. On success it also queues
        /// the same values as an "IVT" row in TBT_OUT. Returns whether the visit write succeeded;
        /// the connection is closed and pending messages sent in finally on every path.
        /// </summary>
        bool GuardarDatos(bool botonGuardar)
        {

            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);

            bool guardado = false;

            // When the database file is absent no connection is opened, and sqlConn keeps whatever
            // connection an earlier method last assigned.
            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
            }
            try
            {
                //TERRENO
                string sTxtNumInformeTecnico = this.txtNumInformeTecnico.Text.ToString();
                string sTxtCodCliente = this.txtCodCliente.Text.ToString();
                string sTxtCodEmpresa = this.txtCodEmpresa.Text.ToString();
                string sTxtCodSolucion = this.txtCodSolucion.Text.ToString();
                string sTxtCodRegion = this.txtCodRegion.Text;
                string sTxtComuna = this.txtComuna.Text.ToString();
                string sTxtDireccion = this.txtDireccion.Text.ToString();

                // Time strings are "H:M" without padding, so 14:07 becomes "14:7".
                string sTxtHora_Llegada = this.txtHoraLlegada.CurrentHour.ToString() + ":" +
                this.txtHoraLlegada.CurrentMinute.ToString();
                string sTxtHora_Inicio = this.txtHoraInicio.CurrentHour.ToString() + ":" +
                this.txtHoraInicio.CurrentMinute.ToString();
                string sTxtHora_Fin = this.txtHoraFin.CurrentHour.ToString() + ":" +
                this.txtHoraFin.CurrentMinute.ToString();
                string sTxtHora_Salida = this.txtHoraSalida.CurrentHour.ToString() + ":" +
                this.txtHoraSalida.CurrentMinute.ToString();

                //RECUSOS
                string sTxtPatente = this.txtPatente.Text.ToString();
                string sTxtNumMovil = this.txtNumMovil.Text.ToString();
                string sTxtMarca = this.txtMarca.Text.ToString();
                string sTxtModelo = this.txtModelo.Text.ToString();
                string sTxtYear = this.txtYear.Text.ToString();

                //ACIONES
                string sTxtIdGpsIN = this.txtIdGpsIN.Text.ToString();
                string sTxtSimIN = this.txtSimIN.Text.ToString();
                string sTxtSimIN2 = this.txtSimIN2.Text.ToString();

                string sTxtIdGpsOUT = this.txtIdGpsOUT.Text.ToString();
                string sTxtSimOUT = this.txtSimOUT.Text.ToString();
                string sTxtSimOUT2 = this.txtSimOUT2.Text.ToString();

                // COMPONENTES

                string sTxtObservaciones = this.txtObservaciones.Text.ToString();
                string sTxtNombreFirma = this.txtNombreFirma.Text.ToString();
                string sTxtRutFirma = this.txtRutFirma.Text.ToString();
                string sTxtCargoFirma = this.txtCargoFirma.Text.ToString();
                string sTxtObservacionesFinalCliente = this.txtObservacionesFinalCliente.Text.ToString();

                // SENSORES

                string sTxtSkyWave = this.txtSkyWave.Text.ToString();
                string sTxtCan = this.txtCan.Text.ToString();
                string sTxtOjo = this.txtOjo.Text.ToString();
                string sTxtHorometro = this.txtHorometro.Text.ToString();
                string sTxtPnd200 = this.txtPnd200.Text.ToString();
                string sTxtCodBarra = this.txtCodBarra.Text.ToString();
                string sTxtFatiga = this.txtFatiga.Text.ToString();
                string sTxtIbutton = this.txtIbutton.Text.ToString();
                string sTxt2D = this.txt2D.Text.ToString();
                string stxtCorteCombustible = this.txtCorteCombustible.Text.ToString();
                string sTxtPanico = this.txtPanico.Text.ToString();
                string sTxtPuertas = this.txtPuertas.Text.ToString();
                string sTxtTemperatura = this.txtTemperatura.Text.ToString();
                string sTxtBuzzer = this.txtBuzzer.Text.ToString();
                string sTxtSensorGiro = this.txtSensorGiro.Text.ToString();
                string sTxtSensorTolva = this.txtSensorTolva.Text.ToString();
                string sTxtAperturaPuerta = this.txtAperturaPuerta.Text.ToString();
                // The job type is saved as the radio label text, not as a code.
                string sTipoTrabajos = BuscaTrabajos();
                string sEstado = EstadoGuia;


                DateTime dateNow = DateTime.Now;
                // The visit timestamp uses dashes (yyyy-MM-dd HH:mm), unlike the compact date used
                // for image records.
                string fechaHoraFormateada = dateNow.ToString("yyyy-MM-dd HH:mm");

                // Coordinates are null when no location arrived and no visit was loaded; empty
                // strings are stored instead.
                if (latitud == null)
                {
                    latitud = "";
                }
                if (longitud == null)
                {
                    longitud = "";
                }
                // Reads the current login again so the stored user name and version match the
                // session at save time.
                UsuarioLoginIn paraVersion = log.RetornaLogin();
                string usuarioActual = paraVersion.Usuario;
                string version = paraVersion.Version;

                // The order must match the name array below: 45 form values first, then
                // coordinates, status, timestamp, user and version.
                string[] vals = {
                                sTxtNumInformeTecnico,
                                sTxtCodCliente    ,
                                sTxtCodEmpresa    ,
                                sTxtCodSolucion   ,
                                sTipoTrabajos     ,
                                sTxtCodRegion     ,
                                sTxtComuna          ,
                                sTxtDireccion       ,
                                sTxtHora_Llegada     ,
                                sTxtHora_Inicio      ,
                                sTxtHora_Fin         ,
                                sTxtHora_Salida      ,
                                sTxtPatente         ,
                                sTxtNumMovil        ,
                                sTxtMarca           ,
                                sTxtModelo          ,
                                sTxtYear            ,
                                sTxtIdGpsIN         ,
                                sTxtSimIN           ,
                                sTxtSimIN2          ,
                                sTxtIdGpsOUT        ,
                                sTxtSimOUT          ,
                                sTxtSimOUT2         ,
                                sTxtObservaciones   ,
                                sTxtNombreFirma     ,
                                sTxtRutFirma        ,
                                sTxtCargoFirma      ,
                                sTxtObservacionesFinalCliente  ,
                                sTxtSkyWave          ,
                                sTxtCan              ,
                                sTxtOjo              ,
                                sTxtHorometro        ,
                                sTxtPnd200           ,
                                sTxtCodBarra         ,
                                sTxtFatiga           ,
                                sTxtIbutton          ,
                                sTxt2D               ,
                                stxtCorteCombustible ,
                                sTxtPanico           ,
                                sTxtPuertas          ,
                                sTxtTemperatura      ,
                                sTxtBuzzer           ,
                                sTxtSensorGiro       ,
                                sTxtSensorTolva      ,
                                sTxtAperturaPuerta   ,
                                latitud              ,
                                longitud             ,
                                sEstado              ,
                                fechaHoraFormateada  ,
                                usuarioActual       ,
                                version
                                  };


                string[] name = { 
                                    "@NumInformeTecnico",
                                    "@Cliente",
                                    "@CodEmpresa",
                                    "@CodSolucion",
                                    "@tipoTrabajo",
                                    "@CodRegion",
                                    "@Comuna",
                                    "@Direccion",
                                    "@HoraLlegada",
                                    "@HoraInicio",
                                    "@HoraFin",
                                    "@HoraSalida",
                                    "@Patente",
                                    "@NumMovil",
                                    "@Marca",
                                    "@Modelo",
                                    "@Year",
                                    "@IdGpsIN",
                                    "@SimIN",
                                    "@SimIN2",
                                    "@IdGpsOUT",
                                    "@SimOUT",
                                    "@SimOUT2",
                                    "@Observaciones",
                                    "@NombreFirma",
                                    "@RutFirma",
                                    "@CargoFirma",
                                    "@ObservacionesFinalCliente",
                                    "@SkyWave",
                                    "@Can",
                                    "@Ojo",
                                    "@Horometro",
                                    "@Pnd200",
                                    "@CodBarra",
                                    "@Fatiga",
                                    "@Ibutton",
                                    "@id2D",
                                    "@CorteCombustible",
                                    "@Panico",
                                    "@Puertas",
                                    "@Temperatura",
                                    "@Buzzer",
                                    "@SensorGiro",
                                    "@SensorTolva",
                                    "@AperturaPuerta",
                                    "@latitud",
                                    "@longitud",
                                    "@Estado",
                                    "@fecha_fin",
                                    "@UsuarioTablet",
                                    "@VersionApp"
                                    };

                string mensaje2 = "";
                // Update or insert depends only on whether BuscaGuia found this report when the
                // screen opened; typing a different number later does not change the mode.
                if (seActualiza)
                {
                    guardado = retail.UpdateVisita(sqlConn, vals, name);
                    mensaje2 = "Datos Actualizados Correctamente.";
                }
                else
                {
                    guardado = retail.InsertaVisita(sqlConn, vals, name);
                    mensaje2 = "Datos Actualizados Correctamente.";
                }

                // The outbound row reuses the same values and names, and is written only after the
                // visit write reports success.
                if (guardado)
                {
                    retail.InsertaData(sqlConn, vals, name, "TBT_OUT", "IVT");
                    showDialogResponse(mensaje2, "Tarea Realizada");
                }


            }
            catch (Exception ex)
            {
                // The full exception text is shown and an internal error code is logged. guardado
                // keeps its value, so if the outbound insert fails after a successful visit write,
                // true is still returned.
                showDialogResponse(ex.ToString(), "Error");
                new LogInterno().ingresarError(Errores.ErrorAlguardarVisita);
            }
            finally
            {
                fsqlite.CloseConection(sqlConn);
                envioDatos.EnviarListaMensajes(idMobile, this);
            }

            return guardado;
        }

        #endregion

        #region Validacion Patente junto con HaveTo

        /// <summary>
        /// Copies a non-empty decoded text into the target field and shows "Código cargado"; an
        /// empty text leaves the field alone and shows "Escaneo Cancelado". The toast goes through
        /// RunOnUiThread because this runs after an await.
        /// </summary>
        void HandleScanResult(ZXing.Result result,EditText txtField)
        {
            string msg = "";

            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                txtField.Text = result.Text;
                msg = "Código cargado";
            }
            else
            {
                msg = "Escaneo Cancelado";
            }

            RunOnUiThread(() => Toast.MakeText(this, msg, ToastLength.Short).Show());
        }

        /// <summary>
        /// Saves the draft, opens a new ZXing scanner and awaits its result. A cancelled scan
        /// returns null and is ignored; a decoded one fills txtIdGpsIN. As an async void handler it
        /// catches exceptions itself and logs them to the internal log and to the Android log under
        /// the Zxing tag.
        /// </summary>
        async void btnScannerIdGpsIN_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtIdGpsIN);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }

        }
        /// <summary>
        /// Same flow, filling txtSimIN.
        /// </summary>
        async void btnScannerSimIN_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtSimIN);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }
        }
        /// <summary>
        /// Same flow, filling txtSimIN2.
        /// </summary>
        async void btnScannerSimIN2_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtSimIN2);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }
        }
        /// <summary>
        /// Same flow, filling txtIdGpsOUT.
        /// </summary>
        async void btnScannerIdGpsOUT_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtIdGpsOUT);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }
        }
        /// <summary>
        /// Same flow, filling txtSimOUT.
        /// </summary>
        async void btnScannerSimOUT_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtSimOUT);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }
        }
        /// <summary>
        /// Same flow, filling txtSimOUT2.
        /// </summary>
        async void btnScannerSimOUT2_Click(object sender, EventArgs e)
        {
            GrabarUltimosDatos();
            try
            {
                var scanner = new ZXing.Mobile.MobileBarcodeScanner(this);

                var result = await scanner.Scan();
                if (result != null)
                    HandleScanResult(result, txtSimOUT2);
            }
            catch (Exception ex)
            {
                new LogInterno().ingresarError(Errores.ErrorEscannerQR);
                Log.Error("Zxing", ex.ToString());
            }
        }
        #endregion

        #region BUSCAR ORDENES
        /// <summary>
        /// Loads a stored visit by report number from WTC_VISITA_TECNICA. For each row it sets job
        /// type and device sections and locks the report number. Each non-empty stored value goes
        /// into an empty box, which is then disabled; other boxes are enabled. List codes are
        /// parsed, then matched by code to show their description. Returns true when a table came
        /// back; an exception is logged, returns false and leaves filled fields as they are.
        /// </summary>
        protected bool BuscaGuia(string guia)
        {
            bool ckeck;
            bool existe = false;



            fsqlite = new FunctionSqLite();
            retail = new Retail();
            ckeck = fsqlite.ExistDataBase(dataBaseName);

            // The list arrays must already exist, because ToList runs before the database check.
            var findEmpresa = empresas.ToList();
            var findCliente = clientes.ToList();

            var findSolucion = soluciones.ToList();
            var findRegion = regionesNumero.ToList();


            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    // The report number is placed in the SQL as a literal with single quotes
                    // doubled, so A'1 becomes 'A''1'. A null guia gives an empty literal.
                    string sql = @"SELECT NUM_INFORME,
                            NOMBRE_CLIENTE,
                            EMPRESA,
                            TIPO_SOLUCION,
                            TIPO_TRABAJO,
                            REGION,
                            COMUNA,
                            DIRECCION,
                            HORA_LLEGADA,
                            HORA_INICIO,
                            HORA_FIN,
                            HORA_SALIDA,
                            PATENTE,
                            NUM_MOVIL,
                            MARCA,
                            MODELO,
                            AGE,
                            IDGPS_ENTRANTE,  
                            SIMCARD_ENTRANTE,
                            SIMCARD2_ENTRANTE,
                            IDGPS_SALIENTE,  
                            SIMCARD_SALIENTE,
                            SIMCARD2_SALIENTE,
                            SKYWAVE,
                            CAN,  
                            OJO,  
                            HOROMETRO,
                            PND200, 
                            CODIGO_BARRAS,
                            SENSOR_FATIGA,
                            ID_IBUTTON,
                            ID_2D,
                            CORTE_COMBUSTIBLE,
                            SENSOR_PANICO,
                            SENSOR_PUERTAS,
                            SENSOR_TEMPERATURA,
                            BUZZER,
                            SENSOR_GIRO,
                            SENSOR_TOLVA,
                            APERTURA_PUERTA,
                            INFORME_ESTADO,
                            RECEPTOR_NOMBRE,
                            RECEPTOR_RUT,
                            RECEPTOR_CARGO,
                            OBSERVACIONES_FINALES,
                            LATITUD,
                            LONGITUD,
                            OBSERVACIONES
                        FROM WTC_VISITA_TECNICA WHERE NUM_INFORME = '" + guia?.Replace("'", "''") + "'";
                    DataTable dtForm1 = null;
                    dtForm1 = fsqlite.ExecuteCommandReturn(sqlConn, sql);
                    // A non-null table counts as found; seActualiza is set after the loop, so
                    // later saves update this visit.
                    if (dtForm1 != null)
                    {
                        existe = true;
                        for (int i = 0; i < dtForm1.Rows.Count; i++)
                        {

                            // Stored job labels are compared with the same literals that
                            // BuscaTrabajos returns; an unknown label leaves the default job type
                            // and sections.
                            string inst = dtForm1.Rows[i]["TIPO_TRABAJO"].ToString();
                            if (inst == "Mantenimiento")
                            {
                                this.rbMantenimiento.Checked = true;
                                this.LayoutGPSIN.Visibility = ViewStates.Visible;
                                this.LayoutGPSOUT.Visibility = ViewStates.Visible;
                            }
                            else if (inst == "Instalación")
                            {
                                this.rbInstalacion.Checked = true;
                                this.LayoutGPSIN.Visibility = ViewStates.Visible;
                                this.LayoutGPSOUT.Visibility = ViewStates.Gone;
                            }
                            else if (inst == "Reinstalación")
                            {
                                this.rbReinstalacion.Checked = true;
                                this.LayoutGPSIN.Visibility = ViewStates.Visible;
                                this.LayoutGPSOUT.Visibility = ViewStates.Gone;
                            }
                            else if (inst == "Desintalación")
                            {
                                this.rbDesintalacion.Checked = true;
                                this.LayoutGPSIN.Visibility = ViewStates.Gone;
                                this.LayoutGPSOUT.Visibility = ViewStates.Visible;
                            }
                            else if (inst == "Recamb.Tecnológico")
                            {
                                this.rbRecamTecnologico.Checked = true;
                                this.LayoutGPSIN.Visibility = ViewStates.Visible;
                                this.LayoutGPSOUT.Visibility = ViewStates.Visible;
                            }

                            // The report number is always shown and locked, so a loaded visit
                            // cannot be saved under another number from this screen.
                            this.txtNumInformeTecnico.Text = dtForm1.Rows[i]["NUM_INFORME"].ToString();
                            this.ActivaInputs(this.txtNumInformeTecnico, false);

                            // Only an empty box is filled, so a value already present is kept and
                            // its box becomes editable. The stored code must be numeric for
                            // Int32.Parse and must exist in the list; otherwise FindIndex returns
                            // -1, the indexer throws and the catch ends the load.
                            if (dtForm1.Rows[i]["NOMBRE_CLIENTE"].ToString() != "" && this.txtCodCliente.Text == "")
                            {
                                this.txtCodCliente.Text = dtForm1.Rows[i]["NOMBRE_CLIENTE"].ToString();
                                obtenerCodigoSeleccionadoCliente(Int32.Parse(this.txtCodCliente.Text));
                                this.ActivaInputs(this.txtCodCliente, false);

                                int posCliente = findCliente.FindIndex(x => x.code == this.txtCodCliente.Text);
                                spnCliente.SetText(findCliente[posCliente].description, TextView.BufferType.Editable);

                            }
                            else
                            {
                                this.ActivaInputs(this.txtCodCliente, true);
                            }
                            if (dtForm1.Rows[i]["TIPO_SOLUCION"].ToString() != "" && this.txtCodSolucion.Text == "")
                            {
                                this.txtCodSolucion.Text = dtForm1.Rows[i]["TIPO_SOLUCION"].ToString();
                                obtenerCodigoSeleccionadoSolucion(Int32.Parse(this.txtCodSolucion.Text));
                                this.ActivaInputs(this.txtCodSolucion, false);

                                int posSolucion = findSolucion.FindIndex(x => x.code == this.txtCodSolucion.Text);
                                spnSolucion.SetText(findSolucion[posSolucion].description, TextView.BufferType.Editable);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCodSolucion, true);
                            }
                            if (dtForm1.Rows[i]["REGION"].ToString() != "" && this.txtCodRegion.Text == "")
                            {
                                this.txtCodRegion.Text = dtForm1.Rows[i]["REGION"].ToString();
                                obtenerCodigoSeleccionadoRegion(Int32.Parse(this.txtCodRegion.Text));
                                this.ActivaInputs(this.txtCodRegion, false);

                                int posRegion = findRegion.FindIndex(x => x.code == this.txtCodRegion.Text);
                                spnRegion.SetText(findRegion[posRegion].description, TextView.BufferType.Editable);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCodRegion, true);
                            }
                            if (dtForm1.Rows[i]["EMPRESA"].ToString() != "" && this.txtCodEmpresa.Text == "")
                            {
                                this.txtCodEmpresa.Text = dtForm1.Rows[i]["EMPRESA"].ToString();
                                obtenerCodigoSeleccionadoEmpresa(Int32.Parse(this.txtCodEmpresa.Text));
                                this.ActivaInputs(this.txtCodEmpresa, false);

                                int posEmpresa = findEmpresa.FindIndex(x => x.code == this.txtCodEmpresa.Text);
                                spnEmpresa.SetText(findEmpresa[posEmpresa].description, TextView.BufferType.Editable);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCodEmpresa, true);
                            }
                            if (dtForm1.Rows[i]["COMUNA"].ToString() != "" && this.txtComuna.Text == "")
                            {
                                this.txtComuna.Text = dtForm1.Rows[i]["COMUNA"].ToString();
                                this.ActivaInputs(this.txtComuna, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtComuna, true);
                            }
                            if (dtForm1.Rows[i]["DIRECCION"].ToString() != "" && this.txtDireccion.Text == "")
                            {
                                this.txtDireccion.Text = dtForm1.Rows[i]["DIRECCION"].ToString();
                                this.ActivaInputs(this.txtDireccion, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtDireccion, true);
                            }
                            if (dtForm1.Rows[i]["PATENTE"].ToString() != "" && this.txtPatente.Text == "")
                            {
                                this.txtPatente.Text = dtForm1.Rows[i]["PATENTE"].ToString();

                                this.ActivaInputs(this.txtPatente, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtPatente, true);
                            }
                            if (dtForm1.Rows[i]["NUM_MOVIL"].ToString() != "" && this.txtNumMovil.Text == "")
                            {
                                this.txtNumMovil.Text = dtForm1.Rows[i]["NUM_MOVIL"].ToString();

                                this.ActivaInputs(this.txtNumMovil, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtNumMovil, true);
                            }
                            if (dtForm1.Rows[i]["MARCA"].ToString() != "" && this.txtMarca.Text == "")
                            {
                                this.txtMarca.Text = dtForm1.Rows[i]["MARCA"].ToString();

                                this.ActivaInputs(this.txtMarca, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtMarca, true);
                            }
                            if (dtForm1.Rows[i]["MODELO"].ToString() != "" && this.txtModelo.Text == "")
                            {
                                this.txtModelo.Text = dtForm1.Rows[i]["MODELO"].ToString();

                                this.ActivaInputs(this.txtModelo, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtModelo, true);
                            }
                            if (dtForm1.Rows[i]["AGE"].ToString() != "" && this.txtYear.Text == "")
                            {
                                this.txtYear.Text = dtForm1.Rows[i]["AGE"].ToString();

                                this.ActivaInputs(this.txtYear, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtYear, true);
                            }
                            if (dtForm1.Rows[i]["IDGPS_ENTRANTE"].ToString() != "" && this.txtIdGpsIN.Text == "")
                            {
                                this.txtIdGpsIN.Text = dtForm1.Rows[i]["IDGPS_ENTRANTE"].ToString();

                                this.ActivaInputs(this.txtIdGpsIN, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtIdGpsIN, true);
                            }
                            if (dtForm1.Rows[i]["SIMCARD_ENTRANTE"].ToString() != "" && this.txtSimIN.Text == "")
                            {
                                this.txtSimIN.Text = dtForm1.Rows[i]["SIMCARD_ENTRANTE"].ToString();

                                this.ActivaInputs(this.txtSimIN, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSimIN, true);
                            }
                            if (dtForm1.Rows[i]["SIMCARD2_ENTRANTE"].ToString() != "" && this.txtSimIN2.Text == "")
                            {
                                this.txtSimIN2.Text = dtForm1.Rows[i]["SIMCARD2_ENTRANTE"].ToString();

                                this.ActivaInputs(this.txtSimIN2, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSimIN2, true);
                            }

                            if (dtForm1.Rows[i]["IDGPS_SALIENTE"].ToString() != "" && this.txtIdGpsOUT.Text == "")
                            {
                                this.txtIdGpsOUT.Text = dtForm1.Rows[i]["IDGPS_SALIENTE"].ToString();

                                this.ActivaInputs(this.txtIdGpsOUT, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtIdGpsOUT, true);
                            }
                            if (dtForm1.Rows[i]["SIMCARD_SALIENTE"].ToString() != "" && this.txtSimOUT.Text == "")
                            {
                                this.txtSimOUT.Text = dtForm1.Rows[i]["SIMCARD_SALIENTE"].ToString();

                                this.ActivaInputs(this.txtSimOUT, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSimOUT, true);
                            }
                            if (dtForm1.Rows[i]["SIMCARD2_SALIENTE"].ToString() != "" && this.txtSimOUT2.Text == "")
                            {
                                this.txtSimOUT2.Text = dtForm1.Rows[i]["SIMCARD2_SALIENTE"].ToString();

                                this.ActivaInputs(this.txtSimOUT2, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSimOUT2, true);
                            }

                            if (dtForm1.Rows[i]["OBSERVACIONES"].ToString() != "" && this.txtObservaciones.Text == "")
                            {
                                this.txtObservaciones.Text = dtForm1.Rows[i]["OBSERVACIONES"].ToString();

                                this.ActivaInputs(this.txtObservaciones, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtObservaciones, true);
                            }
                            if (dtForm1.Rows[i]["RECEPTOR_NOMBRE"].ToString() != "" && this.txtNombreFirma.Text == "")
                            {
                                this.txtNombreFirma.Text = dtForm1.Rows[i]["RECEPTOR_NOMBRE"].ToString();

                                this.ActivaInputs(this.txtNombreFirma, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtNombreFirma, true);
                            }
                            if (dtForm1.Rows[i]["RECEPTOR_RUT"].ToString() != "" && this.txtRutFirma.Text == "")
                            {
                                this.txtRutFirma.Text = dtForm1.Rows[i]["RECEPTOR_RUT"].ToString();

                                this.ActivaInputs(this.txtRutFirma, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtRutFirma, true);
                            }
                            if (dtForm1.Rows[i]["RECEPTOR_CARGO"].ToString() != "" && this.txtCargoFirma.Text == "")
                            {
                                this.txtCargoFirma.Text = dtForm1.Rows[i]["RECEPTOR_CARGO"].ToString();

                                this.ActivaInputs(this.txtCargoFirma, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCargoFirma, true);
                            }
                            if (dtForm1.Rows[i]["OBSERVACIONES_FINALES"].ToString() != "" && this.txtObservacionesFinalCliente.Text == "")
                            {
                                this.txtObservacionesFinalCliente.Text = dtForm1.Rows[i]["OBSERVACIONES_FINALES"].ToString();

                                this.ActivaInputs(this.txtObservacionesFinalCliente, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtObservacionesFinalCliente, true);
                            }
                            // Stored coordinates replace the current ones until the next location
                            // update overwrites them again.
                            if (dtForm1.Rows[i]["LATITUD"].ToString() != "")
                            {
                                latitud = dtForm1.Rows[i]["LATITUD"].ToString();
                            }
                            if (dtForm1.Rows[i]["LONGITUD"].ToString() != "")
                            {
                                longitud = dtForm1.Rows[i]["LONGITUD"].ToString();
                            }

                            if (dtForm1.Rows[i]["SKYWAVE"].ToString() != "" && this.txtSkyWave.Text == "")
                            {
                                this.txtSkyWave.Text = dtForm1.Rows[i]["SKYWAVE"].ToString();
                                this.ActivaInputs(this.txtSkyWave, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSkyWave, true);
                            }
                            if (dtForm1.Rows[i]["CAN"].ToString() != "" && this.txtCan.Text == "")
                            {
                                this.txtCan.Text = dtForm1.Rows[i]["CAN"].ToString();
                                this.ActivaInputs(this.txtCan, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCan, true);
                            }
                            if (dtForm1.Rows[i]["OJO"].ToString() != "" && this.txtOjo.Text == "")
                            {
                                this.txtOjo.Text = dtForm1.Rows[i]["OJO"].ToString();

                                this.ActivaInputs(this.txtOjo, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtOjo, true);
                            }
                            if (dtForm1.Rows[i]["HOROMETRO"].ToString() != "" && this.txtHorometro.Text == "")
                            {
                                this.txtHorometro.Text = dtForm1.Rows[i]["HOROMETRO"].ToString();

                                this.ActivaInputs(this.txtHorometro, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtHorometro, true);
                            }
                            if (dtForm1.Rows[i]["PND200"].ToString() != "" && this.txtPnd200.Text == "")
                            {
                                this.txtPnd200.Text = dtForm1.Rows[i]["PND200"].ToString();

                                this.ActivaInputs(this.txtPnd200, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtPnd200, true);
                            }
                            if (dtForm1.Rows[i]["CODIGO_BARRAS"].ToString() != "" && this.txtCodBarra.Text == "")
                            {
                                this.txtCodBarra.Text = dtForm1.Rows[i]["CODIGO_BARRAS"].ToString();

                                this.ActivaInputs(this.txtCodBarra, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCodBarra, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_FATIGA"].ToString() != "" && this.txtFatiga.Text == "")
                            {
                                this.txtFatiga.Text = dtForm1.Rows[i]["SENSOR_FATIGA"].ToString();
                                this.ActivaInputs(this.txtFatiga, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtFatiga, true);
                            }
                            if (dtForm1.Rows[i]["ID_IBUTTON"].ToString() != "" && this.txtIbutton.Text == "")
                            {
                                this.txtIbutton.Text = dtForm1.Rows[i]["ID_IBUTTON"].ToString();
                                this.ActivaInputs(this.txtIbutton, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtIbutton, true);
                            }
                            if (dtForm1.Rows[i]["ID_2D"].ToString() != "" && this.txt2D.Text == "")
                            {
                                this.txt2D.Text = dtForm1.Rows[i]["ID_2D"].ToString();

                                this.ActivaInputs(this.txt2D, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txt2D, true);
                            }
                            if (dtForm1.Rows[i]["CORTE_COMBUSTIBLE"].ToString() != "" && this.txtCorteCombustible.Text == "")
                            {
                                this.txtCorteCombustible.Text = dtForm1.Rows[i]["CORTE_COMBUSTIBLE"].ToString();

                                this.ActivaInputs(this.txtCorteCombustible, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtCorteCombustible, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_PANICO"].ToString() != "" && this.txtPanico.Text == "")
                            {
                                this.txtPanico.Text = dtForm1.Rows[i]["SENSOR_PANICO"].ToString();

                                this.ActivaInputs(this.txtPanico, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtPanico, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_PUERTAS"].ToString() != "" && this.txtPuertas.Text == "")
                            {
                                this.txtPuertas.Text = dtForm1.Rows[i]["SENSOR_PUERTAS"].ToString();

                                this.ActivaInputs(this.txtPuertas, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtPuertas, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_TEMPERATURA"].ToString() != "" && this.txtTemperatura.Text == "")
                            {
                                this.txtTemperatura.Text = dtForm1.Rows[i]["SENSOR_TEMPERATURA"].ToString();

                                this.ActivaInputs(this.txtTemperatura, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtTemperatura, true);
                            }
                            if (dtForm1.Rows[i]["BUZZER"].ToString() != "" && this.txtBuzzer.Text == "")
                            {
                                this.txtBuzzer.Text = dtForm1.Rows[i]["BUZZER"].ToString();

                                this.ActivaInputs(this.txtBuzzer, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtBuzzer, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_GIRO"].ToString() != "" && this.txtSensorGiro.Text == "")
                            {
                                this.txtSensorGiro.Text = dtForm1.Rows[i]["SENSOR_GIRO"].ToString();

                                this.ActivaInputs(this.txtSensorGiro, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSensorGiro, true);
                            }
                            if (dtForm1.Rows[i]["SENSOR_TOLVA"].ToString() != "" && this.txtSensorTolva.Text == "")
                            {
                                this.txtSensorTolva.Text = dtForm1.Rows[i]["SENSOR_TOLVA"].ToString();

                                this.ActivaInputs(this.txtSensorTolva, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtSensorTolva, true);
                            }
                            if (dtForm1.Rows[i]["APERTURA_PUERTA"].ToString() != "" && this.txtAperturaPuerta.Text == "")
                            {
                                this.txtAperturaPuerta.Text = dtForm1.Rows[i]["APERTURA_PUERTA"].ToString();

                                this.ActivaInputs(this.txtAperturaPuerta, false);
                            }
                            else
                            {
                                this.ActivaInputs(this.txtAperturaPuerta, true);
                            }




                            // Times are split at ':', so "14:7" sets hour 14 and minute 7. A
                            // non-empty value without ':' leaves both parts empty, Int32.Parse
                            // throws, and the catch ends the load.
                            if (dtForm1.Rows[i]["HORA_LLEGADA"].ToString() != "")
                            {
                                string horaLlegada = dtForm1.Rows[i]["HORA_LLEGADA"].ToString();
                                string horasLlegadas = "";
                                string minutosLlegadas = "";
                                if (horaLlegada.IndexOf(":") > 0)
                                {
                                    string[] strList = horaLlegada.Split(':');
                                    horasLlegadas = strList[0].ToString();
                                    minutosLlegadas = strList[1].ToString();
                                }
                                this.txtHoraLlegada.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasLlegadas));
                                this.txtHoraLlegada.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosLlegadas));
                            }

                            if (dtForm1.Rows[i]["HORA_INICIO"].ToString() != "")
                            {
                                string horaInicio = dtForm1.Rows[i]["HORA_INICIO"].ToString();

                                string horasInicio = "";
                                string minutosInicio = "";

                                if (horaInicio.IndexOf(":") > 0)
                                {
                                    string[] strList = horaInicio.Split(':');
                                    horasInicio = strList[0].ToString();
                                    minutosInicio = strList[1].ToString();
                                }
                                this.txtHoraInicio.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasInicio));
                                this.txtHoraInicio.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosInicio));

                            }

                            if (dtForm1.Rows[i]["HORA_FIN"].ToString() != "")
                            {
                                string HoraFin = dtForm1.Rows[i]["HORA_FIN"].ToString();

                                string horasFin = "";
                                string minutosFin = "";

                                if (HoraFin.IndexOf(":") > 0)
                                {
                                    string[] strList = HoraFin.Split(':');
                                    horasFin = strList[0].ToString();
                                    minutosFin = strList[1].ToString();
                                }
                                this.txtHoraFin.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasFin));
                                this.txtHoraFin.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosFin));
                            }
                            if (dtForm1.Rows[i]["HORA_SALIDA"].ToString() != "")
                            {
                                string horaSalida = dtForm1.Rows[i]["HORA_SALIDA"].ToString();

                                string horasInicio = "";
                                string minutosInicio = "";

                                if (horaSalida.IndexOf(":") > 0)
                                {
                                    string[] strList = horaSalida.Split(':');
                                    horasInicio = strList[0].ToString();
                                    minutosInicio = strList[1].ToString();
                                }
                                this.txtHoraSalida.CurrentHour = Java.Lang.Integer.ValueOf(Int32.Parse(horasInicio));
                                this.txtHoraSalida.CurrentMinute = Java.Lang.Integer.ValueOf(Int32.Parse(minutosInicio));
                            }

                        }
                        // Set once the table has been read, even when it holds no rows.
                        seActualiza = true;
                    }

                }
                catch (Exception)
                {
                    // On failure existe becomes false, but seActualiza may already be true only if
                    // the loop had finished.
                    existe = false;
                    new LogInterno().ingresarError(Errores.ErrorBuscarGuiaVisita);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }

            return existe;

        }

        #endregion
        #region Metodo que activa o desactiva un input
        /// <summary>
        /// Switches a box between editable (pressed background, black text, focusable) and locked
        /// (disabled background, white text, not focusable). Focusable and FocusableInTouchMode
        /// both follow the flag, so a locked box cannot be focused by touch.
        /// </summary>
        void ActivaInputs(EditText Input, bool Activo)
        {
            if (Activo == true)
            {
                Input.Enabled = Activo;
                Input.SetBackgroundResource(Resource.Drawable.inputWithTextPressed);
                Input.Focusable = Activo;
                Input.FocusableInTouchMode = Activo;
                Color colorFromHex = Color.ParseColor("#000000");
                Input.SetTextColor(colorFromHex);
            }
            else
            {
                Input.Enabled = Activo;
                Input.SetBackgroundResource(Resource.Drawable.inputWithTextDisabled);
                Input.Focusable = Activo;
                Input.FocusableInTouchMode = Activo;
                Color colorFromHex = Color.ParseColor("#FFFFFF");
                Input.SetTextColor(colorFromHex);
            }

        }
        #endregion

        #region ActionBar

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the main menu and reads the share item's action provider.
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            IMenuItem actionItem = menu.FindItem(Resource.Id.menu_share);
            ShareActionProvider actionProvider = (ShareActionProvider)(actionItem.ActionProvider);

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The Home (up) button closes the screen; every other item goes to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var netSvc = (ConnectivityManager)GetSystemService(Context.ConnectivityService);

            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }

        }
        #endregion

        #region OBTIENE LAS EMPRESAS
        /// <summary>
        /// Loads WTC_EMPRESA into Empresa items (ID as code, DESCRIPCION as description) and their
        /// descriptions into SpinnerEmpresaString. It then binds spnEmpresa to open a search dialog
        /// on touch and shows a placeholder. Errors are logged and the connection closed in
        /// finally. Each call appends to SpinnerEmpresaString, so a second call lists every company
        /// twice.
        /// </summary>
        public void GetEmpresas()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);

            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_Empresas = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_EMPRESA");

                    int i = 0;
                    // Each slot is first filled with an empty item and then replaced by the filled
                    // one, so no slot is left null after the loop.
                    empresas = new Empresa[list_Empresas.Rows.Count];
                    while (i < list_Empresas.Rows.Count)
                    {
                        empresas[i] = new Empresa();
                        Empresa empresa = new Empresa();
                        empresa.setCode(list_Empresas.Rows[i]["ID"].ToString());
                        empresa.setDescription(list_Empresas.Rows[i]["DESCRIPCION"].ToString());
                        empresas[i] = empresa;
                        SpinnerEmpresaString.Add(list_Empresas.Rows[i]["DESCRIPCION"].ToString());
                        i++;
                    }


                    adapterEmpresa = new CompanySpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, empresas);
                    adapterEmpresa.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    // The resource id here differs in spelling from the field name.
                    spnEmpresa = FindViewById<EditText>(Resource.Id.snpEmpresa);
                    SpinerspnEmpresaDialog = new SpinnerDialog(this, SpinnerEmpresaString, "Buscar Empresa");
                    // The activity is the dialog's listener, so a pick arrives in OnClick.
                    SpinerspnEmpresaDialog.BindOnSpinerListener(this);

                    // Touch fires for every motion event of a tap, not just once. The dialog opens
                    // only when more than 250 ms have passed since the previous event; otherwise
                    // only the time is refreshed. For a tap whose down event comes long after the
                    // last touch and whose up event follows 120 ms later, the down opens the
                    // dialog and the up is ignored.
                    spnEmpresa.Touch += delegate (object sender, View.TouchEventArgs eventArgs)
                    {
                        if((DateTime.Now - EmpresaDateUltimo).TotalMilliseconds > 250)
                        {
                            SpinerspnEmpresaDialog.ShowSpinerDialog();
                            EmpresaDateUltimo = DateTime.Now;
                        }
                        else { EmpresaDateUltimo = DateTime.Now; }
                    };


                    // Placeholder text. Until a company is picked, autosave stores this text, and
                    // CargarUltimosDatos finds no list match for it.
                    spnEmpresa.Text = "Seleccione Empresa";
                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }

        /// <summary>
        /// Item-selected handler for an adapter-based spinner: records the position and copies that
        /// company's code into txtCodEmpresa, ignoring failures.
        /// </summary>
        private void SelectedCompany(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionEmpresa = e.Position;
                Empresa lastSelected = adapterEmpresa.getItem(e.Position);
                this.txtCodEmpresa.Text = lastSelected.getCode();
            }
            catch { }

        }

        /// <summary>
        /// Returns the label of the checked job-type radio, or an empty string when none is
        /// checked. The checks run in a fixed order and a later checked button wins.
        /// </summary>
        private string BuscaTrabajos()
        {
            var respuesta = "";
            if (rbInstalacion.Checked == true)
            {
                respuesta = rbInstalacion.Text;
            }
            if (rbReinstalacion.Checked == true)
            {
                respuesta = rbReinstalacion.Text;
            }
            if (rbMantenimiento.Checked == true)
            {
                respuesta = rbMantenimiento.Text;
            }
            if (rbDesintalacion.Checked == true)
            {
                respuesta = rbDesintalacion.Text;
            }
            if (rbRecamTecnologico.Checked == true)
            {
                respuesta = rbRecamTecnologico.Text;
            }
            return respuesta;
        }

        /// <summary>
        /// Checks each radio whose label equals _trabajo; a label that matches none, or null,
        /// changes nothing.
        /// </summary>
        private void CargaTrabajo(string _trabajo)
        {
            if (rbInstalacion.Text == _trabajo)
            {
                this.rbInstalacion.Checked = true;
            }
            if (rbReinstalacion.Text == _trabajo)
            {
                this.rbReinstalacion.Checked = true;
            }
            if (rbMantenimiento.Text == _trabajo)
            {
                this.rbMantenimiento.Checked = true;
            }
            if (rbDesintalacion.Text == _trabajo)
            {
                this.rbDesintalacion.Checked = true;
            }
            if (rbRecamTecnologico.Text == _trabajo)
            {
                this.rbRecamTecnologico.Checked = true;
            }
        }
        #endregion

        #region OBTIENE LOS ESTADOS DEL LISTADO DE INFORME TECNICO
        /// <summary>
        /// Loads WTC_CODIGOS into Estado items whose code is Codigo and whose description is
        /// Codigo-Descripcion, so code 7 with description Cerrado gives "7-Cerrado". The spinner
        /// built over them stays hidden. Its selection handler sets EstadoGuia, and
        /// obtenerCodigoSeleccionadoStatus selects rows by code.
        /// </summary>
        public void GetStatusList()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);
            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_estados = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_CODIGOS");

                    int i = 0;
                    estados = new Estado[list_estados.Rows.Count];
                    List<string> SpinnerEstadosString = new List<string>();
                    while (i < list_estados.Rows.Count)
                    {
                        estados[i] = new Estado();
                        Estado estado = new Estado();
                        estado.setCode(list_estados.Rows[i]["Codigo"].ToString());
                        estado.setDescription(list_estados.Rows[i]["Codigo"].ToString() + "-" + list_estados.Rows[i]["Descripcion"].ToString());
                        estados[i] = estado;
                        SpinnerEstadosString.Add(list_estados.Rows[i]["Descripcion"].ToString());
                        i++;
                    }

                    adapterEstados = new StatesSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, estados);
                    adapterEstados.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    statusSpn = FindViewById<Spinner>(Resource.Id.statusSpn);
                    statusSpn.Visibility = ViewStates.Gone;
                    statusSpn.Adapter = adapterEstados;
                    // Selection handler that keeps EstadoGuia in step with the hidden spinner.
                    statusSpn.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemStatus);
                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }

        /// <summary>
        /// Copies the selected status code into EstadoGuia, which SaveDataBill and GuardarDatos
        /// send on; errors are ignored.
        /// </summary>
        private void SelectedItemStatus(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionEstados = e.Position;
                Estado estado = adapterEstados.getItem(e.Position);
                EstadoGuia = estado.getCode();
            }
            catch { }
        }

        #endregion

        #region OBTIENE LAS SOLUCIONES
        /// <summary>
        /// Same pattern as GetEmpresas for WTC_SOLUCION. ID and DESCRIPCION become code and
        /// description, the descriptions feed the search dialog, and spnSolucion opens it on touch
        /// with the 250 ms filter.
        /// </summary>
        public void GetSolucion()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);

            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_Solucion = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_SOLUCION");

                    int i = 0;
                    soluciones = new Solucion[list_Solucion.Rows.Count];
                    while (i < list_Solucion.Rows.Count)
                    {
                        soluciones[i] = new Solucion();
                        Solucion solucion = new Solucion();
                        solucion.setCode(list_Solucion.Rows[i]["ID"].ToString());
                        solucion.setDescription(list_Solucion.Rows[i]["DESCRIPCION"].ToString());
                        soluciones[i] = solucion;
                        SpinnerSolucionString.Add(list_Solucion.Rows[i]["DESCRIPCION"].ToString());
                        i++;
                    }

                    adapterSolucion = new SolutionSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, soluciones);
                    adapterSolucion.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    spnSolucion = FindViewById<EditText>(Resource.Id.spnSolucion);
                    SpinerspnSolucionDialog = new SpinnerDialog(this, SpinnerSolucionString, "Buscar Solucion");
                    SpinerspnSolucionDialog.BindOnSpinerListener(this);

                    spnSolucion.Touch += delegate (object sender, View.TouchEventArgs eventArgs)
                    {
                        if ((DateTime.Now - SolucionDateUltimo).TotalMilliseconds > 250)
                        {
                            SpinerspnSolucionDialog.ShowSpinerDialog();
                            SolucionDateUltimo = DateTime.Now;
                        }
                        else { SolucionDateUltimo = DateTime.Now; }
                    };


                    spnSolucion.Text = "Seleccione Solucion";
                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }

        /// <summary>
        /// Copies the chosen solution's code into txtCodSolucion and ignores failures.
        /// </summary>
        private void SelectedSolution(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionSolucion = e.Position;
                Solucion lastSelected = adapterSolucion.getItem(e.Position);
                this.txtCodSolucion.Text = lastSelected.getCode();
            }
            catch { }
        }
        #endregion

        #region OBTIENE REGIONES
        /// <summary>
        /// Same pattern as GetEmpresas for TBT_REGIONES, using REG_NOMBRE as description.
        /// </summary>
        public void GetRegion()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);

            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_Region = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_REGIONES");

                    int i = 0;
                    regionesNumero = new RegionNumero[list_Region.Rows.Count];
                    while (i < list_Region.Rows.Count)
                    {
                        regionesNumero[i] = new RegionNumero();
                        RegionNumero regionNumero = new RegionNumero();
                        regionNumero.setCode(list_Region.Rows[i]["ID"].ToString());
                        regionNumero.setDescription(list_Region.Rows[i]["REG_NOMBRE"].ToString());
                        regionesNumero[i] = regionNumero;
                        SpinnerRegionString.Add(list_Region.Rows[i]["REG_NOMBRE"].ToString());
                        i++;

                    }

                    adapterRegion = new RegionSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, regionesNumero);
                    adapterRegion.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    spnRegion = FindViewById<EditText>(Resource.Id.spnRegion);
                    SpinerspnRegionDialog = new SpinnerDialog(this, SpinnerRegionString, "Buscar Region");
                    SpinerspnRegionDialog.BindOnSpinerListener(this);

                    spnRegion.Touch += delegate (object sender, View.TouchEventArgs eventArgs)
                    {
                        if ((DateTime.Now - RegionDateUltimo).TotalMilliseconds > 250)
                        {
                            SpinerspnRegionDialog.ShowSpinerDialog();
                            RegionDateUltimo = DateTime.Now;
                        }
                        else { RegionDateUltimo = DateTime.Now; }
                    };

                    spnRegion.Text = "Seleccione Region";
                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Copies the chosen region's code into txtCodRegion and ignores failures.
        /// </summary>
        private void SelectedRegion(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionRegion = e.Position;
                RegionNumero lastSelected = adapterRegion.getItem(e.Position);
                this.txtCodRegion.Text = lastSelected.getCode();
            }
            catch { }
        }
        #endregion

        #region VALIDAR GPS
        /// <summary>
        /// After full validation and a draft save, opens the GPS validation screen. It passes the
        /// client and company descriptions looked up by code, the incoming GPS id and the report
        /// number.
        /// </summary>
        void btnValidaGPS_Click(object sender, EventArgs e)
        {
            if (validaFormulario())
            {
                GrabarUltimosDatos();
                var findEmpresa = empresas.ToList();
                var findCliente = clientes.ToList();

                // A code absent from its list gives -1 here, and the list indexing below throws.
                int posEmpresa = findEmpresa.FindIndex(x => x.code == this.txtCodEmpresa.Text);
                int posCliente = findCliente.FindIndex(x => x.code == this.txtCodCliente.Text);

                Intent intent = new Intent(this, typeof(ValidaGPS));

                intent.PutExtra("ClienteDisp", findCliente[posCliente].description);
                intent.PutExtra("EmpresaDisp", findEmpresa[posEmpresa].description);
                intent.PutExtra("GpsIn", this.txtIdGpsIN.Text);
                intent.PutExtra("NumTec", this.txtNumInformeTecnico.Text);

                this.StartActivity(intent);
            }
        }
        #endregion

        /// <summary>
        /// Tells btnGuardar_Click whether the selected job type has been confirmed. Desintalación,
        /// Mantenimiento and Instalación depend on their flags; Reinstalación and
        /// Recamb.Tecnológico always count as confirmed, and any other label as not confirmed.
        /// Radio clicks reset the flags, so switching job type drops an earlier confirmation.
        /// </summary>
        public bool VerificaValidaciones()
        {
            string trabajo = BuscaTrabajos();

            if (trabajo == "Desintalación")
            {
                if (this.desintalacionApi == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (trabajo == "Mantenimiento")
            {
                if (this.MantencionApi == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (trabajo == "Instalación")
            {
                if (this.InstalacionApi == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (trabajo == "Reinstalación")
            {
                return true;
            }
            if (trabajo == "Recamb.Tecnológico")
            {
                return true;
            }
            
            return false;





        }

        #region CAMBIAR EQUIPO
        /// <summary>
        /// After validation and a draft save, sets MantencionApi so VerificaValidaciones reports
        /// Mantenimiento as confirmed. It then opens the equipment-change screen with the client
        /// description, both GPS ids and the full form from SaveDataBill. Both branches of the
        /// company-description test run the same steps.
        /// </summary>
        void btnCambiarEquipo_Click(object sender, EventArgs e)
        {
            if (validaFormulario())
            {
                this.GrabarUltimosDatos(); //Ha veces, no traspasa los datos, grabamos para evitar errores.


                var findEmpresa = empresas.ToList();
                var findCliente = clientes.ToList();

                // A code absent from its list gives -1, and indexing the list with it throws.
                int posEmpresa = findEmpresa.FindIndex(x => x.code == this.txtCodEmpresa.Text);
                int posCliente = findCliente.FindIndex(x => x.code == this.txtCodCliente.Text);
                var progressDialog = ProgressDialog.Show(this, "Realizando mantención...", "", true);

                MantencionApi = true;
                if (findEmpresa[posEmpresa].description == "ELDELIO")
                {
                    new Thread(new ThreadStart(delegate
                    {
                        // The worker thread dismisses the progress dialog, then posts the screen
                        // start to mHandler with a 200 ms delay, so StartActivity runs on the UI
                        // thread.
                        progressDialog.Dismiss();

                        Action action = () =>
                        {
                            Intent intent = new Intent(this, typeof(CambiarEquipo));

                            intent.PutExtra("ClienteDisp", findCliente[posCliente].description);
                            intent.PutExtra("EntradaDisp", this.txtIdGpsIN.Text);
                            intent.PutExtra("SalidaDisp", this.txtIdGpsOUT.Text);

                            SaveDataBill(intent, "ValidaGPS");

                            this.StartActivity(intent);

                        };
                        mHandler.PostDelayed(action, 200);
                    })).Start();

                }
                else
                {
                    new Thread(new ThreadStart(delegate
                    {
                        progressDialog.Dismiss();

                        Action action = () =>
                        {
                            Intent intent = new Intent(this, typeof(CambiarEquipo));

                            intent.PutExtra("ClienteDisp", findCliente[posCliente].description);
                            intent.PutExtra("EntradaDisp", this.txtIdGpsIN.Text);
                            intent.PutExtra("SalidaDisp", this.txtIdGpsOUT.Text);

                            SaveDataBill(intent, "ValidaGPS");

                            this.StartActivity(intent);

                        };
                        mHandler.PostDelayed(action, 200);
                    })).Start();
                }
            }
        }
        #endregion

        #region OBTIENE LOS CLIENTES
        /// <summary>
        /// Loads WTC_CLIENTES sorted by Descripcion into Cliente items with ID, Descripcion and BD,
        /// and fills the search list in that order. It attaches the touch filter to spnCliente,
        /// which InicializaElementos bound earlier, and builds an adapter over the array.
        /// </summary>
        public void GetClientes()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool ckeck = fsqlite.ExistDataBase(dataBaseName);


            if (ckeck == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_Cliente = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_CLIENTES ORDER BY Descripcion ASC");



                    int i = 0;
                    clientes = new Cliente[list_Cliente.Rows.Count];
                    while (i < list_Cliente.Rows.Count)
                    {
                        clientes[i] = new Cliente();
                        Cliente cliente = new Cliente();
                        cliente.setCode(list_Cliente.Rows[i]["ID"].ToString());
                        cliente.setDescription(list_Cliente.Rows[i]["Descripcion"].ToString());
                        cliente.setBd(list_Cliente.Rows[i]["BD"].ToString());
                        clientes[i] = cliente;
                        SpinnerClienteString.Add(list_Cliente.Rows[i]["Descripcion"].ToString());
                        i++;
                    }


                    SpinerspnClienteDialog = new SpinnerDialog(this, SpinnerClienteString, "Buscar Cliente");
                    SpinerspnClienteDialog.BindOnSpinerListener(this);

                    // Uses the same 250 ms touch filter as the other pick fields.
                    spnCliente.Touch += delegate (object sender, View.TouchEventArgs eventArgs)
                    {
                        if((DateTime.Now - ClienteDateUltimo).TotalMilliseconds > 250)
                        {
                            SpinerspnClienteDialog.ShowSpinerDialog();
                            ClienteDateUltimo = DateTime.Now;
                        }
                        else { ClienteDateUltimo = DateTime.Now; }
                    };





                    adapterCliente = new CustomerSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, clientes);
                    adapterCliente.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    spnCliente.Text = "Seleccione Cliente";

                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.ErrorInsertarImagen);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }

        private void SelectedCliente(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionCliente = e.Position;
                Cliente lastSelected = adapterCliente.getItem(e.Position);
                this.txtCodCliente.Text = lastSelected.getCode();
            }
            catch { }
        }
        #endregion

        #region CLICK RADIO BUTTON
        /// <summary>
        /// Shows only the incoming device section, relabels the validation button and clears every
        /// confirmation flag, so a confirmation from another job type does not carry over.
        /// </summary>
        void rbInstalacion_Click(object sender, EventArgs e)
        {
            this.btnValidaGPS.Text = "Validar GPS";

            this.LayoutGPSIN.Visibility = ViewStates.Visible;
            this.LayoutGPSOUT.Visibility = ViewStates.Gone;

            MantencionApi = false;
            desintalacionApi = false;
            InstalacionApi = false;

        }
        /// <summary>
        /// Shows only the outgoing device section and relabels the validation button; the flags are
        /// cleared as in the other radio handlers.
        /// </summary>
        void rbDesintalacion_Click(object sender, EventArgs e)
        {
            this.btnValidaGPS.Text = "Desinstalación";

            this.LayoutGPSIN.Visibility = ViewStates.Gone;
            this.LayoutGPSOUT.Visibility = ViewStates.Visible;

            MantencionApi = false;
            desintalacionApi = false;
            InstalacionApi = false;
        }
        /// <summary>
        /// Shows both device sections and clears the flags; the button label keeps whatever the
        /// last Instalación or Desinstalación click set.
        /// </summary>
        void rbRecamTecnologico_Click(object sender, EventArgs e)
        {
            this.LayoutGPSIN.Visibility = ViewStates.Visible;
            this.LayoutGPSOUT.Visibility = ViewStates.Visible;

            MantencionApi = false;
            desintalacionApi = false;
            InstalacionApi = false;
        }
        /// <summary>
        /// Shows both device sections and clears the flags, like Recamb.Tecnológico.
        /// </summary>
        void rbMantenimiento_Click(object sender, EventArgs e)
        {
            this.LayoutGPSIN.Visibility = ViewStates.Visible;
            this.LayoutGPSOUT.Visibility = ViewStates.Visible;

            MantencionApi = false;
            desintalacionApi = false;
            InstalacionApi = false;
        }
        /// <summary>
        /// Same sections as Instalación, but the button label is left unchanged.
        /// </summary>
        void rbReinstalacion_Click(object sender, EventArgs e)
        {
            //Las instalaciones solo comprueban datos entrantes
            this.LayoutGPSIN.Visibility = ViewStates.Visible;
            this.LayoutGPSOUT.Visibility = ViewStates.Gone;

            MantencionApi = false;
            desintalacionApi = false;
            InstalacionApi = false;

        }
        #endregion

        #region OBTIENE CODIGOS CONSULTA BD ORIGEN, PARA GUARDAR ESTOS
        /// <summary>
        /// Selects the status spinner row whose code text equals posicion, and treats 0 as no
        /// selection. The loop does not stop at the first match, so with duplicate codes the last
        /// one is selected; posicion 7 picks the row whose code is "7". Exceptions, such as when
        /// the spinner was never built, are caught and ignored.
        /// </summary>
        public void obtenerCodigoSeleccionadoStatus(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < statusSpn.Count; i++)
                    {
                        if (estados[i].getCode() == posicion.ToString())
                        {
                            statusSpn.SetSelection(i);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                string asd = ex.Message;
            }
        }
        public void obtenerCodigoSeleccionadoCliente(int posicion)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                string asd = ex.Message;
            }
        }

        public void obtenerCodigoSeleccionadoSolucion(int posicion)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                string asd = ex.Message;
            }
        }

        public void obtenerCodigoSeleccionadoRegion(int posicion)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                string asd = ex.Message;
            }
        }

        public void obtenerCodigoSeleccionadoEmpresa(int posicion)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                string asd = ex.Message;
            }
        }
        #endregion

        #region SPINNER FIND

        /// <summary>
        /// Callback shared by all four SpinnerDialogs. It gets only the chosen text, so it searches
        /// every list by description and updates each one that matches: the pick field gets the
        /// text and the code box gets the item's code. If the same text exists in two lists, both
        /// pairs change; itemPosition plays no part in the lookup.
        /// </summary>
        public void OnClick(string p0, int itemPosition)
        {
            List<Empresa> findEmpresa = empresas.ToList();
            List<Cliente> findCliente = clientes.ToList();
            List<Solucion> findSolucion = soluciones.ToList();
            List<RegionNumero> findRegion = regionesNumero.ToList();
            
            int posCliente = findCliente.FindIndex(x => x.description == p0);
            if (posCliente >= 0)
            {
                this.spnCliente.Text = p0;
                // FindIndex runs again with the same predicate, so it returns the same index as
                // posCliente.
                int cliente = findCliente.FindIndex(x => x.description == p0);
                this.txtCodCliente.Text = Convert.ToString(findCliente[cliente].code);
            }

            // Each of the following searches runs whatever matched before, so one pick can update
            // more than one pair.
            int posEmpresa = findEmpresa.FindIndex(x => x.description == p0);
            if (posEmpresa >= 0)
            {
                this.spnEmpresa.Text = p0;
                int empresa = findEmpresa.FindIndex(x => x.description == p0);
                this.txtCodEmpresa.Text = Convert.ToString(findEmpresa[empresa].code);
            }

            int posSolucion = findSolucion.FindIndex(x => x.description == p0);
            if (posSolucion >= 0)
            {
                this.spnSolucion.Text = p0;
                int posicion = findSolucion.FindIndex(x => x.description == p0);
                this.txtCodSolucion.Text = Convert.ToString(findSolucion[posicion].code);
            }

            int posRegion = findRegion.FindIndex(x => x.description == p0);
            if (posRegion >= 0)
            {
                this.spnRegion.Text = p0;
                int region = findRegion.FindIndex(x => x.description == p0);
                this.txtCodRegion.Text = Convert.ToString(findRegion[region].code);
            }
        }

        #endregion

    }
}
