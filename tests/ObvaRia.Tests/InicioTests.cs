/*
 * Drives the app from its start through a simulated phone (Telefono). Each test either calls
 * Ingresar or powers the phone on. It then checks the current activity, the dialogs shown, the
 * local database through Consulta and the outbound items listed by code through Enviados, such as
 * "Ver", "MSJ", "err" and "Log". Server-side events are staged by queueing an item for this
 * phone's Imei in Servidor.Almacen and then sending a "nuevo" push, so the queue must be filled
 * before the push.
 */
using System.Linq;
using Android.App;
using ObvaRiaDispositivo;
using Xunit;

namespace ObvaRia.Tests
{
	// Splash, Login, MainMenu, messaging and push, driven from the app's start.
	public class InicioTests : ConTelefono
	{
		[Fact]
		public void UnUsuarioConocidoLlegaAlMenuConLosDatosDeSuMovil ()
		{
			Ingresar ();

			Assert.IsType<MainMenu> (Telefono.Actual);
			// Client rows are waited for rather than read at once, since they may arrive after the
			// menu is shown; the company table is read only after that wait.
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_CLIENTES").Rows.Count > 0));
			Assert.NotEmpty (Consulta ("SELECT * FROM WTC_EMPRESA").Rows);
			Assert.True (Telefono.EsperarQue (() => Enviados ("Ver").Length > 0));
			Assert.Empty (Enviados ("err"));
			// The stored Password preference must differ from the typed "clave1"; using "clave1"
			// as the default also makes a missing key fail the test.
			Assert.NotEqual ("clave1", Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (Application.Context).GetString ("Password", "clave1"));
		}

		[Fact]
		public void UnaClaveMalaMuestraElMensajeDelServidorSinRedEntraLaUltimaAceptadaYUnSegundoInicioVaAlMenu ()
		{
			Telefono.Encender ();
			Telefono.EsperarQue (() => Telefono.Actual is Login);
			Telefono.Escribir ("login", "tec1");
			Telefono.Escribir ("login2", "malaclave");
			Telefono.Pulsar ("btnLogin1");
			// A wrong password keeps the phone on Login and shows the server's own message in an
			// alert.
			Assert.IsType<Login> (Telefono.Actual);
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Contraseña incorrecta.");
			Telefono.Dialogo ("Aceptar");
			Telefono.Escribir ("login2", "clave1");
			Telefono.Pulsar ("btnLogin1");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is MainMenu));
			// Esperar lets pending work settle before the power cycle; the second Encender must
			// then reach MainMenu without a new login.
			Telefono.Esperar ();
			Telefono.Apagar ();
			Telefono.Encender ();
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is MainMenu));
			Telefono.Pulsar ("btnMsje");
			Telefono.Escribir ("edtMensaje", "Sigo en ruta");
			Telefono.Pulsar ("btnEnviar");
			Assert.Contains ("Sigo en ruta", Enviados ("MSJ"));
			Assert.Contains ("tec1 dice:", Dispositivo.Texto (Telefono.Vista ("lyMensaje")));
			Telefono.Atras ();

			Telefono.Pulsar ("imgBtn_LogOff");
			Telefono.Dialogo ("Aceptar");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is Login));

			// With the network off, a wrong password gets the generic error, while the last
			// accepted one, clave1, still reaches the menu.
			Telefono.Red (false);
			Telefono.Escribir ("login", "tec1");
			Telefono.Escribir ("login2", "malaclave");
			Telefono.Pulsar ("btnLogin1");
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Hubo un error al iniciar Session");
			Telefono.Dialogo ("Aceptar");
			Telefono.Escribir ("login2", "clave1");
			Telefono.Pulsar ("btnLogin1");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is MainMenu));
			// Exactly one stored login row for tec1 is expected after both the online and the
			// offline login.
			Assert.Single (Consulta ("SELECT * FROM TBT_LOGIN WHERE Mov_codigo = 'tec1'").Rows);
			// The network is restored and messaging is opened and left before the wait for a "Log"
			// item that starts with "tec1|".
			Telefono.Red (true);
			Telefono.Pulsar ("btnMsje");
			Telefono.Atras ();
			Assert.True (Telefono.EsperarQue (() => Enviados ("Log").Any (l => l.StartsWith ("tec1|"))));
		}

		[Fact]
		public void UnaOrdenDeCierreDelServidorDejaElTelefonoEnLogin ()
		{
			Ingresar ();
			// An "Off" item announced by push must bring the phone back to Login within the
			// explicit timeout of 45, and Login must persist across a restart.
			Servidor.Almacen.Encolar (Imei, "Off", "Cierre ordenado por central");
			Telefono.Push ("nuevo");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is Login, 45));
			Telefono.Apagar ();
			Telefono.Encender ();
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is Login));
		}

		[Fact]
		public void LaMensajeriaEnviaYRecibeOAvisaConVoz ()
		{
			Ingresar ();
			Telefono.Pulsar ("btnMsje");
			Telefono.Escribir ("edtMensaje", "Llego al cliente");
			Telefono.Pulsar ("btnEnviar");
			Assert.Contains ("Llego al cliente", Enviados ("MSJ"));

			// While the messaging screen is open, an incoming "Mje" item shows in its lyMensaje
			// layout.
			Servidor.Almacen.Encolar (Imei, "Mje", "Pase por bodega");
			Telefono.Push ("nuevo");
			Assert.Contains ("Pase por bodega", Dispositivo.Texto (Telefono.Vista ("lyMensaje")));

			// After messaging is left, the same kind of item raises a "Mensaje" notification and
			// is spoken; opening messaging then clears that notification.
			Telefono.Atras ();
			Servidor.Almacen.Encolar (Imei, "Mje", "Llame a central");
			Telefono.Push ("nuevo");
			Assert.Contains (Dispositivo.Notificaciones (), n => n.Titulo == "Mensaje");
			Assert.Contains ("Llame a central", Dispositivo.Dichos ());
			Telefono.Pulsar ("btnMsje");
			Assert.DoesNotContain (Dispositivo.Notificaciones (), n => n.Titulo == "Mensaje");
			Telefono.Pestana ("Menú Principal");
			Assert.IsType<MainMenu> (Telefono.Actual);
		}

		[Fact]
		public void LaMensajeriaMuestraLoRecibidoEnElMenuSinError ()
		{
			Ingresar ();
			// Here the message arrives before messaging is opened, so the screen must show it when
			// opened, and a later send must not queue an "Error en Mensajeria" item.
			Servidor.Almacen.Encolar (Imei, "Mje", "Pase por bodega");
			Telefono.Push ("nuevo");
			Telefono.Pulsar ("btnMsje");
			Assert.Contains ("Pase por bodega", Dispositivo.Texto (Telefono.Vista ("lyMensaje")));

			Telefono.Escribir ("edtMensaje", "Voy");
			Telefono.Pulsar ("btnEnviar");
			Assert.Contains ("Voy", Enviados ("MSJ"));
			Assert.DoesNotContain ("Error en Mensajeria", Enviados ("err"));
		}
	}
}
