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
			Assert.True (Telefono.EsperarQue (() => Consulta ("SELECT * FROM WTC_CLIENTES").Rows.Count > 0));
			Assert.NotEmpty (Consulta ("SELECT * FROM WTC_EMPRESA").Rows);
		}

		[Fact]
		public void UnaClaveMalaMuestraElMensajeDelServidor ()
		{
			Telefono.Encender ();
			Telefono.EsperarQue (() => Telefono.Actual is Login);
			Telefono.Escribir ("login", "tec1");
			Telefono.Escribir ("login2", "otra");
			Telefono.Pulsar ("btnLogin1");

			Assert.IsType<Login> (Telefono.Actual);
			Assert.Contains (Dispositivo.Dialogos ().OfType<AlertDialog> (), d => d.Mensaje == "Contraseña incorrecta.");
		}

		[Fact]
		public void SinRedEntraQuienYaIngresoYUnSegundoInicioVaAlMenu ()
		{
			Ingresar ();
			Telefono.Apagar ();
			Telefono.Encender ();
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is MainMenu));

			Telefono.Pulsar ("imgBtn_LogOff");
			Telefono.Dialogo ("Aceptar");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is Login));

			Telefono.Red (false);
			Telefono.Escribir ("login", "tec1");
			Telefono.Escribir ("login2", "clave1");
			Telefono.Pulsar ("btnLogin1");
			Assert.True (Telefono.EsperarQue (() => Telefono.Actual is MainMenu));
		}

		[Fact]
		public void LaMensajeriaEnviaYRecibeOAvisaConVoz ()
		{
			Ingresar ();
			Telefono.Pulsar ("btnMsje");
			Telefono.Escribir ("edtMensaje", "Llego al cliente");
			Telefono.Pulsar ("btnEnviar");
			Assert.Contains ("Llego al cliente", Enviados ("MSJ"));

			Servidor.Almacen.Encolar (Imei, "Mje", "Pase por bodega");
			Telefono.Push ("nuevo");
			Assert.Contains ("Pase por bodega", Dispositivo.Texto (Telefono.Vista ("lyMensaje")));

			Telefono.Atras ();
			Servidor.Almacen.Encolar (Imei, "Mje", "Llame a central");
			Telefono.Push ("nuevo");
			Assert.Contains (Dispositivo.Notificaciones (), n => n.Titulo == "Mensaje");
			Assert.Contains ("Llame a central", Dispositivo.Dichos ());
		}

		[Fact]
		public void LaMensajeriaMuestraLoRecibidoEnElMenuSinError ()
		{
			Ingresar ();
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
