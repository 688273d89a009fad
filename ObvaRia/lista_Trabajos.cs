/*
 * Lists the logged-in technician's work orders from the local SQLite database "GPS_MOBILE" in one
 * spinner and, for the chosen order, the activities of its type in a second spinner. Saving closes
 * every activity row marked active, then marks the chosen one active, and each change is queued in
 * TBT_OUT with the current coordinates. An activity whose IVT column is "1" opens
 * InformeVisitaTerreno with the order code instead of staying on screen. Location comes from a
 * LocationClient that is created in OnCreate, connected in OnStart and disconnected in OnStop, and
 * is kept as dot-decimal strings. The database helpers, the connection and the selected codes
 * `trabajo` and `actividad` are shared fields that every database method reassigns or reads.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Util;
using Android.Views;
using Android.Widget;
using BusinessEntities;
using BusinessLayer;
using ConeccionesExternas;
using LogLibreria;
using Newtonsoft.Json.Linq;
using ParserSQL;
using System;
using System.Data;
using System.Linq;
using static Android.Gms.Maps.GoogleMap;
using static ObvaRia.ot_trabajosSpinAdapter;
using static ObvaRia.ServicesTypeSpinAdapter;

namespace ObvaRia
{
	[Activity(Theme = "@style/AppTheme2", Label = "Selección de Trabajos", Icon = "@drawable/ic_icon_white",
			 ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class lista_Trabajos : Activity, GoogleMap.IInfoWindowAdapter, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
	{

		/// <summary>
		/// Read in OnConnected to decide whether to request continuous location updates; it starts
		/// true and nothing in the class sets it false.
		/// </summary>
		private bool mUpdatesRequested = true;
		/// <summary>
		/// Name passed to every FunctionSqLite existence check and open call; each database method
		/// first checks that it exists.
		/// </summary>
		private static string dataBaseName = "GPS_MOBILE";

		//Service types
		private DataTable list_otTrabajo;
		/// <summary>
		/// Backs the work-order spinner. Its index equals the spinner position, which is what lets
		/// obtenerCodigoSeleccionadoOT map a stored order code back to a position.
		/// </summary>
		private ot_trabajos[] ot_trabajos;
		private ot_trabajosSpinAdapter adapterTrabajos;

		private DataTable list_actividades;
		private Actividades[] actividades;
		private ActividadesSpinerAdapter adapterActividades;

		private Button btnGuardar;
		private Button btnFinalizar;
		private Spinner spnTrabajos;
		private Spinner spnActividades;
		private TextView lblInicioActividad;
		private TextView lblActividad;
		private TextView lblMinutos;
		private LocationManager _locationManager;
		/// <summary>
		/// Latitude and longitude as strings with '.' as the decimal separator. They are set to ""
		/// before any value is saved, because they are stored as query parameters.
		/// </summary>
		private String latitud;
		private String longitud;
		private String Alt;
		private String path = "";

		private string paginaAnterior;
		private string myAFI;
		private string guia;
		private bool existeGuia;

		private FunctionSqLite fsqlite;
		private Retail retail;

		private Mono.Data.Sqlite.SqliteConnection sqlConn;

		private ActionBar bar;
		private ProgressDialog dialogo;

		/// <summary>
		/// Set when the GPS provider is off at creation, so that OnResume does not show the same
		/// GPS warning a second time; nothing resets it.
		/// </summary>
		bool iniciado;

		private int posicionTrabajos;
		/// <summary>
		/// Code of the selected work order; it is set by the spinner handler and read by
		/// Activa_Actividad and SaveDataBill.
		/// </summary>
		private String trabajo;

		private int posicionActividades;
		/// <summary>
		/// Code of the selected activity; it is used in the save lookup and as the code stored by
		/// Activa_Actividad.
		/// </summary>
		private String actividad;

		private string CodCliente = string.Empty;
		private string tipoflujo = string.Empty;

		private LocationClient mLocationClient;
		private LocationRequest mLocationRequest;

		private string _filename;

		COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

		/// <summary>
		/// The technician name must be read from preferences before InicializaElementos, because
		/// GetOtTrabajos filters by it. InicializaGPS must run before OnStart, which connects the
		/// client it creates.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.lista_trabajos);
			this.bar = this.ActionBar;
			this.bar.SetDisplayHomeAsUpEnabled(true);
			this.bar.SetDisplayUseLogoEnabled(true);

			preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
			idMobile = preferencias.GetString("idMobile", "");
			tecnico = preferencias.GetString("Username", "");

			this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

			this.InicializaElementos();
			this.InicializaGPS();
		}

		#region EVENTOS

		/// <summary>
		/// Order matters here: the buttons and label are bound before GetOtTrabajos and
		/// iniciaTimer, which enable or disable the buttons and write to the label.
		/// </summary>
		private void InicializaElementos()
		{
			this.btnGuardar = FindViewById<Button>(Resource.Id.btnVisitaGuardar);
			this.btnFinalizar = FindViewById<Button>(Resource.Id.btnFinalizarVisitaT);
			this.lblActividad = FindViewById<TextView>(Resource.Id.lblActividad);

			this.btnGuardar.Click += btnGuardar_Click;
			this.btnFinalizar.Click += BtnFinalizar_Click;

			this.GetOtTrabajos();

			// Restores the on-screen state of an activity that was left active: it shows its
			// description and moves the spinners to its order and code.
			this.iniciaTimer();

			this.dialogo = new ProgressDialog(this);
			this.dialogo.SetMessage("Guardando Foto, Por Favor Espere");
		}

		/// <summary>
		/// Pairs with Disconnect in OnStop. OnConnected runs after this connection succeeds.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			this.mLocationClient.Connect();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			this.MenuInflater.Inflate(Resource.Menu.visita_terreno_menu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// Only the action-bar Home item is handled: it closes this screen. Every other item goes
		/// to the base implementation.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			ConnectivityManager connManager = (ConnectivityManager)this.GetSystemService(Context.ConnectivityService);
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					this.Finish();
					return true;

			}
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Looks up the selected activity by code and handles each matching row. Every path closes
		/// the connection in finally, and an exception from any step is caught without a message.
		/// </summary>
		private void btnGuardar_Click(object sender, EventArgs e)
		{
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				Mono.Data.Sqlite.SqliteConnection clickConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string validacionActividad = "select Descripcion, tipo_actividad, IVT from TBT_SK_ACTIVIDADES where Codigo = " + actividad ?? "";
					DataTable dt_Actividad = fsqlite.ExecuteCommandReturn(clickConn, validacionActividad);
					if (dt_Actividad != null)
					{
						// Rows whose IVT is "1" end the current activity and open the photo/report
						// screen; all other rows end the previous activity and activate the
						// selected one in place.
						for (int i = 0; i < dt_Actividad.Rows.Count; i++)
						{
							//TOMA FOTO
							if (dt_Actividad.Rows[i]["IVT"].ToString() == "1")
							{
								string selectOTFotos = "select ESTADO from WTC_PLANIFICACION where CLIENTE = '" + (trabajo ?? "").Replace("'", "''") + "'";
								DataTable EstadofotoOT = fsqlite.ExecuteCommandReturn(clickConn, selectOTFotos);
								
								// The report screen opens only if closing the previous activities
								// reports success. The activity is activated after StartActivity,
								// and this screen then finishes.
								if (Desactiva_Actividad_Anterior())
								{
									Intent InformeVisitaTerreno = new Intent(this, typeof(InformeVisitaTerreno));
									InformeVisitaTerreno.PutExtra("PantallaAnterior", "lista_Trabajos");
									SaveDataBill(InformeVisitaTerreno);
									StartActivity(InformeVisitaTerreno);

									Activa_Actividad();

									this.lblActividad.Text = actividad;
									this.Finish();

								}

								this.lblActividad.Text = dt_Actividad.Rows[i]["Descripcion"].ToString();	
							}
							else
							{
								if (Desactiva_Actividad_Anterior() && Activa_Actividad())
								{
									this.lblActividad.Text = dt_Actividad.Rows[i]["Descripcion"].ToString();

									// Activities of type "2" lock the save button until
									// BtnFinalizar re-enables it.
									if (dt_Actividad.Rows[i]["tipo_actividad"].ToString() == "2")
									{
										btnGuardar.Enabled = false;
									}

								}								
							}
						}
					}
					else
					{
						this.showDialogResponse("Error al ingresar los datos.", "Error de ingreso");
					}

				}
				catch
				{					
				}
				finally
				{
					fsqlite.CloseConection(clickConn);
				}
			}
		}

		/// <summary>
		/// Returns true only for the exact string "1"; "true", " 1" or null give false.
		/// </summary>
		private bool convertBool(string dato)
		{
			if (dato == "1")
				return true;
			else
				return false;
		}

		#endregion

		#region METODOS

		/// <summary>
		/// If GPS is off, the warning is shown and `iniciado` is set. The request asks for high
		/// accuracy, every 5 × 1000 = 5000 ms, and accepts fixes as often as 1000 ms.
		/// </summary>
		private void InicializaGPS()
		{
			_locationManager = (LocationManager)GetSystemService(Context.LocationService);
			if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
			{
				iniciado = true;
				this.showDialogResponse("Será redirigido a la pantalla de configuración de GPS para activar este sistema", "Debe tener activado el GPS");
			}

			mLocationClient = new LocationClient(this, this, this);
			mLocationRequest = LocationRequest.Create();
			mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
			mLocationRequest.SetInterval(5 * 1000);
			mLocationRequest.SetFastestInterval(1 * 1000);
		}

		/// <summary>
		/// Builds a new dialog on each call, replacing the `_alertDialog` and `builder` fields, and
		/// shows it with a single "Aceptar" button that only dismisses it.
		/// </summary>
		private void showDialogResponse(string message, string title = "")
		{
			this.builder = new AlertDialog.Builder(this);
			this._alertDialog = this.builder.Create();
			this._alertDialog.SetTitle(title);
			this._alertDialog.SetMessage(message);
			this._alertDialog.SetButton("Aceptar", (s, ev) =>
			{
				this._alertDialog.Dismiss();
			});
			this._alertDialog.Show();
		}

		/// <summary>
		/// Returning null from both info-window methods lets the map use its default marker window.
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
		/// Seeds the coordinates from the last known location as soon as the client connects, and
		/// then subscribes this activity to updates that refresh them in OnLocationChanged.
		/// </summary>
		public void OnConnected(Bundle p0)
		{
			Android.Locations.Location location = mLocationClient.LastLocation;

			if (location != null)
			{
				// ToString follows the device culture, so a comma decimal such as "12,5" is turned
				// into "12.5" to keep one stored format.
				latitud = location.Latitude.ToString().Replace(',', '.');
				longitud = location.Longitude.ToString().Replace(',', '.');
				Alt = location.Altitude.ToString().Replace(',', '.');
			}
			else
			{
				latitud = "";
				longitud = "";
			}

			// Without this request, the coordinates would stay at the last known location, or at
			// "" when there was none.
			if (mUpdatesRequested)
			{
				mLocationClient.RequestLocationUpdates(mLocationRequest, this);
			}
		}

		public void OnDisconnected()
		{

		}

		/// <summary>
		/// Only a short toast is shown; the coordinates keep whatever values they had.
		/// </summary>
		public void OnConnectionFailed(ConnectionResult p0)
		{
			Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
		}

		//SE AGREGÓ EL CÓDIGO BAJO ESTE COMENTARIO, CORRESPONDE A LA NECESIDAD DE ESCUCHAR LOS CAMBIOS DE LAS COORDENADAS
		//TRAS NO TENER DATOS EN NINGUNA, AUNQUE ESTE ACTIVO EL GPS

		public void OnLocationChanged(Android.Locations.Location p0)
		{
			// Overwrites all three coordinate strings on every fix, using the same comma-to-dot
			// normalization as OnConnected.
			latitud = p0.Latitude.ToString().Replace(',', '.');
			longitud = p0.Longitude.ToString().Replace(',', '.');
			Alt = p0.Altitude.ToString().Replace(',', '.');
		}

		public void OnInit([GeneratedEnum] OperationResult status)
		{
			
		}

		/// <summary>
		/// Maps "true" or "True" to "1"; anything else, including "TRUE" and null, gives "0".
		/// </summary>
		private String convertBit(string dato)
		{
			if (dato == "true" || dato == "True")
				return "1";
			else
				return "0";
		}

		#endregion

		#region EVENTOS DE ACTIVIDAD

		/// <summary>
		/// Stops location updates and the client connection while the screen is not visible;
		/// OnStart reconnects it.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			this.mLocationClient.Disconnect();
		}

		protected override void OnResume()
		{
			base.OnResume();
			_locationManager = (LocationManager)GetSystemService(Context.LocationService);
			// When the GPS is off, this warns only if creation did not already warn, which is
			// tracked by `iniciado`.
			if (!_locationManager.IsProviderEnabled(LocationManager.GpsProvider) && iniciado == false)
			{
				this.showDialogResponse("Será redirigido a la pantalla de configuracion de GPS para activar este sistema", "Debe tener activado el GPS");
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Android throws when unregistering a receiver that is not registered; the catch lets
			// OnPause finish anyway.
			try
			{
				this.UnregisterReceiver(hablar);
			}
			catch (Exception ex)
			{
				var t = ex.Message;
			}
		}

        #endregion

        #region CARGAR DATOS EN SPINNER

        static readonly int CODIGO_FOTO = 10;
		String tecnico = "";

		bool seActualiza;
		Java.IO.File archivo;
		Java.IO.File carpeta;
		bool puedeHablar;

		BroadcastHablar hablar;

		public TextToSpeech SpeechText { get; set; }

		/// <summary>
		/// Fills the work-order spinner from WTC_PLANIFICACION, left-joined with
		/// TBT_SK_VISITA_TERRENO on ot_Numero = ID, for the current technician. Newest FECHA comes
		/// first.
		/// </summary>
		public void GetOtTrabajos()
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					// The technician is compared in lower case on both sides, and single quotes
					// are doubled, so a name like O'Neil becomes O''Neil inside the SQL literal.
					this.list_otTrabajo = fsqlite.ExecuteCommandReturn(sqlConn, "select P.*, V.ot_Trabajo, V.cli_nombre from WTC_PLANIFICACION P LEFT JOIN TBT_SK_VISITA_TERRENO V ON V.ot_Numero = P.ID WHERE lower(P.TECNICO) = '" + tecnico.ToLower().Replace("'", "''") + "' ORDER BY P.FECHA DESC, P.TECNICO ASC");
					int cont = 0;

					if (list_otTrabajo != null)
					{						
						this.ot_trabajos = new ot_trabajos[list_otTrabajo.Rows.Count];
						for (; cont < list_otTrabajo.Rows.Count; cont++)
						{
							// Each slot gets a placeholder object, which is then replaced by the
							// populated one. The description is CLIENTE-ot_Trabajo-cli_nombre, and
							// join columns with no match give empty parts, e.g. "C1--".
							this.ot_trabajos[cont] = new ot_trabajos();

							ot_trabajos otTrajojo = new ot_trabajos();
							otTrajojo.setCode(list_otTrabajo.Rows[cont]["ID"].ToString());
							otTrajojo.setDescription(list_otTrabajo.Rows[cont]["CLIENTE"].ToString() + "-" + list_otTrabajo.Rows[cont]["ot_Trabajo"].ToString() + "-" + list_otTrabajo.Rows[cont]["cli_nombre"].ToString());
							this.ot_trabajos[cont] = otTrajojo;
						}
					}
					else
					{
						// With no result table, a single entry with code "0" stands in so that the
						// spinner is never bound to an empty array.
						int cont2 = 0;
						this.ot_trabajos = new ot_trabajos[cont2 + 1];
						this.ot_trabajos[cont2] = new ot_trabajos();

						ot_trabajos trabajo2 = new ot_trabajos();
						trabajo2.setCode("0");
						trabajo2.setDescription("0 - Sin Clientes asignados");
						this.ot_trabajos[cont2] = trabajo2;
					}

					// Once the adapter is bound, the spinner reports its initial selection through
					// SelectedItemTrabajos, which loads the matching activities.
					this.adapterTrabajos = new ot_trabajosSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, this.ot_trabajos);
					//AL ADAPTADOR DE DATOS CON LOS DATOS OBTENIDOS ANTERIORMENTE
					this.adapterTrabajos.SetDropDownViewResource(Android.Resource.Layout.ActivityListItem);
					//SE AGREGA EL ADAPTADOR DE DATOS AL SPINNER
					this.spnTrabajos = FindViewById<Spinner>(Resource.Id.spnTrabajos);
					this.spnTrabajos.Adapter = this.adapterTrabajos;
					// This subscription is added on every call to GetOtTrabajos.
					this.spnTrabajos.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.SelectedItemTrabajos);
					if (list_otTrabajo != null)
					{
						if (this.spnTrabajos.GetItemIdAtPosition(1) != 0)
						{
							trabajo = ((long)this.spnTrabajos.GetItemIdAtPosition(1)).ToString();
						}
						else
							trabajo = "";
					}				
				}
				catch (Exception ex)
				{					
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.ON_method);
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
		}

		/// <summary>
		/// Stores the chosen position and order code, then reloads the activity spinner for that
		/// order.
		/// </summary>
		private void SelectedItemTrabajos(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			try
			{
				this.posicionTrabajos = e.Position;
				ot_trabajos s = this.adapterTrabajos.getItem(e.Position);
				trabajo = s.getCode();

				this.GetActividades(trabajo);
			}
			catch
			{
			}
		}

		#endregion

		#region CARGAR DATOS EN SPINNER ACTIVIDADES

		/// <summary>
		/// Activities are those whose tipo_actividad equals the tipo_actividad of the
		/// TBT_SK_VISITA_TERRENO row for this order number. The order value is quoted, with its
		/// single quotes doubled.
		/// </summary>
		public void GetActividades(string trabajo)
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					// A null `trabajo` becomes "", which makes the subquery match no row.
					this.list_actividades = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM TBT_SK_ACTIVIDADES WHERE tipo_actividad = (SELECT tipo_actividad FROM TBT_SK_VISITA_TERRENO WHERE ot_numero = '" + (trabajo ?? "").Replace("'", "''") + "')");
					int cont = 0;
					if (list_actividades != null)
					{
						this.actividades = new Actividades[list_actividades.Rows.Count];
						while (cont < list_actividades.Rows.Count)
						{
							this.actividades[cont] = new Actividades();

							Actividades actividad = new Actividades();
							actividad.setCode(this.list_actividades.Rows[cont]["Codigo"].ToString());
							actividad.setDescription(list_actividades.Rows[cont]["Codigo"].ToString() + "-" + list_actividades.Rows[cont]["Descripcion"].ToString());
							actividad.setType(this.list_actividades.Rows[cont]["IVT"].ToString());

							this.actividades[cont] = actividad;
							cont++;

							// Both buttons are re-enabled as soon as at least one activity row
							// exists. With an empty, non-null table, the loop does not run and the
							// buttons keep their previous state.
							if (!this.btnGuardar.Enabled)
							{
								this.btnGuardar.Enabled = true;
							}
							if (!this.btnFinalizar.Enabled)
							{
								this.btnFinalizar.Enabled = true;
							}
						}
					}
					else
					{
						// A placeholder with code "0" fills the spinner when there is no table,
						// and both buttons are disabled so nothing can be saved against it.
						int cont2 = 0;
						this.actividades = new Actividades[cont2 + 1];
						this.actividades[cont2] = new Actividades();

						Actividades actividades = new Actividades();
						actividades.setCode("0");
						actividades.setDescription("0 - Actividades sin Trabajo relacionado");
						this.actividades[cont2] = actividades;
						this.btnGuardar.Enabled = false;
						this.btnFinalizar.Enabled = false;
					}

					this.adapterActividades = new ActividadesSpinerAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, this.actividades);
					//AL ADAPTADOR DE DATOS CON LOS DATOS OBTENIDOS ANTERIORMENTE
					this.adapterActividades.SetDropDownViewResource(Android.Resource.Layout.ActivityListItem);
					//SE AGREGA EL ADAPTADOR DE DATOS AL SPINNER
					this.spnActividades = FindViewById<Spinner>(Resource.Id.spnActividades);
					this.spnActividades.Adapter = this.adapterActividades;
					this.spnActividades.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.SelectedItemActivities);
				}
				catch (Exception ex)
				{
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.ON_method);
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
		}

		/// <summary>
		/// Stores the position and code of the chosen activity in `actividad`, which the save
		/// lookup and Activa_Actividad use.
		/// </summary>
		private void SelectedItemActivities(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			try
			{
				this.posicionActividades = e.Position;
				Actividades s = this.adapterActividades.getItem(e.Position);
				actividad = s.getCode();
			}
			catch
			{
			}
		}


		#endregion

		/// <summary>
		/// ApplyDimension with Dip treats the argument as dp and returns pixels; for example, 10 at
		/// density 2.0 gives 20.
		/// </summary>
		private int PixelsToDp(int pixels)
		{
			return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, pixels, this.Resources.DisplayMetrics);
		}

		#region METODOS TABLET

		private Location _currentLocation;

		/// <summary>
		/// Returns true when the width in dp is at least 600 or the height in dp is at least 976.
		/// For example, 1200 px at density 2.0 gives 600 dp, which is true.
		/// </summary>
		private bool obtenerTamano()
		{
			var metrics = this.Resources.DisplayMetrics;
			var dpHeight = this.ConvertPixelsToDp(metrics.WidthPixels);
			var dpWidth = this.ConvertPixelsToDp(metrics.HeightPixels);

			if (dpHeight >= 600 || dpWidth >= 976)
				return true;
			else
				return false;

		}

		/// <summary>
		/// The division result is truncated toward zero; for example, 1199 px at density 2.0 gives
		/// 599, not 600.
		/// </summary>
		private int ConvertPixelsToDp(float pixelValue)
		{
			var dp = (int)((pixelValue) / this.Resources.DisplayMetrics.Density);
			return dp;
		}

		#endregion

		#region TRASPASO DE VARIABLES ENTRE PAGINAS
		/// <summary>
		/// The order code travels to the next screen as the extra "ot".
		/// </summary>
		private void SaveDataBill(Intent intent)
		{
			intent.PutExtra("ot", trabajo);
		}

		#endregion
		#region METODOS DE BD
		
		/// <summary>
		/// Closes every activity with Activo = '1'. Each row gets six values paired by index with
		/// six parameter names, and each closure is queued in TBT_OUT as "END". The result reflects
		/// only the last row processed.
		/// </summary>
		private bool Desactiva_Actividad_Anterior()
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			bool existDatabase = fsqlite.ExistDataBase(dataBaseName);
			bool Datos_OUT = false;

			if (existDatabase)
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
			}

			try
			{ 
				// If this lookup gives no table, the method checks instead whether any inactive
				// rows exist and returns true when it finds some.
				string validacionOt = "select Codigo, ot_numero from TBT_SK_ACTIVIDADES where Activo = '1'";
				DataTable dt_desactiva = fsqlite.ExecuteCommandReturn(sqlConn, validacionOt);
				if (dt_desactiva != null)
				{
					
					for (int i = 0; i < dt_desactiva.Rows.Count; i++)
					{
						string ot_numero = dt_desactiva.Rows[i]["ot_numero"].ToString();
						string codigo = dt_desactiva.Rows[i]["Codigo"].ToString();
						string fechaIngreso = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
						string activo = "0";
						if(latitud == null)
						{
							latitud = "";
						}
						if (longitud == null)
						{
							longitud = "";
						}


						// The order of the six values must match the parameter names below,
						// because retail binds them by position.
						String[] desactivaActividad = new String[6]
						{
							ot_numero,
							codigo,
							fechaIngreso,
							activo,
							latitud,
							longitud
						};

						string[] desactivaActividad_TEXT = new string[6]
						{
							"@ot_numero",
							"@codigo",
							"@Fecha_ingreso",
							"@Activo",
							"@latitud",
							"@longitud"							
						};
						// If one row fails, the error dialog is shown and the loop continues with
						// the remaining rows.
						Datos_OUT = retail.DesactivaActividad(sqlConn, desactivaActividad, desactivaActividad_TEXT);
						if (Datos_OUT)
                        {
							retail.InsertaData(sqlConn, desactivaActividad, desactivaActividad_TEXT, "TBT_OUT", "END");
							this.lblActividad.Text = "";
                        }
                        else
						{
							this.showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
						}											
					}
				}
				else
				{
					// When this table exists but has no rows, neither branch runs and the result
					// stays false.
					string validacionOt_NoPrioritario = "select Codigo, ot_numero from TBT_SK_ACTIVIDADES where Activo = '0'";
					DataTable dt_desactiva_no_Prioritario = fsqlite.ExecuteCommandReturn(sqlConn, validacionOt_NoPrioritario);
					if(dt_desactiva_no_Prioritario != null && dt_desactiva_no_Prioritario.Rows.Count > 0)
                    {
						Datos_OUT = true;
                    }
                    else if(dt_desactiva_no_Prioritario == null)
                    {
						Datos_OUT = false;
					}
					

				}
			}
			catch (Exception ex)
			{
				this.showDialogResponse(ex.ToString(), "Error");
				LogInterno log = new LogInterno();
				log.ingresarError(Errores.SQLITE_read);
			}
			finally
			{
				// Runs even after an exception: the connection is closed, and the queued TBT_OUT
				// messages for this device are sent.
				fsqlite.CloseConection(sqlConn);
				envioDatos.EnviarListaMensajes(idMobile, this);
			}
			return Datos_OUT;
		}

		/// <summary>
		/// Marks the selected activity of the selected order as active with a fresh timestamp and
		/// the current coordinates. On success it queues a "CHK" record in TBT_OUT, then it closes
		/// the connection and sends the queue.
		/// </summary>
		private bool Activa_Actividad()
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			bool existDatabase = fsqlite.ExistDataBase(dataBaseName);
			bool Datos_OUT = false;

			if (existDatabase)
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
			}

			try
			{
				// These values come from the spinner handlers; they are only as current as the
				// last selection made.
				string ot_numero = trabajo;
				string codigo = actividad;
				string fechaIngreso = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
				string activo = "1";
				if (latitud == null)
				{
					latitud = "";
				}
				if (longitud == null)
				{
					longitud = "";
				}

				String[] activaActividad = new String[6]
				{
							ot_numero,
							codigo,
							fechaIngreso,
							activo,
							latitud,
							longitud
				};

				string[] activaActividad_TEXT = new string[6]
				{
							"@ot_numero",
							"@codigo",
							"@Fecha_ingreso",
							"@Activo",
							"@latitud",
							"@longitud"
				};
				// The "CHK" record is queued only after the update succeeds; otherwise the user
				// sees the error dialog and the method returns false.
				Datos_OUT = retail.UpdateACTIVIDAD(sqlConn, activaActividad, activaActividad_TEXT);
				if (Datos_OUT)
				{
					retail.InsertaData(sqlConn, activaActividad, activaActividad_TEXT, "TBT_OUT", "CHK");
				}
				else
				{
					this.showDialogResponse("No se han podido ingresar los datos. Inténtelo más tarde, de lo contrario comuniquese con asitencia técnica.", "Error");
				}
				
			}
			catch (Exception ex)
			{
				this.showDialogResponse(ex.ToString(), "Error");
				LogInterno log = new LogInterno();
				log.ingresarError(Errores.SQLITE_read);
			}
			finally
			{
				fsqlite.CloseConection(sqlConn);
				envioDatos.EnviarListaMensajes(idMobile, this);
			}
			return Datos_OUT;
		}

		/// <summary>
		/// Reads the active activities and, for each one, shows its description and tries to move
		/// both spinners to its code and order. The last row read decides what remains shown.
		/// </summary>
		private void iniciaTimer()
		{
			fsqlite = new FunctionSqLite();
			retail = new Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string validacionActividades = "select  Codigo, Descripcion, Fecha_ingreso, ot_numero from TBT_SK_ACTIVIDADES where Activo = '1'";
					DataTable dt_activiades = fsqlite.ExecuteCommandReturn(sqlConn, validacionActividades);
					if (dt_activiades != null)
					{
						for (int i = 0; i < dt_activiades.Rows.Count; i++)
						{
							var codigo = dt_activiades.Rows[i]["Codigo"].ToString();
							var descripcion = dt_activiades.Rows[i]["Descripcion"].ToString();
							var fecha = dt_activiades.Rows[i]["Fecha_ingreso"].ToString();
							var ot = dt_activiades.Rows[i]["ot_numero"].ToString();
						
							this.lblActividad.Text = descripcion;	

							// Each call catches its own exceptions, so a spinner that is not ready
							// leaves that selection unchanged.
							this.obtenerCodigoSeleccionadoCodigo(codigo);
							this.obtenerCodigoSeleccionadoOT(ot);
						}
					}
				}
				catch (Exception ex)
				{					
					LogInterno log = new LogInterno();
					log.ingresarError(Errores.ON_method);
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
		}

		/// <summary>
		/// Selects every spinner position whose activity code matches; with duplicates, the last
		/// match wins. The placeholder code "0" is skipped.
		/// </summary>
		public void obtenerCodigoSeleccionadoCodigo(string posicion)
		{
			try
			{
				if (posicion != "0")
				{
					for (int i = 0; i < this.spnActividades.Count; i++)
					{
						if (this.actividades[i].getCode() == posicion)
						{
							this.spnActividades.SetSelection(i);
						}
					}
				}

			}
			catch (Exception ex)
			{
				var a = ex.Message;
			}
		}

		/// <summary>
		/// Same search as obtenerCodigoSeleccionadoCodigo, over the order spinner and the
		/// `ot_trabajos` array that backs it.
		/// </summary>
		public void obtenerCodigoSeleccionadoOT(string posicion)
		{
			try
			{
				if (posicion != "0")
				{
					for (int i = 0; i < this.spnTrabajos.Count; i++)
					{
						if (this.ot_trabajos[i].getCode() == posicion)
						{
							this.spnTrabajos.SetSelection(i);
						}
					}
				}

			}
			catch (Exception ex)
			{
				var a = ex.Message;
			}
		}

		/// <summary>
		/// Ends all active activities, whatever the outcome, and re-enables save after a type "2"
		/// activity had locked it.
		/// </summary>
		private void BtnFinalizar_Click(object sender, EventArgs e)
		{
			Desactiva_Actividad_Anterior();
			if (btnGuardar.Enabled == false)
			{
				btnGuardar.Enabled = true;
			}
			

		}
		#endregion
		ISharedPreferences preferencias;
		string idMobile;
		bool estado;

		AlertDialog _alertDialog;
		AlertDialog.Builder builder;

		AlertDialog dialogoEditar;
	}

	/// <summary>
	/// Spinner adapter over a fixed array of orders. `values` and `newValues` refer to the array
	/// passed in, and positions index that array directly.
	/// </summary>
	public class ot_trabajosSpinAdapter: ArrayAdapter<ot_trabajos>, IFilterable
	{
		private Context context;
		private int textViewResourceId;
		public ot_trabajos[] values;
		public ot_trabajos[] newValues;

		public ot_trabajosSpinAdapter(Context context, int textViewResourceId, ot_trabajos[] values) : base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}

		/// <summary>
		/// The id is the position itself, so ids are unique only within the current array.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public ot_trabajos getItem(int position)
		{
			return values[position];
		}

		/// <summary>
		/// A new white 15 sp label is built on every call instead of reusing convertView.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView label = new TextView(context);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
			label.SetTextColor(Android.Graphics.Color.White);
			label.Text = values[position].getDescription();
			return label;
		}

		/// <summary>
		/// The count comes from the array, so an empty array shows an empty spinner.
		/// </summary>
		public override int Count
		{
			get
			{
				return values.Count();
			}
		}

		/// <summary>
		/// Inflates spinner_item for each row and writes the description into tvData, in white at
		/// 15 sp.
		/// </summary>
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			// Inflate the drop down using the custom layout
			View spinView = ((LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item, parent, false);

			// Bind the data to the spinner
			TextView txtVew = spinView.FindViewById<TextView>(Resource.Id.tvData);
			txtVew.Text = values[position].getDescription();
			txtVew.SetTextColor(Android.Graphics.Color.White);
			txtVew.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

			return spinView;
		}
	}

	/// <summary>
	/// Works the same way as ot_trabajosSpinAdapter but for activities: the id is the position, the
	/// count is the array length, and rows are white 15 sp labels.
	/// </summary>
	public class ActividadesSpinerAdapter : ArrayAdapter<Actividades>
	{
		private Context context;
		private int textViewResourceId;
		public Actividades[] values;

		public ActividadesSpinerAdapter(Context context, int textViewResourceId, Actividades[] values) : base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.values = values;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public Actividades getItem(int position)
		{
			return values[position];
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView label = new TextView(context);
			label.SetTextColor(Android.Graphics.Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
			label.Text = values[position].getDescription();
			return label;
		}

		public override int Count
		{
			get
			{
				return values.Count();
			}
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			// Inflate the drop down using the custom layout
			View spinView = ((LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item, parent, false);

			// Bind the data to the spinner
			TextView txtVew = spinView.FindViewById<TextView>(Resource.Id.tvData);
			txtVew.Text = values[position].getDescription();
			txtVew.SetTextColor(Android.Graphics.Color.White);
			txtVew.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
			return spinView;
		}
	}

	/// <summary>
	/// Same structure as ot_trabajosSpinAdapter for service types, but its labels and dropdown rows
	/// use 20 sp text.
	/// </summary>
	public class ServicesTypeSpinAdapter : ArrayAdapter<TipoServicio>, IFilterable
	{
		private Context context;
		private int textViewResourceId;
		public TipoServicio[] values;
		public TipoServicio[] newValues;

		public ServicesTypeSpinAdapter(Context context, int textViewResourceId, TipoServicio[] values) : base(context, textViewResourceId, values)
		{
			this.textViewResourceId = textViewResourceId;
			this.context = context;
			this.newValues = values;
			this.values = newValues;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public TipoServicio getItem(int position)
		{
			return values[position];
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView label = new TextView(context);
			label.SetTextColor(Android.Graphics.Color.White);
			label.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			label.Text = values[position].getDescription();
			return label;
		}

		public override int Count
		{
			get
			{
				return values.Count();
			}
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			// Inflate the drop down using the custom layout
			View spinView = ((LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item, parent, false);

			// Bind the data to the spinner
			TextView txtVew = spinView.FindViewById<TextView>(Resource.Id.tvData);
			txtVew.Text = values[position].getDescription();
			txtVew.SetTextColor(Android.Graphics.Color.White);
			txtVew.SetTextSize(Android.Util.ComplexUnitType.Sp, 20);
			return spinView;
		}
	}
}
