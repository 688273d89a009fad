/*
 * Receives Google Cloud Messaging pushes through PushSharp's client base classes and routes their
 * text to the screen that is showing. PushHandlerBroadcastReceiver only declares the intent
 * filters and sender IDs, while PushHandlerService handles registration and messages. For a
 * registered, logged-in device past its first login, a message makes it call
 * COM_ProcessMessagesIN.BuscarMensajes, load a summary object from RetailParser, and pick a
 * broadcast from that object's Mensajeria and Anuncios flags and the static isMensajeriaActiva and
 * isAnunciosActiva flags that screens set while visible. Chat messages for an unseen screen also
 * raise a notification. BroadcastHablar passes spoken text to the first of four activity types it
 * recognises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using PushSharp.Client;
using Android.Preferences;
using Android.Telephony;
using System.Xml;
using Android.Util;
using BusinessEntities;
using ParserSQL;
using BusinessLayer;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Net;
using Android.Content.Res;
using Android.OS;
using Android.Media;
using ObvaRia;
using LogLibreria;

namespace ObvaRia

{
    /// <summary>
    /// Listens for the GCM receive, registration and retry actions; the permission limits senders
    /// to holders of the C2DM send permission.
    /// </summary>
    [IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerService>
    {
        //This is the key you recieved from the Google GCM Console
        public static string[] SENDER_IDS = new[] { "YOUR_GCM_SENDER_ID" };
        // Log tag shared by the service's registration and error messages.
        public const string TAG = "BroadCast Receiver GCM";
    }

    //The name of your Service that will extend the PushHandlerServiceBase class
    [Service] //Must use the service tag
    public class PushHandlerService : PushHandlerServiceBase
    {
        /// <summary>
        /// Static, so every component in the process sees the same value; MensajeriaActivity sets
        /// it true in OnResume and false in OnPause.
        /// </summary>
        public static bool isMensajeriaActiva = false;
        public static bool isAnunciosActiva = false;

        /// <summary>
        /// Extra keys; each receiver reads only the key used for its own broadcast.
        /// </summary>
        public static readonly string PARAM_OUT_MSG = "omsg";
        public static readonly string PARAM_OUT_ANU = "anu";
        public static readonly string PARAM_OUT_HABLAR = "hablar";
        /// <summary>
        /// Hands the sender IDs to the PushSharp base, which uses them when registering.
        /// </summary>
        public PushHandlerService() : base(PushHandlerBroadcastReceiver.SENDER_IDS) { }


        //Note: This is the ideal place to handle the push messages
        protected override void OnMessage(Context context, Intent intent)
        {

            ISharedPreferences appPrefes = PreferenceManager.GetDefaultSharedPreferences(this);
            // Defaults mean a device with no stored login, or one still flagged as first login,
            // ignores every push.
            bool logeado = appPrefes.GetBoolean("logeado", false);
            bool isPrimerlogin = appPrefes.GetBoolean("isPrimerLogin", true);
         
            // All three must hold. For example, logged in but with isPrimerLogin still true, the
            // message is dropped.
            if (PushClient.IsRegistered(this) && logeado && isPrimerlogin==false)
            {
                // Stays empty when the intent or its extras are missing.
                string jsons = "";
                if (intent != null)
                    if (intent.Extras != null)
                        jsons = intent.Extras.Get("message").ToString();

                // The payload is passed on, but leerMensaje builds its output from the database
                // rather than from this text.
                leerMensaje(jsons);
            }
          
        }
     

        protected override void OnError(Context context, string errorId)
        {
            // Errors are only logged; no retry is made here.
            Log.Error(PushHandlerBroadcastReceiver.TAG, "GCM Error: " + errorId);
            
        }

        /// <summary>
        /// metodo creador de los mensajes que se muestran en el dispositivo
        /// </summary>
        /// <param name="par"></param>
        private void leerMensaje(string par)
        {
            ISharedPreferences appPrefes = PreferenceManager.GetDefaultSharedPreferences(this);
            // Empty when the device has no stored id.
            string idMobile = appPrefes.GetString("idMobile", "");
        
            RetailParser db = new RetailParser();
            // Called before CargarInformacion is read; the returned object then decides where the
            // text goes, and a null object sends nothing.
            COM_ProcessMessagesIN.BuscarMensajes(idMobile);
            ObjetoAvisoNotificaciones obj = db.CargarInformacion();
            if (obj != null)
            {
                // Mensajeria is checked first, so an object with both flags set is routed as a
                // chat message.
                if (obj.Mensajeria)
                {
                    // Chat screen visible: the text goes straight to BroacastMensajeria under
                    // PARAM_OUT_MSG.
                    if (isMensajeriaActiva)
                    {
                        Intent intent = new Intent();
                        intent.SetAction(BroacastMensajeria.ACTION_RESP);
                        intent.AddCategory(Intent.CategoryDefault);
                        intent.PutExtra(PARAM_OUT_MSG, obj.Texto);
                        SendBroadcast(intent);
                    }
                    else
                    {
                        // Chat screen hidden but announcements visible: the chat text is shown on
                        // the announcements screen under PARAM_OUT_ANU.
                        if (isAnunciosActiva)
                        {
                            Intent intent = new Intent();
                            intent.SetAction(BroadCastAnuncios.ACTION_RESP);
                            intent.AddCategory(Intent.CategoryDefault);
                            intent.PutExtra(PARAM_OUT_ANU, obj.Texto);
                            SendBroadcast(intent);
                        }
                        else
                        {
                            // Neither screen visible: a notification that opens the chat is
                            // posted, and the text is also broadcast for speaking on whatever
                            // screen registers BroadcastHablar.
                            createNotification("Mensaje", "nuevo Mensaje");
                            Intent intent = new Intent();
                            intent.SetAction(BroadcastHablar.ACTION_RESP);
                            intent.AddCategory(Intent.CategoryDefault);
                            intent.PutExtra(PARAM_OUT_HABLAR,  obj.Texto);
                            SendBroadcast(intent);
                        }

                    }
                }
                else if (obj.Anuncios)
                {
                    // Announcements follow the same rules with the screens swapped, except that
                    // this path never posts a notification.
                    if (isAnunciosActiva)
                    {
                        Intent intent = new Intent();
                        intent.SetAction(BroadCastAnuncios.ACTION_RESP);
                        intent.AddCategory(Intent.CategoryDefault);
                        intent.PutExtra(PARAM_OUT_ANU, obj.Texto);
                        SendBroadcast(intent);
                    }
                    else
                    {
                        if (isMensajeriaActiva)
                        {
                            Intent intent = new Intent();
                            intent.SetAction(BroacastMensajeria.ACTION_RESP);
                            intent.AddCategory(Intent.CategoryDefault);
                            intent.PutExtra(PARAM_OUT_MSG, obj.Texto);
                            SendBroadcast(intent);
                        }
                        else
                        {
                            // No chat or announcements screen: the text is only broadcast for
                            // speaking.
                            Intent intent = new Intent();
                            intent.SetAction(BroadcastHablar.ACTION_RESP);
                            intent.AddCategory(Intent.CategoryDefault);
                            intent.PutExtra(PARAM_OUT_HABLAR, obj.Texto);
                            SendBroadcast(intent);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// metodo que recibe el registro del codigo key del movil en la central, y si cambia se manda a guardar
        /// </summary>
        /// <param name="context"></param>
        /// <param name="registrationId"></param>
        protected override void OnRegistered(Context context, string registrationId)
        {
            // Called by the base when GCM hands out a registration id.
            Log.Verbose(PushHandlerBroadcastReceiver.TAG, "GCM Registered: " + registrationId);
            ISharedPreferences appPrefes = PreferenceManager.GetDefaultSharedPreferences(this);
            string idMobile  = appPrefes.GetString("idMobile", "");
            string idGCMAnterior = appPrefes.GetString("idGCMAnterior", "");

            // The id is sent to the central station only when it differs from the stored
            // idGCMAnterior value.
            if (idGCMAnterior != registrationId)
            {
                try
                    {
                        UserAuthentication usuarioAutenticado = new UserAuthentication();
                        usuarioAutenticado.mandarKey(idMobile, registrationId);
                    }
                    catch (Exception e)
                    {
                        Log.Error(PushHandlerBroadcastReceiver.TAG, "GCM key send error: " + e.Message);
                        LogInterno log = new LogInterno();
                        log.ingresarError(Errores.Lo_Observado);
                    }
                }
               
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
            // Only logs; nothing is removed locally or remotely.
            Log.Verbose(PushHandlerBroadcastReceiver.TAG, "Te a terminado el regisntro");
        }

        //Helper method for formatting a Message object
        public static XmlDocument GenerateXmlServiceMessageBase()
        {
            // Returns a new, empty document.
            XmlDocument oXmlDoc = new XmlDocument();
            return oXmlDoc;
        }

        private void createNotification(string title, string desc)
        {

            //Create Intent
            Intent resultIntent = new Intent(this, typeof(MensajeriaActivity));
            // Marks the launch as coming from a chat notification.
            resultIntent.PutExtra("paginaMensajeria", "mensajeria");
            //Create Stack
            Android.Support.V4.App.TaskStackBuilder stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(this);
            // Builds the back stack from MensajeriaActivity's declared parent, so Back from the
            // opened chat leads there instead of closing the app.
            stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MensajeriaActivity)));
            stackBuilder.AddNextIntent(resultIntent);

            //Create Pending Intent
            PendingIntent resultPendingIntent =
            stackBuilder.GetPendingIntent(1, (int)PendingIntentFlags.UpdateCurrent);

            //Created variables for sound, vibration, and lights notification cascade
            global::Android.Net.Uri alarmSound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            //Build Notification
            NotificationCompat.Builder builder =
            new NotificationCompat.Builder(this)
            .SetAutoCancel(true)                    //Dismiss from the notif. area when clicked
            .SetContentIntent(resultPendingIntent)  //Start 2nd Activity when the intent is clicked.
            .SetContentTitle(title)                 //Set its title 
            .SetSmallIcon(Android.Resource.Drawable.SymActionEmail)
            .SetContentText(desc)                   //the message to display.
            .SetSound(alarmSound)                   //Sound 
            .SetVibrate(new long[] { 1000, 1000, 1000, 1000, 1000 })  //Vibrate
            .SetLights(Android.Graphics.Color.White, 3000, 3000)          //LED
            .SetWhen(4000)
            .SetPriority((int)NotificationPriority.Max);


            //Builds notification and issues it.
            NotificationManager nm = (NotificationManager)GetSystemService(Context.NotificationService);
            // Always id 1, so a new chat notification replaces the previous one, and
            // MensajeriaActivity.OnResume cancels it by that id.
            nm.Notify(1, builder.Build());                          //Can call multiple times for more notif.
        }

    }

    [BroadcastReceiver]
    public class BroadcastHablar: BroadcastReceiver
    {
        public static ActividadesAnuncios anuncios = ActividadesAnuncios.None;
        /// <summary>
        /// Must match the action PushHandlerService puts on its speech broadcasts.
        /// </summary>
        public static readonly string ACTION_RESP = "cl.weldano.notificacionesPush.intent.action.hablar_PROCESSED";

        /// <summary>
        /// Tries the known activity types in turn and calls Hablar on the first match; any other
        /// context receives nothing.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            string texto_Mensaje = intent.GetStringExtra(PushHandlerService.PARAM_OUT_HABLAR);
            MainMenu menu = context as MainMenu;
            if (menu != null)
            {
                menu.Hablar(texto_Mensaje);
                return;
            }
        
            IngresarGuia retaille = context as IngresarGuia;
            if (retaille != null)
            {
                retaille.Hablar(texto_Mensaje);
                return;
            }
            CheckBillActivity check = context as CheckBillActivity;
            if (check != null)
            {
                check.Hablar(texto_Mensaje);
                return;
            }
            Firma firma = context as Firma;
            if (firma != null)
            {
                firma.Hablar(texto_Mensaje);
                return;
            }
            
        }
    }
}
