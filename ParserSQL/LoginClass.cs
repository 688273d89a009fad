/*
 * Keeps the stored login in the WTC_LoginIn table of the GPS_MOBILE database and checks that
 * lookup tables hold data, all through FunctionSqLite. Each method opens its own connection by
 * name.
 */
using System;
using ParserSQL;
using System.Data;
using Mono.Data.Sqlite;

namespace ParserSQL
{
	public class LoginClass
	{
		FunctionSqLite fsqlite;
		 SqliteConnection sqlConn;

		public LoginClass ()
		{
			// All database work goes through this one helper instance.
			fsqlite = new FunctionSqLite();
		}

		public void InsertaLogin(String usuario,String password,String version)
		{
			SqliteConnection sqlconn = fsqlite.OpenConection(dataBaseName);

			string query = "INSERT INTO WTC_LoginIn(Usuario,Pass,Version) SELECT @usuario,@password,@version ";

			// Null arguments become empty strings because the helper calls ToString on every value
			// and would fail on null.
			fsqlite.ExecuteCommandReturn(sqlconn, query,
				new String[] { "@usuario", "@password", "@version" },
				new String[] { usuario ?? "", password ?? "", version ?? "" });
		}

		public void BorraLogin()
		{
			SqliteConnection sqlconn = fsqlite.OpenConection(dataBaseName);

			string query = "DELETE FROM WTC_LoginIn";

			fsqlite.ExecuteCommandReturn(sqlconn, query);
		}

		public UsuarioLoginIn RetornaLogin()
		{
			SqliteConnection sqlconn = fsqlite.OpenConection(dataBaseName);
			string query = "SELECT Usuario,Pass,Version FROM WTC_LoginIn";

			DataTable ReturnDataT = fsqlite.ExecuteCommandReturn(sqlconn, query);

			UsuarioLoginIn user = new UsuarioLoginIn();

			if (ReturnDataT != null) {
							// Only the first row is read; with no rows, the returned object keeps
							// null properties.
							user.Usuario = ReturnDataT.Rows[0]["Usuario"].ToString();
							user.Pass = ReturnDataT.Rows[0]["Pass"].ToString();
							user.Version = ReturnDataT.Rows[0]["Version"].ToString();
						}

			return user;
		}

		/// <summary>
		/// Returns false at the first of the four tables that is empty or cannot be read. A missing
		/// database file also gives false, because the null connection makes the query fail.
		/// </summary>
		public bool CompruebaDatosCombos()
		{
			SqliteConnection sqlconn = fsqlite.OpenConection(dataBaseName);

			string query = "SELECT * FROM WTC_CLIENTES";

			if (fsqlite.ExecuteCommandReturn(sqlconn, query) == null)
			{
				return false;
			}

			string query2 = "SELECT * FROM WTC_EMPRESA";

			if (fsqlite.ExecuteCommandReturn(sqlconn, query2) == null)
			{
				return false;
			}

			string query3 = "SELECT * FROM WTC_SOLUCION";

			if (fsqlite.ExecuteCommandReturn(sqlconn, query3) == null)
			{
				return false;
			}

			string query4 = "SELECT * FROM TBT_REGIONES";

			if (fsqlite.ExecuteCommandReturn(sqlconn, query4) == null)
			{
				return false;
			}

			


			return true;
		}

		/// <summary>
		/// Has no dots, so the file is "GPS_MOBILE.db3".
		/// </summary>
		static string dataBaseName = "GPS_MOBILE";
	}

	/// <summary>
	/// Carries the three WTC_LoginIn columns read by RetornaLogin.
	/// </summary>
	public class UsuarioLoginIn
	{
		public string Usuario { get; set; }
		public string Pass { get; set; }
		public string Version { get; set; }
}

}
