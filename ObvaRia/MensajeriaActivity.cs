/*
 * Runs a chat screen that shows messages stored in the local SQLite table MENSAJERIA and lets the
 * user send new ones. On creation it makes sure the database and tables exist, then loads the
 * latest 50 messages as bubbles, oldest first, and marks any unprocessed ones as processed.
 * Sending a message writes the text to the outbound table TBT_OUT and to MENSAJERIA, then hands
 * off to COM_ProcessMessagesOUT. While the screen is resumed, a BroacastMensajeria receiver is
 * registered; each broadcast speaks the pushed text once text-to-speech is ready, then appends the
 * messages returned by RetailParser.GetMensajes. Every bubble is built by ordenarMensaje, which
 * relies on the views and preferences loaded in inicializarElementos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Net;
using ParserSQL;
using BusinessEntities;
using BusinessLayer;
using Android.Preferences;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Data;
using System.ComponentModel;
using Android.Content.Res;
using Android.Text;
using Android.Util;
using ParserSQL;
using BusinessLayer;
using BusinessEntities;
using System.Threading;
using LogLibreria;
using System.Xml.Serialization;
using Mono.Data.Sqlite;
using Android.Speech.Tts;


namespace ObvaRia
{
    /// <summary>
    /// Because these configuration changes are declared as handled, Android does not recreate the
    /// activity when the keyboard, orientation or screen size changes, so OnCreate and leerBD do
    /// not run again and the bubbles already drawn stay on screen.
    /// </summary>
    [Activity(Label = "Mensajería", Icon = "@drawable/ic_icon_white",Theme="@style/AppTheme2",ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MensajeriaActivity : Activity, Android.Speech.Tts.TextToSpeech.IOnInitListener,Android.App.ActionBar.ITabListener
    {
        private bool isBound;
        /// <summary>
        /// Keeps the receiver registered in iniciarRespuesta, so that OnPause unregisters that same
        /// instance.
        /// </summary>
        private BroacastMensajeria mensajeria;
        LinearLayout layoutMensajes;
        EditText edtMensaje;
        private Android.Widget.Button btnEnviar;
        /// <summary>
        /// Background worker for the polling loop in iniciarChatInterno; it is replaced by a new
        /// worker on every cycle.
        /// </summary>
        private BackgroundWorker hilo;
        /// <summary>
        /// Checked at the start of each polling cycle; the loop only starts or continues while this
        /// is true.
        /// </summary>
        private bool trabajar;
        /// <summary>
        /// Name read from preferences and shown above bubbles sent by the tablet, as "&lt;Movil&gt;
        /// dice:".
        /// </summary>
        private string Movil;
        /// <summary>
        /// Database name passed to FunctionSqLite.OpenConection by every method that opens a
        /// connection here.
        /// </summary>
        private string BaseName="GPS_MOBILE";
        public Android.Speech.Tts.TextToSpeech SpeechText { get; set; }
        Android.App.ActionBar bar;
        /// <summary>
        /// Identifier read from the "idMobile" preference and passed to EnviarListaMensajes when a
        /// message is sent.
        /// </summary>
        private string idMovil;
        ScrollView scVista;
        /// <summary>
        /// Set only by OnInit, so it stays false until the text-to-speech engine reports Success;
        /// messages received before then are not spoken.
        /// </summary>
        private bool puedeHablar;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            SetContentView(Resource.Layout.MensajeriaLayout);
            // The activity is its own init listener, so the engine's result arrives later in
            // OnInit and sets puedeHablar.
            SpeechText = new Android.Speech.Tts.TextToSpeech(this, (global::Android.Speech.Tts.TextToSpeech.IOnInitListener)this);
                    InicializaActionbarNavigator();
                    // Must run before leerBD, because ordenarMensaje uses layoutMensajes, scVista
                    // and Movil, which are set here.
                    inicializarElementos();
                    // Creates the database and tables before leerBD queries MENSAJERIA, so the
                    // first launch does not fail on a missing table.
                    InicializarBd();
                    leerBD();
                    this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                    // Posted so that the scroll runs after the newly added bubbles have been laid
                    // out; scrolling straight away would use the old content height.
                    scVista.Post(delegate
                    {
                        scVista.FullScroll(Android.Views.FocusSearchDirection.Down);
                    
                    });
       
        }

        private void InicializaActionbarNavigator()
        {
            bar = this.ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);
            // A single tab is used as a back button. It is the first tab added, so the action bar
            // selects it automatically, and only tapping it again reaches OnTabReselected.
            Android.App.ActionBar.Tab Regreso = this.ActionBar.NewTab();
            Regreso.SetTabListener(this);
            Regreso.SetText(this.Resources.GetString(Resource.String.Main_Menu_Label));
            Regreso.SetIcon(Resource.Drawable.ic_action_next_item);
            this.ActionBar.AddTab(Regreso);
        }
        /// <summary>
        /// Tapping the already selected tab opens MainMenu and finishes this activity, so it is not
        /// kept on the back stack.
        /// </summary>
        public void OnTabReselected(Android.App.ActionBar.Tab tab, Android.App.FragmentTransaction ft)
        {
            StartActivity(new Intent(this, typeof(MainMenu)));

            this.Finish();
        }

        /// <summary>
        /// Left empty because the tab is selected automatically when it is added; navigating here
        /// would leave the screen as soon as it opened.
        /// </summary>
        public void OnTabSelected(Android.App.ActionBar.Tab tab, Android.App.FragmentTransaction ft)
        {
          
        }


        public void OnTabUnselected(Android.App.ActionBar.Tab tab, Android.App.FragmentTransaction ft)
        {
            
        }

        /// <summary>
        /// metodo que lee la tabla mensajería de la base de datos y carga los mensajeria en el layout.
        /// los mensajes enviados por la tablet aparecen en la izquierda de color verde, los mensajes que 
        /// vienen de la central aparecen a la derecha de color amarillo
        /// </summary>
        private void leerBD()
        {

            // Takes the 50 highest ids, newest first; the loop below walks the rows backwards so
            // that the display order is oldest to newest.
            string sqlQuery = "select * from MENSAJERIA order by id desc LIMIT 50";
            FunctionSqLite myFxSql = new FunctionSqLite();
            // A single connection serves the query and every modificarProcesado update; the
            // finally block closes it whether or not an exception occurs.
            SqliteConnection conn = myFxSql.OpenConection(BaseName);
            // EXECUTE COMMAND (RETORNA UN DATATABLE)
            try
            {

                DataTable dtTable = myFxSql.ExecuteCommandReturn(conn, sqlQuery);
                if (dtTable != null)
                {
                    if (dtTable.Rows.Count > 0)
                    {
                        // Example: ids 100 down to 51 arrive as rows 0 to 49; i starts at 49 (id
                        // 51) and ends at 0 (id 100), so the newest message is appended last and
                        // ends up at the bottom.
                        for (int i = dtTable.Rows.Count - 1; i > -1; i--)
                        {
                          
                            
                            string mensaje = dtTable.Rows[i]["mensaje"].ToString();
                            string ColorVista = dtTable.Rows[i]["Emisor"].ToString();
                            // A value that bool.Parse or int.Parse cannot parse throws, which
                            // jumps to the catch block; bubbles already added for earlier rows
                            // remain on screen.
                            bool procesado = bool.Parse(dtTable.Rows[i]["Procesado"].ToString());
                            int idMesnsaje = int.Parse(dtTable.Rows[i]["id"].ToString());

                            // Only an Emisor of exactly "Tablet" goes on the tablet side (1); any
                            // other value, including empty, is shown as coming from the central
                            // side (2).
                            if (ColorVista != "Tablet")
                            {
                                ordenarMensaje(2, mensaje);
                            }
                            else
                            {
                                ordenarMensaje(1, mensaje);
                            }
                            // Marks the row as processed right after it is drawn, using the
                            // connection that is still open.
                            if (procesado == false)
                            {
                                modificarProcesado(idMesnsaje,conn);
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading or updating is recorded as Errores.Mensajeria and not
                // rethrown, so the screen still opens with whatever was drawn.
                LogInterno log = new LogInterno();
                log.ingresarError(Errores.Mensajeria);
            }
            finally
            {
                // CLOSE CONECTION.
                myFxSql.CloseConection(conn);
            }

        }
        /// <summary>
        /// metodo que actualiza la tabla mensajeria de la base de datos para saber que han sido procesados,
        /// asi no se vuelven a cargar en el layout
        /// </summary>
        /// <param name="idMensaje"></param>
        private void modificarProcesado(int idMensaje,SqliteConnection conn)
        {

            // Uses the caller's open connection and does not close it; leerBD owns the connection
            // and closes it.
            string sqlQuery = "UPDATE MENSAJERIA SET Procesado = 1 WHERE ID = @idMensaje ";


            // param holds the value and paramValue holds the parameter name; they are passed name
            // array first, value array second, and matched by position.
            string[] param = {idMensaje.ToString()};
            string[] paramValue = { "@idMensaje" };
            FunctionSqLite myFxSql = new FunctionSqLite();
            myFxSql.ExecuteCommandNonReturn(conn, sqlQuery, paramValue, param);
           
          
        }
        /// <summary>
        /// metodo creador del layout, toma los mensajes y los va ubicando dentro de un linearlayout, una linear layout
        /// para cada mensaje, con diferentes colores según la procedencia del mensaje, con el nombre del que envia en 
        /// la parte superior. cuando este creado la acction que va a 
        /// hacer el scrollview es bajar a la última posición.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="mensaje"></param>
        private void ordenarMensaje(int i, string mensaje)
        {
            // Empty text adds nothing, not even an empty bubble; a null message passes this check.
            if (mensaje != "")
            {

                // lycMensaje is the full-width row whose gravity chooses the side; lyMensajes is
                // the wrap-content bubble with the chat drawable; lyNombre, lyText and lyhora are
                // its name, text and time rows.
                LinearLayout lycMensaje = new LinearLayout(this);
                LinearLayout lyMensajes = new LinearLayout(this);
                LinearLayout lyNombre = new LinearLayout(this);
                LinearLayout lyText = new LinearLayout(this);
                LinearLayout lyhora = new LinearLayout(this);


                lycMensaje.Orientation = Android.Widget.Orientation.Vertical;
                lyMensajes.Orientation = Android.Widget.Orientation.Vertical;
                TextView txtNombre = new TextView(this);
                TextView txtMensaje = new TextView(this);
                TextView txtHora = new TextView(this);

                txtNombre.TextSize = 13;
                txtNombre.SetTextColor(Android.Graphics.Color.White);
                txtNombre.Gravity = GravityFlags.Left;

                txtMensaje.TextSize = 15;
                txtMensaje.SetTextColor(Android.Graphics.Color.Black);
                txtMensaje.Text = mensaje;
                
                txtHora.TextSize = 13;
                txtHora.SetTextColor(Android.Graphics.Color.White);
                txtHora.Gravity = GravityFlags.Right;
               
                // Within a vertical parent the weights 2 and 1 split any spare height 2:1 between
                // the message row and the time row.
                txtMensaje.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent, 2f);
                txtHora.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent, 1f);
                lycMensaje.SetPadding(10, 20, 10, 0);
              
                lycMensaje.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
                // 1 means the tablet's own message: aligned right, labelled with Movil and drawn
                // with burbuja_chats_1. Any other value is aligned left, labelled "Central dice:"
                // and drawn with burbuja_chats_2.
                if (i == 1)
                {
                    lycMensaje.SetGravity(GravityFlags.Right);
                    txtNombre.Text = Movil + " dice:";
                    txtMensaje.Gravity = GravityFlags.Left;
                    //padding: Left,Top,Right,Bottom
                    txtMensaje.SetPadding(0, 5, 5, 0);
                    // The message text is interpreted as HTML, so tags in it are rendered instead
                    // of shown literally.
                    txtMensaje.TextFormatted = Html.FromHtml(mensaje);
                    lyMensajes.SetPadding(10, 20, 10, 0);
                    lyMensajes.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                
                    lyMensajes.SetBackgroundResource(Resource.Drawable.burbuja_chats_1);
                    lyNombre.AddView(txtNombre);
                    lyText.AddView(txtMensaje);
                    lyhora.AddView(txtHora);
                    lyNombre.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1f);
                    lyMensajes.AddView(lyNombre);
                    lyText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 2f);
                    lyMensajes.AddView(lyText);
                    lyhora.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent, 1f);
                    lyhora.SetGravity(GravityFlags.Right);
                    lyMensajes.AddView(lyhora);
                    

                }
                else
                {
                    lycMensaje.SetGravity(GravityFlags.Left);
                    txtNombre.Text = "Central dice:";
                    txtMensaje.Gravity = GravityFlags.Left;
                    txtMensaje.SetPadding(5, 0, 5, 0);
                    txtMensaje.TextFormatted = Html.FromHtml(mensaje);
                    lyMensajes.SetPadding(10, 20, 10, 0);
                    lyMensajes.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                
                    lyMensajes.SetBackgroundResource(Resource.Drawable.burbuja_chats_2);
                    lyNombre.AddView(txtNombre);
                    lyText.AddView(txtMensaje);
                    lyhora.AddView(txtHora);
                    lyNombre.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1f);
                    lyMensajes.AddView(lyNombre);
                    lyText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 2f);
                    lyMensajes.AddView(lyText);
                    lyhora.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent, 1f);
                    lyhora.SetGravity(GravityFlags.Right);
                    lyMensajes.AddView(lyhora);
                }
                lycMensaje.AddView(lyMensajes);
                // Every bubble is appended at the end of layoutMensajes, so the order of calls is
                // the order shown on screen.
                layoutMensajes.AddView(lycMensaje);
                // Each new bubble schedules a scroll to the bottom after layout, keeping the
                // latest message visible.
                scVista.Post(delegate
                    {
                        scVista.FullScroll(Android.Views.FocusSearchDirection.Down);
                    });
                
            }
        }
        
        private void inicializarElementos()
        {

            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(this);
            // Both preferences default to an empty string when unset, which then gives a " dice:"
            // label and an empty id.
            Movil = settings.GetString("Movil", "");
            idMovil = settings.GetString("idMobile", "");
            layoutMensajes = FindViewById<LinearLayout>(Resource.Id.lyMensaje);
            edtMensaje = FindViewById<EditText>(Resource.Id.edtMensaje);
            btnEnviar = FindViewById<Button>(Resource.Id.btnEnviar);
            scVista = FindViewById<ScrollView>(Resource.Id.svMensajeria);

            // Subscribed once here; since OnCreate runs once per activity instance, each click
            // runs the handler once.
            btnEnviar.Click += btnEnviar_click;
        }

        /// <summary>
        /// cuando se presiona el boton de enviar agarra el mensaje de el edittext y lo envia a las tablas
        /// el mensaje que se escriba debe ser distinto de vacío obligatoriamente
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnviar_click(object sender, EventArgs e)
        {
            // Only an exactly empty string is rejected; text made only of spaces is sent.
            string mensaje = edtMensaje.Text.ToString();
            if(mensaje != "")
            {
            // The message is stored and handed off before its bubble is drawn; if insertarEnTablas
            // throws, no bubble is added and the text stays in the box.
            insertarEnTablas(mensaje);
            ordenarMensaje(1, mensaje);
            edtMensaje.Text = "";
            }else
            {
                Toast.MakeText(this, "Debe ingresar un mensaje", ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// metodo que recibe un mensaje desde el boton enviar para mandarlo a guardar a la tablas de outbox de salida
        /// de la elradex, y luego llama al procedimiento de mensajeria
        /// </summary>
        /// <param name="mensaje"></param>
        private void insertarEnTablas(string mensaje)
        {
          
             // Queues the text in TBT_OUT with code 'MSJ' and OUT_Enviado '0'.
             string sqlCommand = "INSERT INTO TBT_OUT (OUT_Codigo, OUT_Contenido, OUT_Enviado) VALUES('MSJ', @contenido, '0')";
             // The same text is saved with Emisor 'Tablet', so later loads in leerBD place it on
             // the tablet side.
             string sqlCommand2 = "INSERT INTO MENSAJERIA (Mensaje, Procesado, Emisor) VALUES(@contenido, 0 , 'Tablet')";
             // Both commands bind the same @contenido parameter, so one pair of name and value
             // arrays serves both inserts.
             string[] param = { mensaje };
             string[] paramValue = { "@contenido"};
             FunctionSqLite myFxSql = new FunctionSqLite();
             // OPEN CONECTION
            
            SqliteConnection conn = myFxSql.OpenConection(BaseName);
            try
            {
                // EXECUTE THE COMMANDS
                myFxSql.ExecuteCommandNonReturn(conn, sqlCommand, paramValue, param);
                myFxSql.ExecuteCommandNonReturn(conn, sqlCommand2, paramValue, param);
              
                // The send runs while the connection is still open. With no catch, an exception
                // here or in either insert reaches the click handler after the finally block
                // closes the connection.
                COM_ProcessMessagesOUT process = new COM_ProcessMessagesOUT();
                process.EnviarListaMensajes(idMovil,this);
              
            }
            finally
            {
                // CLOSE CONECTION.
                myFxSql.CloseConection(conn);
            
                
                
            }
        }
        protected override void OnStart()
        {
            base.OnStart();
        }
        /// <summary>
        /// metodo que se inicializa al iniciar o reanudar la actividad, se deja escuchando por mensajes nuevos que lleguen a la tablet
        /// </summary>
        private void iniciarRespuesta()
        {
            // Only broadcasts with the ACTION_RESP action reach the receiver, and only while it is
            // registered, that is, between OnResume and OnPause.
            IntentFilter filter = new IntentFilter(BroacastMensajeria.ACTION_RESP);
            filter.AddCategory(Intent.CategoryDefault);
            mensajeria = new BroacastMensajeria();
            RegisterReceiver(mensajeria, filter);
        }
         protected override void OnResume()
        {
            base.OnResume();
            // A new receiver is created and registered on every resume; the matching OnPause
            // unregisters it, so only one is active at a time.
            iniciarRespuesta();
            // Static flag on PushHandlerService that is true from this OnResume until the next
            // OnPause.
            PushHandlerService.isMensajeriaActiva = true;
            NotificationManager nManager = ((NotificationManager)GetSystemService(Context.NotificationService));
            // Removes the status-bar notification with id 1, if one is showing, once the chat is
            // on screen.
            nManager.Cancel(1);
        }
     
        protected override void OnPause()
        {
            base.OnPause();
            PushHandlerService.isMensajeriaActiva = false;
            
            // If unregistering fails, for example because the receiver was never registered, the
            // exception is caught and ignored so the pause can complete.
            try
            {
                this.UnregisterReceiver(mensajeria);
            }
            catch (Exception e)
            {
                string m = e.Message;
            }
             
            
        }
        public void InicializarBd()
        {
            // CrearBD is called before CreaTablas so that the database exists before its tables
            // are created.
            RetailParser databseHelper = new RetailParser();
            databseHelper.CrearBD();
            databseHelper.CreaTablas();
        }

        /// <summary>
        /// Polling loop: each worker sleeps 500 ms, loads pending messages, and when it completes,
        /// completada calls this method again; the loop stops at the first cycle where trabajar is
        /// false.
        /// </summary>
        private void iniciarChatInterno()
        {
            if (trabajar)
            {
                hilo = new BackgroundWorker();
                hilo.DoWork += new DoWorkEventHandler(hilo_DoWork);
                hilo.RunWorkerCompleted +=
                  new RunWorkerCompletedEventHandler(
                  completada);
                hilo.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Llama al método consulta mensajeria.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hilo_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a background thread, so the 500 ms pause does not block the UI; it sets the
            // delay between polls.
            Thread.Sleep(500);
            ConsultaMensajeria();
        }
        /// <summary>
        /// Llama al metodo las consultas de las mensajerias
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void completada(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the worker finishes and starts the next cycle, which turns the single-run
            // worker into a repeating loop.
            iniciarChatInterno();
        }

        /// <summary>
        /// metodo que comprueba que existan mensajes para mostrar en el chat
        /// </summary>
        public void ConsultaMensajeria(string mensajeHablar)
        {
            // Speaking is skipped until text-to-speech has initialised; QueueMode.Add plays the
            // text after anything already being spoken rather than cutting it off.
            if (puedeHablar)
            {
                Dictionary<String, String> myHashRender = new Dictionary<String, String>();
                SpeechText.Speak(mensajeHablar, QueueMode.Add, myHashRender);
            }
            RetailParser bd = new RetailParser();
            List<string> mensajes = bd.GetMensajes();
            if (mensajes != null)
            {
                foreach (string mensaje in mensajes)
                {
                    // Called from the broadcast receiver and from the background worker, so each
                    // bubble is built on the UI thread; each delegate captures its own mensaje.
                    RunOnUiThread(delegate
                    {
                        ordenarMensaje(2, mensaje);
                    });
                }
            }
          
        }

        /// <summary>
        /// Same as the overload above without speech; used by the polling worker.
        /// </summary>
        public void ConsultaMensajeria()
        {
            RetailParser bd = new RetailParser();
            List<string> mensajes = bd.GetMensajes();
            if (mensajes != null)
            {
                foreach (string mensaje in mensajes)
                {
                    RunOnUiThread(delegate
                    {
                        ordenarMensaje(2, mensaje);
                    });
                }
            }

        }
        /// <summary>
        /// metodo de creación del menú
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.gps_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// metodo en el cual se definen los eventos para los items del menú.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the Home item, the up arrow enabled in InicializaActionbarNavigator, is handled
            // here; it finishes the activity. Every other item goes to the base class.
            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            int id = item.ItemId;
            switch (id)
            {
                case global::Android.Resource.Id.Home:
                    this.Finish();
                    return true;
             
            }
            return base.OnOptionsItemSelected(item);
        }
        public void OnInit(global::Android.Speech.Tts.OperationResult status)
        {
            // Any status other than Success leaves speech turned off for the life of this
            // activity.
            puedeHablar = status == global::Android.Speech.Tts.OperationResult.Success;
        }

    }

    /// <summary>
    /// Clase broadcast que recibe mensajes de la clase Servicio Push, permite recibir los mensajes cuando la actividad del chat está activa
    /// </summary>
    [BroadcastReceiver]
    public class BroacastMensajeria : BroadcastReceiver
    {
        /// <summary>
        /// Action string that iniciarRespuesta filters on; a broadcast must carry this action to
        /// reach OnReceive.
        /// </summary>
        public static readonly string ACTION_RESP = "cl.weldano.notificacionesPush.intent.action.MESSAGE_PROCESSED";

        public override void OnReceive(Context context, Intent intent)
        {
            // Reads the pushed text from the PushHandlerService.PARAM_OUT_MSG extra; if the extra
            // is absent this is null and is passed on to be spoken. The cast below throws
            // InvalidCastException unless the context is a MensajeriaActivity.
            string texto_Mensaje = intent.GetStringExtra(PushHandlerService.PARAM_OUT_MSG);
            
            ((MensajeriaActivity)context).ConsultaMensajeria(texto_Mensaje);
        }
    }

}
