/*
 * Holds a second set of SQLite helpers for the same ".db3" files in the personal folder, and
 * LoginClass uses this one. It adds a file-existence check and offers command methods that return
 * nothing, a bool, or a DataTable. Errors go to the internal log under BBDD, with Android logging
 * only in CloseConection and the unparameterized query. Unlike FuncionesSQLiteParser,
 * CloseConection closes without checking the state, and OpenConection starts opening through
 * OpenAsync.
 */
using System;
using System.Data;

using Android.Content;
using Android.App;
using Android.Database.Sqlite;
using System.Data.Common;
using System.IO;
using Android.Widget;


using Mono.Data.Sqlite;
namespace ParserSQL
{
	public class FunctionSqLite
	{
		public FunctionSqLite ()
		{
		}

		public bool CreaTeBD (string NombreBD)
		{
			try
			{

				// Dots are removed and ".db3" is added, so the names match the files
				// FuncionesSQLiteParser handles.
				string DBName = NombreBD.Replace(".","");
				string dbPath=System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),DBName+".db3");
				var exists = System.IO.File.Exists(dbPath);
				if (exists == false)
				{
					SqliteConnection.CreateFile(dbPath);
				}

				return true;
			}
			catch (Exception e)
			{
				LogLibreria.LogInterno err = new LogLibreria.LogInterno ();
				err.ingresarError (LogLibreria.Errores.BBDD);
				// The message is taken but never written anywhere; only the internal BBDD entry is
				// recorded.
				String error = e.Message.ToString ();

				return false;
			}
		}

		/// <summary>
		/// Reports whether the file for this name exists, without opening it; any exception counts
		/// as "not there".
		/// </summary>
		public bool ExistDataBase (string NombreBD)
		{
			try{
				var dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (Environment.SpecialFolder.Personal), NombreBD.Replace(".","") + ".db3");

				bool exists = System.IO.File.Exists (dbPath);
				if (exists == true) {
					return true;
				} else {
					return false;
				}

			}catch(Exception e){
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				String error=e.Message.ToString();

				return false;
			}
		}

		public SqliteConnection OpenConection (string NombreBD)
		{
			try
			{


				var dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (Environment.SpecialFolder.Personal), NombreBD.Replace(".","") + ".db3");
				var exists = System.IO.File.Exists (dbPath);
				if (exists == true) {


					SqliteConnection connnn = new SqliteConnection("Data Source= " + dbPath);
					// The task from OpenAsync is not kept, and the connection object is returned
					// right after opening starts.
					connnn.OpenAsync();
					return connnn;
				} else {
					return null;
				}

			}catch(Exception ex){
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);

				return null;
			}
		}

		public void CloseConection (SqliteConnection Coneccion)
		{
			try{
				// Close is called whatever the connection's state. A null argument throws and is
				// logged both to Android and internally.
				Coneccion.Close();
			}
			catch(Exception e){
                Android.Util.Log.Error ("SQLite", e.Message); 
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);

			}
		}

		/// <summary>
		/// Returns nothing, so a failed statement can only be seen in the logs.
		/// </summary>
		public void ExecuteCommandNonReturn (SqliteConnection Coneccion, String Comando)
		{
			try{
				using (SqliteCommand Comm = Coneccion.CreateCommand ()) {
					Comm.CommandText = Comando;
					Comm.Prepare ();
					Comm.ExecuteNonQuery ();
				}
			} catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
			}
		}

		/// <summary>
		/// Does the same work as the void parameterized overload but reports the outcome: false for
		/// a length mismatch or any exception, true otherwise.
		/// </summary>
		public bool ExecuteCommandBoolReturn (SqliteConnection Coneccion, String Comando,String[] parametros,String[] valores)
		{
			try{
				if (parametros.Length != valores.Length)
				{
					return false;
				}
				using (SqliteCommand Comm = Coneccion.CreateCommand ()) {
					Comm.CommandText = Comando;
					Comm.Prepare ();
					for(int i=0;i<parametros.Length;i++){
						// Each value is sent as text; a null name or value throws and gives false.
						Comm.Parameters.AddWithValue(parametros[i].ToString(),valores[i].ToString());
					}

					
					Comm.ExecuteNonQuery ();
				}
				return true;
			} catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				return false;
			}
		
		}
			

		public void ExecuteCommandNonReturn (SqliteConnection Coneccion, String Comando,String[] parametros,String[] valores)
		{
			try {
				// When the lengths differ, nothing runs and nothing is logged.
				if (parametros.Length == valores.Length) {
					using (SqliteCommand Comm = Coneccion.CreateCommand ()) {
						Comm.CommandText = Comando;
						Comm.Prepare ();
						for (int i = 0; i < parametros.Length; i++) {
							Comm.Parameters.AddWithValue (parametros [i].ToString (), valores [i].ToString ());
						}
						Comm.ExecuteNonQuery ();
					}
				}
			} catch (Exception e) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
			}
		}

		public DataTable ExecuteCommandReturn (SqliteConnection Coneccion, String Comando)
		{
			try
			{

				DataTable MyDataTable = new DataTable ();
				using (SqliteCommand Comm = Coneccion.CreateCommand ()) {
					Comm.CommandText = Comando;
					Comm.Prepare ();

					SqliteDataReader ReturnData = Comm.ExecuteReader ();
					MyDataTable.Load (ReturnData);

					// Zero rows and an exception both give null.
					if (MyDataTable.Rows.Count > 0) {
						return MyDataTable;
					} else {
						return null;
					}
				}
			}

		catch(Exception ex)
		{ 				
			LogLibreria.LogInterno err=new LogLibreria.LogInterno();
			err.ingresarError(LogLibreria.Errores.BBDD);

				Android.Util.Log.Error ("Error", ex.ToString ());
				return null;
			
		}
	}


		public DataTable ExecuteCommandReturn (SqliteConnection Coneccion, String Comando,String[] parametros,String[] valores)
		{
			DataTable MyDataTable;
		try
			{
				// This condition is true only when the two arrays have the same length.
				if (!(parametros.Length > valores.Length || parametros.Length < valores.Length))
				{
					MyDataTable = new DataTable ();

					using (SqliteCommand Comm = Coneccion.CreateCommand ()) {
						Comm.CommandText = Comando;
						Comm.Prepare ();
						for(int i=0;i<parametros.Length;i++){
							Comm.Parameters.AddWithValue(parametros[i].ToString(),valores[i].ToString());
						}

						SqliteDataReader ReturnData=Comm.ExecuteReader();

						MyDataTable.Load(ReturnData);
						// With matching lengths, an empty result still gives null, e.g. a
						// statement that returns no rows.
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
			catch (Exception ex) {
				LogLibreria.LogInterno err=new LogLibreria.LogInterno();
				err.ingresarError(LogLibreria.Errores.BBDD);
				return null;
			}
		}


	}
}
