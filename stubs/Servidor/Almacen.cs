// Stand-in for the company's databases (users, the message queues to and from each mobile, push keys, uploaded files)
// and for Google's address data: the seed is datos.json, the state a JSON file (estado.json) in a folder of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace ObvaRiaServidor
{
	// a message to or from a mobile, as COM_Mensaje {IDMensaje, Codigo, Contenido} plus what the server keeps of it
	public class Mensaje
	{
		public int IDMensaje;
		public string Codigo, Contenido, Movil;
		public bool Entregado;
		public DateTime Fecha;
	}

	public class Almacen
	{
		public const int Lote = 50;

		internal static readonly JsonSerializerOptions Opciones = new JsonSerializerOptions {
			IncludeFields = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		class Usuario { public string usuario, clave, nombre; }
		class Direccion { public string texto; public double lat, lng; }
		class Datos { public List<Usuario> usuarios; public List<Direccion> direcciones; public Dictionary<string, List<string>> mensajes; }
		class Ingreso { public string user, pass, movil, empresa, deviceId; }

		class Estado
		{
			public int Ultimo;
			public List<Mensaje> Cola = new List<Mensaje> (), Recibidos = new List<Mensaje> ();
			public Dictionary<string, List<string>> Moviles = new Dictionary<string, List<string>> ();
			public Dictionary<string, string> Claves = new Dictionary<string, string> ();
		}

		readonly Datos datos;
		readonly Estado estado;
		readonly string archivoEstado;

		public string Carpeta { get; }

		public Almacen (string carpeta, string archivoDatos)
		{
			Carpeta = carpeta;
			Directory.CreateDirectory (Path.Combine (carpeta, "archivos"));
			datos = JsonSerializer.Deserialize<Datos> (File.ReadAllText (archivoDatos), Opciones);
			archivoEstado = Path.Combine (carpeta, "estado.json");
			estado = File.Exists (archivoEstado) ? JsonSerializer.Deserialize<Estado> (File.ReadAllText (archivoEstado), Opciones) : new Estado ();
		}

		void Guardar () => File.WriteAllText (archivoEstado, JsonSerializer.Serialize (estado, Opciones));

		static string Respuesta (bool status, string mensaje) => JsonSerializer.Serialize (new { Status = status, Message = mensaje }, Opciones);

		// LoginRetail: a user's first login with a mobile queues that user's seed messages for it
		public string Login (string parametros)
		{
			var ingreso = JsonSerializer.Deserialize<Ingreso> (parametros, Opciones);
			var usuario = datos.usuarios.FirstOrDefault (u => string.Equals (u.usuario, ingreso?.user, StringComparison.OrdinalIgnoreCase));
			if (usuario == null)
				return Respuesta (false, "El usuario no existe.");
			if (usuario.clave != ingreso.pass)
				return Respuesta (false, "Contraseña incorrecta.");
			lock (estado) {
				if (!estado.Moviles.TryGetValue (usuario.usuario, out var moviles))
					estado.Moviles [usuario.usuario] = moviles = new List<string> ();
				if (!string.IsNullOrEmpty (ingreso.deviceId) && !moviles.Contains (ingreso.deviceId)) {
					moviles.Add (ingreso.deviceId);
					foreach (var clave in new [] { "*", usuario.usuario })
						foreach (var linea in datos.mensajes.GetValueOrDefault (clave) ?? new List<string> ()) {
							var partes = linea.Split ('|', 2);
							Encolar (ingreso.deviceId, partes [0], partes.Length > 1 ? partes [1] : "");
						}
				}
				Guardar ();
			}
			return Respuesta (true, "Bienvenido, " + usuario.nombre + ".");
		}

		public int Encolar (string movil, string codigo, string contenido)
		{
			lock (estado) {
				var m = new Mensaje { IDMensaje = ++estado.Ultimo, Movil = movil, Codigo = codigo, Contenido = contenido, Fecha = DateTime.Now };
				estado.Cola.Add (m);
				Guardar ();
				return m.IDMensaje;
			}
		}

		bool Pendientes (string movil) => estado.Cola.Any (m => m.Movil == movil && !m.Entregado);

		// MessagesDBtoMobile: the queued messages not yet delivered, at most Lote
		public string Entregar (string movil)
		{
			lock (estado)
				return JsonSerializer.Serialize (estado.Cola.Where (m => m.Movil == movil && !m.Entregado).Take (Lote)
					.Select (m => new { m.IDMensaje, m.Codigo, m.Contenido }), Opciones);
		}

		// UpdateTableOUT_3: marks the acknowledged ids delivered; "true" while more are pending
		public string Confirmar (string movil, string ids)
		{
			var lista = JsonSerializer.Deserialize<List<int>> (ids);
			lock (estado) {
				foreach (var m in estado.Cola.Where (m => m.Movil == movil && lista.Contains (m.IDMensaje)))
					m.Entregado = true;
				Guardar ();
				return Pendientes (movil) ? "true" : "false";
			}
		}

		// MessagesMobiletoDB_2: keeps each message, answers the ids accepted
		public string Recibir (string movil, string lista)
		{
			var mensajes = JsonSerializer.Deserialize<List<Mensaje>> (lista, Opciones).Where (m => m?.Codigo != null).ToList ();
			lock (estado) {
				foreach (var m in mensajes) {
					m.Movil = movil;
					m.Fecha = DateTime.Now;
					estado.Recibidos.Add (m);
				}
				Guardar ();
			}
			return JsonSerializer.Serialize (mensajes.Select (m => m.IDMensaje));
		}

		// MensajePanico_2
		public string Panico (string movil, string mensaje) => Recibir (movil, "[" + mensaje + "]") == "[]" ? "false" : "true";

		// UpdateTBT_IDMobile_Cliente_2: the mobile's push key
		public string Clave (string movil, string idGCM)
		{
			lock (estado) {
				estado.Claves [movil] = idGCM;
				Guardar ();
			}
			return "true";
		}

		// what a mobile sent (all mobiles when movil is null or empty)
		public List<Mensaje> Recibidos (string movil)
		{
			lock (estado)
				return estado.Recibidos.Where (m => string.IsNullOrEmpty (movil) || m.Movil == movil).ToList ();
		}

		public string RutaArchivo (string nombre) => Path.Combine (Carpeta, "archivos", Path.GetFileName (nombre));

		public string [] Archivos () => Directory.GetFiles (Path.Combine (Carpeta, "archivos")).Select (Path.GetFileName).OrderBy (n => n).ToArray ();

		// addresses match case-insensitively, with or without a trailing ", Chile"
		static string Normal (string s) => Regex.Replace (Regex.Replace (s ?? "", @"\s*,\s*chile\s*$", "", RegexOptions.IgnoreCase), @"\s+", " ").Trim ().ToLowerInvariant ();

		/// <summary>
		/// Only addresses listed in datos.json are found, and only when they equal the given text
		/// after Normal; Google's geocoder also resolves addresses it holds no exact text for.
		/// </summary>
		Direccion Buscar (string texto) => datos.direcciones.FirstOrDefault (d => Normal (d.texto) == Normal (texto));

		static object Lugar (double lat, double lng) => new { lat, lng };

		public object Geocodificar (string direccion)
		{
			var d = Buscar (direccion);
			if (d == null)
				return new { results = new object [0], status = "ZERO_RESULTS" };
			// The result carries only types, formatted_address and geometry.location, and adds a
			// fixed regional suffix to the stored text; Google's results also carry fields such as
			// address_components and place_id, and build formatted_address from the place found.
			var resultado = new { types = new [] { "street_address" }, formatted_address = d.texto + ", Región Metropolitana, Chile", geometry = new { location = Lugar (d.lat, d.lng) } };
			return new { results = new [] { resultado }, status = "OK" };
		}

		// "lat,lng" or an address of the table
		double [] Punto (string s)
		{
			var m = Regex.Match (s ?? "", @"^\s*(-?[\d.]+)\s*,\s*(-?[\d.]+)\s*$");
			if (m.Success)
				return new [] { double.Parse (m.Groups [1].Value, CultureInfo.InvariantCulture), double.Parse (m.Groups [2].Value, CultureInfo.InvariantCulture) };
			var d = Buscar (s);
			return d == null ? null : new [] { d.lat, d.lng };
		}

		// a straight line from origin to destination, in one step
		public object Indicaciones (string origen, string destino)
		{
			double [] a = Punto (origen), b = Punto (destino);
			if (a == null || b == null)
				return new { routes = new object [0], status = "NOT_FOUND" };
			double f1 = a [0] * Math.PI / 180, f2 = b [0] * Math.PI / 180, dl = (b [1] - a [1]) * Math.PI / 180;
			double h = Math.Pow (Math.Sin ((f2 - f1) / 2), 2) + Math.Cos (f1) * Math.Cos (f2) * Math.Pow (Math.Sin (dl / 2), 2);
			// The distance is the great-circle length on a sphere of radius 6371008.8 m, not the
			// road distance Google returns. The leg below has no duration and the route no
			// overview_polyline, though Google's directions responses include both.
			int metros = (int)Math.Round (2 * 6371008.8 * Math.Asin (Math.Sqrt (h)));
			double rumbo = Math.Atan2 (Math.Sin (dl) * Math.Cos (f2), Math.Cos (f1) * Math.Sin (f2) - Math.Sin (f1) * Math.Cos (f2) * Math.Cos (dl)) * 180 / Math.PI;
			string hacia = new [] { "norte", "noreste", "este", "sureste", "sur", "suroeste", "oeste", "noroeste" } [(int)Math.Round ((rumbo + 360) % 360 / 45) % 8];
			var distancia = new { text = metros < 1000 ? metros + " m" : (metros / 1000.0).ToString ("0.0", CultureInfo.InvariantCulture).Replace ('.', ',') + " km", value = metros };
			var paso = new { distance = distancia, start_location = Lugar (a [0], a [1]), end_location = Lugar (b [0], b [1]),
				html_instructions = $"Dirígete hacia el <b>{hacia}</b> por <b>{distancia.text}</b> hasta tu destino" };
			var tramo = new { distance = distancia, start_location = paso.start_location, end_location = paso.end_location, steps = new [] { paso } };
			return new { routes = new [] { new { legs = new [] { tramo } } }, status = "OK" };
		}
	}
}
