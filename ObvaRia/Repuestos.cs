/*
 * Android activity where a technician records one spare part (code, quantity, description, unit of
 * measure, old and new serial) against the work-order number it received in its Intent. OnCreate
 * binds the form, sets up a Google Play location client and copies every incoming Intent extra
 * into string fields. Saving inserts the part through Retail into the local SQLite database,
 * queues an outgoing "REP" copy in TBT_OUT, and sends pending messages. SaveData then reopens
 * InformeVisitaTerreno with those same extras forwarded, so the report screen gets back its state.
 * Two list adapters in the same namespace bind Lubricante and Repuesto lists to checkable rows and
 * write each row's checkbox state back into its model object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Mono.Data.Sqlite;
using ZXing.Mobile;
using ParserSQL;

using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Speech.Tts;

using Android.Gms.Common;
using Android.Net;

using BusinessLayer;
using Android.Preferences;
using BusinessEntities;

namespace ObvaRia
{
    /// <summary>
    /// ConfigurationChanges covers orientation and screen size, so rotating the device does not
    /// recreate the activity. The field values and the typed text therefore survive a rotation
    /// without being saved to the Bundle.
    /// </summary>
    [Activity(Label = "Repuestos", Theme = "@style/AppTheme2", Icon = "@drawable/ic_icon_white", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Repuestos : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        //Conexion base de datos
        private FunctionSqLite fsqlite = null;
        /// <summary>
        /// Data-access objects shared by GetTrabajosParametrizados and SaveItemChanges. Each of
        /// those methods creates new instances and reassigns the connection before using it.
        /// </summary>
        private Retail retail = null;
        /// <summary>
        /// Connection opened by each database method and closed in its finally block. It stays as a
        /// field between calls.
        /// </summary>
        private SqliteConnection sqlConn = null;

        /// <summary>
        /// Part of the TextToSpeech listener contract. Nothing in this class assigns it, and OnInit
        /// is empty.
        /// </summary>
        public TextToSpeech SpeechText { get; set; }

        /// <summary>
        /// Location client that reports back to this activity. It acts as the connection callback,
        /// the failure listener and the location listener.
        /// </summary>
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;

        /// <summary>
        /// Rows read from TBT_SK_TRABAJOS_PARAMETRIZADOS. They are turned into the
        /// trabajoParametrizado array that feeds the spinner adapter.
        /// </summary>
        DataTable list_trabajos = null;
        TrabajoParametrizado[] trabajoParametrizado;
        TrabajoParametrizadoAdapter adapterTrabajos;

        private EditText txtCantidad;
        private EditText txtCodigo;
        private EditText txtDescripcion;
        private EditText txtUnididadMedida;
        private EditText txtSerieNuevo;
        private EditText txtSerieAntiguo;

        private Button btnGuardar;
        private Button btnCancelar;
        private Spinner spnTrabajoParametrizado;

        /// <summary>
        /// The string fields from here to botton are filled from Intent extras in cargaBundle.
        /// SaveData writes them back unchanged under the same keys, so adding a value means editing
        /// both methods.
        /// </summary>
        private string txtNumeroOT;
        private string txtHorometroReal;
        private string txtOdometroReal;
        private string txtMastil;
        private string txtAlturaMastil;
        private string txtSerieMastil;
        private string txtObservacionesAdicionales;
        private string txtTarjetaMatris;
        private string txtTarjetaTechTool;
        private string txtAssist;
        private string txtMuestraAceite;
        private string txtMuestraCombustible;
        private string txtCheckList;
        private string txtDescripcionCliente;
        private string txtFotos;
        private string txtEvaluacionFalla;
        private string txtTrabajosRealizados;
        private string txtObservaciones;
        private string txtNombreFirma;
        private string txtRutFirma;
        private string txtCargoFirma;

        private string chq_Aspecto;
        private string chq_Pintura;
        private string chq_Neumaticos;
        private string chq_Rodado;
        private string chq_Desgaste;
        private string chq_Accesorios;
        private string chq_Lubricacion;

        private string imp_Pregunta1;
        private string imp_Pregunta2;
        private string imp_Pregunta3;

        private string CodigoAmbiente;
        private string CodigoAplicacion;
        private string CodigoTipoServicio;
        private string CodigoGrupoServicio;
        private string CodigoSubGrupoServicio;
        private string botton;

        private LocationManager _locationManager;
        /// <summary>
        /// Latitude, longitude and altitude are kept as text with '.' as the decimal separator.
        /// OnConnected and OnLocationChanged update them.
        /// </summary>
        private string path = "";
        private string latitud;
        private string longitud;
        private string Alt;
        private string CodCliente = string.Empty;
        private string tipoflujo = string.Empty;
        private string paginaAnterior;
        private ActionBar bar;
        ProgressDialog dialogo;
        /// <summary>
        /// Set to true when the GPS provider is found disabled during OnCreate. From then on
        /// OnResume stops showing its own GPS warning, so the user sees the message once instead of
        /// twice.
        /// </summary>
        private bool iniciado = false;
        /// <summary>
        /// Index of the last spinner item the user selected. SelectedTrabajoParametrizado sets it.
        /// </summary>
        private int posicionEstados = 0;
        private int posicionParentescos = 0;
        private static readonly int CODIGO_FOTO = 10;

        string _filename;
        /// <summary>
        /// Default shared preferences. The only value read from them is idMobile, the device id
        /// passed to envioDatos when messages are sent.
        /// </summary>
        ISharedPreferences preferencias;
        string idMobile;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        /// <summary>
        /// Sender for queued outgoing messages. SaveItemChanges calls it after every save attempt.
        /// </summary>
        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();

        AlertDialog dialogoEditar;
        /// <summary>
        /// Name of the local SQLite database. Every database method first checks that it exists
        /// before opening it.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";

        private Location _currentLocation;

        /// <summary>
        /// While this stays true, OnConnected subscribes to periodic location updates right after
        /// reading the last known location.
        /// </summary>
        bool mUpdatesRequested = true;

        bool seActualiza;

        Java.IO.File archivo;

        Java.IO.File carpeta;

        bool puedeHablar;

        /// <summary>
        /// Broadcast receiver that OnPause unregisters. Nothing in this class registers it, so
        /// OnPause wraps the call in a try block.
        /// </summary>
        BroadcastHablar hablar;

        /// <summary>
        /// The steps run in a fixed order. Views are bound first, then location is set up, then the
        /// extras are read. The device id is loaded from preferences, and the soft keyboard is kept
        /// hidden when the screen opens.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Repuestos_add);

            InicializaElementos();
            InicializaGPS();
            cargaBundle();

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");

            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Looks up the form's EditTexts and the save and cancel buttons, and attaches their Click
        /// handlers. FindViewById returns null for an id missing from Repuestos_add, so the handler
        /// subscription would throw at that point.
        /// </summary>
        private void InicializaElementos()
        {
            /*
                Metodo encargado de inicializar elementos del Layout Repuestos_add
            */

            //---------Cabecera------------//
            txtCodigo = FindViewById<EditText>(Resource.Id.txtL_Cod);
            txtCantidad = FindViewById<EditText>(Resource.Id.txtL_Qty);
            txtDescripcion = FindViewById<EditText>(Resource.Id.etRNombre);
            txtUnididadMedida = FindViewById<EditText>(Resource.Id.txtL_UM);
            txtSerieAntiguo = FindViewById<EditText>(Resource.Id.etRAntiguo);
            txtSerieNuevo = FindViewById<EditText>(Resource.Id.etRNuevo);

            btnGuardar = FindViewById<Button>(Resource.Id.btn_save_line);
            btnGuardar.Click += new EventHandler(btnGuardar_Click);

            btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);
            btnCancelar.Click += new EventHandler(btnCancelar_Click);

            // This reads the Intent extras. OnCreate calls cargaBundle again afterwards; the
            // second call stores the same values again.
            cargaBundle();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// If the "gps" provider is off, shows a warning once and sets iniciado. Its Aceptar button
        /// only closes the dialog. The location request then asks for high-accuracy fixes about
        /// every 5000 ms, and accepts them as often as every 1000 ms when another app is already
        /// receiving them.
        /// </summary>
        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);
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

        /// <summary>
        /// Builds a fresh dialog that has a single Aceptar button and shows it. The builder and the
        /// dialog are stored in fields that each call overwrites, and the button handler reads
        /// _alertDialog when it is clicked.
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
                return;
            });
            _alertDialog.Show();
        }

        /// <summary>
        /// Returning null from both info-window methods makes Google Maps draw its default marker
        /// info window.
        /// </summary>
        public Android.Views.View GetInfoContents(Android.Gms.Maps.Model.Marker p0)
        {
            return null;
        }

        public Android.Views.View GetInfoWindow(Android.Gms.Maps.Model.Marker p0)
        {
            return null;
        }

        /// <summary>
        /// Called when the location client connects. Reads the last known fix; with no fix yet,
        /// latitude and longitude become empty strings and altitude keeps its previous value. Then
        /// it starts periodic updates if mUpdatesRequested is set.
        /// </summary>
        public void OnConnected(Android.OS.Bundle p0)
        {
            Location location = mLocationClient.LastLocation;

            if (location == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // Replacing ',' with '.' normalises the number for cultures that use a comma as
                // decimal separator. For example, ToString() gives "-33,45", which is stored as
                // "-33.45".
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

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }
        /// <summary>
        /// Each new fix overwrites latitude, longitude and altitude with the same '.' normalisation
        /// that OnConnected uses.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {

        }

        /// <summary>
        /// Disconnecting here stops the location updates that OnConnected requested.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        /// <summary>
        /// Warns again on each resume while GPS is off, but only if OnCreate did not already set
        /// iniciado. Once iniciado is true this check never fires again for this activity instance.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(LocationService);
            if (!_locationManager.IsProviderEnabled("gps") && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }


        }

        protected override void OnPause()
        {
            base.OnPause();

            // UnregisterReceiver throws if the receiver is not registered. The exception is caught
            // and its message is discarded, so pausing never crashes here.
            try
            {
                UnregisterReceiver(hablar);
            }
            catch (Exception e)
            {
                string a = e.Message;
            }
        }

        /// <summary>
        /// Loads every parametrized job from the local database into the productCatSpinner. Each
        /// row becomes one item whose code is the ID column. If the database file does not exist,
        /// nothing happens and the spinner keeps whatever adapter it had.
        /// </summary>
        public void GetTrabajosParametrizados()
        {
            //Instanciamos clases
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            if (fsqlite.ExistDataBase(dataBaseName) == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);

                try
                {
                    list_trabajos = fsqlite.ExecuteCommandReturn(sqlConn, "select * from TBT_SK_TRABAJOS_PARAMETRIZADOS");

                    int i = 0;

                    trabajoParametrizado = new TrabajoParametrizado[list_trabajos.Rows.Count];

                    for (i = 0; i < list_trabajos.Rows.Count; i++)
                    {
                        trabajoParametrizado[i] = new TrabajoParametrizado();

                        var estados = new TrabajoParametrizado();
                        estados.setCode(list_trabajos.Rows[i]["ID"].ToString());
                        // Spinner text is the ID and global_servicio joined by a dash. For
                        // example, a row with ID 7 and global_servicio "Motor" shows as "7-Motor".
                        estados.setDescription(list_trabajos.Rows[i]["ID"].ToString() + "-" + list_trabajos.Rows[i]["global_servicio"].ToString());

                        trabajoParametrizado[i] = estados;
                    }

                    adapterTrabajos = new TrabajoParametrizadoAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, trabajoParametrizado);
                    adapterTrabajos.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spnTrabajoParametrizado = FindViewById<Spinner>(Resource.Id.productCatSpinner);
                    spnTrabajoParametrizado.Adapter = adapterTrabajos;
                    // Subscribing here means that every call to this method adds one more
                    // ItemSelected handler to the spinner.
                    spnTrabajoParametrizado.ItemSelected += SelectedTrabajoParametrizado;

                }

                catch (System.Exception e)
                {
                    // Any failure while reading or binding is logged as NError10 and the spinner
                    // stays unbound. The finally block still closes the connection.
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.NError10);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /*Esta funcion guarda las modificaciones de un producto siempre y cuando todos los campos necesarios rellenos*/
        private void SaveItemChanges()
        {
            //Instanciamos clases
            fsqlite = new FunctionSqLite();
            // Reads the five form fields and the work-order number from the Intent. It inserts
            // them as one spare-part row, queues an outgoing copy, shows the result, and returns
            // to the report screen on success.
            retail = new Retail();

            //Codigo
            string codigo = this.txtCodigo.Text.ToString();
            //cantidad
            string cantidad = this.txtCantidad.Text.ToString();
            //Descripcion
            string descripcion = this.txtDescripcion.Text.ToString();
            //Um
            string um = this.txtUnididadMedida.Text.ToString();
            //ot
            string ot = txtNumeroOT;
            //SerieAntiguo
            string serieAntiguo = this.txtSerieAntiguo.Text.ToString();
            //SerieNueva
            string serieNueva = this.txtSerieNuevo.Text.ToString();

            // If the database does not exist, the connection is not opened and sqlConn keeps
            // whatever value it already held when it is passed to Retail.
            bool existDataBase = fsqlite.ExistDataBase(dataBaseName);

            int cont = 0;

            try
            {
                if (existDataBase == true)
                {
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                }
                try
                {
                    // The two arrays are matched by position. Value k is bound to parameter name
                    // k, so for example the quantity goes to "@cantidad". Both arrays must keep
                    // the same order and length.
                    string[] data = { codigo, cantidad, descripcion, ot, um, serieAntiguo, serieNueva };
                    string[] nameData = { "@codigo", "@cantidad", "@descripcion", "@ot_numero", "@UM", "@SerieAntiguo", "@SerieNuevo" };

                    // cont counts failed inserts. With this single insert it ends as 0 on success
                    // and 1 on failure.
                    bool respa = retail.InsertRepuestos(sqlConn, data, nameData);

                    if (respa == false)
                    {
                        cont = cont + 1;
                    }

                    if(respa)
                    {
                        // On success, the same values go to TBT_OUT under the "REP" code as an
                        // outgoing message, and a confirmation dialog is shown.
                        retail.InsertaData(sqlConn, data, nameData, "TBT_OUT", "REP");

                        showDialogResponse("Datos Ingresados Correctamente.", "Tarea Realizada");
                    }

                    if (cont > 0)
                    {
                        showDialogResponse("Hubo problemas.", "Tarea relizada con problemas");
                    }
                    else
                    {
                        // On the success path, a second confirmation dialog is also shown.
                        // SaveData then starts InformeVisitaTerreno and finishes this activity.
                        showDialogResponse("Los datos se almacenaron correctamente.", "Tarea Realizada");
                        SaveData();
                    }
                }

                catch
                {
                    // An exception during the insert is logged as NError11. No dialog is shown and
                    // no navigation happens.
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.NError11);
                }

                finally
                {
                    // These run on success, failure and exception alike. The connection is closed,
                    // and pending messages for this device id are sent.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile,this);
                }
            }

            catch (Exception e)
            {
                // Any exception that escapes the inner block, including one thrown from the
                // finally block, is logged under the "Productos/SaveItemChanges" tag.
                string a = e.Message.ToString();
                Android.Util.Log.Error("Productos/SaveItemChanges", a);
            }

        }
        /*******************************************************/

        private void SelectedTrabajoParametrizado(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Records the chosen position for later use. The item fetched from the adapter is not
            // used.
            try
            {
                posicionEstados = e.Position;
                adapterTrabajos.getItem(e.Position);
            }
            catch (Exception ex)
            {
                string a = ex.Message.ToString();
                Android.Util.Log.Error("SelectedTrabajoParametrizado", a);
            }
        }

        //metodo del boton Guardar

        void btnGuardar_Click(object sender, EventArgs e)
        {
            //comprueba y guarda datos en el sql
            if (this.txtCantidad.Text.ToString() != "" && this.txtDescripcion.Text.ToString() != "" && this.txtUnididadMedida.Text.ToString() != "")
            {
                // Only quantity, description and unit are required. Code and both serials may be
                // empty, and they are saved as empty strings.
                SaveItemChanges();
            }
            else
            {
                showDialogResponse("Debe ingresar Cantidad, Unidad de medida y Nombre de Repuesto.", "Error");
            }
        }

        //metodo del boton Cancelar
        void btnCancelar_Click(object sender, EventArgs e)
        {
            // Asks for confirmation before leaving. "Si" returns to the report through SaveData
            // without storing the part, and "No" just closes the dialog.
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Advertencia");
            alert.SetMessage("Los datos no serán guardados, ¿Está seguro de que quiere continuar?");
            alert.SetPositiveButton("Si", (ss, de) =>
            {
                SaveData();
            });

            alert.SetNegativeButton("No", (ss, de) =>
            {
                return;
            });

            alert.Create().Show();
        }

        /// <summary>
        /// Copies the incoming extras into fields under the same key names. GetStringExtra returns
        /// null for a missing key, so any of these fields can be null and is forwarded as null by
        /// SaveData.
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
            txtNombreFirma = Intent.GetStringExtra("txtNombreFirma");
            txtRutFirma = Intent.GetStringExtra("txtRutFirma");
            txtCargoFirma = Intent.GetStringExtra("txtCargoFirma");

            chq_Aspecto = Intent.GetStringExtra("chq_Aspecto");
            chq_Pintura = Intent.GetStringExtra("chq_Pintura");
            chq_Neumaticos = Intent.GetStringExtra("chq_Neumaticos");
            chq_Rodado = Intent.GetStringExtra("chq_Rodado");
            chq_Desgaste = Intent.GetStringExtra("chq_Desgaste");
            chq_Accesorios = Intent.GetStringExtra("chq_Accesorios");
            chq_Lubricacion = Intent.GetStringExtra("chq_Lubricacion");

            imp_Pregunta1 = Intent.GetStringExtra("imp_Pregunta1");
            imp_Pregunta2 = Intent.GetStringExtra("imp_Pregunta2");
            imp_Pregunta3 = Intent.GetStringExtra("imp_Pregunta3");

           CodigoAmbiente = Intent.GetStringExtra("CodigoAmbiente");
            CodigoAplicacion = Intent.GetStringExtra("CodigoAplicacion");
            CodigoTipoServicio = Intent.GetStringExtra("CodigoTipoServicio");
            CodigoGrupoServicio = Intent.GetStringExtra("CodigoGrupoServicio");
            CodigoSubGrupoServicio = Intent.GetStringExtra("CodigoSubGrupoServicio");
            botton = Intent.GetStringExtra("botton");
        }

        /// <summary>
        /// Starts InformeVisitaTerreno with every field from cargaBundle under its original key. It
        /// also adds the work-order number under "ot" and sets "fromSign" to "true". Finish removes
        /// this activity from the back stack, so Back does not return to the form.
        /// </summary>
        private void SaveData()
        {
            Intent i = new Intent(this, typeof(InformeVisitaTerreno));

            i.PutExtra("ot", txtNumeroOT);
            i.PutExtra("txtNumeroOT", txtNumeroOT);
            i.PutExtra("txtHorometroReal", txtHorometroReal);
            i.PutExtra("txtOdometroReal", txtOdometroReal);
            i.PutExtra("txtMastil", txtMastil);
            i.PutExtra("txtAlturaMastil", txtAlturaMastil);
            i.PutExtra("txtSerieMastil", txtSerieMastil);
            i.PutExtra("txtObservacionesAdicionales", txtObservacionesAdicionales);
            i.PutExtra("txtTarjetaMatris", txtTarjetaMatris);
            i.PutExtra("txtTarjetaTechTool", txtTarjetaTechTool);
            i.PutExtra("txtAssist", txtAssist);
            i.PutExtra("txtMuestraAceite", txtMuestraAceite);
            i.PutExtra("txtMuestraCombustible", txtMuestraCombustible);
            i.PutExtra("txtCheckList", txtCheckList);
            i.PutExtra("txtFotos", txtFotos);
            i.PutExtra("txtDescripcionCliente", txtDescripcionCliente);
            i.PutExtra("txtEvaluacionFalla", txtEvaluacionFalla);
            i.PutExtra("txtTrabajosRealizados", txtTrabajosRealizados);
            i.PutExtra("txtObservaciones", txtObservaciones);
            i.PutExtra("txtNombreFirma", txtNombreFirma);
            i.PutExtra("txtRutFirma", txtRutFirma);
            i.PutExtra("txtCargoFirma", txtCargoFirma);

            i.PutExtra("chq_Aspecto", chq_Aspecto);
            i.PutExtra("chq_Pintura", chq_Pintura);
            i.PutExtra("chq_Neumaticos", chq_Neumaticos);
            i.PutExtra("chq_Rodado", chq_Rodado);
            i.PutExtra("chq_Desgaste", chq_Desgaste);
            i.PutExtra("chq_Accesorios", chq_Accesorios);
            i.PutExtra("chq_Lubricacion", chq_Lubricacion);

            i.PutExtra("imp_Pregunta1", imp_Pregunta1);
            i.PutExtra("imp_Pregunta2", imp_Pregunta2);
            i.PutExtra("imp_Pregunta3", imp_Pregunta3);

            i.PutExtra("CodigoAmbiente", CodigoAmbiente);
            i.PutExtra("CodigoAplicacion", CodigoAplicacion);
            i.PutExtra("CodigoTipoServicio", CodigoTipoServicio);
            i.PutExtra("CodigoGrupoServicio", CodigoGrupoServicio);
            i.PutExtra("CodigoSubGrupoServicio", CodigoSubGrupoServicio);
            i.PutExtra("botton", botton);
            i.PutExtra("fromSign", "true");
            this.StartActivity(i);
            Finish();
        }
    }

    /// <summary>
    /// Adapter that shows a list of Lubricante items. Each non-header row gets code, description,
    /// quantity and unit texts and a checkbox whose state is written back into the item.
    /// </summary>
    public class LubricantesListView : Android.Widget.BaseAdapter<Lubricante>
    {
        private Context context;
        public System.Collections.Generic.List<Lubricante> modelsArrayList;
        public System.Collections.Generic.List<Lubricante> origModelsArrayList;
        private TextView Codigo, txtTrabajos, txtCantidad, txtUM;
        private LinearLayout LyTipo;
        private ModelHolder holder;
        private int pos;
        private CheckBox ChkTrabajos;

        /// <summary>
        /// origModelsArrayList is the same list instance as modelsArrayList, not a copy. resetData
        /// can only restore it if the public modelsArrayList field has since been reassigned.
        /// </summary>
        public LubricantesListView(Context context, System.Collections.Generic.List<Lubricante> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;
            origModelsArrayList = this.modelsArrayList;
        }
        /// <summary>
        /// The row id is the item's hash code.
        /// </summary>
        public override long GetItemId(int position)
        {
            return modelsArrayList[position].GetHashCode();
        }
        /// <summary>
        /// Inflates a new row every time and ignores convertView. Because of that, each Click
        /// handler is attached to a fresh checkbox and never piles up on a recycled one.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            Android.Views.View view = convertView;
            holder = new ModelHolder();

            view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.Lubricantes_Listview, parent, false);

            Codigo = view.FindViewById<TextView>(Resource.Id.txtL_Cod);
            txtTrabajos = view.FindViewById<TextView>(Resource.Id.txtL_Com);
            txtCantidad = view.FindViewById<TextView>(Resource.Id.txtL_Qty);
            txtUM = view.FindViewById<TextView>(Resource.Id.txtL_UM);
            LyTipo = view.FindViewById<LinearLayout>(Resource.Id.layoutTipo);
            ChkTrabajos = view.FindViewById<CheckBox>(Resource.Id.chkL_Seleccion);

            holder.cod = Codigo;
            holder.preg = txtTrabajos;
            holder.cant = txtCantidad;
            holder.um = txtUM;
            holder.tipo = LyTipo;
            holder.chk = ChkTrabajos;
            pos = position;

            // The holder is stored under the layout id as the tag key and read straight back, so
            // holder keeps the same object.
            view.SetTag(Resource.Layout.Lubricantes_Listview, holder);

            holder = (ModelHolder)view.GetTag(Resource.Layout.Lubricantes_Listview);

            Lubricante modelHeaderInfo = modelsArrayList[position];

            // Group-header items keep the layout's default texts and get no checkbox handler. Only
            // their Position is set.
            if (!modelsArrayList[position].getIsGroupHeader())
            {
                // The getTitle indexes 1 to 4 fill code, description, quantity and unit, in that
                // order.
                holder.cod.Text = modelHeaderInfo.getTitle(1);
                holder.preg.Text = modelHeaderInfo.getTitle(2);
                holder.cant.Text = modelHeaderInfo.getTitle(3);
                holder.um.Text = modelHeaderInfo.getTitle(4);
                holder.chk.Checked = modelHeaderInfo.getCheck();

                // The holder is attached to the checkbox so the click handler can find the row's
                // position from the sender alone.
                holder.chk.Tag = holder;
                // The handler runs later, at click time. It reads holder.Position, which is
                // assigned at the end of GetView, so it always sees this row's position.
                holder.chk.Click += delegate (object sender, System.EventArgs e)
                {
                    ModelHolder holderchk = (ModelHolder)((CheckBox)sender).Tag;
                    Lubricante modelHeader = modelsArrayList[holderchk.Position];
                    Lubricante modelBody = (modelsArrayList[holderchk.Position]);

                    if (holderchk.chk.Checked)
                    {
                        modelHeader.setCheck(true);
                    }
                    else
                    {
                        modelHeader.setCheck(false);
                    }

                };

            }
            holder.Position = position;
            return view;
        }
        /// <summary>
        /// Holds the views of one row plus its list position. It extends Java.Lang.Object because
        /// Android view tags must be Java objects.
        /// </summary>
        private class ModelHolder : Java.Lang.Object
        {
            public TextView cod { get; set; }
            public TextView preg { get; set; }
            public TextView cant { get; set; }
            public TextView um { get; set; }
            public LinearLayout tipo { get; set; }
            public CheckBox chk { get; set; }
            public int Position { get; set; }
        };
        /// <summary>
        /// Points the list back at the list that was given to the constructor.
        /// </summary>
        public void resetData()
        {
            modelsArrayList = origModelsArrayList;
        }
        public override int Count
        {
            get
            {
                return modelsArrayList.Count();
            }
        }
        /// <summary>
        /// ElementAt throws for a position outside 0 to Count-1.
        /// </summary>
        public Lubricante getObject(int posicion)
        {
            return modelsArrayList.ElementAt(posicion);
        }
        public override Lubricante this[int index]
        {
            get
            {
                return modelsArrayList[index];
            }
        }
    }

    /// <summary>
    /// Adapter for Repuesto items with the same row and checkbox scheme as LubricantesListView.
    /// Each row also has editable old and new serial fields.
    /// </summary>
    public class RepuestosListView : Android.Widget.BaseAdapter<Repuesto>
    {
        private Context context;
        public System.Collections.Generic.List<Repuesto> modelsArrayList;
        public System.Collections.Generic.List<Repuesto> origModelsArrayList;
        private TextView Codigo, txtTrabajos, txtCantidad, txtUM;
        private EditText txtSerieAntiguo;
        private EditText txtSerieNuevo;
        private LinearLayout LyTipo;
        private ModelHolder holder;
        private int pos;
        private CheckBox ChkTrabajos;

        /// <summary>
        /// As in LubricantesListView, origModelsArrayList refers to the same list object that was
        /// passed in.
        /// </summary>
        public RepuestosListView(Context context, System.Collections.Generic.List<Repuesto> modelsArrayListparam)
        {
            this.context = context;
            this.modelsArrayList = modelsArrayListparam;
            origModelsArrayList = this.modelsArrayList;
        }
        /// <summary>
        /// The row id is the item's hash code.
        /// </summary>
        public override long GetItemId(int position)
        {
            return modelsArrayList[position].GetHashCode();
        }
        /// <summary>
        /// Builds a fresh Repuestos_Listview row on each call. It fills code, description,
        /// quantity, unit and both serials from the item's fields, and sets the checkbox from
        /// getCheck.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            Android.Views.View view = convertView;
            holder = new ModelHolder();

            view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.Repuestos_Listview, parent, false);

            Codigo = view.FindViewById<TextView>(Resource.Id.txtL_Cod);
            txtTrabajos = view.FindViewById<TextView>(Resource.Id.txtR_Com);
            txtCantidad = view.FindViewById<TextView>(Resource.Id.txtL_Qty);
            txtUM = view.FindViewById<TextView>(Resource.Id.txtL_UM);
            txtSerieAntiguo = view.FindViewById<EditText>(Resource.Id.txtR_Antiguo);
            txtSerieNuevo = view.FindViewById<EditText>(Resource.Id.txtR_Nuevo);
            LyTipo = view.FindViewById<LinearLayout>(Resource.Id.layoutTipo);
            ChkTrabajos = view.FindViewById<CheckBox>(Resource.Id.chkR_Seleccion);

            holder.cod = Codigo;
            holder.preg = txtTrabajos;
            holder.cant = txtCantidad;
            holder.um = txtUM;
            holder.antiguo = txtSerieAntiguo;
            holder.nuevo = txtSerieNuevo;
            holder.tipo = LyTipo;
            holder.chk = ChkTrabajos;
            pos = position;

            // The tag is set and read back under the layout id, so the holder is the same object.
            view.SetTag(Resource.Layout.Repuestos_Listview, holder);

            holder = (ModelHolder)view.GetTag(Resource.Layout.Repuestos_Listview);

            Repuesto modelHeaderInfo = modelsArrayList[position];

            // Header items are left with layout defaults and get no click handler.
            if (!modelsArrayList[position].getIsGroupHeader())
            {
                holder.cod.Text = modelHeaderInfo.codigo;
                holder.preg.Text = modelHeaderInfo.descripcion;
                holder.cant.Text = modelHeaderInfo.cantidad;
                holder.um.Text = modelHeaderInfo.UM;
                holder.antiguo.Text = modelHeaderInfo.serieAntiguo;
                holder.nuevo.Text = modelHeaderInfo.serieNueva;
                holder.chk.Checked = modelHeaderInfo.getCheck();

                holder.chk.Tag = holder;
                // The row position is taken from the holder stored on the checkbox when the click
                // happens.
                holder.chk.Click += delegate (object sender, System.EventArgs e)
                {
                    ModelHolder holderchk = (ModelHolder)((CheckBox)sender).Tag;
                    Repuesto modelHeader = modelsArrayList[holderchk.Position];
                    Repuesto modelBody = (modelsArrayList[holderchk.Position]);

                    // Checking a row copies whatever the user typed in the row's old and new
                    // serial fields into the item. A value typed after checking is not captured
                    // until the box is checked again.
                    if (holderchk.chk.Checked)
                    {
                        modelHeader.setCheck(true);
                        modelBody.serieAntiguo = holderchk.antiguo.Text;
                        modelBody.serieNueva = holderchk.nuevo.Text;
                    }
                    else
                    {
                        // Unchecking only clears the flag. Serials captured earlier stay on the
                        // item.
                        modelHeader.setCheck(false);
                    }
                };
            }
            // This must be set for every row, headers included, because the click handler looks up
            // the item by this value.
            holder.Position = position;
            return view;
        }

        private void ChkTrabajosClicked(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Row view holder that adds the two serial EditTexts, typed as TextView. It extends
        /// Java.Lang.Object so it can be stored as a view tag.
        /// </summary>
        private class ModelHolder : Java.Lang.Object
        {
            public TextView cod { get; set; }
            public TextView preg { get; set; }
            public TextView cant { get; set; }
            public TextView um { get; set; }
            public TextView antiguo { get; set; }
            public TextView nuevo { get; set; }
            public LinearLayout tipo { get; set; }
            public CheckBox chk { get; set; }
            public int Position { get; set; }
        };
        /// <summary>
        /// Makes modelsArrayList point at the constructor's list again.
        /// </summary>
        public void resetData()
        {
            modelsArrayList = origModelsArrayList;
        }
        public override int Count
        {
            get
            {
                return modelsArrayList.Count();
            }
        }
        /// <summary>
        /// ElementAt throws when the position is out of range.
        /// </summary>
        public Repuesto getObject(int posicion)
        {
            return modelsArrayList.ElementAt(posicion);
        }
        public override Repuesto this[int index]
        {
            get
            {
                return modelsArrayList[index];
            }
        }
        /// <summary>
        /// Returns null for an empty list or for position -1, which is the value a ListView uses
        /// for no selection. Other positions outside 0 to Count-1 still throw from ElementAt.
        /// </summary>
        public Repuesto getLugar(int posicion)
        {
            if (modelsArrayList.Count > 0 && posicion != -1)
            {
                return modelsArrayList.ElementAt(posicion);
            }
            else
            {
                return null;
            }
        }
    }
}
