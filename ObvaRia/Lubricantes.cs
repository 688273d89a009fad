/*
 * Records one lubricant used on a work order and then returns to the visit report screen. The user
 * types a code, lubricant name, quantity and unit. On save, these go into the local SQLite
 * database, are queued in the outgoing table, and pending messages are sent under the device id.
 * Work-order data arrives as intent extras through cargaBundle and is passed back unchanged by
 * SaveData, which opens InformeVisitaTerreno and finishes this activity. A Play Services location
 * client stores latitude, longitude and altitude as dot-decimal strings in fields.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using System.IO;
using System.Collections.Generic;
using Android.Graphics;
using Android.Content.PM;
using Android.Database;
using Android.Provider;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Location.Places;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using BusinessLayer;
using Android.Preferences;
using System.Data;
using ParserSQL;
using Android.Media;
using Android.Locations.GeofenceAPI;
using Android.Speech.Tts;
using BusinessEntities;
namespace ObvaRia
{
    /// <summary>
    /// Because the activity handles orientation and screen-size changes itself, rotating the device
    /// does not recreate it, so typed text and the values loaded from the intent stay in place.
    /// </summary>
    [Activity(Theme = "@style/AppTheme2", Label = "Lubricantes/Uso", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Lubricantes : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// This name is passed to FunctionSqLite for both the existence check and the opening of
        /// the connection, in the spinner loader and in the save path.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        private static readonly int CODIGO_FOTO = 10;

        FunctionSqLite fsqlite;
        Retail retail;
        Mono.Data.Sqlite.SqliteConnection sqlConn;
        /// <summary>
        /// While this is true, OnConnected subscribes this activity to periodic location updates as
        /// soon as the client reports a connection.
        /// </summary>
        private bool mUpdatesRequested = true;
        String path = "";

        /// <summary>
        /// SaveItemChanges uses this in its finally block to push queued outgoing messages under
        /// idMobile, whether or not the insert succeeded.
        /// </summary>
        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();

        //OBTENER POSICION ACTUAL
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;

        public TextToSpeech SpeechText { get; set; }

        #region Spinner
        /// <summary>
        /// Holds the raw rows of the parameterised-jobs table; trabajoParametrizado holds one
        /// entity per row at the same index, and adapterTrabajos shows those entities in the
        /// spinner.
        /// </summary>
        private DataTable list_trabajos;
        private BusinessEntities.TrabajoParametrizado[] trabajoParametrizado;
        private TrabajoParametrizadoAdapter adapterTrabajos;
        #endregion
        #region Botones
        private Button btnGuardar;
        private Button btnCancelar;
        #endregion
        #region Spinners
        private Spinner spnTrabajoParametrizado;
        #endregion

        #region Textview
        //INICIA

        private EditText txtLubricante;
        private EditText txtCodigo;
        private EditText txtCantidad;
        private EditText txtUnidadMedida;

        private String txtNumeroOT;
        private String txtHorometroReal;
        private String txtOdometroReal;
        private String txtMastil;
        private String txtAlturaMastil;
        private String txtSerieMastil;
        private String txtObservacionesAdicionales;
        private String txtTarjetaMatris;
        private String txtTarjetaTechTool;
        private String txtAssist;
        private String txtMuestraAceite;
        private String txtMuestraCombustible;
        private String txtCheckList;
        private String txtFotos;
        private String txtDescripcionCliente;
        private String txtEvaluacionFalla;
        private String txtTrabajosRealizados;
        private String txtObservaciones;
        private String txtNombreFirma;
        private String txtRutFirma;
        private String txtCargoFirma;

        /// <summary>
        /// The checklist, question and code fields below are only read from the intent and written
        /// back by SaveData; this screen never changes them.
        /// </summary>
        private String chq_Aspecto;
        private String chq_Pintura;
        private String chq_Neumaticos;
        private String chq_Rodado;
        private String chq_Desgaste;
        private String chq_Accesorios;
        private String chq_Lubricacion;

        private String imp_Pregunta1;
        private String imp_Pregunta2;
        private String imp_Pregunta3;

        private String CodigoAmbiente;
        private String CodigoAplicacion;
        private String CodigoTipoServicio;
        private String CodigoGrupoServicio;
        private String CodigoSubGrupoServicio;
        private String botton;

        //TERMINA
        #endregion

        private String CodCliente = string.Empty;

        //GPS
        LocationManager _locationManager;
        /// <summary>
        /// Filled by OnConnected and OnLocationChanged with commas replaced by dots, so in a
        /// comma-decimal culture -33,45 is stored as -33.45.
        /// </summary>
        string latitud;
        string longitud;
        string Alt;
        string tipoflujo = string.Empty;
        string paginaAnterior;
        ActionBar bar;
        private ProgressDialog dialogo;
        /// <summary>
        /// Set when InicializaGPS has already shown the GPS warning, so the first OnResume does not
        /// show it again. Nothing in this class sets it back to false, so later resumes skip the
        /// dialog as well.
        /// </summary>
        private bool iniciado;
        int posicionEstados;
        int posicionParentescos;
        string _filename;
        ISharedPreferences preferencias;
        string idMobile;
        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;
        AlertDialog dialogoEditar;
        private Location _currentLocation;




        /// <summary>
        /// The order matters here. SetContentView must come before InicializaElementos, because
        /// FindViewById needs the inflated layout. idMobile is read last, and SaveItemChanges later
        /// needs it for sending.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Lubricantes);

            InicializaElementos();
            InicializaGPS();
            // InicializaElementos already called cargaBundle, so this second call reads the same
            // extras again and leaves the fields unchanged.
            cargaBundle();
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            // If no device id was ever stored, idMobile becomes the empty string and sends go out
            // under that value.
            idMobile = preferencias.GetString("idMobile", "");

            // Keeps the soft keyboard closed when the screen opens, even though an EditText takes
            // focus.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

        }

        private bool seActualiza;
        private Java.IO.File archivo;
        private Java.IO.File carpeta;


        /// <summary>
        /// Binds the four input fields and the two buttons, then loads the intent extras. Save and
        /// cancel only work after this has run.
        /// </summary>
        private void InicializaElementos()
        {

            txtCodigo = FindViewById<EditText>(Resource.Id.txtCodigo);
            txtLubricante = FindViewById<EditText>(Resource.Id.txtLubricante);
            txtCantidad = FindViewById<EditText>(Resource.Id.txtCantidad);
            txtUnidadMedida = FindViewById<EditText>(Resource.Id.txtUnidadMedida);

            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardarLubricante);
            btnCancelar = FindViewById<Button>(Resource.Id.btnCancelarLubricante);

            btnGuardar.Click += btnGuardar_Click;
            btnCancelar.Click += btnCancelar_Click;

            cargaBundle();

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// If the GPS provider is off, the warning dialog appears and iniciado is set. The location
        /// client is then created with this activity as the connection, failure and location
        /// listener. The request asks for high accuracy every 5000 ms and accepts fixes as often as
        /// every 1000 ms.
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
        /// Each call builds a new dialog and stores it in _alertDialog; its single "Aceptar" button
        /// only dismisses it. The title defaults to empty when not given.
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

        //GPS

        #region IGOOGLE
        public Android.Views.View GetInfoContents(Marker p0)
        {
            return null;
        }

        /// <summary>
        /// When both adapter methods return null, the map falls back to its default info window
        /// frame and contents.
        /// </summary>
        public Android.Views.View GetInfoWindow(Marker p0)
        {
            return null;
        }

        /// <summary>
        /// Uses the last known fix so the coordinates have a value before any update arrives. With
        /// no fix, latitude and longitude become empty strings, but Alt keeps whatever value it
        /// held before.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            Location location = this.mLocationClient.LastLocation;
            if (location == null)
            {
                latitud = "";
                longitud = "";

            }
            else
            {
                // ToString follows the current culture, so the comma-to-dot replacement makes a
                // value like 10,5 come out as 10.5 regardless of locale.
                latitud = location.Latitude.ToString().Replace(',', '.');
                longitud = location.Longitude.ToString().Replace(',', '.');
                Alt = location.Altitude.ToString().Replace(',', '.');
            }

            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected() { }
        /// <summary>
        /// A failed connection only shows a short toast; there is no retry, and the coordinate
        /// fields keep their previous values.
        /// </summary>
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Each new fix overwrites all three coordinate strings, so they always reflect the most
        /// recent update.
        /// </summary>
        public void OnLocationChanged(Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }
        #endregion


        #region Hablar
        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }
        #endregion

        #region Brodcast
        Boolean puedeHablar;
        BroadcastHablar hablar;

        /// <summary>
        /// Disconnecting the client in OnStop also ends the update subscription started in
        /// OnConnected.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        /// <summary>
        /// Checks the GPS provider again on every resume but warns only when iniciado is false, so
        /// turning GPS off in settings and coming back gives one warning.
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
        /// Any exception from unregistering is caught and ignored, so pausing goes ahead even when
        /// the receiver was never registered.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (Exception ex)
            {
                

            }
        }
        #endregion


        #region Listar Trabajos Parametrizados

        /// <summary>
        /// Does nothing when the database is missing. Otherwise it reads every row of the
        /// parameterised-jobs table and binds the spinner. Any failure is written to the internal
        /// log, and the finally block always closes the connection. Each call attaches another
        /// ItemSelected handler to the spinner.
        /// </summary>
        public void GetTrabajosParametrizados()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);

                try
                {
                    list_trabajos = fsqlite.ExecuteCommandReturn(sqlConn, "select * from TBT_SK_TRABAJOS_PARAMETRIZADOS");
                    trabajoParametrizado = new TrabajoParametrizado[list_trabajos.Rows.Count];
                    for (int i = 0; i < list_trabajos.Rows.Count; i++)
                    {
                        trabajoParametrizado[i] = new TrabajoParametrizado();

                        BusinessEntities.TrabajoParametrizado tt = new TrabajoParametrizado();
                        // The code is the row ID, and the description joins ID and global_servicio
                        // with a dash. For example, ID 7 with "Cambio aceite" is shown as
                        // "7-Cambio aceite".
                        tt.setCode(list_trabajos.Rows[i]["ID"].ToString());
                        tt.setDescription(list_trabajos.Rows[i]["ID"].ToString() + "-" + list_trabajos.Rows[i]["global_servicio"].ToString());
                        trabajoParametrizado[i] = tt;
                    }
                    adapterTrabajos = new TrabajoParametrizadoAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, trabajoParametrizado);
                    adapterTrabajos.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnTrabajoParametrizado = FindViewById<Spinner>(Resource.Id.spn_trabajosParametrizado);
                    spnTrabajoParametrizado.Adapter = adapterTrabajos;

                    spnTrabajoParametrizado.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(SelectedTrabajoParametrizado);

                }
                catch (Exception ex)
                {
                    LogLibreria.LogInterno log = new LogLibreria.LogInterno();
                    log.ingresarError(LogLibreria.Errores.Error_Metodo_listarTrabajosParametrizados);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }


        }
        #endregion


        #region Salvar trabajos parametrizados

        /// <summary>
        /// Saves the lubricant line, queues it for sending, reports the outcome in dialogs, and on
        /// success returns to the report screen through SaveData. The inner catch logs failures to
        /// the internal log; the outer one writes the exception message to the Android log.
        /// </summary>
        private void SaveItemChanges()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            string codigo = txtCodigo.Text.ToString();
            string descripcion = txtLubricante.Text.ToString();
            string cantidad = txtCantidad.Text.ToString();
            string unidadMedida = txtUnidadMedida.Text.ToString();
            string numeroOT = "";
            bool existeDataBase = fsqlite.ExistDataBase(dataBaseName);
            int contadorError = 0;

            try
            {

                // When the database file is absent, no connection is opened here, and sqlConn
                // keeps whatever value it already had for the calls below.
                if (existeDataBase)
                {
                    sqlConn = (fsqlite.OpenConection(dataBaseName));
                }
                try
                {
                    numeroOT = txtNumeroOT;
                    // items and key are parallel arrays, matched by index, so their orders must
                    // stay the same. For example, items[3] holds the work-order number and binds
                    // to "@ot_numero".
                    string[] items = { codigo, descripcion, cantidad, numeroOT, unidadMedida };
                    string[] key = { "@codigo", "@descripcion", "@cantidad", "@ot_numero", "@UM" };

                    //SAVE LUBRICANTE
                    bool guardo = retail.InsertLubricantes(sqlConn, items, key);
                    if (!guardo)
                    {
                        contadorError++;
                    }



                    if (guardo)//si se guardo correctamente enviamos la data
                    {
                        // The same values and parameter names are queued in TBT_OUT under the
                        // "LUB" tag. The finally block's send then picks them up.
                        retail.InsertaData(sqlConn, items, key, "TBT_OUT", "LUB");
                        showDialogResponse("Datos Ingresados Correctamente.", "Tarea Realizada");
                    }

                    // contadorError is only raised by a failed insert, so it is 0 exactly when the
                    // insert succeeded. On success the confirmation dialog is shown and SaveData
                    // moves on to the report screen.
                    if (contadorError > 0)
                    {
                        showDialogResponse("Hubo problemas.", "Tarea relizada con problemas");
                    }
                    else
                    {
                        showDialogResponse("Los datos se almacenaron correctamente.", "Tarea Realizada");

                        SaveData();
                    }
                }
                catch
                {
                    LogLibreria.LogInterno log = new LogLibreria.LogInterno();
                    log.ingresarError(LogLibreria.Errores.Error_Metodo_guardarTrabajosParametrizados);
                }
                finally
                {
                    // Runs after both success and failure: the connection is closed first, then
                    // all pending outgoing messages for idMobile are sent.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }



            }
            catch (Exception ex)
            {
                // Only exceptions from outside the inner try land here, such as from opening the
                // connection. They go to the Android log with this tag.
                Android.Util.Log.Error("Productos/SaveItemChanges", ex.Message.ToString());
            }


        }

        /// <summary>
        /// Remembers the selected position in posicionEstados. Errors are logged rather than
        /// thrown, so the spinner keeps working.
        /// </summary>
        void SelectedTrabajoParametrizado(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                posicionEstados = e.Position;

                adapterTrabajos.getItem(e.Position);
            }

            catch (Exception ex)
            {
                string _error = ex.Message.ToString();
                Android.Util.Log.Error("SelectedTrabajoParametrizado", _error);
            }
        }

        #endregion

        #region Botones
        /// <summary>
        /// Saving requires quantity, unit and lubricant name to be non-empty; the code field may
        /// stay empty. Text made only of spaces counts as filled in.
        /// </summary>
        void btnGuardar_Click(object sender, EventArgs e)
        {


            if ((txtCantidad.Text.ToString() != "") && (txtLubricante.Text.ToString() != "") && (txtUnidadMedida.Text.ToString() != ""))
            {
                SaveItemChanges();
            }
            else
            {
                showDialogResponse("Debe ingresar Cantidad, Unidad de medida y Nombre de Lubricante.", "Error");
            }

        }

        /// <summary>
        /// Goes back to the report screen without writing anything, still passing on all the
        /// work-order data received.
        /// </summary>
        void btnCancelar_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        #endregion
        #region Bundle
        /// <summary>
        /// Any extra missing from the intent becomes null here, and SaveData forwards that null
        /// unchanged.
        /// </summary>
        public void cargaBundle()
        {
            txtNumeroOT = Intent.GetStringExtra("txtNumeroOT");

            txtHorometroReal = Intent.GetStringExtra("txtHorometroReal");
            txtOdometroReal = Intent.GetStringExtra("txtOdometroReal");
            txtMastil = Intent.GetStringExtra("txtMastil");
            txtAlturaMastil = Intent.GetStringExtra("txtAlturaMastil");
            txtSerieMastil = Intent.GetStringExtra("txtSerieMastil");
            txtObservacionesAdicionales = Intent.GetStringExtra("txtObservacionesAdicionales");
            txtTarjetaMatris = Intent.GetStringExtra("txtTarjetaMatris");
            txtTarjetaTechTool = Intent.GetStringExtra("txtTarjetaTechTool");
            txtAssist = Intent.GetStringExtra("txtAssist");
            txtMuestraAceite = Intent.GetStringExtra("txtMuestraAceite");
            txtMuestraCombustible = Intent.GetStringExtra("txtMuestraCombustible");
            txtCheckList = Intent.GetStringExtra("txtCheckList");
            txtFotos = Intent.GetStringExtra("txtFotos");
            txtDescripcionCliente = Intent.GetStringExtra("txtDescripcionCliente");
            txtEvaluacionFalla = Intent.GetStringExtra("txtEvaluacionFalla");
            txtTrabajosRealizados = Intent.GetStringExtra("txtTrabajosRealizados");
            txtObservaciones = Intent.GetStringExtra("txtObservaciones");

            //Firma
            txtNombreFirma = Intent.GetStringExtra("txtNombreFirma");
            txtRutFirma = Intent.GetStringExtra("txtRutFirma");
            txtCargoFirma = Intent.GetStringExtra("txtCargoFirma");

            //Check List
            chq_Aspecto = Intent.GetStringExtra("chq_Aspecto");
            chq_Pintura = Intent.GetStringExtra("chq_Pintura");
            chq_Neumaticos = Intent.GetStringExtra("chq_Neumaticos");
            chq_Rodado = Intent.GetStringExtra("chq_Rodado");
            chq_Desgaste = Intent.GetStringExtra("chq_Desgaste");
            chq_Accesorios = Intent.GetStringExtra("chq_Accesorios");
            chq_Lubricacion = Intent.GetStringExtra("chq_Lubricacion");

            //Pregunta
            imp_Pregunta1 = Intent.GetStringExtra("imp_Pregunta1");
            imp_Pregunta2 = Intent.GetStringExtra("imp_Pregunta2");
            imp_Pregunta3 = Intent.GetStringExtra("imp_Pregunta3");

            //codigos agregados
            CodigoAmbiente = Intent.GetStringExtra("CodigoAmbiente");
            CodigoAplicacion = Intent.GetStringExtra("CodigoAplicacion");
            CodigoTipoServicio = Intent.GetStringExtra("CodigoTipoServicio");
            CodigoGrupoServicio = Intent.GetStringExtra("CodigoGrupoServicio");
            CodigoSubGrupoServicio = Intent.GetStringExtra("CodigoSubGrupoServicio");
            botton = Intent.GetStringExtra("botton");
        }
        #endregion

        #region Guardado de data
        /// <summary>
        /// Rebuilds the intent with every value received in cargaBundle so the report screen gets
        /// its state back. Finish removes this activity, so Back from the report does not return
        /// here.
        /// </summary>
        private void SaveData()
        {
            Intent intent = new Intent(this, typeof(InformeVisitaTerreno));

            intent.PutExtra("ot", txtNumeroOT);
            intent.PutExtra("txtNumeroOT", txtNumeroOT);
            intent.PutExtra("txtHorometroReal", txtHorometroReal);
            intent.PutExtra("txtOdometroReal", txtOdometroReal);
            intent.PutExtra("txtMastil", txtMastil);
            intent.PutExtra("txtAlturaMastil", txtAlturaMastil);
            intent.PutExtra("txtSerieMastil", txtSerieMastil);
            intent.PutExtra("txtObservacionesAdicionales", txtObservacionesAdicionales);
            intent.PutExtra("txtTarjetaMatris", txtTarjetaMatris);
            intent.PutExtra("txtTarjetaTechTool", txtTarjetaTechTool);
            intent.PutExtra("txtAssist", txtAssist);
            intent.PutExtra("txtMuestraAceite", txtMuestraAceite);
            intent.PutExtra("txtMuestraCombustible", txtMuestraCombustible);
            intent.PutExtra("txtCheckList", txtCheckList);
            intent.PutExtra("txtFotos", txtFotos);
            intent.PutExtra("txtDescripcionCliente", txtDescripcionCliente);
            intent.PutExtra("txtEvaluacionFalla", txtEvaluacionFalla);
            intent.PutExtra("txtTrabajosRealizados", txtTrabajosRealizados);
            intent.PutExtra("txtObservaciones", txtObservaciones);
            intent.PutExtra("txtNombreFirma", txtNombreFirma);
            intent.PutExtra("txtRutFirma", txtRutFirma);
            intent.PutExtra("txtCargoFirma", txtCargoFirma);

            //CheckList
            intent.PutExtra("chq_Aspecto", chq_Aspecto);
            intent.PutExtra("chq_Pintura", chq_Pintura);
            intent.PutExtra("chq_Neumaticos", chq_Neumaticos);
            intent.PutExtra("chq_Rodado", chq_Rodado);
            intent.PutExtra("chq_Desgaste", chq_Desgaste);
            intent.PutExtra("chq_Accesorios", chq_Accesorios);
            intent.PutExtra("chq_Lubricacion", chq_Lubricacion);

            //Pregunta
            intent.PutExtra("imp_Pregunta1", imp_Pregunta1);
            intent.PutExtra("imp_Pregunta2", imp_Pregunta2);
            intent.PutExtra("imp_Pregunta3", imp_Pregunta3);

            //codigos agregados
            intent.PutExtra("CodigoAmbiente", CodigoAmbiente);
            intent.PutExtra("CodigoAplicacion", CodigoAplicacion);
            intent.PutExtra("CodigoTipoServicio", CodigoTipoServicio);
            intent.PutExtra("CodigoGrupoServicio", CodigoGrupoServicio);
            intent.PutExtra("CodigoSubGrupoServicio", CodigoSubGrupoServicio);
            intent.PutExtra("botton", botton);

            // Sent as the string "true" on both the save and the cancel paths.
            intent.PutExtra("fromSign", "true");
            StartActivity(intent);
            Finish();
        }
        #endregion
    }

}
