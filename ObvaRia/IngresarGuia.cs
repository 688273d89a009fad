/*
 * Handles one work order on the device: it looks up an order number in the local SQLite database,
 * shows and edits its details, and saves them as an insert or update to WTC_DESPACHOS plus a row
 * in the TBT_OUT queue. After each save, envioDatos is asked to send the queued messages. A camera
 * photo can also be taken for an order already in the database. The photo is resized, recorded in
 * TBT_OUT, and uploaded on a background thread; when the upload fails, its path is queued for a
 * later resend. Location callbacks keep Lat and Lon current for saves. The activity shares state
 * between its steps: seActualiza, set by RevisaGuia, picks insert or update, and App._dir,
 * App._file and _filename carry the photo from tomarFoto to OnActivityResult.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Threading;
using Java.Util;
using ParserSQL;
using System.Data;
using BusinessEntities;
using Mono.Data.Sqlite;
using Android.Content.PM;
using ZXing.Mobile;
using Java.IO;
using Environment = Android.OS.Environment;
using Android.Net;
using BusinessLayer;
using ConeccionesExternas;
using Android.Graphics;
using Android.Locations;
using Android.Preferences;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

namespace ObvaRia
{
    /// <summary>
    /// Because rotation and screen-size changes are declared as handled, a rotation does not
    /// recreate the activity, so fields such as seActualiza, _filename and the open dialogs survive
    /// it.
    /// </summary>
    [Activity(Label = "Ingresar Factura", Icon = "@drawable/ic_icon_white", Theme = "@style/AppTheme2", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class IngresarGuia : Activity, GoogleMap.IInfoWindowAdapter, Android.Gms.Common.IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        private DataTable list_estados;
        private DataTable list_parentescos;

        private Estado[] estados;
        private Parentesco[] parentescos;

        private StatesSpinAdapter adapter;
        private RelationShipSpinAdapter adapter_relation;
        private AutoCompleteTextView autoTxtGuia;
        private EditText txtAfi;
        private EditText txtCliente;
        private EditText txtFechaAtencion;
        private EditText txtTipoTarea;

        private EditText txAccionFalla;
        private EditText txMedidas;
        private EditText txComentarios;
        private Button btnIngresarGuia;
        private Button btnLimpiarGuia;

        private Button btnVolverAtras;
        private EditText txCondicionPago;

        private Button btnFirmar;
        private Button btnFoto;
        private Button btnScanner;
        /// <summary>
        /// Scanner built in InicializaElementos; btnScanner_click creates its own scanner instead
        /// of reusing this one.
        /// </summary>
        MobileBarcodeScanner scanner;

        private Spinner statusSpn;
        private Spinner relationshipSpn;

        private LinearLayout linearLayoutETPar;

        /// <summary>
        /// Engine created in OnCreate with this activity as its init listener; Hablar speaks
        /// through it.
        /// </summary>
        public TextToSpeech SpeechText { get; set; }

        /// <summary>
        /// fsqlite, retail and sqlConn are replaced by each database method in turn, so each method
        /// opens and closes its own connection rather than holding one across calls.
        /// </summary>
        private FunctionSqLite fsqlite;
        private Retail retail;
        SqliteConnection sqlConn;

        LocationManager _locationManager;

        /// <summary>
        /// Coordinates are stored as text with '.' as the decimal separator, written by OnConnected
        /// and OnLocationChanged and read by IngresaGuia, which turns null into "" before saving.
        /// </summary>
        string Lat;
        string Lon;
        string Alt;

        /// <summary>
        /// Absolute path of the most recent photo, set in OnActivityResult and read by the upload
        /// thread, SaveImgForResent and deleteImages.
        /// </summary>
        string path = "";
        string paginaAnterior;

        string TotalFactura;
        string CondicionPago;
        string Descuento;

        /// <summary>
        /// Set to true by RevisaGuia when the lookup returns a table; IngresaGuia then updates
        /// instead of inserting. No method here sets it back to false, so it stays true for the
        /// rest of the activity's life.
        /// </summary>
        bool seActualiza = false;
        /// <summary>
        /// When true, OnConnected asks for periodic location updates after reading the last known
        /// position.
        /// </summary>
        bool mUpdatesRequested = true;

        /// <summary>
        /// Photo folder set by crearCarpetaFoto; tomarFoto counts its entries to number the next
        /// file.
        /// </summary>
        File archivo;
        File carpeta;

        Android.App.AlertDialog _alertDialog;
        Android.App.AlertDialog.Builder builder;

        ActionBar bar;

        /// <summary>
        /// Progress dialog created in InicializaElementos; OnActivityResult shows it during the
        /// upload, so it must exist before any photo result arrives.
        /// </summary>
        private ProgressDialog dialogo;

        /// <summary>
        /// Sends the queued outbound rows; it is called in finally blocks after writes to TBT_OUT.
        /// </summary>
        COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        /// <summary>
        /// True while a GPS-settings prompt from InicializaGPS is pending, so OnResume (which runs
        /// right after OnCreate) does not stack a second prompt. The dialog's Aceptar handler
        /// clears it.
        /// </summary>
        bool iniciado = false;
        /// <summary>
        /// Status of the current order, taken from the database, the intent or the last save.
        /// </summary>
        string ultimoEstado = "";

        LocationClient mLocationClient;
        LocationRequest mLocationRequest;

        private int posicionEstados = 0;
        private int posicionParentescos = 0;

        /// <summary>
        /// Request code passed when the camera is launched; OnActivityResult does not check it.
        /// </summary>
        private static readonly int CODIGO_FOTO = 10;
        /// <summary>
        /// Base name of the current photo without the ".jpg" extension, shared between tomarFoto
        /// and OnActivityResult.
        /// </summary>
        string _filename;
        private static string dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// Hablar speaks only while this is true.
        /// </summary>
        private bool puedeHablar;

        /// <summary>
        /// Receiver registered in iniciarAnuncios on each OnStart and unregistered in OnPause.
        /// </summary>
        private BroadcastHablar hablar;

        private ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier read from default preferences and passed to every EnviarListaMensajes
        /// call.
        /// </summary>
        private string idMobile;

        private ListView aListView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.IngresarGuia);
            SpeechText = new TextToSpeech(this, this);

            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);

            // InicializaElementos must run before the order lookups below, because RevisaGuia and
            // CargaDataIntent write into the views it finds. InicializaGPS creates
            // mLocationClient, which OnStart connects afterwards.
            InicializaElementos();
            InicializaGPS();
            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
            // GetStringExtra gives null for a missing extra, and null differs from "", so
            // paginaAnterior is assigned whenever the extra is anything but an empty string.
            if (Intent.GetStringExtra("pagina") != "")
            {
                paginaAnterior = Intent.GetStringExtra("pagina");
            }
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("guia")))
            {
                autoTxtGuia.Text = Intent.GetStringExtra("guia");
                // With fromSign true, the form is refilled from the intent extras rather than read
                // again from the database. Otherwise RevisaGuia loads the order and locks the
                // number field.
                if (Intent.GetBooleanExtra("fromSign", false))
                {
                    CargaDataIntent();
                }
                else
                {
                    RevisaGuia();
                }
            }

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }        
        
        /// <summary>
        /// Loads the selected order without disabling the number field, so the user can still pick
        /// another one.
        /// </summary>
        private void autotxtGuia_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            RevisaGuia(false);

        }

        /// <summary>
        /// A null result means the scan produced nothing and is ignored. Any exception is logged
        /// both internally and to logcat, and no message is shown to the user.
        /// </summary>
        private async void btnScanner_click(object sender, EventArgs e)
        {
            try
            {
                var result = await new MobileBarcodeScanner(this).Scan();
                if (result != null)
                    HandleScanResult(result);
            }
            catch (Exception ex)
            {
                new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA_ZXING);
                Log.Error("Zxing", ex.ToString());
            }
        }

        /// <summary>
        /// Only copies the scanned text into the number field. The detail fields are not reloaded
        /// here, so they keep whatever they held before.
        /// </summary>
        void HandleScanResult(ZXing.Result result)
        {

            string msg = "";

            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                autoTxtGuia.Text = result.Text;
                msg = "Factura cargada";
            }
            else
                msg = "Escaneo Cancelado";

            // Posted to the UI thread because this may be reached from the scanner's continuation.
            this.RunOnUiThread(() => Toast.MakeText(this, msg, ToastLength.Short).Show());
        }
        /// <summary>
        /// Opening the signature screen needs a non-empty number that ExisteGuia finds in the
        /// database. The form is passed through intent extras and this activity is finished, so any
        /// later return builds a new instance.
        /// </summary>
        private void btnFirmar_Click(object sender, EventArgs e)
        {
            if (autoTxtGuia.Text != "")
            {
                if (ExisteGuia())
                {
                    Intent intent = new Intent(this, typeof(Firma));
                    SaveDataBill(intent);
                    this.StartActivity(intent);
                    Finish();
                }
                else
                {
                    string message = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una firma";
                    string title = "Denegado";
                    showDialogResponse(message, title);
                }
            }
            else
            {
                string message = "Debe ingresar un número de orden primero.";
                string title = "Error al almacenar firma";
                showDialogResponse(message, title);
            }
            
        }

        /// <summary>
        /// Always sends estado "41", whatever ultimoEstado holds.
        /// </summary>
        private void SaveDataBill(Intent intent)
        {
            intent.PutExtra("guia", autoTxtGuia.Text);
            intent.PutExtra("estado", "41");
            intent.PutExtra("AFI", txtAfi.Text);
            intent.PutExtra("accionFalla", txAccionFalla.Text);
            intent.PutExtra("Cliente", txtCliente.Text);
            intent.PutExtra("fechaAtencion", txtFechaAtencion.Text);
            intent.PutExtra("tipoTarea", txtTipoTarea.Text);
            intent.PutExtra("medidas", txMedidas.Text);
            intent.PutExtra("comentarios", txComentarios.Text);
        }

        private void btnFoto_Click(object sender, EventArgs e)
        {
            tomarFoto();
        }

        /// <summary>
        /// The camera is launched only when a camera app exists, the number is filled, ExisteGuia
        /// succeeds and the "Empresa" preference is non-empty. The file is named
        /// foto_&lt;number&gt;_&lt;Movil&gt;_&lt;Empresa&gt;_&lt;count&gt;, where count is the
        /// number of entries already in the folder. For example, order 123, Movil M1, Empresa E and
        /// 4 existing files give foto_123_M1_E_4.jpg.
        /// </summary>
        private void tomarFoto()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            string Empresa = prefs.GetString("Empresa", "");
            string Movil = prefs.GetString("Movil", "");

            if (PodemosSacarFoto())
            {
                crearCarpetaFoto();
                if (autoTxtGuia.Text != "")
                {
                    if (ExisteGuia())
                    {
                        string nombreFoto = String.Concat("foto_", autoTxtGuia.Text);
                        if (Empresa != "")
                        {
                            nombreFoto += "_" + Movil;
                            nombreFoto += "_" + Empresa;
                        }
                        
                        // When Empresa is empty, nothing is launched and no message is shown; the
                        // error dialogs cover only the other failed checks.
                        if(Empresa != "")
                        {
                            var app = new Android.Content.Intent(Android.Provider.MediaStore.ActionImageCapture);

                            // List() counts every entry in the folder, not just photos of this
                            // order, so the suffix grows with the folder as a whole.
                            string[] files = carpeta.List();
                            _filename = String.Format(nombreFoto + "_{0}", files.Length);

                            // Stored in the static App._file because OnActivityResult needs the
                            // same file after the camera returns. The camera writes the full-size
                            // image there through ExtraOutput.
                            App._file = new File(App._dir, _filename + ".jpg");
                            app.PutExtra(Android.Provider.MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
                            StartActivityForResult(app, IngresarGuia.CODIGO_FOTO);
                        }
                    }
                    else
                    {
                        string message = "La orden informada aún no ha sido ingresada. Por favor, ingrese esta orden antes de asignar una foto";
                        string title = "Denegado";
                        showDialogResponse(message, title);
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
        /// Returns true only when the database exists and the query gives back a non-null table;
        /// the rows are not counted. Orders with a null status or status '40' are excluded. Single
        /// quotes in the typed number are doubled so the SQL literal stays well formed.
        /// </summary>
        private bool ExisteGuia()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);
            bool isExist = false;

            if (isDatabaseExists == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string query = "SELECT nro_guia FROM WTC_DESPACHOS WHERE estado NOT NULL AND estado <> '40' AND nro_guia = '" + autoTxtGuia.Text.Replace("'", "''") + "'";
                    DataTable dtRes = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (dtRes != null)
                    {
                        isExist = true;
                    }
                }
                catch
                {
                    // A query failure shows a dialog titled about image storage, whichever caller
                    // triggered the check.
                    isExist = false;
                    string message = "No fue posible validar orden";
                    string title = "Error al almacenar imagen";
                    showDialogResponse(message, title);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
            return isExist;
        }
        /// <summary>
        /// Checks whether any installed activity can handle ActionImageCapture with the default
        /// category; a null or empty list means no camera app is available.
        /// </summary>
        private bool PodemosSacarFoto()
        {
            var intent = new Android.Content.Intent(Android.Provider.MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities = PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        private void crearCarpetaFoto()
        {
            // Subfolder of the shared public Pictures directory. Mkdir creates only this last
            // level, so the parent must already exist.
            carpeta = new File(Environment.GetExternalStoragePublicDirectory(Environment.DirectoryPictures), "Eldelio_FirmasFotos");

            if (!carpeta.Exists())
            {
                carpeta.Mkdir();
            }

            // Published through App._dir so tomarFoto and OnActivityResult build paths in the same
            // folder.
            BusinessEntities.App._dir = carpeta;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Any result other than Canceled is taken to mean that a photo was written to
            // App._file.
            if (resultCode != Result.Canceled)
            {
                var mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                var contentUri = Android.Net.Uri.FromFile(App._file);

                var height = Resources.DisplayMetrics.HeightPixels;
                // The image is scaled toward a fixed width of 2064 and the screen's pixel height;
                // the orientation flag is true only in portrait.
                var width = 2064;

                var orientation = false;
                if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
                {
                    orientation = true;
                }

                //decode the bitmap
                byte[] bitmapData = BitmapHelpers.ResizeBitmapInMemory(App._file.Path, width, height, orientation);
                path = App._file.AbsolutePath;

                // file2 has the same folder and name as App._file, so the resized bytes replace
                // the full-size capture. CreateNewFile does nothing when the file exists, and
                // FileOutputStream truncates it before writing.
                File file2 = new File(App._dir, _filename + ".jpg");
                file2.CreateNewFile();
                FileOutputStream outputStream = new FileOutputStream(file2);
                outputStream.Write(bitmapData);
                outputStream.Close();

                // Records the photo in TBT_OUT before the upload starts, so the outbound queue
                // knows about it even if the upload fails.
                RegistraAlmacenamientoImagen(_filename + ".jpg", autoTxtGuia.Text);

                // The media scan makes the stored photo visible to gallery apps.
                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);
                showDialogResponse("Foto almacenada correctamente.", "Tarea Realizada");

                dialogo.SetMessage("Subiendo la foto al servidor, por favor espere");
                dialogo.Show();

                // The upload runs off the UI thread. The dialog and the follow-up messages are
                // posted back with RunOnUiThread, because views may only be touched there.
                new Thread(new ThreadStart(delegate
                {
                    SubirArchivos subir = new SubirArchivos();

                    var respuesaSubida = subir.subirFoto(path);

                    this.RunOnUiThread(() =>
                    {
                        dialogo.Dismiss();


                        // Only the exact reply "Guardado" counts as success. Any other reply
                        // queues the path through SaveImgForResent, and a failed queueing shows
                        // the contact-the-administrator message.
                        if (respuesaSubida == "Guardado")
                        {
                            showDialogResponse("Foto enviada correctamente.", "Tarea Realizada");
                        }
                        else
                        {
                            var answer = SaveImgForResent(path);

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

        private void RegistraAlmacenamientoImagen(string filename, string guia)
        {
            // The timestamp format gives an eight-digit date, a space, then hours and minutes in
            // 24-hour time, matching the format IngresaGuia saves.
            string datefotoEvidencia = DateTime.Now.ToString("yyyyMMdd HH:mm");
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);

            if (isDatabaseExists == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {

                    string[] campos = { guia, filename, datefotoEvidencia };
                    string[] nombrecampos = { "@nro_guia", "@filename", "@fechahora" };
                    // The trailing "Img" is passed to InsertaData alongside the table name, in the
                    // place where IngresaGuia passes "Gui" for order rows.
                    retail.InsertaData(sqlConn, campos, nombrecampos, "TBT_OUT", "Img");
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                    // Runs even when the insert threw, but only when the database existed; the
                    // outbound queue is flushed after every photo registration attempt.
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
        }
        
        private bool SaveImgForResent(string path)
        {
            bool isSuccess = false;

            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);

            if (isDatabaseExists == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string[] campos = { path, "0"  };
                    string[] nombrecampos = { "@Path", "@Procesado" };
                    isSuccess = retail.InsertaImgsNoEnviadas(sqlConn,campos,nombrecampos);
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Removes the file named by the path field only if it exists.
        /// </summary>
        private void deleteImages()
        {
            File file2 = new File(path);
            if (file2.Exists())
            {
                file2.Delete();
            }
        }

        /// <summary>
        /// Shows the progress dialog, uploads on a worker thread, then on the UI thread deletes the
        /// local file only when the reply is "Guardado", and closes the dialog either way.
        /// deleteImages acts on the path field, not on this parameter.
        /// </summary>
        private void subirFoto(string path) {

            dialogo.SetMessage("Subiendo la pagina al servidor, por favor espere");
            dialogo.Show();

            new Thread(new ThreadStart(delegate
            {
                SubirArchivos subir = new SubirArchivos();
                var isReady = subir.subirFoto(path);

                this.RunOnUiThread(() =>
                {
                    
                    if(isReady == "Guardado") {
                        deleteImages();
                    }

                    dialogo.Dismiss();

                });
            })).Start();
        }

        /// <summary>
        /// Focus-change events fire both when the field gains focus and when it loses focus, so
        /// RevisaGuia runs on each.
        /// </summary>
        private void autoTxtGuia_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            RevisaGuia();
        }

        /// <summary>
        /// Loads every column of the order whatever its status, unlike ExisteGuia, which skips
        /// status '40'. When several rows match, the last row's values win. Null columns arrive as
        /// DBNull, whose ToString is "", so they clear their fields.
        /// </summary>
        private void RevisaGuia(bool _desableField = true)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);

            if (isDatabaseExists == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string query = "SELECT estado, AFI,Cliente,FechaAtencion,TipoTarea,AccionFalla,Medidas, Comentarios FROM WTC_DESPACHOS WHERE nro_guia = '" + autoTxtGuia.Text.Replace("'", "''") + "'";
                    DataTable dtRes = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    if (dtRes != null)
                    {

                        for (int i = 0; i < dtRes.Rows.Count; i++)
                        {

                            //Afi
                            if (dtRes.Rows[i]["AFI"].ToString() != "")
                            {
                                txtAfi.Text = dtRes.Rows[i]["AFI"].ToString();
                            }
                            else
                            {
                                txtAfi.Text = "";
                                
                            }

                            //cliente
                            if (dtRes.Rows[i]["Cliente"].ToString() != "")
                            {
                                txtCliente.Text = dtRes.Rows[i]["Cliente"].ToString();
                            }
                            else
                            {
                                txtCliente.Text = "";

                            }

                            //fechaAtencion
                            if (dtRes.Rows[i]["FechaAtencion"].ToString() != "")
                            {
                                txtFechaAtencion.Text = dtRes.Rows[i]["FechaAtencion"].ToString();
                            }
                            else
                            {
                                txtFechaAtencion.Text = "";
                            }

                            //tipotarea
                            if (dtRes.Rows[i]["TipoTarea"].ToString() != "")
                            {
                                txtTipoTarea.Text = dtRes.Rows[i]["TipoTarea"].ToString();
                            }
                            else
                            {
                                txtTipoTarea.Text = "";
                            }

                            if (dtRes.Rows[i]["AccionFalla"].ToString() != "")
                            {
                                txAccionFalla.Text = dtRes.Rows[i]["AccionFalla"].ToString();
                            }
                            else
                            {
                                txAccionFalla.Text = "";
                            }

                            if (dtRes.Rows[i]["Medidas"].ToString() != "")
                            {
                                txMedidas.Text = dtRes.Rows[i]["Medidas"].ToString();
                            }
                            else
                            {
                                txMedidas.Text = "";
                            }

                            if (dtRes.Rows[i]["Comentarios"].ToString() != "")
                            {
                                //Comentarios
                                txComentarios.Text = dtRes.Rows[i]["Comentarios"].ToString();
                            }
                            else
                            {
                                txComentarios.Text = "";
                            }

                            if (dtRes.Rows[i]["estado"].ToString() != "")
                            {
                                ultimoEstado = dtRes.Rows[i]["estado"].ToString();
                            }
                            else
                            {
                                ultimoEstado = "";
                            }
                        }

                        // A non-null table locks the number field (unless the caller passed false)
                        // and switches IngresaGuia to update mode. This happens even when the
                        // table has no rows.
                        if (_desableField)
                            autoTxtGuia.Enabled = false;

                        seActualiza = true;
                    }
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        /// <summary>
        /// Builds the autocomplete list from orders whose status is neither '40' nor empty. A SQL
        /// NULL status fails the &lt;&gt; comparison, so null statuses are excluded too.
        /// </summary>
        private void BuscarGuiasAutocomplete()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);

            if (isDatabaseExists == true)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string query = "SELECT nro_guia FROM WTC_DESPACHOS WHERE estado <> '40' and estado <> '' ";
                    DataTable dtRes = fsqlite.ExecuteCommandReturn(sqlConn, query);
                    List<string> guias = new System.Collections.Generic.List<string>();
                    if (dtRes != null)
                    {
                        for (int i = 0; i < dtRes.Rows.Count; ++i)
                        {
                            guias.Add(dtRes.Rows[i]["nro_guia"].ToString());
                        }

                        ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.support_simple_spinner_dropdown_item, guias);
                        autoTxtGuia.Adapter = adapter;
                    }
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }

        private void InicializaGPS()
        {
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);

            // When GPS is off, the user is told they will be taken to location settings; iniciado
            // keeps OnResume from showing the same prompt again.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                iniciado = true;
                showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
            }
            // This activity is the client's connection, failure and location listener. The request
            // asks for high accuracy, nominally every 5000 ms, and accepts updates as often as
            // every 1000 ms.
            mLocationClient = new LocationClient(this, this, this);
            mLocationRequest = LocationRequest.Create();
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            mLocationRequest.SetInterval(5000);
            mLocationRequest.SetFastestInterval(1000);
        }

        /// <summary>
        /// Finds the views, creates the progress dialog and attaches the button handlers. An
        /// exception midway is logged and swallowed, leaving the remaining fields unassigned.
        /// </summary>
        private void InicializaElementos()
        {
            try
            {
                autoTxtGuia = FindViewById<AutoCompleteTextView>(Resource.Id.autotxtGuia);

                txtAfi = FindViewById<EditText>(Resource.Id.txtAFI);
                txtCliente = FindViewById<EditText>(Resource.Id.txtCliente);
                txtFechaAtencion = FindViewById<EditText>(Resource.Id.txtFechaAtencion);
                txtTipoTarea = FindViewById<EditText>(Resource.Id.txtTipoTarea);

                txAccionFalla = FindViewById<EditText>(Resource.Id.txtAccionFalla);
                txMedidas = FindViewById<EditText>(Resource.Id.txtMedidas);
                txComentarios = FindViewById<EditText>(Resource.Id.txtComentario);
                
                btnIngresarGuia = FindViewById<Button>(Resource.Id.btnIngresarGuia);
                btnLimpiarGuia = FindViewById<Button>(Resource.Id.btnLimpiarGuia);
                btnVolverAtras = FindViewById<Button>(Resource.Id.btnVolverAtras);

                btnFirmar = FindViewById<Button>(Resource.Id.btnFirma);
                btnFoto = FindViewById<Button>(Resource.Id.btnFoto);

                LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(0, 0);

                dialogo = new ProgressDialog(this);
                // Default message; OnActivityResult replaces it before showing the dialog.
                dialogo.SetMessage("Guardando Foto, Pro Favor Espere");

                btnFirmar.Click += btnFirmar_Click;

                btnFoto.Click += btnFoto_Click;
                btnIngresarGuia.Click += btnIngresarGuia_Click;
                btnLimpiarGuia.Click += btnLimpiarGuia_Click;
                btnVolverAtras.Click += btnVolverAtras_Click;
                scanner = new MobileBarcodeScanner(this);
            }
            catch (Exception ex)
            {
                new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// showProcessDialog already catches and logs its own exceptions; this outer catch only
        /// writes to logcat.
        /// </summary>
        private void btnIngresarGuia_Click(object sender, EventArgs e)
        {
            try
            {
                showProcessDialog();
            }
            catch(Exception ex)
            {
                Log.Error("Error", ex.Message);
            }
            
        }

        /// <summary>
        /// CleanData clears only the action/failure and measures fields; the number, the other
        /// fields and seActualiza stay as they are.
        /// </summary>
        private void btnLimpiarGuia_Click(object sender, EventArgs e)
        {
            CleanData();
        }

        private void btnVolverAtras_Click(object sender, EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Ingresa una factura en la tabla de despachos con el estado que el usuario haya definido, de la misma forma si la factura se encuentra ingresada, se actualizan sus datos.
        /// cabe destacar que el estado de finalizado no puede ser asignado a una factura mediante esta página, ya que es SSTT quienes realizan estos procesos en su bodega
        /// </summary>
        private void IngresaGuia()
        {

            //elementos a utilizar
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            // The database check is made before validation, but the connection is opened only
            // after validaFormulario passes.
            bool isDatabaseExists = fsqlite.ExistDataBase(dataBaseName);

            if (validaFormulario())
            {
                if (isDatabaseExists == true)
                {
                    sqlConn = fsqlite.OpenConection(dataBaseName);
                }
                try
                {
                    string strGuia = autoTxtGuia.Text.ToString();
                    string strhoraSalida = System.DateTime.Now.ToString("yyyyMMdd HH:mm");
                    // Saves always use status "41"; this page never writes any other status.
                    string strcodStatus = "41";
                    string strAfi;
                    strAfi = txtAfi.Text;

                    string strAccionFalla = txAccionFalla.Text;
                    string strMedida = txMedidas.Text;
                    string strCliente = txtCliente.Text;
                    string strFechaAtencion = txtFechaAtencion.Text;
                    string strTipoTarea = txtTipoTarea.Text;

                    // Before the first location fix, Lat and Lon are null and are saved as empty
                    // strings.
                    if (Lat == null)
                    {
                        Lat = "";
                    }
                    if (Lon == null)
                    {
                        Lon = "";
                    }


                    //Ingreso a la base de datos
                    string[] camposIngreso = { strGuia, strhoraSalida, strcodStatus, "1", strAccionFalla,strMedida, Lat, Lon};
                    string[] nombreCampos = { "@nro_guia", "@DESP_FECHAHORA", "@estado", "@ingresado", "@accionFalla","@medidas","@latitud", "@longitud" };
                    bool ingresoRes;

                    string message = "";
                    // seActualiza comes from RevisaGuia. A number typed without a lookup is
                    // inserted, and one already loaded is updated.
                    if (!seActualiza)
                    {
                        ingresoRes = retail.InsertaData(sqlConn, camposIngreso, nombreCampos, "WTC_DESPACHOS", "Gui");
                        message = "Datos Ingresados Correctamente.";
                    }
                    else
                    {
                        ingresoRes = retail.UpdateData(sqlConn, camposIngreso, nombreCampos, "WTC_DESPACHOS");
                        message = "Datos Actualizados Correctamente.";
                    }


                    // The TBT_OUT row carries the same values minus "@ingresado"; it is what
                    // envioDatos later sends to the server. The dialog and ultimoEstado depend
                    // only on the result of the first write.
                    if (ingresoRes)
                    {
                        //ingreso a tabla auxiliar para que se envie al servidor
                        string[] camposInsertTOUT = {strGuia, strhoraSalida, strcodStatus,strAccionFalla,strMedida, Lat, Lon};
                        string[] nombreCamposTOUT = { "@nro_guia", "@DESP_FECHAHORA", "@estado", "@accionFalla","@medidas","@latitud", "@longitud"};
                        bool InsertRes = retail.InsertaData(sqlConn, camposInsertTOUT, nombreCamposTOUT, "TBT_OUT", "Gui");

                        showDialogResponse(message, "Tarea Realizada");
                        ultimoEstado = strcodStatus;
                    }
                    else
                    {
                        showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
                    }
                }
                catch 
                {

                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                }
                finally
                {
                    // Runs after any attempt that passed validation, so queued messages are sent
                    // after both successful and failed saves.
                    fsqlite.CloseConection(sqlConn);
                    envioDatos.EnviarListaMensajes(idMobile, this);
                }
            }
        }

        /// <summary>
        /// Commit writes the preference synchronously before returning; any exception is discarded.
        /// </summary>
        private void SaveIntentPage() {
            try
            {
                ISharedPreferencesEditor edit = preferencias.Edit();
                //Se guarda valor utilizado para que se actualice el template, pero no se recargue toda la pagina
                edit.PutString("Modificado", "Mod");
                edit.Commit();
            }
            catch(Exception ex)
            {
                string a = ex.Message;
            }
        }

        /// <summary>
        /// Checks the fields in order and reports only the first missing one. The number,
        /// action/failure and measures are the only required fields.
        /// </summary>
        private bool validaFormulario()
        {
            if (autoTxtGuia.Text == "")
            {
                showDialogResponse("El campo 'Número de Factura' no fue ingresado. Por favor, ingrése un código", "Error al ingresar datos");
                return false;
            }
            if (txAccionFalla.Text == "")
            {
                showDialogResponse("El campo 'ACCIÓN/FALLA' no fue ingresado. Por favor ingrese un registro", "Error al ingresar datos");
                return false;
            }
            if (txMedidas.Text == "")
            {
                showDialogResponse("El campo 'MEDIDAS' no fue ingresado. Por favor ingrese un registro", "Error al ingresar datos");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A new dialog is built on every call. Its Aceptar button opens the system location
        /// settings only for the GPS title and then clears iniciado; for any other title it just
        /// closes.
        /// </summary>
        private void showDialogResponse(string message, string title = "")
        {
            builder = new Android.App.AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton ("Aceptar", (s, ev) => 
            {
                if (!message.Equals("Foto almacenada correctamente."))
                {
                    if (title == "Debe tener activado el GPS")
                    {
                        StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                        iniciado = false;
                    }
                }
            });
            _alertDialog.Show();
        }

        /// <summary>
        /// Runs the save on the calling thread and logs any exception that escapes IngresaGuia.
        /// </summary>
        void showProcessDialog()
        {
            try
            {
                IngresaGuia();
            }
            catch (Exception ex)
            {
                new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.CATCH_INGRESAR_GUIA);
                ex.Message.ToString();
            }
            
        }

        private void CleanData()
        {
            txAccionFalla.Text = "";
            txMedidas.Text = "";
            Boolean fromSign = Intent.GetBooleanExtra("fromSign", false);
        }

        /// <summary>
        /// Restores the form from the extras the activity was started with; each extra missing from
        /// the intent gives null.
        /// </summary>
        private void CargaDataIntent()
        {
            autoTxtGuia.Text = Intent.GetStringExtra("guia");
            ultimoEstado = Intent.GetStringExtra("estado");
            txtAfi.Text = Intent.GetStringExtra("AFI");
            txMedidas.Text = Intent.GetStringExtra("medidas");
            txAccionFalla.Text = Intent.GetStringExtra("accionFalla");

            txtCliente.Text = Intent.GetStringExtra("cliente");
            txtTipoTarea.Text = Intent.GetStringExtra("tipoTarea");
            txtFechaAtencion.Text = Intent.GetStringExtra("fechaAtencion");
            txComentarios.Text = Intent.GetStringExtra("comentarios");
        }

        /// <summary>
        /// Paired with the Connect call in OnStart, so location updates stop while the activity is
        /// not visible.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mLocationClient.Disconnect();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // Prompts for GPS on each resume while it is off, unless a prompt from InicializaGPS
            // is still pending.
            if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !iniciado)
            {
                showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                // UnregisterReceiver throws when the receiver is not registered; that exception is
                // caught and discarded here.
                UnregisterReceiver(hablar);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.side_nav_menu, menu);

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Only the action bar's Home item is handled here; it closes the activity like the back
        /// button does.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConnectivityManager connectivity = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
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
        /// Connects the location client, which later calls OnConnected, and registers the broadcast
        /// receiver.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            mLocationClient.Connect();

            iniciarAnuncios();
        }

        /// <summary>
        /// Registers a new receiver on each call for BroadcastHablar.ACTION_RESP with the default
        /// category; OnPause unregisters the instance held in hablar.
        /// </summary>
        private void iniciarAnuncios()
        {
            IntentFilter filtro = new IntentFilter(BroadcastHablar.ACTION_RESP);
            filtro.AddCategory(Intent.CategoryDefault);
            hablar = new BroadcastHablar();
            RegisterReceiver(hablar, filtro);
        }

        /// <summary>
        /// Returning null from both adapter methods leaves the map's default info window in use.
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
        /// Seeds the coordinates from the last known location. ToString may use ',' as the decimal
        /// separator in some cultures, so it is replaced, for example "-33,45" becomes "-33.45".
        /// With no last location, Lat and Lon become "" while Alt keeps its old value.
        /// </summary>
        public void OnConnected(Bundle p0)
        {
            Location curLocation = mLocationClient.LastLocation;
            if (curLocation != null)
            {
                Lat = curLocation.Latitude.ToString().Replace(',', '.');
                Lon = curLocation.Longitude.ToString().Replace(',', '.');
                Alt = curLocation.Altitude.ToString().Replace(',', '.');
            }
            else
            {
                Lat = "";
                Lon = "";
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
        /// Only shows a short toast; no reconnect is attempted.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Each update overwrites all three coordinates with '.' as the decimal separator, so the
        /// next IngresaGuia call saves the latest fix.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location p0)
        {
            Lat = p0.Latitude.ToString().Replace(',', '.');
            Lon = p0.Longitude.ToString().Replace(',', '.');
            Alt = p0.Altitude.ToString().Replace(',', '.');
        }

        public void OnInit(OperationResult status)
        {
        }

        /// <summary>
        /// QueueMode.Flush discards any speech still queued before speaking the new message. The
        /// empty dictionary passes no extra speech parameters.
        /// </summary>
        public void Hablar(string mensajeHablar)
        {
            if (puedeHablar)
            {
                Dictionary<string, string> myHash = new Dictionary<string, string>();

                SpeechText.Speak(mensajeHablar, QueueMode.Flush, myHash);
            }
        }
    }
}
