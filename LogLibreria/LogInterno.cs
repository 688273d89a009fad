/*
 * Records application errors as rows in the TBT_OUT table of a local SQLite file, and skips the
 * insert when a row with the same text already exists. ingresarError maps an Errores value to a
 * fixed text or to the member name. It then asks ExisteError whether TBT_OUT already holds that
 * exact text, and only if not calls GuardarError to insert it. Both helpers open their own
 * connection through OpenConection and run SQL through ExecuteCommandReturn and
 * ExecuteCommandNonReturn, which bind named parameters by position and turn exceptions into null
 * or false. A failed non-query logs Errores.BD through a new instance, with a per-thread flag
 * limiting that recursion.
 */
namespace LogLibreria
{
	using Mono.Data.Sqlite;
	using System;
	using System.Data;
	using System.IO;
	
	public class LogInterno
	{
		/// <summary>
		/// Base name of the database file; OpenConection appends ".db3" and resolves it under the
		/// Personal special folder, giving GPS_MOBILE.db3 there.
		/// </summary>
		private static string dataBaseName = "GPS_MOBILE";
		/// <summary>
		/// Set while ExecuteCommandNonReturn is logging its own failure, so a nested Errores.BD
		/// insert that also fails does not log again; being ThreadStatic, each thread has its own
		/// copy.
		/// </summary>
		[ThreadStatic]
		private static bool registrandoError;

		
		/// <summary>
		/// Entry point for callers: converts the code to stored text and inserts it unless
		/// ExisteError reports it present; nothing is returned and storage exceptions do not reach
		/// the caller.
		/// </summary>
		public void ingresarError(Errores error)
		{
			bool existePaquete = false;
			string descripcionError = "";

			switch (error)
			{
				case Errores.Coneccion:
					descripcionError = "Error en Conexion";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.SubirRecursos:
					descripcionError = "Error al subir foto o firma";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Ruta:
					descripcionError = "Error al obtener Rutas, BD local";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Producto:
					descripcionError = "Error al obtener Productos, BD local";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Cobro:
					descripcionError = "Error al obtener Cobro, BD local";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Parser:
					descripcionError = "Error en Parsear la informacion que me llega";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.OrdenarGuia:
					descripcionError = "Error al ordenar la Guia";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.CerrarSession:
					descripcionError = "Error al cerrar la session";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.ErrorRecibir:
					descripcionError = "Error al Recibir Informacion Servicio";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.ErrorEnviar:
					descripcionError = "Error al Enviar Informacion Servicio";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Panico:
					descripcionError = "Error al Enviar boton de Panico";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.TBT_IN:
					descripcionError = "Error al Ingresar en TBT_IN";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.TBT_OUT:
					descripcionError = "Error al leer TBT_OUT";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.ModificarSecuencia:
					descripcionError = "Error al modificar la secuencia";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Mensajeria:
					descripcionError = "Error en Mensajeria";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.CerrarViaje:
					descripcionError = "Error al cerrar Viaje";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.IniciarSession:
					descripcionError = "Error al iniciar Session";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.IngresarGuia:
					descripcionError = "Error Base de Datos en Ingresar Guia";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.ZXing:
					descripcionError = "Error al escanerar Codigo de Barras";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.GPS:
					descripcionError = "Error al Iniciar el GPS";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.BD:
					descripcionError = "Error En la Base de Datos";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.RegistroGSM:
					descripcionError = "Error al registrar en Google Cloud Service";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Login:
					descripcionError = "Error al registrar Login";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Seguridad:
					descripcionError = "Error al registrar en Seguridad";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Horometro:
					descripcionError = "Error al registrar en Horometro";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.MantencionPreventiva:
					descripcionError = "Error al registrar en Mantención Preventiva";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.InformeVisitaTerreno:
					descripcionError = "Error al registrar en Informe de visita a terreno";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.ConsultaOT:
					descripcionError = "Error al Consultar order de trabajo";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.Checkin:
					descripcionError = "Error al Consultar order de trabajo";
					existePaquete = ExisteError (descripcionError);
					break;
				case Errores.GetModels:
					descripcionError = "Error al Consultar order de trabajo";
					existePaquete = ExisteError (descripcionError);
					break;
				// Members with no case, which are all members from GetTrabajosParametrizados on,
				// are stored by name, e.g. Errores.DataNotFound becomes "DataNotFound"; renaming
				// such a member changes the text the duplicate check looks for.
				default:
					descripcionError = error.ToString ();
					existePaquete = ExisteError (descripcionError);
					break;
			}
			// ExisteError also returns true when its lookup throws, so an error whose presence
			// cannot be checked is not written.
			if (!existePaquete) 
			{
				this.GuardarError (descripcionError);
			}
		}

