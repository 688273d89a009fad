/*
 * Holds Usuario, AppVersion and ACCION as static properties, so every caller shares one copy.
 */
using BusinessEntities;

namespace ParserSQL
{
    public class SessionActual
    {
        public static string Usuario { get; set; }
        public static string AppVersion { get; set; }
        public static string ACCION { get; set; }


    }


}
