/*
 * Maintains the app's local SQLite database: it creates and drops the schema, turns queued inbound
 * server records into rows of the business tables, and stages outgoing records and housekeeping
 * deletes. Inbound records sit in TBT_IN as a short code plus a pipe-delimited text. ParseToTable
 * walks the unprocessed ones in ID order, hands each text to the matching Insert method, then
 * flags the record processed. Most methods open their own connection through the shared static
 * helper Fun and close it in a finally block; InsertTbtOut, InsertTbtOutBorrados and
 * InsertaDatosGenericos instead work on a connection the caller owns. Outbound data is appended to
 * TBT_OUT, and the Get and Update methods read and retire server orders and messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using System.Data;
using Android.Util;
using BusinessEntities;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Widget;


using ParserSQL;


namespace ParserSQL
{
	/// <summary>
	/// Keeps no per-call state, so an instance can be created wherever it is needed. The inbound
	/// entry point is CargarInformacion, which wraps ParseToTable, and iniciarInformacion prepares
	/// the database before that.
	/// </summary>
	public class RetailParser
	{
		private ISharedPreferences preferencias;
		/// <summary>
		/// Database name passed to Fun.OpenConection and Fun.CreaTeBD; every connection opened in
		/// this class targets this one database.
		/// </summary>
		private String BaseName = "GPS_MOBILE";

		/// <summary>
		/// Static, so one helper instance is shared by every RetailParser. All SQL below goes
		/// through it except InsertaDatosGenericos, which builds its own FunctionSqLite.
		/// </summary>
		private static FuncionesSQLiteParser Fun = new FuncionesSQLiteParser ();
		public static  Boolean isMensajeriaActiva = false;


		public RetailParser ()
		{
	

		}

		/// <summary>
		/// Deletes outbound records whose OUT_Enviado is 1. Rows added by InsertTbtOut leave that
		/// column unset, and InsertTbtOutBorrados sets it to '0', so both stay here until they are
		/// marked sent.
		/// </summary>
		public void limpiarTbtOut ()
		{
			string TblContenido;
			TblContenido = "DELETE FROM TBT_OUT WHERE OUT_Enviado = 1";

			SqliteConnection sql = new SqliteConnection ();
			sql = Fun.OpenConection (BaseName);

			try {
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CrearBD", Errores);
			} finally {
				Fun.CloseConection (sql);
			}
		}


		/// <summary>
		/// Purges old visit reports from WTC_VISITA_TECNICA. It first collects the report numbers
		/// that are about to go and queues them as one "DEL" record in TBT_OUT, then runs the
		/// delete with the same filter.
		/// </summary>
		public void limpiarWTCDespachos ()
		{
			// Today's date as yyyy-MM-dd, spliced into both statements. strftime strips FECHA_FIN
			// down to its date part, so julianday compares whole days and ignores the time of day.
			string fechaHoy = DateTime.Now.ToString ("yyyy-MM-dd");

			string TblContenido;
			// A state '41' row goes once its FECHA_FIN date is one or more days from today, and a
			// state '40' row needs two. Because of abs the distance counts in either direction. A
			// '40' row dated yesterday gives 1 and stays; one dated two days back or two days
			// ahead gives 2 and is removed.
			TblContenido =  "DELETE FROM WTC_VISITA_TECNICA WHERE (INFORME_ESTADO = '41' and abs(julianday(strftime('%Y-%m-%d', FECHA_FIN)) - julianday(strftime('%Y-%m-%d','" + fechaHoy + "')))>=1) OR (INFORME_ESTADO = '40' and abs(julianday(strftime('%Y-%m-%d', FECHA_FIN)) - julianday(strftime('%Y-%m-%d','" + fechaHoy + "')))>=2 )";

			SqliteConnection sql = new SqliteConnection ();
			sql = Fun.OpenConection (BaseName);

			try {
				DataTable datairow = new DataTable ();
				string query = "";
				string nro_guia = "";
				// Uses the same WHERE clause as the delete, so the report numbers gathered here
				// are exactly the rows that the delete removes afterwards.
				query = "Select NUM_INFORME, julianday(strftime('%Y-%m-%d', FECHA_FIN)) as DiaJuliano, julianday(FECHA_FIN) as FECHA_FIN, julianday(strftime('%Y-%m-%d','" + fechaHoy + "')) as FechaFormato FROM WTC_VISITA_TECNICA WHERE (INFORME_ESTADO = '41' and abs(julianday(strftime('%Y-%m-%d', FECHA_FIN)) - julianday(strftime('%Y-%m-%d','" + fechaHoy + "')))>=1) OR (INFORME_ESTADO = '40' and abs(julianday(strftime('%Y-%m-%d', FECHA_FIN)) - julianday(strftime('%Y-%m-%d','" + fechaHoy + "')))>=2)";
				datairow = Fun.ExecuteCommandReturn (sql, query);
				if (datairow != null && datairow.Rows.Count > 0) {
					for (int i = 0; i < datairow.Rows.Count; i++) {

						// Builds a pipe-separated list. Two matches N1 and N2 give "N1|N2|", and
						// appending today's date below yields "N1|N2|" followed by the date.
						nro_guia = nro_guia + datairow.Rows [i] ["NUM_INFORME"].ToString() +"|";
						var fecha = datairow.Rows [i] ["FECHA_FIN"].ToString();
						var DiaJuliano = datairow.Rows [i] ["DiaJuliano"].ToString();
						var FechaFormato = datairow.Rows [i] ["FechaFormato"].ToString();

					}
					nro_guia += fechaHoy;
					// Queued on this same open connection before the delete runs. When nothing
					// matches, no record is queued and the delete below removes nothing.
					this.InsertTbtOutBorrados(sql, "DEL", nro_guia);

				}

				nro_guia = "";

				// Runs only after the select and the queueing. If the select throws, control jumps
				// to the catch and these rows stay in place until a later call.
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("limpiaWtcDespachos", Errores);
			} finally {
				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Removes messages already flagged processed, such as those GetMensajes has handed out.
		/// </summary>
		public void limpiarMensajeria ()
		{
			string TblContenido;
			TblContenido = "DELETE FROM MENSAJERIA WHERE procesado = 1";

			SqliteConnection sql = new SqliteConnection ();
			sql = Fun.OpenConection (BaseName);

			try {
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CrearBD", Errores);
			} finally {
				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Returns what Fun.CreaTeBD reports for BaseName, or false if it throws.
		/// iniciarInformacion builds the tables only when this is true.
		/// </summary>
		public bool CrearBD ()
		{
			try {

				return Fun.CreaTeBD (BaseName);

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CrearBD", Errores);
				return false;
			}
		}

		/// <summary>
		/// Inserts one row on a connection the caller opened; it is not closed here. tabla is
		/// concatenated into the statement text rather than bound, so it must name an existing
		/// table. Any table other than WTC_DESPACHOS needs Codigo, Pregunta and Tipo columns, and
		/// param and valores are parallel arrays of placeholder names and their values.
		/// </summary>
		public void InsertaDatosGenericos (SqliteConnection sql, String[] valores, String[] param, String tabla)
		{
			try {

				FunctionSqLite func = new FunctionSqLite ();

				// The WTC_DESPACHOS branch expects placeholders @guia, @afi, @Direccion,
				// @fechaAtencion, @tipoTarea, @comentarios, @ingresado and @estado. Other tables
				// get the three-column statement.
				if (tabla != "WTC_DESPACHOS") {


					string ruta = "INSERT INTO " + tabla + " (Codigo, Pregunta, Tipo) VALUES (@Codigo,@Pregunta,@Tipo)";

					func.ExecuteCommandNonReturn (sql, ruta, param,valores);

				} else {

					string ruta = "INSERT INTO WTC_DESPACHOS (nro_guia, AFI, Direccion, FechaAtencion, TipoTarea,Comentarios, Ingresado, Estado) " +
						"VALUES (@guia, @afi, @Direccion, @fechaAtencion,@tipoTarea, @comentarios, @ingresado, @estado)";

					func.ExecuteCommandNonReturn (sql, ruta, param, valores);
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("CreaTablas", Errores);
			}
		}

		/// <summary>
		/// Creates every table the app uses, all on one connection. With CREATE TABLE IF NOT EXISTS
		/// a repeat call is harmless, but a column added to one of these definitions never reaches
		/// a table that already exists on the device. For the tables it drops, calling DeleteTablas
		/// and then this method rebuilds them. Statements run in order; the first one that throws
		/// sends control to the catch, which returns false and leaves the later tables uncreated.
		/// </summary>
		public bool CreaTablas ()
		{

			SqliteConnection sql = new SqliteConnection ();
			sql = Fun.OpenConection (BaseName);

			try {



				String TblContenido;
				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_CODIGOS (Codigo INTEGER PRIMARY KEY, " +
							   "Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_PARENTESCOS (Codigo INTEGER PRIMARY KEY, " +
							   "Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// Tablas de la aplicacion

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_UltimaAcciones (" +
					"txtNumInformeTecnico ntext," +
					"spnEmpresa ntext," +
					"spnSolucion ntext," +
					"spnRegion ntext," +
					"spnCliente ntext," +
					"rbRecamTecnologico ntext," +
					"rbDesintalacion ntext," +
					"rbMantenimiento ntext," +
					"rbReinstalacion ntext," +
					"rbInstalacion ntext," +
					"rgTipoTrabajo ntext," +
					"txtComuna ntext," +
					"txtDireccion ntext," +
					"txtPatente ntext," +
					"txtNumMovil ntext," +
					"txtMarca ntext," +
					"txtModelo ntext," +
					"txtYear ntext," +
					"txtIdGpsIN ntext," +
					"txtSimIN ntext," +
					"txtSimIN2 ntext," +
					"txtIdGpsOUT ntext," +
					"txtSimOUT ntext," +
					"txtSimOUT2 ntext," +
					"txtObservaciones ntext," +
					"txtNombreFirma ntext," +
					"txtRutFirma ntext," +
					"txtCargoFirma ntext," +
					"txtObservacionesFinalCliente ntext," +
					"txtSkyWave ntext," +
					"txtCan ntext," +
					"txtOjo  ntext," +
					"txtHorometro ntext," +
					"txtPnd200 ntext," +
					"txtCodBarra ntext," +
					"txtFatiga ntext," +
					"txtIbutton ntext," +
					"txt2D ntext," +
					"txtCorteCombustible ntext," +
					"txtPanico ntext," +
					"txtPuertas ntext," +
					"txtTemperatura ntext," +
					"txtBuzzer ntext," +
					"txtSensorGiro ntext," +
					"txtSensorTolva ntext," +
					"txtAperturaPuerta ntext )";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_LoginIn(Usuario ntext,Pass ntext,Version ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// nro_guia is the primary key, the same key InsertWtcDespachos and
				// InsertWtcDespachosMP look up to choose between update and insert. TbtOutWrite
				// reads MODIFICADO, and InsertTbtOut resets both MODIFICADO and Ingresado.
				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_DESPACHOS (" +
								"nro_guia ntext PRIMARY KEY, Afi ntext, " +
								"TipoTarea ntext, Cliente ntext, " +
								"Fecha ntext, Modelo ntext, Serie ntext, " +
								"Horometro ntext, Sintomas ntext, Causa ntext, " +
								"Trabajos ntext, Observaciones ntext, Cli_nombre ntext, " +
								"Cli_cargo ntext, Estado ntext, cli_direccion ntext, " +
								"cli_lat ntext, cli_lon, Latitud ntext, Longitud ntext, " +
								"Direccion ntext, " +
								"FechaAtencion ntext, " +
								"FechaEmi ntext, " +
								"Comentarios ntext, " +
								"Ingresado ntext, " +
								"DESP_FECHAHORA ntext, " +
								"Fecha_recibido ntext, " +
								"AccionFalla ntext, " +
								"Medidas ntext, " +
								"Descuento ntext, " +
								"Secuencia INTEGER DEFAULT 0, " +
								"latcli ntext, " +
								"loncli ntext, " +
								"Nombre ntext, " +
								"Rut ntext, " +
								"MODIFICADO ntext, " +
								"Cod_tec ntext, " +
								"Operador ntext, " +
								"DañosCliente ntext, " +
								"NombreFirma ntext, " +
								"CargoFirma ntext, " +
								"SinFirma ntext, " +
								"Lubricacion ntext, " +
								"Desgaste ntext, " +
								"Neumatico ntext, " +
								"Evaluacion ntext, " +
								"Hhs ntext, " +
								"UltimaMP ntext, " +
								"MP ntext, " +
								"NumPPT ntext, " +
								"Impacto ntext, " +
								"NumReclamo ntext, " +
								"NumIVT ntext, " +
								"Sucursal ntext, " +
								"Faena ntext, " +
								"Repuestos ntext, " +
								"Falla ntext, " +
								"Medida ntext)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// The UNIQUE pair (nro_guia, Cod_producto) is the key InsertItems checks before it
				// decides to update or insert.
				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_ITEMS (nro_guia ntext, Cod_producto ntext, Importe ntext, UM ntext, " +
							   "Descripcion ntext, Cantidad INTEGER, Rechazo INTEGER, Descuento INTEGER, UNIQUE (nro_guia, Cod_producto))";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_TIPOPAGOS (Codigo INTEGER PRIMARY KEY, Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_COBROS (nro_guia ntext, Descripcion ntext, TipoPago ntext, " +
							   "Cod_TipoPago ntext, Importe ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// ot_Numero is UNIQUE and is the key InsertWtcDespachosIVT looks up. ot_estado is
				// written only when that method first inserts a row.
				String TblContenido2 = "CREATE TABLE IF NOT EXISTS TBT_SK_VISITA_TERRENO(" +
										"ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
										"ot_Numero ntext UNIQUE, " +
										"ot_Trabajo ntext, " +
										"ot_FechaSol ntext, " +
										"ot_Tecnico ntext, " +
										"ot_estado ntext, " +
										"ot_Fechafin ntext, " +
										"ot_Latitud ntext, " +
										"ot_Longitud ntext, " +
										"tipo_actividad ntext, " +
										"cli_nombre ntext, " +
										"cli_direccion ntext, " +
										"cli_Rut ntext, " +
										"cli_telefono ntext, " +
										"cli_contacto ntext, " +
										"equip_marca ntext, " +
										"equip_modelo ntext, " +
										"equip_Gama ntext, " +
										"equip_Afi ntext, " +
										"equip_serie ntext, " +
										"equip_motor ntext, " +
										"equip_sisHorometro ntext, " +
										"equip_sisOdometro ntext, " +
										"equip_Mastil ntext, " +
										"equip_SerieMastil ntext, " +
										"equip_AlturaMastil ntext, " +
										"equip_Horometro ntext, " +
										"equip_Odometro ntext, " +
										"serv_tipo ntext, " +
										"serv_grupo ntext, " +
										"serv_subgrupo ntext, " +
										"serv_ambiente ntext, " +
										"serv_aplicacion ntext, " +
										"falla_cliente ntext, " +
										"falla_Evaluacion ntext, " +
										"falla_Trabajos ntext, " +
										"falla_Observaciones ntext, " +
										"chq_observaciones ntext, " +
										"chq_Aspecto ntext, " +
										"chq_Pintura ntext, " +
										"chq_Neumaticos ntext, " +
										"chq_Rodado ntext, " +
										"chq_Desgaste ntext, " +
										"chq_Accesorios ntext, " +
										"chq_Lubricacion ntext, " +
										"info_Matris ntext, " +
										"info_TechTool ntext, " +
										"info_Assist ntext, " +
										"info_CantidadAceite ntext, " +
										"info_CantidadCombustible ntext, " +
										"info_CheckList ntext, " +
										"info_Fotos ntext, " +
										"imp_Pregunta1 ntext, " +
										"imp_Pregunta2 ntext, " +
										"imp_Pregunta3 ntext, " +
										"fin_Nombre ntext, " +
										"fin_Rut ntext, " +
										"fin_Cargo ntext, " +
										"fin_observaciones ntext)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido2);

				// limpiarWTCDespachos filters on INFORME_ESTADO and FECHA_FIN. FECHA_FIN is text
				// read through strftime and julianday, so it has to hold a date format SQLite can
				// parse, or julianday yields NULL and the row never matches.
				String TblContenido3 = "CREATE TABLE IF NOT EXISTS WTC_VISITA_TECNICA(" +
										"ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
										"NUM_INFORME NTEXT UNIQUE, " +
										"NOMBRE_CLIENTE NTEXT, " +
										"EMPRESA NTEXT, " +
										"TIPO_SOLUCION NTEXT, " +
										"TIPO_TRABAJO NTEXT, " +
										"REGION NTEXT, " +
										"COMUNA NTEXT, " +
										"DIRECCION NTEXT, " +
										"HORA_LLEGADA NTEXT, " +
										"HORA_INICIO NTEXT, " +
										"HORA_FIN NTEXT, " +
										"HORA_SALIDA NTEXT, " +
										"PATENTE NTEXT, " +
										"NUM_MOVIL NTEXT, " +
										"MARCA NTEXT ," +
										"MODELO NTEXT ," +
										"AGE NTEXT ," +
										"IDGPS_ENTRANTE NTEXT ," +
										"SIMCARD_ENTRANTE NTEXT ," +
										"SIMCARD2_ENTRANTE NTEXT ," +
										"IDGPS_SALIENTE NTEXT ," +
										"SIMCARD_SALIENTE NTEXT ," +
										"SIMCARD2_SALIENTE NTEXT ," +
										"SKYWAVE NTEXT ," +
										"CAN NTEXT ," +
										"OJO NTEXT ," +
										"HOROMETRO NTEXT ," +
										"PND200 NTEXT ," +
										"CODIGO_BARRAS NTEXT ," +
										"SENSOR_FATIGA NTEXT ," +
										"ID_IBUTTON NTEXT ," +
										"ID_2D NTEXT ," +
										"CORTE_COMBUSTIBLE NTEXT ," +
										"SENSOR_PANICO NTEXT ," +
										"SENSOR_PUERTAS NTEXT ," +
										"SENSOR_TEMPERATURA NTEXT ," +
										"BUZZER NTEXT ," +
										"SENSOR_GIRO NTEXT ," +
										"SENSOR_TOLVA NTEXT ," +
										"APERTURA_PUERTA NTEXT ," +
										"OBSERVACIONES NTEXT ," +
										"INFORME_ESTADO NTEXT ," +
										"RECEPTOR_NOMBRE NTEXT ," +
										"RECEPTOR_RUT NTEXT ," +
										"RECEPTOR_CARGO NTEXT ," +
										"OBSERVACIONES_FINALES NTEXT ," +
										"LATITUD NTEXT ," +
										"LONGITUD NTEXT,FECHA_FIN NTEXT )";

				Fun.ExecuteCommandNonReturn (sql, TblContenido3);



				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_LOGIN(Login_IDTablet ntext, Mov_codigo ntext, Login_Fecha ntext, Login_IDUsuario ntext, Login_Version ntext, Login_Password ntext, Login_cliente ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_PLANIFICACION(" +
									 "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT," +
									 "CLIENTE NTEXT," +
									 "DIRECCION NTEXT," +
									 "FECHA NTEXT," +
									 "TECNICO NTEXT," +
									 "ESTADO NTEXT," +
									 "EMPRESA NTEXT)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_ACTIVIDADES (" +
									"ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
									"Codigo ntext UNIQUE, " +
									"IVT ntext, " +
									"Descripcion ntext, " +
									"ot_numero ntext, " +
									"Fecha_ingreso ntext, " +
									"Activo ntext, " +
									"tipo_actividad ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// PARSERSQLITE
				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_IN ( ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
								"IN_Codigo ntext, " +
								"IN_Contenido ntext, " +
								"IN_Procesado bit)";

				// TBT_IN is the inbound queue ParseToTable reads. IN_Codigo selects the handler,
				// IN_Contenido is the payload, and UpdateTBT_IN sets IN_Procesado to 1.
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_OUT (" +
					"ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
					"OUT_Codigo ntext, " +
					"OUT_Contenido ntext, " +
					"OUT_Enviado bit)";

				// TBT_OUT is the outbound queue. InsertTbtOut and InsertTbtOutBorrados append to
				// it, and limpiarTbtOut trims rows once OUT_Enviado is 1.
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// RETAIL
				TblContenido = "CREATE TABLE IF NOT EXISTS MENSAJERIA (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Mensaje ntext, Procesado bit, EMISOR ntext)";

				// EMISOR records who wrote a message. InsertMensajeria stores "SERVER" and
				// GetMensajes returns only rows with that value.
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS Anuncio (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Mensaje ntext, Procesado bit)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_Imagenes (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Path ntext, Procesado bit)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS ServerOrden (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Instruccion ntext, Mensaje ntext, Procesado bit)";

				// Holds server instructions. InsertLogOff queues "Off" rows here, and GetLogOff,
				// UpdateServerOrden and UpdateServerOrdenAll read and retire them.
				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_Checkin(FechaHora ntext, latitud ntext, longitud ntext, AFI ntext, idmobile ntext, estado ntext)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_REGIONES (" +
									"ID INTEGER PRIMARY KEY, " +
									"REG_NOMBRE NTEXT)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_SOLUCION (" +
									"ID INTEGER PRIMARY KEY, " +
									"DESCRIPCION NTEXT)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_CLIENTES (" +
									"ID INTEGER PRIMARY KEY, " +
									"DESCRIPCION NTEXT," +
									"BD NTEXT)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_EMPRESA (" +
									"ID INTEGER PRIMARY KEY, " +
									"DESCRIPCION NTEXT)";

				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// Codigo is UNIQUE, matching the one-row-per-code lookup that InsertaSeguridad
				// does before updating or inserting.
				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SEGURIDAD (Codigo ntext UNIQUE, Orden INTEGER, Pregunta ntext, Tipo ntext, AFI ntext, Riesgo ntext, Medida ntext, Grupo1 ntext, Grupo2 ntext, Fecha ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS WTC_SEGURIDAD (Codigo int PRIMARY KEY, Pregunta ntext, Tipo ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_REPUESTOS (codigo ntext, descripcion ntext, cantidad ntext, UM ntext, ot_numero ntext, SERIEANTIGUO ntext, SERIENUEVO ntext, INSTALADO ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_LUBRICANTES (codigo ntext, descripcion ntext, cantidad ntext, UM ntext, ot_numero ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_TRABAJOS_PARAMETRIZADOS (ID ntext PRIMARY KEY, global_servicio ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TrabajosParametrizados (Trabajo ntext, Causa ntext, Medida ntext, nro_guia ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_MAESTROS (id_item_acta ntext PRIMARY KEY, cod_modelo ntext, mod_nombre ntext, dia_nombre ntext, dia_unidad ntext, dia_critico ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_TIPO_SERVICIO (Codigo ntext PRIMARY KEY, Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_GRUPO_SERVICIO (Codigo ntext PRIMARY KEY, Descripcion ntext, TIPO_SERVICIO ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_SUBGRUPO_SERVICIO (Codigo ntext PRIMARY KEY, Descripcion ntext, GRUPO_SERVICIO ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_APLICACION (Codigo ntext PRIMARY KEY, Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "CREATE TABLE IF NOT EXISTS TBT_SK_AMBIENTE (Codigo ntext PRIMARY KEY, Descripcion ntext)";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				return true;

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CreaTablas", Errores);
				return false;
			} finally {

				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Drops only the tables named below, so a reset through the "Ini" code keeps the rows of
		/// every other table. Those include WTC_ITEMS, WTC_VISITA_TECNICA, MENSAJERIA and most
		/// TBT_SK lookup tables. Like CreaTablas, it returns false at the first statement that
		/// throws, and the tables after it stay in place.
		/// </summary>
		public bool DeleteTablas ()
		{

			SqliteConnection sql = new SqliteConnection ();
			sql = Fun.OpenConection (BaseName);

			try {
				String TblContenido;

				TblContenido = "DROP TABLE IF EXISTS WTC_CODIGOS";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// Retail
				TblContenido = "DROP TABLE IF EXISTS WTC_PARENTESCOS";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS WTC_DESPACHOS";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// Dropping TBT_IN discards every queued inbound record, processed or not.
				TblContenido = "DROP TABLE IF EXISTS TBT_IN";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS Anuncio";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS TBT_OUT";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);
				// FIN Tablas Retail

				TblContenido = "DROP TABLE IF EXISTS TBT_Imagenes";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				// SQLite table names are case-insensitive, so this drops the TBT_LOGIN table that
				// CreaTablas creates.
				TblContenido = "DROP TABLE IF EXISTS TBT_Login";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS ServerOrden";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS WTC_Checkin";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS TBT_SK_VISITA_TERRENO";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);


				TblContenido = "DROP TABLE IF EXISTS TBT_SK_ACTIVIDADES";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				TblContenido = "DROP TABLE IF EXISTS WTC_CLIENTES";
				Fun.ExecuteCommandNonReturn (sql, TblContenido);

				return true;

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("DeleteTablas", Errores);
				return false;
			} finally {

				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Drains the inbound queue. All unprocessed TBT_IN rows are loaded oldest first into a
		/// DataTable and each is dispatched on its IN_Codigo. The returned object tells the caller
		/// whether a message or an announcement arrived. Handlers catch their own errors, so null
		/// comes back only when something outside them throws, such as reading the rows or
		/// converting an ID.
		/// </summary>
		public ObjetoAvisoNotificaciones ParseToTable ()
		{

			// Its flags and text are changed only in the Mje and Anu cases; for every other code
			// it is returned as constructed.
			ObjetoAvisoNotificaciones parser = new ObjetoAvisoNotificaciones ();

			SqliteConnection sql = Fun.OpenConection (BaseName);
			try {


				int id;
				string instruccion;
				string mensaje;
				bool flag = false;

				string query = "";

				DataTable datairow = new DataTable ();
				// Ascending ID keeps the server's order, so when two records carry the same key
				// the later one is applied last and its values win.
				query = "Select * From TBT_IN Where IN_Procesado = 0 Order By ID Asc";
				datairow = Fun.ExecuteCommandReturn (sql, query);
				if (datairow != null && datairow.Rows.Count > 0) {
					for (int i = 0; i < datairow.Rows.Count; i++) {
						id = Convert.ToInt32 (datairow.Rows [i] ["ID"].ToString ());
						instruccion = datairow.Rows [i] ["IN_Codigo"].ToString ();
						mensaje = datairow.Rows [i] ["IN_Contenido"].ToString ();


						// A code with no case below is never flagged, so the same row is read and
						// skipped again on every later call.
						switch (instruccion) {

						// Drops and recreates the schema. DeleteTablas removes TBT_IN itself, so
						// this row needs no UpdateTBT_IN. Later rows still come from the DataTable
						// already in memory and are written into the fresh tables, and their
						// UpdateTBT_IN calls find no matching row.
						case "Ini":
							DeleteTablas ();
							CreaTablas ();
							break;
						case "Par":
							InsertWtcPatentesco (mensaje);
							// Each handler runs before its row is flagged. Because handlers
							// swallow their own exceptions, a malformed payload is still marked
							// processed and is not retried.
							UpdateTBT_IN (id);
							break;
						case "Cod":
							InsertWtcCodigos (mensaje);
							UpdateTBT_IN (id);
							break;
						case "IVT":
							InsertWtcDespachosIVT (mensaje);
							UpdateTBT_IN (id);
							flag = true;
							break;
						case "MP":
							InsertWtcDespachosMP (mensaje);
							UpdateTBT_IN (id);
							break;
						case "Mje":
							InsertMensajeria (mensaje);
							UpdateTBT_IN (id);
							parser.Mensajeria = true;
							// Texto holds the last Mje or Anu payload seen. If a pass contains
							// several such records, only the final one reaches the caller.
							parser.Texto = mensaje;
							break;
						case "ACT":
							InsertaActividad (mensaje);
							UpdateTBT_IN (id);
							break;
						case "Anu":
							InsertAnuncio (mensaje);
							UpdateTBT_IN (id);
							parser.Anuncios = true;
							parser.Texto = mensaje;
							break;
						case "Off":
							InsertLogOff (mensaje);
							UpdateTBT_IN (id);
							break;
						case "EMP":
							InsertaEmpresa (mensaje);
							UpdateTBT_IN (id);
							break;
						case "SOL":
							InsertaSolucion (mensaje);
							UpdateTBT_IN (id);
							break;
						case "REG":
							InsertaRegion (mensaje);
							UpdateTBT_IN (id);
							break;
						case "PLA":
							InsertaPlanificacion (mensaje);
							UpdateTBT_IN (id);
							break;
						case "CLI":
							InsertaClientes (mensaje);
							UpdateTBT_IN (id);
							break;
						case "SEG":
							InsertaSeguridad (mensaje);
							UpdateTBT_IN (id);
							break;
						case "MAE":
							InsertMaestros (mensaje);
							UpdateTBT_IN (id);
							break;
						case "TSE":
							InsertaTipoServicio (mensaje);
							UpdateTBT_IN (id);
							break;
						case "GSE":
							InsertaGrupoServicio (mensaje);
							UpdateTBT_IN (id);
							break;
						case "SGS":
							InsertaSubGrupoServicio (mensaje);
							UpdateTBT_IN (id);
							break;
						case "APL":
							InsertaAplicacion (mensaje);
							UpdateTBT_IN (id);
							break;
						case "AMB":
							InsertaAmbiente (mensaje);
							UpdateTBT_IN (id);
							break;
						case "TPA":
							InsertParametrizados (mensaje);
							UpdateTBT_IN (id);
							break;
						case "REP":
							InsertRepuesto_ot (mensaje);
							UpdateTBT_IN (id);
							break;
						case "LUB":
							InsertLubricantes_ot (mensaje);
							UpdateTBT_IN (id);
							break;
						case "Gui":
							InsertWtcDespachos (mensaje);
							UpdateTBT_IN (id);
							break;
						case "Ite":
							InsertItems (mensaje);
							UpdateTBT_IN (id);
							break;
						case "Tip":
							InsertTP (mensaje);
							UpdateTBT_IN (id);
							break;
						}
					}

				}
				return parser;

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("ParseToTable", Errores);
				return null;
			} finally {
				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Queues a logoff order with Procesado "0". GetLogOff returns the oldest such order until
		/// UpdateServerOrden or UpdateServerOrdenAll flags it.
		/// </summary>
		private void InsertLogOff (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = Detalle;

				string Query = "INSERT INTO ServerOrden (Instruccion, Mensaje, Procesado) VALUES (@Instruccion, @Mensaje, @Pro)";

				string[] param = { "@Instruccion", "@Mensaje", "@Pro" };
				string[] valores = { "Off", detalle, "0" };

				bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, param, valores);
				Log.Error ("InsertLogOff Parser", retorno.ToString ());

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts one line item from "guia|producto|importe|UM|descripcion|cantidad". For example,
		/// "G1|P7|1500|UN|Filtro|2" updates the G1/P7 row when one exists and otherwise inserts it.
		/// Rechazo and Descuento are not written.
		/// </summary>
		private void InsertItems (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string nro_guia = "", cod_producto = "", importe = "", UM = "", Descripcion = "", Cantidad = "";

				// IndexOf > 0 needs a pipe after at least one character. A payload with no pipe,
				// or one that starts with a pipe, leaves every field empty. Fewer than six fields
				// makes data[5] throw IndexOutOfRangeException, which the catch logs without
				// writing anything.
				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					nro_guia = data [0].ToString ();
					cod_producto = data [1].ToString ();
					importe = data [2].ToString ();
					UM = data [3].ToString ();
					Descripcion = data [4].ToString ();
					Cantidad = data [5].ToString ();
				}

				//Verificar si existe el item. Si si, update; Sino insercion

				string query = "SELECT * FROM WTC_ITEMS WHERE nro_guia = @guia AND Cod_producto = @cod_producto ";
				string[] valores = { nro_guia, cod_producto };
				string[] param = { "@guia", "@cod_producto" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				// An existing G1/P7 row is overwritten field by field. The key columns are matched
				// in the WHERE clause and are not changed.
				if (datairow != null && datairow.Rows.Count > 0) {
					// Hay que actualizar...
					string Query = "UPDATE WTC_ITEMS SET Importe = @importe, UM = @UM, Descripcion = @Descripcion, Cantidad = @Cantidad WHERE Nro_guia = @guia AND Cod_producto = @cod_producto ";

					string[] valor = { nro_guia, cod_producto, importe, UM, Descripcion, Cantidad };
					string[] par = { "@guia", "@cod_producto", "@importe", "@UM", "@Descripcion", "@Cantidad" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcItems if", retorno.ToString ());

				} else {
					// Hay que ingresar el desp
					string Query = "INSERT INTO WTC_ITEMS (nro_guia, Cod_producto, Importe, UM, Descripcion, Cantidad) VALUES (@guia, @cod_producto, @importe, @UM, @Descripcion, @Cantidad)";

					string[] valor = { nro_guia, cod_producto, importe, UM, Descripcion, Cantidad };
					string[] par = { "@guia", "@cod_producto", "@importe", "@UM", "@Descripcion", "@Cantidad" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcItems else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertWtcItems exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts a payment type from "codigo|descripcion". Everything after the first pipe
		/// becomes the description, so "3|Cheque|al dia" stores "Cheque|al dia".
		/// </summary>
		public void InsertTP (string Detalle)
		{

			string codigo, descripcion;

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = Detalle;

				// With no pipe, IndexOf returns -1 and Substring(0, -1) throws
				// ArgumentOutOfRangeException. The catch logs it and nothing is written.
				codigo = detalle.Substring (0, detalle.IndexOf ('|'));
				descripcion = detalle.Substring (detalle.IndexOf ('|') + 1);

				string query = "SELECT * FROM WTC_TIPOPAGOS WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_TIPOPAGOS SET Descripcion = @Descrpicion  WHERE Codigo = @Codigo";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertTP if Parser", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_TIPOPAGOS (Codigo, Descripcion) VALUES (@Codigo,@Descrpicion)";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertTP else Parser", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Stores the whole payload, unsplit, as one announcement with Procesado "0".
		/// </summary>
		private void InsertAnuncio (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = Detalle;

				string Query = "INSERT INTO Anuncio (Mensaje,Procesado) VALUES (@Mensaje,@Pro)";

				string[] param = { "@Mensaje", "@Pro" };
				string[] valores = { detalle, "0" };

				bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, param, valores);
				Log.Error ("InsertAnuncio Parser", retorno.ToString ());

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Same split-and-upsert as InsertTP, against WTC_CODIGOS. Codigo there is an INTEGER
		/// PRIMARY KEY, so SQLite accepts integer-looking text such as "12" and rejects other
		/// codes.
		/// </summary>
		public void InsertWtcCodigos (string Detalle)
		{
			string codigo, descripcion;

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = Detalle;

				codigo = detalle.Substring (0, detalle.IndexOf ('|'));
				descripcion = detalle.Substring (detalle.IndexOf ('|') + 1);

				string query = "SELECT * FROM WTC_CODIGOS WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_CODIGOS SET Descripcion = @Descrpicion  WHERE Codigo = @Codigo";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcCodigos if Parser", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_CODIGOS (Codigo, Descripcion) VALUES (@Codigo,@Descrpicion)";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcCodigos else Parser", retorno.ToString ());
				}
			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Same "codigo|descripcion" split-and-upsert, against WTC_PARENTESCOS, whose Codigo is
		/// also an INTEGER PRIMARY KEY.
		/// </summary>
		public void InsertWtcPatentesco (string Detalle)
		{
			string codigo, descripcion;

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = Detalle;

				codigo = detalle.Substring (0, detalle.IndexOf ('|'));
				descripcion = detalle.Substring (detalle.IndexOf ('|') + 1);

				string query = "SELECT * FROM WTC_PARENTESCOS WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_PARENTESCOS SET Descripcion = @Descrpicion WHERE Codigo = @Codigo";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcPatentesco if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_PARENTESCOS (Codigo, Descripcion) VALUES (@Codigo,@Descrpicion)";

					string[] valor = { codigo, descripcion };
					string[] par = { "@Codigo", "@Descrpicion" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcPatentesco else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertWtcPatentesco exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts a dispatch guide from "guia|afi|fecha|direccion|tipoTarea|comentario|cliente".
		/// When the payload is split, both branches write Ingresado "0" and Estado "40", so a
		/// resent guide returns to those values whatever it held locally.
		/// </summary>
		public void InsertWtcDespachos (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string nro_guia = "", afi = "", tipoTarea = "", cliente = "", fecha = "", direccion = "", ingresado = "0", comentario = "", estado = "";

				// Reads seven fields by index. A shorter payload throws on the first missing index
				// and is logged without touching the table.
				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					nro_guia = data [0].ToString ();
					afi = data [1].ToString ();
					fecha = data [2].ToString ();
					direccion = data [3].ToString ();
					tipoTarea = data [4].ToString ();
					comentario = data [5].ToString ();
					cliente = data [6].ToString ();
					ingresado = "0";
					estado = "40";
				}

				// nro_guia is the primary key, so at most one row can match.
				string query = "SELECT * FROM WTC_DESPACHOS WHERE nro_guia = @guia";
				string[] valores = { nro_guia };
				string[] param = { "@guia" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					// Hay que actualizar...
					string Query = "UPDATE WTC_DESPACHOS SET Direccion = @Direccion, AFI = @afi, FechaAtencion = @fechaAtencion, " +
						"TipoTarea = @tipoTarea, Comentarios= @comentarios, Ingresado = @ingresado, Estado = @estado, Cliente = @cliente WHERE Nro_guia = @guia";
					string[] valor = { nro_guia, direccion, afi, fecha, tipoTarea, comentario, ingresado, estado, cliente };
					string[] par = { "@guia", "@Direccion", "@afi", "@fechaAtencion", "@tipoTarea", "@comentarios", "@ingresado", "@estado", "@cliente" };
					bool retorno = Fun.ExecuteCommandNonReturn(sql, Query, par, valor);
					Log.Error ("InsertWtcDespachos if", retorno.ToString ());

				} else {
					// Hay que ingresar el desp
					string Query = "INSERT INTO WTC_DESPACHOS (nro_guia, AFI, Direccion, FechaAtencion, TipoTarea,Comentarios, Ingresado, Estado, Cliente) " +
						"VALUES (@guia, @afi, @Direccion, @fechaAtencion,@tipoTarea, @comentarios, @ingresado, @estado, @cliente)";
					string[] valor = { nro_guia, direccion, afi, fecha, tipoTarea, comentario, ingresado, estado, cliente };
					string[] par = { "@guia", "@Direccion", "@afi", "@fechaAtencion", "@tipoTarea", "@comentarios", "@ingresado", "@estado", "@cliente" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcDespachos else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertWtcDespachos exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Flags one inbound row so that ParseToTable's IN_Procesado = 0 filter skips it from then
		/// on.
		/// </summary>
		public void UpdateTBT_IN (int id)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Query = "UPDATE TBT_IN SET IN_Procesado = 1 WHERE ID = @ID ";

				string[] valor = { id.ToString () };
				string[] par = { "@ID" };

				bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
				Log.Error ("UpdateTBT_IN try", retorno.ToString ());

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("UpdateTBT_IN", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Stores a server message with Procesado "0" and EMISOR "SERVER", the two values
		/// GetMensajes filters on.
		/// </summary>
		public void InsertMensajeria (string iN_Contenido)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string detalle = iN_Contenido;

				string Query = "INSERT INTO MENSAJERIA (Mensaje, Procesado, EMISOR) VALUES (@Mensaje, @Proce, @Emisor)";

				string[] valor = { detalle, "0", "SERVER" };
				string[] par = { "@Mensaje", "@Proce", "@Emisor" };

				bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
				Log.Error ("InsertMensajeria try", retorno.ToString ());

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertMensajeria", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Queues every guide flagged MODIFICADO = 1 as a "Gui" record in TBT_OUT. InsertTbtOut
		/// then clears the flag so the next call does not queue the same guide again.
		/// </summary>
		public void TbtOutWrite() {
			DataTable datairow = new DataTable();
			string Detalle = string.Empty;
			SqliteConnection sql = new SqliteConnection();
			string query2 = "SELECT * FROM WTC_DESPACHOS WHERE MODIFICADO = 1";
			sql = Fun.OpenConection(BaseName);
			datairow = Fun.ExecuteCommandReturn(sql, query2);

			try {
				if(datairow != null && datairow.Rows.Count > 0) {
					for(int i = 0; i < datairow.Rows.Count; i++) {
						// Seven fields, each followed by a pipe. Guide G1 gives
						// "G1|fh|est|acc|med|lat|lon|". A NULL column turns into an empty string,
						// so the field positions never shift.
						Detalle = datairow.Rows[i]["nro_guia"].ToString() + "|" + datairow.Rows[i]["DESP_FECHAHORA"].ToString() + "|" + datairow.Rows[i]["estado"].ToString() + "|" +
							  datairow.Rows[i]["AccionFalla"].ToString() + "|" + datairow.Rows[i]["Medidas"].ToString() + "|" + datairow.Rows[i]["latitud"].ToString() + "|" + datairow.Rows[i]["longitud"].ToString() + "|";
						// Passes the loop's open connection. InsertTbtOut does not close it; the
						// finally below does.
						InsertTbtOut(sql, "Gui", Detalle, datairow.Rows[i]["nro_guia"].ToString());
						Detalle = string.Empty;
					}
				}
			} catch(System.Exception err) {

				string Errores = err.Message.ToString();
				Log.Error("TbtOutWrite", Errores);
			} finally {

				Fun.CloseConection(sql);
			}
		}

		/// <summary>
		/// Appends one outbound record and then resets Ingresado and MODIFICADO on the named guide.
		/// Both statements run on the caller's connection, which stays open.
		/// </summary>
		public void InsertTbtOut (SqliteConnection sql, String Codigo, String Contenido, String Guia)
		{
			try {

				// OUT_Enviado is left out, so the new row holds NULL there, not 0.
				string ruta = "INSERT INTO TBT_OUT (OUT_Codigo, OUT_Contenido) VALUES (@Codigo, @Contenido)";
				string[] param = { "@Codigo", "@Contenido" };
				string[] valores = { Codigo, Contenido };

				Fun.ExecuteCommandNonReturn (sql, ruta, param, valores);

				// Resetting MODIFICADO to 0 takes the guide out of TbtOutWrite's next select.
				string ruta2 = "UPDATE WTC_DESPACHOS SET Ingresado = 0, MODIFICADO = 0 WHERE nro_guia = @GUIA";
				string[] param2 = { "@GUIA" };
				string[] valores2 = { Guia };

				Fun.ExecuteCommandNonReturn (sql, ruta2, param2, valores2);

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("InsertTbtOut", Errores);

			}
		}

		/// <summary>
		/// Thin wrapper over ParseToTable. A null result means parsing failed, either inside
		/// ParseToTable or in this call.
		/// </summary>
		public ObjetoAvisoNotificaciones CargarInformacion ()
		{

			try {
				ObjetoAvisoNotificaciones flag = new ObjetoAvisoNotificaciones ();
				flag = ParseToTable ();

				return flag;

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CargarInformacion", Errores);
				return null;
			}
		}

		/// <summary>
		/// Startup path: creates the database and, only when that reports success, the tables. The
		/// result of CreaTablas is not checked.
		/// </summary>
		public void iniciarInformacion ()
		{

			try {

				if (this.CrearBD ()) {
					this.CreaTablas ();
				}

			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("CargarInformacion", Errores);
			}
		}

		/// <summary>
		/// Returns a two-element array for the oldest unprocessed Off order. Element 0 is its
		/// Mensaje and element 1 is its ID, which is what UpdateServerOrden expects. With no
		/// pending order both elements stay null.
		/// </summary>
		public string[] GetLogOff ()
		{

			SqliteConnection sql = Fun.OpenConection (BaseName);
			string[] ListaLog = new string[2];
			string query = "SELECT ID, Mensaje FROM ServerOrden WHERE Procesado = 0 And Instruccion = 'Off' ORDER BY ID LIMIT 1";
			DataTable datairow = new DataTable ();
			datairow = Fun.ExecuteCommandReturn (sql, query);

			if (datairow != null && datairow.Rows.Count > 0) {
				ListaLog [0] = datairow.Rows [0] ["Mensaje"].ToString ();
				ListaLog [1] = datairow.Rows [0] ["ID"].ToString ();

			}
			return ListaLog;
		}

		/// <summary>
		/// Marks one order processed by ID. It matches only when that ID belongs to an Off order.
		/// </summary>
		public void UpdateServerOrden (string ID)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			string[] param = { "@pro", "@ins", "@ID" };
			string[] valor = { "1", "Off", ID };

			string Query = "UPDATE ServerOrden SET Procesado = @pro WHERE Instruccion = @ins AND ID = @ID";
			Fun.ExecuteCommandNonReturn (sql, Query, param, valor);
		}

		/// <summary>
		/// Flags every Off order processed at once, so GetLogOff afterwards returns a pair of
		/// nulls.
		/// </summary>
		public void UpdateServerOrdenAll ()
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			string[] param = { "@pro", "@ins" };
			string[] valor = { "1", "Off" };

			string Query = "UPDATE ServerOrden SET Procesado = @pro WHERE Instruccion = @ins";
			Fun.ExecuteCommandNonReturn (sql, Query, param, valor);
		}

		/// <summary>
		/// Returns the text of every unread server message and flags each one processed as it is
		/// added, so each message is handed out once. Returns null instead of an empty list when
		/// there are no messages or when an error occurs.
		/// </summary>
		public List<String> GetMensajes ()
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				List<String> final = new List<string> ();

				string query = "SELECT id, Mensaje FROM MENSAJERIA WHERE Procesado = @pro AND EMISOR = @emi";

				string[] param = { "@pro", "@emi" };

				string[] valor = { "0", "SERVER" };

				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valor);
				if (datairow != null && datairow.Rows.Count > 0) {
					for (int i = 0; i < datairow.Rows.Count; i++) {
						final.Add (datairow.Rows [i] ["Mensaje"].ToString ());

						// Flagging happens per row inside the loop, so messages handled before an
						// exception stay marked even though the method then returns null.
						string Query = "UPDATE MENSAJERIA SET Procesado = 1 WHERE id = @id";
						string[] para = { "@id" };
						string[] valo = { datairow.Rows [i] ["id"].ToString () };
						Fun.ExecuteCommandNonReturn (sql, Query, para, valo);
					}
					Fun.CloseConection (sql);
				} else {
					final = null;
				}

				return final;
			} catch (Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("GetMensajes", Errores);
				return null;
			} finally {

				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Upserts a guide from an eleven-field payload
		/// "tipoTarea|guia|cliente|afi|modelo|MP|ultimaMP|numPPT|HHs|latitud|longitud". Here the
		/// guide number is the second field, unlike InsertWtcDespachos. Estado is "40" on both
		/// insert and update.
		/// </summary>
		public void InsertWtcDespachosMP (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string tipoTarea = "", nro_guia = "", cliente = "", afi = "", Modelo = "", MP = "", UltimaMP = "", NumPPT = "";
				string HHs = "", latitud = "", longitud = "";
				string Estado = "40";//Las nuevas son 40.


				// Fields are read by position 0 to 10. A payload with fewer fields throws on the
				// missing index, the catch logs it, and the guide is left unchanged.
				if (Detalle.IndexOf ("|") > 0) {
					var data = Detalle.Split ('|');
					tipoTarea = data [0].ToString ();
					nro_guia = data [1].ToString ();
					cliente = data [2].ToString ();
					afi = data [3].ToString ();
					Modelo = data [4].ToString ();
					MP = data [5].ToString ();
					UltimaMP = data [6].ToString ();
					NumPPT = data [7].ToString ();
					HHs = data [8].ToString ();
					latitud = data [9].ToString ();
					longitud = data [10].ToString ();

				}
				//Verificar si existe la guia. Si si, update; Sino insercion

				string query = "SELECT * FROM WTC_DESPACHOS WHERE nro_guia = @nro_guia";
				string[] param = { "@nro_guia" };

				string[] valores = { nro_guia };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					// Hay que actualizar...
					string Query = "UPDATE WTC_DESPACHOS SET HHs = @HHs, Cliente = @Cliente, AFI = @AFI, Modelo = @Modelo, " +
						"TipoTarea = @TipoTarea, MP = @MP, UltimaMP = @UltimaMP, NumPPT = @NumPPT, latitud = @latitud, longitud = @longitud, Estado = @Estado WHERE nro_guia = @nro_guia";

					string[] valor = { nro_guia, cliente, afi, Modelo, tipoTarea, MP, UltimaMP, NumPPT, HHs, latitud, longitud, Estado };
					string[] par = { "@nro_guia", "@Cliente", "@AFI", "@Modelo", "@TipoTarea", "@MP", "@UltimaMP", "@NumPPT", "@HHs", "@latitud", "@longitud", "@Estado" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("UpdateWtcDespachosMP if", retorno.ToString ());

				} else {
					// Hay que ingresar el desp
					string Query = "INSERT INTO WTC_DESPACHOS (nro_guia, Cliente, AFI, Modelo, TipoTarea, MP, UltimaMP, NumPPT, HHs, latitud, longitud, Estado) " +
						"VALUES (@nro_guia, @Cliente, @AFI, @Modelo, @TipoTarea, @MP, @UltimaMP, @NumPPT, @HHs, @latitud, @longitud, @Estado)";

					string[] valor = { nro_guia, cliente, afi, Modelo, tipoTarea, MP, UltimaMP, NumPPT, HHs, latitud, longitud, Estado };
					string[] par = { "@nro_guia", "@Cliente", "@AFI", "@Modelo", "@TipoTarea", "@MP", "@UltimaMP", "@NumPPT", "@HHs", "@latitud", "@longitud", "@Estado" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcDespachosMP else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertWtcDespachos exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts a field visit into TBT_SK_VISITA_TERRENO from a 27-field payload whose first
		/// field is the work order number used as the key. Only the insert sets ot_estado, to 40.
		/// The update rewrites the other 26 data columns and leaves ot_estado unchanged, so a
		/// resent visit keeps whatever state it has.
		/// </summary>
		public void InsertWtcDespachosIVT (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string ot_Numero = "", ot_Trabajo = "", ot_FechaSol = "", ot_Tecnico = "", cli_nombre = "", cli_direccion = "", cli_Rut = "",
						cli_telefono = "", cli_contacto = "", equip_marca = "", equip_modelo = "", equip_Gama = "", equip_Afi = "", equip_serie = "",
						equip_motor = "", equip_sisHorometro = "", equip_sisOdometro = "", equip_mastil = "", equip_serieMastil = "",
						equip_alturaMastil = "",
						serv_tipo = "", serv_grupo = "", serv_subgrupo = "", falla_cliente = "", ot_Latitud = "", ot_Longitud = "", tipo_actividad = "";

				// Positions 0 to 26 are read in the order of the declarations above. A payload
				// with fewer than 27 fields throws and is logged, leaving the table unchanged.
				if (Detalle.IndexOf ("|") > 0) {
					var data = Detalle.Split ('|');
					ot_Numero = data [0].ToString ();
					ot_Trabajo = data [1].ToString ();
					ot_FechaSol = data [2].ToString ();
					ot_Tecnico = data [3].ToString ();
					cli_nombre = data [4].ToString ();
					cli_direccion = data [5].ToString ();
					cli_Rut = data [6].ToString ();
					cli_telefono = data [7].ToString ();
					cli_contacto = data [8].ToString ();
					equip_marca = data [9].ToString ();
					equip_modelo = data [10].ToString ();
					equip_Gama = data [11].ToString ();
					equip_Afi = data [12].ToString ();
					equip_serie = data [13].ToString ();
					equip_motor = data [14].ToString ();
					equip_sisHorometro = data [15].ToString ();
					equip_sisOdometro = data [16].ToString ();
					equip_mastil = data [17].ToString ();
					equip_serieMastil = data [18].ToString ();
					equip_alturaMastil = data [19].ToString ();
					serv_tipo = data [20].ToString ();
					serv_grupo = data [21].ToString ();
					serv_subgrupo = data [22].ToString ();
					falla_cliente = data [23].ToString ();
					ot_Latitud = data [24].ToString ();
					ot_Longitud = data [25].ToString ();
					tipo_actividad = data [26].ToString ();
				}

				//Verificar si existe la guia. Si si, update; Sino insercion
				//ot_estado = 40 Nuevo - 41 En atencion// se toman las que estan en estado 40, luegos e inician

				string query = "SELECT * FROM TBT_SK_VISITA_TERRENO WHERE ot_Numero = @ot_Numero";
				string[] param = { "@ot_Numero" };

				string[] valores = { ot_Numero };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					// Hay que actualizar...
					string Query = "UPDATE TBT_SK_VISITA_TERRENO SET ot_Trabajo = @ot_Trabajo , ot_FechaSol = @ot_FechaSol, ot_Tecnico = @ot_Tecnico, cli_nombre = @cli_nombre," +
						" cli_direccion = @cli_direccion, cli_Rut = @cli_Rut,cli_telefono = @cli_telefono, cli_contacto = @cli_contacto, equip_marca = @equip_marca," +
						" equip_modelo = @equip_modelo, equip_Gama = @equip_gama, equip_Afi = @equip_Afi, equip_serie = @equip_serie, equip_motor = @equip_motor," +
						" equip_sisHorometro = @equip_sisHorometro,equip_sisOdometro = @equip_sisOdometro, equip_mastil = @equip_mastil, equip_serieMastil = @equip_serieMastil, " +
						"equip_alturaMastil = @equip_alturaMastil, serv_tipo = @serv_tipo, serv_grupo = @serv_grupo, serv_subgrupo = @serv_subgrupo,falla_cliente = @falla_cliente," +
						" ot_Latitud = @ot_Latitud, ot_Longitud = @ot_Longitud, tipo_actividad = @tipo_actividad  WHERE ot_Numero = @ot_Numero ";

					string[] valor = { ot_Numero, ot_Trabajo, ot_FechaSol, ot_Tecnico, cli_nombre, cli_direccion, cli_Rut,
						cli_telefono, cli_contacto, equip_marca, equip_modelo, equip_Gama, equip_Afi, equip_serie,
						equip_motor, equip_sisHorometro, equip_sisOdometro, equip_mastil, equip_serieMastil,
						equip_alturaMastil, serv_tipo, serv_grupo, serv_subgrupo, falla_cliente, ot_Latitud, ot_Longitud, tipo_actividad };

					string[] par = { "@ot_Numero", "@ot_Trabajo", "@ot_FechaSol", "@ot_Tecnico", "@cli_nombre", "@cli_direccion", "@cli_Rut",
						"@cli_telefono", "@cli_contacto", "@equip_marca", "@equip_modelo", "@equip_gama", "@equip_Afi", "@equip_serie",
						"@equip_motor", "@equip_sisHorometro", "@equip_sisOdometro", "@equip_mastil", "@equip_serieMastil",
						"@equip_alturaMastil", "@serv_tipo", "@serv_grupo", "@serv_subgrupo", "@falla_cliente", "@ot_Latitud", "@ot_Longitud", "@tipo_actividad"  };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcDespachosIVT if", retorno.ToString ());

				} else {
					// Hay que ingresar el desp
					string Query = "INSERT INTO TBT_SK_VISITA_TERRENO (ot_Numero, ot_Trabajo, ot_FechaSol, ot_Tecnico, cli_nombre, cli_direccion, cli_Rut, " +
						"cli_telefono, cli_contacto, equip_marca, equip_modelo, equip_Gama, equip_Afi, equip_serie, equip_motor, equip_sisHorometro, equip_sisOdometro, " +
						"equip_mastil, equip_serieMastil, equip_alturaMastil, serv_tipo, serv_grupo, serv_subgrupo, falla_cliente, ot_estado, ot_Latitud, ot_Longitud, tipo_actividad) VALUES " +
						"(@ot_Numero, @ot_Trabajo, @ot_FechaSol, @ot_Tecnico, @cli_nombre, @cli_direccion, @cli_Rut, @cli_telefono, @cli_contacto, @equip_marca, @equip_modelo, " +
						"@equip_gama, @equip_Afi, @equip_serie, @equip_motor, @equip_sisHorometro, @equip_sisOdometro, @equip_mastil, @equip_serieMastil, @equip_alturaMastil, " +
						"@serv_tipo, @serv_grupo, @serv_subgrupo, @falla_cliente, 40, @ot_Latitud, @ot_Longitud , @tipo_actividad)";

					string[] valor = { ot_Numero, ot_Trabajo, ot_FechaSol, ot_Tecnico, cli_nombre, cli_direccion, cli_Rut,
						cli_telefono, cli_contacto, equip_marca, equip_modelo, equip_Gama, equip_Afi, equip_serie,
						equip_motor, equip_sisHorometro, equip_sisOdometro, equip_mastil, equip_serieMastil,
						equip_alturaMastil, serv_tipo, serv_grupo, serv_subgrupo, falla_cliente, ot_Latitud, ot_Longitud, tipo_actividad };

					string[] par = { "@ot_Numero", "@ot_Trabajo", "@ot_FechaSol", "@ot_Tecnico", "@cli_nombre", "@cli_direccion", "@cli_Rut",
						"@cli_telefono", "@cli_contacto", "@equip_marca", "@equip_modelo", "@equip_gama", "@equip_Afi", "@equip_serie",
						"@equip_motor", "@equip_sisHorometro", "@equip_sisOdometro", "@equip_mastil", "@equip_serieMastil",
						"@equip_alturaMastil", "@serv_tipo", "@serv_grupo", "@serv_subgrupo", "@falla_cliente", "@ot_Latitud", "@ot_Longitud", "@tipo_actividad" };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcDespachosIVT else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertWtcDespachos exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}
			
		/// <summary>
		/// Reads "id_item_acta|cod_modelo|mod_nombre|dia_nombre|dia_unidad|dia_critico". There is
		/// no update branch, so values already stored for an id_item_acta are never overwritten
		/// here.
		/// </summary>
		public void InsertMaestros (string Detalle)
		{
			string id_item_acta = "", cod_modelo = "", mod_nombre = "", dia_nombre = "", dia_unidad = "", dia_critico = "";
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					id_item_acta = data [0].ToString ();
					cod_modelo = data [1].ToString ();
					mod_nombre = data [2].ToString ();
					dia_nombre = data [3].ToString ();
					dia_unidad = data [4].ToString ();
					dia_critico = data [5].ToString ();

				}

				string query = "SELECT * FROM TBT_SK_MAESTROS WHERE id_item_acta = @id_item_acta";
				string[] valores = { id_item_acta };
				string[] param = { "@id_item_acta" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_MAESTROS (id_item_acta, cod_modelo, mod_nombre, dia_nombre, dia_unidad, dia_critico) " +
						"VALUES (@id_item_acta, @cod_modelo, @mod_nombre, @dia_nombre, @dia_unidad, @dia_critico)";
					string[] par = { "@id_item_acta", "@cod_modelo", "@mod_nombre", "@dia_nombre", "@dia_unidad", "@dia_critico" };
					string[] valor = { id_item_acta, cod_modelo, mod_nombre, dia_nombre, dia_unidad, dia_critico };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertWtcCodigos else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts a safety question from "codigo|orden|pregunta|tipo". The payload order differs
		/// from the column order, so Orden comes from the second field.
		/// </summary>
		public void InsertaSeguridad (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string codigo = "", pregunta = "", tipo = "", orden = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					orden = data [1].ToString ();
					pregunta = data [2].ToString ();
					tipo = data [3].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SEGURIDAD WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SEGURIDAD SET Pregunta  = @Pregunta , Tipo  = @Tipo, Orden = @Orden WHERE Codigo = @Codigo";

					string[] valor = { pregunta, tipo, codigo, orden };
					string[] par = { "@Pregunta", "@Tipo", "@Codigo", "@Orden" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSeguridad if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SEGURIDAD (Codigo, Pregunta, Tipo, Orden) " +
						"VALUES (@Codigo, @Pregunta, @Tipo, @Orden)";
					string[] par = { "@Codigo", "@Pregunta", "@Tipo", "@Orden" };
					string[] valor = { codigo, pregunta, tipo, orden };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSeguridad else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaSeguridad exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts an activity from "codigo|descripcion|IVT|tipo_actividad". New rows start with
		/// Activo 0; updates leave Activo, ot_numero and Fecha_ingreso as they are.
		/// </summary>
		public void InsertaActividad (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string codigo = "", descripcion = "", iVT = "", tipo_actividad = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();
					iVT = data [2].ToString ();
					tipo_actividad = data [3].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_ACTIVIDADES WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_ACTIVIDADES SET Descripcion  = @Descripcion , IVT  = @IVT, tipo_actividad = @tipo_actividad  WHERE Codigo = @Codigo";

					string[] valor = { descripcion, iVT, codigo, tipo_actividad };
					string[] par = { "@Descripcion", "@IVT", "@Codigo", "@tipo_actividad" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaActividad if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_ACTIVIDADES (Codigo, Descripcion, IVT, Activo, tipo_actividad) " +
						"VALUES (@Codigo, @Descripcion, @IVT, 0, @tipo_actividad)";
					string[] par = { "@Descripcion", "@IVT", "@Codigo", "@tipo_actividad" };
					string[] valor = { descripcion, iVT, codigo, tipo_actividad };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaActividad else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaActividad exception", Errores);
			} finally {

				Fun.CloseConection (sql);
			}
		}

		/// <summary>
		/// Reads "id|global_servicio". There is no update branch, so an id already present keeps
		/// its stored value.
		/// </summary>
		private void InsertParametrizados (string Detalle)
		{
			string id = "", global_servicio = "";

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					id = data [0].ToString ();
					global_servicio = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_TRABAJOS_PARAMETRIZADOS WHERE id = @id";
				string[] valores = { id};
				string[] param = { "@id" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_TRABAJOS_PARAMETRIZADOS (id, global_servicio) " +
						"VALUES (@id, @global_servicio)";
					string[] par = { "@id", "@global_servicio" };
					string[] valor = { id, global_servicio };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertParametrizados else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Reads "id|condicion" and writes the second field to des_condicion. It has an insert
		/// branch only.
		/// </summary>
		private void InsertCondiciones (string Detalle)
		{
			string id = "", condicion = "";

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					id = data [0].ToString ();
					condicion = data [1].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_CONDICIONES WHERE id = @id";
				string[] valores = { id };
				string[] param = { "@id" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_CONDICIONES (id, des_condicion) " +
						"VALUES (@id, @des_condicion)";
					string[] par = { "@id", "@des_condicion" };
					string[] valor = { id, condicion };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertCondiciones else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Reads "id|nombre_apli" for TBT_SK_TIPO_USO. It has an insert branch only.
		/// </summary>
		private void InsertUsoTipo (string Detalle)
		{
			string id = "", nombre_apli = "";

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					id = data [0].ToString ();
					nombre_apli = data [1].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_TIPO_USO WHERE id = @id";
				string[] valores = { id  };
				string[] param = { "@id" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_TIPO_USO (id, nombre_apli) " +
						"VALUES (@id, @nombre_apli)";
					string[] par = { "@id", "@nombre_apli" };
					string[] valor = { id, nombre_apli };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertUsoTipo else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Reads "codigo|descripcion|cantidad|ot_numero". The lookup pairs the part code with the
		/// work order number. UM and the serial and installed columns are not written.
		/// </summary>
		private void InsertRepuesto_ot (string Detalle)
		{
			string codigo = "", descripcion = "", cantidad = "", ot_numero = "";

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();
					cantidad = data [2].ToString ();
					ot_numero = data [3].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_REPUESTOS WHERE codigo = @codigo AND ot_numero = @ot_numero";
				string[] valores = { codigo, ot_numero };
				string[] param = { "@codigo", "@ot_numero" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_REPUESTOS (codigo, descripcion, cantidad, ot_numero) " +
						"VALUES (@codigo, @descripcion, @cantidad, @ot_numero)";
					string[] par = { "@codigo", "@descripcion", "@cantidad", "@ot_numero" };
					string[] valor = { codigo, descripcion, cantidad, ot_numero };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertRepuesto_ot else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Same four-field format and code-plus-work-order lookup as InsertRepuesto_ot, against
		/// TBT_SK_LUBRICANTES.
		/// </summary>
		private void InsertLubricantes_ot (string Detalle)
		{
			string codigo = "", descripcion = "", cantidad = "", ot_numero = "";

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();
					cantidad = data [2].ToString ();
					ot_numero = data [3].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_LUBRICANTES WHERE codigo = @codigo AND ot_numero = @ot_numero";
				string[] valores = { codigo, ot_numero };
				string[] param = { "@codigo", "@ot_numero" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow == null) {
					string Query = "INSERT INTO TBT_SK_LUBRICANTES (codigo, descripcion, cantidad, ot_numero) " +
						"VALUES (@codigo, @descripcion, @cantidad, @ot_numero)";
					string[] par = { "@codigo", "@descripcion", "@cantidad", "@ot_numero" };
					string[] valor = { codigo, descripcion, cantidad, ot_numero };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertRepuesto_ot else Parser", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("Parser", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "codigo|descripcion" into TBT_SK_TIPO_SERVICIO, keyed by its text primary key
		/// Codigo.
		/// </summary>
		public void InsertaTipoServicio (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string codigo = "", descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_TIPO_SERVICIO WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_TIPO_SERVICIO SET Descripcion  = @Descripcion WHERE Codigo = @Codigo";

					string[] valor = { descripcion, codigo  };
					string[] par = { "@Descripcion", "@Codigo"  };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaTipoServicio if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_TIPO_SERVICIO (Codigo, Descripcion ) " +
						"VALUES (@Codigo, @Descripcion)";
					string[] par = { "@Descripcion", "@Codigo" };
					string[] valor = { descripcion, codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaTipoServicio else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaTipoServicio exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "codigo|descripcion|tipoServicio". The third field is stored in TIPO_SERVICIO,
		/// which links the group to a service type code.
		/// </summary>
		public void InsertaGrupoServicio (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string codigo = "", descripcion = "", tipoServicio = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();
					tipoServicio = data [2].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_GRUPO_SERVICIO WHERE Codigo = @Codigo";
				string[] valores = { codigo  };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_GRUPO_SERVICIO SET Descripcion  = @Descripcion, TIPO_SERVICIO = @TIPO_SERVICIO WHERE Codigo = @Codigo";

					string[] valor = { descripcion, codigo, tipoServicio   };
					string[] par = {  "@Descripcion", "@Codigo" , "@TIPO_SERVICIO" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaGrupoServicio if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_GRUPO_SERVICIO (Codigo, Descripcion, TIPO_SERVICIO) " +
						"VALUES (@Codigo, @Descripcion, @TIPO_SERVICIO)";
					string[] par = {  "@Descripcion", "@Codigo" , "@TIPO_SERVICIO" };
					string[] valor = { descripcion, codigo, tipoServicio   };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaGrupoServicio else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaGrupoServicio exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "codigo|descripcion|grupoServicio". The third field is stored in GRUPO_SERVICIO,
		/// which links the subgroup to a group code.
		/// </summary>
		public void InsertaSubGrupoServicio (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string codigo = "", descripcion = "", grupoServicio = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					codigo = data [0].ToString ();
					descripcion = data [1].ToString ();
					grupoServicio = data [2].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_SUBGRUPO_SERVICIO WHERE Codigo = @Codigo";
				string[] valores = { codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_SUBGRUPO_SERVICIO SET Descripcion  = @Descripcion, GRUPO_SERVICIO = @GRUPO_SERVICIO WHERE Codigo = @Codigo";

					string[] valor = { descripcion, codigo, grupoServicio }; 
					string[] par = { "@Descripcion", "@Codigo", "@GRUPO_SERVICIO" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSubGrupoServicio if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_SUBGRUPO_SERVICIO (Codigo, Descripcion, GRUPO_SERVICIO) " +
						"VALUES (@Codigo, @Descripcion, @GRUPO_SERVICIO)";
					string[] par = {  "@Descripcion", "@Codigo", "@GRUPO_SERVICIO" };
					string[] valor = { descripcion, codigo, grupoServicio }; 

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSubGrupoServicio else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaSubGrupoServicio exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "codigo|descripcion" into TBT_SK_APLICACION, keyed by Codigo.
		/// </summary>
		public void InsertaAplicacion (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Descripcion = data [1].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_APLICACION WHERE Codigo = @Codigo";
				string[] valores = { Codigo };
				string[] param = { "@Codigo" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_APLICACION SET Descripcion  = @Descripcion WHERE Codigo = @Codigo";

					string[] valor = { Descripcion, Codigo };
					string[] par = { "@Descripcion", "@Codigo" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaAplicacion if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_APLICACION (Codigo, Descripcion ) VALUES (@Codigo, @Descripcion)";
					string[] par = { "@Descripcion", "@Codigo" };
					string[] valor = { Descripcion, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaAplicacion else", retorno.ToString ());
				}


			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaAplicacion exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "codigo|descripcion" into TBT_SK_AMBIENTE, keyed by Codigo.
		/// </summary>
		public void InsertaAmbiente (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Descripcion = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_SK_AMBIENTE WHERE Codigo = @Codigo";
				string[] valores = { Codigo };
				string[] param = { "@Codigo"};
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_SK_AMBIENTE SET Descripcion  = @Descripcion WHERE Codigo = @Codigo";

					string[] valor = { Descripcion, Codigo };
					string[] par = { "@Descripcion", "@Codigo" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaAmbiente if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_SK_AMBIENTE (Codigo, Descripcion ) VALUES (@Codigo, @Descripcion)";
					string[] par = { "@Descripcion", "@Codigo" };
					string[] valor = { Descripcion, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaAmbiente else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaAmbiente exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "id|descripcion" into WTC_EMPRESA. ID is an INTEGER PRIMARY KEY, so SQLite
		/// accepts integer-looking text such as "12" and rejects other codes.
		/// </summary>
		public void InsertaEmpresa (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Descripcion = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM WTC_EMPRESA WHERE ID = @ID";
				string[] valores = { Codigo };
				string[] param = { "@ID"};
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_EMPRESA SET Descripcion  = @Descripcion WHERE ID = @ID";

					string[] valor = { Descripcion, Codigo };
					string[] par = { "@Descripcion", "@ID" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaEmpresa if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_EMPRESA (ID, Descripcion ) VALUES (@ID, @Descripcion)";
					string[] par = { "@Descripcion", "@ID" };
					string[] valor = { Descripcion, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaEmpresa else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaAmbiente exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Queues a record with OUT_Enviado set explicitly to '0', on the caller's connection,
		/// which stays open. limpiarWTCDespachos calls it with code "DEL".
		/// </summary>
		public void InsertTbtOutBorrados (SqliteConnection sql, String Codigo, String Contenido)
		{
			try {

				string ruta = "INSERT INTO TBT_OUT (OUT_Codigo, OUT_Contenido, OUT_Enviado) VALUES (@Codigo, @Contenido, '0')";
				string[] param = { "@Codigo", "@Contenido" };
				string[] valores = { Codigo, Contenido };

				Fun.ExecuteCommandNonReturn (sql, ruta, param, valores);


			} catch (System.Exception err) {

				string Errores = err.Message.ToString ();
				Log.Error ("InsertTbtOut", Errores);

			}
		}

		/// <summary>
		/// Upserts "id|descripcion" into WTC_SOLUCION, whose ID is an INTEGER PRIMARY KEY like
		/// WTC_EMPRESA.
		/// </summary>
		public void InsertaSolucion (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Descripcion = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM WTC_SOLUCION WHERE ID = @ID";
				string[] valores = { Codigo };
				string[] param = { "@ID"};
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_SOLUCION SET Descripcion  = @Descripcion WHERE ID = @ID";

					string[] valor = { Descripcion, Codigo };
					string[] par = { "@Descripcion", "@ID" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSolucion if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_SOLUCION (ID, Descripcion ) VALUES (@ID, @Descripcion)";
					string[] par = { "@Descripcion", "@ID" };
					string[] valor = { Descripcion, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaSolucion else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaSolucion exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts "id|nombre" into TBT_REGIONES. The second field is stored in REG_NOMBRE, and ID
		/// is an INTEGER PRIMARY KEY.
		/// </summary>
		public void InsertaRegion (string Detalle)
		{
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Descripcion = "";

				if (Detalle.IndexOf ("|") > 0) {

					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Descripcion = data [1].ToString ();

				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM TBT_REGIONES WHERE ID = @ID";
				string[] valores = { Codigo };
				string[] param = { "@ID"};
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE TBT_REGIONES SET REG_NOMBRE = @REG_NOMBRE WHERE ID = @ID";

					string[] valor = { Descripcion, Codigo };
					string[] par = { "@REG_NOMBRE", "@ID" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaRegion if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO TBT_REGIONES (ID, REG_NOMBRE ) VALUES (@ID, @REG_NOMBRE)";
					string[] par = { "@REG_NOMBRE", "@ID" };
					string[] valor = { Descripcion, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaRegion else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaRegion exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Upserts a planning entry from "id|cliente|fecha|tecnico|estado|empresa", keyed by the
		/// first field. DIRECCION is never written here.
		/// </summary>
		public void InsertaPlanificacion (string Detalle)
		{
			
			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string Codigo = "", Cliente = "", Fecha = "", Tecnico = "", Estado = "", Empresa = "";

				// Reads six fields by index. A payload with fewer fields throws and is logged
				// without changing WTC_PLANIFICACION.
				if (Detalle.IndexOf ("|") > 0) {
					var data = Detalle.Split ('|');
					Codigo = data [0].ToString ();
					Cliente = data [1].ToString ();
					Fecha = data [2].ToString ();
					Tecnico = data [3].ToString ();
					Estado = data [4].ToString ();
					Empresa = data [5].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM WTC_PLANIFICACION WHERE ID = @ID";
				string[] valores = { Codigo };
				string[] param = { "@ID"};
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null && datairow.Rows.Count > 0) {
					string Query = "UPDATE WTC_PLANIFICACION SET " +
						"CLIENTE = @Cliente, FECHA = @Fecha, TECNICO = @Tecnico, ESTADO = @Estado, EMPRESA = @Empresa " +
						"WHERE ID = @ID";
					
					string[] valor = { Cliente, Fecha, Tecnico, Estado, Empresa, Codigo };
					string[] par = {  "@Cliente", "@Fecha",
									  "@Tecnico", "@Estado", "@Empresa",
							          "@ID" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaPlanificacion if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_PLANIFICACION (ID, CLIENTE, FECHA, " +
						"TECNICO, ESTADO, EMPRESA ) " +
						"VALUES (@ID, @Cliente, @Fecha, @Tecnico, @Estado, @Empresa)";
					
					string[] par = { "@Cliente", "@Fecha",
						"@Tecnico", "@Estado", "@Empresa",
						"@ID" };

					string[] valor = { Cliente, Fecha, Tecnico, Estado, Empresa, Codigo };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaPlanificacion else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaPlanificacion exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

		/// <summary>
		/// Reads "id|descripcion|bd" for WTC_CLIENTES. The first field goes into the INTEGER
		/// PRIMARY KEY ID.
		/// </summary>
		public void InsertaClientes (string Detalle)
		{

			SqliteConnection sql = Fun.OpenConection (BaseName);

			try {

				string ID = "", Descripcion = "", BD = "";

				if (Detalle.IndexOf ("|") > 0) {
					var data = Detalle.Split ('|');
					ID = data [0].ToString ();
					Descripcion = data [1].ToString ();
					BD = data [2].ToString ();
				}

				// Verificar que el dato para cod exista. Sino, insertar

				string query = "SELECT * FROM WTC_CLIENTES WHERE ID = @ID";
				string[] valores = { ID };
				string[] param = { "@ID" };
				DataTable datairow = new DataTable ();
				datairow = Fun.ExecuteCommandReturn (sql, query, param, valores);

				if (datairow != null) {
					string Query = "UPDATE WTC_CLIENTES SET Descripcion  = @Descripcion WHERE ID = @ID";

					string[] valor = { Descripcion, ID, BD };
					string[] par = { "@Descripcion", "@ID", "@BD" };
					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaClientes if", retorno.ToString ());

				} else {
					string Query = "INSERT INTO WTC_CLIENTES (ID, Descripcion, BD ) VALUES (@ID, @Descripcion, @BD)";
					string[] par = { "@Descripcion", "@ID", "@BD" };
					string[] valor = { Descripcion, ID, BD };

					bool retorno = Fun.ExecuteCommandNonReturn (sql, Query, par, valor);
					Log.Error ("InsertaClientes else", retorno.ToString ());
				}

			} catch (System.Exception err) {
				string Errores = err.Message.ToString ();
				Log.Error ("InsertaClientes exception", Errores);
			} finally {

				Fun.CloseConection (sql);

			}
		}

	}
}
