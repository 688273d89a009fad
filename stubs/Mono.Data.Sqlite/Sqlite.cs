// Stand-in for Mono.Data.Sqlite (Mono's SQLite provider on Xamarin.Android): the members the app calls,
// handing on to Microsoft.Data.Sqlite, so that the database is a real SQLite file.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection () { }

		public SqliteConnection (string connectionString) : base (Convertir (connectionString)) { }

		// Mono's strings carry keys such as "Version=3" that Microsoft.Data.Sqlite refuses: only the file is kept.
		static string Convertir (string connectionString)
		{
			var origen = new DbConnectionStringBuilder { ConnectionString = connectionString };
			// A string with no Data Source key is handed on whole, its other keys included.
			return origen.TryGetValue ("Data Source", out object ruta) ? "Data Source=" + ruta.ToString ().Trim () : connectionString;
		}

		public static void CreateFile (string databaseFileName)
		{
			File.Create (databaseFileName).Dispose ();
		}

		public new SqliteCommand CreateCommand ()
		{
			return new SqliteCommand { Connection = this };
		}

		protected override DbCommand CreateDbCommand ()
		{
			return CreateCommand ();
		}
	}

	public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
	{
		public SqliteCommand () { }

		public SqliteCommand (string commandText, SqliteConnection connection) : base (commandText, connection) { }

		public new SqliteDataReader ExecuteReader ()
		{
			return new SqliteDataReader (ExecuteReader (CommandBehavior.Default));
		}

		public override Microsoft.Data.Sqlite.SqliteDataReader ExecuteReader (CommandBehavior behavior)
		{
			// Mono matches parameter names without regard to case: give each parameter the spelling the statement uses
			foreach (Match nombre in Regex.Matches (CommandText ?? "", @"[@:$]\w+"))
				foreach (Microsoft.Data.Sqlite.SqliteParameter parametro in Parameters)
					if (parametro.ParameterName != nombre.Value && string.Equals (parametro.ParameterName, nombre.Value, StringComparison.OrdinalIgnoreCase))
						parametro.ParameterName = nombre.Value;
			return base.ExecuteReader (behavior);
		}

		protected override DbDataReader ExecuteDbDataReader (CommandBehavior behavior)
		{
			return new SqliteDataReader (ExecuteReader (behavior));
		}
	}

	public class SqliteDataAdapter : DbDataAdapter
	{
		/// <summary>
		/// This stub has only this constructor; Mono's adapter also has others, such as one taking
		/// a command text and a connection.
		/// </summary>
		public SqliteDataAdapter (SqliteCommand command)
		{
			SelectCommand = command;
		}
	}

	public class SqliteDataReader : DbDataReader
	{
		readonly DbDataReader lector;

		internal SqliteDataReader (DbDataReader lector)
		{
			this.lector = lector;
		}

		// Mono gives a column declared bit or boolean as a bool, where Microsoft.Data.Sqlite gives its Int64
		bool Logico (int ordinal) => lector.GetDataTypeName (ordinal).ToLowerInvariant () is "bit" or "bool" or "boolean";

		public override object this [int ordinal] => GetValue (ordinal);
		public override object this [string name] => GetValue (GetOrdinal (name));
		public override int Depth => lector.Depth;
		public override int FieldCount => lector.FieldCount;
		public override bool HasRows => lector.HasRows;
		public override bool IsClosed => lector.IsClosed;
		public override int RecordsAffected => lector.RecordsAffected;
		public override bool GetBoolean (int ordinal) => lector.GetBoolean (ordinal);
		public override byte GetByte (int ordinal) => lector.GetByte (ordinal);
		public override long GetBytes (int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => lector.GetBytes (ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar (int ordinal) => lector.GetChar (ordinal);
		public override long GetChars (int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => lector.GetChars (ordinal, dataOffset, buffer, bufferOffset, length);
		public override string GetDataTypeName (int ordinal) => lector.GetDataTypeName (ordinal);
		public override DateTime GetDateTime (int ordinal) => lector.GetDateTime (ordinal);
		public override decimal GetDecimal (int ordinal) => lector.GetDecimal (ordinal);
		public override double GetDouble (int ordinal) => lector.GetDouble (ordinal);
		public override IEnumerator GetEnumerator () => new DbEnumerator (this);
		public override Type GetFieldType (int ordinal) => Logico (ordinal) ? typeof (bool) : lector.GetFieldType (ordinal);
		public override float GetFloat (int ordinal) => lector.GetFloat (ordinal);
		public override Guid GetGuid (int ordinal) => lector.GetGuid (ordinal);
		public override short GetInt16 (int ordinal) => lector.GetInt16 (ordinal);
		public override int GetInt32 (int ordinal) => lector.GetInt32 (ordinal);
		public override long GetInt64 (int ordinal) => lector.GetInt64 (ordinal);
		public override string GetName (int ordinal) => lector.GetName (ordinal);
		public override int GetOrdinal (string name) => lector.GetOrdinal (name);
		public override string GetString (int ordinal) => lector.GetString (ordinal);
		public override object GetValue (int ordinal) => Logico (ordinal) && !lector.IsDBNull (ordinal) ? lector.GetBoolean (ordinal) : lector.GetValue (ordinal);

		public override int GetValues (object[] values)
		{
			int n = Math.Min (values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values [i] = GetValue (i);
			return n;
		}

		public override bool IsDBNull (int ordinal) => lector.IsDBNull (ordinal);
		public override bool NextResult () => lector.NextResult ();
		public override bool Read () => lector.Read ();

		/// <summary>
		/// Schema rows of bit or boolean columns are rewritten to report bool, so the schema agrees
		/// with what GetFieldType and GetValue give for those columns.
		/// </summary>
		public override DataTable GetSchemaTable ()
		{
			var esquema = lector.GetSchemaTable ();
			foreach (DataRow columna in esquema.Rows)
				if (Logico ((int)columna ["ColumnOrdinal"]))
					columna ["DataType"] = typeof (bool);
			return esquema;
		}

		public override void Close () => lector.Close ();
	}
}
