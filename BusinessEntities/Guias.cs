/*
 * Plain holders for the data of a delivery guide: BillModel feeds one row of the report list
 * through an index-based getter, Cobro keeps one payment entry, and Producto keeps one product
 * line with its rejected quantity and discount. None of the three validates or converts anything;
 * each value is kept exactly as passed to its constructor.
 */
using System;

namespace BusinessEntities
{
    // Fila de la lista de informes: icono, numero de informe, cliente, patente y tipo de trabajo
    public class BillModel
    {
        private int icon;
        private string title;
        private string origen;
        private string fecha;
        private string destino;
        /// <summary>
        /// Set to false by the constructor and never changed inside this class, so getIsGroupHeader
        /// returns false for every BillModel built here.
        /// </summary>
        private bool isGroupHeader;

        public BillModel(int icon, string title, string origen, string fecha, string destino)
        {
            this.icon = icon;
            this.title = title;
            this.origen = origen;
            this.fecha = fecha;
            this.destino = destino;
            this.isGroupHeader = false;
        }

        public bool getIsGroupHeader()
        {
            return isGroupHeader;
        }

        public int getIcon()
        {
            return icon;
        }

        /// <summary>
        /// Maps a column index to a field: 0 and 1 both give the title, 2 origen, 3 fecha and 4
        /// destino; any other index, negative ones included, yields an empty string instead of
        /// throwing.
        /// </summary>
        public string getTitle(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                    return title;
                case 2:
                    return origen;
                case 3:
                    return fecha;
                case 4:
                    return destino;
                default:
                    return "";
            }
        }
    }

    // Cobro de una guia: forma de pago (descripcion y codigo), descripcion e importe
    public class Cobro
    {
        public string TipoPago { get; set; }
        public string Cod_TipoPago { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// The amount is kept as text, so adding up payments means parsing it first.
        /// </summary>
        public string Importe { get; set; }

        public Cobro(string tipoPago, string cod_TipoPago, string descripcion, string importe)
        {
            TipoPago = tipoPago;
            Cod_TipoPago = cod_TipoPago;
            Descripcion = descripcion;
            Importe = importe;
        }
    }

    // Producto de una guia (WTC_ITEMS), con la cantidad rechazada y el descuento
    public class Producto
    {
        private string nroGuia;

        public string Codproducto { get; set; }
        public string Importe { get; set; }
        public string UM { get; set; }
        public string Descripcion { get; set; }
        public int Cantidad { get; set; }
        public int Rechazo { get; set; }
        public int Descuento { get; set; }

        public Producto(string codproducto, string importe, string nroGuia, string um, int rechazo, int descuento, int cantidad, string descripcion)
        {
            Codproducto = codproducto;
            Importe = importe;
            this.nroGuia = nroGuia;
            UM = um;
            Rechazo = rechazo;
            Descuento = descuento;
            Cantidad = cantidad;
            Descripcion = descripcion;
        }
    }
}
