using System;

namespace BusinessEntities
{
    // Empresa a la que pertenece el trabajo (WTC_EMPRESA)
    public class Empresa
    {
        public string code { get; set; }
        public string description { get; set; }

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

    // Cliente del trabajo (WTC_CLIENTES), con la base de datos que le corresponde
    public class Cliente
    {
        public string code { get; set; }
        public string description { get; set; }
        private string bd;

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

        public void setBd(string bd)
        {
            this.bd = bd;
        }
    }

    // Solucion aplicada en la visita tecnica (WTC_SOLUCION)
    public class Solucion
    {
        public string code { get; set; }
        public string description { get; set; }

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

    // Region del pais donde se hizo el trabajo (TBT_REGIONES)
    public class RegionNumero
    {
        public string code { get; set; }
        public string description { get; set; }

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

    // Estado de una guia, informe o actividad
    public class Estado
    {
        private string code;
        private string description;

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

    // Parentesco de quien recibe una guia
    public class Parentesco
    {
        private string description;

        public string getDescription()
        {
            return description;
        }
    }

    // Tipo de servicio de una visita a terreno
    public class TipoServicio
    {
        private string code;
        private string description;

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

    // Grupo de servicio de una visita a terreno
    public class GrupoServicio
    {
        private string code;
        private string description;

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

    // Subgrupo de servicio de una visita a terreno
    public class SubGrupoServicio
    {
        private string code;
        private string description;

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

    // Aplicacion del equipo atendido en la visita a terreno
    public class Aplicacion
    {
        private string code;
        private string description;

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

    // Ambiente de trabajo del equipo atendido en la visita a terreno
    public class Ambiente
    {
        private string code;
        private string description;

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

    // Modelo de equipo (TBT_SK_MAESTROS)
    public class Modelo
    {
        private string code;
        private string description;

        public void setCode(string code)
        {
            this.code = code;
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

    // Trabajo parametrizado (TBT_SK_TRABAJOS_PARAMETRIZADOS)
    public class TrabajoParametrizado
    {
        private string code;
        private string description;

        public void setCode(string code)
        {
            this.code = code;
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

    // Trabajo de una orden de trabajo asignada al tecnico
    public class ot_trabajos
    {
        private string code;
        private string description;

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

    // Actividad de un trabajo (TBT_SK_ACTIVIDADES), con su tipo (IVT)
    public class Actividades
    {
        private string code;
        private string description;
        private string type;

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

        public void setType(string type)
        {
            this.type = type;
        }
    }

    // Forma de pago de un cobro
    public class TipoPago
    {
        private string code;
        private string description;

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
}
