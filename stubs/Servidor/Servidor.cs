// Stand-in for the company's servers that can't be had here (the WCF service Service1.svc, the upload service
// subirArchivosVer2) and for Google's geocoding and directions: one HTTP server on 127.0.0.1 only, which the device
// reaches as its HTTP proxy. It answers by path whatever host the request names, and never forwards anything.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ObvaRiaServidor
{
	public sealed class Servidor : IDisposable
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tempuri = "http://tempuri.org/";

		readonly WebApplication app;

		// its data and state: what it queued, what the mobiles sent, the uploaded files
		public Almacen Almacen { get; }

		// e.g. http://127.0.0.1:8090: what the device's proxy is set to
		public string Url { get; }

		// `dotnet run --project stubs/Servidor`: the port of OBVARIA_SERVER (default 8090), the state in OBVARIA_SERVER_DATA
		public static void Main ()
		{
			var url = new Uri (Environment.GetEnvironmentVariable ("OBVARIA_SERVER") ?? "http://127.0.0.1:8090");
			using var servidor = new Servidor (url.Port, null, true);
			Console.WriteLine ($"Servidor de ObvaRia en {servidor.Url}, estado en {servidor.Almacen.Carpeta}");
			servidor.app.WaitForShutdown ();
		}

		// puerto 0 takes a free one; carpeta null: OBVARIA_SERVER_DATA, else a folder under the temp dir
		public static Servidor Iniciar (int puerto = 8090, string carpeta = null) => new Servidor (puerto, carpeta, false);

		Servidor (int puerto, string carpeta, bool registro)
		{
			Almacen = new Almacen (carpeta ?? Environment.GetEnvironmentVariable ("OBVARIA_SERVER_DATA") ?? Path.Combine (Path.GetTempPath (), "obvaria-servidor"),
				Path.Combine (AppContext.BaseDirectory, "datos.json"));
			var builder = WebApplication.CreateSlimBuilder (new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			if (!registro)
				builder.Logging.ClearProviders ();
			builder.WebHost.UseUrls ($"http://127.0.0.1:{puerto}");
			app = builder.Build ();
			app.Run (Atender);
			app.Start ();
			Url = app.Urls.First ();
		}

		public void Dispose ()
		{
			app.StopAsync ().GetAwaiter ().GetResult ();
			((IDisposable)app).Dispose ();
		}

		async Task Atender (HttpContext c)
		{
			var q = c.Request.Query;
			switch (c.Request.Path.Value.TrimEnd ('/').ToLowerInvariant ()) {
			case "/wcf_obvaria/service1.svc":
				await Servicio (c);
				break;
			case "/subirarchivosver2":
				await Subir (c);
				break;
			case "/maps/api/geocode/json":
				await Json (c, Almacen.Geocodificar (q ["address"]));
				break;
			case "/maps/api/directions/json":
				await Json (c, Almacen.Indicaciones (q ["origin"], q ["destination"]));
				break;
			case "/servidor/encolar" when c.Request.Method == "POST":
				var m = await JsonSerializer.DeserializeAsync<Mensaje> (c.Request.Body, Almacen.Opciones);
				await Json (c, new { IDMensaje = Almacen.Encolar (m.Movil, m.Codigo, m.Contenido) });
				break;
			case "/servidor/recibidos":
				await Json (c, Almacen.Recibidos (q ["movil"]));
				break;
			case "/servidor/archivos":
				await Json (c, Almacen.Archivos ());
				break;
			default:
				c.Response.StatusCode = 404;
				break;
			}
		}

		static Task Json (HttpContext c, object valor)
		{
			c.Response.ContentType = "application/json; charset=utf-8";
			return c.Response.WriteAsync (JsonSerializer.Serialize (valor, Almacen.Opciones));
		}

		// SOAP 1.1 as BasicHttpBinding sends it: <Op xmlns="http://tempuri.org/"><param>…</param></Op>
		async Task Servicio (HttpContext c)
		{
			var doc = await XDocument.LoadAsync (c.Request.Body, LoadOptions.None, c.RequestAborted);
			var op = doc.Root?.Element (Soap + "Body")?.Elements ().FirstOrDefault ();
			string nombre = op?.Name.LocalName ?? "";
			string P (string n) => (string)op.Element (Tempuri + n) ?? "";
			string accion = c.Request.Headers ["SOAPAction"].ToString ().Trim ('"');
			string resultado = accion != "http://tempuri.org/IService1/" + nombre ? null : nombre switch {
				"LoginRetail" => Almacen.Login (P ("parametros")),
				"MessagesMobiletoDB_2" => Almacen.Recibir (P ("idMobile"), P ("serializedMessageList")),
				"MessagesDBtoMobile" => Almacen.Entregar (P ("idMobile")),
				"UpdateTableOUT_3" => Almacen.Confirmar (P ("idMobile"), P ("listIDMensajesString")),
				"MensajePanico_2" => Almacen.Panico (P ("idMobile"), P ("serializedMessage")),
				"UpdateTBT_IDMobile_Cliente_2" => Almacen.Clave (P ("idMobile"), P ("idGCM")),
				_ => null
			};
			var cuerpo = resultado != null
				? new XElement (Tempuri + (nombre + "Response"), new XElement (Tempuri + (nombre + "Result"), resultado))
				: new XElement (Soap + "Fault", new XElement ("faultcode", "s:Client"), new XElement ("faultstring", "Operación no disponible: " + accion));
			c.Response.StatusCode = resultado != null ? 200 : 500;
			c.Response.ContentType = "text/xml; charset=utf-8";
			var sobre = new XElement (Soap + "Envelope", new XAttribute (XNamespace.Xmlns + "s", Soap), new XElement (Soap + "Body", cuerpo));
			await c.Response.WriteAsync (sobre.ToString (SaveOptions.DisableFormatting));
		}

		// the multipart/form-data of WebClient.UploadFile: each file is kept by its name
		async Task Subir (HttpContext c)
		{
			var archivos = c.Request.HasFormContentType ? (await c.Request.ReadFormAsync ()).Files : null;
			foreach (var archivo in archivos ?? Enumerable.Empty<IFormFile> ()) {
				using var destino = File.Create (Almacen.RutaArchivo (archivo.FileName));
				await archivo.CopyToAsync (destino);
			}
			await c.Response.WriteAsync (archivos?.Count > 0 ? "Guardado" : "Error al Guardar");
		}
	}
}
