/*
 * Describes the stops of the day's route and the step-by-step directions between them. Every Lugar
 * constructor with arguments passes into the six-argument one, filling omitted text with an empty
 * string and omitted coordinates with 0.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities
{
    // Destino de una guia en la ruta del dia
    public class Lugar
    {
        public string Cliente { get; set; }
        /// <summary>
        /// Defaults to an empty string so a Lugar made with the parameterless constructor has a
        /// non-null address, while Cliente, NumeroGuia and Fecha_emi stay null.
        /// </summary>
        public string Direccion { get; set; } = "";
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string NumeroGuia { get; set; }
        public string Fecha_emi { get; set; }
        /// <summary>
        /// No constructor sets Secuencia, Distancia or Seleccionado, so they start at 0, 0 and
        /// false until assigned.
        /// </summary>
        public int Secuencia { get; set; }
        public double Distancia { get; set; }
        public bool Seleccionado { get; set; }

        public Lugar()
        {
        }

        public Lugar(string cliente, string direccion, double lat, double lng, string numeroGuia)
            : this(cliente, direccion, lat, lng, numeroGuia, "")
        {
        }

        public Lugar(string cliente, double lat, double lng, string numeroGuia)
            : this(cliente, "", lat, lng, numeroGuia, "")
        {
        }

        public Lugar(string cliente, string direccion, string numeroGuia, string fecha_emi)
            : this(cliente, direccion, 0, 0, numeroGuia, fecha_emi)
        {
        }

        public Lugar(string cliente, string direccion, double lat, double lng, string numeroGuia, string fecha_emi)
        {
            Cliente = cliente;
            Direccion = direccion;
            Lat = lat;
            Lng = lng;
            NumeroGuia = numeroGuia;
            Fecha_emi = fecha_emi;
        }
    }

    public class LatLngInterno
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    // Indicaciones de un tramo de la ruta: texto, inicio y termino de cada paso
    public class DireccionesLista
    {
        /// <summary>
        /// Indicaciones, Inicio and Termino are parallel lists: entry i in each describes the same
        /// step.
        /// </summary>
        public List<string> Indicaciones { get; set; } = new List<string>();
        public List<LatLngInterno> Inicio { get; set; } = new List<LatLngInterno>();
        public List<LatLngInterno> Termino { get; set; } = new List<LatLngInterno>();

        /// <summary>
        /// Appends to all three lists together so their indexes stay aligned; adding to just one
        /// list would pair later steps with the wrong points.
        /// </summary>
        public void agregarIndicacion(LatLngInterno inicio, LatLngInterno fin, string texto)
        {
            Inicio.Add(inicio);
            Termino.Add(fin);
            Indicaciones.Add(texto);
        }
    }
}
