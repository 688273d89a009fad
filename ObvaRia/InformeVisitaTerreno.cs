/*
 * Runs the screen that fills, saves and pauses a field-visit report for one work order kept in a
 * local SQLite database. OnCreate binds the views, fills the lookup spinners from master tables
 * and prepares location updates. It then loads the stored visit row and spare parts for the order
 * named in the intent, and with "fromSign" it also restores unsaved values from intent extras.
 * Saving validates the form, updates the visit row, queues rows in TBT_OUT and returns to the work
 * list, while photos are resized, registered and uploaded on a worker thread. Every database
 * method replaces fsqlite, retail and sqlConn, and the spinner handlers set the Codigo* strings
 * that saving reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;
using System.IO;
using System.Data;
using Android.Gms.Maps;
using BusinessLayer;
using BusinessEntities;
using Android.Gms.Maps.Model;
using System.Threading;
using Java.IO;
using Java.Text;
using Android.Graphics;
using Android.Preferences;
using ConeccionesExternas;
using Android.Gms.Location;
using Android.Gms.Common;
using Android.Speech.Tts;
using Android.Text;
using LogLibreria;

namespace ObvaRia
{
    [Activity(Label = "Informe Visita a Terreno", Icon = "@drawable/ic_icon_white", Theme = "@style/AppTheme2", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class InformeVisitaTerreno : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        //Inicializacion de todos los elementos a ocupar

        //Funciones
        private ParserSQL.FunctionSqLite fsqlite;
        private ParserSQL.Retail retail;
        /// <summary>
        /// Shared SQLite connection. Each database method below overwrites it with a new connection
        /// from fsqlite.OpenConection and closes it in its own finally block, so no connection is
        /// kept open between calls.
        /// </summary>
        private Mono.Data.Sqlite.SqliteConnection sqlConn;
        /// <summary>
        /// Location client, built in InicializaGPS with this activity as its connection, failure
        /// and location callbacks. It is connected in OnStart and disconnected in OnStop.
        /// </summary>
        private LocationClient mLocationClient;
        /// <summary>
        /// Request for high-accuracy fixes every 5000 ms, and no more often than every 1000 ms.
        /// OnConnected uses it when it subscribes to updates.
        /// </summary>
        private LocationRequest mLocationRequest;
        private DataTable list_modelos;
        private Modelo[] modelos;
        private ModelosSpinAdapter adapter;
        //Inicializacion de lista de estados de item
        private List<ItemEstado> adapterItem;
        private ListView ItemEstadoListView;
        private ItemListView ItemEstadodAdapter;
        //Inicializacion de lista de tipos de uso
        private List<TipoDeUso> adapterTipo;
        private ListView TipoDeUsoList;
        private TipoDeUsoListView TipoDeUsodAdapter;
        //Inicializacion de lista de trabajos a realizar
        private List<Trabajos> adapterTrabajos;
        private ListView TrabajosListView;
        private TrabajosListView TrabajosAdapter;
        //Inicializacion de lista de condiciones
        private List<Condicion> adapterCondicion;
        private ListView CondicionList;
        private CondicionListView CondicionAdapter;
        //Inicializacion de lista de lubricantes
        private List<Lubricante> adapterLubricante;
        private ListView LubricantesListView;
        private LubricantesListView LubricantesAdapter;
        //Inicializacion de lista de repuestos
        private List<Repuesto> adapterRepuestos;
        private ListView RepuestosListView;
        private RepuestosListView RepuestosAdapter;
        //Inicializacion de lista de estados
        private DataTable list_estados;
        private Estado[] estados;
        private StatesSpinAdapter adapterEstados;
        //Inicializacion de lista de tipos de servicio
        private DataTable list_TipoServicio;
        private TipoServicio[] tipoServicio;
        private ServicesTypeSpinAdapter adapterTipoServicio;
        //Inicializacion de lista de grupos de servicio
        private DataTable list_GrupoServicio;
        private GrupoServicio[] grupoServicio;
        private ServiceGroupSpinAdapter adapterGrupoServicio;
        //Inicializacion de lista de subgrupos de servicio
        private DataTable list_SubGrupoServicio;
        private SubGrupoServicio[] subGrupoServicio;
        private ServiceSubGroupSpinAdapter adapterSubGrupoServicio;
        //Inicializacion de lista de ambiente
        private DataTable list_ambients;
        private Ambiente[] ambiente;
        private AmbientSpinAdapter adapterAmbiente;
        //Inicializacion de lista de aplicacion
        private DataTable list_aplications;
        private Aplicacion[] aplication;
        private AplicationSpinAdapter adapterAplicaciones;
        //Variable de posicion de los spinners
        private int posicionEstados;
        private int posicionTipoServicio;
        private int posicionGrupoServicio;
        private int posicionSubGrupoServicio;
        private int posicionAmbient;
        private int posicionAplication;
        //Codigos necesarios para los combos box
        private string EstadoGuia;
        /// <summary>
        /// Codes of the selected lookup items. They are set by the ItemSelected handlers, including
        /// after the obtenerCodigoSeleccionado* methods call SetSelection; GuardarDatos writes them
        /// and SaveDataBill hands them to the next screen.
        /// </summary>
        private string CodigoTipoServicio;
        private string CodigoGrupoServicio;
        private string CodigoSubGrupoServicio;
        private string CodigoAmbiente;
        private string CodigoAplicacion;
        /// <summary>
        /// Index in adapterRepuestos that btnAceptarR_Click overwrites with the serials typed in
        /// the edit dialog.
        /// </summary>
        private int itemEditPosicion;
        /// <summary>
        /// Part that was tapped in the list, taken from the adapter in RepuestosListView_itemClick.
        /// </summary>
        private Repuesto repuestoSeleccionado;
        //Elementos de datos del cliente
        private EditText txtNumeroOT;
        private EditText txtDescripcion;
        private EditText txtCliente;
        private EditText txtRut;
        private EditText txtDireccion;
        private EditText txtTelefono;
        private EditText txtContacto;
        //Elementos de datos del equipo
        private EditText txtMarca;
        private EditText txtAfi;
        private EditText txtHorometro;
        private EditText txtHorometroReal;
        private EditText txtOdometro;
        private EditText txtOdometroReal;
        private EditText txtModelo;
        private EditText txtGama;
        private EditText txtNMotor;
        private EditText txtSerie;
        private EditText txtMastil;
        private EditText txtAlturaMastil;
        private EditText txtSerieMastil;

        //Elementos del check list
        private EditText txtObservacionesAdicionales;
        private CheckBox ChkTarjetaMatris;
        private CheckBox ChkTarjetaTechTool;
        private CheckBox ChkAssist;
        private CheckBox ChkMuestraAceite;
        private CheckBox ChkMuestraCombustible;
        private CheckBox ChkCheckList;
        private CheckBox ChkFotos;
        //Elementos de datos finales
        private EditText txtDescripcionCliente;
        private EditText txtEvaluacionFalla;
        private EditText txtTrabajosRealizados;
        private EditText txtObservaciones;
        private EditText txtNombreFirma;
        private EditText txtRutFirma;
        private EditText txtCargoFirma;
        private EditText txtObservacionesFinalCliente;

        //Elementos de datos amartillables
        private EditText txtSerieAntiguaR;
        private EditText txtSerieNuevoR;
        private EditText txtSerieAntigua;
        private EditText txtSerieNuevo;
        private Button btnAceptarR;
        private Button btnCancelarR;
        //Elementos de los radiogroupos
        private RadioGroup Rg1, Rg2, Rg3, Rg4, Rg5, Rg6, Rg7, RgImpactos1, RgImpactos2, RgImpactos3;
        //Elementos del radio
        private RadioButton rbBueno1, rbRegular1, rbMalo1, rbBueno2, rbRegular2, rbMalo2, rbBueno3,
            rbRegular3, rbMalo3, rbBueno4, rbRegular4, rbMalo4, rbBueno5, rbRegular5, rbMalo5, rbBueno6,
            rbRegular6, rbMalo6, rbBajo, rbMedio, rbAlto, rbSi1, rbNo1, rbSi2, rbNo2, rbSi3, rbNo3;
        //Botones
        private Button btnGuardar;
        private Button btnImagenes;
        private Button btnFirma;
        private Button btnGrabar;
        private Spinner spnModelos;
        private Spinner spnTrabajoParametrizado;
        private Spinner statusSpn;
        private Spinner spnTipoServicio;
        private Spinner spnGrupoServicio;
        private Spinner spnSubGrupoServicio;
        private Spinner spnAmbiente;
        private Spinner spnAplicacion;
        private EditText txtCodModelo;
        private Spinner spnEvaluacion;
        private LinearLayout LayoutEstadoItem;
        private LinearLayout LyGrupoTrabajos;
        private Button btnLubricante;
        private Button btnRepuesto;
        private LinearLayout LayoutGeneral;
        private LocationManager _locationManager;
        /// <summary>
        /// Coordinates as text with '.' as the decimal separator, set by OnConnected and
        /// OnLocationChanged. They are empty when no last location was known, and GuardarDatos
        /// turns a null value into "" before using it.
        /// </summary>
        private string latitud;
        private string longitud;
        /// <summary>
        /// Altitude as text. It is updated together with the coordinates but is not reset when no
        /// fix exists.
        /// </summary>
        private string Alt;
        private string paginaAnterior;
        private string myAFI;
        /// <summary>
        /// Order number taken from the "guia" or "ot" extra. It is the key of the visit, spare-part
        /// and photo queries, and it is part of every photo file name.
        /// </summary>
        private string guia;
        /// <summary>
        /// Set to true after the form values are restored from the intent.
        /// </summary>
        private bool existeGuia;
        private ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already warned that GPS is off, so OnResume does not show the
        /// same warning again.
        /// </summary>
        private bool iniciado;
        private int posicionParentescos;
        /// <summary>
        /// Base name of the current photo, without extension. tomarFoto builds it and
        /// OnActivityResult writes the resized image under the same name.
        /// </summary>
        private string _filename;
        /// <summary>
        /// Absolute path of the last photo. The upload thread, SaveImgForResent and deleteImages
        /// all read it.
        /// </summary>
        private string path = "";

        //Variables para log
        private String CodCliente = string.Empty;
        private String tipoflujo = string.Empty;
        /// <summary>
        /// Sender of the queued outbound messages. EnviarListaMensajes runs with idMobile after
        /// each database write in this class.
        /// </summary>
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
        //Variables de avisos creativos
        private bool avisoHorometro;
        private bool avisoOdometro;
        /// <summary>
        /// Request code passed with the camera intent in tomarFoto.
        /// </summary>
        private static readonly int CODIGO_FOTO = 10;
        //Variables del envio automatico
        private ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier read from the default shared preferences in OnCreate and passed to
        /// every EnviarListaMensajes call. It is "" when the preference is missing.
        /// </summary>
        private string idMobile;
        //Caracteristicas de la base de datos
        private static String dataBaseName = "GPS_MOBILE";
        //Caracteristicas de la clase dialog
        public TextToSpeech SpeechText { get; set; }
        private bool estado;
        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;
        private AlertDialog dialogoEditar;
        //Locationes para el GPS
        private Android.Locations.Location _currentLocation;
        /// <summary>
        /// Left true so that OnConnected subscribes to periodic location updates after reading the
        /// last known location.
        /// </summary>
        private bool mUpdatesRequested = true;
        #region CODIGO VARIABLES
        private bool seActualiza;
        #endregion
        private Java.IO.File archivo;
        private Java.IO.File carpeta;
        private bool puedeHablar;
        /// <summary>
        /// Receiver that OnPause unregisters. A failure there, such as the receiver not being
        /// registered, is caught and ignored.
        /// </summary>
        private BroadcastHablar hablar;

        /// <summary>
        /// The order of steps matters here. The layout must be set before InicializaElementos finds
        /// views, and the spinners it fills must exist before BuscaGuia selects codes in them. guia
        /// must be set before GetRepuestosListView filters parts by it. CargaDataIntent runs last
        /// so that the restored extras overwrite what BuscaGuia loaded.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FullFormIVT);

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);
            // The same preferences also hold "Empresa" and "Movil", which tomarFoto reads for the
            // photo name.
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            // Keeps the soft keyboard closed when the screen opens.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            // Present only when another screen sends the form back. bool.Parse accepts "true" or
            // "false" in any letter case and throws on any other non-null text.
            string fromSign = Intent.GetStringExtra("fromSign");
            InicializaElementos();
            InicializaGPS();

            // When both "guia" and "ot" are given, the second block runs after the first. "ot"
            // then wins, and BuscaGuia runs twice.
            if (Intent.GetStringExtra("guia") != null)
            {
                guia = Intent.GetStringExtra("guia");
                BuscaGuia(guia);
            }
            if (Intent.GetStringExtra("ot") != null)
            {
                guia = Intent.GetStringExtra("ot");
                BuscaGuia(guia);
            }

            // Runs even without an order number. The query then matches ot_numero = '' because
            // escaparSql turns null into "".
            GetRepuestosListView();


            // Restoring happens after the database load. CargaDataIntent overwrites text fields
            // and radio choices with the values carried in the intent, then the order is marked as
            // found.
            if (fromSign != null && bool.Parse(fromSign))
            {
                CargaDataIntent();
                existeGuia = true;
            }
            
        }


        /// <summary>
        /// Binds every view of the FullFormIVT layout to its field and wires the button handlers,
        /// then loads the lookup spinners. The group and subgroup lists start with the default code
        /// "1" until the service-type and group handlers reload them for the chosen item. The
        /// progress dialog created here is replaced by a new one in OnActivityResult.
        /// </summary>
        private void InicializaElementos()
        {

            txtNumeroOT = FindViewById<EditText>(Resource.Id.txtNumeroOT);
            txtDescripcion = FindViewById<EditText>(Resource.Id.txtDescripcion);
            txtCliente = FindViewById<EditText>(Resource.Id.txtCliente);
            txtRut = FindViewById<EditText>(Resource.Id.txtRut);
            txtDireccion = FindViewById<EditText>(Resource.Id.txtDireccion);
            txtTelefono = FindViewById<EditText>(Resource.Id.txtTelefono);
            txtContacto = FindViewById<EditText>(Resource.Id.txtContacto);
            //Datos del equipo
            txtMarca = FindViewById<EditText>(Resource.Id.txtMarca);
            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);
            txtHorometro = FindViewById<EditText>(Resource.Id.txtHorometro);
            txtHorometroReal = FindViewById<EditText>(Resource.Id.txtHorometroReal);
            txtOdometro = FindViewById<EditText>(Resource.Id.txtOdometro);
            txtOdometroReal = FindViewById<EditText>(Resource.Id.txtOdometroReal);
            txtModelo = FindViewById<EditText>(Resource.Id.txtModelo);
            txtGama = FindViewById<EditText>(Resource.Id.txtGama);
            txtNMotor = FindViewById<EditText>(Resource.Id.txtNMotor);
            txtSerie = FindViewById<EditText>(Resource.Id.txtSerie);
            txtMastil = FindViewById<EditText>(Resource.Id.txtMastil);
            txtAlturaMastil = FindViewById<EditText>(Resource.Id.txtAlturaMastil);
            txtSerieMastil = FindViewById<EditText>(Resource.Id.txtSerieMastil);
            //Elementos del check
            txtObservacionesAdicionales = FindViewById<EditText>(Resource.Id.txtObservacionesAdicionales);
            ChkTarjetaMatris = FindViewById<CheckBox>(Resource.Id.chkTarjetaMatris);
            ChkTarjetaTechTool = FindViewById<CheckBox>(Resource.Id.chkTarjetaTechTool);
            ChkAssist = FindViewById<CheckBox>(Resource.Id.chkAssist);
            ChkMuestraAceite = FindViewById<CheckBox>(Resource.Id.chkMuestraAceite);
            ChkMuestraCombustible = FindViewById<CheckBox>(Resource.Id.chkMuestraCombustible);
            ChkCheckList = FindViewById<CheckBox>(Resource.Id.chkCheckList);
            ChkFotos = FindViewById<CheckBox>(Resource.Id.chkFotos);
            //Elementos de los ultimos datos
            txtDescripcionCliente = FindViewById<EditText>(Resource.Id.txtDescripcionCliente);
            txtEvaluacionFalla = FindViewById<EditText>(Resource.Id.txtEvaluacionFalla);
            txtTrabajosRealizados = FindViewById<EditText>(Resource.Id.txtTrabajosRealizados);
            txtObservaciones = FindViewById<EditText>(Resource.Id.txtObservaciones);
            txtNombreFirma = FindViewById<EditText>(Resource.Id.txtNombreFirma);
            txtRutFirma = FindViewById<EditText>(Resource.Id.txtRutFirma);
            txtCargoFirma = FindViewById<EditText>(Resource.Id.txtCargoFirma);
            txtObservacionesFinalCliente = FindViewById<EditText>(Resource.Id.txtObservacionesFinalCliente);

            //Inicializa todos los elementos radiogroup
            Rg1 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales);
            Rg2 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales2);
            Rg3 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales3);
            Rg4 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales4);
            Rg5 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales5);
            Rg6 = FindViewById<RadioGroup>(Resource.Id.radioChequeosIniciales6);
            Rg7 = FindViewById<RadioGroup>(Resource.Id.radioLubricantes);
            RgImpactos1 = FindViewById<RadioGroup>(Resource.Id.radioImpactos);
            RgImpactos2 = FindViewById<RadioGroup>(Resource.Id.radioImpactos2);
            RgImpactos3 = FindViewById<RadioGroup>(Resource.Id.radioImpactos3);

            //Inicializa todos los Radiobutton
            rbBueno1 = FindViewById<RadioButton>(Resource.Id.rbBueno1);
            rbRegular1 = FindViewById<RadioButton>(Resource.Id.rbRegular1);
            rbMalo1 = FindViewById<RadioButton>(Resource.Id.rbMalo1);
            rbBueno2 = FindViewById<RadioButton>(Resource.Id.rbBueno2);
            rbRegular2 = FindViewById<RadioButton>(Resource.Id.rbRegular2);
            rbMalo2 = FindViewById<RadioButton>(Resource.Id.rbMalo2);
            rbBueno3 = FindViewById<RadioButton>(Resource.Id.rbBueno3);
            rbRegular3 = FindViewById<RadioButton>(Resource.Id.rbRegular3);
            rbMalo3 = FindViewById<RadioButton>(Resource.Id.rbMalo3);
            rbBueno4 = FindViewById<RadioButton>(Resource.Id.rbBueno4);
            rbRegular4 = FindViewById<RadioButton>(Resource.Id.rbRegular4);
            rbMalo4 = FindViewById<RadioButton>(Resource.Id.rbMalo4);
            rbBueno5 = FindViewById<RadioButton>(Resource.Id.rbBueno5);
            rbRegular5 = FindViewById<RadioButton>(Resource.Id.rbRegular5);
            rbMalo5 = FindViewById<RadioButton>(Resource.Id.rbMalo5);
            rbBueno6 = FindViewById<RadioButton>(Resource.Id.rbBueno6);
            rbRegular6 = FindViewById<RadioButton>(Resource.Id.rbRegular6);
            rbMalo6 = FindViewById<RadioButton>(Resource.Id.rbMalo6);
            //Radio Buttons Lubricantes
            rbBajo = FindViewById<RadioButton>(Resource.Id.rbBajo);
            rbMedio = FindViewById<RadioButton>(Resource.Id.rbMedio);
            rbAlto = FindViewById<RadioButton>(Resource.Id.rbAlto);
            //Radio Buttons Impactos Ambientales
            rbSi1 = FindViewById<RadioButton>(Resource.Id.rbSi1);
            rbNo1 = FindViewById<RadioButton>(Resource.Id.rbNo1);
            rbSi2 = FindViewById<RadioButton>(Resource.Id.rbSi2);
            rbNo2 = FindViewById<RadioButton>(Resource.Id.rbNo2);
            rbSi3 = FindViewById<RadioButton>(Resource.Id.rbSi3);
            rbNo3 = FindViewById<RadioButton>(Resource.Id.rbNo3);

            LayoutEstadoItem = FindViewById<LinearLayout>(Resource.Id.LayoutEstadoItem);
            btnRepuesto = FindViewById<Button>(Resource.Id.btnRepuesto);
            btnLubricante = FindViewById<Button>(Resource.Id.btnLubricante);
            LyGrupoTrabajos = FindViewById<LinearLayout>(Resource.Id.LayoutGrupoTrabajos);
            LayoutGeneral = FindViewById<LinearLayout>(Resource.Id.LayoutGeneral);
            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
            btnImagenes = FindViewById<Button>(Resource.Id.btnImagenes);
            btnFirma = FindViewById<Button>(Resource.Id.btnFirma);
            btnFirma.Click += btnFirma_Click;
            btnGuardar.Click += btnGuardar_Click;
            btnImagenes.Click += btnImagenes_Click;

            btnRepuesto.Click += btnRepuesto_Click;
            btnLubricante.Click += btnLubricante_Click;

            // The spinners are filled in this order. Selecting a service type reloads the group
            // list, and selecting a group reloads the subgroup list, so these two initial group
            // and subgroup loads are only placeholders.
            GetServiceTypeList();
            GetStatusList();
            GetGroupServiceList();
            GetSubGroupServiceList();
            GetAmbientList();
            GetAplicationsList();
            // Created here with a message about saving photos. OnActivityResult replaces it, and
            // subirFoto reuses whichever instance is current.
            dialogo = new ProgressDialog(this);
            dialogo.SetMessage("Guardando Foto, Por Favor Espere");
        }


        /// <summary>
        /// Connecting starts the location flow. Once connected, OnConnected reads the last fix and
        /// subscribes to updates until OnStop disconnects.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();
        }

        /// <summary>
        /// Loads the spare parts of the current order from TBT_SK_REPUESTOS into adapterRepuestos,
        /// sizes the list container and binds the adapter. INSTALADO counts as installed only when
        /// its text is exactly "True"; any other text, including "1", gives false. When the
        /// database is absent nothing is loaded. A query error is logged and the connection is
        /// still closed.
        /// </summary>
        public void GetRepuestosListView()
        {
            adapterRepuestos = new List<Repuesto>();
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string queryStatus = "SELECT codigo, descripcion, cantidad, UM, SERIEANTIGUO, SERIENUEVO, ";
                    queryStatus += "INSTALADO FROM TBT_SK_REPUESTOS WHERE ot_numero = '" + escaparSql(guia) + "'";
                    DataTable list_repuestos = fsqlite.ExecuteCommandReturn(sqlConn, queryStatus);
                    // A null table means the query did not run. A table with zero rows still
                    // resizes the container to one row's height and binds an empty adapter.
                    if (list_repuestos != null)
                    {
                        for (int i = 0; i < list_repuestos.Rows.Count; i++)
                        {
                            string codigo = list_repuestos.Rows[i]["codigo"].ToString();
                            string descripcion = list_repuestos.Rows[i]["descripcion"].ToString();
                            string cantidad = list_repuestos.Rows[i]["cantidad"].ToString();
                            string UM = list_repuestos.Rows[i]["UM"].ToString();
                            string serieAntigua = list_repuestos.Rows[i]["SERIEANTIGUO"].ToString();
                            string serieNueva = list_repuestos.Rows[i]["SERIENUEVO"].ToString();
                            bool chk;
                            if (list_repuestos.Rows[i]["INSTALADO"].ToString() == "True") { chk = true; }
                            else { chk = false; }
                            Repuesto repuesto = new Repuesto(codigo, descripcion, cantidad, UM, serieAntigua, serieNueva, guia, chk);
                            adapterRepuestos.Add(repuesto);
                        }
                        LinearLayout fLayout = FindViewById<LinearLayout>(Resource.Id.layoutRepuestos);
                        // The height is 100 dp per part plus 100 dp spare, converted to pixels.
                        // For example, 3 parts give 400 dp, which becomes 800 pixels on a screen
                        // of density 2.0.
                        fLayout.LayoutParameters.Height = PixelsToDp((list_repuestos.Rows.Count + 1) * 100);
                        InicializaRepuestos();
                    }

                }
                catch (Exception e)
                {
                    Log.Error("SQLite", e.Message);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Binds adapterRepuestos to the list view. Any exception is swallowed, which leaves the
        /// list without an adapter.
        /// </summary>
        private void InicializaRepuestos()
        {
            try
            {
                this.RepuestosListView = FindViewById<ListView>(Resource.Id.RepuestosListView);
                RepuestosAdapter = new RepuestosListView(this, adapterRepuestos);
                RepuestosListView.Adapter = RepuestosAdapter;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Inflates the action bar menu. Its share item is handled as a pause action in
        /// OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_bar, menu);
            var shareItem = menu.FindItem(Resource.Id.menu_item_share);
            var shareActionProvider = (ShareActionProvider)shareItem.ActionProvider;
            return base.OnCreateOptionsMenu(menu);
        }


        /// <summary>
        /// Home closes the screen without saving. The share item pauses the report: it stores the
        /// current values with state "43", passes the unsaved form to the work list screen and
        /// closes. Any exception in that path shows the no_sharing message instead.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var connMgr = (Android.Net.ConnectivityManager)GetSystemService(ConnectivityService); //switch en el evento click de cualquier opción del nuestro menú
            switch (item.ItemId)
            {
                case (Android.Resource.Id.Home):
                    Finish();
                    return true;
                case (Resource.Id.menu_item_share):
                    try
                    {
                        // With botonGuardar false the update result is ignored, so GuardarDatos
                        // neither queues records nor navigates. State "43" also keeps its error
                        // dialog from appearing.
                        GuardarDatos(false, "43");
                        Intent listaTrabajos = new Intent(this, typeof(lista_Trabajos));
                        listaTrabajos.PutExtra("PantallaAnterior", "InformeVisitaTerreno");
                        // SaveDataBill also writes the spare-part edits to the database before it
                        // adds the extras.
                        SaveDataBill(listaTrabajos, "btnPause");
                        StartActivity(listaTrabajos);
                        Finish();

                    }
                    catch (Exception)
                    {
                        Toast.MakeText(this, Resource.String.no_sharing, ToastLength.Long).Show();
                    }
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        private void btnImagenes_Click(object sender, EventArgs e)
        {
            tomarFoto();
        }

        /// <summary>
        /// Nothing is saved when a check fails, because validaFormulario has already shown the
        /// reason. On success, GuardarDatos has already started the work list and called Finish.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            if (validaFormulario())
            {
                if (GuardarDatos(true, EstadoGuia))
                {
                    showDialogResponse("Visita a terreno ingresada con exito.", "Ingreso exitoso");
                }
                else
                {
                    showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
                }

            }
        }
        /// <summary>
        /// Only the exact text "1" gives true. "0", "true", null and anything else give false.
        /// </summary>
        private bool convertBool(string dato)
        {
            if (dato == "1")
            {
                return true;
            }
            return false;
        }

        //Inicializacion de GPS

        private void InicializaGPS()
        {
            // Checks the GPS provider, warns once if it is off and records that in iniciado. It
            // then builds the location client and the request used when the client connects. The
            // client is not connected here; OnStart does that.
            _locationManager = (LocationManager)GetSystemService("location");
            if (!_locationManager.IsProviderEnabled("gps"))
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

        //resultados en dialog
        private void showDialogResponse(string message, string title = "")
        {
            // Each call builds a new dialog with a single Aceptar button that dismisses the dialog
            // held in _alertDialog. The title defaults to "".
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) => { _alertDialog.Dismiss(); });
            _alertDialog.Show();
        }

        /// <summary>
        /// Returning null from both info-window callbacks lets the map use its default window.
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
        /// Called when the location client connects. With no last known fix, latitude and longitude
        /// become "" and Alt keeps its previous value. Numbers are printed with the current culture
        /// and any ',' is replaced by '.', so a latitude printed as "-33,45" is stored as "-33.45".
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            Android.Locations.Location location = mLocationClient.LastLocation;

            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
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
        /// Shows a short toast; no retry is made here.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Receives each update requested in OnConnected, roughly every 1 to 5 seconds. It
        /// overwrites the stored coordinates and altitude using the same ',' to '.' conversion.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }
        /// <summary>
        /// Text-to-speech init callback; nothing happens on initialization.
        /// </summary>
        public void OnInit([GeneratedEnum] OperationResult status)
        {
        }

        /// <summary>
        /// Maps "true" and "True" to "1". Everything else, including "TRUE" and null, gives "0".
        /// </summary>
        private string convertBit(string dato)
        {
            if (dato == "true" || dato == "True")
                return "1";
            return "0";
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For
        /// example, it's becomes it''s, and null yields "".
        /// </summary>
        private string escaparSql(string valor)
        {
            if (valor == null)
            {
                return "";
            }
            return valor.Replace("'", "''");
        }

        //Codigo para validar que el formularie este siendo llenado correctamente
        private bool validaFormulario()
        {
            // The checks run in this order and stop at the first failure, showing one dialog that
            // names the missing field. For example, with every field filled but Pintura
            // unanswered, the Pintura message appears and false is returned. A status code of "40"
            // is refused before any field is examined, and Cargo Firma is checked last.
            if (EstadoGuia == "40")
            {
                showDialogResponse("El estado no puede ser En Proceso", "Error al ingreso de datos");
                return false;
            }
            if (txtObservacionesAdicionales.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Observaciones adicionales", "Error al ingreso de datos");
                return false;
            }
            if (txtEvaluacionFalla.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Evaluacion Falla", "Error al ingreso de datos");
                return false;
            }
            if (txtTrabajosRealizados.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Trabajos Realizados", "Error al ingreso de datos");
                return false;
            }
            if (txtObservaciones.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Observaciones", "Error al ingreso de datos");
                return false;
            }
            if (txtNombreFirma.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Nombre Firma", "Error al ingreso de datos");
                return false;
            }
            if (txtRutFirma.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Rut", "Error al ingreso de datos");
                return false;
            }
            // An empty string from a getCheck helper means no radio button of that group is
            // checked.
            if (getCheckInicial(rbBueno1, rbRegular1, rbMalo1) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Aspecto General", "Error al ingreso de datos");
                return false;
            }
            if (getCheckInicial(rbBueno2, rbRegular2, rbMalo2) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Pintura", "Error al ingreso de datos");
                return false;
            }
            if (getCheckInicial(rbBueno3, rbRegular3, rbMalo3) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Neumáticos", "Error al ingreso de datos");
                return false;
            }
            if (getCheckInicial(rbBueno4, rbRegular4, rbMalo4) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Rodado", "Error al ingreso de datos");
                return false;
            }
            if (getCheckInicial(rbBueno5, rbRegular5, rbMalo5) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Elementos De Desgaste", "Error al ingreso de datos");
                return false;
            }
            if (getCheckInicial(rbBueno6, rbRegular6, rbMalo6) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Accesorios", "Error al ingreso de datos");
                return false;
            }
            if (getCheckLubricante(rbBajo, rbMedio, rbAlto) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en Nivel de Lubricacion", "Error al ingreso de datos");
                return false;
            }
            if (getCheckAmbientales(rbSi1, rbNo1) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en '¿El área de trabajo quedó como fue recibida?'", "Error al ingreso de datos");
                return false;
            }
            if (getCheckAmbientales(rbSi2, rbNo2) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en '¿Existen derrames atribuibles al trabajo realizado?'", "Error al ingreso de datos");
                return false;
            }
            if (getCheckAmbientales(rbSi3, rbNo3) == "")
            {
                showDialogResponse("Debe seleccionar una opcion en '¿Existen basura o residuos atribuibles al trabajo realizado?'", "Error al ingreso de datos");
                return false;
            }
            if (txtCargoFirma.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Cargo Firma", "Error al ingreso de datos");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Pairs with OnStart. Disconnecting stops the location updates requested in OnConnected.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }
        /// <summary>
        /// Re-reads the GPS provider each time the screen resumes. It warns only if GPS is off and
        /// the warning was not already shown during creation.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService("location");
            if (!_locationManager.IsProviderEnabled("gps") && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                UnregisterReceiver(hablar);
            }
            catch (Exception error)
            {
                error.Message.ToString();
            }
        }

        /// <summary>
        /// Returns true when at least one installed activity can handle an image-capture intent.
        /// tomarFoto does not start the camera otherwise.
        /// </summary>
        private bool PodemosSacarFoto()
        {
            Intent cameraIntent = new Intent(MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities = PackageManager.QueryIntentActivities(
              cameraIntent, PackageInfoFlags.MatchDefaultOnly);

            return availableActivities != null && availableActivities.Count > 0;
        }

        /// <summary>
        /// Makes sure the photo folder exists under the public Pictures directory and stores it in
        /// App._dir. tomarFoto and OnActivityResult both build file paths from App._dir. Mkdir
        /// creates only the last folder level.
        /// </summary>
        private void crearCarpetaFoto() //Crear carpeta para guardar foto en celular
        {
            carpeta = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(
                             Android.OS.Environment.DirectoryPictures), "Eldelio_FirmasFotos");
            if (!carpeta.Exists())
            {
                carpeta.Mkdir();
            }
            App._dir = carpeta;
        }
        /// <summary>
        /// Handles the camera result. Unless the capture was cancelled, the photo is shrunk in
        /// memory, written back to disk, registered in TBT_OUT and announced to the media scanner,
        /// then uploaded on a worker thread. A failed upload queues the path for a later retry. A
        /// cancelled capture only shows a message.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) //Al tomar la foto
        {
            bool answer;
            if (resultCode != Result.Canceled)
            {
                //Creacion de uri
                Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                // URI of the camera file. It is sent to the media scanner after the resized image
                // is written.
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);

                //Codigo de procesamiento de foto
                int height = Resources.DisplayMetrics.HeightPixels;
                // The target width is fixed at 2064 pixels and the target height is the screen
                // height. mine tells BitmapHelpers that the device is in portrait orientation.
                int width = 2064; //foto ancha, 
                bool mine = false;
                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    mine = true; //Tener altura mayor a peso
                }
                //Procesar bitmap de la foto original, escalarlo y comprimirlo
                byte[] bitmapData = BitmapHelpers.ResizeBitmapInMemory(App._file.Path, width, height, mine);
                path = App._file.AbsolutePath;
                //Guardar foto en la tablet
                // save the new resized image in a new file in the sdcard
                Java.IO.File file = new Java.IO.File(App._dir, _filename + ".jpg");
                file.CreateNewFile(); //Crear foto
                Java.IO.FileOutputStream fos = new Java.IO.FileOutputStream(file);
                fos.Write(bitmapData); //Escribir foto
                fos.Close(); //Cerrar foto
                //Registrar la existencia de la foto en la base de datos
                RegistraAlmacenamientoImagen(_filename + ".jpg", guia);
                mediaScanIntent.SetData(contentUri);

                SendBroadcast(mediaScanIntent);
                showDialogResponse("Foto almacenada correctamente.", "Tarea Realizada");

                //Creacion de dialogo progreso                    
                dialogo = new ProgressDialog(this);
                dialogo.SetMessage("Subiendo la foto al servidor, por favor espere");
                dialogo.Show();
                // The upload runs off the UI thread, and only the dialog updates are sent back
                // with RunOnUiThread. The response text "Guardado" is the only success value. Any
                // other reply stores the path with SaveImgForResent, and that call's result
                // decides which error message is shown.
                new System.Threading.Thread(new ThreadStart(delegate ()
                {
                    ConeccionesExternas.SubirArchivos subir = new ConeccionesExternas.SubirArchivos();
                    string respuesaSubida = subir.subirFoto(path);
                    RunOnUiThread(() =>
                    {
                        // tareas que tienen que ver con la interfaz de usuario
                        dialogo.Dismiss();
                        if (respuesaSubida == "Guardado")
                        {
                            showDialogResponse("Foto enviada correctamente.", "Tarea Realizada");
                        }
                        else
                        {
                            answer = SaveImgForResent(path);
                            if (answer)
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

                base.OnActivityResult(requestCode, resultCode, data);
            }
            else
            {
                showDialogResponse("No se ha guardado la foto.", "Tarea no Realizada");
            }

        }

        /// <summary>
        /// Inserts one "Img" row into TBT_OUT with the order number, the file name and a timestamp
        /// in yyyyMMdd HH:mm form. An insert error is logged. Either way, the finally block closes
        /// the connection and sends the queued messages. When the database is absent, nothing is
        /// recorded or sent.
        /// </summary>
        private void RegistraAlmacenamientoImagen(string filename, string guia) //Registrar foto en base de datos interna
        {
            string fecha_hora = System.DateTime.Now.ToString("yyyyMMdd HH:mm");
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] data = new string[] { guia, filename, fecha_hora };
                    string[] data_struct = new string[] { "@nro_guia", "@filename", "@fechahora" };
                    // The row goes to the outbound table with type "Img", so the photo reference
                    // is sent together with the queued messages.
                    retail.InsertaData(sqlConn, data, data_struct, "TBT_OUT", "Img");
                    return;
                }
                catch
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
        }
        /// <summary>
        /// Returns true when the AFI field has any text and false when it is empty.
        /// </summary>
        private bool ExisteGuia()//Funcion que valida que exista la guia antes de permitir guardar
        {
            bool myb = false;
            if (txtAfi.Text == "")
            {
                myb = false;
            }
            else
            {
                myb = true;
            }
            return myb;
        }
        /// <summary>
        /// Starts the camera if a capture activity exists. The file name joins the order number,
        /// the "Movil" and "Empresa" preferences, and the number of entries already in the photo
        /// folder. For example, order 123, mobile M1, company E and 4 existing files give
        /// foto_123_M1_E_4.jpg. The camera writes straight to that file, and the result arrives in
        /// OnActivityResult.
        /// </summary>
        private void tomarFoto()//Funcion que toma la foto
        {
            var preferenciass = PreferenceManager.GetDefaultSharedPreferences(this);
            var empresa = preferenciass.GetString("Empresa", "");
            var movil = preferenciass.GetString("Movil", "");
            if (PodemosSacarFoto())
            {
                crearCarpetaFoto();
                _filename = "foto_" + this.guia;
                _filename = _filename + "_" + movil;
                _filename = _filename + "_" + empresa;
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                // Counts every entry of the folder, photos of other orders included, to get the
                // numeric suffix.
                string[] files = carpeta.List();
                // string.Format appends "_" and the count to the name built so far.
                _filename = string.Format(_filename + "_{0}", files.Length);

                // The camera is told to write the full image to this file through ExtraOutput.
                App._file = new Java.IO.File(App._dir, _filename + ".jpg");

                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
                StartActivityForResult(intent, CODIGO_FOTO);
            }
            else
            {
                string msg = "No es posible utilizar esta característica";
                string title = "Error";
                showDialogResponse(msg, title);
            }
        }

        /// <summary>
        /// Adds the path to the table of images not yet sent, with Procesado "0", and returns the
        /// insert result. It returns false when the database is absent or the insert throws; a
        /// throw is also logged.
        /// </summary>
        private bool SaveImgForResent(string path)
        {
            bool answer = false;
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] data = new string[] { path, "0" };
                    string[] data_struct = new string[] { "@Path", "@Procesado" };
                    answer = retail.InsertaImgsNoEnviadas(sqlConn, data, data_struct);
                    return answer;
                }
                catch
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return answer;
        }

        /// <summary>
        /// Deletes the file at the path field, not at any argument. A missing file is ignored.
        /// </summary>
        private void deleteImages()
        {
            Java.IO.File archivo = new Java.IO.File(path);
            if (archivo.Exists())
            {
                archivo.Delete();
            }
        }

        //Funcion al tomar la foto
        private void subirFoto(string path) //Subir foto al servidor
        {

            // Uploads the file at path on a worker thread behind the shared progress dialog. After
            // a "Guardado" reply, deleteImages removes the local file; otherwise the file is kept.
            dialogo.SetMessage("Subiendo la pagina al servidor, por favor espere");
            dialogo.Show();
            new System.Threading.Thread(new ThreadStart(delegate ()
            {
                SubirArchivos subir = new SubirArchivos();
                string isReady = subir.subirFoto(path);
                RunOnUiThread(() =>
                {// tareas que tienen que ver con la interfaz de usuario
                    if (isReady == "Guardado")
                        deleteImages();
                    dialogo.Dismiss();
                });
            })).Start();
        }
        /// <summary>
        /// Passes the unsaved form and the order number to the signature screen, then finishes this
        /// activity. The extras written by SaveDataBill therefore carry the values that are not yet
        /// in the database.
        /// </summary>
        private void btnFirma_Click(object sender, EventArgs e)
        {
            Intent Firma = new Intent(this, typeof(Firma));
            SaveDataBill(Firma, "btnFirma");
            Firma.PutExtra("guia", guia);
            StartActivity(Firma);
            Finish();
        }

        /// <summary>
        /// Same hand-off as the signature button, to the lubricants screen, with "btnLubricante" as
        /// the source. The order number travels only as the txtNumeroOT extra.
        /// </summary>
        private void btnLubricante_Click(object sender, EventArgs e)
        {
            Intent Lubricante = new Intent(this, typeof(Lubricantes));
            SaveDataBill(Lubricante, "btnLubricante");
            StartActivity(Lubricante);
            Finish();
        }

        /// <summary>
        /// Same hand-off, to the spare parts screen, with "btnRepuesto" as the source so that
        /// CargaDataIntent can focus the parts list on return.
        /// </summary>
        private void btnRepuesto_Click(object sender, EventArgs e)
        {
            Intent Lubricante = new Intent(this, typeof(Repuestos));
            SaveDataBill(Lubricante, "btnRepuesto");
            StartActivity(Lubricante);
            Finish();
        }
        /// <summary>
        /// Writes the spare-part edits to the database first, then copies the form into the intent
        /// under the keys CargaDataIntent reads. Check boxes become "Si" or "No". Rating groups
        /// become "Bueno", "Regular", "Malo", "Bajo", "Medio", "Alto", "Si" or "No", and an
        /// unanswered group becomes "". The lookup codes and the name of the pressed button are
        /// added too.
        /// </summary>
        private void SaveDataBill(Intent intent, string botton)
        {
            guardarRepuestos();
            intent.PutExtra("txtNumeroOT", this.txtNumeroOT.Text.ToString());
            intent.PutExtra("txtHorometroReal", this.txtHorometroReal.Text.ToString());
            intent.PutExtra("txtOdometroReal", this.txtOdometroReal.Text.ToString());
            intent.PutExtra("txtMastil", this.txtMastil.Text.ToString());
            intent.PutExtra("txtAlturaMastil", this.txtAlturaMastil.Text.ToString());
            intent.PutExtra("txtSerieMastil", this.txtSerieMastil.Text.ToString());
            intent.PutExtra("txtObservacionesAdicionales", this.txtObservacionesAdicionales.Text.ToString());
            intent.PutExtra("txtTarjetaMatris", getCheckInformacion(ChkTarjetaMatris));
            intent.PutExtra("txtTarjetaTechTool", getCheckInformacion(ChkTarjetaTechTool));
            intent.PutExtra("txtAssist", getCheckInformacion(ChkAssist));
            intent.PutExtra("txtMuestraAceite", getCheckInformacion(ChkMuestraAceite));
            intent.PutExtra("txtMuestraCombustible", getCheckInformacion(ChkMuestraCombustible));
            intent.PutExtra("txtCheckList", getCheckInformacion(ChkCheckList));
            intent.PutExtra("txtFotos", getCheckInformacion(ChkFotos));
            intent.PutExtra("txtDescripcionCliente", this.txtDescripcionCliente.Text.ToString());
            intent.PutExtra("txtEvaluacionFalla", this.txtEvaluacionFalla.Text.ToString());
            intent.PutExtra("txtTrabajosRealizados", this.txtTrabajosRealizados.Text.ToString());
            intent.PutExtra("txtObservaciones", this.txtObservaciones.Text.ToString());
            intent.PutExtra("txtNombreFirma", this.txtNombreFirma.Text.ToString());
            intent.PutExtra("txtRutFirma", this.txtRutFirma.Text.ToString());
            intent.PutExtra("txtCargoFirma", this.txtCargoFirma.Text.ToString());
            intent.PutExtra("chq_Aspecto", getCheckInicial(rbBueno1, rbRegular1, rbMalo1));
            intent.PutExtra("chq_Pintura", getCheckInicial(rbBueno2, rbRegular2, rbMalo2));
            intent.PutExtra("chq_Neumaticos", getCheckInicial(rbBueno3, rbRegular3, rbMalo3));
            intent.PutExtra("chq_Rodado", getCheckInicial(rbBueno4, rbRegular4, rbMalo4));
            intent.PutExtra("chq_Desgaste", getCheckInicial(rbBueno5, rbRegular5, rbMalo5));
            intent.PutExtra("chq_Accesorios", getCheckInicial(rbBueno6, rbRegular6, rbMalo6));
            intent.PutExtra("chq_Lubricacion", getCheckLubricante(rbBajo, rbMedio, rbAlto));
            intent.PutExtra("imp_Pregunta1", getCheckAmbientales(rbSi1, rbNo1));
            intent.PutExtra("imp_Pregunta2", getCheckAmbientales(rbSi2, rbNo2));
            intent.PutExtra("imp_Pregunta3", getCheckAmbientales(rbSi3, rbNo3));
            intent.PutExtra("avisoHorometro", avisoHorometro);
            intent.PutExtra("avisoOdometro", avisoOdometro);
            intent.PutExtra("CodigoAmbiente", CodigoAmbiente);
            intent.PutExtra("CodigoAplicacion", CodigoAplicacion);
            intent.PutExtra("CodigoTipoServicio", CodigoTipoServicio);
            intent.PutExtra("CodigoGrupoServicio", CodigoGrupoServicio);
            intent.PutExtra("CodigoSubGrupoServicio", CodigoSubGrupoServicio);
            intent.PutExtra("botton", botton);
        }
        /// <summary>
        /// Restores the form from the extras written by SaveDataBill. Text fields are overwritten,
        /// with null when a key is missing. A radio group or check box changes only when its extra
        /// holds one of the expected words, so "" leaves it as is. Lookup codes are reselected in
        /// their spinners, focus goes to the area of the pressed button, and BuscaGuia then fills
        /// the fields that are still empty.
        /// </summary>
        private void CargaDataIntent()
        {
            this.txtNumeroOT.Text = Intent.GetStringExtra("txtNumeroOT");
            this.txtHorometroReal.Text = Intent.GetStringExtra("txtHorometroReal");
            this.txtOdometroReal.Text = Intent.GetStringExtra("txtOdometroReal");
            this.txtMastil.Text = Intent.GetStringExtra("txtMastil");
            this.txtAlturaMastil.Text = Intent.GetStringExtra("txtAlturaMastil");
            this.txtSerieMastil.Text = Intent.GetStringExtra("txtSerieMastil");
            this.txtObservacionesAdicionales.Text = Intent.GetStringExtra("txtObservacionesAdicionales");
            this.txtDescripcionCliente.Text = Intent.GetStringExtra("txtDescripcionCliente");
            this.txtEvaluacionFalla.Text = Intent.GetStringExtra("txtEvaluacionFalla");
            this.txtTrabajosRealizados.Text = Intent.GetStringExtra("txtTrabajosRealizados");
            this.txtObservaciones.Text = Intent.GetStringExtra("txtObservaciones");
            this.txtNombreFirma.Text = Intent.GetStringExtra("txtNombreFirma");
            this.txtRutFirma.Text = Intent.GetStringExtra("txtRutFirma");
            this.txtCargoFirma.Text = Intent.GetStringExtra("txtCargoFirma");
            if (Intent.GetStringExtra("chq_Aspecto") == "Bueno") { rbBueno1.Checked = true; }
            if (Intent.GetStringExtra("chq_Aspecto") == "Regular") { rbRegular1.Checked = true; }
            if (Intent.GetStringExtra("chq_Aspecto") == "Malo") { rbMalo1.Checked = true; }
            if (Intent.GetStringExtra("chq_Pintura") == "Bueno") { rbBueno2.Checked = true; }
            if (Intent.GetStringExtra("chq_Pintura") == "Regular") { rbRegular2.Checked = true; }
            if (Intent.GetStringExtra("chq_Pintura") == "Malo") { rbMalo2.Checked = true; }
            if (Intent.GetStringExtra("chq_Neumaticos") == "Bueno") { rbBueno3.Checked = true; }
            if (Intent.GetStringExtra("chq_Neumaticos") == "Regular") { rbRegular3.Checked = true; }
            if (Intent.GetStringExtra("chq_Neumaticos") == "Malo") { rbMalo3.Checked = true; }
            if (Intent.GetStringExtra("chq_Rodado") == "Bueno") { rbBueno4.Checked = true; }
            if (Intent.GetStringExtra("chq_Rodado") == "Regular") { rbRegular4.Checked = true; }
            if (Intent.GetStringExtra("chq_Rodado") == "Malo") { rbMalo4.Checked = true; }
            if (Intent.GetStringExtra("chq_Desgaste") == "Bueno") { rbBueno5.Checked = true; }
            if (Intent.GetStringExtra("chq_Desgaste") == "Regular") { rbRegular5.Checked = true; }
            if (Intent.GetStringExtra("chq_Desgaste") == "Malo") { rbMalo5.Checked = true; }
            if (Intent.GetStringExtra("chq_Accesorios") == "Bueno") { rbBueno6.Checked = true; }
            if (Intent.GetStringExtra("chq_Accesorios") == "Regular") { rbRegular6.Checked = true; }
            if (Intent.GetStringExtra("chq_Accesorios") == "Malo") { rbMalo6.Checked = true; }
            if (Intent.GetStringExtra("chq_Lubricacion") == "Bajo") { rbBajo.Checked = true; }
            if (Intent.GetStringExtra("chq_Lubricacion") == "Medio") { rbMedio.Checked = true; }
            if (Intent.GetStringExtra("chq_Lubricacion") == "Alto") { rbAlto.Checked = true; }

            if (Intent.GetStringExtra("imp_Pregunta1") == "Si") { rbSi1.Checked = true; }
            if (Intent.GetStringExtra("imp_Pregunta1") == "No") { rbNo1.Checked = true; }
            if (Intent.GetStringExtra("imp_Pregunta2") == "Si") { rbSi2.Checked = true; }
            if (Intent.GetStringExtra("imp_Pregunta2") == "No") { rbNo2.Checked = true; }
            if (Intent.GetStringExtra("imp_Pregunta3") == "Si") { rbSi3.Checked = true; }
            if (Intent.GetStringExtra("imp_Pregunta3") == "No") { rbNo3.Checked = true; }
            //Parte ccreativa
            if (Intent.GetStringExtra("avisoHorometro") == "false") { this.avisoHorometro = false; }
            if (Intent.GetStringExtra("avisoHorometro") == "true") { this.avisoHorometro = true; }
            if (Intent.GetStringExtra("avisoOdometro") == "false") { this.avisoOdometro = false; }
            if (Intent.GetStringExtra("avisoOdometro") == "true") { this.avisoOdometro = true; }
            //Check list
            if (Intent.GetStringExtra("txtTarjetaMatris") == "Si") { ChkTarjetaMatris.Checked = true; }
            if (Intent.GetStringExtra("txtTarjetaMatris") == "No") { ChkTarjetaMatris.Checked = false; }
            if (Intent.GetStringExtra("txtTarjetaTechTool") == "Si") { ChkTarjetaTechTool.Checked = true; }
            if (Intent.GetStringExtra("txtTarjetaTechTool") == "No") { ChkTarjetaTechTool.Checked = false; }
            if (Intent.GetStringExtra("txtAssist") == "Si") { ChkAssist.Checked = true; }
            if (Intent.GetStringExtra("txtAssist") == "No") { ChkAssist.Checked = false; }
            if (Intent.GetStringExtra("txtMuestraAceite") == "Si") { ChkMuestraAceite.Checked = true; }
            if (Intent.GetStringExtra("txtMuestraAceite") == "No") { ChkMuestraAceite.Checked = false; }
            if (Intent.GetStringExtra("txtMuestraCombustible") == "Si") { ChkMuestraCombustible.Checked = true; }
            if (Intent.GetStringExtra("txtMuestraCombustible") == "No") { ChkMuestraCombustible.Checked = false; }
            if (Intent.GetStringExtra("txtCheckList") == "Si") { ChkCheckList.Checked = true; }
            if (Intent.GetStringExtra("txtCheckList") == "No") { ChkCheckList.Checked = false; }
            if (Intent.GetStringExtra("txtFotos") == "Si") { ChkFotos.Checked = true; }
            if (Intent.GetStringExtra("txtFotos") == "No") { ChkFotos.Checked = false; }
            // si no hay data en los spinner, debemos recoger esta data para buscarla en la base de datos
            CodigoAmbiente = Intent.GetStringExtra("CodigoAmbiente");
            // Convert.ToInt32 turns a missing code into 0, which the lookup methods skip.
            // Non-numeric text throws FormatException here.
            obtenerCodigoSeleccionadoAmbiente(Convert.ToInt32(CodigoAmbiente));
            CodigoAplicacion = Intent.GetStringExtra("CodigoAplicacion");
            obtenerCodigoSeleccionadoAplicacion(Convert.ToInt32(CodigoAplicacion));
            CodigoTipoServicio = Intent.GetStringExtra("CodigoTipoServicio");
            obtenerCodigoSeleccionadoTipoServicio(Convert.ToInt32(CodigoTipoServicio));
            CodigoGrupoServicio = Intent.GetStringExtra("CodigoGrupoServicio");
            obtenerCodigoSeleccionadoGrupoServicio(Convert.ToInt32(CodigoGrupoServicio));
            CodigoSubGrupoServicio = Intent.GetStringExtra("CodigoSubGrupoServicio");
            obtenerCodigoSeleccionadoSubGrupoServicio(Convert.ToInt32(CodigoSubGrupoServicio));
            // "btnFirma" moves focus to the signer's name and "btnRepuesto" moves it to the parts
            // list. Any other value leaves focus unchanged.
            string botton = Intent.GetStringExtra("botton");
            if (botton == "btnFirma")
            {
                txtNombreFirma.RequestFocus();
            }
            if (botton == "btnRepuesto")
            {
                RepuestosListView.RequestFocus();
            }
            // BuscaGuia writes only text fields that are still empty, so the values restored above
            // are kept.
            BuscaGuia(txtNumeroOT.Text.ToString());
        }

        //Buscar la guia
        protected bool BuscaGuia(string guia)
        {
            // Loads the TBT_SK_VISITA_TERRENO row of the given order into the form. It returns
            // true whenever the query produced a table, even one with no rows, and false when the
            // database is absent or an error occurs; errors are logged. Each text field is set
            // only if the column has text and the field is still empty, so earlier values win.
            // Radio groups and check boxes follow the stored words, and numeric lookup codes
            // reselect the spinners.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            bool mydato = fsqlite.ExistDataBase(dataBaseName);
            bool ban = false;
            if (mydato)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    String strSql = "SELECT ot_Trabajo, ot_FechaSol, ot_Tecnico, ot_Estado, cli_nombre, cli_direccion, cli_Rut, cli_telefono, cli_contacto";
                    strSql += ", equip_Horometro,  equip_Odometro,  equip_Mastil,  equip_AlturaMastil,  equip_SerieMastil,  chq_observaciones,  info_Matris";
                    strSql += ",  info_TechTool,  info_Assist,  info_CantidadAceite,  info_CantidadCombustible,  info_CheckList,  info_Fotos";
                    strSql += ",  falla_Evaluacion,  falla_Trabajos,  falla_Observaciones,  fin_Nombre,  fin_Rut,  fin_Cargo,  fin_observaciones, equip_marca";
                    strSql += ", equip_modelo, equip_gama, equip_Afi, equip_serie, equip_motor, equip_sisHorometro, equip_sisOdometro, equip_mastil";
                    strSql += ", equip_serieMastil, equip_alturaMastil, serv_tipo, serv_grupo, serv_subgrupo, serv_aplicacion, serv_ambiente, falla_cliente";
                    strSql += ",chq_Aspecto, chq_Pintura, chq_Neumaticos, chq_Rodado, chq_Desgaste, chq_Accesorios, chq_Lubricacion, imp_Pregunta1, imp_Pregunta2, imp_Pregunta3 ";
                    strSql += "FROM TBT_SK_VISITA_TERRENO WHERE ot_Numero = '" + escaparSql(guia) + "'";
                    DataTable list_guias = fsqlite.ExecuteCommandReturn(sqlConn, strSql);
                    // A null table means the query did not run; in that case only the AFI field is
                    // touched.
                    if (list_guias != null)
                    {
                        ban = true;
                        // When one order has several rows, the first row's text fills the empty
                        // fields. Later rows can still change radio buttons, check boxes and
                        // spinner selections.
                        for (int i = 0; i < list_guias.Rows.Count; i++)
                        {
                            //ot
                            txtNumeroOT.Text = guia;
                            if (list_guias.Rows[i]["ot_Trabajo"].ToString() != "" && txtDescripcion.Text == "") { txtDescripcion.Text = list_guias.Rows[i]["ot_Trabajo"].ToString(); }
                            //cliente
                            if (list_guias.Rows[i]["cli_nombre"].ToString() != "" && txtCliente.Text == "") { txtCliente.Text = list_guias.Rows[i]["cli_nombre"].ToString(); }
                            if (list_guias.Rows[i]["cli_Rut"].ToString() != "" && txtRut.Text == "") { txtRut.Text = list_guias.Rows[i]["cli_Rut"].ToString(); }
                            if (list_guias.Rows[i]["cli_direccion"].ToString() != "" && txtDireccion.Text == "") { txtDireccion.Text = list_guias.Rows[i]["cli_direccion"].ToString(); }
                            if (list_guias.Rows[i]["cli_telefono"].ToString() != "" && txtTelefono.Text == "") { txtTelefono.Text = list_guias.Rows[i]["cli_telefono"].ToString(); }
                            if (list_guias.Rows[i]["cli_contacto"].ToString() != "" && txtContacto.Text == "") { txtContacto.Text = list_guias.Rows[i]["cli_contacto"].ToString(); }
                            //equipo
                            if (list_guias.Rows[i]["equip_marca"].ToString() != "" && txtMarca.Text == "") { txtMarca.Text = list_guias.Rows[i]["equip_marca"].ToString(); }
                            if (list_guias.Rows[i]["equip_Afi"].ToString() != "" && txtAfi.Text == "") { txtAfi.Text = list_guias.Rows[i]["equip_Afi"].ToString(); }
                            if (list_guias.Rows[i]["equip_sisHorometro"].ToString() != "" && txtHorometro.Text == "") { txtHorometro.Text = list_guias.Rows[i]["equip_sisHorometro"].ToString(); }
                            if (list_guias.Rows[i]["equip_sisOdometro"].ToString() != "" && txtOdometro.Text == "") { txtOdometro.Text = list_guias.Rows[i]["equip_sisOdometro"].ToString(); }
                            if (list_guias.Rows[i]["equip_modelo"].ToString() != "" && txtModelo.Text == "") { txtModelo.Text = list_guias.Rows[i]["equip_modelo"].ToString(); }
                            if (list_guias.Rows[i]["equip_gama"].ToString() != "" && txtGama.Text == "") { txtGama.Text = list_guias.Rows[i]["equip_gama"].ToString(); }
                            if (list_guias.Rows[i]["equip_motor"].ToString() != "" && txtNMotor.Text == "") { txtNMotor.Text = list_guias.Rows[i]["equip_motor"].ToString(); }
                            if (list_guias.Rows[i]["equip_serie"].ToString() != "" && txtSerie.Text == "") { txtSerie.Text = list_guias.Rows[i]["equip_serie"].ToString(); }
                            if (list_guias.Rows[i]["equip_Horometro"].ToString() != "" && txtHorometroReal.Text == "") { txtHorometroReal.Text = list_guias.Rows[i]["equip_Horometro"].ToString(); }
                            if (list_guias.Rows[i]["equip_Odometro"].ToString() != "" && txtOdometroReal.Text == "") { txtOdometroReal.Text = list_guias.Rows[i]["equip_Odometro"].ToString(); }
                            if (list_guias.Rows[i]["equip_Mastil"].ToString() != "" && txtMastil.Text == "") { txtMastil.Text = list_guias.Rows[i]["equip_Mastil"].ToString(); }
                            if (list_guias.Rows[i]["equip_AlturaMastil"].ToString() != "" && txtAlturaMastil.Text == "") { txtAlturaMastil.Text = list_guias.Rows[i]["equip_AlturaMastil"].ToString(); }
                            if (list_guias.Rows[i]["equip_SerieMastil"].ToString() != "" && txtSerieMastil.Text == "") { txtSerieMastil.Text = list_guias.Rows[i]["equip_SerieMastil"].ToString(); }
                            //check
                            if (list_guias.Rows[i]["chq_observaciones"].ToString() != "" && txtObservacionesAdicionales.Text == "") { txtObservacionesAdicionales.Text = list_guias.Rows[i]["chq_observaciones"].ToString(); }
                            if (list_guias.Rows[i]["falla_Evaluacion"].ToString() != "" && txtEvaluacionFalla.Text == "") { txtEvaluacionFalla.Text = list_guias.Rows[i]["falla_Evaluacion"].ToString(); }
                            if (list_guias.Rows[i]["falla_Trabajos"].ToString() != "" && txtTrabajosRealizados.Text == "") { txtTrabajosRealizados.Text = list_guias.Rows[i]["falla_Trabajos"].ToString(); }
                            if (list_guias.Rows[i]["falla_Observaciones"].ToString() != "" && txtObservaciones.Text == "") { txtObservaciones.Text = list_guias.Rows[i]["falla_Observaciones"].ToString(); }
                            if (list_guias.Rows[i]["fin_Nombre"].ToString() != "" && txtNombreFirma.Text == "") { txtNombreFirma.Text = list_guias.Rows[i]["fin_Nombre"].ToString(); }
                            if (list_guias.Rows[i]["fin_Rut"].ToString() != "" && txtRutFirma.Text == "") { txtRutFirma.Text = list_guias.Rows[i]["fin_Rut"].ToString(); }
                            if (list_guias.Rows[i]["fin_Cargo"].ToString() != "" && txtCargoFirma.Text == "") { txtCargoFirma.Text = list_guias.Rows[i]["fin_Cargo"].ToString(); }
                            if (list_guias.Rows[i]["fin_observaciones"].ToString() != "" && txtObservacionesFinalCliente.Text == "") { txtObservacionesFinalCliente.Text = list_guias.Rows[i]["fin_observaciones"].ToString(); }
                            if (list_guias.Rows[i]["falla_cliente"].ToString() != "" && txtDescripcionCliente.Text == "") { txtDescripcionCliente.Text = list_guias.Rows[i]["falla_cliente"].ToString(); }
                            //Informacion de grupo
                            if (list_guias.Rows[i]["chq_Aspecto"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Aspecto"].ToString() == "Bueno") { rbBueno1.Checked = true; }
                                if (list_guias.Rows[i]["chq_Aspecto"].ToString() == "Regular") { rbRegular1.Checked = true; }
                                if (list_guias.Rows[i]["chq_Aspecto"].ToString() == "Malo") { rbMalo1.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Pintura"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Pintura"].ToString() == "Bueno") { rbBueno2.Checked = true; }
                                if (list_guias.Rows[i]["chq_Pintura"].ToString() == "Regular") { rbRegular2.Checked = true; }
                                if (list_guias.Rows[i]["chq_Pintura"].ToString() == "Malo") { rbMalo2.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Neumaticos"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Neumaticos"].ToString() == "Bueno") { rbBueno3.Checked = true; }
                                if (list_guias.Rows[i]["chq_Neumaticos"].ToString() == "Regular") { rbRegular3.Checked = true; }
                                if (list_guias.Rows[i]["chq_Neumaticos"].ToString() == "Malo") { rbMalo3.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Rodado"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Rodado"].ToString() == "Bueno") { rbBueno4.Checked = true; }
                                if (list_guias.Rows[i]["chq_Rodado"].ToString() == "Regular") { rbRegular4.Checked = true; }
                                if (list_guias.Rows[i]["chq_Rodado"].ToString() == "Malo") { rbMalo4.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Desgaste"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Desgaste"].ToString() == "Bueno") { rbBueno5.Checked = true; }
                                if (list_guias.Rows[i]["chq_Desgaste"].ToString() == "Regular") { rbRegular5.Checked = true; }
                                if (list_guias.Rows[i]["chq_Desgaste"].ToString() == "Malo") { rbMalo5.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Accesorios"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Accesorios"].ToString() == "Bueno") { rbBueno6.Checked = true; }
                                if (list_guias.Rows[i]["chq_Accesorios"].ToString() == "Regular") { rbRegular6.Checked = true; }
                                if (list_guias.Rows[i]["chq_Accesorios"].ToString() == "Malo") { rbMalo6.Checked = true; }
                            }
                            if (list_guias.Rows[i]["chq_Lubricacion"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["chq_Lubricacion"].ToString() == "Bajo") { rbBajo.Checked = true; }
                                if (list_guias.Rows[i]["chq_Lubricacion"].ToString() == "Medio") { rbMedio.Checked = true; }
                                if (list_guias.Rows[i]["chq_Lubricacion"].ToString() == "Alto") { rbAlto.Checked = true; }
                            }
                            if (list_guias.Rows[i]["imp_Pregunta1"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["imp_Pregunta1"].ToString() == "Si") { rbSi1.Checked = true; }
                                if (list_guias.Rows[i]["imp_Pregunta1"].ToString() == "No") { rbNo1.Checked = true; }
                            }
                            if (list_guias.Rows[i]["imp_Pregunta2"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["imp_Pregunta2"].ToString() == "Si") { rbSi2.Checked = true; }
                                if (list_guias.Rows[i]["imp_Pregunta2"].ToString() == "No") { rbNo2.Checked = true; }
                            }
                            if (list_guias.Rows[i]["imp_Pregunta3"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["imp_Pregunta3"].ToString() == "Si") { rbSi3.Checked = true; }
                                if (list_guias.Rows[i]["imp_Pregunta3"].ToString() == "No") { rbNo3.Checked = true; }
                            }
                            // "Si" sets a check box and "No" clears it; any other text leaves it
                            // as is.
                            if (list_guias.Rows[i]["info_Matris"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_Matris"].ToString() == "Si") { ChkTarjetaMatris.Checked = true; }
                                if (list_guias.Rows[i]["info_Matris"].ToString() == "No") { ChkTarjetaMatris.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_TechTool"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_TechTool"].ToString() == "Si") { ChkTarjetaTechTool.Checked = true; }
                                if (list_guias.Rows[i]["info_TechTool"].ToString() == "No") { ChkTarjetaTechTool.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_Assist"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_Assist"].ToString() == "Si") { ChkAssist.Checked = true; }
                                if (list_guias.Rows[i]["info_Assist"].ToString() == "No") { ChkAssist.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_CantidadAceite"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_CantidadAceite"].ToString() == "Si") { ChkMuestraAceite.Checked = true; }
                                if (list_guias.Rows[i]["info_CantidadAceite"].ToString() == "No") { ChkMuestraAceite.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_CantidadCombustible"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_CantidadCombustible"].ToString() == "Si") { ChkMuestraCombustible.Checked = true; }
                                if (list_guias.Rows[i]["info_CantidadCombustible"].ToString() == "No") { ChkMuestraCombustible.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_CheckList"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_CheckList"].ToString() == "Si") { ChkCheckList.Checked = true; }
                                if (list_guias.Rows[i]["info_CheckList"].ToString() == "No") { ChkCheckList.Checked = false; }
                            }
                            if (list_guias.Rows[i]["info_Fotos"].ToString() != "")
                            {
                                if (list_guias.Rows[i]["info_Fotos"].ToString() == "Si") { ChkFotos.Checked = true; }
                                if (list_guias.Rows[i]["info_Fotos"].ToString() == "No") { ChkFotos.Checked = false; }
                            }
                            // Obtencion de data de spinner
                            if (list_guias.Rows[i]["serv_ambiente"].ToString() != "")
                            {
                                int ambiente = int.Parse(list_guias.Rows[i]["serv_ambiente"].ToString());
                                obtenerCodigoSeleccionadoAmbiente(ambiente);
                            }
                            if (list_guias.Rows[i]["serv_aplicacion"].ToString() != "")
                            {
                                int aplicacion = int.Parse(list_guias.Rows[i]["serv_aplicacion"].ToString());
                                obtenerCodigoSeleccionadoAplicacion(aplicacion);
                            }
                            // The stored state reselects the status spinner, whose handler then
                            // sets EstadoGuia.
                            if (list_guias.Rows[i]["ot_estado"].ToString() != "")
                            {
                                int estadoguia = int.Parse(list_guias.Rows[i]["ot_estado"].ToString());
                                obtenerCodigoSeleccionadoStatus(estadoguia);
                            }
                            if (list_guias.Rows[i]["serv_Tipo"].ToString() != "")
                            {
                                int tiposervicio = int.Parse(list_guias.Rows[i]["serv_Tipo"].ToString());
                                obtenerCodigoSeleccionadoTipoServicio(tiposervicio);
                            }
                            if (list_guias.Rows[i]["serv_Grupo"].ToString() != "")
                            {
                                int gruposervicio = int.Parse(list_guias.Rows[i]["serv_Grupo"].ToString());
                                obtenerCodigoSeleccionadoGrupoServicio(gruposervicio);
                            }
                            if (list_guias.Rows[i]["serv_Subgrupo"].ToString() != "")
                            {
                                int subgruposervicio = int.Parse(list_guias.Rows[i]["serv_Subgrupo"].ToString());
                                obtenerCodigoSeleccionadoSubGrupoServicio(subgruposervicio);
                            }
                        }
                    }
                    else
                    {
                        // With no table returned, only the AFI field is set, from myAFI.
                        txtAfi.Text = myAFI;
                    }
                    return ban;
                }
                catch (Exception)
                {
                    ban = false;
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_MAESTROS);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return ban;
        }

        //Inicializa lista de equipos
        public void GetModels()
        {
            //TBT_SK_Maestros
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    // Builds the model spinner from the distinct code and name pairs of
                    // TBT_SK_MAESTROS, each shown as "code-name". The id at position 1 fills
                    // txtCodModelo, or "" when that id is 0. Errors, such as a null table, are
                    // logged and the connection is closed.
                    list_modelos = fsqlite.ExecuteCommandReturn(sqlConn, "select COD_MODELO, MOD_NOMBRE from TBT_SK_MAESTROS group by COD_MODELO,MOD_NOMBRE");
                    int i = 0;
                    this.modelos = new Modelo[list_modelos.Rows.Count];
                    for (; i < list_modelos.Rows.Count; i++)
                    {
                        modelos[i] = new Modelo();
                        Modelo modelo = new Modelo();
                        modelo.setCode(list_modelos.Rows[i]["cod_modelo"].ToString());
                        modelo.setDescription(list_modelos.Rows[i]["cod_modelo"].ToString() + "-" + list_modelos.Rows[i]["mod_nombre"].ToString());
                        modelos[i] = modelo;
                    }
                    adapter = new ModelosSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, modelos);
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnModelos = FindViewById<Spinner>(Resource.Id.spnModelos);
                    spnModelos.Adapter = adapter;

                    if (list_modelos != null)
                    {
                        // Position 1 is the second model in the list, not the first.
                        if (spnModelos.GetItemIdAtPosition(1) != 0)
                        {
                            txtCodModelo.Text = spnModelos.GetItemIdAtPosition(1).ToString();
                        }
                        else
                        {
                            txtCodModelo.Text = "";
                        }
                    }
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_MAESTROS);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }
        private int PixelsToDp(int pixels)
        {
            // Treats its argument as dp and returns pixels: ApplyDimension multiplies by the
            // screen density, so 400 at density 1.5 gives 600.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, pixels, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Returns true for large screens, meaning a width of at least 600 dp or a height of at
        /// least 976 dp. For example, a 1200 by 1920 pixel screen at density 2.0 is 600 by 960 dp
        /// and returns true because of its width.
        /// </summary>
        private bool obtenerTamano()
        {
            DisplayMetrics displayMetrics = Resources.DisplayMetrics;
            int dpWidth = ConvertPixelsToDp(displayMetrics.WidthPixels);
            int dpHeight = ConvertPixelsToDp(displayMetrics.HeightPixels);
            if (dpWidth >= 600 || dpHeight >= 976)
            {
                return true;
            }
            return false;
        }
        private int ConvertPixelsToDp(float pixelValue)
        {
            // Divides by the density and truncates the result. For example, 1080 pixels at density
            // 2.625 give 411 dp.
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }


        //Codigo creativo
        #region
        //Carga de estados
        public void GetStatusList()
        {
            // Fills the status spinner from WTC_CODIGOS and attaches SelectedItemStatus. Each item
            // holds its Codigo and shows "Codigo-Descripcion". A null table throws on Rows; the
            // error is logged and the spinner stays without an adapter.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_estados = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_CODIGOS");
                    int i = 0;
                    this.estados = new Estado[list_estados.Rows.Count];
                    for (; i < list_estados.Rows.Count; i++)
                    {
                        estados[i] = new Estado();
                        Estado estado = new Estado();
                        estado.setCode(list_estados.Rows[i]["Codigo"].ToString());
                        estado.setDescription(list_estados.Rows[i]["Codigo"].ToString() + "-" + list_estados.Rows[i]["Descripcion"].ToString());
                        estados[i] = estado;
                    }
                    adapterEstados = new StatesSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, estados);
                    adapterEstados.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    statusSpn = FindViewById<Spinner>(Resource.Id.statusSpn);
                    statusSpn.Adapter = adapterEstados;
                    // Selecting a status only records its code. Nothing is saved until btnGuardar
                    // or the pause menu runs.
                    statusSpn.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemStatus);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        /// <summary>
        /// Stores the position and the code of the chosen status in EstadoGuia. A spinner also
        /// reports its initial item, so EstadoGuia is set once the list shows, even without user
        /// action. Errors are ignored.
        /// </summary>
        private void SelectedItemStatus(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionEstados = e.Position;
                Estado selectedState = adapterEstados.getItem(e.Position);
                string myC = selectedState.getCode();
                EstadoGuia = myC;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns the word of the checked button, or "" when none is checked, which
        /// validaFormulario treats as unanswered. If several buttons are checked, the later one
        /// wins.
        /// </summary>
        private string getCheckInicial(RadioButton radio1, RadioButton radio2, RadioButton radio3)
        {
            string myb = "";
            if (radio1.Checked)
            {
                myb = "Bueno";
            }
            if (radio2.Checked)
            {
                myb = "Regular";
            }
            if (radio3.Checked)
            {
                myb = "Malo";
            }
            return myb;
        }


        /// <summary>
        /// Same pattern for the lubrication level, returning "Bajo", "Medio", "Alto" or "".
        /// </summary>
        private string getCheckLubricante(RadioButton radio1, RadioButton radio2, RadioButton radio3)
        {
            string myb = "";
            if (radio1.Checked)
            {
                myb = "Bajo";
            }
            if (radio2.Checked)
            {
                myb = "Medio";
            }
            if (radio3.Checked)
            {
                myb = "Alto";
            }
            return myb;
        }

        /// <summary>
        /// Same pattern for the yes-or-no questions, returning "Si", "No" or "".
        /// </summary>
        private string getCheckAmbientales(RadioButton radio1, RadioButton radio2)
        {
            string myb = "";
            if (radio1.Checked)
            {
                myb = "Si";
            }
            if (radio2.Checked)
            {
                myb = "No";
            }
            return myb;
        }

        /// <summary>
        /// Never returns empty: an unchecked box gives "No".
        /// </summary>
        private string getCheckInformacion(CheckBox check)
        {
            string myc = "";
            if (check.Checked)
            {
                myc = "Si";
            }
            else
            {
                myc = "No";
            }
            return myc;
        }



        //Funcion que se encarga de guardar todos los datos obtenidos en esta pantalla
        private bool GuardarDatos(bool botonGuardar, string estadoguia)
        {
            // Collects every form value into two 43-entry arrays whose positions must match, value
            // to parameter name, then updates the visit. Only a successful full save, with
            // botonGuardar true, queues the "IVT" and "END" records and opens the work list; a
            // pause ignores the update result. Once the try block is entered, the finally block
            // closes the connection and sends the queued messages.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            bool mydato = fsqlite.ExistDataBase(dataBaseName);
            bool ban = false;

            if (mydato)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
            }

            try
            {
                //Parte de datos de visita a terreno
                string ot = this.txtNumeroOT.Text.ToString();
                string horometro = this.txtHorometroReal.Text.ToString();
                string odometro = this.txtOdometroReal.Text.ToString();
                string mastil = this.txtMastil.Text.ToString();
                string alturaMastil = this.txtAlturaMastil.Text.ToString();
                string serieMastil = this.txtSerieMastil.Text.ToString();
                string observacionesAd = this.txtObservacionesAdicionales.Text.ToString();
                // Spare parts are stored as one text built by retornaRepuestos; lubricants are
                // stored as "".
                string repuestos = retornaRepuestos();
                string lubricantes = "";
                string cliente = this.txtDescripcionCliente.Text.ToString();
                string falla = this.txtEvaluacionFalla.Text.ToString();
                string trabajos = this.txtTrabajosRealizados.Text.ToString();
                string observaciones = this.txtObservaciones.Text.ToString();
                string nombreFirma = this.txtNombreFirma.Text.ToString();
                string rutFirma = this.txtRutFirma.Text.ToString();
                string cargoFirma = this.txtCargoFirma.Text.ToString();
                string observacionesFinales = this.txtObservacionesFinalCliente.Text.ToString();
                //spinners
                string st_TipoServicio = CodigoTipoServicio;
                string st_GrupoServicio = CodigoGrupoServicio;
                string st_SubGrupoServicio = CodigoSubGrupoServicio;
                string st_Ambiente = CodigoAmbiente;
                string st_Aplicacion = CodigoAplicacion;
                //check list
                string mychk1 = getCheckInicial(rbBueno1, rbRegular1, rbMalo1);
                string mychk2 = getCheckInicial(rbBueno2, rbRegular2, rbMalo2);
                string mychk3 = getCheckInicial(rbBueno3, rbRegular3, rbMalo3);
                string mychk4 = getCheckInicial(rbBueno4, rbRegular4, rbMalo4);
                string mychk5 = getCheckInicial(rbBueno5, rbRegular5, rbMalo5);
                string mychk6 = getCheckInicial(rbBueno6, rbRegular6, rbMalo6);
                string mychk7 = getCheckLubricante(rbBajo, rbMedio, rbAlto);
                string mychk8 = getCheckAmbientales(rbSi1, rbNo1);
                string mychk9 = getCheckAmbientales(rbSi2, rbNo2);
                string mychk10 = getCheckAmbientales(rbSi3, rbNo3);
                //parte de fecha
                string fechaFin = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                //parte de estados
                string estadoActividad = estadoguia.ToString();
                //Checkbox
                string mychkbox1 = getCheckInformacion(ChkTarjetaMatris);
                string mychkbox2 = getCheckInformacion(ChkTarjetaTechTool);
                string mychkbox3 = getCheckInformacion(ChkAssist);
                string mychkbox4 = getCheckInformacion(ChkMuestraAceite);
                string mychkbox5 = getCheckInformacion(ChkMuestraCombustible);
                string mychkbox6 = getCheckInformacion(ChkCheckList);
                string mychkbox7 = getCheckInformacion(ChkFotos);
                //---------------------------------------------------
                if (latitud == null) { latitud = ""; }
                if (longitud == null) { longitud = ""; }
                // Keep this array and data_struct in the same order. Adding a value to one without
                // the other shifts every later parameter.
                string[] data = new string[] { ot, horometro, odometro, mastil, alturaMastil, serieMastil,
                observacionesAd, repuestos, lubricantes, mychkbox1, mychkbox2, mychkbox3, mychkbox4, mychkbox5,mychkbox6,mychkbox7,
                cliente, falla, trabajos, observaciones, mychk1, mychk2, mychk3, mychk4, mychk5, mychk6, mychk7, mychk8, mychk9, mychk10, nombreFirma, rutFirma, cargoFirma,
                observacionesFinales, st_TipoServicio, st_GrupoServicio, st_SubGrupoServicio,st_Ambiente,st_Aplicacion,estadoActividad,
                latitud, longitud,fechaFin};
                string[] data_struct = new string[] { "@ot_Numero", "@HorometroReal", "@OdometroReal", "@Mastil", "@AlturaMastil", "@SerieMastil", "@ObservacionesAdicionales", "@listaRepuestos",
                "@listaLubricantes", "@TarjetaMatris", "@TarjetaTechTool", "@Assist", "@MuestraAceite", "@MuestraCombustible", "@CheckList", "@Fotos",
                "@DescripcionCliente", "@EvaluacionFalla", "@TrabajosRealizados", "@Observaciones", "@chq_Aspecto",
                "@chq_Pintura", "@chq_Neumaticos", "@chq_Rodado", "@chq_Desgaste", "@chq_Accesorios", "@chq_Lubricacion",
                "@imp_Pregunta1", "@imp_Pregunta2", "@imp_Pregunta3", "@NombreFirma", "@RutFirma", "@CargoFirma",
                "@fin_observaciones", "@tipoServicio", "@grupoServico", "@subGrupoServicio","@Ambiente","@Aplicacion",
                "@Estado", "@latitud", "@longitud", "@FechaFin"};

                string msg = "";
                // true is the full save from btnGuardar; false is the pause sent from the share
                // menu.
                if (botonGuardar)
                {
                    ban = retail.UpdateIVT(sqlConn, data, data_struct);
                    msg = "Datos Ingresados Correctamente.";
                }
                else
                {
                    // The pause result is not stored, so ban stays false.
                    retail.UpdatePausaIVT(sqlConn, data, data_struct);
                    msg = "Datos Ingresados Correctamente.";
                }
                if (ban)
                {
                    //Registrar actualizacion de OT para envio al server futuro
                    retail.InsertaData(sqlConn, data, data_struct, "TBT_OUT", "IVT");
                    showDialogResponse(msg, "Tarea Realizada");
                    //Termino de la pantalla
                    string guia = ot;
                    // The END record closes the activity for the order with code "99", Activo "0"
                    // and the last coordinates. DesactivaActividad applies it locally, and it is
                    // also queued in TBT_OUT.
                    string codigo = "99";
                    string fechaIngreso = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    string activo = "0";
                    string[] info = new string[] { guia, codigo, fechaIngreso, activo, latitud, longitud };
                    string[] info_struct = new string[] { "@ot_numero", "@codigo", "@Fecha_ingreso", "@Activo", "@latitud", "@longitud" };
                    retail.DesactivaActividad(sqlConn, info, info_struct);
                    retail.InsertaData(sqlConn, info, info_struct, "TBT_OUT", "END");
                    //Fin
                    Intent ListaTrabajos = new Intent(this, typeof(lista_Trabajos));
                    StartActivity(ListaTrabajos);
                    Finish();
                }
                else if (estadoActividad != "43")
                {
                    // Shown on a failed save or pause unless the state is "43", which is the state
                    // the pause menu sends.
                    showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                }
                return ban;
            }
            catch (Exception e)
            {
                // The full exception text is shown to the user before the error is logged.
                showDialogResponse(e.ToString(), "Error");
                new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME_VTERRENO);
            }
            finally
            {
                fsqlite.CloseConection(sqlConn);
                envioDatos.EnviarListaMensajes(idMobile, this);
            }
            return ban;
        }
        //Busqueda de tipo de servicio
        public void GetServiceTypeList()
        {
            // Fills the service-type spinner from TBT_SK_TIPO_SERVICIO with "Codigo-Descripcion"
            // items and attaches the handler that reloads the groups. Errors are logged.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_TipoServicio = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_TIPO_SERVICIO");
                    int i = 0;
                    this.tipoServicio = new TipoServicio[list_TipoServicio.Rows.Count];
                    for (; i < list_TipoServicio.Rows.Count; i++)
                    {
                        tipoServicio[i] = new TipoServicio();
                        TipoServicio estado = new TipoServicio();
                        estado.setCode(list_TipoServicio.Rows[i]["Codigo"].ToString());
                        estado.setDescription(list_TipoServicio.Rows[i]["Codigo"].ToString() + "-" + list_TipoServicio.Rows[i]["Descripcion"].ToString());
                        tipoServicio[i] = estado;
                    }
                    adapterTipoServicio = new ServicesTypeSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, tipoServicio);
                    adapterTipoServicio.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnTipoServicio = FindViewById<Spinner>(Resource.Id.spnTipoServicio);
                    spnTipoServicio.Adapter = adapterTipoServicio;
                    spnTipoServicio.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemServiceType);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        /// <summary>
        /// Records the chosen type code and reloads the group list for it. The group list in turn
        /// reloads the subgroups when a group is reported, which keeps the three spinners
        /// consistent.
        /// </summary>
        private void SelectedItemServiceType(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionTipoServicio = e.Position;
                TipoServicio selectedState = adapterTipoServicio.getItem(e.Position);
                string myC = selectedState.getCode();
                CodigoTipoServicio = myC;
                GetGroupServiceList(CodigoTipoServicio);
            }
            catch
            {

            }
        }
        //Busqueda de grupo de servicio
        public void GetGroupServiceList(string codigoServicio = "1")
        {
            // Lists the service groups of one service type, replaces the group spinner's adapter
            // and adds SelectedItemGruopService. The default "1" is used by the first load in
            // InicializaElementos.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_GrupoServicio = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_GRUPO_SERVICIO WHERE TIPO_SERVICIO = '" + escaparSql(codigoServicio) + "'");
                    int i = 0;
                    this.grupoServicio = new GrupoServicio[list_GrupoServicio.Rows.Count];
                    for (; i < list_GrupoServicio.Rows.Count; i++)
                    {
                        grupoServicio[i] = new GrupoServicio();
                        GrupoServicio grupo = new GrupoServicio();
                        grupo.setCode(list_GrupoServicio.Rows[i]["Codigo"].ToString());
                        grupo.setDescription(list_GrupoServicio.Rows[i]["Codigo"].ToString() + "-" + list_GrupoServicio.Rows[i]["Descripcion"].ToString());
                        grupoServicio[i] = grupo;
                    }
                    adapterGrupoServicio = new ServiceGroupSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, grupoServicio);
                    adapterGrupoServicio.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnGrupoServicio = FindViewById<Spinner>(Resource.Id.spnGrupoServicio);
                    spnGrupoServicio.Adapter = adapterGrupoServicio;
                    spnGrupoServicio.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemGruopService);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        private void SelectedItemGruopService(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionGrupoServicio = e.Position;
                GrupoServicio selectedState = adapterGrupoServicio.getItem(e.Position);
                string myC = selectedState.getCode();
                CodigoGrupoServicio = myC;
                // Reloads the subgroups for the chosen group code.
                GetSubGroupServiceList(CodigoGrupoServicio);
            }
            catch
            {

            }
        }

        //Busqueda de subgrupo de servicio
        public void GetSubGroupServiceList(string codigoGrupo = "1")
        {
            // Lists the subgroups of one group. When the query returns null, a single "99 -
            // General" item is offered. A table with no rows gives an empty spinner instead.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_SubGrupoServicio = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_SUBGRUPO_SERVICIO WHERE GRUPO_SERVICIO = '" + escaparSql(codigoGrupo) + "'");
                    if (list_SubGrupoServicio != null)
                    {
                        int i = 0;
                        this.subGrupoServicio = new SubGrupoServicio[list_SubGrupoServicio.Rows.Count];
                        for (; i < list_SubGrupoServicio.Rows.Count; i++)
                        {
                            subGrupoServicio[i] = new SubGrupoServicio();
                            SubGrupoServicio grupo = new SubGrupoServicio();
                            grupo.setCode(list_SubGrupoServicio.Rows[i]["Codigo"].ToString());
                            grupo.setDescription(list_SubGrupoServicio.Rows[i]["Codigo"].ToString() + "-" + list_SubGrupoServicio.Rows[i]["Descripcion"].ToString());
                            subGrupoServicio[i] = grupo;
                        }
                    }
                    else
                    {
                        // Fallback used when the subgroup query returns no table.
                        int i = 0;
                        this.subGrupoServicio = new SubGrupoServicio[1];
                        subGrupoServicio[i] = new SubGrupoServicio();
                        SubGrupoServicio grupo = new SubGrupoServicio();
                        grupo.setCode("99");
                        grupo.setDescription("99 - General");
                        subGrupoServicio[i] = grupo;
                    }
                    adapterSubGrupoServicio = new ServiceSubGroupSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, subGrupoServicio);
                    adapterSubGrupoServicio.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnSubGrupoServicio = FindViewById<Spinner>(Resource.Id.spnSubGrupoServicio);
                    spnSubGrupoServicio.Adapter = adapterSubGrupoServicio;
                    spnSubGrupoServicio.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemSubGruopService);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        /// <summary>
        /// Stores the chosen subgroup code for saving; errors are ignored.
        /// </summary>
        private void SelectedItemSubGruopService(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionSubGrupoServicio = e.Position;
                SubGrupoServicio selectedState = adapterSubGrupoServicio.getItem(e.Position);
                string myC = selectedState.getCode();
                CodigoSubGrupoServicio = myC;
            }
            catch
            {

            }

        }

        //Funcion que retorna todos los repuestos
        private string retornaRepuestos()
        {
            // Joins the non-header parts as "installed-description-old serial-new serial;"
            // entries. For example, a part with check true, description Filtro and serials 10 and
            // 0 gives "True-Filtro-10-0;". No list, or no parts, gives "".
            string myb = "";
            if (adapterRepuestos != null)
            {
                for (int i = 0; i < adapterRepuestos.Count(); i++)
                {
                    if (!adapterRepuestos[i].getIsGroupHeader())
                    {
                        // Group header rows only separate the display and are left out.
                        myb = myb + (adapterRepuestos[i].getCheck().ToString()) + "-" + adapterRepuestos[i].descripcion + "-" + adapterRepuestos[i].serieAntiguo + "-" + adapterRepuestos[i].serieNueva + ";";
                    }
                }
            }
            return myb;
        }

        //Actualizar repuestos en la base de datos interna, porque como la data es estatica en visita a terreno no reutilizamos tabla OTs_Detalles
        private void guardarRepuestos()
        {
            // Writes each non-header part's installed flag and serials back to TBT_SK_REPUESTOS
            // for the current order, matched by order number and description. Each part opens and
            // closes its own connection and sends the queued messages. Errors are swallowed, so
            // one failed part does not stop the others.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            bool mydato = fsqlite.ExistDataBase(dataBaseName);
            if (adapterRepuestos != null)
            {
                for (int i = 0; i < adapterRepuestos.Count(); i++)
                {
                    if (!adapterRepuestos[i].getIsGroupHeader())
                    {
                        if (mydato)
                        {
                            sqlConn = fsqlite.OpenConection(dataBaseName);
                        }
                        try
                        {
                            string gu = guia;
                            string chk = adapterRepuestos[i].getCheck().ToString();
                            string desc = adapterRepuestos[i].descripcion;
                            string seriea = adapterRepuestos[i].serieAntiguo;
                            string serien = adapterRepuestos[i].serieNueva;
                            string[] dato = new string[] { gu, desc, chk, seriea, serien };
                            string[] dato_struct = new string[] { "@ot_numero", "@descripcion", "@instalado", "@serieAntigua", "@serieNueva" };
                            retail.updateRepuestos(sqlConn, dato, dato_struct);
                        }
                        catch (Exception e)
                        {

                        }
                        finally
                        {
                            fsqlite.CloseConection(sqlConn);
                            envioDatos.EnviarListaMensajes(idMobile, this);
                        }
                    }
                }
            }
        }


        //remplazo de data en items comboboxes
        public void obtenerCodigoSeleccionadoStatus(int posicion)
        {
            // Selects the status item whose code equals the given number written as text; 0 means
            // there is nothing to select. Every match is selected in turn, so the last match wins.
            // A code stored with a leading zero, such as "07", does not match 7. Errors, such as a
            // spinner that was never filled, are ignored.
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < statusSpn.Count; i++)
                    {
                        // Indexes the code array by spinner position, so the array and the
                        // spinner's items must come from the same load.
                        if (estados[i].getCode() == posicion.ToString())
                        {
                            statusSpn.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }
        /// <summary>
        /// Same lookup for the service-type spinner. Selecting a type also reloads the group list
        /// through its handler.
        /// </summary>
        public void obtenerCodigoSeleccionadoTipoServicio(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < spnTipoServicio.Count; i++)
                    {
                        if (tipoServicio[i].getCode() == posicion.ToString())
                        {
                            spnTipoServicio.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }
        /// <summary>
        /// Same lookup for the group spinner, searching the groups of the type that is currently
        /// loaded.
        /// </summary>
        public void obtenerCodigoSeleccionadoGrupoServicio(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < spnGrupoServicio.Count; i++)
                    {
                        if (grupoServicio[i].getCode() == posicion.ToString())
                        {
                            spnGrupoServicio.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }
        /// <summary>
        /// Same lookup for the subgroup spinner.
        /// </summary>
        public void obtenerCodigoSeleccionadoSubGrupoServicio(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < spnSubGrupoServicio.Count; i++)
                    {
                        if (subGrupoServicio[i].getCode() == posicion.ToString())
                        {
                            spnSubGrupoServicio.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }
        /// <summary>
        /// Same lookup for the environment spinner.
        /// </summary>
        public void obtenerCodigoSeleccionadoAmbiente(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < spnAmbiente.Count; i++)
                    {
                        if (ambiente[i].getCode() == posicion.ToString())
                        {
                            spnAmbiente.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }
        /// <summary>
        /// Same lookup for the application spinner.
        /// </summary>
        public void obtenerCodigoSeleccionadoAplicacion(int posicion)
        {
            try
            {
                if (posicion != 0)
                {
                    for (int i = 0; i < spnAplicacion.Count; i++)
                    {
                        if (aplication[i].getCode() == posicion.ToString())
                        {
                            spnAplicacion.SetSelection(i);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var message = e.Message;
            }
        }

        //busqueda de data de ambientes
        public void GetAmbientList()
        {
            // Fills the environment spinner from TBT_SK_AMBIENTE with "Codigo-Descripcion" items
            // and attaches its handler. Errors are logged.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_ambients = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_AMBIENTE");
                    int i = 0;
                    this.ambiente = new Ambiente[list_ambients.Rows.Count];
                    for (; i < list_ambients.Rows.Count; i++)
                    {
                        ambiente[i] = new Ambiente();
                        Ambiente grupo = new Ambiente();
                        grupo.setCode(list_ambients.Rows[i]["Codigo"].ToString());
                        grupo.setDescription(list_ambients.Rows[i]["Codigo"].ToString() + "-" + list_ambients.Rows[i]["Descripcion"].ToString());
                        ambiente[i] = grupo;
                    }
                    adapterAmbiente = new AmbientSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, ambiente);
                    adapterAmbiente.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnAmbiente = FindViewById<Spinner>(Resource.Id.spnAmbiente);
                    spnAmbiente.Adapter = adapterAmbiente;
                    spnAmbiente.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemAmbientsList);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        /// <summary>
        /// Stores the chosen environment code for saving and for the intent hand-off.
        /// </summary>
        private void SelectedItemAmbientsList(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionAmbient = e.Position;
                Ambiente selectedState = adapterAmbiente.getItem(e.Position);
                string myC = selectedState.getCode();
                CodigoAmbiente = myC;
            }
            catch
            {

            }

        }
        //busqueda de la data de aplicacion
        public void GetAplicationsList()
        {
            // Fills the application spinner from TBT_SK_APLICACION in the same way.
            fsqlite = new ParserSQL.FunctionSqLite();
            retail = new ParserSQL.Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_aplications = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_APLICACION");
                    int i = 0;
                    this.aplication = new Aplicacion[list_aplications.Rows.Count];
                    for (; i < list_aplications.Rows.Count; i++)
                    {
                        aplication[i] = new Aplicacion();
                        Aplicacion grupo = new Aplicacion();
                        grupo.setCode(list_aplications.Rows[i]["Codigo"].ToString());
                        grupo.setDescription(list_aplications.Rows[i]["Codigo"].ToString() + "-" + list_aplications.Rows[i]["Descripcion"].ToString());
                        aplication[i] = grupo;
                    }
                    adapterAplicaciones = new AplicationSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, aplication);
                    adapterAplicaciones.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnAplicacion = FindViewById<Spinner>(Resource.Id.spnAplicacion);
                    spnAplicacion.Adapter = adapterAplicaciones;
                    spnAplicacion.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedItemAplicationsList);
                    return;
                }
                catch (Exception e)
                {
                    new LogInterno().ingresarError(Errores.CREAR_TABLA_INFORME);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }

            }
        }
        /// <summary>
        /// Stores the chosen application code.
        /// </summary>
        private void SelectedItemAplicationsList(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionAplication = e.Position;
                Aplicacion selectedState = adapterAplicaciones.getItem(e.Position);
                string myC = selectedState.getCode();
                CodigoAplicacion = myC;
            }
            catch
            {

            }

        }
        #endregion
        #region CODIGO REPUESTOS
        /// <summary>
        /// Highlights the tapped part row, keeps the part in repuestoSeleccionado and opens the
        /// DialogRepuestos layout to edit its serials. Aceptar and Cancelar are wired to the
        /// handlers below. Errors are swallowed.
        /// </summary>
        private void RepuestosListView_itemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Hago brillar la vista elegida
                colocarHover(e.View);
                // Guardo en una variable el tipo al que fue apretado
                var listView = sender as ListView;
                // Guardo la posicion elegida para luego realizar algo
                repuestoSeleccionado = ((RepuestosListView)listView.Adapter).getLugar(e.Position);
                // Se guarda el numero de tipo
                if (repuestoSeleccionado != null)
                {
                    string serieA = repuestoSeleccionado.serieAntiguo;
                    string serieN = repuestoSeleccionado.serieNueva;
                }
                //Apertura de dialogo
                View view = LayoutInflater.Inflate(Resource.Layout.DialogRepuestos, null);

                // These fields are bound from the freshly inflated dialog view, and
                // btnAceptarR_Click reads the serials from them.
                txtSerieAntiguaR = view.FindViewById<EditText>(Resource.Id.txtSerieAntiguaR);
                txtSerieNuevoR = view.FindViewById<EditText>(Resource.Id.txtSerieNuevoR);
                btnAceptarR = view.FindViewById<Button>(Resource.Id.btnAceptarR);
                btnCancelarR = view.FindViewById<Button>(Resource.Id.btnCancelarR);
                builder = new AlertDialog.Builder(this);
                btnAceptarR.Click += btnAceptarR_Click;
                btnCancelarR.Click += btnCancelarR_Click;
                builder.SetView(view);
                dialogoEditar = builder.Show();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Closes the edit dialog without changing the part.
        /// </summary>
        private void btnCancelarR_Click(object sender, EventArgs e)
        {
            dialogoEditar.Dismiss();
        }
        //Metodo encargado de realizar el brillo en la vista
        private void colocarHover(View view)
        {
            //Limpio los seleccionados anteriormente
            var vista = view as LinearLayout;
            // Resets every visible row of the parent list to the base color, then marks the tapped
            // row. Rows that are not on screen are not children of the list and are not touched.
            var listView = vista.Parent as ListView;
            for (int i = 0; i < listView.ChildCount; i++)
            {
                var linearPadre = listView.GetChildAt(i) as LinearLayout;
                // Each row is cast to LinearLayout and given the base color before one row is
                // marked.
                linearPadre.SetBackgroundResource(Resource.Color.anaranjadoprincipal);
            }
            vista.SetBackgroundResource(Resource.Drawable.btnEstadot);
        }
        /// <summary>
        /// Takes the serials typed in the edit dialog and stores them, with the current order
        /// number, in the part at itemEditPosicion. Errors are logged.
        /// </summary>
        private void btnAceptarR_Click(object sender, EventArgs e)
        {
            try
            {
                txtSerieAntigua = dialogoEditar.FindViewById<EditText>(Resource.Id.txtSerieAntigua);
                txtSerieNuevo = dialogoEditar.FindViewById<EditText>(Resource.Id.txtSerieNuevo);
                // Blank fields found in the dialog under these ids are set to "0".
                if (this.txtSerieAntigua.Text.ToString() == "")
                {
                    this.txtSerieAntigua.Text = "0";
                }
                if (this.txtSerieNuevo.Text.ToString() == "")
                {
                    this.txtSerieNuevo.Text = "0";
                }
                adapterRepuestos[itemEditPosicion].ot_numero = this.guia;
                adapterRepuestos[itemEditPosicion].serieAntiguo = this.txtSerieAntiguaR.Text.ToString();
                adapterRepuestos[itemEditPosicion].serieNueva = this.txtSerieNuevoR.Text.ToString();
                // Reassigning the same adapter makes the list redraw its rows with the new
                // serials.
                RepuestosListView.Adapter = RepuestosAdapter;
                dialogoEditar.Dismiss();
            }
            catch (Exception f)
            {
                Log.Error("lvProductos_itemClick/Producto", f.Message.ToString());
            }

        }
        #endregion
    }
}
