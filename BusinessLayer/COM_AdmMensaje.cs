/*
 * Sends a panic message to the web service and, when it cannot be delivered, records it locally
 * through COM_AccessUtilities as not sent. The constructor snapshots the active network info,
 * which EnviarMensajePanico checks before building a fresh binding and client for each send.
 */
using Android.App;
using Android.Net;
using Android.Preferences;
using BusinessEntities;
using ConeccionesExternas;
using CrossCutting;
using LogLibreria;
using Newtonsoft.Json;
using System;
using System.ServiceModel;

namespace BusinessLayer
{
    public class COM_EnviarPanico
    {
        public static readonly EndpointAddress EndPoint =
                 new EndpointAddress("http://203.0.113.65/WCF_ObvaRia/Service1.svc?wsdl");

        private static BasicHttpBinding binding;
        private Service1Client _client;
        private Activity actividad;
        private NetworkInfo coneccionActiva;

        /// <summary>
        /// The network state is read once here, so a later send relies on the connectivity seen
        /// when the object was created.
        /// </summary>
        public COM_EnviarPanico(Activity actividad, ConnectivityManager coneccion)
        {
            this.actividad = actividad;
            this.coneccionActiva = coneccion.ActiveNetworkInfo;
        }

        public void EnviarMensajePanico(string codigo, string contenido)
        {
            var idMobil = PreferenceManager.GetDefaultSharedPreferences(actividad).GetString("idMobile", "");
            COM_AccessUtilities util = new COM_AccessUtilities();
            bool resultado = false;
            try
            {
                if (coneccionActiva != null && coneccionActiva.IsConnected)
                {
                    binding = CreateBasicHttp();
                    _client = new Service1Client(binding, EndPoint);
                    var objeto = new COM_Mensaje(-1, codigo, contenido);
                    var json = JsonConvert.SerializeObject(objeto);
                    
                    // Boolean.Parse accepts only true or false text (case-insensitive); any other
                    // reply throws and lands in the catch, which also records the message.
                    string respuesta1 = _client.MensajePanico_2(idMobil, json);
                    resultado = Boolean.Parse(respuesta1);
                }
                
                // Reached with resultado still false when there was no connection or the service
                // answered false, so the message is stored as not sent.
                if (!resultado)
                    util.InsertarPanicoNoEnviado(idMobil, codigo, contenido);
            }
            catch
            {
                util.InsertarPanicoNoEnviado(idMobil, codigo, contenido);
                new LogInterno().ingresarError(Errores.ConectarServicioPanico);
            }
        }

        private static BasicHttpBinding CreateBasicHttp()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.Name = "basicHttpBinding";
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = 2147483647;
            TimeSpan timeout = new TimeSpan(0, 0, 30);
            binding.SendTimeout = timeout;
            binding.OpenTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            return binding;
        }
    }
}
