/*
 * Tests the shared libraries directly against the test database from ConDatos, without going
 * through the screens. Recibe puts a raw server message into the inbox TBT_IN as pending.
 * RetailParser.CargarInformacion is then expected to file every pending row into its target table,
 * mark it processed and return a notice object. The other tests cover the outbox read and
 * mark-as-sent path of COM_AccessUtilities, error logging without duplicates, the stored login and
 * RUT check digits.
 */
using System.Collections.Generic;
using System.Linq;
using CrossCutting;
using LogLibreria;
using ParserSQL;
using Xunit;

namespace ObvaRia.Tests
{
	public class LibreriasTests : ConDatos
	{
		/// <summary>
		/// The SQL is built by interpolation, so codigo and contenido must not contain single
		/// quotes; IN_Procesado = 0 leaves the row for the next CargarInformacion.
		/// </summary>
		static void Recibe (string codigo, string contenido) =>
			Ejecuta ($"INSERT INTO TBT_IN (IN_Codigo, IN_Contenido, IN_Procesado) VALUES ('{codigo}', '{contenido}', 0)");

		/// <summary>
		/// Each case gives a message code, an insert payload and a change payload with the same key
		/// in the first field, plus a query for the column that should hold the second field; for
		/// "Par", "5|Primo hermano".Split('|')[1] is "Primo hermano".
		/// </summary>
		[Theory]
		[InlineData ("Par", "5|Primo", "5|Primo hermano", "SELECT Descripcion FROM WTC_PARENTESCOS WHERE Codigo = 5")]
		[InlineData ("Cod", "3|Pedido entregado", "3|Entregado", "SELECT Descripcion FROM WTC_CODIGOS WHERE Codigo = 3")]
		[InlineData ("ACT", "A1|Revision|1|IVT", "A1|Revision motor|1|IVT", "SELECT Descripcion FROM TBT_SK_ACTIVIDADES WHERE Codigo = 'A1'")]
		[InlineData ("EMP", "1|ELDELIO", "1|ELDELIO SA", "SELECT DESCRIPCION FROM WTC_EMPRESA WHERE ID = 1")]
		[InlineData ("SOL", "2|GPS", "2|GPS y CAN", "SELECT DESCRIPCION FROM WTC_SOLUCION WHERE ID = 2")]
		[InlineData ("REG", "13|Metropolitana", "13|Region Metropolitana", "SELECT REG_NOMBRE FROM TBT_REGIONES WHERE ID = 13")]
		[InlineData ("PLA", "7|Mina Sur|2026-12-10|tec1|40|1", "7|Mina Norte|2026-12-10|tec1|40|1", "SELECT CLIENTE FROM WTC_PLANIFICACION WHERE ID = 7")]
		[InlineData ("CLI", "9|Constructora Andes|BD1", "9|Constructora Andes Ltda|BD1", "SELECT Descripcion FROM WTC_CLIENTES WHERE ID = 9")]
		public void UnMensajeDelServidorQuedaUnaVezEnSuTablaYSuCambioLoActualiza (string codigo, string alta, string cambio, string consulta)
		{
			// The insert is parsed first and must yield a notice. Parsing the change afterwards,
			// with the same key, must update that row, and Assert.Single rejects a second row.
			Recibe (codigo, alta);
			Assert.NotNull (new RetailParser ().CargarInformacion ());
			Recibe (codigo, cambio);
			new RetailParser ().CargarInformacion ();

			var filas = Consulta (consulta);
			Assert.Single (filas.Rows);
			Assert.Equal (cambio.Split ('|') [1], filas.Rows [0] [0].ToString ());
			// Both inbox rows must end up processed, so nothing is left for a later parse.
			Assert.Empty (Consulta ("SELECT * FROM TBT_IN WHERE IN_Procesado = 0").Rows);
		}

