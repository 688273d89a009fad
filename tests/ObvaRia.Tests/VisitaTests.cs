/*
 * Exercises the technical visit form reached from MainMenu, with its photo, signature, GPS
 * validation page, equipment change page and visit history. LlenarVisita fills the fields the
 * tests need, picks each list entry through its selection dialog and scans the incoming GPS id.
 * Each test logs in with Ingresar first, because the helper expects MainMenu to be current. After
 * pressing a button, the tests check one of these: the saved row in WTC_VISITA_TECNICA, the
 * outbound "IVT" and "Img" items, the files kept by Servidor.Almacen, or the URL loaded in a
 * WebView.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Webkit;
using Android.Widget;
using IN.Galaxyofandroid.Spinerdialog;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// The technical visit (VisitaTecnico), its photo, signature, GPS validation, change of equipment and the history.
	public class VisitaTests : ConTelefono
	{
		// from MainMenu: "Ingresar Orden", the form filled as a technician does, the GPS id scanned
		void LlenarVisita (string numero, string patente = "ABCD12")
		{
			Telefono.Pulsar ("imgBtn_Ingreso");
			Telefono.Escribir ("txtNumInformeTecnico", numero);
			// Each list opens a selection dialog when tapped, so Tocar must come before Dialogo
			// picks the item.
			foreach (var (lista, item) in new[] { ("spnCliente", "Minera Los Bronces"), ("snpEmpresa", "ELDELIO"), ("spnSolucion", "GPS"), ("spnRegion", "Metropolitana") }) {
				Telefono.Tocar (lista);
				Telefono.Dialogo (item);
			}
			Telefono.Escribir ("txtComuna", "Las Condes");
			Telefono.Escribir ("txtDireccion", "Av. Apoquindo 3000");
			Telefono.Escribir ("txtPatente", patente);
			Telefono.Escribir ("txtMarca", "Volvo");
			Telefono.Escribir ("txtModelo", "FH");
			Telefono.Escribir ("txtSimIN", "5691234");
			// The scan button opens a scanner that Escanear answers with the GPS id expected later
			// as IDGPS_ENTRANTE and in both page URLs.
			Telefono.Pulsar ("btnScanIdGpsIN");
			Telefono.Escanear ("GPS-77881");
		}

		[Fact]
		public void IngresarOrdenAbreLaVisitaConLasListasDelServidor ()
		{
			Ingresar ();
			Telefono.Pulsar ("imgBtn_Ingreso");
			Telefono.Tocar ("spnCliente");

			var lista = Dispositivo.Dialogos ().OfType<SpinnerDialog> ().Single ();
			// The four client choices appear in alphabetical order; picking one fills
			// txtCodCliente, for example "3" for Transportes del Sur.
			Assert.Equal (new[] { "Agrícola Maipo", "Constructora Andes", "Minera Los Bronces", "Transportes del Sur" }, lista.Botones.Select (b => b.texto));
			Telefono.Dialogo ("Transportes del Sur");
			Assert.Equal ("3", Telefono.Vista<EditText> ("txtCodCliente").Text);
		}

		[Fact]
		public void UnaVisitaConFotoYFirmaSeGuardaYLlegaAlServidor ()
		{
			Ingresar ();
			LlenarVisita ("VT-500");
			// btnIDGPS yields the photo later sent as foto_VT-500#IdGPS_…, and the three touch
			// points draw a stroke on linearLayout1 before the signature is saved.
			Telefono.Pulsar ("btnIDGPS");
			Telefono.Pulsar ("btnFirma");
			Telefono.Tocar ("linearLayout1", (10, 10), (40, 60), (80, 20));
			Telefono.Pulsar ("btnGuardarFirma");
			Telefono.Pulsar ("btnVolver");
			Telefono.Pulsar ("btnGuardar");

			// Exactly one visit row must be saved, holding the form's number, the scanned GPS id
			// and the asserted values "2" and "41".
			var fila = Consulta ("SELECT * FROM WTC_VISITA_TECNICA").Rows.Cast<System.Data.DataRow> ().Single ();
			Assert.Equal (("VT-500", "2", "GPS-77881", "41"), ((string)fila ["NUM_INFORME"], (string)fila ["NOMBRE_CLIENTE"], (string)fila ["IDGPS_ENTRANTE"], (string)fila ["INFORME_ESTADO"]));
			// Sending is awaited until there is one "IVT" item and two "Img" items. Each image
			// item is pipe-separated, with the visit number first and the file name second.
			Assert.True (Telefono.EsperarQue (() => Enviados ("IVT").Length == 1 && Enviados ("Img").Length == 2));
			Assert.StartsWith ("VT-500|2|1|1|Instalación|13|", Enviados ("IVT") [0]);
			var archivos = Enviados ("Img").Select (c => c.Split ('|')).Where (c => c [0] == "VT-500").Select (c => c [1]).ToArray ();
			Assert.Contains ("firma_VT-500_tec1_WMTECNICOS.jpg", archivos);
			Assert.Contains (archivos, a => a.StartsWith ("foto_VT-500#IdGPS_"));
			// Every sent file name must exist where Servidor.Almacen keeps files, so the file
			// itself arrived and not only its name.
			Assert.All (archivos, a => Assert.True (File.Exists (Servidor.Almacen.RutaArchivo (a))));
		}

		[Fact]
		public void UnaVisitaSinPatenteMuestraSuMensajeYNoSeGuarda ()
		{
			Ingresar ();
			// An empty plate stops the save with "Debes ingresar Patente", leaving neither a visit
			// row nor an IVT row in TBT_OUT.
			LlenarVisita ("VT-501", patente: "");
			Telefono.Pulsar ("btnGuardar");

			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Debes ingresar Patente");
			Assert.Empty (Consulta ("SELECT * FROM WTC_VISITA_TECNICA").Rows);
			Assert.Empty (Consulta ("SELECT * FROM TBT_OUT WHERE OUT_Codigo = 'IVT'").Rows);
		}

		[Fact]
		public void ValidarGpsAbreElValidadorDeEseGps ()
		{
			Ingresar ();
			LlenarVisita ("VT-502");
			Telefono.Pulsar ("btnValidaGPS");

			Assert.IsType<ValidaGPS> (Telefono.Actual);
			// The validator URL carries the scanned GPS id and the unescaped client name, while
			// the equipment-change URL below escapes the space as %20.
			Assert.Equal ("http://203.0.113.10/ValidadorA/index.html?gps=GPS-77881&empresa=Minera Los Bronces", Telefono.Vista<WebView> ("wbGPS").Url);
		}

		[Fact]
		public void CambioDeEquiposAbreSuPaginaConAmbosGps ()
		{
			Ingresar ();
			LlenarVisita ("VT-503");
			// Maintenance is chosen and the outgoing id is entered, so the change page receives
			// salegps as the outgoing id and entragps as the scanned one.
			Telefono.Pulsar ("rbMantenimiento");
			Telefono.Escribir ("txtIdGpsOUT", "GPS-111");
			Telefono.Pulsar ("btnCambioEquipos");

			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is CambiarEquipo));
			Assert.Equal ("http://203.0.113.24/sendit/mantencion.html?salegps=GPS-111&entragps=GPS-77881&empresa=Minera%20Los%20Bronces",
				Telefono.Vista<WebView> ("webViewEnlaceSgt").Url);
		}

		[Fact]
		public void ElHistoricoListaBuscaYAbreLasVisitas ()
		{
			Ingresar ();
			// The position is fixed before saving, and the map later shows it beside VT-702.
			Telefono.Gps (-33.4372, -70.6506);
			foreach (var (numero, patente) in new[] { ("VT-601", "AAAA11"), ("VT-702", "BBBB22") }) {
				LlenarVisita (numero, patente);
				Telefono.Pulsar ("btnGuardar");
				// Each successful save ends with an alert that must be accepted before the next
				// form is filled.
				Telefono.Dialogo ("Aceptar");
			}
			Telefono.Pulsar ("imgBtn_IVT");
			Assert.Equal (2, Telefono.Filas ("menu_listview").Count);
			Assert.Equal ("Av. Apoquindo 3000", Telefono.Vista<TextView> ("lbDir").Text);
			Assert.Matches (@"^\d{4}/\d{2}/\d{2} \d{2}:\d{2}$", Telefono.Vista<TextView> ("lbFechaE").Text);

			// Searching "VT-7" narrows the list to VT-702, whose row joins number, type, client
			// and plate with " | "; item "0" is then that remaining row.
			Telefono.Escribir ("bills_search_bar", "VT-7");
			Assert.Equal ("VT-702 | Instalación | Minera Los Bronces | BBBB22", Telefono.Filas ("menu_listview").Single ());
			Telefono.Item ("menu_listview", "0");
			Assert.Contains ("[marcador] VT-702 -33.4372,-70.6506", Telefono.Pantalla ());
			// btnIngresarGuia reopens VisitaTecnico filled with the chosen visit, checked here
			// through its plate.
			Telefono.Pulsar ("btnIngresarGuia");

			Assert.IsType<VisitaTecnico> (Telefono.Actual);
			Assert.Equal ("BBBB22", Telefono.Vista<EditText> ("txtPatente").Text);
		}
	}
}
