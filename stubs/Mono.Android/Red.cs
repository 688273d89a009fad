// Stand-in for the network of an emulator started with `-http-proxy`: every HTTP request of the device goes to the
// server stand-in the device names (OBVARIA_SERVER, default http://127.0.0.1:8090), whatever host the app names; with
// the device's network off (`net off`) it gets nowhere.
using System;
using System.Net;
using System.Net.Http;

namespace Android.Net
{
	public static class Red
	{
		// HttpClient (and so WCF's BasicHttpBinding, UseDefaultWebProxy) and WebRequest/WebClient go through it
		public static void UsarServidor (string url)
		{
			var proxy = new Salida (new System.Uri (url));
			HttpClient.DefaultProxy = proxy;
			WebRequest.DefaultWebProxy = proxy;
		}

		// the way out, asked at each request: the server, or while the network is off a port that refuses every
		// connection, so that the request fails as it does on a phone without network
		class Salida : IWebProxy
		{
			readonly System.Uri servidor;
			public Salida (System.Uri servidor) { this.servidor = servidor; }
			public ICredentials Credentials { get; set; }
			public System.Uri GetProxy (System.Uri destination) => ConnectivityManager.RedActiva ? servidor : new System.Uri ("http://127.0.0.1:0");
			public bool IsBypassed (System.Uri host) => false;
		}
	}
}
