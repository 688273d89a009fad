/*
 * Both types nest by list: a ConsultaDireccion leads through results and geometry to one lat/lng
 * pair, and a ConsultaRuta leads through routes and legs to steps, each with two such points.
 */
using System;
using System.Collections.Generic;

// Respuestas JSON de geocoding y directions de Google, con los nombres de sus claves
namespace BusinessEntities.GoogleObjects
{
    public class ConsultaDireccion
    {
        public string status { get; set; }
        public List<Resultado> results { get; set; }
    }

    public class Resultado
    {
        public List<string> types { get; set; }
        public Geometria geometry { get; set; }
    }

    public class Geometria
    {
        public Ubicacion location { get; set; }
    }

    public class Ubicacion
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}

namespace BusinessEntities.GoogleObjects.BuscarRuta
{
    public class ConsultaRuta
    {
        public string status { get; set; }
        public List<Ruta> routes { get; set; }
    }

    public class Ruta
    {
        public List<Tramo> legs { get; set; }
    }

    public class Tramo
    {
        public List<Pasos> steps { get; set; }
    }

    public class Pasos
    {
        /// <summary>
        /// Ubicacion resolves to the class in the enclosing BusinessEntities.GoogleObjects
        /// namespace, so renaming or moving it breaks both step endpoints.
        /// </summary>
        public Ubicacion start_location { get; set; }
        public Ubicacion end_location { get; set; }
        /// <summary>
        /// Kept as received, HTML tags included.
        /// </summary>
        public string html_instructions { get; set; }
    }
}
