/*
 * Drives work orders as a person would, each test starting from IngresarConOrdenes with tec1
 * logged in and both field visits filed. Closing the trip lists the orders, and saving an activity
 * sends a CHK check-in; an IVT activity opens the visit report filled from the order. Checkin
 * opens the trip timer, and ending it opens the safety survey, which must be fully answered before
 * the report opens. Pauses return to the screen they came from, and Seguridad saves a checklist
 * locally and sends it as SEG.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// Work orders (lista_Trabajos), check-in, travel and pauses, the safety surveys, driven from the app's start.
	public class TrabajosTests : ConTelefono
	{
		[Fact]
		public void CerrarViajeMuestraLasOrdenesYUnaActividadIVTAbreElInforme ()
		{
			IngresarConOrdenes ();
			Telefono.Pulsar ("btnCerrarViaje");
			// Each order row reads client, description and client again, joined by hyphens.
			Assert.Equal (new[] { "Minera Los Bronces-Reparación sistema hidráulico-Minera Los Bronces", "Constructora Andes-Mantención preventiva 500 h-Constructora Andes" }, Telefono.Filas ("spnTrabajos"));

			// Choosing entry "1" and saving sends a CHK for order 1001 with activity 1 and shows
			// the next activity.
			Telefono.Elegir ("spnTrabajos", "1");
			Telefono.Pulsar ("btnVisitaGuardar");
			Assert.Equal ("Traslado a faena", Telefono.Vista<TextView> ("lblActividad").Text);
			Assert.Contains (Enviados ("CHK"), c => c.StartsWith ("1001|1|"));

			// Activity 2 leads to InformeVisitaTerreno, filled from order 1001: client, AFI, the
			// client's description, the service lists and the order's spare part.
			Telefono.Elegir ("spnActividades", "2-Inspección del equipo");
			Telefono.Pulsar ("btnVisitaGuardar");
			Assert.Contains (Enviados ("CHK"), c => c.StartsWith ("1001|2|"));
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
			Assert.Equal ("Constructora Andes", Telefono.Vista<EditText> ("txtCliente").Text);
			Assert.Equal ("1001", Telefono.Vista<EditText> ("txtNumeroOT").Text);
			Assert.Equal ("AFI-0101", Telefono.Vista<EditText> ("txtAfi").Text);
			Assert.Equal ("Ruido en frenos", Telefono.Vista<EditText> ("txtDescripcionCliente").Text);
			Assert.Equal (new[] { "1-Mantención", "2-Reparación", "3-Instalación" }, Telefono.Filas ("spnTipoServicio"));
			Assert.Equal (new[] { "1-Preventiva", "3-Predictiva" }, Telefono.Filas ("spnGrupoServicio"));
			Assert.Equal (3, Telefono.Filas ("spnAplicacion").Count);
			Assert.Equal (new[] { "FIL-100 | Filtro de aceite | 2" }, Telefono.Filas ("RepuestosListView"));
		}

		[Fact]
		public void CheckinViajaYLaEncuestaDelServidorAbreElInformeDeLaOrden ()
		{
			IngresarConOrdenes ();
			Telefono.Abrir ("Checkin");
			// The AFI field takes the order number here; saving records it in WTC_Checkin and
			// opens the trip timer.
			Telefono.Escribir ("txtAfi", "1001");
			Telefono.Pulsar ("btnGuardar");
			Assert.IsType<TiempoViaje> (Telefono.Actual);
			Assert.Equal ("1001", Consulta ("SELECT AFI FROM WTC_Checkin").Rows [0] ["AFI"]);

			// Ending the trip opens the survey with the order number carried over.
			Telefono.Pulsar ("btnFinContadorMenu");
			Assert.Equal ("1001", Telefono.Vista<EditText> ("txtAfi").Text);
			Assert.Contains ("5 | ¿El área está señalizada y aislada? | Sí | No", Telefono.Filas ("PreguntasListView"));
			// Answering only row 1 is rejected with a dialog, and nothing is sent as SE.
			Telefono.Pulsar ("PreguntasListView/1/radioB31");
			Telefono.Pulsar ("btnIngresarGuia");
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Debe responder todas las preguntas de la encuesta de Riesgos.");
			Assert.Empty (Enviados ("SE"));

			// Rows 2, 4 and 5 get the other option. The SE content then starts with the order and
			// ends with the device IMEI followed by three empty fields, and a CHK with activity 97
			// is sent.
			foreach (int fila in new[] { 2, 4, 5 }) Telefono.Pulsar ($"PreguntasListView/{fila}/radioB32");
			Telefono.Pulsar ("btnIngresarGuia");
			Assert.StartsWith ("1001|", Enviados ("SE").Single ());
			Assert.EndsWith ("|1222|" + Imei + "|||", Enviados ("SE").Single ());
			Assert.Contains (Enviados ("CHK"), c => c.StartsWith ("1001|97|"));
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
			Assert.Equal ("Mantención preventiva 500 h", Telefono.Vista<EditText> ("txtDescripcion").Text);
		}

		[Fact]
		public void UnaPausaDelViajeVuelveAlRelojDelViaje ()
		{
			IngresarConOrdenes ();
			Telefono.Abrir ("Checkin");
			Telefono.Escribir ("txtAfi", "1001");
			Telefono.Pulsar ("btnGuardar");
			// The trip runs 1.5 s before the pause. Afterwards the still-running chronometer's
			// Base must lie between 1500 and 60000 ms back, so the pause did not reset it.
			System.Threading.Thread.Sleep (1500);
			Telefono.Menu ("menu_share");
			Telefono.Pulsar ("btnColacion");
			Assert.Equal ("Colación", Telefono.Vista<TextView> ("lblactividad").Text);

			Telefono.Pulsar ("btnFinContadorMenu");
			Assert.IsType<TiempoViaje> (Telefono.Actual);
			var reloj = Telefono.Vista<Chronometer> ("tiempoStop");
			Assert.True (reloj.Corriendo);
			Assert.InRange (SystemClock.ElapsedRealtime () - reloj.Base, 1500, 60000);
			// Ending the trip again opens the survey for 1001.
			Telefono.Pulsar ("btnFinContadorMenu");
			Assert.Equal ("1001", Telefono.Vista<EditText> ("txtAfi").Text);
		}

		[Fact]
		public void SeguridadGuardaLaListaDeChequeo ()
		{
			IngresarConOrdenes ();
			// Seguridad is opened with the myAFI and TipoTarea extras. Marking chkG1Q2 shows in
			// the SEG content as "010000", the second of six flags, followed by twenty zero flags
			// for the other group.
			Telefono.Abrir ("Seguridad", ("myAFI", "1001"), ("TipoTarea", "IVT"));
			Telefono.Marcar ("chkG1Q2");
			Telefono.Escribir ("txtRiesgo", "Caída");
			Telefono.Escribir ("txtMedida", "Arnés");
			Telefono.Pulsar ("btnIngresarGuia");

			// The row saved in TBT_SEGURIDAD must hold the measure typed in.
			Assert.Equal ("Arnés", Consulta ("SELECT Medida FROM TBT_SEGURIDAD WHERE AFI = '1001'").Rows [0] ["Medida"]);
			Assert.StartsWith ("1001|Caída|Arnés|010000|00000000000000000000|", Enviados ("SEG").Single ());
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
			Assert.Equal ("1001", Telefono.Vista<EditText> ("txtNumeroOT").Text);
		}
	}
}