		[Fact]
		public void LosMensajesYAnunciosDelServidorSeAvisanYLaOrdenDeSalidaQueda ()
		{
			Recibe ("Mje", "Llamar a central");
			var aviso = new RetailParser ().CargarInformacion ();
			Assert.True (aviso.Mensajeria);
			Assert.Equal ("Llamar a central", aviso.Texto);
			// A fresh parser still returns the message, so it is stored outside the parser
			// instance.
			Assert.Equal (new List<string> { "Llamar a central" }, new RetailParser ().GetMensajes ());

			// Both rows are parsed in one pass: the announcement lands in Anuncio with the
			// Anuncios flag set, and the Off text comes back first from GetLogOff.
			Recibe ("Anu", "Corte de ruta 5");
			Recibe ("Off", "Cierre por mantencion");
			aviso = new RetailParser ().CargarInformacion ();
			Assert.True (aviso.Anuncios);
			Assert.Single (Consulta ("SELECT * FROM Anuncio WHERE Mensaje = 'Corte de ruta 5'").Rows);
			Assert.Equal ("Cierre por mantencion", new RetailParser ().GetLogOff () [0]);
		}

		[Fact]
		public void ElBuzonDeSalidaEntregaPrimeroElPanicoYMarcaLoEnviado ()
		{
			var fun = new FunctionSqLite ();
			var conn = fun.OpenConection ("GPS_MOBILE");
			// The guide row is queued with code Gui and the connection is closed before
			// COM_AccessUtilities does its own reads; the panic is queued after it.
			new Retail ().InsertaData (conn, new[] { "G100", "40" }, new string[0], "TBT_OUT", "Gui");
			fun.CloseConection (conn);
			var util = new COM_AccessUtilities ();
			util.InsertarPanicoNoEnviado ("movil1", "SOS", "-33.4|-70.6");

			var mensajes = util.LeerMensajesMobileToDB ();
			// The panic is read first even though it was queued later. The guide's content is its
			// fields joined with a trailing separator: {"G100","40"} gives "G100|40|".
			Assert.Equal (new[] { "SOS", "Gui" }, mensajes.Select (m => m.Codigo));
			Assert.Equal ("G100|40|", mensajes [1].Contenido);

			// UpdateTableOUT reports true for the panic's id and false for the guide's; after both
			// calls the outbox read returns nothing.
			Assert.True (util.UpdateTableOUT (new List<int> { mensajes [0].IDMensaje }));
			Assert.False (util.UpdateTableOUT (new List<int> { mensajes [1].IDMensaje }));
			Assert.Empty (util.LeerMensajesMobileToDB ());
		}

		[Fact]
		public void CadaErrorDistintoQuedaUnaVezEnElBuzon ()
		{
			var log = new LogInterno ();
			log.ingresarError (Errores.Coneccion);
			log.ingresarError (Errores.Coneccion);
			log.ingresarError (Errores.ConectarServicioEnviar);

			// Coneccion logged twice leaves one err row, and a different error adds a second one,
			// read back in ID order.
			var errores = Consulta ("SELECT OUT_Contenido FROM TBT_OUT WHERE OUT_Codigo = 'err' ORDER BY ID");
			Assert.Equal (new[] { "Error en Conexion", "ConectarServicioEnviar" }, errores.Rows.Cast<System.Data.DataRow> ().Select (r => r [0].ToString ()));
		}

		[Fact]
		public void SinBaseDeDatosUnErrorNoSeGuardaNiCae ()
		{
			string db = System.IO.Path.Combine (Carpeta, "Documents", "GPS_MOBILE.db3");
			// Pools are cleared so no pooled connection holds the file while it is deleted;
			// logging must then neither throw nor recreate the database.
			Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools ();
			System.IO.File.Delete (db);
			new LogInterno ().ingresarError (Errores.BD);
			Assert.False (System.IO.File.Exists (db));
		}

		[Fact]
		public void ElLoginSeRecuerdaYSeOlvida ()
		{
			var login = new LoginClass ();
			login.InsertaLogin ("tec1", "clave1", "3.2");
			Assert.Equal ("tec1", login.RetornaLogin ().Usuario);

			login.BorraLogin ();
			// RetornaLogin still returns an object after BorraLogin, with a null Usuario, so
			// callers check the field rather than the object.
			Assert.Null (login.RetornaLogin ().Usuario);
		}

		[Fact]
		public void ElRutSeValidaPorSuDigitoVerificador ()
		{
			// Under the modulo-11 RUT rule, 12345678 weighted 2 to 7 from the right sums to 138,
			// 138 mod 11 = 6 and 11 - 6 = 5, so "5" is valid; 96765432 works out to 9, so "1"
			// fails.
			Assert.True (new ValidarRut (12345678, "5").ObtenerValidezRut ());
			Assert.False (new ValidarRut (96765432, "1").ObtenerValidezRut ());
		}
	}
}
