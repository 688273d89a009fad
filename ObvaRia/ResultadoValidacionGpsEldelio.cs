/*
 * Holds one GPS validation result: a timestamp, nullable position, sensor, ignition and event
 * values, plus the Estado and error strings.
 */
using System;

namespace ObvaRia
{
    public class ResultadoValidacionGpsEldelio
    {
        public DateTime MOPO_FECHAHORA { get; set; }
        public decimal? MOPO_LAT { get; set; }
        public decimal? MOPO_LON { get; set; }
        public decimal? MOPO_SENSORA1 { get; set; }
        public decimal? MOPO_SENSORA2 { get; set; }
        public bool? Mopo_Estado_Ignicion { get; set; }
        public byte? MOEV_NUMEROEVENTO { get; set; }
        public String Estado { get; set; }
        public String error { get; set; }
    }
}
