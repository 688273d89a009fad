// Stand-in for the network of an emulator started with `-http-proxy`: every HTTP request of the device goes to the
// server stand-in (OBVARIA_SERVER, default http://127.0.0.1:8090), whatever host the app names.
using System;
using System.Net;
using System.Net.Http;

namespace Android.Net
{
	public static class Red
	{
		public static string Servidor => Environment.GetEnvironmentVariable ("OBVARIA_SERVER") ?? "http://127.0.0.1:8090";

		public static void UsarServidor () => UsarServidor (Servidor);

		// HttpClient (and so WCF's BasicHttpBinding, UseDefaultWebProxy) and WebRequest/WebClient go through it
		public static void UsarServidor (string url)
		{
			var proxy = new WebProxy (url);
			HttpClient.DefaultProxy = proxy;
			WebRequest.DefaultWebProxy = proxy;
		}
	}
}
