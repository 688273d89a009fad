/*
 * Runs the sign-in screen of an Android app. On creation it checks four runtime permissions one at
 * a time, and only when all are granted does it set up the local SQLite database, wire the form
 * and, if a login was saved earlier, validate that login on a background thread. A button tap
 * checks the network state. When connected, it writes the typed credentials to TBT_LOGIN and then
 * validates them through UserAuthentication on a worker thread; the BoolResponse comes back to the
 * UI thread in onSuccessfullLogin. When offline, the typed user and password are matched against
 * the stored TBT_LOGIN row instead. A successful login writes shared preferences, registers for
 * push messages and opens MainMenu, finishing this activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;

using ParserSQL;
using Mono.Data.Sqlite;
using LogLibreria;
using System;
using System.Threading;

using BusinessEntities;
using BusinessLayer;
using PushSharp.Client;

namespace ObvaRia
{
	       /// <summary>
	       /// Declaring Orientation and ScreenSize here means Android does not recreate the
	       /// activity when the device rotates; it calls OnConfigurationChanged instead, so fields,
	       /// dialogs and the running login thread keep the same activity instance.
	       /// </summary>
	       [Activity(Theme = "@style/AppTheme2", Label = "Eldelio Tecnicos", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
		public class Login : Activity,
		ActivityCompat.IOnRequestPermissionsResultCallback
		{
        /// <summary>
        /// Buttons 1, 3, 5 and 6 are looked up in InicializarElementos, each in its own try block,
        /// and all of them share btnLogin_Click.
        /// </summary>
        Button btnLogin1;
        Button btnLogin2;
        Button btnLogin3;
        Button btnLogin4;
        Button btnLogin5;
        Button btnLogin6;        
        /// <summary>
        /// txMovil and txEmpresa are hidden after setup. txMovil gets a copy of the username on
        /// each click, and txEmpresa holds the fixed company code.
        /// </summary>
        EditText txUsername;
        EditText txPass;
        EditText txMovil;
        EditText txEmpresa;
        TelephonyManager tManager;
        /// <summary>
        /// Filled by getDeviceId during InicializarElementos. It is sent to validation, stored in
        /// TBT_LOGIN and shared preferences, and is an empty string if the lookup threw.
        /// </summary>
        string deviceId;

        ProgressDialog _progressDialog;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        /// <summary>
        /// Name passed to FunctionSqLite to test for, and open, the local database. Each helper
        /// below does nothing with the database if it is absent.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE";
        /// <summary>
        /// Set by existeMovil inside ingresarLogin; false leads to an insert into TBT_LOGIN and
        /// true to an update.
        /// </summary>
        bool seActualiza=false;
        /// <summary>
        /// Used in the finally block of ingresarLogin to send the message list for this device
        /// after each login write.
        /// </summary>
        private BusinessLayer.COM_ProcessMessagesOUT envioDatos= new BusinessLayer.COM_ProcessMessagesOUT();

        /// <summary>
        /// True when the screen is under 600 dp wide or 552 dp high. OnCreate sets it and
        /// SaveInSharedPref stores it as "minSize".
        /// </summary>
        bool minSize;
        string idMobile;
        string idTablet;
        Activity actividad;


        /// <summary>
        /// True only when OnCreate found a saved username. It decides whether onSuccessfullLogin
        /// stores the login through LoginClass and which CargaDeDatos value MainMenu receives.
        /// </summary>
        bool UserGuardado=false;
        /// <summary>
        /// fsqlite, retail and sqlConn are reassigned by every database helper below, so a helper
        /// that calls another ends up using the connection the inner call opened.
        /// </summary>
        private FunctionSqLite fsqlite;
        private Retail retail;
        private RetailParser retailParser;
        private SqliteConnection sqlConn;


        protected override void OnCreate(Bundle bundle)
         {
            // Window features have to be requested before SetContentView adds content, so this
            // call must stay ahead of the layout inflation below.
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(bundle);
            var metrics = Resources.DisplayMetrics;
            var widthInDp = ConvertPixelsToDp(metrics.WidthPixels);
            var heightInDp = ConvertPixelsToDp(metrics.HeightPixels);
            // Example: a 1080×1920 px phone at density 3.0 measures 360×640 dp. Since 360 < 600,
            // the screen is locked to portrait and minSize is true. A 1600×2560 px tablet at
            // density 2.0 measures 800×1280 dp and is left unlocked.
            if (widthInDp < 600 || heightInDp < 552)
            {
                minSize = true;
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            

            SetContentView(Resource.Layout.Login);

            // Permissions are checked in the order phone state, fine location, external storage,
            // camera. The first missing one is requested on its own with code 0 and nothing else
            // runs here. OnRequestPermissionsResult continues the chain and does the setup, but
            // without the saved-login attempt below.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == (int)Android.Content.PM.Permission.Granted)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
                {
                    if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted)
                    {
                        if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == (int)Android.Content.PM.Permission.Granted)
                        {
                            // The database and tables are created before the form is wired, so the
                            // click handlers never run against a missing schema.
                            InicializarBd();
                            InicializarElementos();
                            CheckForceLogOff();                            
                            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                            //shared preference
                            UsuarioLoginIn parametros;
                            var parametrosLogin = new LoginClass();
                            parametros = parametrosLogin.RetornaLogin();


                            // A saved, non-empty username triggers an automatic login. The fields
                            // are filled first because onSuccessfullLogin and SaveInSharedPref
                            // read the text boxes, not the saved values.
                            if (parametros.Usuario != null  && parametros.Usuario!="")
                            {
                                UserGuardado = true;
                                txUsername.Text = txMovil.Text = parametros.Usuario;
                                txPass.Text = parametros.Pass;
 
                                // Validation runs off the UI thread. Its result is passed back
                                // through RunOnUiThread because onSuccessfullLogin touches views
                                // and starts activities. No progress dialog is shown on this path,
                                // so _progressDialog may still be null there.
                                new Thread(new ThreadStart(delegate
                                {
                                    var success = iniciarSession2(parametros.Usuario, parametros.Pass);

                                    RunOnUiThread(() =>
                                    {
                                        onSuccessfullLogin(success);
                                    });
                                })).Start();
                            }
                        }
                        else
                        {
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.Camera }, 0);
                        }
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
                    }
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.AccessFineLocation }, 0);
                }
            }
            else
            {
                ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.ReadPhoneState }, 0);
            }
        }

        /// <summary>
        /// A non-empty "msj" value in the default preferences is shown once in a forced-logoff
        /// dialog and then overwritten with "", so the same message does not appear on the next
        /// launch.
        /// </summary>
        private void CheckForceLogOff()
        {
            var logoffMsj = "";
            var preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            logoffMsj = preferences.GetString("msj", "");
            if (logoffMsj != "")
            {
                showDialogResponse(logoffMsj, "Cierre de sesión Forzado");
                var editPreferences = preferences.Edit();
                editPreferences.PutString("msj", "");
                editPreferences.Commit();
            }
        }

         /// <summary>
         /// Because of the ConfigChanges in the attribute, rotation arrives here instead of
         /// recreating the activity, and nothing beyond the base handling is done.
         /// </summary>
         public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
         {
             base.OnConfigurationChanged(newConfig);

         }

         private int ConvertPixelsToDp(float pixelValue)
         {
             // The cast truncates toward zero. Example: 1080 px at density 2.75 gives 392.7, which
             // becomes 392 dp.
             var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
             return dp;
         }

         protected void InicializarElementos()
		 {
            txUsername = FindViewById<EditText>(Resource.Id.login);
            txPass = FindViewById<EditText>(Resource.Id.login2);
            txMovil = FindViewById<EditText>(Resource.Id.login3);
            txEmpresa = FindViewById<EditText>(Resource.Id.login4);


            // If the layout lacks a button id, FindViewById returns null and the += throws. The
            // catch swallows it, and the getDeviceId call in that block is skipped. The later
            // blocks still run, and the last successful call sets deviceId.
            try
            {
                btnLogin1 = this.FindViewById<Button>(Resource.Id.btnLogin1);
                btnLogin1.Click += btnLogin_Click;
               
                deviceId = getDeviceId();
              

            }
            catch (Exception ex)
            {


            }

            try
            {


                btnLogin3 = this.FindViewById<Button>(Resource.Id.btnLogin3);
                btnLogin3.Click += btnLogin_Click;
               
                deviceId = getDeviceId();
            

            }
            catch (Exception ex)
            {


            }

            try
            {

                btnLogin5 = this.FindViewById<Button>(Resource.Id.btnLogin5);
                btnLogin5.Click += btnLogin_Click;
              
                deviceId = getDeviceId();
           

            }
            catch (Exception ex)
            {

            }

            try
            {

                btnLogin6 = this.FindViewById<Button>(Resource.Id.btnLogin6);
                btnLogin6.Click += btnLogin_Click;
               
                deviceId = getDeviceId();
           }
            catch (Exception e)
            {

            }
            // The company code is fixed, and iniciarSession2 sends the same literal, so typed
            // logins and saved logins present the same company.
            txEmpresa.Text = "WMTECNICOS";



            txMovil.Visibility = ViewStates.Gone;
            txEmpresa.Visibility = ViewStates.Gone;
        }


        /// <summary>
        /// Uses TelephonyManager.DeviceId when it is non-null and otherwise falls back to the
        /// Settings.Secure Android ID. Any exception is logged with wmt0015 and leaves the result
        /// as "".
        /// </summary>
        private string getDeviceId()
        {
            var imei = "";
            try
            {
                tManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                if (tManager.DeviceId == null) { imei = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId); }
                else { imei = tManager.DeviceId; }
            }
            catch (Exception e)
            {
                new LogLibreria.LogInterno().ingresarError(Errores.wmt0015_LOGIN_INGRESO);
                e.Message.ToString();
            }
            return imei;

        }

        /// <summary>
        /// Chooses the online or offline path from isConnected. Any exception on either path is
        /// logged with the same wmt0015 code used for the device-id lookup, and no dialog is shown
        /// for it.
        /// </summary>
        protected void btnLogin_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool connected = isConnected(idMobile,this);
                // Copying the username into txMovil before either path runs makes the "Movil"
                // preference written by SaveInSharedPref equal the username.
                txMovil.Text = txUsername.Text;
               

                if (connected)
                {     
                    // The local TBT_LOGIN row is written before the web service is called. When
                    // that write reports false, no network validation is attempted.
                    if(ingresarLogin())
                    {
                    loginByWebService();
                    }
                    else
                    {
                        showDialogResponse("Hubo un error al iniciar Session", "Error");
                    }

                }
               else if(LoginSinConexion())
                {
                    loginWithoutWS();
                    showDialogResponse("Login Existoso", "Exito!!");
                }
                else
                {
                    showDialogResponse("Hubo un error al iniciar Session", "Error");
                }
            }
            catch (Exception ex)
            {
                new LogLibreria.LogInterno().ingresarError(Errores.wmt0015_LOGIN_INGRESO);
                ex.Message.ToString(); ;
            }
        }
        /// <summary>
        /// The non-cancelable progress dialog is shown before the thread starts. Every branch of
        /// onSuccessfullLogin dismisses it, so the user cannot interact until validation returns.
        /// </summary>
        protected void loginByWebService()
        {
            _progressDialog = new ProgressDialog(this);
            _progressDialog.SetCancelable(false);
            _progressDialog.SetMessage("Iniciando Sesión, por favor espere...");
            _progressDialog.Show();

            new Thread(new ThreadStart(delegate
            {
                var success = iniciarSession();                
                RunOnUiThread(() => {
                    onSuccessfullLogin(success);
                });
                
            })).Start();
        }


        /// <summary>
        /// Each call builds a new dialog and replaces the _alertDialog reference. The title
        /// defaults to empty, and there is a single "Aceptar" button.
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

        

        /// <summary>
        /// There are three outcomes. A null response shows a generic error; Status true saves
        /// preferences, registers for push and opens MainMenu; Status false shows the server's
        /// Message.
        /// </summary>
        public void onSuccessfullLogin(BoolResponse IsValid)
        {
            if (IsValid == null)
            {
                _progressDialog?.Dismiss();
                showDialogResponse("Hubo un error al iniciar Session", "Error");
                return;
            }
            if (IsValid.Status)
            {
                // Preferences are committed before MainMenu is started, so they are in place when
                // the next activity begins.
                SaveInSharedPref();
                _progressDialog?.Dismiss();
                // The device and manifest checks run before the push registration call.
                chequerEstado();
                chequearRegistro();
                
                // Typed credentials are stored through LoginClass with the literal "3.2" and open
                // MainMenu with CargaDeDatos "SI". A saved login skips the store and passes "NO".
                if (UserGuardado==false)
                {
                    var parametrosLogin = new LoginClass();
                    parametrosLogin.InsertaLogin(txUsername.Text,txPass.Text,"3.2");
                    Intent perfil = new Intent(this, typeof(MainMenu));
                    perfil.PutExtra("ventanaAnterior", "login");
                    perfil.PutExtra("CargaDeDatos", "SI");
                    this.StartActivity(perfil);
                    Finish();
                }
                else
                {
                    Intent perfil = new Intent(this, typeof(MainMenu));
                    perfil.PutExtra("ventanaAnterior", "login");
                    perfil.PutExtra("CargaDeDatos", "NO");
                    this.StartActivity(perfil);
                    Finish();
                }
            }
              
            else
            {
                _progressDialog?.Dismiss();
                showDialogResponse(IsValid.Message, "Error");
            }
        }


        private BoolResponse iniciarSession()
        {
            // The username is passed twice, as the user and in the position that iniciarSession2
            // also fills with the username. These fields are read from the worker thread that
            // calls this method.
            var valid = new UserAuthentication().ValidateUser(txUsername.Text, txPass.Text, txUsername.Text,
                txEmpresa.Text, deviceId);
            return valid;
        }


        //Usa shared para loguearse cuando se cargan datos

         private BoolResponse iniciarSession2(string username,string pass)
        {
            // Saved logins read the device id again here rather than using the deviceId field, and
            // they send the fixed company literal instead of txEmpresa.
            var ingreso = new UserAuthentication();
            var device = getDeviceId();
             var valid = ingreso.ValidateUser(username, pass, username,"WMTECNICOS", device);
            return valid;
        }




        private void SaveInSharedPref()
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutString("Username", txUsername.Text.ToString());
            // PBKDF2-SHA256 with 10000 iterations and a fresh 16-byte random salt produces 32
            // bytes, stored as a 44-character Base64 string. The salt is drawn anew on each call,
            // so the stored value differs on every login even for the same password.
            editor.PutString("Password", Convert.ToBase64String(System.Security.Cryptography.Rfc2898DeriveBytes.Pbkdf2(txPass.Text.ToString(), System.Security.Cryptography.RandomNumberGenerator.GetBytes(16), 10000, System.Security.Cryptography.HashAlgorithmName.SHA256, 32)));
            editor.PutString("Movil", txMovil.Text.ToString());
            editor.PutString("idMobile", deviceId);
            editor.PutString("Empresa", txEmpresa.Text.ToString());
            editor.PutBoolean("logeado", true);
            editor.PutBoolean("minSize", minSize);
            editor.PutBoolean("isPrimerLogin", true);
            editor.PutBoolean("EnviarVersion", true);
            // Commit writes synchronously, so the values are on disk before navigation happens.
            editor.Commit();
            // "Movil" is also written to the separate private "UserPreferences" file, apart from
            // the default preferences above.
            GetSharedPreferences("UserPreferences", FileCreationMode.Private).Edit().PutString("Movil", txMovil.Text.ToString()).Commit();
                        
            
        }

        /// <summary>
        /// CrearBD runs before CreaTablas because the tables are created inside that database.
        /// </summary>
        public void InicializarBd()               
        { 
             this.retailParser = new RetailParser();
             retailParser.CrearBD();
             retailParser.CreaTablas();
        }

       
        
        /// <summary>
        /// Registers with the sender ids declared on PushHandlerBroadcastReceiver. The value
        /// fetched into regId is not used afterwards.
        /// </summary>
        private void chequearRegistro()
        {
            var regId = PushClient.GetRegistrationId(this);
            PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
        }

        private void chequerEstado()
        {
            PushClient.CheckDevice(this);
            PushClient.CheckManifest(this);
        }



        /// <summary>
        /// Returns true when the active network reports connected or when the mobile-data network
        /// is connected. Example: Wi-Fi on and mobile data off gives true through the first test.
        /// Devices without mobile data may return null from GetNetworkInfo; the ?. turns that into
        /// null, which fails the second test. Any exception gives false.
        /// </summary>
        public bool isConnected(string idMobile, Activity actividad)
        {
            bool IsWifiAvailable = false;
            try
            {
                this.idTablet = idMobile;
                this.actividad = actividad;
                // The idMobile and actividad arguments are copied into idTablet and actividad
                // before the lookup.
                var connectivityManager = (ConnectivityManager)actividad.GetSystemService(Context.ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                var wifiOrMobileData = connectivityManager.GetNetworkInfo(ConnectivityType.Mobile)?.GetState();

                if ((activeConnection != null) && activeConnection.IsConnected
                    || (wifiOrMobileData == NetworkInfo.State.Connected))
                {
                    IsWifiAvailable = true;
                }
                else
                    IsWifiAvailable = false;
            }
            catch (Exception e)
            {
                IsWifiAvailable = false;
            }
            return IsWifiAvailable;
        }


        /// <summary>
        /// Opens the database only if it exists. It writes or updates this user's TBT_LOGIN row,
        /// sets the static session values and returns whether the insert or update reported
        /// success.
        /// </summary>
        private bool ingresarLogin()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool exito = fsqlite.ExistDataBase(dataBaseName);
             bool seCreo=false;
            if (exito)
            {

                this.sqlConn = fsqlite.OpenConection(dataBaseName);

            }
            try
            {

                string Mov_codigo = txUsername.Text.ToString();
                // The minute-resolution timestamp uses the format yyyyMMdd HH:mm on the device
                // clock.
                string login_fecha = DateTime.Now.ToString("yyyyMMdd HH:mm");
                string login_IDUsuario = txPass.Text.ToString();
                string login_IDTablet = deviceId;
                string login_version = "1";
                string login_cliente = txUsername.Text.ToString();
                string login_nombre = txEmpresa.Text.ToString();



                //Para insertar en tabla SQL
                var datosLogin = new[]{
                                        Mov_codigo,
                                        login_fecha,
                                        login_IDUsuario,
                                        login_IDTablet,
                                        login_version,
                                        login_cliente,
                                        login_nombre};

                // Values and parameter names pair by position. The password (login_IDUsuario) goes
                // to @Login_Password, the username copy (login_cliente) to @Login_IDUsuario, and
                // the company (login_nombre) to @Login_cliente.
                var atributos = new[]{
                                        "@Mov_codigo",
                                        "@Login_Fecha",
                                        "@Login_Password",
                                        "@Login_IDTablet",
                                        "@Login_Version",
                                        "@Login_IDUsuario",
                                        "@Login_cliente"};

            // existeMovil opens its own connection and stores it in this.sqlConn, so the insert or
            // update below, and the close in finally, use that connection rather than the one
            // opened above.
            seActualiza = existeMovil(this.txUsername.Text.ToString());
            if (seActualiza==false) 
            {
                    seCreo= retail.InsertaTBTLogin(sqlConn, datosLogin, atributos);
                    // The session values are set the same way in both branches, with AppVersion
                    // "3.0" regardless of the "3.2" later stored through LoginClass.
                    ParserSQL.SessionActual.Usuario = Mov_codigo;
                    ParserSQL.SessionActual.AppVersion = "3.0";
                    ParserSQL.SessionActual.ACCION = "";
            }
            else
                {
                      seCreo = retail.UpdateData(sqlConn, datosLogin, atributos, "TBT_LOGIN");
                       ParserSQL.SessionActual.Usuario = Mov_codigo;
                       ParserSQL.SessionActual.AppVersion = "3.0";
                       ParserSQL.SessionActual.ACCION = "";
            }

            }
            catch
            {
                // An exception is logged with wmt0017, and seCreo keeps whatever value it had
                // reached, which is false if the write never returned.
                new LogLibreria.LogInterno().ingresarError(Errores.wmt0017_LOGIN_GUARDAR_EN_BD);

            }
            finally {
                // The connection is closed and queued messages are sent even when the write
                // failed. Both run on the calling UI thread.
                fsqlite.CloseConection(sqlConn);
                envioDatos.EnviarListaMensajes(deviceId, this); 
            }

            return seCreo;
        }

        /// <summary>
        /// Returns true when ExecuteCommandReturn gives a non-null result for this mobile code. A
        /// missing database or a failed query gives false, and a failed query also shows an error
        /// dialog. The connection it opens is left in this.sqlConn.
        /// </summary>
        private bool existeMovil(string movil)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool exito = fsqlite.ExistDataBase(dataBaseName);
            bool seCreo = false;
            if (exito)
            {

                this.sqlConn = fsqlite.OpenConection(dataBaseName);

                try
                {
                    // Single quotes are doubled before splicing, so O'Neil becomes 'O''Neil'. A
                    // null code is treated as an empty string.
                    string otQuery = "SELECT * FROM TBT_LOGIN WHERE Mov_codigo =  '" + (movil ?? "").Replace("'", "''") + "'";

                    object rdr = fsqlite.ExecuteCommandReturn(sqlConn, otQuery);

                    if (rdr!=null)
                    {
                        seCreo = true;
                    }
                }
                catch
                {
                    seCreo = false;

                    string mje = "No fue posible validar orden";
                    string title = "Error al almacenar imagen";
                    showDialogResponse(mje, title);
                }

            }

            return seCreo;
        }


        /// <summary>
        /// The offline check requires a stored row matching both the username and the password. On
        /// a match it refreshes that row and adds a copy of the values to TBT_OUT tagged "Log". It
        /// returns the update's result, or false when the database is missing or nothing matched.
        /// </summary>
        private bool LoginSinConexion()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool exito = fsqlite.ExistDataBase(dataBaseName);
            bool seCreo = false;
            if (exito)
            {
               
                this.sqlConn = fsqlite.OpenConection(dataBaseName);
               

                try
                {

                    string Mov_codigo = txUsername.Text.ToString();
                    string login_fecha = DateTime.Now.ToString("yyyyMMdd HH:mm");
                    string login_IDUsuario = txPass.Text.ToString();
                    string login_IDTablet = deviceId;
                    string login_version = "1";
                    string login_cliente = txUsername.Text.ToString();
                    string login_nombre = txEmpresa.Text.ToString();



                    //Para insertar en tabla SQL
                    var datosLogin = new[]{
                                        Mov_codigo,
                                        login_fecha,
                                        login_IDUsuario,
                                        login_IDTablet,
                                        login_version,
                                        login_cliente,
                                        login_nombre};

                    var atributos = new[]{
                                        "@Mov_codigo",
                                        "@Login_Fecha",
                                        "@Login_Password",
                                        "@Login_IDTablet",
                                        "@Login_Version",
                                        "@Login_IDUsuario",
                                        "@Login_cliente"};


                    // Both values have their quotes doubled before being spliced in, in the same
                    // way as existeMovil.
                    string TBT_operacion = "SELECT * FROM TBT_LOGIN WHERE Mov_codigo =  '" + Mov_codigo.Replace("'", "''") + "' and Login_Password = '" + login_IDUsuario.Replace("'", "''") + "'";



                    object rdr = fsqlite.ExecuteCommandReturn(sqlConn, TBT_operacion);

                    if (rdr != null)
                    {
                        seCreo = true;
                    }


                    if (seCreo)
                    {
                        seCreo = retail.UpdateData(sqlConn, datosLogin, atributos, "TBT_LOGIN");
                        // The TBT_OUT insert's result is ignored; only the TBT_LOGIN update
                        // decides the return value.
                        retail.InsertaData(sqlConn, datosLogin, atributos, "TBT_OUT", "Log");
                    }
                }
                catch
                {


                    string mje = "No fue posible validar orden";
                    string title = "Error al almacenar imagen";
                    showDialogResponse(mje, title);
                }


            }
            return seCreo;
        }

        /// <summary>
        /// Saves preferences and opens MainMenu without a CargaDeDatos extra. The progress dialog
        /// is shown and dismissed at once, so it does not remain on screen.
        /// </summary>
        protected void loginWithoutWS()
        {
            SaveInSharedPref();
            _progressDialog = new ProgressDialog(this);
            _progressDialog.SetCancelable(false);
            _progressDialog.SetMessage("Iniciando Sesión, por favor espere...");
            _progressDialog.Show();

            _progressDialog.Dismiss();
            Intent perfil = new Intent(this, typeof(MainMenu));
            perfil.PutExtra("ventanaAnterior", "login");
            this.StartActivity(perfil);
            Finish();

            
            }

        /// <summary>
        /// Each request asks for one permission, so only the first entry is inspected. When that
        /// permission is granted, the block continues the chain by requesting the next missing one.
        /// A denial matches no block and requests nothing more, so the final check fails and setup
        /// does not run.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (permissions[0].ToString() == Android.Manifest.Permission.ReadPhoneState && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
                {
                    if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted)
                    {
                        if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != (int)Android.Content.PM.Permission.Granted)
                        {
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.Camera }, 0);
                        }
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
                    }
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.AccessFineLocation }, 0);
                }
            }
            // Example: phone state is granted and location is missing, so location is requested.
            // Its grant lands here, phone state checks out, and storage is requested if absent,
            // otherwise camera.
            if (permissions[0].ToString() == Android.Manifest.Permission.AccessFineLocation && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == (int)Android.Content.PM.Permission.Granted)
                {
                    if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted)
                    {
                        if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != (int)Android.Content.PM.Permission.Granted)
                        {
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.Camera }, 0);
                        }
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
                    }
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.ReadPhoneState }, 0);
                }
            }
            if (permissions[0].ToString() == Android.Manifest.Permission.WriteExternalStorage && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == (int)Android.Content.PM.Permission.Granted)
                {
                    if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
                    {
                        if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != (int)Android.Content.PM.Permission.Granted)
                        {
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.Camera }, 0);
                        }
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.AccessFineLocation }, 0);
                    }
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.ReadPhoneState }, 0);
                }
            }
            // After a camera grant, storage is the only permission left to check inside the
            // already-granted branch.
            if (permissions[0].ToString() == Android.Manifest.Permission.Camera && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == (int)Android.Content.PM.Permission.Granted)
                {
                    if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted)
                    {
                        if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != (int)Android.Content.PM.Permission.Granted)
                        {
 
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
                        }
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.AccessFineLocation }, 0);
                    }
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.ReadPhoneState }, 0);
                }
            }

            // Once all four permissions are held, this does the same setup as OnCreate. The
            // saved-login auto sign-in is not repeated here, so the user must tap a login button.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadPhoneState) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == (int)Android.Content.PM.Permission.Granted)
            {
                InicializarBd();
                InicializarElementos();
                CheckForceLogOff();
                this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            }
        }
    }
}
