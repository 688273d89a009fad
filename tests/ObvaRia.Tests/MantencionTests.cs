using System;
using System.Linq;
using Android.App;
using Android.Widget;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// Preventive maintenance (from the menu through the safety survey) and hour-meter readings, driven from the app's start.
	public class MantencionTests : ConTelefono
	{
		// tec1's maintenance order MP-1001 (server data) for AFI-0101, opened from the menu through the safety survey
		void AbrirMantencion ()
		{
			Ingresar ();
			// EsperarQue returns a bool; asserting it makes a timeout fail here rather than later
			// inside the form.
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_DESPACHOS WHERE TipoTarea = 'MP'").Rows.Count > 0));
			Telefono.Pulsar ("btnMantencion");
			Telefono.Escribir ("txtAfi", "AFI-0101");
			// Survey rows 1, 2, 4 and 5 get the same option. btnIngresarGuia then moves on to the
			// report, where 990 is entered as the hour-meter reading.
			foreach (int fila in new[] { 1, 2, 4, 5 }) Telefono.Pulsar ($"PreguntasListView/{fila}/radioB31");
			Telefono.Pulsar ("btnIngresarGuia");
			Telefono.Escribir ("txtHorometro", "990");
		}

		[Fact]
		public void LaOrdenLlenaElInformeYEsteLlegaConFotoYFirma ()
		{
			AbrirMantencion ();
			Assert.IsType<MantencionPreventiva> (Telefono.Actual);
			Assert.Equal ("Constructora Andes", Telefono.Vista<EditText> ("txtCliente").Text);
			Assert.Equal ("PPT-3301", Telefono.Vista<EditText> ("txtPpt").Text);

			Telefono.Escribir ("txtDanosClientes", "Ninguno");
			Telefono.Marcar ("chkSinFirma");
			Telefono.Pulsar ("btnGuardar");
			// The saved report is sent as MP content that starts with order, AFI and hour-meter
			// reading.
			Assert.Contains (Enviados ("MP"), m => m.StartsWith ("MP-1001|AFI-0101|990|"));

			Telefono.Pulsar ("btnFoto");
			// Uploads arrive after the tap, so they are waited for; the photo name joins AFI and
			// the reading.
			Assert.True (Telefono.EsperarQue (() => Subido ("foto_AFI-0101-990")));
			Telefono.Pulsar ("btnFirma");
			Telefono.Pulsar ("btnGuardarFirma");
			Assert.True (Telefono.EsperarQue (() => Subido ("firma_MP-1001_")));
			Assert.Contains (Enviados ("Img"), m => m.StartsWith ("MP-1001|firma_MP-1001_"));
		}

		[Fact]
		public void UnInformeSinDanosClienteSeRechazaConSuMensaje ()
		{
			AbrirMantencion ();
			Telefono.Marcar ("chkSinFirma");
			Telefono.Pulsar ("btnGuardar");

			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Debe ingresar datos en el campo Daños Cliente");
			// After the rejected save, no order row holds the 990 reading.
			Assert.Empty (Consulta ("SELECT * FROM WTC_DESPACHOS WHERE Horometro = '990'").Rows);
		}

		[Fact]
		public void UnaLecturaDeHorometroLlegaYLaPausaVuelveAElla ()
		{
			Ingresar ();
			Telefono.Abrir ("IngresarHorometro");
			Telefono.Escribir ("txtAfi", "AFI-0202");
			Telefono.Escribir ("txtHorometro", "1500");
			Telefono.Escribir ("txtFirmaName", "Ana Fuentes");
			Telefono.Gps (-33.4372, -70.6506);
			Telefono.Pulsar ("btnAccept");
			// The IHO content starts with the AFI plus today's date as yyyyMMdd. The GPS fix set
			// before accepting appears as latitude and longitude fields.
			Assert.Contains ($"AFI-0202-{DateTime.Now:yyyyMMdd}|IHO|AFI-0202||1500|", Enviados ("IHO").FirstOrDefault ());
			Assert.Contains ("|-33.4372|-70.6506|", Enviados ("IHO").FirstOrDefault ());

			Telefono.Menu ("menu_pausa");
			Telefono.Pulsar ("btnColacion");
			// Ending the pause returns to the hour-meter screen it was opened from.
			Assert.IsType<TiempoPausa> (Telefono.Actual);
			Telefono.Pulsar ("btnFinContadorMenu");
			Assert.IsType<IngresarHorometro> (Telefono.Actual);
		}
	}
}
