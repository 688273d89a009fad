/*
 * Opens and works with SQLite database files kept in the user's personal folder, naming each file
 * after a given name with its dots removed and ".db3" added. The usual order is CreaTeBD to make
 * sure the file exists, then OpenConection for an open connection, then the ExecuteCommand methods
 * on that connection, then CloseConection. Each method catches its own exceptions, records a BBDD
 * error in the internal log and, except in the parameterized query method, writes to the Android
 * log. Failures come back as false or null rather than as exceptions.
 */
using System;
using System.Data;
using System.IO;

using Mono.Data.Sqlite;


namespace ParserSQL
{
	public class FuncionesSQLiteParser
	{
		public FuncionesSQLiteParser ()
		{
		}

		/* @SUMARY : Verificar si BD existe, caso contrario la crea
		 * 
		 * 
		 * */
		public bool CreaTeBD (string NombreBD)
		{
			try
			{
				// Every method builds the file name the same way: "GPS.MOBILE" becomes
				// "GPSMOBILE.db3".
				var DBName = NombreBD.Replace (".", "");

				var dbPath =  System.IO.Path.Combine (System.Environment.GetFolderPath (Environment.SpecialFolder.Personal), DBName + ".db3");
				//verificar archivo db
				var exists = File.Exists (dbPath);

				// An existing file is left untouched and still counts as success.
				if (exists == true) {
					return true;
				}

				// Makes an empty database file with no tables, so schema creation still has to run
				// through ExecuteCommandNonReturn.
				SqliteConnection.CreateFile (dbPath);



				return true;
			}
			catch (Exception e)
			{
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				String error=e.Message.ToString();
				Android.Util.Log.Error ("Parser CreaTeBD", error);

				return false;
			}
		}

		/* @SUMARY : Abre BD para su utilizacion y retorna el objeto de conexion
		 * 
		 * 
		 * */
		public SqliteConnection OpenConection (string NombreBD)
		{
			try
			{
				// Uses the same name rule as CreaTeBD, so a name must point at a file that
				// CreaTeBD made.
				var dbPath =  System.IO.Path.Combine (System.Environment.GetFolderPath (Environment.SpecialFolder.Personal), NombreBD.Replace (".", "") + ".db3");

				//verificar archivo db
				var exists = System.IO.File.Exists (dbPath);
				// A missing file gives null here instead of creating one, so callers have to check
				// for null before using the connection.
				if (exists == true) {
					// The connection is already open when returned, and the caller owns it until
					// it is handed to CloseConection.
					SqliteConnection Coneccion	= new SqliteConnection ("Data Source= " + dbPath);
					Coneccion.Open ();
					return Coneccion;
				} else {
					return null;
				}
			}catch(Exception ex){
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				string error=ex.StackTrace.ToString();
				Android.Util.Log.Error ("Parser open connection", error);
				return null;

			}
		}

		/* @SUMARY : Cerrar conexion con BD
		 * 
		 * 
		 * */
		public void CloseConection (SqliteConnection Coneccion)
		{
			try{
				// Only an open connection is closed and disposed; a connection in any other state
				// is left alone. A null argument throws here and is only logged.
				if (Coneccion.State == ConnectionState.Open) {

					Coneccion.Close();
					Coneccion.Dispose();
				}
			}
			catch(Exception e){
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				string error=e.Message.ToString();
				Android.Util.Log.Error ("Parser CloseConection", error);

			}
		}


		/* @SUMARY : Ejecutar comandos SQL no query
		 * 				Metodo para utilizar sin parametros
		 * 
		 * */

		public bool ExecuteCommandNonReturn (SqliteConnection Coneccion, String Comando)
		{
			try{
				using (SqliteCommand ConnectionTokenCommand = Coneccion.CreateCommand ()) {
					ConnectionTokenCommand.CommandText = Comando;
					// Prepare runs before any parameters exist, so the statement text is complete
					// at this point.
					ConnectionTokenCommand.Prepare ();
					ConnectionTokenCommand.ExecuteNonQuery ();
				}
				return true;

			} catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				String error=e.Message.ToString();
				Android.Util.Log.Error ("Parser ExecuteCommandNonReturn", error);

				return false;
			}
		}


