using System;

namespace BusinessEntities
{
    // Pregunta de la encuesta de seguridad; tipo "1" es un titulo de seccion y la respuesta es 0 = sin responder, 1 = si, 2 = no
    public class Encuesta
    {
        private string codigo;
        private string pregunta;
        private string tipo;
        private int radiobutton;
        private bool isGroupHeader;

        /// <summary>
        /// New questions never start as group headers; section titles are told apart by tipo "1",
        /// not by this flag.
        /// </summary>
        public Encuesta(string codigo, string pregunta, string tipo, int radiobutton)
        {
            this.codigo = codigo;
            this.pregunta = pregunta;
            this.tipo = tipo;
            this.radiobutton = radiobutton;
            this.isGroupHeader = false;
        }

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        /// <summary>
        /// Index 1 gives the code, 2 the question, 3 the type; 0 and anything else give an empty
        /// string.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 1:
                    return codigo;
                case 2:
                    return pregunta;
                case 3:
                    return tipo;
                default:
                    return "";
            }
        }

        public int getRadiobutton()
        {
            return radiobutton;
        }

        /// <summary>
        /// Expected values are 0, 1 or 2 as listed above; no range check is done here.
        /// </summary>
        public void setRadiobutton(int radiobutton)
        {
            this.radiobutton = radiobutton;
        }
    }

    // Item del listado de estados de la visita a terreno: codigo y descripcion
    public class ItemEstado
    {
        private string codigo;
        private string descripcion;
        private bool isGroupHeader;

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        /// <summary>
        /// Index 1 gives the code, 2 the description; any other index gives an empty string.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 1:
                    return codigo;
                case 2:
                    return descripcion;
                default:
                    return "";
            }
        }
    }

    // Fila marcable de una lista de verificacion; tipo "T" es un titulo de seccion
    public class ItemMarcable
    {
        private string codigo;
        private string descripcion;
        private string tipo;
        private bool isGroupHeader;
        private bool check;

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        /// <summary>
        /// Same indexing as ItemEstado plus 3 for tipo; a tipo of "T" marks a section title row.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 1:
                    return codigo;
                case 2:
                    return descripcion;
                case 3:
                    return tipo;
                default:
                    return "";
            }
        }

        public bool getCheck()
        {
            return check;
        }

        public void setCheck(bool check)
        {
            this.check = check;
        }
    }

    // Tipo de uso del equipo, marcable; tipo "T" es un titulo de seccion
    public class TipoDeUso : ItemMarcable
    {
    }

    // Condicion del equipo, marcable; tipo "T" es un titulo de seccion
    public class Condicion : ItemMarcable
    {
    }

    // Trabajo realizado en el equipo, marcable; tipo "T" es un titulo de seccion
    public class Trabajos : ItemMarcable
    {
    }

    // Lubricante usado en el trabajo, marcable: codigo, descripcion, cantidad y unidad de medida
    public class Lubricante
    {
        private string codigo;
        private string descripcion;
        private string cantidad;
        private string UM;
        private bool isGroupHeader;
        private bool check;

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        /// <summary>
        /// Index 3 gives the quantity and 4 the unit of measure; quantity stays a string, so
        /// nothing is parsed here.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 1:
                    return codigo;
                case 2:
                    return descripcion;
                case 3:
                    return cantidad;
                case 4:
                    return UM;
                default:
                    return "";
            }
        }

        public bool getCheck()
        {
            return check;
        }

        public void setCheck(bool check)
        {
            this.check = check;
        }
    }

    // Repuesto de una orden de trabajo (TBT_SK_REPUESTOS), marcado si quedo instalado, con las series antigua y nueva
    public class Repuesto
    {
        /// <summary>
        /// Repuesto exposes its data as public properties and has no getTitle, unlike the other
        /// list items.
        /// </summary>
        private bool isGroupHeader;
        private bool check;

        public string codigo { get; set; }
        public string descripcion { get; set; }
        public string cantidad { get; set; }
        public string UM { get; set; }
        public string serieAntiguo { get; set; }
        public string serieNueva { get; set; }
        public string ot_numero { get; set; }

        /// <summary>
        /// isGroupHeader is always false for a spare part; check comes from the caller as installed
        /// or not.
        /// </summary>
        public Repuesto(string codigo, string descripcion, string cantidad, string UM, string serieAntiguo, string serieNueva, string ot_numero, bool check)
        {
            this.codigo = codigo;
            this.descripcion = descripcion;
            this.cantidad = cantidad;
            this.UM = UM;
            this.serieAntiguo = serieAntiguo;
            this.serieNueva = serieNueva;
            this.ot_numero = ot_numero;
            this.check = check;
            this.isGroupHeader = false;
        }

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        public bool getCheck()
        {
            return check;
        }

        public void setCheck(bool check)
        {
            this.check = check;
        }
    }
}
