/*
 * Keeps a local SQLite store with fixed SQL text. CreaTablas builds the schema and seeds the
 * lookup rows, and each other database method runs one insert, update, delete or select through a
 * FunctionSqLite helper that it creates for that call. Callers pass an open connection, an array
 * of parameter names and an array of values, and these go unchanged to the helper, so the names
 * must be spelled like the placeholders in the chosen statement. Each database method catches its
 * own exceptions and logs an error code through LogInterno; methods that return a bool then report
 * false. InsertaData and UpdateData pick their statement from the table name they are given.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using LogLibreria;
using System.Linq;

namespace ParserSQL
{
	/// <summary>
	/// Holds no per-call state: every method takes the connection as an argument and builds its SQL
	/// and helper locally, so calls on one instance do not depend on each other.
	/// </summary>
	public class Retail
	{
		/// <summary>
		/// Created once, when the type is first used, and shared by every Retail instance.
		/// </summary>
		private static FuncionesSQLiteParser Fun = new FuncionesSQLiteParser();
		private string BaseName = "GPS_MOBILE";

		public Retail()
		{
		}

		/// <summary>
		/// Runs each CREATE TABLE IF NOT EXISTS in turn, so calling it on an existing database
		/// leaves existing tables as they are, then seeds WTC_CODIGOS, WTC_EMPRESA and
		/// WTC_PARENTESCO. An exception in any CREATE step jumps to the catch and skips all the
		/// steps after it, including every seed row.
		/// </summary>
		public void CreaTablas (Mono.Data.Sqlite.SqliteConnection sql)
		{
			try 
			{
				// One helper serves all the CREATE statements below; the seed rows do not use it,
				// because InsertaDatosGenericos builds its own.
				var mFunction = new FunctionSqLite();
				string sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_CODIGOS (Codigo INTEGER PRIMARY KEY, Descripcion ntext)";
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);				
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_UltimaAcciones (txtNumInformeTecnico ntext,spnEmpresa ntext,spnSolucion ntext,spnRegion ntext,spnCliente ntext,rbRecamTecnologico ntext,rbDesintalacion ntext,rbMantenimiento ntext,rbReinstalacion ntext,rbInstalacion ntext,rgTipoTrabajo ntext,txtComuna ntext,txtDireccion ntext,txtPatente ntext,txtNumMovil ntext,txtMarca ntext,txtModelo ntext,txtYear ntext,txtIdGpsIN ntext,txtSimIN ntext,txtSimIN2 ntext,txtIdGpsOUT ntext,txtSimOUT ntext,txtSimOUT2 ntext,txtObservaciones ntext,txtNombreFirma ntext,txtRutFirma ntext,txtCargoFirma ntext,txtObservacionesFinalCliente ntext,txtSkyWave ntext,txtCan ntext,txtOjo  ntext,txtHorometro ntext,txtPnd200 ntext,txtCodBarra ntext,txtFatiga ntext,txtIbutton ntext,txt2D ntext,txtCorteCombustible ntext,txtPanico ntext,txtPuertas ntext,txtTemperatura ntext,txtBuzzer ntext,txtSensorGiro ntext,txtSensorTolva ntext,txtAperturaPuerta ntext )";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_PARENTESCO (Codigo INTEGER PRIMARY KEY, Descripcion ntext)";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS TBT_OUT(ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, OUT_Codigo ntext, OUT_Contenido ntext, OUT_Enviado bit)";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS TBT_Imagenes(ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Path ntext, OUT_Enviado bit)";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				// nro_guia is a text primary key here, and the insert and update methods further
				// down that target WTC_DESPACHOS match their rows on this column.
				sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_DESPACHOS (nro_guia ntext PRIMARY KEY, TipoTarea ntext, AFI ntext, Cod_tec ntext, Horometro ntext, Operador ntext, Repuestos ntext, Falla ntext, NumReclamo ntext, Causa ntext, Medida ntext,DañosCliente ntext, Observaciones ntext, Impacto ntext, Evaluacion int, Sucursal ntext,NombreFirma ntext, CargoFirma ntext, SinFirma bit, Lubricacion int, Desgaste int, Neumatico int, Cliente ntext, Modelo ntext, Hhs int, Fecha ntext, NumIVT int, NumPPT int, Faena ntext, UltimaMP ntext, MP ntext, latitud ntext, longitud ntext,   Estado int )";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_SEGURIDAD(Codigo int PRIMARY KEY, Pregunta ntext, Tipo ntext)";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				
				sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_EMPRESA (ID INTEGER PRIMARY KEY, DESCRIPCION NTEXT)";				
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);								
				//INSERTAR DATOS
				string[] parametros = new string[]{"@Codigo", "@Descrpicion"};
				
				// Each seed row goes through InsertaDatosGenericos, which catches and logs its own
				// exceptions, so one failing row neither stops the rows after it nor reaches this
				// method's catch.
				InsertaDatosGenericos(sql, new string[]{"1", "No hay moradores"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"2", "Problemas de embalaje"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"3", "Pedido entregado"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"4", "Rechazo Total"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"98", "Sin Estado"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"99", "Entrega Total"}, parametros, "WTC_CODIGOS");								
				//Por si hay cambio en el orden de la tabla las ID no se cambian, se mantienen
				InsertaDatosGenericos(sql, new string[]{"11", "Buena"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"12", "Regular"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"13", "Mala"}, parametros, "WTC_CODIGOS");								
				
				InsertaDatosGenericos(sql, new string[]{"21", "No Aplica"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"22", "Buena"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"23", "Regular"}, parametros, "WTC_CODIGOS");				
				
				InsertaDatosGenericos(sql, new string[]{"24", "Mala"}, parametros, "WTC_CODIGOS");								
				
				// WTC_EMPRESA names its key column ID, not Codigo; InsertaDatosGenericos switches
				// the column name for this table, and the parameter stays @Codigo.
				InsertaDatosGenericos(sql, new string[]{"1", "ELDELIO"}, parametros, "WTC_EMPRESA");								
				
				InsertaDatosGenericos(sql, new string[]{"2", "SYRANOR"}, parametros, "WTC_EMPRESA");								
				
				InsertaDatosGenericos(sql, new string[]{"1", "Tio"}, parametros, "WTC_PARENTESCO");								
				
				InsertaDatosGenericos(sql, new string[]{"2", "Abuelo"}, parametros, "WTC_PARENTESCO");								
				
				InsertaDatosGenericos(sql, new string[]{"3", "Vecino"}, parametros, "WTC_PARENTESCO");								
				
				InsertaDatosGenericos(sql, new string[]{"4", "Portero"}, parametros, "WTC_PARENTESCO");								
				
				InsertaDatosGenericos(sql, new string[]{"5", "Primo"}, parametros, "WTC_PARENTESCO");								
				
				InsertaDatosGenericos(sql, new string[]{"99", "Cliente"}, parametros, "WTC_PARENTESCO");
			} catch (Exception ex) {
				// Logs one generic code whatever the failing step was, and the method returns
				// normally, so a caller cannot tell that the schema is incomplete.
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				ex.Message.ToString();
			}
		}		
		
		/// <summary>
		/// Creates only WTC_CODIGOS, with the same definition that CreaTablas uses, and inserts no
		/// rows. On an existing table the IF NOT EXISTS clause makes the call change nothing.
		/// </summary>
		public void CrearWtcCodigos(Mono.Data.Sqlite.SqliteConnection sql)
		{
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "CREATE TABLE IF NOT EXISTS WTC_CODIGOS (Codigo INTEGER PRIMARY KEY, Descripcion ntext)";
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);
			} catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				ex.Message.ToString();
			}
		}
		
		/// <summary>
		/// Inserts one row and returns nothing. A failure is only logged, so callers such as
		/// CreaTablas carry on whatever happens.
		/// </summary>
		public void InsertaDatosGenericos(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param, String tabla)
		{
			try 
			{
				var mFunction = new FunctionSqLite();
				
				// Any table other than WTC_DESPACHOS gets a two-column code and description
				// insert. For example, tabla "WTC_PARENTESCO" produces INSERT INTO WTC_PARENTESCO
				// (Codigo, Descripcion) VALUES (@Codigo,@Descrpicion).
				if (tabla != "WTC_DESPACHOS") {
					// The table name is joined into the SQL text as given, while the values travel
					// as parameters. Only WTC_EMPRESA gets the ID column; every other name gets
					// Codigo.
					string datos = "INSERT INTO " + tabla + " (" + (tabla == "WTC_EMPRESA" ? "ID" : "Codigo") + ", Descripcion) VALUES (@Codigo,@Descrpicion)";
					
					mFunction.ExecuteCommandNonReturn(sql, datos, param, valores);					
				} else {
					
					// This branch uses eight placeholders, so for WTC_DESPACHOS the param array
					// has to carry these eight names instead of the two code and description
					// names.
					string sqlReplace = "INSERT INTO WTC_DESPACHOS (nro_guia, AFI, Direccion, FechaAtencion, TipoTarea,Comentarios, Ingresado, Estado) VALUES (@guia, @afi, @Direccion, @fechaAtencion,@tipoTarea, @comentarios, @ingresado, @estado)";
					
					mFunction.ExecuteCommandNonReturn(sql, sqlReplace, param, valores);					
				}
			} catch {
				// A bare catch, so the exception itself is dropped; only the fixed error code is
				// logged.
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				
			}
		}
		
		/// <summary>
		/// Dispatches on tabla and, for two of the branches, on Codigo. For TBT_OUT, Codigo is the
		/// value stored in OUT_Codigo, with "Gui" when the caller omits it. For WTC_UltimaAcciones
		/// it must be exactly "UPDATE" or "INSERT". Any other combination, such as
		/// WTC_UltimaAcciones with the default "Gui", falls to the final else and returns false
		/// without running anything.
		/// </summary>
		public bool InsertaData(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param, String tabla, String Codigo = "Gui")
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();				
				
				// TBT_LOGIN is routed through the same two-column code and description statement
				// as the lookup tables; its full login row is written by InsertaTBTLogin instead.
				if ((tabla == "WTC_CODIGOS") || (tabla == "WTC_PARENTESCO") || (tabla == "TBT_LOGIN")) {
					
					string sqlReplace = "INSERT INTO " + tabla + " (Codigo, Descripcion) VALUES (@Codigo,@Descrpicion)";
					
					Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);					
				} else if (tabla == "WTC_DESPACHOS") {
					
					// Writes eight delivery fields keyed by nro_guia. UpdateData changes the same
					// fields later for an existing guia.
					string sqlReplace = "INSERT INTO WTC_DESPACHOS (nro_guia, DESP_FECHAHORA, Ingresado, Estado, latitud, longitud, AccionFalla, Medidas) VALUES (@nro_guia, @DESP_FECHAHORA ,@ingresado, @estado, @latitud, @longitud, @accionFalla, @medidas)";
					
					Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
					
				} else if (tabla == "TBT_OUT") {
					
					// ahora genera el contendido
					var contenido = ParseTBT_OUT(valores);
					
					// In this branch the caller's param array is not used: the values are
					// collapsed into one text column, and the method builds its own three
					// parameter names.
					string sqlReplace = "INSERT INTO TBT_OUT (OUT_Codigo, OUT_Contenido, OUT_Enviado) VALUES (@Codigo, @Contenido, @Enviado)";
					
					string[] parametros = new string[]{"@Codigo", "@Contenido", "@Enviado"};
					
					// OUT_Enviado always starts as "0" for a new TBT_OUT row. With valores
					// {"A","B"} and the default Codigo, the stored row is ("Gui", "A|B|", "0").
					string[] datos = new string[]{Codigo, contenido, "0"};
					
					Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, parametros, datos);	
					
				} else if ((tabla == "WTC_UltimaAcciones") && (Codigo == "UPDATE")) {
					
					// Overwrites every column of the row whose txtNumInformeTecnico matches,
					// except that key column itself. Each parameter is the column name with @STR
					// in front, for example spnEmpresa with @STRspnEmpresa.
					string sqlReplace = "UPDATE WTC_UltimaAcciones SET spnEmpresa                       = @STRspnEmpresa,spnSolucion                     = @STRspnSolucion ,spnRegion                       = @STRspnRegion,spnCliente                      = @STRspnCliente,rbRecamTecnologico              = @STRrbRecamTecnologico,rbDesintalacion                 = @STRrbDesintalacion,rbMantenimiento                 = @STRrbMantenimiento,rbReinstalacion                 = @STRrbReinstalacion,rbInstalacion                   = @STRrbInstalacion,rgTipoTrabajo                   = @STRrgTipoTrabajo,txtComuna                       = @STRtxtComuna,txtDireccion                    = @STRtxtDireccion,txtPatente                      = @STRtxtPatente,txtNumMovil                     = @STRtxtNumMovil,txtMarca                        = @STRtxtMarca,txtModelo                       = @STRtxtModelo,txtYear                         = @STRtxtYear,txtIdGpsIN                      = @STRtxtIdGpsIN,txtSimIN                        = @STRtxtSimIN,txtSimIN2                       = @STRtxtSimIN2,txtIdGpsOUT                     = @STRtxtIdGpsOUT,txtSimOUT                       = @STRtxtSimOUT,txtSimOUT2                      = @STRtxtSimOUT2,txtObservaciones                = @STRtxtObservaciones,txtNombreFirma                  = @STRtxtNombreFirma,txtRutFirma                     = @STRtxtRutFirma,txtCargoFirma                   = @STRtxtCargoFirma,txtObservacionesFinalCliente    = @STRtxtObservacionesFinalCliente,txtSkyWave                      = @STRtxtSkyWave,txtCan                          = @STRtxtCan,txtOjo                          = @STRtxtOjo,txtHorometro                    = @STRtxtHorometro,txtPnd200                       = @STRtxtPnd200,txtCodBarra                     = @STRtxtCodBarra,txtFatiga                       = @STRtxtFatiga,txtIbutton                      = @STRtxtIbutton,txt2D                           = @STRtxt2D,txtCorteCombustible             = @STRtxtCorteCombustible,txtPanico                       = @STRtxtPanico,txtPuertas                      = @STRtxtPuertas,txtTemperatura                  = @STRtxtTemperatura,txtBuzzer                       = @STRtxtBuzzer,txtSensorGiro                   = @STRtxtSensorGiro,txtSensorTolva                  = @STRtxtSensorTolva,txtAperturaPuerta               = @STRtxtAperturaPuerta  WHERE txtNumInformeTecnico = @STRtxtNumInformeTecnico";
					
					Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);					
				} else if ((tabla == "WTC_UltimaAcciones") && (Codigo == "INSERT")) {
					
					// Inserts every column that CreaTablas defines for WTC_UltimaAcciones, with
					// the same @STR-prefixed names as the UPDATE branch, so one param array can
					// serve both branches.
					string sqlReplace = " INSERT INTO WTC_UltimaAcciones( txtNumInformeTecnico,spnEmpresa ,spnSolucion ,spnRegion ,spnCliente ,rbRecamTecnologico ,rbDesintalacion ,rbMantenimiento ,rbReinstalacion ,rbInstalacion,rgTipoTrabajo,txtComuna,txtDireccion,txtPatente,txtNumMovil,txtMarca,txtModelo,txtYear,txtIdGpsIN,txtSimIN,txtSimIN2,txtIdGpsOUT,txtSimOUT,txtSimOUT2,txtObservaciones,txtNombreFirma,txtRutFirma,txtCargoFirma,txtObservacionesFinalCliente,txtSkyWave,txtCan,txtOjo,txtHorometro,txtPnd200,txtCodBarra,txtFatiga,txtIbutton,txt2D,txtCorteCombustible ,txtPanico,txtPuertas,txtTemperatura,txtBuzzer,txtSensorGiro,txtSensorTolva,txtAperturaPuerta) VALUES( @STRtxtNumInformeTecnico,@STRspnEmpresa,@STRspnSolucion ,@STRspnRegion,@STRspnCliente,@STRrbRecamTecnologico,@STRrbDesintalacion,@STRrbMantenimiento,@STRrbReinstalacion,@STRrbInstalacion,@STRrgTipoTrabajo,@STRtxtComuna,@STRtxtDireccion,@STRtxtPatente,@STRtxtNumMovil,@STRtxtMarca,@STRtxtModelo,@STRtxtYear,@STRtxtIdGpsIN,@STRtxtSimIN,@STRtxtSimIN2,@STRtxtIdGpsOUT,@STRtxtSimOUT,@STRtxtSimOUT2,@STRtxtObservaciones,@STRtxtNombreFirma,@STRtxtRutFirma,@STRtxtCargoFirma,@STRtxtObservacionesFinalCliente,@STRtxtSkyWave,@STRtxtCan,@STRtxtOjo,@STRtxtHorometro,@STRtxtPnd200,@STRtxtCodBarra,@STRtxtFatiga,@STRtxtIbutton,@STRtxt2D,@STRtxtCorteCombustible,@STRtxtPanico,@STRtxtPuertas,@STRtxtTemperatura,@STRtxtBuzzer,@STRtxtSensorGiro,@STRtxtSensorTolva,@STRtxtAperturaPuerta)";
					
					Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				} else {
					
					Results = false;
				}
				
			} catch (Exception ex) {
				// Both an exception inside any branch and a helper failure end as false, so a
				// false result does not tell the caller which of the two happened.
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Writes one login record with six named parameters, which the caller supplies in param.
		/// UpdateData's TBT_LOGIN branch later rewrites this row, matching it on Mov_codigo.
		/// </summary>
		public bool InsertaTBTLogin(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool sqlReplace_Results;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO TBT_LOGIN (Mov_codigo, Login_Fecha, Login_Password, Login_IDTablet, Login_Version, Login_IDUsuario) VALUES (@Mov_codigo,@Login_Fecha,@Login_Password,@Login_IDTablet,@Login_Version,@Login_IDUsuario)";
				
				sqlReplace_Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				sqlReplace_Results = false;
			}
			
			return sqlReplace_Results;
		}
		
		/// <summary>
		/// First step of the image queue: it records a path with a Procesado value.
		/// UpdateImgsNoEnviadas then marks a row by ID, and DelImgsNoEnviadas removes the marked
		/// rows, so the calls must run in that order for a row to be cleared.
		/// </summary>
		public bool InsertaImgsNoEnviadas(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool sqlReplace_Results;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO TBT_Imagenes (Path, Procesado) VALUES (@Path,@Procesado)";
				
				sqlReplace_Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				sqlReplace_Results = false;
			}
			
			return sqlReplace_Results;
		}
		
		public bool UpdateImgsNoEnviadas(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool sqlReplace_Results;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "UPDATE TBT_Imagenes SET Procesado = 1 WHERE ID = @Id";
				
				sqlReplace_Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				sqlReplace_Results = false;
			}
			
			return sqlReplace_Results;
		}
		
		public bool UpdateFacturaDescuento(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool sqlReplace_Results;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "UPDATE WTC_DESPACHOS SET Descuento = @descuento WHERE nro_guia = @nro_guia";
				
				sqlReplace_Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				sqlReplace_Results = false;
			}
			
			return sqlReplace_Results;
		}
		
		//Borrar Imagenes ya Enviadas
		public void DelImgsNoEnviadas(Mono.Data.Sqlite.SqliteConnection sql)
		{
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "DELETE FROM TBT_Imagenes WHERE Procesado = 1";
				
				mFunction.ExecuteCommandNonReturn(sql, sqlReplace);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				
			}
			
		}
		
		//Borrar Cobros
		public void DeleteCobros(Mono.Data.Sqlite.SqliteConnection sql, string[] values, string[] param)
		{
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "DELETE FROM WTC_COBROS WHERE nro_guia = @nro_guia";
				
				mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, values);
				
			} 
			
			catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				
			}
			
		}
		
		/// <summary>
		/// Appends a "|" after every element, the last one too: {"A","B","C"} gives "A|B|C|" and an
		/// empty array gives "". A null element throws when ToString is called on it; inside
		/// InsertaData that exception is caught and the call returns false.
		/// </summary>
		public string ParseTBT_OUT(string[] valores)
		{
			string resultado = "";
			
			// Count() is the LINQ extension, the reason for the System.Linq import; on an array it
			// counts the same elements as Length.
			for (int i = 0; i <= valores.Count() - 1; i++) {
				resultado += valores[i].ToString() + "|";
			}
			
			return resultado;
		}
		
		//PROCESO ACTUALIZACION
		public bool UpdateData(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param, String tabla)
		{
			bool Results = false;
			string sqlReplace = "";
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				if (tabla == "WTC_DESPACHOS") {
					
					// Changes the same delivery fields that InsertaData writes for WTC_DESPACHOS,
					// so a guia inserted there can be updated here with the same parameter names.
					sqlReplace = "UPDATE WTC_DESPACHOS SET DESP_FECHAHORA = @DESP_FECHAHORA,estado = @estado,AccionFalla = @accionFalla,latitud = @latitud,longitud = @longitud,Ingresado = @ingresado,Medidas =@medidas WHERE nro_guia = @nro_guia";
					
				} else if (tabla == "TBT_LOGIN") {
					
					sqlReplace = "UPDATE TBT_LOGIN SET Login_Fecha = @Login_Fecha,Login_Password = @Login_Password,Login_IDTablet = @Login_IDTablet,Login_Version = @Login_Version,Login_IDUsuario = @Login_IDUsuario,Login_cliente = @Login_cliente WHERE Mov_codigo = @Mov_codigo";
					
				} 
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch (Exception ex) {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			return Results;
		}
		
		//ACTUALIZA ITEM
		public bool UpdateItem(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();				
				string sqlReplace = "UPDATE WTC_ITEMS SET Rechazo = @rechazo,Descuento = @descuento WHERE nro_guia = @nro_guia AND Cod_producto = @cod_producto";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		
		/// <summary>
		/// Adds one payment row for a guia; DeleteCobros removes all payments for that guia.
		/// Nothing here prevents two rows for the same guia.
		/// </summary>
		public bool InsertCobro(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO WTC_COBROS (nro_guia, Descripcion, TipoPago, Cod_TipoPago, Importe)" + "VALUES (@nro_guia, @Descripcion, @tipoPago, @Cod_TipoPago, @Importe)";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Links one Trabajo, Causa and Medida triple to a guia through nro_guia.
		/// </summary>
		public bool InsertTrabajoParametrizado(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO TrabajosParametrizados (Trabajo, Causa, Medida, nro_guia)" + "VALUES (@Trabajo, @Causa, @Medida, @nro_guia)";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Records one lubricant line against an order number (ot_numero). The same five fields
		/// plus two serial numbers are used for spare parts in InsertRepuestos.
		/// </summary>
		public bool InsertLubricantes(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO TBT_SK_LUBRICANTES(codigo, descripcion, cantidad, ot_numero, UM) " + "VALUES (@codigo, @descripcion, @cantidad, @ot_numero, @UM)";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// SerieAntiguo and SerieNuevo are set at insert time here, and updateRepuestos can change
		/// them later together with INSTALADO.
		/// </summary>
		public bool InsertRepuestos(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "INSERT INTO TBT_SK_REPUESTOS(codigo, descripcion, cantidad, ot_numero, UM, SerieAntiguo, SerieNuevo) " + "VALUES(@codigo, @descripcion, @cantidad, @ot_numero, @UM, @SerieAntiguo, @SerieNuevo)";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		public bool UpdateSecuency(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET Secuencia = @Secuencia WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Marks a guia as received by setting estado and Fecha_recibido in a single statement, so
		/// both change together or neither does.
		/// </summary>
		public bool UpdateRecibeGuia(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET estado = @estado, Fecha_recibido = @fechaRecibido WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Runs the same Secuencia update as the overload above, and returns its result the same
		/// way.
		/// </summary>
		public bool UpdateSecuency(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param, bool updateTbTOut)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET Secuencia = @Secuencia WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch {
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Changes only the coordinates of one guia, unlike UpdateData, which also rewrites its
		/// date, state and other fields.
		/// </summary>
		public bool UpdateLatLng(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET latitud = @latitud,longitud = @longitud WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		public bool UpdateDescuento(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET Descuento = @Descuento WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Logs its own code, ERROR_InsertaTBTSeguridad, instead of the generic table-creation code
		/// that most methods here use.
		/// </summary>
		public bool InsertaTBTSeguridad(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				//se ejecuta el stmt de insercion
				string sqlReplace = "INSERT INTO TBT_SEGURIDAD(AFI, Riesgo, Medida, Grupo1, Grupo2, Fecha)" + "VALUES(@AFI,@Riesgo,@Medida,@Grupo1,@Grupo2,@Fecha)";
				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlReplace, param, values);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_InsertaTBTSeguridad);
				bResult = false;
			}
			
			return bResult;
		}
		
		public bool InsertaTBTHorometro(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "INSERT INTO WTC_DESPACHOS(nro_guia, TipoTarea, AFI, Cod_tec, Horometro, Operador, DañosCliente, Observaciones, NombreFirma, CargoFirma, SinFirma, Lubricacion, Desgaste, Neumatico, latitud, longitud, Fecha) " + "VALUES (@nro_guia, @TipoTarea, @AFI, @Cod_tec, @Horometro, @Operador, @DañosCliente, @Observaciones, @NombreFirma, @CargoFirma, @SinFirma, @Lubricacion, @Desgaste, @Neumatico, @Lat, @Lon, @Fecha)";
				
				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlReplace, param, values);
				
			} catch {
				new LogInterno().ingresarError(Errores.GPS_ERROR_INSERTA_HOROMETRO);
				bResult = false;
			}
			
			return bResult;
		}
		
		/// <summary>
		/// The lowercase table name refers to WTC_DESPACHOS, since SQLite matches table names
		/// without regard to case. Failures are logged under GPS_ERROR_INSERTA_MANTENCION.
		/// </summary>
		public bool InsertaTBTMantencion(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "Insert into wtc_despachos(nro_guia, AFI, TipoTarea, Cod_tec, Horometro, Operador, Observaciones, DañosCliente, NombreFirma, CargoFirma, Lubricacion, Desgaste, Neumatico, Evaluacion, SinFirma, Fecha, Cliente, Modelo, Hhs, UltimaMP, MP, NumPPT, Impacto, latitud, longitud)" + "VALUES (@nro_guia, @AFI, @TipoTarea, @Cod_tec, @Horometro, @Operador, @Observaciones, @DañosCliente, @NombreFirma, @CargoFirma, @Lubricacion, @Desgaste, @Neumatico, @Evaluacion, @SinFirma, @Fecha, @Cliente, @Modelo, @Hhs, @UltimaMP, @MP, @NumPPT, @Impacto, @latitud, @longitud)";
				
				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlReplace, param, values);
				
			} catch {
				new LogInterno().ingresarError(Errores.GPS_ERROR_INSERTA_MANTENCION);
				bResult = false;
			}
			
			return bResult;
		}
		
		/// <summary>
		/// Rewrites the maintenance fields of an existing WTC_DESPACHOS row matched on nro_guia.
		/// NumPPT, which InsertaTBTMantencion sets, is not in this SET list and keeps its inserted
		/// value.
		/// </summary>
		public bool UpdateMantencionPreventiva(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE WTC_DESPACHOS SET AFI = @AFI,Horometro = @Horometro,Operador = @Operador,Observaciones = @Observaciones,DañosCliente = @DañosCliente,NombreFirma = @NombreFirma,CargoFirma = @CargoFirma,Lubricacion = @Lubricacion,Desgaste = @Desgaste,Neumatico = @Neumatico,Evaluacion = @Evaluacion,SinFirma = @SinFirma,Fecha = @Fecha,Cliente = @Cliente,Modelo = @Modelo,Hhs = @Hhs,UltimaMP = @UltimaMP,MP = @MP,Impacto = @Impacto,Cod_tec = @Cod_tec,TipoTarea = @TipoTarea,latitud = @latitud,longitud = @longitud WHERE nro_guia = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// The widest insert into WTC_DESPACHOS here, covering claim, IVT and PPT numbers as well
		/// as failure fields. It logs GPS_ERROR_INSERTA_MANTENCION on failure, the same code as
		/// InsertaTBTMantencion.
		/// </summary>
		public bool InsertaIVT(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "INSERT INTO WTC_DESPACHOS(nro_guia, Cliente, AFI, Modelo, Hhs, Fecha, Horometro, NumReclamo, NumIVT, NumPPT, Sucursal, Faena, UltimaMP, MP, Operador, Repuestos, Falla, Causa, Medida, DañosCliente, Observaciones, Impacto, NombreFirma, CargoFirma, SinFirma, Lubricacion, Desgaste, Neumatico, Evaluacion, Cod_tec, latitud, longitud) " + "VALUES (@nro_guia, @Cliente, @AFI, @Modelo, @Hhs, @Fecha, @Horometro, @NumReclamo, @NumIVT, @NumPPT, @Sucursal, @Faena, @UltimaMP, @MP, @Operador, @Repuestos, @Falla, @Causa, @Medida, @DañosCliente, @Observaciones, @Impacto, @NombreFirma, @CargoFirma, @SinFirma, @Lubricacion, @Desgaste, @Neumatico, @Evaluacion, @Cod_tec, @latitud, @longitud)";
				
				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlReplace, param, values);
				
			} catch {
				new LogInterno().ingresarError(Errores.GPS_ERROR_INSERTA_MANTENCION);
				bResult = false;
			}
			
			return bResult;
		}
		
		public bool UpdateIVT(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_VISITA_TERRENO SET equip_Horometro = @HorometroReal, equip_Odometro = @OdometroReal, equip_Mastil = @Mastil, equip_AlturaMastil = @AlturaMastil, equip_SerieMastil = @SerieMastil, chq_observaciones = @ObservacionesAdicionales, info_Matris = @TarjetaMatris, info_TechTool = @TarjetaTechTool, info_Assist = @Assist, info_CantidadAceite = @MuestraAceite, info_CantidadCombustible = @MuestraCombustible, info_CheckList = @CheckList, info_Fotos = @Fotos, falla_Cliente = @DescripcionCliente, falla_Evaluacion = @EvaluacionFalla, falla_Trabajos = @TrabajosRealizados, falla_Observaciones = @Observaciones, chq_Aspecto = @chq_Aspecto, chq_Pintura = @chq_Pintura, chq_Neumaticos = @chq_Neumaticos, chq_Rodado = @chq_Rodado, chq_Desgaste = @chq_Desgaste, chq_Accesorios = @chq_Accesorios, chq_Lubricacion = @chq_Lubricacion, imp_Pregunta1 = @imp_Pregunta1, imp_Pregunta2 = @imp_Pregunta2, imp_Pregunta3 = @imp_Pregunta3, fin_Nombre = @NombreFirma, fin_Rut = @RutFirma, fin_Cargo = @CargoFirma,fin_observaciones = @fin_observaciones, ot_Estado = @Estado,ot_Fechafin = @FechaFin,serv_Tipo = @tipoServicio,serv_Grupo = @grupoServico, serv_ambiente = @Ambiente, serv_aplicacion = @Aplicacion, serv_Subgrupo = @subGrupoServicio  WHERE ot_Numero = @ot_Numero";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Adds one check-in row. UpdateCheckin later finds check-in rows by AFI, not by a row key.
		/// </summary>
		public bool InsertaCheckin(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;

			try
			{
				var mFunction = new FunctionSqLite();

				string sqlStmt1 = "INSERT INTO WTC_Checkin(FechaHora, latitud, longitud, AFI, idMobile, estado) VALUES (@FechaHora, @latitud, @longitud, @AFI, @idMobile, @estado)";

				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlStmt1, param, values);
			}
			catch
			{
				new LogInterno().ingresarError(Errores.ERROR_INSERTA_TABLA_CHECKIN); 
				bResult = false;
			}

			return bResult;
		}
		
		/// <summary>
		/// The WHERE clause is on AFI only, so every check-in row with that AFI gets the new
		/// estado, position and FechaHora.
		/// </summary>
		public bool UpdateCheckin(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;

			try
			{
				FunctionSqLite mFunction = new FunctionSqLite();

				string sqlStmt = "UPDATE WTC_Checkin SET estado = @estado, latitud = @latitud, longitud = @longitud, FechaHora = @Fechahora where AFI = @AFI";

				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlStmt, param, values);

			}
			catch
			{
				new LogInterno().ingresarError(Errores.ERROR_INSERTA_TABLA_CHECKIN); 
				bResult = false;
			}

			return bResult;


		}

		/// <summary>
		/// Sends a SELECT through the same helper that the write methods use. What the returned
		/// boolean means for a query that reads rows is set inside ExecuteCommandBoolReturn, not
		/// here.
		/// </summary>
		public bool ConsultaOt(Mono.Data.Sqlite.SqliteConnection sqlConn, string[] values, string[] param)
		{
			bool bResult;
			try
			{
				var mFunction = new FunctionSqLite();

				string sqlStmt = "SELECT nro_guia FROM WTC_DESPACHOS WHERE nro_guia = @nro_guia";

				bResult = mFunction.ExecuteCommandBoolReturn(sqlConn, sqlStmt, param, values);

			}
			catch
			{
				new LogInterno().ingresarError(Errores.GPS_ERROR_INSERTA_MANTENCION);
				bResult = false;
			}
			return bResult;
		}
		
		public bool UpdateIVTSeguridad(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_VISITA_TERRENO SET ot_estado = @estado WHERE ot_numero = @nro_guia";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		
		
		/// <summary>
		/// Saves the same form fields as UpdateIVT but leaves ot_Estado and ot_Fechafin unchanged,
		/// so the order's state and end date stay as they were.
		/// </summary>
		public bool UpdatePausaIVT(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_VISITA_TERRENO SET equip_Horometro = @HorometroReal, equip_Odometro = @OdometroReal, equip_Mastil = @Mastil, equip_AlturaMastil = @AlturaMastil, equip_SerieMastil = @SerieMastil, chq_observaciones = @ObservacionesAdicionales, info_Matris = @TarjetaMatris, info_TechTool = @TarjetaTechTool, info_Assist = @Assist, info_CantidadAceite = @MuestraAceite, info_CantidadCombustible = @MuestraCombustible, info_CheckList = @CheckList, info_Fotos = @Fotos, falla_Cliente = @DescripcionCliente, falla_Evaluacion = @EvaluacionFalla, falla_Trabajos = @TrabajosRealizados, falla_Observaciones = @Observaciones, chq_Aspecto = @chq_Aspecto, chq_Pintura = @chq_Pintura, chq_Neumaticos = @chq_Neumaticos, chq_Rodado = @chq_Rodado, chq_Desgaste = @chq_Desgaste, chq_Accesorios = @chq_Accesorios, chq_Lubricacion = @chq_Lubricacion, imp_Pregunta1 = @imp_Pregunta1, imp_Pregunta2 = @imp_Pregunta2, imp_Pregunta3 = @imp_Pregunta3, fin_Nombre = @NombreFirma, fin_Rut = @RutFirma, fin_Cargo = @CargoFirma,fin_observaciones = @fin_observaciones, serv_Tipo = @tipoServicio, serv_Grupo = @grupoServico, serv_Subgrupo = @subGrupoServicio, serv_ambiente = @Ambiente,serv_aplicacion = @Aplicacion  WHERE ot_Numero = @ot_Numero";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Assigns an activity, matched on Codigo, to an order, stamping Fecha_ingreso and Activo.
		/// </summary>
		public bool UpdateACTIVIDAD(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_ACTIVIDADES SET ot_numero = @ot_numero, Fecha_ingreso = @Fecha_ingreso, Activo = @Activo  WHERE Codigo = @Codigo";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		public bool DesactivaActividad(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_ACTIVIDADES SET ot_numero = @ot_numero, Fecha_ingreso = @Fecha_ingreso, Activo = @Activo  WHERE Codigo = @Codigo";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		/// <summary>
		/// Matches on ot_numero and DESCRIPCION, so every part line of that order with the same
		/// description gets the same INSTALADO value and serial numbers.
		/// </summary>
		public bool updateRepuestos(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				
				string sqlReplace = "UPDATE TBT_SK_REPUESTOS SET INSTALADO = @instalado, SERIEANTIGUO = @serieAntigua, SERIENUEVO = @serieNueva  WHERE ot_numero = @OT_NUMERO AND DESCRIPCION = @descripcion ";
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		public bool UpdateVisita(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();
				string sqlReplace = "UPDATE WTC_VISITA_TECNICA SET    NOMBRE_CLIENTE = @Cliente , EMPRESA = @CodEmpresa , TIPO_SOLUCION = @CodSolucion , TIPO_TRABAJO = @tipoTrabajo , REGION = @CodRegion , COMUNA = @Comuna , DIRECCION = @Direccion , HORA_LLEGADA = @HoraLlegada , HORA_INICIO = @HoraInicio , HORA_FIN = @HoraFin , HORA_SALIDA = @HoraSalida , PATENTE = @Patente , NUM_MOVIL = @NumMovil , MARCA = @Marca , MODELO = @Modelo , AGE = @Year , IDGPS_ENTRANTE = @IdGpsIN , SIMCARD_ENTRANTE = @SimIN , SIMCARD2_ENTRANTE = @SimIN2 , IDGPS_SALIENTE = @IdGpsOUT , SIMCARD_SALIENTE = @SimOUT , SIMCARD2_SALIENTE = @SimOUT2 , SKYWAVE = @SkyWave  , CAN = @Can , OJO = @Ojo , HOROMETRO = @Horometro  , PND200 = @Pnd200  , CODIGO_BARRAS = @CodBarra , SENSOR_FATIGA = @Fatiga , ID_IBUTTON = @Ibutton , ID_2D = @id2D , CORTE_COMBUSTIBLE = @CorteCombustible , SENSOR_PANICO = @Panico , SENSOR_PUERTAS = @Puertas , SENSOR_TEMPERATURA = @Temperatura , BUZZER = @Buzzer , SENSOR_GIRO = @SensorGiro , SENSOR_TOLVA = @SensorTolva , APERTURA_PUERTA = @AperturaPuerta , INFORME_ESTADO = @Estado , RECEPTOR_NOMBRE = @NombreFirma , RECEPTOR_RUT = @RutFirma , RECEPTOR_CARGO = @CargoFirma  , OBSERVACIONES_FINALES = @ObservacionesFinalCliente  , LATITUD = @latitud , LONGITUD = @longitud , OBSERVACIONES = @Observaciones , FECHA_FIN = @fecha_fin  WHERE NUM_INFORME = @NumInformeTecnico";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
		
		public bool InsertaVisita(Mono.Data.Sqlite.SqliteConnection sql, string[] valores, string[] param)
		{
			bool Results = false;
			
			try 
			{
				var mFunction = new FunctionSqLite();

				string sqlReplace = "INSERT INTO WTC_VISITA_TECNICA (NUM_INFORME, NOMBRE_CLIENTE, EMPRESA, TIPO_SOLUCION, TIPO_TRABAJO, REGION, COMUNA, DIRECCION, HORA_LLEGADA, HORA_INICIO, HORA_FIN, HORA_SALIDA, PATENTE, NUM_MOVIL, MARCA, MODELO, AGE, IDGPS_ENTRANTE, SIMCARD_ENTRANTE, SIMCARD2_ENTRANTE, IDGPS_SALIENTE, SIMCARD_SALIENTE, SIMCARD2_SALIENTE, SKYWAVE, CAN, OJO, HOROMETRO, PND200, CODIGO_BARRAS, SENSOR_FATIGA, ID_IBUTTON, ID_2D, CORTE_COMBUSTIBLE, SENSOR_PANICO, SENSOR_PUERTAS, SENSOR_TEMPERATURA, BUZZER, SENSOR_GIRO, SENSOR_TOLVA, APERTURA_PUERTA, INFORME_ESTADO, RECEPTOR_NOMBRE, RECEPTOR_RUT, RECEPTOR_CARGO, OBSERVACIONES_FINALES, LATITUD, LONGITUD, OBSERVACIONES, FECHA_FIN) VALUES (@NumInformeTecnico, @Cliente, @CodEmpresa, @CodSolucion, @tipoTrabajo, @CodRegion, @Comuna, @Direccion, @HoraLlegada, @HoraInicio, @HoraFin, @HoraSalida, @Patente, @NumMovil, @Marca, @Modelo, @Year, @IdGpsIN, @SimIN, @SimIN2, @IdGpsOUT, @SimOUT, @SimOUT2, @SkyWave, @Can, @Ojo, @Horometro, @Pnd200, @CodBarra, @Fatiga, @Ibutton, @id2D, @CorteCombustible, @Panico, @Puertas, @Temperatura, @Buzzer, @SensorGiro, @SensorTolva, @AperturaPuerta, @Estado, @NombreFirma, @RutFirma, @CargoFirma, @ObservacionesFinalCliente, @latitud, @longitud, @Observaciones, @fecha_fin)";
				
				Results = mFunction.ExecuteCommandBoolReturn(sql, sqlReplace, param, valores);
				
			} catch 
			{
				new LogInterno().ingresarError(Errores.ERROR_CrearTablasBaseSQLite);
				Results = false;
			}
			
			return Results;
		}
	}

}
