/*
 * Captures a handwritten signature for a work order and stores it. OnCreate builds the action bar,
 * places a FirmaVista drawing surface in linearLayout1, wires the buttons and reads the intent
 * extras. Saving runs on a worker thread, where guardarImagen turns the view's bitmap into PNG
 * bytes and writes them to a file named from the guia extra and the Movil and Empresa preferences.
 * It then records the file in the GPS_MOBILE SQLite database and sends pending messages. Back on
 * the UI thread the outcome is shown and, on success, the file is uploaded, with its path queued
 * in the database if the upload fails.
 */
using Android.App;
using Android.OS;
using System;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Java.IO;
using Android.Preferences;
using Android.Speech.Tts;
using System.Threading;
using System.IO;
using BusinessLayer;
using CrossCutting;

namespace ObvaRia
{
	[Activity(Label = "Firma Digital", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation
		| Android.Content.PM.ConfigChanges.ScreenSize, Icon = "@drawable/ic_icon_white", Theme = "@style/AppTheme2")]
	public class Firma : Activity,TextToSpeech.IOnInitListener
	{

		public TextToSpeech SpeechText { get; set; }
		ParserSQL.FunctionSqLite fsqlite;
		ParserSQL.Retail retail;
		Mono.Data.Sqlite.SqliteConnection sqlConn;
		/// <summary>
		/// The image record and the resend queue are both written to this database, and nothing is
		/// written when it does not exist.
		/// </summary>
		static string dataBaseName = "GPS_MOBILE";
		private Button btnLimpiarFirma, btnGuardarFirma, btnVolver;
		private LinearLayout layout;
		private View vista;
		/// <summary>
		/// _dir is the signatures folder set by CreateDirectoryForPictures, and f is the last file
		/// written by guardarImagen.
		/// </summary>
		Java.IO.File _dir, f;
		private string NumInformeTecnico, Cliente, CodEmpresa, CodSolucion, CodRegion, Comuna, Direccion, HoraLlegada, HoraInicio, HoraFin, HoraSalida,
		Patente, NumMovil, Marca, Modelo, Year, IdGpsIN, SimIN, SimIN2, IdGpsOUT, SimOUT, SimOUT2, Observaciones, NombreFirma, RutFirma, CargoFirma,
		ObservacionesFinalCliente, SkyWave, Can, Ojo, Horometro, Pnd200, CodBarra, Fatiga, Ibutton, id2D, CorteCombustible, Panico, Puertas, Temperatura, Buzzer,
		SensorGiro, SensorTolva, AperturaPuerta, tipoTrabajo, Estado;
		AlertDialog _alertDialog;
		AlertDialog.Builder builder;
		ConeccionesExternas.SubirArchivos _enviarArchivo;
		bool isReady = false;
		ActionBar bar;
		ProgressDialog dialogo, _progressDialog;
		/// <summary>
		/// Registered in OnResume and unregistered in OnPause.
		/// </summary>
		BroadcastHablar hablar;
		bool puedeHablar = false;
		private ISharedPreferences preferencias;
		string idMobile;
		/// <summary>
		/// Used after each image record to push the queued outgoing messages for idMobile.
		/// </summary>
		BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Firma);
			this.SpeechText = new TextToSpeech(this, this);
			preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
			// idMobile is an empty string when the preference is missing.
			idMobile = preferencias.GetString("idMobile", "");
			InicializaActionbarNavigator();
			inicializarCanvas();
			inicializarElementos();
			// cargaBundle fills NumInformeTecnico, which guardarImagen needs to build the file
			// name.
			cargaBundle();
		}
		private void InicializaActionbarNavigator()
		{
			bar = ActionBar;
			bar.SetDisplayHomeAsUpEnabled(true);
			bar.SetDisplayUseLogoEnabled(true);

			var tabLogin = ActionBar.NewTab();
			tabLogin.SetText(this.Resources.GetString(Resource.String.regresar));
			tabLogin.SetIcon(Resource.Drawable.arrow_left_icon);
			// TabSelected is not handled, so only tapping the tab while it is already selected
			// closes the activity.
			tabLogin.TabReselected += delegate (object sender, ActionBar.TabEventArgs args) {
				Finish();
			};
			ActionBar.AddTab(tabLogin);
		}



		private void inicializarElementos()
		{
			btnLimpiarFirma = FindViewById<Button>(Resource.Id.btnLimpiarFirma);
			btnGuardarFirma = FindViewById<Button>(Resource.Id.btnGuardarFirma);
			btnVolver = FindViewById<Button>(Resource.Id.btnVolver);
			dialogo = new ProgressDialog(this);
			dialogo.SetMessage("Guardando Firma, Por Favor Espere");
			btnLimpiarFirma.Click += btnLimpiarFirma_Click;
			btnGuardarFirma.Click += btnGuardarFirma_Click;
			btnVolver.Click += btnVolver_Click;
		}

		private void inicializarCanvas()
		{
			layout = FindViewById<LinearLayout>(Resource.Id.linearLayout1);
			vista = new FirmaVista(this);
			layout.AddView(vista);
		}
		private void btnLimpiarFirma_Click(object sender, EventArgs e)
		{
			// Clearing swaps in a new FirmaVista, whose path starts empty, instead of erasing
			// strokes from the old one.
			layout.RemoveView(vista);
			vista = new FirmaVista(this);
			layout.AddView(vista);

		}

		/*SAVE PICTURES */

		string[] guardarImagen()
		{
			// Returns {message, title, path} on success and {message, title, null} when no file
			// name can be built. It returns null if anything throws.
			try
			{
				// With the drawing cache enabled, DrawingCache returns a bitmap of what the view
				// currently shows, that is, the strokes drawn so far.
				vista.DrawingCacheEnabled = true;
				Bitmap bmp = vista.DrawingCache;
				byte[] bitmapData;
				using (var stream = new MemoryStream())
				{
					// PNG is lossless, so the quality argument 0 does not degrade the image.
					bmp.Compress(Bitmap.CompressFormat.Png, 0, stream);
					bitmapData = stream.ToArray();
				}
				string respuesta = "";

				ISharedPreferences ajustes = PreferenceManager.GetDefaultSharedPreferences(this);
				string numMovil = ajustes.GetString("Movil", "");
				string NameEmpresa = ajustes.GetString("Empresa", "");
				string[] returnInfo = new string[3];

				// Name parts are joined with underscores: guia "123", Movil "7" and Empresa "E"
				// give "123_7_E" and the file firma_123_7_E.jpg.
				if (NumInformeTecnico != null)
				{
					respuesta = NumInformeTecnico;

					if (numMovil != "")
					{
						respuesta = respuesta + "_" + numMovil;
					}
					if (NameEmpresa != "")
					{
						respuesta = respuesta + "_" + NameEmpresa;
					}
				}
				// A file is written only when all three parts are present. With guia "123", Movil
				// empty and Empresa "E", respuesta is "123_E", but this test fails and the error
				// branch is taken.
				if (respuesta != "" && NameEmpresa!="" && numMovil!="")
				{
					CreateDirectoryForPictures();
					string filename = String.Format("firma_{0}.jpg", respuesta);
					f = new Java.IO.File(_dir, filename);
					// CreateNewFile leaves an existing file in place and the FileOutputStream then
					// overwrites it, so saving again for the same order replaces the earlier
					// signature.
					f.CreateNewFile();

					FileOutputStream fOut = new FileOutputStream(f);
					fOut.Write(bitmapData);
					fOut.Close();
					returnInfo[0] = "Firma Almacenada";
					returnInfo[1] = "Tarea Realizada";
					returnInfo[2] = f.AbsolutePath;

					// The database row is keyed by the same guia extra that appears in the file
					// name.
					RegistraAlmacenamientoImagen(filename, Intent.GetStringExtra("guia"));


					return returnInfo;
				}
				else
				{

					returnInfo[0] = "La ruta de almacenamiento contiene errores.";
					returnInfo[1] = "Error al almacenar firma" ;
					return returnInfo;
				}
			}
			catch (Exception ex)
			{
				new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.errorGenerico);
				string mensaje = ex.Message;
				return null;
			}
		}
		void RegistraAlmacenamientoImagen(string filename, string guia)
		{

			// Local time, formatted as yyyyMMdd HH:mm on a 24-hour clock.
			string ts = DateTime.Now.ToString("yyyyMMdd HH:mm");
			fsqlite = new ParserSQL.FunctionSqLite();
			retail = new ParserSQL.Retail();

			// If the database is missing, nothing is recorded and no messages are sent.
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					string[] transportedData = { guia, filename, ts };
					string[] transportedAtt = { "@nro_guia", "@filename", "@fechahora" };
					retail.InsertaData(sqlConn, transportedData, transportedAtt,"TBT_OUT", "Img");
				}
				catch
				{
					new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.errorInsertDB);
				}
				finally
				{
					// Both steps run in finally, so the connection is closed and pending messages
					// are sent even when the insert fails.
					fsqlite.CloseConection(sqlConn);
					envioDatos.EnviarListaMensajes(idMobile,this);
				}
			}
		}
		private void btnGuardarFirma_Click(object sender, EventArgs e)
		{
			// The dialog is shown on the UI thread before the worker starts. File and database
			// work then run off the UI thread, and RunOnUiThread brings the result back, because
			// dialogs and views may only be touched there.
			dialogo.Show();
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
			{
				string[] resultado = guardarImagen();

				RunOnUiThread(() =>
				{
					dialogo.Dismiss();

					if (resultado != null)
					{
						showDialogResponse(resultado[0], resultado[1]);
						//Sube Firma
						if(resultado[2] != null)
						{
							SendImageSign(resultado[2]);
						}
					}
				});
			})).Start();
		}
		private void CreateDirectoryForPictures()
		{
			_dir = new Java.IO.File(
				Android.OS.Environment.GetExternalStoragePublicDirectory(
					Android.OS.Environment.DirectoryPictures), "Eldelio_FirmasFotos");
			if (!_dir.Exists())
			{
				_dir.Mkdirs();
			}
		}
		/*save pictures*/

		/*--SUBIDA DE FIRMA AL SERVIDOR REMOTO--*/
		private void SendImageSign(string path)
		{
			_enviarArchivo = new ConeccionesExternas.SubirArchivos();
			// Reuses the progress dialog from the save step with a new message.
			dialogo.SetMessage("Subiendo firma al servidor, por favor espere");
			dialogo.Show();
			new System.Threading.Thread(new System.Threading.ThreadStart(() =>
			{
				string respuesta = _enviarArchivo.subirFoto(path);

				RunOnUiThread(() =>
				{
					dialogo.Dismiss();

					// Only the exact reply "Guardado" counts as success. Any other reply,
					// including an empty one, queues the path for resending.
					if (respuesta == "Guardado")
					{
						Toast.MakeText(this, "Firma subida correctamente", ToastLength.Short).Show();
					}
					else
					{
						SaveImgForResent(path);
						showDialogResponse("Error al enviar la firma. Si existe un problema de conectividad, se reenviará la imagen cuando esta ultima se restablezca.", "Error");

					}
				});
			})).Start();
		}
		//Funcion que guarda los datos para recuperar la imagen en caso de error.
		private bool SaveImgForResent(string path)
		{
			// Returns false when the database is missing or the insert throws, and otherwise
			// whatever InsertaImgsNoEnviadas reports.
			bool response = false;
			fsqlite = new ParserSQL.FunctionSqLite();
			retail = new ParserSQL.Retail();
			if (fsqlite.ExistDataBase(dataBaseName))
			{
				sqlConn = fsqlite.OpenConection(dataBaseName);
				try
				{
					// The path is stored with Procesado "0", marking it as not yet sent.
					string[] transportedData = { path, "0" };
					string[] transportedAtt = { "@Path", "@Procesado" };

					response = retail.InsertaImgsNoEnviadas(sqlConn, transportedData, transportedAtt);

				}
				catch
				{
					new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.errorInsertDB);
				}
				finally
				{
					fsqlite.CloseConection(sqlConn);
				}
			}
			return response;

		}
		private void deleteImages()
		{
			// f is assigned only after a successful save in guardarImagen.
			if (f.Exists())
			{
				f.Delete();
			}
		}


		//leer variables que llegan como bundle.
		public void cargaBundle()
		{

			// GetStringExtra returns null for a missing extra. Only guia feeds the file name and
			// the database row.
			NumInformeTecnico = Intent.GetStringExtra("guia");
			Cliente = Intent.GetStringExtra("Cliente");
			CodEmpresa = Intent.GetStringExtra("CodEmpresa");
			CodSolucion = Intent.GetStringExtra("CodSolucion");
			CodRegion = Intent.GetStringExtra("CodRegion");
			Comuna = Intent.GetStringExtra("Comuna");
			Direccion = Intent.GetStringExtra("Direccion");
			HoraLlegada = Intent.GetStringExtra("HoraLlegada");
			HoraInicio = Intent.GetStringExtra("HoraInicio");
			HoraFin = Intent.GetStringExtra("HoraFin");
			HoraSalida = Intent.GetStringExtra("HoraSalida");
			Patente = Intent.GetStringExtra("Patente");
			NumMovil = Intent.GetStringExtra("NumMovil");
			Marca = Intent.GetStringExtra("Marca");
			Modelo = Intent.GetStringExtra("Modelo");
			Year = Intent.GetStringExtra("Year");
			IdGpsIN = Intent.GetStringExtra("IdGpsIN");
			SimIN = Intent.GetStringExtra("SimIN");
			SimIN2 = Intent.GetStringExtra("SimIN2");
			IdGpsOUT = Intent.GetStringExtra("IdGpsOUT");
			SimOUT = Intent.GetStringExtra("SimOUT");
			SimOUT2 = Intent.GetStringExtra("SimOUT2");
			Observaciones = Intent.GetStringExtra("Observaciones");
			NombreFirma = Intent.GetStringExtra("NombreFirma");
			RutFirma = Intent.GetStringExtra("RutFirma");
			CargoFirma = Intent.GetStringExtra("CargoFirma");
			ObservacionesFinalCliente = Intent.GetStringExtra("ObservacionesFinalCliente");
			SkyWave = Intent.GetStringExtra("SkyWave");
			Can = Intent.GetStringExtra("Can");
			Ojo = Intent.GetStringExtra("Ojo");
			Horometro = Intent.GetStringExtra("Horometro");
			Pnd200 = Intent.GetStringExtra("Pnd200");
			CodBarra = Intent.GetStringExtra("CodBarra");
			Fatiga = Intent.GetStringExtra("Fatiga");
			Ibutton = Intent.GetStringExtra("Ibutton");
			id2D = Intent.GetStringExtra("id2D");
			CorteCombustible = Intent.GetStringExtra("CorteCombustible");
			Panico = Intent.GetStringExtra("Panico");
			Puertas = Intent.GetStringExtra("Puertas");
			Temperatura = Intent.GetStringExtra("Temperatura");
			Buzzer = Intent.GetStringExtra("Buzzer");
			SensorGiro = Intent.GetStringExtra("SensorGiro");
			SensorTolva = Intent.GetStringExtra("SensorTolva");
			AperturaPuerta = Intent.GetStringExtra("AperturaPuerta");
			tipoTrabajo = Intent.GetStringExtra("tipoTrabajo");
			Estado = Intent.GetStringExtra("Estado");
		}
		private void btnVolver_Click(object sender, EventArgs e)
		{
			// SaveDataBill itself also calls Finish.
			SaveDataBill();
			Finish();
		}

		//alertDialog para respuesta alert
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
			// Also dismisses _progressDialog if one has been set.
			if (_progressDialog != null) { _progressDialog.Dismiss(); }
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			return base.OnCreateOptionsMenu(menu);
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Unregistering a receiver that is not registered throws, so the exception is caught
			// and ignored to keep pausing from failing.
			try
			{
				this.UnregisterReceiver(hablar);
			}
			catch (Exception e)
			{
				string Mensaje = e.Message;
			}
		}
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			ConnectivityManager conectividad = (ConnectivityManager)this.GetSystemService(Context.ConnectivityService);
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					Finish();
					return true;

				default:
					return base.OnOptionsItemSelected(item);
			}
		}
		public void Hablar(string mensajeHablar)
		{
			// Speech happens only when puedeHablar is true, and QueueMode.Flush drops anything
			// still queued.
			if (puedeHablar)
			{
				System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
				this.SpeechText.Speak(mensajeHablar, QueueMode.Flush, map);
			}
		}
		protected override void OnResume()
		{
			base.OnResume();
			iniciarAnuncios();
		}

		/// <summary>
		/// Required by TextToSpeech.IOnInitListener; the engine's init status is not used.
		/// </summary>
		public void OnInit(OperationResult status)
		{
		}
		void iniciarAnuncios()
		{
			// Registered here and removed in OnPause, so the receiver listens only while the
			// activity is in the foreground.
			IntentFilter filter = new IntentFilter(BroadcastHablar.ACTION_RESP);
			filter.AddCategory(Intent.CategoryDefault);
			hablar = new BroadcastHablar();
			this.RegisterReceiver(hablar, filter);
		}
		public void SaveDataBill()
		{
			Finish();
		}

		protected override void OnStop()
		{
			// When the activity is closing, SaveDataBill runs before the base OnStop.
			if (IsFinishing)
			{
				SaveDataBill();
			}
			base.OnStop();
		}
	}
}
