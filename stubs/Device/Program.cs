// The device's console: `dotnet run --project stubs/Device`. It starts the server stand-in (unless OBVARIA_SERVER
// names one already running), boots the app and reads one command a line; after each it prints the screen.
using System;
using System.IO;
using System.Linq;
using ObvaRiaServidor;

namespace ObvaRiaDispositivo
{
	static class Program
	{
		const string Ayuda = "comandos: type ID TEXTO | click ID | touch ID [X,Y ...] | check ID | pick ID N|TEXTO | item ID N|TEXTO | menu ID|home | tab TEXTO | dialog BOTON | back"
			+ " | gps LAT LNG | net on|off | scan TEXTO | push TEXTO | start CLASE [clave=valor ...] | show | quit";

		static int Main (string[] args)
		{
			string carpeta = Environment.GetEnvironmentVariable ("OBVARIA_DEVICE_DATA") ?? Path.Combine (Path.GetTempPath (), "obvaria-dispositivo");
			string url = Environment.GetEnvironmentVariable ("OBVARIA_SERVER");
			Servidor servidor = null;
			if (url == null) {
				servidor = Servidor.Iniciar (8090);
				url = servidor.Url;
			}
			Console.WriteLine ($"Dispositivo: datos en {carpeta}, red por {url}");
			Console.WriteLine (Ayuda);
			var d = new Dispositivo (carpeta, url);
			d.Encender ();
			Console.Write (d.Pantalla ());
			string linea;
			while ((linea = Console.ReadLine ()) != null) {
				var p = linea.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (p.Length == 0) continue;
				string resto = linea.Trim ().Length > p [0].Length ? linea.Trim ().Substring (p [0].Length).Trim () : "";
				try {
					switch (p [0]) {
					case "type": d.Escribir (p [1], p.Length > 2 ? p [2] : ""); break;
					case "click": d.Pulsar (p [1]); break;
					case "touch": d.Tocar (p [1], resto.Split (' ', StringSplitOptions.RemoveEmptyEntries).Skip (1).Select (x => x.Split (',')).Select (x => (float.Parse (x [0], System.Globalization.CultureInfo.InvariantCulture), float.Parse (x [1], System.Globalization.CultureInfo.InvariantCulture))).ToArray ()); break;
					case "check": d.Marcar (p [1]); break;
					case "pick": d.Elegir (p [1], p [2]); break;
					case "item": d.Item (p [1], p [2]); break;
					case "menu": d.Menu (p [1]); break;
					case "dialog": if (!d.Dialogo (resto)) Console.WriteLine ("(no hay ese boton)"); break;
					case "tab": d.Pestana (resto); break;
					case "back": d.Atras (); break;
					case "gps": d.Gps (double.Parse (p [1], System.Globalization.CultureInfo.InvariantCulture), double.Parse (p [2], System.Globalization.CultureInfo.InvariantCulture)); break;
					case "net": d.Red (p [1] == "on"); break;
					case "scan": d.Escanear (resto); break;
					case "push": d.Push (resto); break;
					case "start": d.Abrir (p [1], resto.Split (' ', StringSplitOptions.RemoveEmptyEntries).Skip (1).Select (x => x.Split ('=', 2)).Select (x => (x [0], x.Length > 1 ? x [1] : "")).ToArray ()); break;
					case "show": d.Esperar (); break;
					case "quit": servidor?.Dispose (); return 0;
					default: Console.WriteLine (Ayuda); continue;
					}
				} catch (Exception e) {
					Console.WriteLine ("(" + e.Message + ")");
				}
				Console.Write (d.Pantalla ());
			}
			servidor?.Dispose ();
			return 0;
		}
	}
}
