/*
 * Synchronizes messages between the device and the web service in both directions.
 * COM_ProcessMessagesIN pulls batches from the server, stores them locally and reports the stored
 * rows back, repeating while the server answers true. COM_ProcessMessagesOUT checks connectivity
 * first; when offline it polls every five seconds through a chain of BackgroundWorkers, then
 * repeatedly reads pending local messages, posts them and updates the outgoing table from the
 * server's reply. Both classes keep the binding and client in static fields that each call
 * replaces, and any exception ends the current loop and is logged.
 */
using CrossCutting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using BusinessEntities;
using ConeccionesExternas;
using LogLibreria;
using System.ServiceModel;
using Android.Net;
using Android.Content;
using System.Linq;
using Android.Provider;
using System.Net;
using System.Threading;
using System.ComponentModel;

namespace BusinessLayer 
{
    public class COM_ProcessMessagesIN
    {
        public static readonly EndpointAddress EndPoint =
                 new EndpointAddress("http://203.0.113.65/WCF_ObvaRia/Service1.svc?wsdl");

        private static BasicHttpBinding binding;
        private static Service1Client _client;
        
        /// <summary>
        /// Each pass fetches a batch, deserializes it, inserts it via InsertarMensajesDBToMobile,
        /// serializes that result and sends it with UpdateTableOUT_3. The loop stops on a null or
        /// empty reply at any step, or when the last reply parses to false.
        /// </summary>
        public static void BuscarMensajes(String IdMobile)
        {
            COM_AccessUtilities util = new COM_AccessUtilities();
            try
            { 
                binding = CreateBasicHttp();
                _client = new Service1Client(binding, EndPoint);
                bool exiteMensaje = true;          
                while(exiteMensaje)
                {
                    string respuesta1 = _client.MessagesDBtoMobile(IdMobile);
                    if (respuesta1 != null && respuesta1 != "")
                    {
                        List<COM_Mensaje> MensajeIN = JsonConvert.DeserializeObject<List<COM_Mensaje>>(respuesta1);
                        var TablaIN = util.InsertarMensajesDBToMobile(MensajeIN);
                        var json = JsonConvert.SerializeObject(TablaIN);
                        if (json != null && json != "")
                        {
                            string respuesta2 = _client.UpdateTableOUT_3(IdMobile, json);
                            if (respuesta2 != null && respuesta2 != "")
                            {
                                // A reply other than true or false text makes Boolean.Parse throw,
                                // which exits the loop through the catch.
                                exiteMensaje = Boolean.Parse(respuesta2);
                            }
                            else exiteMensaje = false;
                        }
                        else exiteMensaje = false;
                    }
                    else exiteMensaje = false;
                }
            }
            catch (Exception)
            {
                LogInterno log = new LogInterno();
                log.ingresarError(Errores.ConectarServicioMensajes);
            }

        }
        
        /// <summary>
        /// Thirty-second send, open and receive timeouts; the buffer and received-message limits
        /// are both int.MaxValue, kept equal as buffered transfer requires.
        /// </summary>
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

    public class COM_ProcessMessagesOUT
    {
        public static readonly EndpointAddress EndPoint =
                 new EndpointAddress("http://203.0.113.65/WCF_ObvaRia/Service1.svc?wsdl");

        private static BasicHttpBinding binding;
        private static Service1Client _client;
        private String idTablet;
        private Android.App.Activity actividad;

        /// <summary>
        /// The id and activity are kept in fields because consultar, run later from a worker
        /// callback, needs them. Connected means the active network reports IsConnected or the
        /// mobile network reports Connected; a missing mobile network gives null through ?. and
        /// counts as offline.
        /// </summary>
        public void EnviarListaMensajes(String idMobile, Android.App.Activity actividad)
        {
            idTablet = idMobile;
            this.actividad = actividad;
            var conectivityManager = (ConnectivityManager)actividad.GetSystemService(Context.ConnectivityService);
            var activeConnection = conectivityManager.ActiveNetworkInfo;
            NetworkInfo.State isConnect = conectivityManager.GetNetworkInfo(ConnectivityType.Mobile)?.GetState();
            if ((activeConnection != null) && activeConnection.IsConnected 
                || (isConnect == NetworkInfo.State.Connected))
            {
                this.enviarMensaje(idMobile);
            }
            else
            {
                // Offline case: the worker only sleeps, and its completion handler re-checks
                // connectivity, so checks repeat about every five seconds until a connection is
                // seen.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += background_DoWork;
                worker.RunWorkerCompleted += background_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Runs after the five-second sleep finishes and restarts the connectivity check.
        /// </summary>
        private void background_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.consultar();
        }

        /// <summary>
        /// Same test as EnviarListaMensajes; while still offline it schedules another worker, so
        /// only one worker waits at a time instead of a blocking loop.
        /// </summary>
        private void consultar()
        {
            var conectivityManager = (ConnectivityManager)actividad.GetSystemService(Context.ConnectivityService);
            var activeConnection = conectivityManager.ActiveNetworkInfo;
            NetworkInfo.State isConnect = conectivityManager.GetNetworkInfo(ConnectivityType.Mobile)?.GetState();
            if ((activeConnection != null) && activeConnection.IsConnected 
                || (isConnect == NetworkInfo.State.Connected))
            {
                enviarMensaje(idTablet);
            }
            else
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += background_DoWork;
                worker.RunWorkerCompleted += background_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a background thread, so the sleep does not block the caller of
        /// EnviarListaMensajes.
        /// </summary>
        void background_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
        }

        /// <summary>
        /// Each pass sends whatever LeerMensajesMobileToDB returns as one JSON array and passes the
        /// returned integer list to UpdateTableOUT, whose bool result decides whether to read
        /// again. An empty local list ends the loop.
        /// </summary>
        private void enviarMensaje(String idMobile)
        {
            COM_AccessUtilities util = new COM_AccessUtilities();
            try 
            {
                binding = CreateBasicHttp();
                _client = new Service1Client(binding, EndPoint);
                bool exiteMensaje = true;
                while(exiteMensaje)
                {
                    List<COM_Mensaje> ListaMensajes = new List<COM_Mensaje>();
                    ListaMensajes = util.LeerMensajesMobileToDB();
                    if (ListaMensajes.Count() > 0)
                    {
                        var json2 = JsonConvert.SerializeObject(ListaMensajes);
                        string respuesta3 = _client.MessagesMobiletoDB_2(idMobile, json2);
                        // A null reply makes DeserializeObject throw, ending the loop through the
                        // catch.
                        var lista = JsonConvert.DeserializeObject<List<int>>(respuesta3);
                        exiteMensaje = util.UpdateTableOUT(lista);
                    }
                    else exiteMensaje = false;
                }
            }
            catch
            {
                LogInterno log = new LogInterno();
                log.ingresarError(Errores.ConectarServicioEnviar);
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
