/*
 * Calls the web service to validate a user's login and to register a key against a device id. Each
 * call builds a fresh binding and client into static fields shared by all instances, and failures
 * are logged and turned into a negative result instead of an exception.
 */
using BusinessEntities;
using ConeccionesExternas;
using CrossCutting;
using LogLibreria;
using Newtonsoft.Json;
using System;

using System.ServiceModel;
using Android.Widget;

namespace BusinessLayer
{
    public class UserAuthentication
    {
        public static readonly EndpointAddress EndPoint =
                     new EndpointAddress("http://203.0.113.65/WCF_ObvaRia/Service1.svc?wsdl");

        private static BasicHttpBinding binding;
        private static Service1Client _client;
        /// <summary>
        /// Packs the five arguments into a UserLogin, sends it as JSON to LoginRetail and returns
        /// the deserialized BoolResponse as the server wrote it.
        /// </summary>
        public BoolResponse ValidateUser(String User, String Pass, String Movil, String Empresa, string DeviceId)
        {
            BoolResponse Respuesta = new BoolResponse();
            UserLogin Login = new UserLogin();
            Login.user = User;
            Login.pass = Pass;
            Login.movil = Movil;
            Login.empresa = Empresa;
            Login.deviceId = DeviceId;
            try
            {
                binding = CreateBasicHttp();
                _client = new Service1Client(binding, EndPoint);
                var loginJson = JsonConvert.SerializeObject(Login);
                Respuesta = JsonConvert.DeserializeObject<BoolResponse>(_client.LoginRetail(loginJson));

                return Respuesta;
            }
            catch (Exception e)
            {
                LogInterno log = new LogInterno();
                log.ingresarError(Errores.ServicioAutentificar);
                e.ToString();
                Respuesta.Message = "Error al conectar.";
                Respuesta.Status = false;
                return Respuesta;
            }
        }

        /// <summary>
        /// Returns the server's reply parsed as bool; a reply other than true or false text, or any
        /// service error, is logged and gives false.
        /// </summary>
        public bool mandarKey(string idTablet, string idGCM)
        {
            try
            {
                binding = CreateBasicHttp();
                _client = new Service1Client(binding, EndPoint);
                return Boolean.Parse(_client.UpdateTBT_IDMobile_Cliente_2(idTablet, idGCM));
            }
            catch(Exception e)
            {
                LogInterno log = new LogInterno();
                log.ingresarError(Errores.ConectarServicioActualizar);
                e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same 30-second timeouts and equal int.MaxValue size limits as the message service
        /// classes.
        /// </summary>
        private static BasicHttpBinding CreateBasicHttp()
        { 
           BasicHttpBinding binding = new BasicHttpBinding();
           binding.Name = "basicHttpBinding";
           binding.MaxBufferSize = int.MaxValue;
           binding.MaxReceivedMessageSize = 2147483647;
           TimeSpan timeout = new TimeSpan(0,0,30);
           binding.SendTimeout = timeout;
           binding.OpenTimeout = timeout;
           binding.ReceiveTimeout = timeout;
           return binding;
        } 
    }
}
