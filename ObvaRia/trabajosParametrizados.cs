/*
 * Lets a technician pick a parametrized job from a local SQLite table, enter a cause and a
 * measure, and store them against the AFI value received from the calling screen. OnCreate reads
 * the intent extras, fills the spinner from TBT_SK_TRABAJOS_PARAMETRIZADOS, and sets up a location
 * client whose callbacks keep latitud, longitud and Alt current. Saving inserts one row and
 * triggers sending of queued messages. On success it returns to InformeVisitaTerreno with the
 * extras passed back, and cancelling returns the same way without inserting.
 */
using System;
using System.Data;
using Android.Graphics;


using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;


using Mono.Data.Sqlite;
using Org.Json;


using ZXing;
using ZXing.Mobile;
using ParserSQL;


using Android.Speech.Tts;
using ConeccionesExternas;
using SearchableSpinner;
using System.Linq;

using System.IO;
using ImageProcessing;



using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Runtime;
using Java.IO;
using Android.Graphics.Drawables;
using CrossCutting;
using BusinessEntities;
using BusinessLayer;
using Java.Util;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObvaRia
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity, so OnCreate
    /// does not run again on rotation and the loaded spinner, typed text and fields stay as they
    /// are.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Trabajo Parametrizado", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class trabajosParametrizados : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener,Android.Gms.Location.ILocationListener,TextToSpeech.IOnInitListener
    {
        #region Objetos
        private FunctionSqLite fsqlite;
        private Retail retail ;
        private SqliteConnection sqlConn;
        private string path = "";

        /// <summary>
        /// While true, OnConnected asks for periodic location updates after reading the last known
        /// position.
        /// </summary>
        private bool mUpdatesRequested = true;
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        /// <summary>
        /// Rows from the last spinner load; SaveItemChanges reads the ID of the selected job from
        /// here by spinner position.
        /// </summary>
        private DataTable list_trabajos;

        private string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        /// <summary>
        /// Built in the same order as the list_trabajos rows, so index i in both refers to the same
        /// job.
        /// </summary>
        TrabajoParametrizado[] trabajoParametrizado;
        TrabajoParametrizadoAdapter adapterTrabajos;
        public TextToSpeech SpeechText { get; set; }
        private EditText txtCausa, txtMedida;
        private Button btnGuardar, btnCancelar;
        private Spinner spnTrabajoParametrizado;
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();
  

        #endregion

        #region Contructor
        #endregion

        #region metodos
        /// <summary>
        /// Database name passed to every FunctionSqLite call in this activity.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        private static readonly int CODIGO_FOTO = 10;
        private string guia;
        string TipoTarea, AFI, Cod_tec, Horometro, Operador, DañosCliente, DanosCliente, Observaciones,
               NombreFirma, CargoFirma, SinFirma, Lubricacion, Desgaste, Neumatico, Lat, Lon, Fecha, Vista, Evaluacion, Cliente,
               Modelo, Hhs, UltimoMP, MP, PPT, Q1, Q2, Q3, NumReclamo, InFecha, Sucursal, NumIVT, Repuestos, Falla, Causa, Medida, Faena,
               paginaAnterior;
        private LocationManager _locationManager;  
        private string latitud, longitud, Alt, _filename;
        private Android.App.ActionBar bar;
        ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already shown the GPS warning, so the OnResume that follows
        /// OnCreate does not show it a second time.
        /// </summary>
        bool iniciado = false;
        /// <summary>
        /// posicionEstados holds the last spinner position reported by
        /// SelectedTrabajoParametrizado.
        /// </summary>
        int posicionEstados, posicionParentescos;

        ISharedPreferences preferencias;
        /// <summary>
        /// Device id read from preferences in OnCreate and passed to EnviarListaMensajes after each
        /// save attempt.
        /// </summary>
        string idMobile;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        AlertDialog dialogoEditar;
        Android.Locations.Location _currentLocation;
        bool seActualiza = false;
        Java.IO.File archivo;
        Java.IO.File carpeta;
        bool puedeHablar;
        BroadcastHablar hablar;
        #endregion

        #region Eventos
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.layout_trabajo_pramatrizado);
            // InicializaElementos already calls cargaBundle and loads the spinner, so the extras
            // are read twice. The second read gives the same values because the intent has not
            // changed in between.
            InicializaElementos();
            InicializaGPS();
            cargaBundle();

            preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            // Keeps the soft keyboard hidden when the screen opens until the user taps a field.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }
        private void InicializaElementos()
        {
            txtCausa = FindViewById<EditText>(Resource.Id.txtCausaTrabajo);
            txtMedida = FindViewById<EditText>(Resource.Id.txtMedidaTrabajo);

            btnGuardar  = FindViewById<Button>(Resource.Id.btnGuardarTrabajo);
            btnCancelar = FindViewById<Button>(Resource.Id.btnCancelarTrabajo);

            btnGuardar.Click += btnGuardar_Click;
            btnCancelar.Click += btnCancelar_Click;

            // Extras are read before the spinner is filled; AFI, which is saved as the guide
            // number, comes from here.
            cargaBundle();
            GetTrabajosParametrizados();

        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            
            return base.OnCreateOptionsMenu(menu);
        }
        private void InicializaGPS()
        {
            _locationManager =  (LocationManager)GetSystemService(LocationService);
            // The warning is shown only when the GPS provider is off; the location client is
            // created either way.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            // High accuracy, updates roughly every 5000 ms and never closer than 1000 ms apart.
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }


        /// <summary>
        /// Shows a dialog with a single Aceptar button that dismisses it; the title defaults to
        /// empty.
        /// </summary>
        private void showDialogResponse(string message, string title = "")
        {
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) => {
                _alertDialog.Dismiss();
            });
            _alertDialog.Show();
        }
        /// <summary>
        /// Returning null from both map adapter methods leaves the map's default info window in
        /// use.
        /// </summary>
        public View GetInfoContents(Android.Gms.Maps.Model.Marker p0)
        {
            return null;
        }

        public View GetInfoWindow(Android.Gms.Maps.Model.Marker p0)
        {
            return null;
        }

        public void OnConnected(Bundle p0)
        {            
            var lastLocation = mLocationClient.LastLocation;
            
            // With no known fix yet, latitude and longitude become empty strings while Alt keeps
            // its previous value.
            if (lastLocation == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // Commas are turned into dots so that a locale with a comma decimal separator
                // still yields "-33.45" rather than "-33,45".
                latitud = lastLocation.Latitude.ToString().Replace(',', '.');
                longitud = lastLocation.Longitude.ToString().Replace(',', '.');
                Alt = lastLocation.Altitude.ToString().Replace(',', '.');
            }
            if (mUpdatesRequested)
            {
                // Updates are delivered to OnLocationChanged on this activity.
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {
            
        }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }
        public void OnLocationChanged(Android.Locations.Location location)
        {
            
            // Each update overwrites the three fields, using the same comma-to-dot formatting as
            // OnConnected.
            latitud = location.Latitude.ToString().Replace(',', '.');
            longitud = location.Longitude.ToString().Replace(',', '.');
            Alt = location.Altitude.ToString().Replace(',', '.');

        }
        public void OnInit([GeneratedEnum] Android.Speech.Tts.OperationResult status)
        {
            
        }

        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }
        protected override void OnResume()
        {
            base.OnResume();

            _locationManager = (LocationManager)GetSystemService(LocationService);
            // If GPS was on at creation, iniciado stays false and every resume with GPS off shows
            // the warning. If GPS was off at creation, no resume shows it.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                if (iniciado == false)
                {
                    showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
                }
            }



        }
        protected override void OnPause()
        {

            base.OnPause();
            // Unregistering a receiver that is not registered throws; the exception is caught and
            // discarded so that OnPause always completes.
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (Exception e)
            {
                string mensaje = e.Message;

            }
        }
        public void GetTrabajosParametrizados()
        {
            int i = 0;

            fsqlite = new FunctionSqLite();
            retail = new Retail();

            bool existeBD;
            // Without the database file nothing is loaded, and list_trabajos and the spinner
            // adapter stay unset.
            existeBD = fsqlite.ExistDataBase(dataBaseName);
            if (existeBD)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    list_trabajos = fsqlite.ExecuteCommandReturn(sqlConn, "select * from TBT_SK_TRABAJOS_PARAMETRIZADOS");

                    // One spinner entry per table row, in the same order.
                    trabajoParametrizado = new TrabajoParametrizado[list_trabajos.Rows.Count];

                    while (i < list_trabajos.Rows.Count)
                    {
                        trabajoParametrizado[i] = new TrabajoParametrizado();
                        TrabajoParametrizado val = new TrabajoParametrizado();
                        val.setCode(list_trabajos.Rows[i]["ID"].ToString());
                        // The spinner text joins ID and global_servicio with a dash, so ID 12 with
                        // service "Service" shows "12-Service".
                        val.setDescription(list_trabajos.Rows[i]["ID"].ToString() + "-" + list_trabajos.Rows[i]["global_servicio"].ToString());

                        trabajoParametrizado[i] = val;
                        i++;
                    }

                    adapterTrabajos = new TrabajoParametrizadoAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, trabajoParametrizado);
                    adapterTrabajos.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnTrabajoParametrizado = FindViewById<Spinner>(Resource.Id.cmbTrabajoParametrizado);
                    spnTrabajoParametrizado.Adapter = adapterTrabajos;
                    // Selecting an item only records its position; the ID to save is read from
                    // list_trabajos in SaveItemChanges.
                    spnTrabajoParametrizado.ItemSelected += SelectedTrabajoParametrizado;

                }
                catch (Exception error)
                {
                    // Any failure while reading or binding is logged as a query error, and the
                    // connection is closed in finally either way.
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.querysqlerror);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        private void SaveItemChanges()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            string causa = txtCausa.Text.ToString();
            string medida = txtMedida.Text.ToString();
            // SelectedItemPosition indexes list_trabajos directly, which relies on the spinner
            // holding one item per row in row order.
            string trabajoParametrizado = list_trabajos.Rows[spnTrabajoParametrizado.SelectedItemPosition]["ID"].ToString();
            string afinumber = "";
            bool existeBD = fsqlite.ExistDataBase(dataBaseName);
            int resultado = 0;
            try
            {
                if (existeBD)
                {
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                }
                try
                {
                    afinumber = AFI;
                    // Values and parameter names are paired by position: Causa, Medida and
                    // Trabajo, then nro_guia, which is filled with AFI.
                    string[] param = new string[] { causa, medida, trabajoParametrizado,afinumber };
                    string[] columnparam = new string[] { "@Causa", "@Medida", "@Trabajo", "@nro_guia" };
                    bool insertar = retail.InsertTrabajoParametrizado(sqlConn, param, columnparam);
                    if (insertar == false)
                    {
                        // resultado counts failed inserts; with a single insert it is either 0 or
                        // 1.
                        resultado = resultado + 1;
                    }
                    else
                    {

                    }
                    if (resultado > 0)
                    {
                        showDialogResponse("Hubo problemas.", "Tarea relizada con problemas");
                    }
                    else
                    {
                        showDialogResponse("Los datos se almacenaron correctamente.", "Tarea Realizada");
                        // Only on success does SaveData start InformeVisitaTerreno and finish this
                        // activity; after a failed insert the user stays on this screen.
                        SaveData();
                    }
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.querysqlerror);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    // Runs whether the insert succeeded, failed or threw, sending queued messages
                    // for this device id.
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
            catch (Exception error)
            {
                // Catches anything that escapes the inner handlers, including an exception thrown
                // from the finally block.
                Log.Error("Productos/SaveItemChanges", error.Message.ToString());
            }
        }

        private void SelectedTrabajoParametrizado(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // Remembers the selected position; the save step reads the spinner's current
                // position itself.
                posicionEstados = e.Position;
                var label = adapterTrabajos.getItem(e.Position);
            }
            catch (Exception error)
            {
                string mensaje = error.Message.ToString();
                Log.Error("SelectedTrabajoParametrizado", mensaje);
            }
        }

        /// <summary>
        /// Evento Click de guardaar Items donde se validan los datos antes de insertarlos
        /// </summary>
        private void btnGuardar_Click (object sender, EventArgs e)
        {


            // Both fields must be non-empty; text made only of spaces passes this check.
            if (txtCausa.Text.ToString() != "" && txtMedida.Text.ToString() != "")
            {

                SaveItemChanges();
            }
            else
            {
                showDialogResponse("Debe ingresar Causa y Medida.", "Error");
            }


        }

        /// <summary>
        /// Evento Click de cancelar, retorna a la vista padre sin guardar
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Returns to the parent screen with the received extras; nothing is written to the
            // database.
            SaveData();
        }
        /// <summary>
        /// carga de bundle de parametros para actividad offline
        /// </summary>
        public void cargaBundle()
        {
            // Extras that are missing come back as null and are passed on as null by SaveData.
            guia = this.Intent.GetStringExtra("nro_guia");
            TipoTarea = this.Intent.GetStringExtra("TipoTarea");
            AFI = this.Intent.GetStringExtra("AFI");
            Cod_tec = this.Intent.GetStringExtra("Cod_tec");
            Horometro = this.Intent.GetStringExtra("Horometro");
            Operador = this.Intent.GetStringExtra("Operador");
            DañosCliente = this.Intent.GetStringExtra("DañosCliente");
            DanosCliente = this.Intent.GetStringExtra("DanosCliente");
            Observaciones = this.Intent.GetStringExtra("Observaciones");
            NombreFirma = this.Intent.GetStringExtra("NombreFirma");
            CargoFirma = this.Intent.GetStringExtra("CargoFirma");
            SinFirma = this.Intent.GetStringExtra("SinFirma");
            Lat = this.Intent.GetStringExtra("Lat");
            Lon = this.Intent.GetStringExtra("Lon");
            Fecha = this.Intent.GetStringExtra("Fecha");
            Vista = this.Intent.GetStringExtra("Vista");
            Evaluacion = this.Intent.GetStringExtra("Evaluacion");
            Cliente = this.Intent.GetStringExtra("Cliente");
            Modelo = this.Intent.GetStringExtra("Modelo");
            Hhs = this.Intent.GetStringExtra("Hhs");
            UltimoMP = this.Intent.GetStringExtra("UltimoMP");
            MP = this.Intent.GetStringExtra("MP");
            PPT = this.Intent.GetStringExtra("PPT");
            NumReclamo = this.Intent.GetStringExtra("NumReclamo");
            InFecha = this.Intent.GetStringExtra("InFecha");
            NumIVT = this.Intent.GetStringExtra("NumIVT");
            Falla = this.Intent.GetStringExtra("Falla");
            Faena = this.Intent.GetStringExtra("Faena");


        }
        /// <summary>
        /// Retorna a la vista padre enviándole los datos recibidos
        /// </summary>
        private void SaveData()
        {
            // Rebuilds the intent for InformeVisitaTerreno from the stored fields. guia is sent
            // under three keys (nro_guia, ot, txtNumeroOT), and fromSign is always "true".
            Intent myIntent = new Intent(this, typeof(InformeVisitaTerreno));
            myIntent.PutExtra("nro_guia", guia);
            myIntent.PutExtra("ot", guia);
            myIntent.PutExtra("txtNumeroOT", guia);
            myIntent.PutExtra("TipoTarea", TipoTarea);
            myIntent.PutExtra("AFI", AFI);
            myIntent.PutExtra("Cod_tec", Cod_tec);
            myIntent.PutExtra("Horometro", Horometro);
            myIntent.PutExtra("Operador", Operador);
            myIntent.PutExtra("DañosCliente", DañosCliente);
            myIntent.PutExtra("Observaciones", Observaciones);
            myIntent.PutExtra("NombreFirma", NombreFirma );
            myIntent.PutExtra("CargoFirma", CargoFirma );
            myIntent.PutExtra("SinFirma", SinFirma);
            myIntent.PutExtra("Evaluacion", Evaluacion);
            myIntent.PutExtra("Lat", Lat);
            myIntent.PutExtra("Lon", Lon);
            myIntent.PutExtra("Fecha", Fecha);
            myIntent.PutExtra("fromSign", "true");
            myIntent.PutExtra("Cliente", Cliente);
            myIntent.PutExtra("Modelo", Modelo);
            myIntent.PutExtra("Hhs", Hhs);
            myIntent.PutExtra("UltimoMP", UltimoMP);
            myIntent.PutExtra("MP", MP);
            myIntent.PutExtra("PPT", PPT);
            myIntent.PutExtra("NumReclamo", NumReclamo);
            myIntent.PutExtra("InFecha", InFecha);
            myIntent.PutExtra("NumIVT", NumIVT);
            myIntent.PutExtra("Falla", Falla);
            myIntent.PutExtra("Cliente", Cliente);
            myIntent.PutExtra("Faena", Faena);
            StartActivity(myIntent);
            // Finish removes this activity from the back stack, so pressing Back on the next
            // screen does not come back here.
            Finish();
        }
        #endregion

    }
}
