/*
 * Runs a preventive-maintenance form on Android. The form is filled either from intent extras or
 * from a lookup in the local SQLite table WTC_DESPACHOS, and the device position is tracked
 * through a LocationClient. Saving validates the fields, then updates or inserts the maintenance
 * row depending on whether a guide number was found. It also queues the same data in TBT_OUT and
 * asks COM_ProcessMessagesOUT to send pending messages. Photos are taken with the camera app,
 * resized, registered and uploaded on a background thread. The signature button passes the whole
 * form to the Firma activity as extras and finishes this one.
 */
using System;
using Java.IO;
using System.Collections.Generic;
using System.Data;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;

using ParserSQL;
using BusinessEntities;
using ConeccionesExternas;
using BusinessLayer;
using LogLibreria;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;
using Android.Preferences;
using Android.Webkit;
using Android.Database;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Java.Interop;
using Android.Hardware;
using Java.Util;
using Android.Speech.Tts;
using Android.Provider;
using Android.Net;
using Android.Content.PM;
using Android.Graphics;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Newtonsoft.Json;
using Android.Graphics.Drawables.Shapes;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Content;
using Android.Support.V4.App;



namespace ObvaRia
{
    [Activity(Label = "Mantención Preventiva", Icon = "@drawable/ic_icon_white", Theme = "@style/AppTheme2", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class MantencionPreventiva : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// Absolute path of the last captured photo, set in OnActivityResult. The upload, the
        /// resend record and deleteImages read this field.
        /// </summary>
        string path = "";
    
        /// <summary>
        /// fsqlite, retail and sqlConn are recreated or reopened by each database method, and the
        /// connection is closed in that method's finally block.
        /// </summary>
        FunctionSqLite fsqlite;
        Retail retail;
        SqliteConnection sqlConn;

        EditText txtCliente;
        EditText txtAfi;
        EditText txtModelo;
        EditText txtHHs;
        EditText txtFecha;
        EditText txtHorometro;
        EditText txtNReclamo;
        EditText txtNIvt;
        EditText txtPPT;
        EditText txtSucursal;
        EditText txtFaena;
        EditText txtUltimoMP;
        EditText txtMP;
        EditText txtOperador;
        EditText txtRepuestos;
        EditText txtFalla;
        EditText txtCausa;
        EditText txtMedida;
        EditText txtDanosClientes;
        EditText txtObservaciones;
        Button btnGuardar;
        Button btnImagenes;
        Button btnFirma ;
        Button btnGrabar;

        CheckBox chkQ1;
        CheckBox chkQ2;
        CheckBox chkQ3;

        Spinner spnNeumatico;
        Spinner spnDesgaste;
        Spinner spnLubricacion;
        
        EditText txtNombre;
        EditText txtCargo;
        CheckBox chkSinfirma;


        Spinner spnEvaluacion;
        /// <summary>
        /// AFI received as the "myAFI" extra when no "guia" extra is present. It is the key for the
        /// WTC_DESPACHOS lookup in BuscaGuia.
        /// </summary>
        string myAFI;
        /// <summary>
        /// Guide number, taken from the "guia" extra or from the nro_guia column. It is the key for
        /// the update path in ingresarFormulario and is forwarded to Firma.
        /// </summary>
        string guia;
        /// <summary>
        /// True once a guide number came from the intent or from the lookup. It selects
        /// UpdateMantencionPreventiva over InsertaTBTMantencion when saving.
        /// </summary>
        bool existeGuia;

        private LocationManager _locationManager;
        /// <summary>
        /// Coordinates as strings with a dot decimal separator. They stay null until OnConnected or
        /// OnLocationChanged runs, which is why ingresarFormulario coerces null to an empty string.
        /// </summary>
        private string latitud;
        private string longitud;
        private string Alt;

        string paginaAnterior;

        ActionBar bar;

        ProgressDialog dialogo;

        /// <summary>
        /// Set when InicializaGPS already showed the GPS-disabled dialog, so OnResume does not show
        /// it a second time on first display.
        /// </summary>
        bool iniciado;

        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        /// <summary>
        /// Always true here, so OnConnected always subscribes to periodic updates.
        /// </summary>
        private bool mUpdatesRequested = true;

        private int posicionEstados;
        private int posicionParentescos;

        /// <summary>
        /// Photo base name without extension, built in tomarFoto and reused in OnActivityResult for
        /// the resized file and its TBT_OUT record.
        /// </summary>
        private string _filename;
        private ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier read from default shared preferences, with an empty-string default. It
        /// is passed to EnviarListaMensajes after every database write.
        /// </summary>
        private string idMobile;

        private string CodCliente = string.Empty; 
        private string tipoflujo = string.Empty;
        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;
        private AlertDialog dialogoEditar;
        private Location _currentLocation;
        private bool seActualiza;
        public TextToSpeech SpeechText { get; set; }
        private File archivo;
        private File carpeta;
        bool puedeHablar;
        BroadcastHablar hablar;

        /// <summary>
        /// Request code passed to StartActivityForResult when launching the camera.
        /// </summary>
        private static readonly int CODIGO_FOTO = 10;

        /// <summary>
        /// Name of the local SQLite database that every read and write in this activity opens.
        /// </summary>
        private static String dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// Single sender instance, called after each save or image registration to push queued
        /// TBT_OUT messages.
        /// </summary>
        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();


        /// <summary>
        /// SetContentView must run before Inicializaelementos, because every FindViewById there
        /// depends on the inflated layout.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MantencionPreventiva);

            // Habilita botón para atrás
            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            // Fills the form before GPS starts, so the lookup and extras loading do not wait on
            // location.
            Inicializaelementos();

            // Must run before OnStart, because OnStart calls Connect on the mLocationClient
            // created here.
            InicializaGPS();

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            // Read after the form is filled, because neither BuscaGuia nor CargaDataIntent needs
            // the device id.
            idMobile = preferencias.GetString("idMobile", "");

            // Keeps the soft keyboard hidden when the activity opens, even though the first field
            // can take focus.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Binds the views and button handlers, then chooses where the initial data comes from.
        /// </summary>
        void Inicializaelementos()
        {
            txtAfi = FindViewById<EditText>(Resource.Id.txtAfi);
            txtHorometro = FindViewById<EditText>(Resource.Id.txtHorometro);
            txtOperador = FindViewById<EditText>(Resource.Id.txtNombreOperador);
            txtDanosClientes = FindViewById<EditText>(Resource.Id.txtDanosClientes);
            txtObservaciones = FindViewById<EditText>(Resource.Id.txtObservaciones);
            txtNombre = FindViewById<EditText>(Resource.Id.txtNombreFirma);
            txtCargo = FindViewById<EditText>(Resource.Id.txtCargoFirma);
            chkSinfirma = FindViewById<CheckBox>(Resource.Id.chkSinFirma);

            btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
            btnImagenes = FindViewById<Button>(Resource.Id.btnFoto);
            btnFirma = FindViewById<Button>(Resource.Id.btnFirma);

            txtCliente = FindViewById<EditText>(Resource.Id.txtCliente);
            txtModelo = FindViewById<EditText>(Resource.Id.txtModelo);
            txtHHs = FindViewById<EditText>(Resource.Id.txtHHs);
            txtUltimoMP = FindViewById<EditText>(Resource.Id.txtUltimoMp);
            txtMP = FindViewById<EditText>(Resource.Id.txtMP);
            txtPPT = FindViewById<EditText>(Resource.Id.txtPpt);
            chkQ1 = FindViewById<CheckBox>(Resource.Id.chkPM1);
            chkQ2 = FindViewById<CheckBox>(Resource.Id.chkPM2);
            chkQ3 = FindViewById<CheckBox>(Resource.Id.chkPM3);

            btnGuardar.Click += btnGuardar_Click;
            btnImagenes.Click += btnImagenes_Click;
            btnFirma.Click += btnFirma_Click;

            // Must run before CargaDataIntent, because that method calls SetSelection on the
            // spinners and would hit null fields otherwise.
            InicializaSpinner();
            // With no "guia" extra, the form is looked up by AFI. Otherwise every field is
            // restored from extras that use the same keys SaveDataBill writes, and the restored
            // guide is marked as existing so that saving updates instead of inserting.
            if (Intent.GetStringExtra("guia") == null)
            {
                myAFI = Intent.GetStringExtra("myAFI");
                BuscaGuia(myAFI);
            }
            else
            {
                CargaDataIntent();
                existeGuia = true;
            }
        }

        #region Metodos

        #region Inicializa Spinner

        /// <summary>
        /// Evaluacion and Lubricacion each use their own string array, while Desgaste and Neumatico
        /// share estado_reducido_item. ArrayAdapter reports an item's position as its id, so
        /// SelectedItemId is the position. For example, picking the third entry stores "2", and
        /// CargaDataIntent restores it with SetSelection(2).
        /// </summary>
        void InicializaSpinner()
        {
            spnEvaluacion = FindViewById<Spinner>(Resource.Id.spnEvaluacion);
            spnLubricacion = FindViewById<Spinner>(Resource.Id.spnLubricacion);
            spnDesgaste = FindViewById<Spinner>(Resource.Id.spnDesgaste);
            spnNeumatico = FindViewById<Spinner>(Resource.Id.spnNeumatico);

            this.spnEvaluacion.ItemSelected += spnEvaluacion_ItemSelected;
            var spnEvaluacionAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.evaluacion_item, Android.Resource.Layout.SimpleSpinnerItem);
            spnEvaluacionAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnEvaluacion.Adapter = spnEvaluacionAdapter;

            this.spnLubricacion.ItemSelected += spnLubricacion_ItemSelected;
            var spnLubricacionAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.estado_item, Android.Resource.Layout.SimpleSpinnerItem);
            spnLubricacionAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnLubricacion.Adapter = spnLubricacionAdapter;

            this.spnDesgaste.ItemSelected += spnDesgaste_ItemSelected;
            var spnDesgasteAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.estado_reducido_item, Android.Resource.Layout.SimpleSpinnerItem);
            spnDesgasteAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnDesgaste.Adapter = spnDesgasteAdapter;

