using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Preferences;
using BusinessEntities;
using BusinessLayer;
using ConeccionesExternas;
using ObvaRiaServidor;
using ParserSQL;
using Xunit;

namespace ObvaRia.Tests
{
	// The libraries' web jobs, with the server stand-in on a free loopback port and the device's proxy set to it.
	public class ServidorTests : ConDatos
	{
		readonly Servidor servidor;

		public ServidorTests ()
		{
			// Port 0 makes the system choose a free port; servidor.Url carries the port actually
			// bound.
			servidor = Servidor.Iniciar (0, Path.Combine (Carpeta, "servidor"));
			Red.UsarServidor (servidor.Url);
		}

		public override void Dispose ()
		{
			servidor.Dispose ();
			base.Dispose ();
		}

		/// <summary>
		/// Only the password varies; user, company and device id IMEI1 are fixed.
		/// </summary>
		static BoolResponse Login (string clave) => new UserAuthentication ().ValidateUser ("tec1", clave, "tec1", "WMTECNICOS", "IMEI1");

		[Fact]
		public void SinServidorElLoginNoSeConecta ()
		{
			// Binding port 0 and stopping at once yields a port with nothing listening, so the
			// login's connection fails and ValidateUser reports "Error al conectar.".
			var cerrado = new TcpListener (IPAddress.Loopback, 0);
			cerrado.Start ();
			cerrado.Stop ();
			Red.UsarServidor ("http://127.0.0.1:" + ((IPEndPoint)cerrado.LocalEndpoint).Port);
			Assert.Equal ("Error al conectar.", Login ("clave1").Message);
		}

		[Fact]
		public void ElBuzonDeSalidaLlegaAlServidorYQuedaEnviado ()
		{
			var fun = new FunctionSqLite ();
			var conn = fun.OpenConection ("GPS_MOBILE");
			// Seven guide rows with contents "G0|40|" through "G6|40|" must reach the server in
			// queue order, and every outbox row must then have OUT_Enviado = 1.
			for (int i = 0; i < 7; i++)
				new Retail ().InsertaData (conn, new [] { "G" + i, "40" }, new string [0], "TBT_OUT", "Gui");
			fun.CloseConection (conn);

			new COM_ProcessMessagesOUT ().EnviarListaMensajes ("IMEI1", new Activity ());

			Assert.Equal (Enumerable.Range (0, 7).Select (i => $"G{i}|40|"), servidor.Almacen.Recibidos ("IMEI1").Select (m => m.Contenido));
			Assert.Empty (Consulta ("SELECT * FROM TBT_OUT WHERE OUT_Enviado <> 1").Rows);
		}

		[Fact]
		public void ElPrimerLoginDeUnMovilLeTraeSusDatosPorLotesYSeArchivan ()
		{
			// A full Lote is queued on top of what the server already holds for IMEI1.
			// BuscarMensajes must drain all of it, and since more than Lote rows arrive, the
			// server's own data came as well.
			Login ("clave1");
			for (int i = 0; i < Almacen.Lote; i++)
				servidor.Almacen.Encolar ("IMEI1", "Mje", "Aviso " + i);

			COM_ProcessMessagesIN.BuscarMensajes ("IMEI1");
			Assert.Equal ("[]", servidor.Almacen.Entregar ("IMEI1"));
			Assert.True (Consulta ("SELECT * FROM TBT_IN").Rows.Count > Almacen.Lote);
			// Parsing files the data: one client, activity 2, plans 1001 and 1002, and exactly
			// Lote rows in MENSAJERIA.
			Assert.NotNull (new RetailParser ().CargarInformacion ());

			Assert.Empty (Consulta ("SELECT * FROM TBT_IN WHERE IN_Procesado = 0").Rows);
			Assert.Single (Consulta ("SELECT * FROM WTC_CLIENTES WHERE DESCRIPCION = 'Constructora Andes'").Rows);
			Assert.Single (Consulta ("SELECT * FROM TBT_SK_ACTIVIDADES WHERE Codigo = '2'").Rows);
			Assert.Equal (new [] { "1001", "1002" }, Consulta ("SELECT ID FROM WTC_PLANIFICACION ORDER BY ID").Rows.Cast<System.Data.DataRow> ().Select (r => r [0].ToString ()));
			Assert.Equal (Almacen.Lote, Consulta ("SELECT * FROM MENSAJERIA").Rows.Count);

			// A second login must not queue the initial data again.
			Login ("clave1");
			Assert.Equal ("[]", servidor.Almacen.Entregar ("IMEI1"));
		}

		[Fact]
		public void ElPanicoLlegaAlServidorOSinRedQuedaEnElBuzon ()
		{
			var actividad = new Activity ();
			// The device id goes into default shared preferences under idMobile before any panic
			// is sent.
			PreferenceManager.GetDefaultSharedPreferences (actividad).Edit ().PutString ("idMobile", "IMEI1").Commit ();
			void Panico (string donde) =>
				new COM_EnviarPanico (actividad, (ConnectivityManager)actividad.GetSystemService (Context.ConnectivityService)).EnviarMensajePanico ("SOS", donde);

			Panico ("-33.43|-70.65");
			// With RedActiva off, the second panic stays in TBT_OUT. The finally block restores
			// the static flag even if sending throws, so later tests have a network.
			ConnectivityManager.RedActiva = false;
			try {
				Panico ("-33.50|-70.70");
			} finally {
				ConnectivityManager.RedActiva = true;
			}

			Assert.Equal ("-33.43|-70.65", Assert.Single (servidor.Almacen.Recibidos ("IMEI1"), m => m.Codigo == "SOS").Contenido);
			Assert.Equal ("-33.50|-70.70", Consulta ("SELECT OUT_Contenido FROM TBT_OUT WHERE OUT_Codigo = 'SOS'").Rows.Cast<System.Data.DataRow> ().Single () [0]);
		}

		[Fact]
		public void LasDireccionesSeUbicanYSeOrdenan ()
		{
			// obtenerLatLng returns the place in its single form and fills each item in its ref
			// list form; the first list item ends with Distancia 0 and the second with 2000000.
			var buscador = new BuscadorLocalizacion ();
			var lejos = buscador.obtenerLatLng (new Lugar { Direccion = "Av. Apoquindo 3000, Las Condes" });
			var lista = new List<Lugar> { new Lugar { Direccion = "av. providencia 1208, providencia" }, new Lugar { Direccion = "Calle Falsa 123" } };
			buscador.obtenerLatLng (ref lista);
			var cerca = lista [0];
			Assert.Equal (0, cerca.Distancia);
			Assert.Equal (2000000, lista [1].Distancia);

			// ordenarDistanciaRuta puts the place nearest the given point first.
			Assert.Equal (new [] { cerca, lejos }, buscador.ordenarDistanciaRuta (new List<Lugar> { lejos, cerca }, -33.4372, -70.6506));
		}
	}
}
