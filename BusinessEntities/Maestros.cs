using System;

namespace BusinessEntities
{
    // Dato maestro de codigo y descripcion, como lo muestran los spinners
    public class Maestro
    {
        /// <summary>
        /// Every master subclass shares this code and description pair; only Cliente and
        /// Actividades add a field of their own.
        /// </summary>
        public string code { get; set; }
        public string description { get; set; }

        /// <summary>
        /// These accessors read and write the same auto-properties, so setCode and code always hold
        /// one value.
        /// </summary>
        public void setCode(string code)
        {
            this.code = code;
        }

        public string getCode()
        {
            return code;
        }

        public void setDescription(string description)
        {
            this.description = description;
        }

        public string getDescription()
        {
            return description;
        }
    }

    // Empresa a la que pertenece el trabajo (WTC_EMPRESA)
    public class Empresa : Maestro
    {
    }

    // Cliente del trabajo (WTC_CLIENTES), con la base de datos que le corresponde
    public class Cliente : Maestro
    {
        /// <summary>
        /// Database name tied to the client, kept apart from the inherited code and description.
        /// </summary>
        private string bd;

        public void setBd(string bd)
        {
            this.bd = bd;
        }
    }

    // Solucion aplicada en la visita tecnica (WTC_SOLUCION)
    public class Solucion : Maestro
    {
    }

    // Region del pais donde se hizo el trabajo (TBT_REGIONES)
    public class RegionNumero : Maestro
    {
    }

    // Estado de una guia, informe o actividad
    public class Estado : Maestro
    {
    }

    // Parentesco de quien recibe una guia
    public class Parentesco : Maestro
    {
    }

    // Tipo de servicio de una visita a terreno
    public class TipoServicio : Maestro
    {
    }

    // Grupo de servicio de una visita a terreno
    public class GrupoServicio : Maestro
    {
    }

    // Subgrupo de servicio de una visita a terreno
    public class SubGrupoServicio : Maestro
    {
    }

    // Aplicacion del equipo atendido en la visita a terreno
    public class Aplicacion : Maestro
    {
    }

    // Ambiente de trabajo del equipo atendido en la visita a terreno
    public class Ambiente : Maestro
    {
    }

    // Modelo de equipo (TBT_SK_MAESTROS)
    public class Modelo : Maestro
    {
    }

    // Trabajo parametrizado (TBT_SK_TRABAJOS_PARAMETRIZADOS)
    public class TrabajoParametrizado : Maestro
    {
    }

    // Trabajo de una orden de trabajo asignada al tecnico
    public class ot_trabajos : Maestro
    {
    }

    // Actividad de un trabajo (TBT_SK_ACTIVIDADES), con su tipo (IVT)
    public class Actividades : Maestro
    {
        /// <summary>
        /// Activity type, held apart from code and description; the Maestro accessors never touch
        /// it.
        /// </summary>
        private string type;

        public void setType(string type)
        {
            this.type = type;
        }
    }

    // Forma de pago de un cobro
    public class TipoPago : Maestro
    {
    }
}
