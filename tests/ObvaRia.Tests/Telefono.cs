using System;
using System.Data;
using System.IO;
using System.Linq;
using ObvaRiaDispositivo;
using ObvaRiaServidor;
using Xunit;

namespace ObvaRia.Tests
{
	// A phone of its own (its data folder under a temporary $HOME) and the server stand-in on a free loopback port,
	// the app driven from its start as a person would.
	public abstract class ConTelefono : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder, which Dispose deletes.
		/// </summary>
		protected readonly string Carpeta = Directory.CreateTempSubdirectory ("obvaria").FullName;
		protected readonly Servidor Servidor;
		protected readonly Dispositivo Telefono;
		/// <summary>
		/// Enviados and the tests' Encolar calls use this id, so it must match the id the phone
		/// reports.
		/// </summary>
		protected const string Imei = "356938035643809";

		protected ConTelefono ()
		{
			Servidor = Servidor.Iniciar (0, Path.Combine (Carpeta, "servidor"));
			Telefono = new Dispositivo (Carpeta, Servidor.Url);
		}

		// from the launcher icon to MainMenu, with a user of the server's data
		protected void Ingresar (string usuario = "tec1", string clave = "clave1")
		{
			Telefono.Encender ();
			Telefono.EsperarQue (() => Telefono.Actual is Login);
			Telefono.Escribir ("login", usuario);
			Telefono.Escribir ("login2", clave);
			Telefono.Pulsar ("btnLogin1");
			Telefono.EsperarQue (() => Telefono.Actual is MainMenu);
			Telefono.Esperar ();
		}

		// tec1 logged in, with the orders, activities and safety questions the server queued for it filed
		protected void IngresarConOrdenes ()
		{
			Ingresar ();
			// The server queues two orders for tec1. The wait ends only once both are filed.
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM TBT_SK_VISITA_TERRENO").Rows.Count == 2));
		}

		/// <summary>
		/// A null result becomes an empty table, so Rows.Count and Assert.Empty still work.
		/// </summary>
		protected static DataTable Consulta (string sql) => ConDatos.Consulta (sql) ?? new DataTable ();

		protected string[] Enviados (string codigo) =>
			Servidor.Almacen.Recibidos (Imei).Where (m => m.Codigo == codigo).Select (m => m.Contenido).ToArray ();

		// a file the server stand-in received, by the start of its name
		protected bool Subido (string prefijo) => Servidor.Almacen.Archivos ().Any (a => a.StartsWith (prefijo));

		public virtual void Dispose ()
		{
			// Phone off and server stopped before the delete, since both use files under Carpeta.
			Telefono.Apagar ();
			Servidor.Dispose ();
			Directory.Delete (Carpeta, true);
		}
	}
}