            this.spnNeumatico.ItemSelected += spnNeumatico_ItemSelected;
            var spnNeumaticoAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.estado_reducido_item, Android.Resource.Layout.SimpleSpinnerItem);
            spnNeumaticoAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnNeumatico.Adapter = spnNeumaticoAdapter;
        }

        /// <summary>
        /// The sender is the same spinner, so reassigning the field changes nothing. Saving reads
        /// SelectedItemId directly rather than anything computed here.
        /// </summary>
        void spnEvaluacion_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnEvaluacion = (Spinner)sender;
            string itemIdAtPosition = spnEvaluacion.GetItemIdAtPosition(e.Position).ToString();
        }

        void spnLubricacion_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnLubricacion = (Spinner)sender;
            string itemIdAtPosition = spnLubricacion.GetItemIdAtPosition(e.Position).ToString();
        }

        void spnDesgaste_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnDesgaste = (Spinner)sender;
            string itemIdAtPosition = spnDesgaste.GetItemIdAtPosition(e.Position).ToString();
        }

        void spnNeumatico_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spnNeumatico = (Spinner)sender;
            string itemIdAtPosition = spnNeumatico.GetItemIdAtPosition(e.Position).ToString();
        }

        #endregion

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ActionBar_MantencionPreventiva, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Only the Home (up) item is handled. It finishes the activity without saving, so unsaved
        /// form data is lost.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConnectivityManager connMgr = (ConnectivityManager)
            this.GetSystemService(Activity.ConnectivityService);

            switch (item.ItemId)
            {

                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Checks the GPS provider and prepares the location client and request. Connecting is left
        /// to OnStart.
        /// </summary>
        void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(LocationService);
            // When GPS is off, the notice is shown here and iniciado is set, which keeps OnResume
            // from showing it again right after creation.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                this.iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }

            // This activity is both the connection callback and the failure listener, so
            // OnConnected and OnConnectionFailed below receive the results.
            mLocationClient = new LocationClient(this, this, this);
            // Create the LocationRequest object
            mLocationRequest = LocationRequest.Create();
            // Use high accuracy
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Set the update interval to 5 seconds
            mLocationRequest.SetInterval(5000);
            // Set the fastest update interval to 1 second
            mLocationRequest.SetFastestInterval(1000);


        }

        /// <summary>
        /// Connects on every start, paired with the disconnect in OnStop. The broadcast receiver is
        /// registered here and unregistered in OnPause.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();
            iniciarAnuncios();
        }

        /// <summary>
        /// Listens for BroadcastHablar.ACTION_RESP in the default category. A new receiver instance
        /// replaces the field on each start.
        /// </summary>
        void iniciarAnuncios()
        {
            IntentFilter filter = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filter.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            this.RegisterReceiver(hablar, filter);
        }


        /// <summary>
        /// Builds a new dialog for every message and replaces _alertDialog. Show does not block, so
        /// the caller keeps running while the dialog is visible.
        /// </summary>
        void showDialogResponse(string message, string title = "")
        {
            builder = new AlertDialog.Builder(this);

            _alertDialog = builder.Create();

            _alertDialog.SetTitle(title);

            _alertDialog.SetMessage(message);
            // The button handler dismisses whatever dialog the field holds at click time.
            _alertDialog.SetButton("Aceptar", (s, ev) =>
            {
                _alertDialog.Dismiss();
            });
            _alertDialog.Show();
        }

        #region Mapa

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

        #endregion

        #region GPS

        /// <summary>
        /// Takes the last known fix as a starting value. LastLocation can be null, for example
        /// right after the device boots, and then the coordinates become empty strings.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            // Get the current location
            Android.Locations.Location currentLocation = mLocationClient.LastLocation;
            //Check to see if we got a location
            if (currentLocation == null)
            {
                latitud = "";
                longitud = "";
            }
            else
            {
                // ToString follows the current culture, so with a comma decimal separator -33,45
                // becomes -33.45 after the replace. Altitude is kept only when a fix exists.
                latitud = currentLocation.Latitude.ToString().Replace(',', '.');
                longitud = currentLocation.Longitude.ToString().Replace(',', '.');
                Alt = currentLocation.Altitude.ToString().Replace(',', '.');
            }

            // Request location updates
            if (mUpdatesRequested)
            {
                // Subscribes this activity to updates using the 5 s interval and 1 s fastest
                // interval set in InicializaGPS.
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionFailed(ConnectionResult p0)
        {
            // Only shows a short toast. Latitude and longitude keep their previous values,
            // possibly null.
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Each update overwrites the coordinates, so a save or the signature hand-off uses
        /// whichever fix arrived last.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            latitud = p0.Latitude.ToString().Replace(',', '.');
            longitud = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }
        #endregion

        public void OnInit([GeneratedEnum] OperationResult status)
        {
        }

        /// <summary>
        /// bool.ToString yields "True" or "False". "True" and "true" map to "1", and anything else,
        /// including null, maps to "0". convertBool reverses this mapping.
        /// </summary>
        string convertBit(string dato)
        {
            string retorno;
            if (dato == "true" || dato == "True")
            {
                retorno = "1";
            }
            else
            {
                retorno = "0";
            }

            return retorno;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which is the only message shown.
        /// Checks: AFI present, customer damages present, and a signer.
        /// </summary>
        bool validaFormulario()
        {
            if (txtAfi.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo AFI", "Error al ingreso de datos");
                return false;
            }
            if (txtDanosClientes.Text == "")
            {
                showDialogResponse("Debe ingresar datos en el campo Daños Cliente", "Error al ingreso de datos");
                return false;
            }

            // The signer check fails only when name and position are both empty and "no signature"
            // is unchecked, so filling either text field is enough.
            if (txtNombre.Text == "" && txtCargo.Text == "" && chkSinfirma.Checked == false)
            {
                showDialogResponse("Debe validar con el cliente", "Error en ingreso de datos.");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Disconnecting stops the updates requested in OnConnected. The IsConnected guard skips it
        /// when the connection never completed.
        /// </summary>
        protected override void OnStop()
        {
            // After disconnect() is called, the client is considered "dead".
            base.OnStop();
            if (mLocationClient.IsConnected)
            {
                mLocationClient.Disconnect();
            }

        }

        /// <summary>
        /// Warns on later resumes if GPS was switched off after creation. It stays silent on the
        /// first resume when InicializaGPS already warned.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

                _locationManager = (LocationManager)GetSystemService(LocationService);
                if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !this.iniciado)
                {
                    showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
                }
        }
        /// <summary>
        /// UnregisterReceiver throws when the receiver is not currently registered, for example on
        /// a second pause without an OnStart in between. The catch absorbs that.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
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
        /// Asks the package manager for activities that handle ActionImageCapture with
        /// MatchDefaultOnly. A photo is possible when at least one is found.
        /// </summary>
        private bool PodemosSacarFoto()
        {
            // Crea un "intent"
            Intent intent = new Intent(MediaStore.ActionImageCapture);

            var packageManager = PackageManager;
            IList<ResolveInfo> availableActivities = packageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        /// <summary>
        /// Creates a single-level folder under the public Pictures directory. It stores the folder
        /// in the shared App._dir, which tomarFoto and OnActivityResult use to build file paths.
        /// </summary>
        private void crearCarpetaFoto()
        {
            carpeta = new File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "Eldelio_FirmasFotos");

            if (!carpeta.Exists())
                carpeta.Mkdir();

            App._dir = carpeta;
        }


        /// <summary>
        /// Any result other than Canceled is treated as a finished capture of App._file.
        /// requestCode is passed to the base class but not tested.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (resultCode != Result.Canceled)
            {
                Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                // The target size is the screen height in pixels and a fixed width of 2064,
                // together with the portrait flag. All of these go to
                // BitmapHelpers.ResizeBitmapInMemory.
                int h = this.Resources.DisplayMetrics.HeightPixels;
                int w = 2064;

                bool isPortrait = false;

                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    isPortrait = true;
                }

                Byte[] bitmapData = BitmapHelpers.ResizeBitmapInMemory(App._file.Path, w, h, isPortrait);

                // Remembers the camera's output path for the upload and for the resend record if
                // the upload fails.
                path = App._file.AbsolutePath;

                // This resolves to the same App._dir and _filename.jpg as App._file. The resized
                // bytes therefore replace the camera's file, and the upload below sends the
                // resized image.
                File redFile = new File(BusinessEntities.App._dir, _filename + ".jpg");
                redFile.CreateNewFile();
                FileOutputStream fos = new FileOutputStream(redFile);
                fos.Write(bitmapData);
                fos.Close();

                // The registration uses AFI and horometro joined by a dash. For example, AFI "123"
                // and horometro "450" give "123-450".
                String userGuia = this.txtAfi.Text + "-" + this.txtHorometro.Text;

                RegistraAlmacenamientoImagen(_filename + ".jpg", userGuia);

                // The media-scan broadcast makes the new file visible to gallery apps.
                mediaScanIntent.SetData(contentUri);
                this.SendBroadcast(mediaScanIntent);


                showDialogResponse("Foto almacenada correctamente.", "Tarea Realizada");

                dialogo = new ProgressDialog(this);
                dialogo.SetMessage("Subiendo la foto al servidor, por favor espere");
                dialogo.Show();

                // The upload runs off the UI thread because it is a network call. The result is
                // handled through RunOnUiThread because dialogs may only be touched on the UI
                // thread.
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    SubirArchivos _subir = new SubirArchivos();
                    string respuesaSubida = _subir.subirFoto(path);

                    RunOnUiThread(() =>
                    {
                        dialogo.Dismiss();
                        // Only the exact reply "Guardado" counts as success. Any other reply
                        // stores the path for a later resend, and the message depends on whether
                        // that insert worked.
                        if (respuesaSubida == "Guardado")
                        {
                            showDialogResponse("Foto enviada correctamente.", "Tarea Realizada");
                        }
                        else
                        {
                            bool answer = SaveImgForResent(path);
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

        void RegistraAlmacenamientoImagen(string filename, string guia)
        {
            // Timestamp in "yyyyMMdd HH:mm" format, the same format used for the form's Fecha.
            String fechaHora = System.DateTime.Now.ToString("yyyyMMdd HH:mm");


            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool base_datos = fsqlite.ExistDataBase(dataBaseName);

            if (base_datos)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);


                try
                {
                    string[] parames = {
                                guia,
                                filename,
                                fechaHora
                                };

                    string[] values =
                                { "@nro_guia",
                                "@filename",
                                "@fechahora"
                                };


                    retail.InsertaData(sqlConn, parames, values, "TBT_OUT", "Img");
                }
                catch
                {
                    LogInterno _logInterno = new LogInterno();
                    _logInterno.ingresarError(Errores.ERROR_INSERTAR_REGISTRO);
                }
                finally
                {
                    // The send is triggered even when the insert failed, so any previously queued
                    // messages still go out.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(this.idMobile, this);
                }
            }
        }

        /// <summary>
        /// Builds the photo file name and launches the camera. The result arrives in
        /// OnActivityResult.
        /// </summary>
        private void tomarFoto()
        {
            ISharedPreferences preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            string Empresa = preferencias.GetString("Empresa", "");
            string CodigoMovil = preferencias.GetString("Movil", "");

            String nombre;
            String mensaje;
            String tipo;

            // Because of the dash, this string is never empty. Whether an order exists is decided
            // by ExisteGuia, which looks only at AFI.
            String userGuia = this.txtAfi.Text + "-" + this.txtHorometro.Text;

            if (PodemosSacarFoto())
            {
                crearCarpetaFoto();

                if (userGuia != "")
                {
                    if (ExisteGuia())
                    {
                        // Name pattern: foto_<AFI>-<horometro>, with _<Movil>_<Empresa> appended
                        // when the Empresa preference is set.
                        var filename = "foto_" + userGuia;
                        if (Empresa != "")
                        {
                            filename = filename + "_" + CodigoMovil;
                            filename = filename + "_" + Empresa;
                        }
                        // The camera is launched only when the Empresa preference is non-empty.
                        // Otherwise the method ends without a message.
                        if (Empresa != "")
                        {
                            Intent intent = new Intent(MediaStore.ActionImageCapture);
                            string[] images = carpeta.List();
                            // The suffix is the number of entries already in the folder. For
                            // example, three existing files give "..._3", so later photos get new
                            // names.
                            _filename = string.Format(filename + "_{0}", images.Length);

                            App._file = new File(App._dir, _filename + ".jpg");
                            // ExtraOutput tells the camera app to write the full image to
                            // App._file instead of returning a thumbnail.
                            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
                            StartActivityForResult(intent, CODIGO_FOTO);
                        }
                    }
                    else
                    {
                        nombre = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una foto";
                        mensaje = "Denegado";
                        showDialogResponse(nombre, mensaje);
                        showDialogResponse("La guía informada aún no ha sido ingresada. Por favor, ingrese esta guía antes de asignar una foto", "Denegado");
                    }
                }
                else
                {
                    nombre = "Primero debe ingresar un número de orden";
                    mensaje = "Denegado";
                    showDialogResponse(nombre, mensaje);
                }
            }
            else
            {
                nombre = "No es posible utilizar esta característica";
                mensaje = "Error";
                showDialogResponse(nombre, mensaje);
            }


        }

        /// <summary>
        /// Stores the path with Procesado "0" through InsertaImgsNoEnviadas and returns that call's
        /// result. It returns false when the database is missing or the insert throws.
        /// </summary>
        bool SaveImgForResent(string path)
        {
            bool resultado = false;

            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool base_datos = fsqlite.ExistDataBase(dataBaseName);

            if (base_datos)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);


                try
                {
                    string[] parames = {
                                path,
                                "0"
                                };

                    string[] values =
                                { "@Path",
                                "@Procesado"
                                };


                    resultado = retail.InsertaImgsNoEnviadas(sqlConn, parames, values);
                }
                catch
                {
                    LogInterno _logInterno = new LogInterno();
                    _logInterno.ingresarError(Errores.ERROR_INSERTAR_REGISTRO);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Deletes the file named by the path field rather than by a parameter. It does nothing if
        /// the file is already gone.
        /// </summary>
        void deleteImages()
        {
            Java.IO.File file = new Java.IO.File(path);
            if (file.Exists())
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Requires dialogo to exist already, because it reuses the field instead of creating one.
        /// On "Guardado" it calls deleteImages, which removes the file at the path field, not at
        /// the argument.
        /// </summary>
        private void subirFoto(string path)
        {
            dialogo.SetMessage("Subiendo la pagina al servidor, por favor espere");
            dialogo.Show();

            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                SubirArchivos _subir = new SubirArchivos();
                string isReady = _subir.subirFoto(path);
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
        /// Requires a non-empty AFI, checked through ExisteGuia. It then copies all form state into
        /// the intent, starts Firma and finishes this activity. After that, the form data lives
        /// only in those extras.
        /// </summary>
        private void btnFirma_Click(object sender, EventArgs e)
        {
            String userGuia = this.txtAfi.Text + "-" + this.txtHorometro.Text;

            if (userGuia != "")
            {
                if (ExisteGuia())
                {
                    Intent intent = new Intent(this, typeof(Firma));

                    SaveDataBill(intent);

                    this.StartActivity(intent);
                    this.Finish();
                }
                else
                {
                    var nombre = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una firma";
                    var mensaje = "Denegado";
                    showDialogResponse(nombre, mensaje);
                }
            }
            else
            {
                var nombre = "Debe ingresar un número de orden primero.";
                var mensaje = "Error al almacenar firma";
                showDialogResponse(nombre, mensaje);
            }
        }

        /// <summary>
        /// Keys match those read in CargaDataIntent. Check boxes travel as "1"/"0" through
        /// convertBit, and spinners travel as their item id, which is the position. guia can be
        /// null when neither the extras nor the lookup supplied one.
        /// </summary>
        void SaveDataBill(Intent intent)
        {
            intent.PutExtra("guia", this.guia);

            intent.PutExtra("TipoTarea", "MP");

            intent.PutExtra("AFI", this.txtAfi.Text.ToString());
            intent.PutExtra("Cod_tec", "");
            intent.PutExtra("Horometro", this.txtHorometro.Text.ToString());
            intent.PutExtra("Operador", this.txtOperador.Text.ToString());
            intent.PutExtra("DanosCliente", this.txtDanosClientes.Text.ToString());
            intent.PutExtra("Observaciones", this.txtObservaciones.Text.ToString());
            intent.PutExtra("NombreFirma", this.txtNombre.Text.ToString());
            intent.PutExtra("CargoFirma", this.txtCargo.Text.ToString());
            intent.PutExtra("SinFirma", convertBit(this.chkSinfirma.Checked.ToString()));
            intent.PutExtra("Lubricacion", this.spnLubricacion.SelectedItemId.ToString());
            intent.PutExtra("Desgaste", this.spnDesgaste.SelectedItemId.ToString());
            intent.PutExtra("Neumatico", this.spnNeumatico.SelectedItemId.ToString());
            // Fecha is taken at hand-off time, not when the form was opened.
            intent.PutExtra("Fecha", System.DateTime.Now.ToString("yyyyMMdd HH:mm"));
            intent.PutExtra("Evaluacion", this.spnEvaluacion.SelectedItemId.ToString());
            intent.PutExtra("Cliente", this.txtCliente.Text.ToString());
            intent.PutExtra("Modelo", this.txtModelo.Text.ToString());
            intent.PutExtra("Hhs", this.txtHHs.Text.ToString());
            intent.PutExtra("UltimoMP", this.txtUltimoMP.Text.ToString());
            intent.PutExtra("MP", this.txtMP.Text.ToString());
            intent.PutExtra("PPT", this.txtPPT.Text.ToString());
            intent.PutExtra("Q1", convertBit(this.chkQ1.Checked.ToString()));
            intent.PutExtra("Q2", convertBit(this.chkQ2.Checked.ToString()));
            intent.PutExtra("Q3", convertBit(this.chkQ3.Checked.ToString()));
            intent.PutExtra("latitud", this.latitud);
            intent.PutExtra("longitud", this.longitud);
            // "Vista" names this screen as the sender.
            intent.PutExtra("Vista", "MantencionPreventiva");
        }

        /// <summary>
        /// Tests only that the AFI box has text. It does not query the database and does not read
        /// the existeGuia field.
        /// </summary>
        bool ExisteGuia()
        {
            bool guia = false;
            if (txtAfi.Text == "")
            {
                guia = false;
            }
            else
            {
                guia = true;
            }
            return guia;
        }

        /// <summary>
        /// Reverses SaveDataBill. int.Parse throws on a missing or non-numeric spinner extra, so
        /// all four of those extras must be present. For example, "2" selects the third entry.
        /// </summary>
        void CargaDataIntent()
        {

            this.txtAfi.Text = Intent.GetStringExtra("AFI");
            this.txtHorometro.Text = Intent.GetStringExtra("Horometro");
            this.txtOperador.Text = Intent.GetStringExtra("Operador");
            this.txtDanosClientes.Text = Intent.GetStringExtra("DanosCliente");
            this.txtObservaciones.Text = Intent.GetStringExtra("Observaciones");

            this.txtNombre.Text = Intent.GetStringExtra("NombreFirma");
            this.txtCargo.Text = Intent.GetStringExtra("CargoFirma");
            this.chkSinfirma.Checked = convertBool(Intent.GetStringExtra("SinFirma"));

            this.txtCliente.Text = Intent.GetStringExtra("Cliente");
            this.txtModelo.Text = Intent.GetStringExtra("Modelo");
            this.txtHHs.Text = Intent.GetStringExtra("Hhs");
            this.txtUltimoMP.Text = Intent.GetStringExtra("UltimoMP");
            this.txtMP.Text = Intent.GetStringExtra("MP");
            this.txtPPT.Text = Intent.GetStringExtra("PPT");
            this.chkQ1.Checked = convertBool(Intent.GetStringExtra("Q1"));
            this.chkQ2.Checked = convertBool(Intent.GetStringExtra("Q2"));
            this.chkQ3.Checked = convertBool(Intent.GetStringExtra("Q3"));

            this.spnLubricacion.SetSelection(int.Parse(Intent.GetStringExtra("Lubricacion")));
            this.spnDesgaste.SetSelection(int.Parse(Intent.GetStringExtra("Desgaste")));
            this.spnNeumatico.SetSelection(int.Parse(Intent.GetStringExtra("Neumatico")));
            this.spnEvaluacion.SetSelection(int.Parse(Intent.GetStringExtra("Evaluacion")));
            this.guia = Intent.GetStringExtra("guia");
        }

        /// <summary>
        /// Only "1" gives true, and null or any other text gives false, which mirrors convertBit.
        /// </summary>
        bool convertBool(string dato)
        {
            if (dato == "1")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// ingresarFormulario already shows its own dialogs, so this result dialog opens on top of
        /// them. A validation failure also returns false and leads to the error message here.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            if (ingresarFormulario())
            {
                showDialogResponse("Mantención Preventiva ingresada con exito.", "Ingreso exitoso");
            }
            else
            {
                showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
            }
        }

        /// <summary>
        /// Validates the form, writes the maintenance row, queues it in TBT_OUT and triggers
        /// sending. It returns false without touching the data when validation fails.
        /// </summary>
        protected bool ingresarFormulario()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool base_datos = fsqlite.ExistDataBase(dataBaseName);
            bool resultInsertar = false;
            if (validaFormulario())
            {
                // The connection is opened only when the database file exists. The finally block
                // still closes sqlConn and sends queued messages.
                if (base_datos)
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string _afi = this.txtAfi.Text.ToString();
                    string _Horometro = this.txtHorometro.Text.ToString();
                    string _Operador = this.txtOperador.Text.ToString();
                    string _Observaciones = this.txtObservaciones.Text.ToString();
                    string _DanosCliente = this.txtDanosClientes.Text.ToString();

                    string _NombreFirma = this.txtNombre.Text.ToString();
                    string _CargoFirma = this.txtCargo.Text.ToString();

                    string _Lubricacion = this.spnLubricacion.SelectedItemId.ToString();
                    string _Desgaste = this.spnDesgaste.SelectedItemId.ToString();
                    string _Neumatico = this.spnNeumatico.SelectedItemId.ToString();
                    string _Evaluacion = this.spnEvaluacion.SelectedItemId.ToString();

                    // Spinner values are item ids, which are positions. Check boxes go through
                    // convertBit to "1"/"0".
                    string _SinFirma = convertBit(this.chkSinfirma.Checked.ToString());
                    string _Fecha = System.DateTime.Now.ToString("yyyyMMdd HH:mm");
                    string _Cliente = this.txtCliente.Text.ToString();
                    string _Modelo = this.txtModelo.Text.ToString();
                    string _Hhs = this.txtHHs.Text.ToString();
                    string _UltimaMP = this.txtUltimoMP.Text.ToString();
                    string _MP = this.txtMP.Text.ToString();
                    string _PPT = this.txtPPT.Text.ToString();
                    string _q1 = convertBit(this.chkQ1.Checked.ToString());
                    string _q2 = convertBit(this.chkQ2.Checked.ToString());
                    string _q3 = convertBit(this.chkQ3.Checked.ToString());
                    // The three check boxes are packed in Q1,Q2,Q3 order. For example, Q1 and Q3
                    // checked with Q2 unchecked gives "101".
                    string _impacto = _q1 + _q2 + _q3;
                    string _Cod_tec = "";
                    string _TipoTarea = "MP";

                    string _nro_guia;
                    if (existeGuia)
                    {
                        _nro_guia = guia;
                    }
                    else
                    {
                        // Without a known guide, a number is made from the AFI, a dash and today's
                        // yyyyMMdd date. A second new save of the same AFI on the same day
                        // produces the same number.
                        _nro_guia = _afi + "-" + System.DateTime.Now.ToString("yyyyMMdd");
                    }

                    // Coordinates are still null when no location callback has run yet, so they
                    // are replaced with empty strings before binding.
                    if (latitud == null)
                        latitud = "";
                    if (longitud == null)
                        longitud = "";


                    // 25 values matched by index with the 25 parameter names below. Adding,
                    // removing or reordering an entry requires the same change in values,
                    // parametersSend and valuesSend.
                    string[] parames = {
                            _nro_guia,
                            _afi,
                            _Horometro,
                            _Operador,
                            _Observaciones,
                            _DanosCliente,
                            _NombreFirma,
                            _CargoFirma,
                            _Lubricacion,
                            _Desgaste,
                            _Neumatico,
                            _Evaluacion,
                            _SinFirma,
                            _Fecha,
                            _Cliente,
                            _Modelo,
                            _Hhs,
                            _UltimaMP,
                            _MP,
                            _PPT,
                            _impacto,
                            _Cod_tec,
                            _TipoTarea,
                            latitud,
                            longitud
                    };

                    string[] values =
                                { "@nro_guia",
                                "@AFI",
                                "@Horometro",
                                "@Operador",
                                "@Observaciones",
                                "@DañosCliente",
                                "@NombreFirma",
                                "@CargoFirma",
                                "@Lubricacion",
                                "@Desgaste",
                                "@Neumatico",
                                "@Evaluacion",
                                "@SinFirma",
                                "@Fecha",
                                "@Cliente",
                                "@Modelo",
                                "@Hhs",
                                "@UltimaMP",
                                "@MP",
                                "@NumPPT",
                                "@Impacto",
                                "@Cod_tec",
                                "@TipoTarea",
                                "@latitud",
                                "@longitud"};
                    string mensajeRespuesta = "";
                    // An existing guide updates its row, and a new one is inserted. The success
                    // text is the same on both paths.
                    if (existeGuia)
                    {
                        resultInsertar = retail.UpdateMantencionPreventiva(sqlConn, parames, values);
                        mensajeRespuesta = "Datos Ingresados Correctamente.";
                    }
                    else
                    {
                        resultInsertar = retail.InsertaTBTMantencion(sqlConn, parames, values);
                        mensajeRespuesta = "Datos Ingresados Correctamente.";
                    }
                    // Only a successful write is queued in TBT_OUT with type "MP", using the same
                    // parameters and names as the local write.
                    if (resultInsertar)
                    {
                        string[] parametersSend = {
                            _nro_guia,
                            _afi,
                            _Horometro,
                            _Operador,
                            _Observaciones,
                            _DanosCliente,
                            _NombreFirma,
                            _CargoFirma,
                            _Lubricacion,
                            _Desgaste,
                            _Neumatico,
                            _Evaluacion,
                            _SinFirma,
                            _Fecha,
                            _Cliente,
                            _Modelo,
                            _Hhs,
                            _UltimaMP,
                            _MP,
                            _PPT,
                            _impacto,
                            _Cod_tec,
                            _TipoTarea,
                            latitud,
                            longitud
                    };

                        string[] valuesSend =
                                {
                                "@nro_guia",
                                "@AFI",
                                "@Horometro",
                                "@Operador",
                                "@Observaciones",
                                "@DañosCliente",
                                "@NombreFirma",
                                "@CargoFirma",
                                "@Lubricacion",
                                "@Desgaste",
                                "@Neumatico",
                                "@Evaluacion",
                                "@SinFirma",
                                "@Fecha",
                                "@Cliente",
                                "@Modelo",
                                "@Hhs",
                                "@UltimaMP",
                                "@MP",
                                "@NumPPT",
                                "@Impacto",
                                "@Cod_tec",
                                "@TipoTarea",
                                "@latitud",
                                "@longitud"};


                        retail.InsertaData(sqlConn, parametersSend, valuesSend, "TBT_OUT", "MP");

                        showDialogResponse(mensajeRespuesta, "Tarea Realizada");


                    }
                    else
                    {
                        showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is shown to the user, and a fixed error code is
                    // logged.
                    showDialogResponse(ex.ToString(), "Error");
                    LogInterno _logInterno = new LogInterno();
                    _logInterno.ingresarError(Errores.ERROR_INGRESAR_FORMULARIO);
                }
                finally
                {
                    // Sending runs whether the save succeeded or failed, so earlier queued
                    // messages are still pushed.
                    fsqlite.CloseConection(sqlConn);
                    this.envioDatos.EnviarListaMensajes(this.idMobile, this);
                }
            }
            return resultInsertar;
        }

        private void btnImagenes_Click(object sender, EventArgs e)
        {
            tomarFoto();
        }

        /// <summary>
        /// Makes the normally prefilled fields editable: it applies the textbox background, enables
        /// focus in both modes and sets text and hint colors to #212121. It is called only when the
        /// lookup returns no table.
        /// </summary>
        void ActivaInputs()
        {
            txtAfi.SetBackgroundResource(Resource.Drawable.textbox);
            txtCliente.SetBackgroundResource(Resource.Drawable.textbox);
            txtModelo.SetBackgroundResource(Resource.Drawable.textbox);
            txtHHs.SetBackgroundResource(Resource.Drawable.textbox);
            txtUltimoMP.SetBackgroundResource(Resource.Drawable.textbox);
            txtMP.SetBackgroundResource(Resource.Drawable.textbox);
            txtPPT.SetBackgroundResource(Resource.Drawable.textbox);

            //Para poder modificar el texto de las cajas de texto anteriores
            txtAfi.Focusable = true;
            txtAfi.FocusableInTouchMode = true;
            txtCliente.Focusable = true;
            txtCliente.FocusableInTouchMode = true;
            txtModelo.Focusable = true;
            txtModelo.FocusableInTouchMode = true;
            txtHHs.Focusable = true;
            txtHHs.FocusableInTouchMode = true;
            txtUltimoMP.Focusable = true;
            txtUltimoMP.FocusableInTouchMode = true;
            txtMP.Focusable = true;
            txtMP.FocusableInTouchMode = true;
            txtPPT.Focusable = true;
            txtPPT.FocusableInTouchMode = true;

            //Funcionalidad para el cambio del color del texto y hint en edittext
            Android.Graphics.Color txtColor = Android.Graphics.Color.ParseColor("#212121");

            txtAfi.SetTextColor(txtColor);
            txtCliente.SetTextColor(txtColor);
            txtModelo.SetTextColor(txtColor);
            txtHHs.SetTextColor(txtColor);
            txtUltimoMP.SetTextColor(txtColor);
            txtMP.SetTextColor(txtColor);
            txtPPT.SetTextColor(txtColor);

            txtAfi.SetHintTextColor(txtColor);
            txtCliente.SetHintTextColor(txtColor);
            txtModelo.SetHintTextColor(txtColor);
            txtHHs.SetHintTextColor(txtColor);
            txtUltimoMP.SetHintTextColor(txtColor);
            txtMP.SetHintTextColor(txtColor);
            txtPPT.SetHintTextColor(txtColor);
        }

        /// <summary>
        /// Looks up the AFI in WTC_DESPACHOS for tasks of type 'MP' and fills the form from the
        /// result. It returns true when a table came back, even with zero rows, and false on a
        /// missing database or an error.
        /// </summary>
        protected bool BuscaGuia(string myAFI)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool base_datos = fsqlite.ExistDataBase(dataBaseName);
            bool resultado = false;
            if (base_datos)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string query;
                    // Doubling single quotes keeps the value inside the SQL string literal, so
                    // O'Neil becomes O''Neil. A null AFI becomes an empty string.
                    string afiSeguro = (myAFI ?? "").Replace("'", "''");
                    query = "SELECT nro_guia, AFI, Cliente, Cod_Tec, Modelo, AFI, MP, UltimaMP, NumPPT, Hhs FROM WTC_DESPACHOS WHERE AFI = '" + afiSeguro + "' and TipoTarea = 'MP'";

                    DataTable resultados = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    // A null table means no data. The fields are then unlocked for manual entry
                    // and the requested AFI is kept. A non-null table with zero rows leaves the
                    // form unchanged.
                    if (resultados != null)
                    {
                        resultado = true;
                        // Each row overwrites the same boxes, so when several rows match, the last
                        // one wins. guia and existeGuia change only for rows with a non-empty
                        // nro_guia.
                        for (int i = 0; i < resultados.Rows.Count; i++)
                        {
                            if (resultados.Rows[i]["AFI"].ToString() != "")
                            { txtAfi.Text = resultados.Rows[i]["AFI"].ToString(); }
                            else
                                txtAfi.Text = "";

                            if (resultados.Rows[i]["nro_guia"].ToString() != "")
                            {
                                guia = resultados.Rows[i]["nro_guia"].ToString();
                                existeGuia = true;
                            }

                            if (resultados.Rows[i]["Cliente"].ToString() != "")
                            {
                                this.txtCliente.Text = resultados.Rows[i]["Cliente"].ToString();
                            }
                            else
                                this.txtCliente.Text = "";


                            if (resultados.Rows[i]["UltimaMP"].ToString() != "")
                            {
                                this.txtUltimoMP.Text = resultados.Rows[i]["UltimaMP"].ToString();
                            }
                            else
                                this.txtUltimoMP.Text = "";

                            if (resultados.Rows[i]["Modelo"].ToString() != "")
                            {
                                this.txtModelo.Text = resultados.Rows[i]["Modelo"].ToString();
                            }
                            else
                                this.txtModelo.Text = "";

                            // The query selects Hhs. DataRow lookup by name falls back to a
                            // case-insensitive match, so "HHs" finds that column.
                            if (resultados.Rows[i]["HHs"].ToString() != "")
                            {
                                this.txtHHs.Text = resultados.Rows[i]["HHs"].ToString();
                            }
                            else
                                this.txtHHs.Text = "";

                            if (resultados.Rows[i]["MP"].ToString() != "")
                            {
                                this.txtMP.Text = resultados.Rows[i]["MP"].ToString();
                            }
                            else
                                this.txtMP.Text = "";

                            if (resultados.Rows[i]["NumPPT"].ToString() != "")
                            {
                                this.txtPPT.Text = resultados.Rows[i]["NumPPT"].ToString();
                            }
                            else
                                this.txtPPT.Text = "";
                        }
                    }
                    else
                    {
                        ActivaInputs();
                        txtAfi.Text = myAFI;
                    }
                }
                catch
                {
                    // Any failure in the query or in filling fields shows a dialog and returns
                    // false. The connection is still closed in finally.
                    resultado = false;
                    string nombre = "No fue posible validar orden";
                    string mensaje = "Error al almacenar imagen";
                    showDialogResponse(nombre, mensaje);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return resultado;
        }

        #endregion
    }
}
