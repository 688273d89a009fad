using System;

namespace BusinessEntities
{
    // Respuesta de un proceso del menu principal para mostrarla en un dialogo (type 1 = aviso, 2 = ver guias, 3 = confirmar cierre de sesion)
    public class Mensaje
    {
        public string title { get; set; }
        public string message { get; set; }
        public int type { get; set; }
    }

    // Fila del menu lateral: encabezado de grupo o item con icono, titulo y contador
    public class NavigatorDrawerList
    {
        private int icon;
        private string title;
        private string counter;
        private bool isGroupHeader;

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        public int getIcon()
        {
            return icon;
        }

        /// <summary>
        /// Indexes 0 and 1 both give the title; any other index gives an empty string, never null.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                    return title;
                default:
                    return "";
            }
        }

        public string getCounter()
        {
            return counter;
        }
    }
}
