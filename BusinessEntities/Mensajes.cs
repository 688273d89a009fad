using System;

namespace BusinessEntities
{
    // Mensaje entre el movil y el servidor (TBT_IN / TBT_OUT)
    public class COM_Mensaje
    {
        /// <summary>
        /// Row ID in TBT_IN or TBT_OUT, or the server's message ID; a new panic message is built
        /// with -1 before any local row exists.
        /// </summary>
        public int IDMensaje { get; set; }
        public string Codigo { get; set; }
        public string Contenido { get; set; }

        public COM_Mensaje()
        {
        }

        public COM_Mensaje(int idMensaje, string codigo, string contenido)
        {
            IDMensaje = idMensaje;
            Codigo = codigo;
            Contenido = contenido;
        }
    }

    // Respuesta del servicio LoginRetail
    public class BoolResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }

    // Parametros de LoginRetail
    public class UserLogin
    {
        /// <summary>
        /// Sent to LoginRetail as JSON, so these property names are the field names on the wire.
        /// </summary>
        public string user { get; set; }
        public string pass { get; set; }
        public string movil { get; set; }
        public string empresa { get; set; }
        public string deviceId { get; set; }
    }

    // Lo que trajo el servidor y debe avisarse al usuario
    public class ObjetoAvisoNotificaciones
    {
        public bool Mensajeria { get; set; }
        public bool Anuncios { get; set; }
        public string Texto { get; set; }
    }
}
