/*
 * Android screen for recording the payments collected against one guide number, which arrives in
 * the Intent extra "guia". On creation it loads the payment types from the local SQLite table
 * WTC_TIPOPAGOS into the spinner. It then reloads any payments already stored in WTC_COBROS for
 * that guide and computes totals from the invoice and discount amounts passed as string extras.
 * Payments added on screen stay in memory until Guardar deletes and reinserts every row for the
 * guide, queues a pipe-delimited message in TBT_OUT and triggers sending. Volver compares the list
 * size with the size at load or last save to warn about unsaved changes before returning to
 * IngresarGuia.
 */
namespace ObvaRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Gms.Common;
    using Android.Gms.Location;
    using Android.Locations;
    using Android.Net;
    using Android.OS;
    using Android.Preferences;
    using Android.Speech.Tts;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using BusinessEntities;
    using BusinessLayer;
    using LogLibreria;
    using Mono.Data.Sqlite;
    using ParserSQL;

    [Activity(Label = "Cobrar", Theme = "@style/AppTheme2", Icon = "@drawable/ic_icon_white", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class Cobrar : Activity, IGooglePlayServicesClientConnectionCallbacks, IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener, View.IOnTouchListener
    {
        /// <summary>
        /// Database name passed to FunctionSqLite for every existence check and open in this
        /// activity.
        /// </summary>
        private static String dataBaseName = "GPS_MOBILE";

        /// <summary>
        /// The database helpers are recreated by each database method, and sqlConn is shared among
        /// them and closed in each method's finally block.
        /// </summary>
        private FunctionSqLite fsqlite;
        private Retail retail;
        private SqliteConnection sqlConn;

        /// <summary>
        /// Reset to -1 whenever the search text changes.
        /// </summary>
        private int posicionSeleccionada = -1;

        private ListView lvCobros;

        private Spinner spnFormaPago;

        private TextView txtNumFactura;
        private TextView txImporte;
        private TextView txtDescripcion;
        private EditText edtBuscarCobro;

        private TextView txtTotalFactura;
        private TextView txtTotalCobrado;
        private TextView txtResto;

        private TextView txtDescuento;

        private TextView txtTotalCobrar;

        private Button btnAgregar;
        private Button btnGuardar;
        private Button btnVolver;

        /// <summary>
        /// The row order of dt_tipopagos gives the index order of tiposdepagos, which is also the
        /// spinner's item order, so a spinner position indexes directly into the array.
        /// </summary>
        private DataTable dt_tipopagos;
        private TipoPago[] tiposdepagos;

        /// <summary>
        /// The adapter receives this same list instance, so additions here show up once the adapter
        /// is reassigned.
        /// </summary>
        private List<Cobro> listaCobros;
        private List<Cobro> listaOriginal;

        private Cobro cobro;

        private CobroAdapterList listaAdapter;

        private AlertDialog _alertDialog;
        private AlertDialog.Builder builder;

        private AlertDialog dialogoEditar;

        /// <summary>
        /// Holds the latest fix delivered through OnLocationChanged.
        /// </summary>
        private Location _currentLocation;
        private ProgressDialog _progressDialog;
        private bool iniciado;

        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        /// <summary>
        /// When true, OnConnected requests location updates using mLocationRequest.
        /// </summary>
        private bool mUpdatesRequested = true;

        /// <summary>
        /// Amounts are whole integers, and totalResto equals totalFactura minus totalDescuento
        /// minus the sum of all payment amounts.
        /// </summary>
        private int totalFactura;
        private int totalDescuento;
        private int totalACobrar;
        private int totalPagado;
        private int totalResto;

        /// <summary>
        /// Size of listaCobros after the last load or save; btnVolver_Click compares the current
        /// size against it to detect unsaved changes.
        /// </summary>
        private int contListacobro;

        /// <summary>
        /// Sends the queued outbound messages after a save, using idMobile.
        /// </summary>
        private COM_ProcessMessagesOUT envioDatos = new COM_ProcessMessagesOUT();

        private ActionBar bar;

        public TextToSpeech SpeechText { get; set; }
        private bool puedeHablar = false;
        private System.Threading.Timer _timer;
        private System.ComponentModel.BackgroundWorker hiloActualiza;
        private const int interval = 120000;
        private ISharedPreferences preferencias;
        /// <summary>
        /// Device identifier read from the default shared preferences in OnCreate, with an empty
        /// string when it is missing.
        /// </summary>
        private string idMobile;

        private string guia;

        /// <summary>
        /// The order matters: InicializaElementos creates listaCobros and its adapter before
        /// llenaListaCobros appends the stored rows, and calculaTotales runs only after the list is
        /// filled so the paid total includes them.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Cobrar);
            guia = this.Intent.GetStringExtra("guia");

            InicializaActionbarNavigator();
            InicializaElementos();
            this.llenaTiposdePago();
            this.llenaListaCobros();
            this.calculaTotales();

            // Keeps the soft keyboard hidden when the screen opens.
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            idMobile = preferencias.GetString("idMobile", "");
        }

        /// <summary>
        /// Shows the Up arrow; pressing it reaches OnOptionsItemSelected, which finishes the
        /// activity.
        /// </summary>
        private void InicializaActionbarNavigator()
        {
            this.bar = this.ActionBar;
            this.bar.SetDisplayHomeAsUpEnabled(true);
            this.bar.SetDisplayUseLogoEnabled(true);
        }

        #region Metodos de la clase
        /// <summary>
        /// Looks up all views, wires the button and search handlers, and binds an empty payment
        /// list to the ListView. An exception is only logged, which can leave later fields null.
        /// </summary>
        private void InicializaElementos()
        {
            try
            {
                edtBuscarCobro = (EditText)FindViewById(Resource.Id.edtBuscarCobro);

                btnAgregar = (Button)FindViewById(Resource.Id.btnAgregarCobro);
                btnGuardar = FindViewById<Button>(Resource.Id.btnGuardarCobro);
                btnVolver = FindViewById<Button>(Resource.Id.btnVolver);

                txImporte = FindViewById<TextView>(Resource.Id.txtImporte);
                txtDescripcion = FindViewById<EditText>(Resource.Id.txtDescripcion);

                lvCobros = FindViewById<ListView>(Resource.Id.lvCobros);

                spnFormaPago = FindViewById<Spinner>(Resource.Id.spnFormaPago);

                txtTotalFactura = FindViewById<TextView>(Resource.Id.txtTotalFact);
                txtTotalCobrado = FindViewById<TextView>(Resource.Id.txtTotalCobrado);
                txtResto = FindViewById<TextView>(Resource.Id.txtResto);
                txtDescuento = FindViewById<TextView>(Resource.Id.txtDescuento);
                txtTotalCobrar = FindViewById<TextView>(Resource.Id.txtTotalCobrar);


                txtNumFactura = FindViewById<TextView>(Resource.Id.txtNumFact);

                // Recomputes totals whenever the ListView removes a child view.
                this.lvCobros.ChildViewRemoved += (sender, e) =>
                {
                    this.calculaTotales();
                };

                this.btnAgregar.Click += this.btnAgregar_Click;
                this.btnGuardar.Click += this.btnGuardar_Click;
                this.btnVolver.Click += this.btnVolver_Click;
                this.edtBuscarCobro.TextChanged += this.edtBuscarCobro_TextChanged;

                listaCobros = new List<Cobro>();

                listaAdapter = new CobroAdapterList(this, listaCobros);
                lvCobros.Adapter = listaAdapter;

                txtNumFactura.Text = guia;

                // Routes touches on the list through OnTouch so the list can scroll inside a
                // scrolling parent.
                this.lvCobros.SetOnTouchListener(this);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("Cobrar/InicializaElementos", ex.Message.ToString());
            }
        }

        /// <summary>
        /// On Down it asks the parent not to intercept, so the list keeps the gesture, and on Up it
        /// releases the parent again. It then forwards the event to the view and returns true to
        /// mark the event consumed.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    v.Parent.RequestDisallowInterceptTouchEvent(true);
                    break;
                case MotionEventActions.Up:
                    v.Parent.RequestDisallowInterceptTouchEvent(false);
                    break;
            }

            v.OnTouchEvent(e);
            return true;
        }

        /// <summary>
        /// Adds a payment built from the form. An empty amount counts as 0 and produces the error
        /// dialog. Non-numeric text makes int.Parse throw, which is logged, and nothing is added.
        /// For example, amount "1500" with spinner position 2 adds a Cobro with the description and
        /// code of tiposdepagos[2], the typed description and the text "1500".
        /// </summary>
        private void btnAgregar_Click(object sender, EventArgs e)
        {
            try
            {
                int cantidadImpresa = 0;

                if (this.txImporte.Text != "")
                {
                    cantidadImpresa = int.Parse(this.txImporte.Text);
                }

                if (cantidadImpresa > 0)
                {
                    // The spinner position indexes tiposdepagos directly, because llenaTiposdePago
                    // built both from the same rows in the same order.
                    int tipoPago = this.spnFormaPago.SelectedItemPosition;

                    string desTipoPago = this.tiposdepagos[tipoPago].getDescription();
                    string codTipoPago = this.tiposdepagos[tipoPago].getCode();
                    string descripcionCobro = this.txtDescripcion.Text;
                    // The amount is stored as the original text, not the parsed value;
                    // calculaTotales parses it again later.
                    string importecobro = this.txImporte.Text;

                    cobro = new Cobro(desTipoPago, codTipoPago, descripcionCobro, importecobro);

                    this.listaCobros.Add(cobro);
                    // Reassigning the same list and adapter makes the ListView redraw with the new
                    // row.
                    listaAdapter.listaCobros = this.listaCobros;
                    lvCobros.Adapter = this.listaAdapter;
                    this.LimpiaFomulario();
                }
                else
                {
                    this.showDialogResponse("Para agregar un Cobro a la lista, debe ingresar un importe.", "Error", 1);
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("Cobrar/btnAgregar_Click", ex.Message.ToString());
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // At least one payment is required, so an empty list never reaches the
            // delete-and-reinsert step.
            if (this.listaCobros.Count > 0)
            {
                this.SaveCobrosChanges();
            }
            else
            {
                this.showDialogResponse("Para almacenar cobros, debe tener al menos uno en el listado.", "Error", 1);
            }
        }

        private void btnVolver_Click(object sender, EventArgs e)
        {
            // Equal counts are treated as no pending changes, and the screen returns to
            // IngresarGuia with the original extras.
            if (this.listaCobros.Count() == this.contListacobro)
            {
                var intent = new Intent(this, typeof(IngresarGuia));
                this.SaveDataBill(intent);
                this.StartActivity(intent);
                this.Finish();
            }
            else
            {
                // Otherwise a type 2 dialog lets the user leave anyway or stay.
                this.showDialogResponse("No ha guardado los cambios realizado. ¿Desea volver atrás de todos modos?", "Avertencia", 2);
            }            
        }

        /// <summary>
        /// Copies the guide data this screen received back into the outgoing Intent so IngresarGuia
        /// can restore its form. fromSign is set to false, and the two totals are put as int
        /// extras.
        /// </summary>
        private void SaveDataBill(Intent intent)
        {
            var nro_guia = this.Intent.GetStringExtra("guia");
            var est = this.Intent.GetStringExtra("estado");
            var rut = this.Intent.GetStringExtra("rut");
            var nom = this.Intent.GetStringExtra("nombre");
            var parentesco = this.Intent.GetStringExtra("parentesco");
            var bultos = this.Intent.GetStringExtra("bultos");
            var obs = this.Intent.GetStringExtra("observaciones");

            intent.PutExtra("fromSign", false);
            intent.PutExtra("guia", nro_guia);
            intent.PutExtra("estado", est);
            intent.PutExtra("rut", rut);
            intent.PutExtra("nombre", nom);
            intent.PutExtra("parentesco", parentesco);
            intent.PutExtra("bultos", bultos);
            intent.PutExtra("observaciones", obs);
            intent.PutExtra("totalDescuento", this.totalDescuento);
            intent.PutExtra("totalFactura", this.totalFactura);
        }

        /// <summary>
        /// Appends every WTC_COBROS row for the current guide to listaCobros and rebinds a new
        /// adapter. A null guide is queried as an empty string. If the database does not exist,
        /// nothing is loaded. A query failure is logged as DataNotFound, and the connection is
        /// closed in either case.
        /// </summary>
        private void RevisaCobro(bool _desableField = true)
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    string sqlStrig = "SELECT Descripcion, TipoPago,Cod_TipoPago,Importe FROM WTC_COBROS WHERE nro_guia = @nro_guia";
                    DataTable dt_return = new DataTable();
                    using (SqliteCommand comando = sqlConn.CreateCommand())
                    {
                        comando.CommandText = sqlStrig;
                        comando.Parameters.AddWithValue("@nro_guia", this.guia ?? "");
                        using (SqliteDataReader lector = comando.ExecuteReader())
                        {
                            dt_return.Load(lector);
                        }
                    }

                    if (dt_return != null)
                    {
                        for (int i = 0; i < dt_return.Rows.Count; i++)
                        {
                            String strTipoPago = dt_return.Rows[i]["TipoPago"].ToString();
                            String strCodTipoPago = dt_return.Rows[i]["Cod_TipoPago"].ToString();
                            String strDescripcion = dt_return.Rows[i]["Descripcion"].ToString();
                            String strImporte = dt_return.Rows[i]["Importe"].ToString();

                            // The constructor arguments are in the same order btnAgregar_Click
                            // uses: type description, type code, description, amount.
                            Cobro cobro = new Cobro(strTipoPago, strCodTipoPago, strDescripcion, strImporte);

                            this.listaCobros.Add(cobro);
                        }
                    }

                    listaAdapter = new CobroAdapterList(this, this.listaCobros);
                    lvCobros.Adapter = listaAdapter;
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Error("RevisaCobro", ex.Message.ToString());
                    new LogInterno().ingresarError(Errores.DataNotFound);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }
    

        /// <summary>
        /// Replaces the stored payments for the guide: it deletes all of its rows, inserts one row
        /// per list entry, and queues one outbound message only if every insert succeeded. The
        /// connection is closed and pending messages are sent whatever the outcome.
        /// </summary>
        private void SaveCobrosChanges()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();

            string strDescripcion = "";
            string strTipoPagoEnvio = "";
            string strTipoPago = "";
            string strDesTipoPago = "";
            string strImporte = "";
            string strTotalCobrar = "";

            bool exists = fsqlite.ExistDataBase(dataBaseName);

            bool resultadoInsert = false;
            int errores = 0;

            try
            {
                if (exists) { sqlConn = fsqlite.OpenConection(dataBaseName); }

                try
                {
                    // strTotalCobrar is set to the guide number and used as the @nro_guia value
                    // for both the delete and the inserts.
                    strTotalCobrar = this.guia;
                    // The message starts with the guide and the displayed discount, then each
                    // payment is appended as description;code;amount, joined by "|". For example,
                    // guide 123, discount 500 and two payments give "123|500|A;01;1000|B;02;500".
                    strTipoPagoEnvio = this.guia + "|" + this.txtDescuento.Text + "|";

                    string[] valoresWhere = { strTotalCobrar };
                    string[] keyWhere = { "@nro_guia" };

                    // All existing rows for the guide are removed first, so payments deleted from
                    // the list are not left behind in the table.
                    this.retail.DeleteCobros(sqlConn, valoresWhere, keyWhere);

                    for (int i = 0; i < this.listaCobros.Count; i++)
                    {
                        strDescripcion = this.listaCobros[i].Descripcion.ToString();
                        strTipoPago = this.listaCobros[i].Cod_TipoPago.ToString();
                        strDesTipoPago = this.listaCobros[i].TipoPago.ToString();
                        strImporte = this.listaCobros[i].Importe.ToString();

                        string[] valores = { strTotalCobrar, strDescripcion, strDesTipoPago, strTipoPago, strImporte };
                        string[] key = { "@nro_guia", "@Descripcion", "@tipoPago", "@Cod_TipoPago", "@Importe" };

                        // resultadoInsert becomes false once any insert fails and stays false
                        // afterwards. Results true, false, true give true, false, false.
                        resultadoInsert = this.retail.InsertCobro(sqlConn, valores, key) && (i == 0 || resultadoInsert);

                        if (i == (this.listaCobros.Count - 1))
                        {
                            strTipoPagoEnvio += strDescripcion + ";" + strTipoPago + ";" + strImporte;
                        }
                        else
                        {
                            strTipoPagoEnvio += strDescripcion + ";" + strTipoPago + ";" + strImporte + "|";
                        }
                    }

                    // Only a fully successful batch queues the message in TBT_OUT with type "Cob";
                    // a failure adds a single error regardless of how many inserts failed.
                    if (!resultadoInsert)
                    {
                        errores += 1;
                    }
                    else
                    {
                        string[] tramas = { strTipoPagoEnvio };
                        string[] key = { "@trama" };

                        this.retail.InsertaData(sqlConn, tramas, key, "TBT_OUT", "Cob");
                    }

                    // The baseline count is updated even when some inserts failed, so Volver will
                    // not warn afterwards.
                    this.contListacobro = this.listaCobros.Count();

                    if (errores > 0)
                    {
                        this.showDialogResponse("Hubo uno o mas cobros que no pudieron enviarse.", "Tarea relizada con problemas", 1);
                        
                    }
                    else
                    {
                        this.showDialogResponse("Los datos se almacenaron correctamente.", "Tarea Realizada", 1);
                    }                    
                }
                catch
                {
                    new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.InsertNotPosibble);
                }
                finally
                {
                    // Sending runs after the connection is closed, even when the save threw.
                    this.fsqlite.CloseConection(this.sqlConn);
                    this.envioDatos.EnviarListaMensajes(this.idMobile, this);
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("Productos/SaveItemChanges", ex.Message.ToString());
            }
        }

        /// <summary>
        /// tipo 1 shows a single Aceptar button that only dismisses the dialog. tipo 2 adds an
        /// Aceptar that leaves for IngresarGuia without saving, plus a Cancelar that dismisses. Any
        /// other tipo shows the dialog with no buttons.
        /// </summary>
        private void showDialogResponse(string message, string title = "", int tipo = 1)
        {
            this.builder = new AlertDialog.Builder(this);
            this._alertDialog = builder.Create();
            _alertDialog.SetTitle(title);

            _alertDialog.SetMessage(message);

            switch (tipo)
            {
                case 1:
                    _alertDialog.SetButton("Aceptar", (s, ev) =>
                    {
                        _alertDialog.Dismiss();
                    });
                    break;

                case 2:
                    _alertDialog.SetButton2("Aceptar", (s, ev) =>
                    {
                        var intent = new Intent(this, typeof(IngresarGuia));
                        this.SaveDataBill(intent);
                        this.StartActivity(intent);
                        this.Finish();
                    });

                    _alertDialog.SetButton("Cancelar", (s, ev) =>
                    {
                        _alertDialog.Dismiss();
                    });

                    break;
            }

            _alertDialog.Show();
        }

        /// <summary>
        /// Resets the form to the first payment type and clears the description and amount after a
        /// payment is added.
        /// </summary>
        private void LimpiaFomulario()
        {
            this.spnFormaPago.SetSelection(0);
            this.txtDescripcion.Text = "";
            this.txImporte.Text = "";
        }

        /// <summary>
        /// Filters the list as the user types. Empty text first restores the adapter's full data,
        /// then filters. Exceptions are swallowed.
        /// </summary>
        private void edtBuscarCobro_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                this.posicionSeleccionada = -1;
                if (this.edtBuscarCobro.Text.Length == 0)
                {
                    this.listaAdapter.resetData();
                }

                this.listaAdapter.Filter.InvokeFilter(this.edtBuscarCobro.Text);
            }
            catch (Exception ex)
            {
                string msj = ex.Message;
            }
        }

        /// <summary>
        /// Fills tiposdepagos and the spinner from every WTC_TIPOPAGOS row, taking Codigo as the
        /// code and upper-cased Descripcion as the label. If the database is missing or the query
        /// fails, the array and spinner adapter are not set.
        /// </summary>
        private void llenaTiposdePago()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            bool exists = fsqlite.ExistDataBase(dataBaseName);

            if (exists)
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                try
                {
                    dt_tipopagos = fsqlite.ExecuteCommandReturn(sqlConn, "SELECT * FROM WTC_TIPOPAGOS");

                    int i = 0;
                    this.tiposdepagos = new TipoPago[dt_tipopagos.Rows.Count];

                    while (i < dt_tipopagos.Rows.Count)
                    {
                        this.tiposdepagos[i] = new TipoPago();
                        var tipoPago = new TipoPago();

                        tipoPago.setCode(dt_tipopagos.Rows[i]["Codigo"].ToString());
                        tipoPago.setDescription(dt_tipopagos.Rows[i]["Descripcion"].ToString().ToUpper());

                        this.tiposdepagos[i] = tipoPago;

                        i++;
                    }

                    var tipopago = new TipoPagoSpinAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, tiposdepagos);
                    tipopago.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                    this.spnFormaPago.Adapter = tipopago;
                }
                catch (Exception)
                {
                    new LogInterno().ingresarError(Errores.InsertNotPosibble);
                }
                finally
                {
                    fsqlite.CloseConection(sqlConn);
                }
            }
        }
        /// <summary>
        /// Computes the totals from the invoice and discount string extras and the payment amounts.
        /// For example, invoice 10000 and discount 1000 give 9000 to collect; payments 5000 and
        /// 3000 give 8000 paid and 1000 remaining.
        /// </summary>
        private void calculaTotales()
        {
            try
            {
                this.totalFactura = 0;
                this.totalDescuento = 0;
                
                var strTotalFactura = this.Intent.GetStringExtra("totalFactura");
                var strTotalDescuento = this.Intent.GetStringExtra("totalDescuento");

                // Missing or empty extras leave the invoice or discount at 0, but non-numeric text
                // throws, and the catch then leaves the labels unchanged.
                if (!string.IsNullOrEmpty(strTotalFactura))
                {
                    this.totalFactura = int.Parse(this.Intent.GetStringExtra("totalFactura"));
                }

                if (!string.IsNullOrEmpty(strTotalDescuento))
                {
                    this.totalDescuento = int.Parse(this.Intent.GetStringExtra("totalDescuento"));
                }

                this.totalACobrar = 0;
                this.totalPagado = 0;
                this.totalResto = 0;

                for (int i = 0; i < this.listaCobros.Count; i++)
                {
                    this.totalPagado = this.totalPagado + int.Parse(this.listaCobros[i].Importe);
                }

                this.totalACobrar = this.totalFactura - this.totalDescuento;

                this.totalResto = this.totalACobrar - this.totalPagado;

                // Remaining balance colour: blue while money is still owed, white when settled
                // exactly, red when payments exceed the amount to collect.
                if (this.totalResto > 0)
                {
                    txtResto.SetTextColor(Android.Graphics.Color.Blue);
                }
                else if (this.totalResto == 0)
                {
                    txtResto.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    txtResto.SetTextColor(Android.Graphics.Color.Red);
                }

                this.txtTotalFactura.Text = this.totalFactura.ToString();
                this.txtDescuento.Text = this.totalDescuento.ToString();
                this.txtTotalCobrar.Text = this.totalACobrar.ToString();
                this.txtTotalCobrado.Text = this.totalPagado.ToString();
                this.txtResto.Text = this.totalResto.ToString();
            }
            catch (Exception ex)
            {
                string msj = ex.Message;
            }
        }

        /// <summary>
        /// Loads the stored payments and records their count as the baseline for the
        /// unsaved-changes check in btnVolver_Click. Any exception is ignored.
        /// </summary>
        private void llenaListaCobros()
        {
            try
            {
                this.RevisaCobro(true);
                this.contListacobro = this.listaCobros.Count();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Up button finishes the activity directly, with no unsaved-changes check and no
        /// extras passed back.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var connectionManager = this.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        this.Finish();
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }



        #endregion

        #region Interfaces
        /// <summary>
        /// Starts location updates once the client connects, if updates are requested.
        /// </summary>
        public void OnConnected(Android.OS.Bundle p0)
        {
            if (this.mUpdatesRequested)
            {
                this.mLocationClient.RequestLocationUpdates(this.mLocationRequest, this);
            }
        }

        public void OnDisconnected()
        {
        }

        /// <summary>
        /// Only informs the user with a short toast that the connection failed.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Keeps the most recent location reported by the location client.
        /// </summary>
        public void OnLocationChanged(Location p0)
        {
            this._currentLocation = p0;
        }
        #endregion

        #region Metodos TextToSpeech
        /// <summary>
        /// Text-to-speech initialization result is ignored.
        /// </summary>
        public void OnInit(OperationResult status)
        {
        }
        #endregion


    }
}
