/*
 * Drives the Productos and Cobrar screens for guide G-1001 after login, then checks what the
 * screens show and the entries sent to the server. Each test first waits until the synced table it
 * needs (WTC_ITEMS or WTC_TIPOPAGOS) holds the server rows, then opens its screen with the extras
 * it needs.
 */
using System.Linq;
using Android.App;
using Android.Widget;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// The items and payments of tec1's guide G-1001 (server data: P-100 4 x 12000, P-200 2 x 4500; three payment types).
	public class CobrosTests : ConTelefono
	{
		string Texto (string id) => Telefono.Vista<TextView> (id).Text;

		[Fact]
		public void ProductosListaLosItemsYUnRechazoParcialDaElDescuento ()
		{
			Ingresar ();
			// The screen can only list the two item rows after they arrive from the server.
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_ITEMS WHERE nro_guia = 'G-1001'").Rows.Count == 2));
			Telefono.Abrir ("Productos", ("guia", "G-1001"), ("estado", "2"), ("totalFactura", "16500"));
			var filas = Telefono.Filas ("lvProductos");
			Assert.Contains ("P-100 | Pastilla de freno | 4 | UN | 12000", filas [0]);
			Assert.Contains ("P-200 | Líquido de frenos | 2 | LT | 4500", filas [1]);

			Telefono.Item ("lvProductos", "P-100");
			Telefono.Elegir ("spnCantRechazos", "1");
			// With totalFactura 16500 = 12000 + 4500, rejecting 1 of P-100's 4 units takes off
			// 12000 / 4 = 3000.
			Assert.Equal ("3000", Texto ("txtDescuentoProd"));
			Telefono.Pulsar ("btnAceptarR");
			// 16500 - 3000 = 13500.
			Assert.Equal ("13500", Texto ("txtTotalCobro"));

			Telefono.Pulsar ("btnGuardar");
			// Only the rejected item is sent, as guide|code|units rejected|discount|.
			Assert.Equal (new [] { "G-1001|P-100|1|3000|" }, Enviados ("Ite"));
		}

		[Fact]
		public void CobrarSumaDosPagosLosGuardaYRechazaUnoSinImporte ()
		{
			Ingresar ();
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_TIPOPAGOS").Rows.Count == 3));
			Telefono.Abrir ("Cobrar", ("guia", "G-1001"), ("totalFactura", "16500"), ("totalDescuento", "3000"));
			Telefono.Pulsar ("btnAgregarCobro");
			// Adding a payment with an empty importe is refused with this dialog and adds nothing.
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Para agregar un Cobro a la lista, debe ingresar un importe.");
			Telefono.Dialogo ("Aceptar");

			Telefono.Escribir ("txtImporte", "10000");
			Telefono.Escribir ("txtDescripcion", "Pago contado");
			Telefono.Pulsar ("btnAgregarCobro");
			Telefono.Elegir ("spnFormaPago", "CHEQUE");
			Telefono.Escribir ("txtImporte", "3500");
			Telefono.Escribir ("txtDescripcion", "Cheque 1234");
			Telefono.Pulsar ("btnAgregarCobro");
			// The amount to collect is 16500 - 3000 = 13500; the payments 10000 + 3500 cover it
			// and leave 0.
			Assert.Equal (new [] { "13500", "13500", "0" }, new [] { Texto ("txtTotalCobrar"), Texto ("txtTotalCobrado"), Texto ("txtResto") });

			// The search filters the payments by text. ZZ matches none, and CHE leaves only the
			// cheque at row 0, which is deleted and then entered again.
			Telefono.Escribir ("edtBuscarCobro", "ZZ");
			Assert.Empty (Telefono.Filas ("lvCobros"));
			Telefono.Escribir ("edtBuscarCobro", "CHE");
			Telefono.Pulsar ("lvCobros/0/list_delete_cobro");
			Telefono.Escribir ("edtBuscarCobro", "");
			Telefono.Elegir ("spnFormaPago", "CHEQUE");
			Telefono.Escribir ("txtImporte", "3500");
			Telefono.Escribir ("txtDescripcion", "Cheque 1234");
			Telefono.Pulsar ("btnAgregarCobro");

			Telefono.Pulsar ("btnGuardarCobro");
			// One Cob entry is sent: guide|discount| followed by each payment as
			// description;type;amount|, with the cheque as type 2. The deleted cheque is not
			// listed twice.
			Assert.Equal (new [] { "G-1001|3000|Pago contado;1;10000|Cheque 1234;2;3500|" }, Enviados ("Cob"));
			// Two local rows show that the deletion really removed the first cheque.
			Assert.Equal (2, Consulta ("SELECT * FROM WTC_COBROS WHERE nro_guia = 'G-1001'").Rows.Count);
		}
	}
}
