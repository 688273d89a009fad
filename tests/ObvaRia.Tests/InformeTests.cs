/*
 * Each test reaches InformeVisitaTerreno for order 1001, either through AbrirInforme or by opening
 * trabajosParametrizados directly. It then adds a spare part, a lubricant, a photo, a signature or
 * a parameterised job, or saves the whole report. The checks cover the entries sent, the local
 * tables, the files the server stored and which activity is shown afterwards.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// The field visit report (InformeVisitaTerreno) of a work order the server queued, with its spare parts,
	// lubricants, photo, signature and parameterised jobs.
	public class InformeTests : ConTelefono
	{
		// from the menu: order 1001, the IVT activity "Inspección del equipo"
		void AbrirInforme ()
		{
			IngresarConOrdenes ();
			Telefono.Pulsar ("btnCerrarViaje");
			Telefono.Elegir ("spnTrabajos", "1");
			Telefono.Elegir ("spnActividades", "2-Inspección del equipo");
			Telefono.Pulsar ("btnVisitaGuardar");
			// Saving the visit with this activity must land on the report; the tests that call
			// AbrirInforme start from here.
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
		}

		/// <summary>
		/// True when any alert dialog shown so far has exactly this text.
		/// </summary>
		bool Dialogo (string mensaje) => Dispositivo.Dialogos ().OfType<AlertDialog> ().Any (d => d.Mensaje == mensaje);

		[Fact]
		public void RepuestosAgregaUnRepuestoQueSeVeEnElInforme ()
		{
			AbrirInforme ();
			Telefono.Pulsar ("btnRepuesto");
			Telefono.Escribir ("txtL_Cod", "BAT-12");
			Telefono.Escribir ("txtL_Qty", "1");
			Telefono.Escribir ("etRNombre", "Batería 12V");
			Telefono.Escribir ("txtL_UM", "un");
			Telefono.Pulsar ("btn_save_line");

			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
			Assert.Contains ("BAT-12 | Batería 12V | 1 | un", Telefono.Filas ("RepuestosListView"));
			// The REP entry is code|quantity|name|order|unit| followed by two empty fields.
			Assert.Equal ("BAT-12|1|Batería 12V|1001|un|||", Enviados ("REP").Single ());
		}

		[Fact]
		public void LubricantesGuardaUnLubricanteDeLaOrden ()
		{
			AbrirInforme ();
			Telefono.Pulsar ("btnLubricante");
			Telefono.Escribir ("txtCodigo", "GR-2");
			Telefono.Escribir ("txtLubricante", "Grasa EP2");
			Telefono.Escribir ("txtCantidad", "3");
			Telefono.Escribir ("txtUnidadMedida", "kg");
			Telefono.Pulsar ("btnGuardarLubricante");

			// The lubricant row is stored against order 1001, the order of the open report.
			Assert.Equal ("1001", Consulta ("SELECT ot_numero FROM TBT_SK_LUBRICANTES WHERE codigo = 'GR-2'").Rows [0] ["ot_numero"]);
			Assert.Equal ("GR-2|Grasa EP2|3|1001|kg|", Enviados ("LUB").Single ());
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
		}

		[Fact]
		public void UnInformeIncompletoSeRechazaYUnoCompletoEnviaIVTyEND ()
		{
			AbrirInforme ();
			Telefono.Elegir ("statusSpn", "3-Pedido entregado");
			foreach (var id in new[] { "txtObservacionesAdicionales", "txtEvaluacionFalla", "txtTrabajosRealizados", "txtObservaciones", "txtNombreFirma", "txtRutFirma" })
				Telefono.Escribir (id, "ok");
			foreach (var id in new[] { "rbBueno1", "rbBueno2", "rbBueno3", "rbRegular4", "rbBueno5", "rbMalo6", "rbMedio", "rbSi1", "rbNo2", "rbNo3" })
				Telefono.Marcar (id);
			Telefono.Pulsar ("btnGuardar");
			// With every field but txtCargoFirma filled, the save is refused and no IVT entry is
			// sent.
			Assert.True (Dialogo ("Debe ingresar datos en el campo Cargo Firma"));
			Assert.Empty (Enviados ("IVT"));

			Telefono.Escribir ("txtCargoFirma", "Jefe de taller");
			Telefono.Pulsar ("btnGuardar");
			Assert.StartsWith ("1001|", Enviados ("IVT").Single ());
			// The radio answers appear in the IVT entry in the order of the buttons marked: Bueno,
			// Bueno, Bueno, Regular, Bueno, Malo, Medio, Si, No, No.
			Assert.Contains ("|Bueno|Bueno|Bueno|Regular|Bueno|Malo|Medio|Si|No|No|ok|ok|Jefe de taller||1|1|1|1|1|3|", Enviados ("IVT").Single ());
			// A completed report also sends an END entry starting 1001|99|. It sets the local
			// visit state to 3, the value chosen in statusSpn, and returns to lista_Trabajos.
			Assert.StartsWith ("1001|99|", Enviados ("END").Single ());
			Assert.Equal ("3", Consulta ("SELECT ot_Estado FROM TBT_SK_VISITA_TERRENO WHERE ot_Numero = '1001'").Rows [0] ["ot_Estado"]);
			Assert.IsType<lista_Trabajos> (Telefono.Actual);
		}

		[Fact]
		public void UnaFotoYUnaFirmaDelInformeLleganAlServidor ()
		{
			AbrirInforme ();
			Telefono.Pulsar ("btnImagenes");
			Assert.True (Telefono.EsperarQue (() => Dialogo ("Foto enviada correctamente.")));
			// The Img entry is order|file name. Field 1 is the name the server must have stored in
			// its archivos folder.
			string foto = Enviados ("Img").Single ().Split ('|') [1];
			Assert.StartsWith ("foto_1001_", foto);
			Assert.True (File.Exists (Servidor.Almacen.RutaArchivo (foto)));

			Telefono.Pulsar ("btnFirma");
			Telefono.Pulsar ("btnGuardarFirma");
			Assert.True (Telefono.EsperarQue (() => Dispositivo.Toasts ().Contains ("Firma subida correctamente")));
			// The signature's Img entry is the latest one, after the photo's.
			string firma = Enviados ("Img").Last ();
			Assert.StartsWith ("1001|firma_1001_", firma);
			Assert.True (File.Exists (Servidor.Almacen.RutaArchivo (firma.Split ('|') [1])));
		}

		[Fact]
		public void UnTrabajoParametrizadoSeGuardaYVuelveAlInforme ()
		{
			IngresarConOrdenes ();
			// The screen is opened directly with the order and AFI extras instead of from the
			// report.
			Telefono.Abrir ("trabajosParametrizados", ("nro_guia", "1001"), ("AFI", "AFI-0101"));
			Telefono.Elegir ("cmbTrabajoParametrizado", "2-Cambio de filtros");
			Telefono.Escribir ("txtCausaTrabajo", "Filtro tapado");
			Telefono.Escribir ("txtMedidaTrabajo", "Cambio de filtro");
			Telefono.Pulsar ("btnGuardarTrabajo");

			var fila = Consulta ("SELECT * FROM TrabajosParametrizados").Rows [0];
			// The job id 2 of "2-Cambio de filtros" is stored together with the cause and the
			// measure.
			Assert.Equal ("2|Filtro tapado|Cambio de filtro", $"{fila ["Trabajo"]}|{fila ["Causa"]}|{fila ["Medida"]}");
			Assert.IsType<InformeVisitaTerreno> (Telefono.Actual);
			// Saving returns to the report, which shows the order's client.
			Assert.Equal ("Constructora Andes", Telefono.Vista<EditText> ("txtCliente").Text);
		}
	}
}
