using System;
using System.Data;
using System.IO;
using ParserSQL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObvaRia.Tests
{
	// Each test gets a data folder of its own: $HOME, whose Documents folder .NET gives as SpecialFolder.Personal,
	// with the app's schema in it.
	public abstract class ConDatos : IDisposable
	{
		protected readonly string Carpeta = Directory.CreateTempSubdirectory ("obvaria").FullName;

		protected ConDatos ()
		{
			// HOME must point at this folder before the parser creates the database, or the
			// database lands outside the test's folder.
			Environment.SetEnvironmentVariable ("HOME", Carpeta);
			Directory.CreateDirectory (Path.Combine (Carpeta, "Documents"));
			var parser = new RetailParser ();
			parser.CrearBD ();
			parser.CreaTablas ();
		}

		public static DataTable Consulta (string sql)
		{
			var fun = new FunctionSqLite ();
			var conn = fun.OpenConection ("GPS_MOBILE");
			// A null result becomes an empty table, so callers can always read Rows.Count.
			try { return fun.ExecuteCommandReturn (conn, sql) ?? new DataTable (); } finally { fun.CloseConection (conn); }
		}

		public static void Ejecuta (string sql)
		{
			var fun = new FunctionSqLite ();
			var conn = fun.OpenConection ("GPS_MOBILE");
			try { fun.ExecuteCommandNonReturn (conn, sql); } finally { fun.CloseConection (conn); }
		}

		public virtual void Dispose ()
		{
			Directory.Delete (Carpeta, true);
		}
	}
}
