/*
 * Covers guide ordering, route drawing, entering a guide with photo and signature, and the
 * Tracking activity timer. The first two tests share OrdenarPorDistancia, which logs in, waits for
 * the three G- guides to sync, puts the phone's GPS at -33.4372, -70.6506 and orders the guides by
 * distance. Later steps rely on the order it leaves.
 */
using System.Linq;
using Android.App;
using Android.Gms.Maps;
using Android.Views;
using Android.Widget;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// Guides and routes: tec1's guides G-1001..1003 (server data) ordered, routed, entered; the activity timer.
	public class GuiasTests : ConTelefono
	{
		// from the menu, with the phone at Plaza de Armas: San Diego (G-1002) is nearest, then Macul, then Las Condes
		void OrdenarPorDistancia ()
		{
			Ingresar ();
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_DESPACHOS WHERE nro_guia LIKE 'G-%'").Rows.Count == 3));
			Telefono.Gps (-33.4372, -70.6506);
			Telefono.Pulsar ("btnOrdenarGuias");
			Telefono.Pulsar ("btnOrdenarPorDistancia");
			// The list fills asynchronously, so the test waits for G-1002 to appear in the first
			// row.
			Assert.True (Telefono.EsperarQue (() => Telefono.Filas ("lstLugares") [0].Contains ("G-1002")));
		}

		[Fact]
		public void OrdenarGuiasLasOrdenaPorDistanciaYGuardaLaSecuencia ()
		{
			OrdenarPorDistancia ();
			var filas = Telefono.Filas ("lstLugares");
			Assert.Contains ("G-1003", filas [1]);
			Assert.Contains ("G-1001", filas [2]);

			Telefono.Dialogo ("Aceptar");
			Telefono.Pulsar ("btnGuardarRuta");
			// Saving the route sends one Sec entry per guide, as guide|position|. The test waits
			// for three entries; every entry sent must be one of these three, in any order.
			Assert.True (Telefono.EsperarQue (() => Enviados ("Sec").Length >= 3));
			Assert.Subset (Enviados ("Sec").ToHashSet (), new [] { "G-1002|1|", "G-1003|2|", "G-1001|3|" }.ToHashSet ());

			Telefono.Dialogo ("Aceptar");
			Telefono.Atras ();
			Telefono.Pulsar ("btnOrdenarGuias");
			// Reopening the screen shows the saved sequence, with G-1002 first.
			Assert.Contains ("G-1002", Telefono.Filas ("lstLugares") [0]);
		}

		[Fact]
		public void RutasDibujaLaRutaALaProximaGuia ()
		{
			OrdenarPorDistancia ();
			Telefono.Dialogo ("Aceptar");
			Telefono.Atras ();
			Telefono.Pulsar ("btnRutas");
			Telefono.Item ("lstLugares", "G-1002");
			Telefono.Pulsar ("btnCrearRuta");

			var mapa = ((MapFragment)((FragmentView)Telefono.Vista ("map_rutas")).Fragmento).Map;
			// The stub's directions are one step from origin to destination. So the drawn line
			// starts at the phone's position and ends at the point the server data gives for
			// G-1002.
			Assert.True (Telefono.EsperarQue (() => mapa.Lineas.Count == 1));
			var tramo = mapa.Lineas [0].Puntos;
			Assert.Equal ((-33.4372, -70.6506), (tramo [0].Latitude, tramo [0].Longitude));
			Assert.Equal ((-33.46, -70.65), (tramo.Last ().Latitude, tramo.Last ().Longitude));
			Assert.Contains (mapa.Marcadores, m => m.Title == "G-1002");
		}

		[Fact]
		public void IngresarGuiaLaGuardaConEstadoFotoYFirmaYRechazaUnaSinMedidas ()
		{
			Ingresar ();
			Telefono.Gps (-33.4372, -70.6506);
			Telefono.Pulsar ("btnRutas");
			Telefono.Item ("lstLugares", "G-1001");
			Telefono.Pulsar ("btnIngresarGuia");
			Assert.Equal ("Constructora Andes", Telefono.Vista<EditText> ("txtCliente").Text);
			Telefono.Escribir ("txtAccionFalla", "Cambio de pastillas");
			// Without txtMedidas the guide is refused and no Gui entry is sent.
			Telefono.Pulsar ("btnIngresarGuia");
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "El campo 'MEDIDAS' no fue ingresado. Por favor ingrese un registro");
			Assert.Empty (Enviados ("Gui"));

			Telefono.Dialogo ("Aceptar");
			Telefono.Escribir ("txtMedidas", "Se reemplazan las cuatro");
			Telefono.Pulsar ("btnIngresarGuia");
			// The Gui entry is guide|date yyyyMMdd HH:mm|state
			// 41|action|measures|latitude|longitude|, where the coordinates are the phone's GPS
			// position.
			Assert.Matches (@"^G-1001\|\d{8} \d\d:\d\d\|41\|Cambio de pastillas\|Se reemplazan las cuatro\|-33.4372\|-70.6506\|$", Enviados ("Gui").Single ());
			Assert.Equal ("41", Consulta ("SELECT estado FROM WTC_DESPACHOS WHERE nro_guia = 'G-1001'").Rows [0] [0]);

			Telefono.Pulsar ("btnFoto");
			Assert.True (Telefono.EsperarQue (() => Subido ("foto_G-1001_")));
			Telefono.Pulsar ("btnFirma");
			Telefono.Pulsar ("btnGuardarFirma");
			Assert.True (Telefono.EsperarQue (() => Subido ("firma_G-1001_")));
			// The signature's file name also goes out in an Img entry, as guide|file name.
			Assert.Contains (Enviados ("Img"), m => m.StartsWith ("G-1001|firma_G-1001_"));
		}

		[Fact]
		public void TrackingCronometraOtraActividadYVuelve ()
		{
			Telefono.Abrir ("Tracking");
			Telefono.Pulsar ("btnOtro");
			Assert.IsType<OtraActividad> (Telefono.Actual);
			Telefono.Escribir ("txtNombreActividad", "Capacitación");
			Telefono.Pulsar ("btnGuardar");

			Assert.IsType<Tracking> (Telefono.Actual);
			Assert.Equal ("Actividad: Capacitación", Telefono.Vista<TextView> ("btnLblActividad").Text);
			// Saving another activity returns to Tracking with its timer running and btnViaje
			// disabled. Pressing btnOtro again stops the timer and enables btnViaje.
			Assert.True (Telefono.Vista<Chronometer> ("dcTiempo").Corriendo);
			Assert.False (Telefono.Vista ("btnViaje").Enabled);

			Telefono.Pulsar ("btnOtro");
			Assert.False (Telefono.Vista<Chronometer> ("dcTiempo").Corriendo);
			Assert.True (Telefono.Vista ("btnViaje").Enabled);
		}
	}
}
