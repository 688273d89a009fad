/*
 * Receives announcement broadcasts and hands the text to whichever screen received them.
 */
using Android.App;
using Android.Content;

namespace ObvaRia
{
    [BroadcastReceiver]
    public class BroadCastAnuncios : BroadcastReceiver
    {
        public static ActividadesAnuncios anuncios = ActividadesAnuncios.None;
        public static readonly string ACTION_RESP = "cl.weldano.notificacionesPush.intent.action.anuncios_PROCESSED";

        public override void OnReceive(Context context, Intent intent)
        {
            // The text comes from the extra named by PushHandlerService.PARAM_OUT_ANU and is null
            // if that extra is absent.
            string texto_Anuncio = intent.GetStringExtra(PushHandlerService.PARAM_OUT_ANU);
            // Tries Rutas, then OrdenarGuias; for any other context the announcement is dropped
            // without notice.
            Rutas rutas = context as Rutas;
            if (rutas != null)
            {
                rutas.mostrarAnuncio(texto_Anuncio);
                return;
            }
            OrdenarGuias ordenar = context as OrdenarGuias;
            if (ordenar != null)
            {
                ordenar.mostrarAnuncio(texto_Anuncio);
                return;
            }
        }
    }
}