		/* @SUMARY : Ejecutar comandos SQL no query
		 * 				Metodo para utilizar con parametros
		 * 
		 * */
		public bool ExecuteCommandNonReturn (SqliteConnection Coneccion, String Comando,string[] parametros,string[] valores)
		{
			try {
				// A mismatch between the name and value arrays returns false without writing any
				// log.
				if (parametros.Length != valores.Length) {
					return false;
				}
				using (SqliteCommand ConnectionTokenCommand = Coneccion.CreateCommand ()) {
					ConnectionTokenCommand.CommandText = Comando;
					ConnectionTokenCommand.Prepare ();
					for (int i = 0; i < parametros.Length; i++) {
						// Names and values are paired by index and each value is sent as text. A
						// null element throws on ToString, which makes the method return false.
						ConnectionTokenCommand.Parameters.AddWithValue (parametros [i].ToString (), valores [i].ToString ());
					}
					ConnectionTokenCommand.ExecuteNonQuery ();
				}

				return true;
			} catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				String error=e.Message.ToString();
				Android.Util.Log.Error ("Parser ExecuteCommandNonReturn", error);
				return false;
			}
		}


		/* @SUMARY : Ejecutar comandos SQL query de retorno
		 * 				Metodo para utilizar sin parametros
		 * 
		 * */
		public DataTable ExecuteCommandReturn (SqliteConnection Coneccion, String Comando)
		{
			try
			{


				DataTable MyDataTable = new DataTable ();

				using (SqliteCommand ConnectionTokenCommand = Coneccion.CreateCommand ()) {
					ConnectionTokenCommand.CommandText = Comando;

					ConnectionTokenCommand.Prepare ();

					SqliteDataReader ReturnData = ConnectionTokenCommand.ExecuteReader ();
					// Load reads the whole result set from the reader into the table.
					MyDataTable.Load (ReturnData);
				}

				// An empty result gives null, the same as a failure, so a query with no rows looks
				// the same to the caller as a broken one.
				if (MyDataTable.Rows.Count > 0) {
					return MyDataTable;
				} else {
					return null;
				}
			}
			catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				string error=e.Message.ToString();
				Android.Util.Log.Error ("Parser ExecuteCommandReturn", error);

				return null;
			}
		}

		/* @SUMARY : Ejecutar comandos SQL query de retorno
		 * 				Metodo para utilizar con parametros
		 * 
		 * */
		public DataTable ExecuteCommandReturn (SqliteConnection Coneccion, String Comando,String[] parametros,String[] valores)
		{
			try
			{
				// Equal lengths are required; otherwise the method returns null as if the query
				// had found no rows.
				if (parametros.Length == valores.Length)
				{
					DataTable MyDataTable = new DataTable ();
					using (SqliteCommand ConnectionTokenCommand = Coneccion.CreateCommand ()) {
						ConnectionTokenCommand.CommandText = Comando;

						ConnectionTokenCommand.Prepare ();
						for (int i = 0; i < parametros.Length; i++) {
							ConnectionTokenCommand.Parameters.AddWithValue (parametros [i].ToString (), valores [i].ToString ());
						}
						SqliteDataReader ReturnData = ConnectionTokenCommand.ExecuteReader ();
						MyDataTable.Load (ReturnData);

						if (MyDataTable.Rows.Count > 0) {
							return MyDataTable;
						} else {
							return null;
						}


					}

				}
				else
				{
					return null;
				}
			}
			catch (Exception) {
				// Unlike the other methods, this catch writes nothing to either log.
				return null;
			}

		}

	}



}