		/// <summary>
		/// Inserts one row with code "err" and OUT_Enviado "0"; every exception is swallowed,
		/// including Close on the null connection OpenConection returns when the file is missing.
		/// </summary>
		private void GuardarError (string mensaje)
		{
			try
			{
				SqliteConnection Coneccion = OpenConection (dataBaseName);
				string comando = "INSERT INTO TBT_OUT (OUT_Codigo, OUT_Contenido, OUT_Enviado) VALUES (@Codigo, @Contenido, @Enviado)";
				string[] parametros = new string[]{"@Codigo", "@Contenido", "@Enviado"};
				string[] valores = new string[]{"err", mensaje, "0"};
				// Names and values are paired by index, so both arrays must keep the same length
				// and order.
				this.ExecuteCommandNonReturn (Coneccion, comando, parametros, valores );
				Coneccion.Close ();
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Matches OUT_Contenido exactly, whatever OUT_Enviado holds. ExecuteCommandReturn gives
		/// null both for no rows and for errors, so both count as absent, while an exception here,
		/// such as Close on a null connection when the file is missing, returns true.
		/// </summary>
		private bool ExisteError (string mensajeError)
		{
			try
			{
				string query = "select * from TBT_OUT where OUT_Contenido = @desc";
				string[] parametros = new string[]{"@desc"};
				string[] valores = new string[]{ mensajeError };
				SqliteConnection coneccion = this.OpenConection (dataBaseName);
				DataTable tbt_out = ExecuteCommandReturn (coneccion, query, parametros, valores);
				coneccion.Close ();
				coneccion.Dispose ();
				if (tbt_out != null && tbt_out.Rows.Count > 0) 
				{ 			
					return true;
				} 
				else 
				{
					return false;
				}
			}
			catch
			{
				return true;
			}
		}



		/// <summary>
		/// Binds every value as a string and returns true after ExecuteNonQuery; mismatched array
		/// lengths return false without running, and any exception first tries to log Errores.BD,
		/// which comes back through GuardarError and this method.
		/// </summary>
		public bool ExecuteCommandNonReturn (SqliteConnection Coneccion, string Comando, string[] parametros, string[] valores )
		{
			try
			{
				if(parametros.Length != valores.Length)
				{
					return false;
				}

				using(SqliteCommand comando = Coneccion.CreateCommand())
				{
					comando.CommandText = Comando;
					comando.Prepare();
					for(int i = 0; i < parametros.Length; i++)
					{
						comando.Parameters.AddWithValue(parametros[i].ToString(), valores[i].ToString() );
					}
					comando.ExecuteNonQuery();
				}
				return true;	
			}
			catch
			{
				// Trace: an insert fails and the flag goes true; the nested BD insert fails too,
				// sees the flag set and just returns false; finally then clears the flag so later
				// failures on this thread can log again.
				if (!registrandoError)
				{
					registrandoError = true;
					try
					{
						LogInterno log = new LogInterno ();
						log.ingresarError (Errores.BD);
					}
					finally
					{
						registrandoError = false;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Returns an opened connection that the caller must close, or null when the file does not
		/// exist or opening throws; the database file is never created here.
		/// </summary>
		public SqliteConnection OpenConection(string NombreBD)
		{
			try
			{
				string ruta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), NombreBD + ".db3");
				if (File.Exists (ruta)) 
				{ 					
					SqliteConnection cns = new SqliteConnection("Data Source= " + ruta);
					cns.Open();
					return cns;
				} 
				else 
				{
					return null;
				}
			}
			catch
			{ 
				return null;
			}
		}

		/// <summary>
		/// Loads the reader's rows into a DataTable and returns it only when it holds at least one
		/// row; zero rows, mismatched arrays and any exception all give null, so callers cannot
		/// tell them apart.
		/// </summary>
		public DataTable ExecuteCommandReturn(SqliteConnection Coneccion, string Comando, string[] parametros, string[] valores)
		{
			try
			{
				if (parametros.Length != valores.Length)
				{
					return null;
				}

				DataTable Resultado = new DataTable();
				using (SqliteCommand comando = Coneccion.CreateCommand())
				{
					comando.CommandText = Comando;
					comando.Prepare();
					for (int i = 0; i < parametros.Length; i++)
					{
						comando.Parameters.AddWithValue(parametros[i].ToString(), valores[i].ToString());
					}
					SqliteDataReader reader = comando.ExecuteReader ();										
					Resultado.Load (reader);
					if(Resultado.Rows.Count > 0)
					return Resultado;
					else
					return null;
				}
			}
			catch
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Codes passed to ingresarError: each member from Coneccion through GetModels has a case with
	/// fixed text, and the rest reach the default and are stored by name, so only text reaches the
	/// database, never the numeric value.
	/// </summary>
	public enum Errores
	{
		Coneccion,
		SubirRecursos,
		Parser,
		Ruta,
		Producto,
		OrdenarGuia,
		CerrarSession,
		ErrorRecibir,
		ErrorEnviar,
		Panico,
		TBT_IN,
		TBT_OUT,
		ModificarSecuencia,
		Mensajeria,
		CerrarViaje,
		IniciarSession,
		IngresarGuia,
		Login,
		Seguridad,
		ZXing,
		GPS,
		BD,
		RegistroGSM,
		Cobro,
		Horometro,
		MantencionPreventiva,
		InformeVisitaTerreno,
		ConsultaOT,
		Checkin,
		GetModels,
		GetTrabajosParametrizados,
		TrabajoParametrizado,
		BBDD,
		CATCH_INGRESAR_GUIA,
		CATCH_INGRESAR_GUIA_ZXING,
		COD_ERROR_SQLITE,
		CREAR_TABLA_INFORME,
		CREAR_TABLA_INFORME_VTERRENO,
		CREAR_TABLA_MAESTROS,
		CargaCuentaObtenerGuias1,
		ConectarServicioActualizar,
		ConectarServicioEnviar,
		ConectarServicioMensajes,
		ConectarServicioPanico,
		DBQueryInsertSql,
		DBQueryUpdateSec,
		DBQueryUpdateSql,
		DataNotFound,
		ERROR_CrearTablasBaseSQLite,
		ERROR_INGRESAR_FORMULARIO,
		ERROR_INSERTAR_REGISTRO,
		ERROR_INSERTA_TABLA_CHECKIN,
		ERROR_InsertaTBTSeguridad,
		ErrorAlguardarVisita,
		ErrorBuscarGuiaVisita,
		ErrorDatabase,
		ErrorEnApp,
		ErrorEscannerQR,
		ErrorFormatBD,
		ErrorInsertarImagen,
		Error_Metodo_guardarTrabajosParametrizados,
		Error_Metodo_listarTrabajosParametrizados,
		GPS_ERROR_INSERTA_HOROMETRO,
		GPS_ERROR_INSERTA_MANTENCION,
		InsertNotPosibble,
		InsertarCheckin_Metodo,
		InsertarMensajesDBToMobile,
		LeerMensajesMobileToDBs,
		Lo_Observado,
		MainFive,
		MainNine,
		MainThree,
		MainTwelve,
		NError10,
		NError11,
		NO_TERMINO_PROCESO,
		ON_method,
		SQLITE_read,
		ServicioAutentificar,
		conexionSQLite,
		errorGenerico,
		errorInsertDB,
		querysqlerror,
		wmt0015_LOGIN_INGRESO,
		wmt0017_LOGIN_GUARDAR_EN_BD,
	}
}
