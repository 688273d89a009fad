/*
 * Runs the app's main menu screen. It builds the menu buttons, opens other activities from them,
 * and keeps timers running in the background while the activity lives. OnCreate sizes the layout,
 * wires the buttons, takes a partial wake lock, clears local tables once per calendar day, checks
 * Google Play Services, creates the location client and starts the position timer. OnResume
 * restarts the workers that schedule data reload, image re-upload and checks for a server log-off
 * order. Location callbacks keep the Lat/Lon/Alt/Dir/Speed/Acu strings current. Queue writes go
 * into TBT_OUT, followed by a call on envioDatos to send pending messages. Each database routine
 * reassigns the shared fsqlite, retail and sqlConn fields, and only the position and image timer
 * callbacks serialize on dbLock.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Locations;
using Android.Preferences;
using Android.Speech.Tts;
using Android.Util;
using Android.Views;
using Android.Widget;
using ParserSQL;
using System.Data;
using System.Threading;
using System.ComponentModel;
using PushSharp.Client;
using Android.Graphics;
using System.Collections.Generic;
using SQLite;
using System.Data.SqlClient;
using Android.Media;
using Android.Text;
using BusinessEntities;
using Mono.Data.Sqlite;
using LogLibreria;

namespace ObvaRia
{
	[Activity(Theme = "@style/AppTheme2", Label = "MainMenu", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class MainMenu : Activity, TextToSpeech.IOnInitListener, Android.Gms.Location.ILocationListener, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener
	{
		#region-> Variables.-

		/// <summary>
		/// Position timer, created in hiloPosicion_DoWork with period interval; it and the other
		/// three timers are disposed together in disposeTimers.
		/// </summary>
		private System.Threading.Timer _timer;
		private System.Threading.Timer _timerData;
		private System.Threading.Timer _timerImgs;
		private System.Threading.Timer _timerLogOff;
		private LocationManager _locationManager;
		private bool SENDPOSITION = true;
		private bool RESENDIMGS = true;
		private bool CHECKLOFF = true;
		/// <summary>
		/// Timer periods in milliseconds: 600000 is ten minutes between position rows, 60000 one
		/// minute for image retries, 30000 thirty seconds between log-off checks and 60000 one
		/// minute between data reloads.
		/// </summary>
		private int interval = 600000;
		private int intervalImg = 60000;
		private int intervalLogOff = 30000;
		private int interWcfData = 60000;
		/// <summary>
		/// Last known fix kept as text. Latitude and longitude always use '.' as the decimal
		/// separator. An empty Lat or Lon means there is no fix and suppresses the position insert.
		/// </summary>
		private string Lat;
		private string Lon;
		private string Alt;
		private string Dir;
		private string Speed;
		private string Acu;

		#region-> Mensajeria.-
		/// <summary>
		/// Set when InicializaGPS has already shown the GPS dialog, so OnResume does not show it a
		/// second time.
		/// </summary>
		bool iniciado = false;
		/// <summary>
		/// Sends the pending outgoing messages for idMobile; it is called after each write to the
		/// TBT_OUT queue.
		/// </summary>
		private BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();
		public TextToSpeech SpeechText { get; set; }
		#endregion

		LocationClient mLocationClient;
		LocationRequest mLocationRequest;
		/// <summary>
		/// No shown code sets this to anything other than true, so OnConnected always requests
		/// continuous updates.
		/// </summary>
		bool mUpdatesRequested = true;
		ImageButton btnIngresarGuias;
		ImageButton btnRevisarGuias;
		ImageButton btnOrdenarGuias;
		ImageButton btnRutas;
		ImageButton btnCerrarViaje;
		ImageButton btnMsje;
		ImageButton btnLogOff;
		ProgressDialog dialogo;
		bool datosCargados;
		ProgressDialog _progressDialog;
		string _username;
		string _password;
		string _movilpref;
		string _deviceId;
		string _empresa;
		AlertDialog _alertDialog;
		AlertDialog.Builder builder;
		static string dataBaseName= "GPS_MOBILE";
		BroadcastHablar hablar;
		BackgroundWorker hiloLogOff;
		BackgroundWorker hiloImagenes;
		BackgroundWorker hiloPosicion;
		BackgroundWorker hilo;
		PowerManager pm;
		PowerManager.WakeLock wl;
		FunctionSqLite fsqlite;
		Retail retail;
		RetailParser retailParser;
		SqliteConnection sqlConn;
		/// <summary>
		/// Serializes the position and image timer callbacks, which run on thread-pool threads and
		/// both reassign fsqlite, retail and sqlConn.
		/// </summary>
		private readonly object dbLock = new object();
		/// <summary>
		/// Set only to true by obtenerTamano and never reset, so once the small layout is chosen it
		/// stays for the life of the activity.
		/// </summary>
		bool minSize = false;
		/// <summary>
		/// width, height, buttonId and int_title are filled by resizeMenu and consumed by
		/// InicializarElementos, so resizeMenu must run first.
		/// </summary>
		int width;
		int height;
		int buttonId;
		int int_title;

		bool puedeHablar;
		bool _isGooglePlayServicesInstalled;
		/// <summary>
		/// Assigned in AdviceAppVersion during OnCreate. Timer callbacks and the log-off paths read
		/// it later, so that call must precede ComienzaPoscionamiento.
		/// </summary>
		ISharedPreferences preferencias;
		string idMobile;

		string version;
		#endregion

		protected override void OnCreate(Bundle bundle)
		{
			// A window feature must be requested before SetContentView adds content, otherwise
			// Android throws.
			RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Menu);
			// Must precede InicializarElementos because it supplies the button image sizes and the
			// view ids.
			resizeMenu();
			Context context = this.ApplicationContext;
			version = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName.ToString();
			InicializarElementos();
			// Passing this as the listener makes OnInit set puedeHablar once the engine is ready.
			SpeechText = new TextToSpeech(this, this);
			limpiarBD();
			_isGooglePlayServicesInstalled = IsGooglePlayServicesInstalled();
			if (_isGooglePlayServicesInstalled)
			{
				InicializaGPS();
			}
			else
			{
				Log.Error("OnCreate", "Google Play Services is not installed");
				Toast.MakeText(this, "Google Play Services is not installed", ToastLength.Long).Show();
				Finish();
			}
			AdviceAppVersion();
			ResetOffLogin();
			ComienzaPoscionamiento();
			// Returns the previous "logeado" flag and leaves it set to true, so it is false only
			// on the first call after CleanSharedPreference.
			bool logeado = verificarSesion();
			string ventanaAnterior = Intent.GetStringExtra("ventanaAnterior");
			string CargaDeDatos = Intent.GetStringExtra("CargaDeDatos");
			Intent.RemoveExtra("ventanaAnterior");
			// Data is downloaded here only when arriving from the login screen with CargaDeDatos
			// "SI" and a previously set session flag. cargoDatos(true) also fetches messages, and
			// it runs on its own thread while the progress dialog is shown.
			if (ventanaAnterior == "login" && CargaDeDatos == "SI")
			{
                if (logeado)
                {
					ProgressDialog progressDialog = ProgressDialog.Show(this, "Por Favor Espere...", "Descargando Datos...", true);
					new System.Threading.Thread(new ThreadStart(() =>
					{
						cargoDatos(true);
						progressDialog.Dismiss();
					})).Start();
				}
			}
			// A pending "SALIR" action deletes the stored login, clears the action so it fires
			// once, and closes the menu.
			if (SessionActual.ACCION == "SALIR")
			{
				new ParserSQL.LoginClass().BorraLogin();
				SessionActual.ACCION = "";
				Finish();
			}

		}

		/// <summary>
		/// Warns if the GPS provider is off, then builds the client and request; connecting happens
		/// later in OnStart and OnResume.
		/// </summary>
		private void InicializaGPS()
		{
			_locationManager = (LocationManager)GetSystemService("location");
			if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
			{
				iniciado = true;
				// Type 1 gives the dialog a single Aceptar button that only dismisses it.
				showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS", 1);
			}
			mLocationClient = new LocationClient(this, this, this);
			mLocationRequest = LocationRequest.Create();
			// 100 is the LocationRequest high-accuracy priority. Updates are wanted every 5000 ms,
			// and faster updates from other requesters are accepted down to 1000 ms.
			mLocationRequest.SetPriority(100);
			mLocationRequest.SetInterval(5000);
			mLocationRequest.SetFastestInterval(1000);
		}

		/// <summary>
		/// Returns true only for ConnectionResult.Success. User-recoverable errors are logged with
		/// their error string, and every other result returns false silently.
		/// </summary>
		bool IsGooglePlayServicesInstalled()
		{
			int queryResult = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(this);
			if (queryResult == ConnectionResult.Success)
			{
				Log.Info("MainMenu", "Google Play Services is installed on this device.");
				return true;
			}

			if (GooglePlayServicesUtil.IsUserRecoverableError(queryResult))
			{

				string errorString = GooglePlayServicesUtil.GetErrorString(queryResult);
				Log.Error("MainMenu", "There is a problem with Google Play Services on this device: {0} - {1}", queryResult, errorString);
			}

			return false;
		}

		/// <summary>
		/// Loads preferencias and idMobile. The "EnviarVersion" flag is cleared only when
		/// SendVersion succeeds, so a failed insert is retried on the next OnCreate.
		/// </summary>
		void AdviceAppVersion()
		{
			preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
			bool envioVersion = preferencias.GetBoolean("EnviarVersion", false);
			idMobile = preferencias.GetString("idMobile", "");
			if (envioVersion == true && SendVersion())
			{
				ISharedPreferencesEditor editor = preferencias.Edit();
				editor.PutBoolean("EnviarVersion", false);
				editor.Commit();
			}
		}
		/// <summary>
		/// Queues the app version as a "Ver" row in TBT_OUT. It returns false when the database
		/// file is missing or the insert fails. The message list is sent in finally, even after an
		/// exception.
		/// </summary>
		bool SendVersion()
		{
			bool statusInsert = false;
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string[] params_sql = { version };
					string[] params_names = { "@version" };
					statusInsert = retail.InsertaData(sqlConn, params_sql, params_names, "TBT_OUT", "Ver");
				}
				catch
				{
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.MainThree);
				}
				finally
				{
					if (fsqlite != null) fsqlite.CloseConection(sqlConn);
					envioDatos.EnviarListaMensajes(idMobile, this);
				}
			}
			return statusInsert;
		}

		/// <summary>
		/// Uses the small layout when the screen is at most 480 dp wide or under 552 dp high. For
		/// example, 720x1280 px at density 2.0 gives 360x640 dp, which is small.
		/// </summary>
		private void obtenerTamano()
		{
			DisplayMetrics displayMetrics = Resources.DisplayMetrics;
			int widthDp = ConvertPixelsToDp(displayMetrics.WidthPixels);
			int heightDp = ConvertPixelsToDp(displayMetrics.HeightPixels);
			if (widthDp <= 480 || heightDp < 552)
			{
				minSize = true;
			}
		}
		private int ConvertPixelsToDp(float pixelValue)
		{
			// Divides by the density and truncates toward zero. For example, 1080 px at density
			// 3.0 gives 360 dp, and 1081 px also gives 360.
			var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
			return dp;
		}

		private void resizeMenu()
		{
			// existen dos versiones de layout. El minSize=true es el 'Small' y el minSize=false el normal.
			obtenerTamano();
			// The small variant uses larger 188x195 images with the small-layout view ids and
			// locks the screen to portrait. The normal variant uses 90x90 images.
			if (minSize)
			{
				width = 188;
				height = 195;
				buttonId = Resource.Id.imgApp;
				int_title = Resource.Id.texto_App_titulo;
				RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			}
			else
			{
				width = 90;
				height = 90;
				buttonId = Resource.Id.imgApp_;
				int_title = Resource.Id.texto_App_titulo_;
			}
		}
		/// <summary>
		/// Sets a minimum width and height of zero on each of the seven buttons, so only their
		/// layout parameters and content determine their size.
		/// </summary>
		private void cambiarWidthHeight()
		{
			btnIngresarGuias.SetMinimumHeight(0);
			btnIngresarGuias.SetMinimumWidth(0);
			btnRevisarGuias.SetMinimumHeight(0);
			btnRevisarGuias.SetMinimumWidth(0);
			btnOrdenarGuias.SetMinimumHeight(0);
			btnOrdenarGuias.SetMinimumWidth(0);
			btnRutas.SetMinimumHeight(0);
			btnRutas.SetMinimumWidth(0);
			btnCerrarViaje.SetMinimumHeight(0);
			btnCerrarViaje.SetMinimumWidth(0);
			btnMsje.SetMinimumHeight(0);
			btnMsje.SetMinimumWidth(0);
			btnLogOff.SetMinimumHeight(0);
			btnLogOff.SetMinimumWidth(0);
		}

		/// <summary>
		/// Also stores the previous flag in datosCargados before overwriting it with true.
		/// </summary>
		private bool verificarSesion()
		{ 
			ISharedPreferences Preferencias = PreferenceManager.GetDefaultSharedPreferences(this.ApplicationContext);
			datosCargados = Preferencias.GetBoolean("logeado", false);
			ISharedPreferencesEditor editor = Preferencias.Edit();
			editor.PutBoolean("logeado", true);
			editor.Commit();
			return datosCargados;
		}

		public Bitmap DecodeSampledBitmapFromResource(Android.Content.Res.Resources res, int resId, int reqWidth, int reqHeight)
		{
			// First decode with inJustDecodeBounds=true to check dimensions
			Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options();
			options.InJustDecodeBounds = true;
			// With InJustDecodeBounds set, decoding only fills OutWidth and OutHeight. The using
			// block disposes whatever is returned, and C# accepts a null resource in using.
			using (BitmapFactory.DecodeResource(res, resId, options))
			{
			}

			// Calculate inSampleSize
			options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

			// Decode bitmap with inSampleSize set
			options.InJustDecodeBounds = false;
			return BitmapFactory.DecodeResource(res, resId, options);
		}

		/// <summary>
		/// Returns 1 when the image already fits. Otherwise it divides the shorter side by its
		/// requested size and truncates the result. For example, 1000x800 with 100x100 requested
		/// gives 800/100 = 8, and 250x150 gives 150/100 = 1.5, which becomes 1.
		/// </summary>
		public int CalculateInSampleSize(Android.Graphics.BitmapFactory.Options options, int reqWidth, int reqHeight)
		{
			// Raw height and width of image
			float height = options.OutHeight;
			float width = options.OutWidth;
			double inSampleSize = 1D;

			if (height > reqHeight || width > reqWidth)
			{
				inSampleSize = width > height ? height / reqHeight : width / reqWidth;
			}

			return (int)inSampleSize;
		}

		/// <summary>
		/// Reads the private "UserPreferences" file. If any of the five values is empty, it clears
		/// the default preferences, opens Login and closes this screen.
		/// </summary>
		void UserValidation()
		{
			var Preferences = GetSharedPreferences("UserPreferences", FileCreationMode.Private);
			_username = Preferences.GetString("Username", "");
			_password = Preferences.GetString("Password", "");
			_movilpref = Preferences.GetString("Movil", "");
			_empresa = Preferences.GetString("DeviceId", "");
			_deviceId = Preferences.GetString("Empresa", "");
			if (_username == "" || _password == "" || _movilpref == "" || _empresa == "" || _deviceId == "")
			{
				CleanSharedPreference();
				StartActivity(typeof(Login));
				Finish();
			}
		}

		/// <summary>
		/// Three tiles are MenuButton wrappers sized from resizeMenu; the rest are ImageButtons
		/// looked up in the layout. The btnLogOff local here hides the field of the same name.
		/// </summary>
		private void InicializarElementos()
		{
			MenuButton btnIngreso = new MenuButton(this, Resource.Id.imgBtn_Ingreso);
			MenuButton btnIVT = new MenuButton(this, Resource.Id.imgBtn_IVT);
			MenuButton btnLogOff = new MenuButton(this, Resource.Id.imgBtn_LogOff);
            btnIngreso.setText(int_title, "Ingresar Orden");
			btnIngreso.setImageResource(buttonId, Resource.Drawable.Ingresar128, width, height);
			btnIVT.setText(int_title, "Histórico Visitas");
			btnIVT.setImageResource(buttonId, Resource.Drawable.Ivt128, width, height);

			btnLogOff.setText(int_title, "Cerrar Sesión");
			btnLogOff.setImageResource(buttonId, Resource.Drawable.LogOff128, width, height);
			
			// The small layout fills the subtitle views. The normal layout instead fixes each tile
			// at 130x140 layout units.
			if (minSize)
			{
				btnIngreso.setText(Resource.Id.texto_App_subtitulo_min, "Deseas relizar la entrega de tu visita? Hazlo aquí.");
				btnIVT.setText(Resource.Id.texto_App_subtitulo_min, "Consulta tus visitas a terreno");
				btnLogOff.setText(Resource.Id.texto_App_subtitulo_min, "");
            }
			else
            {
				btnIngreso.LayoutParameters = new LinearLayout.LayoutParams(130, 140);
				btnIVT.LayoutParameters = new LinearLayout.LayoutParams(130, 140);
				btnLogOff.LayoutParameters = new LinearLayout.LayoutParams(130, 140);

			}

            btnIngreso.Click += btnIngresarGuias_Click;
			btnRevisarGuias = FindViewById<ImageButton>(Resource.Id.btnRevisarGuias);
			btnRevisarGuias.Click += btnRevisarGuias_Click;
			btnOrdenarGuias = FindViewById<ImageButton>(Resource.Id.btnOrdenarGuias);
			btnOrdenarGuias.Click += btnOrdenarGuias_Click;
			btnRutas = FindViewById<ImageButton>(Resource.Id.btnRutas);
			btnRutas.Click += btnRutas_Click;
			btnCerrarViaje = FindViewById<ImageButton>(Resource.Id.btnCerrarViaje);
			btnCerrarViaje.Click += btnCerrarViaje_Click;
			btnMsje = FindViewById<ImageButton>(Resource.Id.btnMsje);
			btnMsje.Click += btnMsje_Click;
			FindViewById<ImageButton>(Resource.Id.btnMantencion).Click += btnMantencion_Click;
			btnIVT.Click += btnIVT_Click;
			btnLogOff.Click += btnLogOff_Click;

            // A partial wake lock keeps the CPU running with the screen off, so the timers keep
            // firing. OnResume and OnDestroy release it, and OnStop acquires it again.
            pm = (PowerManager)GetSystemService(Context.PowerService);
            wl = pm.NewWakeLock(WakeLockFlags.Partial, "Wake_Lock_Data");
            wl.Acquire();


        }

		/// <summary>
		/// Pairs with iniciarAnuncios in OnResume. Unregistering a receiver that is not registered
		/// throws, and that exception is swallowed here.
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
				string message = ex.Message;
			}
		}

		public void mostrarAnuncio() { }

		private void btnIngresarGuias_Click(object sender, EventArgs e)
		{
			StartActivity(new Intent(this, typeof(VisitaTecnico)));
		}

		private void btnRevisarGuias_Click(object sender, EventArgs e)
		{
			StartActivity(new Intent(this, typeof(CheckBillActivity)));
		}

		/// <summary>
		/// Opens the same screen as btnRevisarGuias_Click, but with TipoTarea "IVT" so the target
		/// can tell which tile was pressed.
		/// </summary>
		private void btnIVT_Click(object sender, EventArgs e)
		{
			Intent main = new Intent(this, typeof(CheckBillActivity));
			main.PutExtra("TipoTarea", "IVT");
			StartActivity(main);
		}

		private void btnMantencion_Click(object sender, EventArgs e)
		{
			Intent main = new Intent(this, typeof(Seguridad2));
			main.PutExtra("TipoTarea", "MP");
			StartActivity(main);
		}

		private void btnOrdenarGuias_Click(object sender, EventArgs e)
		{
			StartActivity(new Intent(this, typeof(OrdenarGuias)));
		}

		private void btnRutas_Click(object sender, EventArgs e)
		{
			StartActivity(new Intent(this, typeof(Rutas)));
		}

		private void btnMsje_Click(object sender, EventArgs e)
		{
			StartActivity(typeof(MensajeriaActivity));
		}

		private void btnCerrarViaje_Click(object sender, EventArgs e)
		{
			StartActivity(new Intent(this, typeof(lista_Trabajos)));
		}

		/// <summary>
		/// The connection completes asynchronously in OnConnected, which then starts the update
		/// requests.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			if (!mLocationClient.IsConnected)
			{
				mLocationClient.Connect();
			}
            Log.Debug("POSICION", "REINICIANDO ENVIO POSICION");
        }

		protected override void OnStop()
		{
			base.OnStop();
			// Takes the wake lock again while the activity is hidden; OnResume releases it only if
			// IsHeld.
			wl.Acquire();
		}

		/// <summary>
		/// Tears down in order: location client, wake lock, stored credentials and session flag,
		/// then the four timers.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (mLocationClient != null && mLocationClient.IsConnected)
			{
				mLocationClient.Disconnect();
			}
			if (wl.IsHeld) wl.Release();
			CleanSharedPreference();
			disposeTimers();
            Log.Debug("POSICION", "FIN ENVIO POSICION");
            Finish();
		}

		/// <summary>
		/// Each timer is checked for null because each one is created only when its worker has run.
		/// </summary>
		protected void disposeTimers()
		{
			if (_timer != null)
			{
				_timer.Dispose();
			}
			if (_timerImgs != null)
			{
				_timerImgs.Dispose();
			}
			if (_timerLogOff != null)
			{
				_timerLogOff.Dispose();
			}
			if (_timerData != null)
			{
				_timerData.Dispose();
			}
		}

		/// <summary>
		/// Runs on the position timer thread inside dbLock. It reads LastLocation directly,
		/// overwrites the shared fix strings, and inserts a "Pos" row only when latitude and
		/// longitude are both present.
		/// </summary>
		public void EnviaPosicionamiento()
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			bool statUpdate = false;
			try
			{
				//actualizar posicion
				if (mLocationClient.IsConnected)
				{
					Android.Locations.Location location = mLocationClient.LastLocation;
					if (location == null)
					{
						Lat = "";
						Lon = "";
						Alt = "";
						Dir = "";
						Speed = "";
						Acu = "";
					}
					else
					{
						// Replacing ',' with '.' keeps the coordinates parseable on locales whose
						// decimal separator is a comma. For example, "-33,45" becomes "-33.45".
						Lat = location.Latitude.ToString().Replace(',', '.');
						Lon = location.Longitude.ToString().Replace(',', '.');
						// Altitude is rounded to whole units here, whereas OnConnected and
						// OnLocationChanged keep the full value.
						Alt = Math.Round(location.Altitude, 0).ToString();
						Dir = location.Bearing.ToString();
						Speed = location.Speed.ToString();
						Acu = location.Accuracy.ToString();
					}
					if (fsqlite.ExistDataBase(dataBaseName))
					{
						sqlConn = fsqlite.OpenConection(dataBaseName);
					}
					if (Lat == null) Lat = "";
					if (Lon == null) Lon = "";
					if (Alt == null) Alt = null;
					if (Dir == null) Dir = null;
					if (Speed == null) Speed = null;
					if (Acu == null) Acu = null;
					// The timestamp is eight date digits, a space and a 24-hour time, in device
					// local time.
					string datetime = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
					string[] params_sql = { Lat, Lon, datetime, Alt, Dir, Speed, Acu };
					string[] params_names = { "@lat", "@lon", "@fechahora", "@alt", "@dir", "@speed", "@acu" };

					if (Lat != "" && Lon != "")
					{
						statUpdate = retail.InsertaData(sqlConn, params_sql, params_names, "TBT_OUT", "Pos");
                        Log.Debug("POSICION", "ENVIANDO POSICION");
						if (!statUpdate)
						{
                            Log.Debug("POSICION", "ERROR AL INSERTAR MENSAJE EN BASE DE DATOS INTERNA");
                        }
					}
				}
			}
			catch (System.Exception ex)
			{
				Log.Debug("POSICION", "ERROR ENVIO POSICION: " + ex.Message);
			}
			finally
			{
				if (sqlConn != null) fsqlite.CloseConection(sqlConn);
				// The message list is pushed only after a successful insert, so a failed or
				// skipped insert sends nothing.
				if (statUpdate)
				{
					idMobile = preferencias.GetString("idMobile", "");
					envioDatos.EnviarListaMensajes(idMobile, this);
				}
			}
		}

		/// <summary>
		/// Called on every OnResume. It creates a fresh receiver each time, which OnPause
		/// unregisters.
		/// </summary>
		void iniciarAnuncios()
		{
			IntentFilter intentFilter = new IntentFilter(BroadcastHablar.ACTION_RESP);
			intentFilter.AddCategory(Intent.CategoryDefault);
			hablar = new BroadcastHablar();
			RegisterReceiver(hablar, intentFilter);
		}

		#region metodos log_off

		/// <summary>
		/// The login row is deleted before the unsent-queue check runs. LogOffProcess runs off the
		/// UI thread, and its result is shown back on the UI thread.
		/// </summary>
		private void btnLogOff_Click(object sender, EventArgs e)
		{
			try
			{

				BusinessEntities.Mensaje objMensaje = new BusinessEntities.Mensaje();

				_progressDialog = new ProgressDialog(this);
				_progressDialog.SetMessage("Cerrando Sesión, por favor espere...");
				_progressDialog.Show();

				// delete session in Table LOGIN.
				new ParserSQL.LoginClass().BorraLogin();

				new Thread(new ThreadStart(() =>
				{
					objMensaje = LogOffProcess();

					this.RunOnUiThread(() =>
					{
						// LogOffProcess always returns a new Mensaje, so this branch always runs
						// and the timers are disposed whatever the user picks.
						if (objMensaje != null)
						{
							_progressDialog.Dismiss();
							showDialogResponse(objMensaje.message, objMensaje.title, objMensaje.type);
							disposeTimers();
                            Log.Debug("POSICION", "FIN ENVIO POSICION");
                        }
					});
				})).Start();
			}
			catch
			{
				LogInterno log = new LogInterno();
				log.ingresarError(Errores.MainFive);
			}
		}

		private void ChangeToFrameActivityContainer(String selectedModulate)
		{

		}

		#region metodoslogoff
		/// <summary>
		/// Join blocks the caller until ClosingTrip finishes. Exceptions raised while starting or
		/// joining the thread become an "Error" message of type 1.
		/// </summary>
		public BusinessEntities.Mensaje CheckRemainingBills()
		{
			BusinessEntities.Mensaje objMensaje = new BusinessEntities.Mensaje();
			try
			{
				_progressDialog = new ProgressDialog(this);
				_progressDialog.SetMessage("Cerrando Viaje, por favor espere...");
				_progressDialog.Show();

				Thread worker = new Thread(new ThreadStart(() =>
				{
					objMensaje = ClosingTrip();
				}));
				worker.Start();
				worker.Join();
				_progressDialog.Dismiss();
			}
			catch (System.Exception e)
			{
				LogInterno log = new LogInterno();
				log.ingresarError(Errores.MainNine);
				string msj = e.Message.ToString();
				objMensaje.title = "Error";
				objMensaje.message = msj;
				objMensaje.type = 1;
			}
			return objMensaje;
		}

		/// <summary>
		/// Returns type 3 when TBT_OUT holds unsent rows, other than those with code 'err', so the
		/// dialog can confirm the log-off. With no such rows, or a null table, it sends the queue
		/// and logs out at once, leaving an empty title and message. A missing database returns an
		/// empty type 1 message.
		/// </summary>
		BusinessEntities.Mensaje LogOffProcess()
		{
			string msj = "";
			string title = "";
			int type = 1;
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			BusinessEntities.Mensaje mensaje = new BusinessEntities.Mensaje();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string sql_query = "SELECT OUT_Codigo FROM TBT_OUT WHERE OUT_Enviado=0 AND OUT_Codigo <> 'err' ";
					DataTable result = fsqlite.ExecuteCommandReturn(sqlConn, sql_query);
					if (result != null)
					{
						if (result.Rows.Count > 0)
						{
							msj = "Aún queda información sín enviar en la cola de salida. Deseas cerrar sesión de todas formas?";
							title = "Datos en cola de salida.";
							type = 3;
						}
						else
						{
							idMobile = preferencias.GetString("idMobile", "");
							envioDatos.EnviarListaMensajes(idMobile, this);
							onSuccessfulLogOut();
						}
					}
					else
					{
						idMobile = preferencias.GetString("idMobile", "");
						envioDatos.EnviarListaMensajes(idMobile, this);
						onSuccessfulLogOut();
					}
				}
				catch (System.Exception ex)
				{
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.MainFive);
					title = "Error";
					msj = ex.Message.ToString();
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
			mensaje.title = title;
			mensaje.message = msj;
			mensaje.type = type;
			return mensaje;
		}

		/// <summary>
		/// Checks three conditions in order. A table from the unsent-queue query gives type 1.
		/// Otherwise a table of dispatches with a null estado or estado '41' gives type 2 with its
		/// row count. Otherwise it queues a "Fin" row and sends the list.
		/// </summary>
		BusinessEntities.Mensaje ClosingTrip()
		{
			string msj = "";
			string title = "";
			int type = 1;
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			BusinessEntities.Mensaje mensaje = new BusinessEntities.Mensaje();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string sql_query = "SELECT OUT_Codigo FROM TBT_OUT WHERE OUT_Enviado=0 AND OUT_Codigo <> 'err' ";
					DataTable result = fsqlite.ExecuteCommandReturn(sqlConn, sql_query);
					// The branch tests only whether a table came back, not its row count.
					if (result != null)
					{
						msj = "Usted Tiene información sin entregar, Desea cerrar sesión de todas formas?";
						title = "Guías sin entregar.";
						type = 1;
					}
					else
					{
						sql_query = "SELECT nro_guia FROM WTC_DESPACHOS WHERE estado isnull OR estado='41' ";
						result = fsqlite.ExecuteCommandReturn(sqlConn, sql_query);
						if (result != null)
						{
							msj = "Usted actualmente posee " + result.Rows.Count + " guía(s) sin entregar. Si desea visualizar la(s) guía(s) no entregada(s) presione 'Aceptar'.";
							title = "Infomación sin entregar.";
							type = 2;
						}
						else
						{
							string[] params_sql = { "Cerrar Viaje" };
							string[] params_names = { "@Descripcion" };
							msj = "";
							if (retail.InsertaData(sqlConn, params_sql, params_names, "TBT_OUT", "Fin"))
							{
								title = "Proceso Realizado";
								msj = "Viaje Cerrado Exitosamente";
								idMobile = preferencias.GetString("idMobile", "");
								envioDatos.EnviarListaMensajes(idMobile, this);
							}
							else
							{
								title = "Error";
								msj = "No fue posible cerrar el viaje. Por favor inténtelo más tarde.";
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.MainNine);
					title = "Error";
					msj = ex.Message.ToString();
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
			mensaje.title = title;
			mensaje.message = msj;
			mensaje.type = type;
			return mensaje;
		}

		/// <summary>
		/// The type decides the buttons. Type 1 has a dismissing Aceptar. Type 2 has Aceptar
		/// opening CheckBillActivity and Cancelar. Type 3 has Aceptar finishing the log-off and
		/// Cancelar. Any other value shows a dialog with no buttons.
		/// </summary>
		void showDialogResponse(string message, string title = "", int tipo = 1)
		{
			builder = new AlertDialog.Builder(this);
			_alertDialog = builder.Create();
			_alertDialog.SetTitle(title);
			_alertDialog.SetMessage(message);
			switch (tipo)
			{
				case 1:
					_alertDialog.SetButton("Aceptar", (s, ev) => { _alertDialog.Dismiss(); });
					break;
				case 2:
					_alertDialog.SetButton2("Aceptar", (s, ev) => { StartActivity(new Intent(this, typeof(CheckBillActivity))); });
					_alertDialog.SetButton("Cancelar", (s, ev) => { _alertDialog.Dismiss(); });
					break;
				case 3:
					_alertDialog.SetButton2("Aceptar", (s, ev) => { onSuccessfulLogOut(); });
					_alertDialog.SetButton("Cancelar", (s, ev) => { _alertDialog.Dismiss(); });
					break;
			}
			_alertDialog.Show();
		}

		/// <summary>
		/// Runs from RevisaSesion on the log-off timer thread. It clears the login and the stored
		/// credentials, keeps the push registration id, stores the server's text under "msj", and
		/// returns to Login, clearing the activities above it.
		/// </summary>
		void serverOrderLogOff(string msj)
		{
			new ParserSQL.LoginClass().BorraLogin();
			CleanSharedPreference();
			guardarDatos();
			ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
			editor.PutString("msj", msj);
			editor.Commit();
			var intento = new Intent(this, typeof(Login));
			intento.SetFlags(ActivityFlags.ClearTop);
			this.StartActivity(intento);
			Finish();
		}

		void guardarDatos()
		{
			ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
			// Saved after CleanSharedPreference, which does not touch "idGCMAnterior", so the id
			// outlives the log-out.
			editor.PutString("idGCMAnterior", PushClient.GetRegistrationId(this));
			editor.Commit();
		}

		/// <summary>
		/// Needs _progressDialog to have been created already. Both callers, the btnLogOff_Click
		/// flow and the type 3 dialog, come after btnLogOff_Click has shown it.
		/// </summary>
		void onSuccessfulLogOut()
		{
			CleanSharedPreference();
			_progressDialog.Dismiss();
			guardarDatos();
			var intento = new Intent(this, typeof(Login));
			intento.SetFlags(ActivityFlags.ClearTop);
			StartActivity(typeof(Login));
			Finish();
		}

		/// <summary>
		/// Resetting "logeado" to false makes the next verificarSesion return false.
		/// "EnviarVersion" is reset as well, so no version row is queued until it is set again.
		/// </summary>
		void CleanSharedPreference()
		{
			ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
			editor.PutString("Username", "");
			editor.PutString("Password", "");
			editor.PutString("Movil", "");
			editor.PutString("idMobile", "");
			editor.PutString("Empresa", "");
			editor.PutBoolean("logeado", false);
			editor.PutBoolean("EnviarVersion", false);
			editor.Commit();
		}
		#endregion
		#endregion

		/// <summary>
		/// Runs on every return to the screen. It releases the wake lock while visible, reconnects
		/// the location client, warns about GPS only if InicializaGPS has not already done so, and
		/// restarts the workers.
		/// </summary>
		protected override void OnResume()
		{
			if (SessionActual.ACCION == "SALIR")
			{
				new ParserSQL.LoginClass().BorraLogin();
				Intent Intent = new Intent(this, typeof(Login));
				this.StartActivity(Intent);
				Finish();
			}
			base.OnResume();
			if (wl.IsHeld) wl.Release();
			_locationManager = (LocationManager)GetSystemService("location");
			bool gpsSigueActivo = _locationManager.IsProviderEnabled(LocationManager.GpsProvider);
			if (!mLocationClient.IsConnected)
			{
				mLocationClient.Connect();
			}
			if (!gpsSigueActivo && iniciado == false)
			{
				showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS", 1);
			}
			verificarSesion();
			string ventanaAnterior = Intent.GetStringExtra("ventanaAnterior");
			Intent.RemoveExtra("ventanaAnterior");
			resizeMenu();
			revisarDatos();
			ReenviaImagenesNoEnviadas();
			checkLogOff();
			iniciarAnuncios();
		}

		/// <summary>
		/// Creates the worker once and reruns it only when idle. Its DoWork replaces _timerData
		/// with a zero due time, so cargoDatos fires right away on every resume.
		/// </summary>
		private void revisarDatos()
		{
			if (hilo == null)
			{
				this.hilo = new BackgroundWorker();
				this.hilo.DoWork += new DoWorkEventHandler(this.hilo_DoWork);
				this.hilo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.completada);
				this.hilo.RunWorkerAsync();
			}
			else if (!this.hilo.IsBusy)
				this.hilo.RunWorkerAsync();
		}

		/// <summary>
		/// Only OnCreate calls this, so the position timer is started once per activity instance.
		/// </summary>
		private void ComienzaPoscionamiento()
		{
			if (hiloPosicion == null)
			{
                Log.Debug("POSICION", "INICIANDO ENVIO POSICION");
                this.hiloPosicion = new BackgroundWorker();
                this.hiloPosicion.DoWork += new DoWorkEventHandler(this.hiloPosicion_DoWork);
                this.hiloPosicion.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.completada);
                this.hiloPosicion.RunWorkerAsync();
			}
			else if (!this.hiloPosicion.IsBusy)
				this.hiloPosicion.RunWorkerAsync();
		}

		private void ReenviaImagenesNoEnviadas()
		{
			if (hiloImagenes == null)
			{
                Log.Debug("IMAGENES", "VERIFICANDO IMAGENES PARA REENVIO");
                this.hiloImagenes = new BackgroundWorker();
                this.hiloImagenes.DoWork += new DoWorkEventHandler(this.hiloImagenes_DoWork);
                this.hiloImagenes.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.completada);
                this.hiloImagenes.RunWorkerAsync();
			}
			else if (!this.hiloImagenes.IsBusy)
				this.hiloImagenes.RunWorkerAsync();
		}

		private void checkLogOff()
		{
			if (hiloLogOff == null)
			{
                Log.Debug("LOGOFF", "VERIFICANDO SI HAY ORDEN DE LOGOFF");
                this.hiloLogOff = new BackgroundWorker();
                this.hiloLogOff.DoWork += new DoWorkEventHandler(this.hiloLogOff_DoWork);
                this.hiloLogOff.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.completada);
                this.hiloLogOff.RunWorkerAsync();
			}
			else if (!this.hiloLogOff.IsBusy)
				this.hiloLogOff.RunWorkerAsync();
		}

		/// <summary>
		/// The BackgroundWorker only creates the timer and returns; the periodic work runs on
		/// thread-pool threads from then on.
		/// </summary>
		private void hilo_DoWork(object sender, DoWorkEventArgs e)
		{
			if (_timerData != null) _timerData.Dispose();
			_timerData = new System.Threading.Timer(o =>
			{
				cargoDatos();
			}, null, 0, interWcfData);
		}

		private void hiloPosicion_DoWork(object sender, DoWorkEventArgs e)
		{
			// Only starts the timer while SENDPOSITION is true. The first run comes immediately,
			// and then one every ten minutes.
			if (SENDPOSITION == true)
			{
                _timer = new System.Threading.Timer(o =>
                {
                    lock (dbLock) { EnviaPosicionamiento(); }
                }, null, 0, interval);
			}
		}

		private void hiloImagenes_DoWork(object sender, DoWorkEventArgs e)
		{
			if (RESENDIMGS == true)
			{
                // The previous image timer is disposed first, so a repeated OnResume leaves only
                // one running.
                if (_timerImgs != null) _timerImgs.Dispose();
                _timerImgs = new System.Threading.Timer(o =>
                {
                    lock (dbLock) { ReenviaImagenes(); }
                }, null, 0, intervalImg);
			}
		}

		private void hiloLogOff_DoWork(object sender, DoWorkEventArgs e)
		{
			if (CHECKLOFF == true)
			{
                if (_timerLogOff != null) _timerLogOff.Dispose();
                _timerLogOff = new System.Threading.Timer(o =>
                {
                    RevisaSesion();
                }, null, 0, intervalLogOff);
			}
		}

		/// <summary>
		/// Runs every 30 seconds. A non-null element 0 from GetLogOff marks a pending order;
		/// element 1 is passed to UpdateServerOrden, and element 0 becomes the message shown at
		/// login.
		/// </summary>
		private void RevisaSesion()
		{
			retailParser = new RetailParser();
			retailParser.CargarInformacion();
			string[] logOffData = new string[2];
			logOffData = retailParser.GetLogOff();
			if (logOffData[0] != null)
			{
				retailParser.UpdateServerOrden(logOffData[1]);
				serverOrderLogOff(logOffData[0]);
			}
		}

		/// <summary>
		/// Runs once in OnCreate. Any pending order it finds is passed to UpdateServerOrdenAll
		/// instead of logging off, unlike RevisaSesion.
		/// </summary>
		private void ResetOffLogin()
		{
			retailParser = new RetailParser();
			retailParser.CargarInformacion();

			string[] logOffData = new string[2];
			logOffData = retailParser.GetLogOff();
			if (logOffData[0] != null)
			{
				retailParser.UpdateServerOrdenAll();
			}
		}

		/// <summary>
		/// Uploads each unprocessed image. Only a "Guardado" reply marks its row through
		/// UpdateImgsNoEnviadas. DelImgsNoEnviadas runs after the loop. An exception in any upload
		/// skips the remaining rows and the delete.
		/// </summary>
		private void ReenviaImagenes()
		{
			ConeccionesExternas.SubirArchivos subirArchivos = new ConeccionesExternas.SubirArchivos();
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string sql_query = "SELECT ID, Path FROM TBT_Imagenes WHERE Procesado = 0";
					DataTable result = fsqlite.ExecuteCommandReturn(sqlConn, sql_query);
					if (result != null)
					{
						for (int i = 0; i < result.Rows.Count; i++)
						{
							string id = result.Rows[i]["ID"].ToString();
							string path = result.Rows[i]["Path"].ToString();
							string[] params_sql = { id };
							string[] params_names = { "@Id" };
							string restulado = subirArchivos.subirFoto(path);
							if (restulado == "Guardado")
							{
								retail.UpdateImgsNoEnviadas(sqlConn, params_sql, params_names);
							}
						}
						retail.DelImgsNoEnviadas(sqlConn);
					}
				}
				catch
				{
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.MainTwelve);
				}
				finally
				{
					if (sqlConn != null) fsqlite.CloseConection(sqlConn);
					// Runs even when the query or an upload threw, as long as the database file
					// exists.
					idMobile = preferencias.GetString("idMobile", "");
					envioDatos.EnviarListaMensajes(idMobile, this);
				}
			}
		}

		/// <summary>
		/// Clears dispatches, the outgoing queue and messaging when the stored date string differs
		/// from today's. The first run, with an empty stored value, always clears.
		/// </summary>
		private void limpiarBD()
		{
			ISharedPreferences Preferencias = PreferenceManager.GetDefaultSharedPreferences(this.ApplicationContext);
			string fechaGuardada = Preferencias.GetString("fechaGuardada", "");
			DateTime date = DateTime.Today;
			// Day and month are not zero-padded, and the string is compared only for equality.
			string fechaActual = String.Format("{0}/{1}/{2}", date.Day.ToString(), date.Month.ToString(), date.Year.ToString());

			if (fechaGuardada != fechaActual)
			{
				ParserSQL.RetailParser parser = new ParserSQL.RetailParser();
				parser.limpiarWTCDespachos();
				parser.limpiarTbtOut();
				parser.limpiarMensajeria();

				ISharedPreferencesEditor editor = Preferencias.Edit();
				editor.PutString("fechaGuardada", fechaActual);
				editor.Commit();
			}
		}

		/// <summary>
		/// Shared completion handler for all four workers. It tries to dismiss dialogo and swallows
		/// any exception.
		/// </summary>
		private void completada(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (dialogo.IsShowing)
					dialogo.Dismiss();
					
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
			}
		}

		public void Hablar(string mensajeHablar)
		{
			// Speaks only once OnInit has reported success. QueueMode.Add appends to speech
			// already queued instead of interrupting it.
			if (puedeHablar == true)
			{
				var d = new Dictionary<string, string>();
				SpeechText.Speak(mensajeHablar, QueueMode.Add, d);
			}
		}

		/// <summary>
		/// Uses local preferences and idMobile rather than the fields. Messages are fetched only
		/// for the post-login load, and "isPrimerLogin" is set false after every load.
		/// </summary>
		private void cargoDatos(bool isLogin = false)
		{
			ISharedPreferences preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
			string idMobile = preferencias.GetString("idMobile", "");
			ParserSQL.RetailParser parser = new ParserSQL.RetailParser();
			if (isLogin == true)
			{
				BusinessLayer.COM_ProcessMessagesIN.BuscarMensajes(idMobile);
			}
			parser.CargarInformacion();
			ISharedPreferencesEditor editor = preferencias.Edit();
			editor.PutBoolean("isPrimerLogin", false);
			editor.Commit();
		}

		public void OnInit(OperationResult status)
		{
			puedeHablar = status == OperationResult.Success;
		}

		/// <summary>
		/// Seeds the fix strings from the last known location, or sets them empty when none exists,
		/// then subscribes this activity to updates. Any exception is swallowed.
		/// </summary>
		public void OnConnected(Bundle p0)
		{
			try
			{
				Android.Locations.Location location = mLocationClient.LastLocation;
				if (location == null)
				{
					Lat = "";
					Lon = "";
					Alt = "";
					Dir = "";
					Speed = "";
					Acu = "";
				}
				else
				{
					Lat = location.Latitude.ToString().Replace(',', '.');
					Lon = location.Longitude.ToString().Replace(',', '.');
					Alt = location.Altitude.ToString();
					Dir = location.Bearing.ToString();
					Speed = location.Speed.ToString();
					Acu = location.Accuracy.ToString();
				}
				if (mUpdatesRequested)
				{
					mLocationClient.RequestLocationUpdates(mLocationRequest, this);
				}
			}
			catch (System.Exception)
			{

			}
		}

		/// <summary>
		/// Clearing the strings makes EnviaPosicionamiento skip inserts until a new fix arrives.
		/// </summary>
		public void OnDisconnected()
		{
			Lat = "";
			Lon = "";
			Alt = "";
			Dir = "";
			Speed = "";
			Acu = "";
		}

		public void OnConnectionFailed(ConnectionResult p0)
		{
			Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
		}

		/// <summary>
		/// A better fix replaces the strings. Otherwise its values are copied into the object
		/// returned by LastLocation, and the strings keep the previous fix.
		/// </summary>
		public void OnLocationChanged(Android.Locations.Location p0)
		{
			try
			{
				if (isBetterLocation(p0, mLocationClient.LastLocation))
				{
					Lat = p0.Latitude.ToString().Replace(',', '.');
					Lon = p0.Longitude.ToString().Replace(',', '.');
					Alt = p0.Altitude.ToString();
					Dir = p0.Bearing.ToString();
					Speed = p0.Speed.ToString();
					Acu = p0.Accuracy.ToString();
				}
				else
				{
					mLocationClient.LastLocation.Latitude = p0.Latitude;
					mLocationClient.LastLocation.Longitude = p0.Longitude;
					mLocationClient.LastLocation.Altitude = p0.Altitude;
					mLocationClient.LastLocation.Bearing = p0.Bearing;
					mLocationClient.LastLocation.Speed = p0.Speed;
					mLocationClient.LastLocation.Accuracy = p0.Accuracy;
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// 120000 ms. Location.Time is in milliseconds, so timeDelta compares directly against it.
		/// </summary>
		const int TWO_MINUTES = 1000 * 60 * 2;
		/// <summary>
		/// Accepts any fix when there is none to compare with. A fix more than two minutes newer
		/// wins, and one more than two minutes older loses. Otherwise accuracy decides, and a lower
		/// Accuracy value is better.
		/// </summary>
		protected Boolean isBetterLocation(Android.Locations.Location location, Android.Locations.Location currentBestLocation)
		{
			if (currentBestLocation == null)
			{
				// A new location is always better than no location
				return true;
			}
			// Check whether the new location fix is newer or older
			long timeDelta = location.Time - currentBestLocation.Time;
			bool isSignificantlyNewer = timeDelta > TWO_MINUTES;
			bool isSignificantlyOlder = timeDelta < -TWO_MINUTES;
			bool isNewer = timeDelta > 0;

			// If it's been more than two minutes since the current location, use the new location
			// because the user has likely moved

			if (isSignificantlyNewer)
			{
				return true;
				// If the new location is more than two minutes older, it must be worse
			}
			else if (isSignificantlyOlder)
			{
				return false;
			}

			// Check whether the new location fix is more or less accurate
			int accuracyDelta = (int)(location.Accuracy - currentBestLocation.Accuracy);
			bool isLessAccurate = accuracyDelta > 0;
			bool isMoreAccurate = accuracyDelta < 0;
			bool isSignificantlyLessAccurate = accuracyDelta > 200;


			// Check if the old and new location are from the same provider
			bool isFromSameProvider = isSameProvider(location.Provider, currentBestLocation.Provider);

			// Determine location quality using a combination of timeliness and accuracy
			if (isMoreAccurate)
			{
				// For example, a fix 30 s newer with accuracy 20 against 10 gives a delta of 10.
				// It is less accurate but not by more than 200, so it wins only when both come
				// from the same provider.
				return true;
			}
			else if (isNewer && !isLessAccurate)
			{
				return true;
			}
			else if (isNewer && !isSignificantlyLessAccurate && isFromSameProvider)
			{
				return true;
			}
			return false;
		}

		/** Checks whether two providers are the same */
		private bool isSameProvider(String provider1, String provider2)
		{
			// Null-safe equality: two null providers match, and a null against a non-null provider
			// does not.
			if (provider1 == null)
			{
				return provider2 == null;
			}
			return provider1.Equals(provider2);
		}
		/// <summary>
		/// base.OnBackPressed is not called, so Back never leaves the menu; only the log-off flow
		/// does.
		/// </summary>
		public override void OnBackPressed()
		{
			showDialogResponse("Para salir debe cerrar sesión.", "Información", 1);
		}

	}
}
