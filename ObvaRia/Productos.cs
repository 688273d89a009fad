/*
 * Shows the line items of one delivery guide, read from the local SQLite database, and lets the
 * user record how many units of each item were rejected and what discount follows. OnCreate reads
 * the "estado" and "guia" extras first, because llenarLista needs guia to query the items and
 * inicializarElementos needs the state to choose which buttons to show. inicializarElementos must
 * run before calculaTotales, since the totals are written into the text views it binds.
 * listaProductos is shared by the list adapter, the edit dialog, the totals and SaveItemChanges,
 * which writes the changed items back and then sends the queued messages under the device id read
 * from preferences.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using ParserSQL;
using Mono.Data.Sqlite;
using Android.Util;
using BusinessEntities;
using System.Data;
using Android.Text;
using Android.Gms.Common;
using Android.Gms.Location;
using System;
using Android.Provider;
using Android.Locations;
using Android.Net;
using Android.Preferences;
using System.ComponentModel;
using System.Threading;
using Android.Speech.Tts;
using Android.Views;
using Android.Runtime;
using BusinessLayer;

namespace ObvaRia
{
    /// <summary>
    /// Rotation and screen-size changes are declared here, so Android does not recreate the
    /// activity and reload the items on rotation.
    /// </summary>
    [Activity(Label = "Productos", Icon = "@drawable/ic_icon_white", Theme = "@style/AppTheme2", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Productos : Activity, IGooglePlayServicesClientConnectionCallbacks,
        IGooglePlayServicesClientOnConnectionFailedListener, Android.Gms.Location.ILocationListener, TextToSpeech.IOnInitListener
    {
        /// <summary>
        /// Helper for database access; llenarLista and SaveItemChanges each create a new one before
        /// use.
        /// </summary>
        FunctionSqLite fsqlite;
        Retail retail;
        /// <summary>
        /// Connection opened and closed inside each database method; it is not kept open between
        /// them.
        /// </summary>
        SqliteConnection sqlConn;
        ListView lvProductos;
        EditText edtBuscar;
        Button btnGuardar,btnCancelar;
        TextView txtNumFactura, txtTotFactura, txtTotDescuento, txtTotalCobro;

        LinearLayout lytGuardar,lytCancelar;
        /// <summary>
        /// Items of the current guide, in Cod_Producto order. The adapter shows this list, and the
        /// edit dialog writes rejection and discount values back into it.
        /// </summary>
        List<Producto> listaProductos;
        ProductosAdapterList listaAdapter;

        TextView txtCodProductoR,txtDescuentoProdR;
        Spinner spnCantRechazos;
        Button btnAceptarR, btnCancelarR;

        /// <summary>
        /// Item taken from the adapter on the last click; SelectedItemRechazo reads its Cantidad
        /// and Importe to compute the discount.
        /// </summary>
        Producto productoSeleccionado;

        /// <summary>
        /// itemEditPosicion starts at 0 and holds the clicked row index; posicionSeleccionada uses
        /// -1 for no selection and is reset to -1 on every search change.
        /// </summary>
        int itemEditPosicion,posicionSeleccionada = -1;
        AlertDialog _alertDialog;
        AlertDialog.Builder builder;
        /// <summary>
        /// File name passed to FunctionSqLite to check for and open the local database.
        /// </summary>
        private static string dataBaseName = "GPS_MOBILE"; // Nombre del Archivo SQLite de la  Aplicación!!

        /// <summary>
        /// Edit dialog built on each item click; btnAceptarR_Click reads its views, and both dialog
        /// buttons dismiss it.
        /// </summary>
        AlertDialog dialogoEditar;

        //Ubicacion
        private Location _currentLocation;
        /// <summary>
        /// When true, OnConnected asks the location client for updates.
        /// </summary>
        private bool mUpdatesRequested = true;
        private LocationClient mLocationClient;
        private LocationRequest mLocationRequest;
        bool iniciado = false;
        /// <summary>
        /// Totals in whole units: totalFactura comes from the intent, totalDescuento is the sum of
        /// item discounts, and totalCobro is their difference.
        /// </summary>
        int totalFactura;
        int totalDescuento;
        int totalCobro;

        //Productos
        string estadoEntrega = "";

        /// <summary>
        /// Sends the queued outgoing messages once SaveItemChanges has written its rows.
        /// </summary>
        BusinessLayer.COM_ProcessMessagesOUT envioDatos = new BusinessLayer.COM_ProcessMessagesOUT();

        ActionBar bar;
        /// <summary>
        /// Read from the "minSize" preference; when true, the screen is locked to portrait.
        /// </summary>
        bool minSize;
        Android.App.ProgressDialog dialogo;
        bool puedeHablar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            SetContentView(Resource.Layout.Productos);

            // The activity is its own init listener, so OnInit receives the engine's start result.
            SpeechText = new TextToSpeech(this, this);

            obtenerTamano();

            if (minSize) {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }

            // Both extras are stored before llenarLista runs, because the query filters on guia.
            estadoEntrega = Intent.GetStringExtra("estado");
            guia = Intent.GetStringExtra("guia");

            InicializaActionbarNavigator();
            llenarLista();
            inicializarElementos();
            txtNumFactura.Text = guia.ToString();
            calculaTotales();
            Window.SetSoftInputMode (Android.Views.SoftInput.StateHidden | Android.Views.SoftInput.StateAlwaysHidden);
            // idMobile is read here and only used later, when saving sends the queued messages.
            preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (this);
            idMobile     = preferencias.GetString ("idMobile", "");
        }

        /// <summary>
        /// Reads the "minSize" preference, which defaults to false when unset.
        /// </summary>
        private void obtenerTamano ()
        {
            Android.Content.ISharedPreferences preferencias = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            minSize = preferencias.GetBoolean("minSize", false);
        }

        /// <summary>
        /// Enables the up arrow in the action bar; OnOptionsItemSelected handles it by closing the
        /// activity.
        /// </summary>
        void InicializaActionbarNavigator()
        {
            bar = ActionBar;
            bar.SetDisplayHomeAsUpEnabled(true);
            bar.SetDisplayUseLogoEnabled(true);
        }

        /// <summary>
        /// Fills listaProductos from WTC_ITEMS for the current guide. If the database file does not
        /// exist or guia is empty, the list stays empty and the screen shows no items.
        /// </summary>
        void llenarLista()
        {
            listaProductos = new List<Producto>();
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            if (fsqlite.ExistDataBase(dataBaseName))
            {
                sqlConn = fsqlite.OpenConection(dataBaseName);
                if (guia != "")
                {
                    try
                    {
                        // Single quotes in guia are doubled so the value stays inside the SQL
                        // string literal; for example, A'1 becomes A''1.
                        string sql = "SELECT nro_guia,Cod_producto,Importe,UM,Descripcion,Cantidad,Rechazo,Descuento FROM WTC_ITEMS WHERE nro_guia = '" + (guia ?? "").Replace("'", "''") + "' ORDER BY WTC_ITEMS.Cod_Producto ASC";

                        DataTable dt = fsqlite.ExecuteCommandReturn(sqlConn, sql);

                        if (dt != null)
                        {
                            for (int fila = 0; fila < dt.Rows.Count; fila++)
                            {
                                string codProducto, nroGuia, precio, um = "";
                                int rechazo = 0, descuento = 0,cantidad = 0;
                                codProducto = dt.Rows[fila]["Cod_producto"].ToString();
                                precio = dt.Rows[fila]["Importe"].ToString();
                                nroGuia = dt.Rows[fila]["nro_guia"].ToString();
                                // Cantidad is parsed without an empty check, unlike the columns
                                // below. A failure here jumps to the catch, so items already added
                                // are kept and the rest are skipped.
                                cantidad = int.Parse(dt.Rows[fila]["Cantidad"].ToString());

                                // An empty Rechazo, Descuento or UM leaves the default of 0, 0 or
                                // "" in place.
                                if ((dt.Rows[fila]["Rechazo"].ToString()) != "")
                                {
                                    rechazo = int.Parse(dt.Rows[fila]["Rechazo"].ToString());
                                }

                                if ((dt.Rows[fila]["Descuento"].ToString()) != "")
                                {
                                    descuento = int.Parse(dt.Rows[fila]["Descuento"].ToString());
                                }

                                if ((dt.Rows[fila]["UM"].ToString()) != "")
                                {
                                    um = dt.Rows[fila]["UM"].ToString();
                                }
                                
                                string descripcion = dt.Rows[fila]["Descripcion"].ToString();
                                if(descripcion == "")
                                {
                                    descripcion = "Sín Información";
                                }
                                // Rows missing a product code, price or guide number are left out
                                // of the list.
                                if (codProducto != "" && precio != "" && nroGuia != "")
                                {
                                    Producto p = new Producto(codProducto, precio, nroGuia, um, rechazo, descuento, cantidad, descripcion);
                                    listaProductos.Add(p);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.conexionSQLite);
                    }
                    finally
                    {
                        // Runs on success and on failure, so the connection is closed either way.
                        fsqlite.CloseConection(sqlConn);
                    }
                }
            }
        }

        /// <summary>
        /// Binds the views, attaches the list adapter and handlers, and lays out the Guardar and
        /// Cancelar areas by delivery state. Any exception is only logged, which can leave later
        /// fields unbound.
        /// </summary>
        void inicializarElementos()
        {
            try
            {
                edtBuscar = FindViewById<EditText>(Resource.Id.edtBuscar);
                btnGuardar = FindViewById<Button>(Resource.Id.btnGuardar);
                btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);
                txtNumFactura = FindViewById<TextView>(Resource.Id.txtNumFactura);

                txtTotFactura = FindViewById<TextView>(Resource.Id.txtTotFactura);
                txtTotDescuento = FindViewById<TextView>(Resource.Id.txtTotalDescuento);
                txtTotalCobro = FindViewById<TextView>(Resource.Id.txtTotalCobro);

                lvProductos = FindViewById<ListView>(Resource.Id.lvProductos);

                lytGuardar = FindViewById<LinearLayout>(Resource.Id.lytGuardar);
                lytCancelar = FindViewById<LinearLayout>(Resource.Id.lytCancelar);

                // The adapter gets the list loaded by llenarLista, so llenarLista must run before
                // this method.
                listaAdapter = new ProductosAdapterList(this, listaProductos);
                lvProductos.Adapter = listaAdapter;

                dialogo = new Android.App.ProgressDialog(this) { Indeterminate = true };
                dialogo.SetTitle("Buscando");
                dialogo.SetMessage("Buscando  dirección por favor espere");

                edtBuscar.TextChanged += edtBuscar_TextChanger;
                lvProductos.ItemClick += lvProductos_itemClick;
                btnGuardar.Click += btnGuardar_Click;
                btnCancelar.Click += btnCancelar_Click;

                LinearLayout.LayoutParams parGuardar = new LinearLayout.LayoutParams(0, 0);
                LinearLayout.LayoutParams parCancelar = new LinearLayout.LayoutParams(0, 0);

                // State "3" shrinks the save area to 0x0 and hides it, so only a full-width cancel
                // area remains; states "2" and all others show both areas.
                if (estadoEntrega == "3")
                {
                    parGuardar = new LinearLayout.LayoutParams(0, 0);
                    parCancelar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    lytGuardar.Visibility = Android.Views.ViewStates.Invisible;
                    lytCancelar.Visibility = Android.Views.ViewStates.Visible;

                    lytGuardar.LayoutParameters = parGuardar;
                    lytCancelar.LayoutParameters = parCancelar; ;
                }
                else if (estadoEntrega == "2")
                {
                    parGuardar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    parCancelar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

                    lytGuardar.Visibility = Android.Views.ViewStates.Visible;
                    lytCancelar.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    parGuardar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    parCancelar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

                    lytGuardar.Visibility = Android.Views.ViewStates.Visible;
                    lytCancelar.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error("inicializarElementos", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Recomputes totals from the "totalFactura" extra and the item discounts. Example: an
        /// invoice total of 5000 with discounts 334 and 1000 gives a discount of 1334 and a charge
        /// of 3666. Any exception is swallowed, and the text views keep whatever values they had
        /// before.
        /// </summary>
        void calculaTotales()
        {
            try
            {
                totalFactura = 0;
                if(Intent.GetStringExtra("totalFactura") != "")
                {
                    totalFactura = int.Parse(Intent.GetStringExtra("totalFactura"));
                }

                totalDescuento = 0;
                totalCobro = 0;

                for (int i = 0; i < listaProductos.Count; i++)
                {
                    totalDescuento += listaProductos[i].Descuento;
                }

                totalCobro = totalFactura - totalDescuento;

                txtTotFactura.Text = totalFactura.ToString();
                txtTotDescuento.Text = totalDescuento.ToString();
                txtTotalCobro.Text = totalCobro.ToString();
            }
            catch {
            }
        }

        /// <summary>
        /// Search box handler that filters the list through the adapter's filter.
        /// </summary>
        private void edtBuscar_TextChanger(object sender, TextChangedEventArgs e)
        {
            try
            {
                posicionSeleccionada = -1;
                if (edtBuscar.Text.Length == 0)
                {
                    // When the text is cleared, the adapter's full data is restored before
                    // filtering on the empty string.
                    listaAdapter.resetData();
                }
                listaAdapter.Filter.InvokeFilter(edtBuscar.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Items can only be edited in state "2". A click highlights the row and opens a dialog
        /// where the user picks a rejected count from 0 up to the item's Cantidad and sees the
        /// resulting discount.
        /// </summary>
        private void lvProductos_itemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                if (estadoEntrega == "2")
                {
                    colocarHover(e.View);
                    ListView mLista = sender as ListView;
                    // The item is taken from the adapter at the clicked position, so it matches
                    // what the filtered list shows.
                    productoSeleccionado = ((ProductosAdapterList)mLista.Adapter).getProducto(e.Position);
                    itemEditPosicion = e.Position;

                    int cantProducto=0;
                    int rechazoProd = 0;
                    if (productoSeleccionado != null)
                    {
                        cantProducto = productoSeleccionado.Cantidad;
                        rechazoProd = productoSeleccionado.Rechazo;
                    }
                    LayoutInflater li = LayoutInflater;

                    View view = li.Inflate(Resource.Layout.EditarProducto, null);

                    txtCodProductoR = view.FindViewById<TextView>(Resource.Id.txtCodigoProd);
                    txtDescuentoProdR = view.FindViewById<TextView>(Resource.Id.txtDescuentoProd);
                    spnCantRechazos = view.FindViewById<Spinner>(Resource.Id.spnCantRechazos);
                    btnAceptarR = view.FindViewById<Button>(Resource.Id.btnAceptarR);
                    btnCancelarR = view.FindViewById<Button>(Resource.Id.btnCancelarR);

                    // One entry per possible rejected count; for example, Cantidad 3 gives
                    // "0","1","2","3". This makes the index equal the count, so
                    // SetSelection(rechazoProd) selects the stored value.
                    string[] cantidades = new string[cantProducto + 1];
                    for (int i = 0; i < (cantProducto + 1); i++)
                    {
                        cantidades[i] = i.ToString();
                    }


                    ArrayAdapter adapterRechazos = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerDropDownItem, cantidades);

                    spnCantRechazos.Adapter = adapterRechazos;

                    if (rechazoProd == 0)
                    {
                        spnCantRechazos.SetSelection(0);
                    }
                    else
                    {
                        spnCantRechazos.SetSelection(rechazoProd);
                    }

                    txtCodProductoR.Text = productoSeleccionado.Codproducto;
                    txtDescuentoProdR.Text = productoSeleccionado.Descuento.ToString();

                    //Eventos
                    spnCantRechazos.ItemSelected += SelectedItemRechazo;

                    builder = new AlertDialog.Builder(this);

                    btnAceptarR.Click += btnAceptarR_Click;
                    btnCancelarR.Click += btnCancelarR_Click;

                    builder.SetView(view);
                    dialogoEditar = builder.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Error("lvProductos_itemClick/Producto", ex.Message.ToString());
            }
        }

        ///*****EVENTOS***///

        private void SelectedItemRechazo(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                int posicion = e.Position;
                decimal monto;

                monto = 0;
                // This check comes before the division, so an item with Cantidad 0, whose only
                // choice is position 0, takes this branch and never divides by zero.
                if (productoSeleccionado.Cantidad == posicion)
                {
                    txtDescuentoProdR.Text = productoSeleccionado.Importe.ToString();
                }
                else
                {
                    monto = decimal.Parse(productoSeleccionado.Importe) * posicion / productoSeleccionado.Cantidad;
                    monto = decimal.Ceiling(monto);
                    
                    txtDescuentoProdR.Text = Convert.ToInt64(monto).ToString();
                }
            }
            catch (Exception ex)
            {
                Log.Error("SelectedItemRechazo/Producto", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Copies the dialog's discount and rejected count into the item at itemEditPosicion,
        /// refreshes the list and recomputes the totals. A parse failure is swallowed, and the
        /// dialog then stays open.
        /// </summary>
        private void btnAceptarR_Click(object sender, System.EventArgs e)
        {
            try {
                TextView txtDescuento = dialogoEditar.FindViewById<TextView> (Resource.Id.txtDescuentoProd);
                Spinner spnRechazos   = dialogoEditar.FindViewById<Spinner> (Resource.Id.spnCantRechazos);
                listaProductos [itemEditPosicion].Descuento = int.Parse (txtDescuento.Text.ToString ());
                listaProductos [itemEditPosicion].Rechazo = int.Parse (spnRechazos.SelectedItem.ToString ());

                // Setting the same adapter again makes the list redraw its rows with the new
                // values.
                lvProductos.Adapter = listaAdapter;
                dialogoEditar.Dismiss ();
                calculaTotales ();
            }
            catch {
            }
        }

        private void btnCancelarR_Click(object sender, System.EventArgs e)
        {
            dialogoEditar.Dismiss();
        }

        /// <summary>
        /// Resets every visible row to the list selector background, then gives the clicked row the
        /// highlight drawable. This expects rows to be LinearLayouts inside a ListView; otherwise
        /// the exception is swallowed and nothing changes.
        /// </summary>
        private void colocarHover(View view)
        {
            try
            {
                LinearLayout myView = view as LinearLayout;
                ListView lview = myView.Parent as ListView;
                for (int i = 0; i < lview.ChildCount; i++)
                    (lview.GetChildAt(i) as LinearLayout).SetBackgroundResource(Resource.Drawable.ListItemSelector);
                myView.SetBackgroundResource(Resource.Drawable.hijtalle);
            }
            catch
            {
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            SaveItemChanges();
        }

        /// <summary>
        /// Returns to IngresarGuia and passes on the extras this screen received, with fromSign set
        /// to false, then finishes this activity.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            string guia = Intent.GetStringExtra("guia");
            string estado = Intent.GetStringExtra("estado");
            string rut = Intent.GetStringExtra("rut");
            string nombre = Intent.GetStringExtra("nombre");
            string parentesco = Intent.GetStringExtra("parentesco");
            string bultos = Intent.GetStringExtra("bultos");
            string observaciones = Intent.GetStringExtra("observaciones");

            Intent i = new Intent(this, typeof(IngresarGuia));

            i.PutExtra("fromSign", false);
            i.PutExtra("guia", guia);
            i.PutExtra("estado", estado);
            i.PutExtra("rut", rut);
            i.PutExtra("nombre", nombre);
            i.PutExtra("parentesco", parentesco);
            i.PutExtra("bultos", bultos);
            i.PutExtra("observaciones", observaciones);

            StartActivity(i);
            Finish();
        }

        /// <summary>
        /// Saves only when the displayed total discount is above 0. For each item with a discount
        /// it updates the item row, and on success it also inserts the same values into TBT_OUT. It
        /// then writes the guide's total discount and reports whether any item update failed.
        /// </summary>
        private void SaveItemChanges()
        {
            fsqlite = new FunctionSqLite();
            retail = new Retail();
            string coditem = "";
            string nroDocumento;
            string rechazo = "0";
            string descuento = "0";
            bool returnDB;
            int errores = 0;

            returnDB = fsqlite.ExistDataBase(dataBaseName);

            try
            {
                // This uses the text view rather than the field, so it checks the total last shown
                // by calculaTotales.
                if(int.Parse(txtTotDescuento.Text) > 0)
                {
                    if (returnDB) { sqlConn = fsqlite.OpenConection(dataBaseName); }

                    try
                    {
                        //Valida gestión 
                        nroDocumento = guia;

                        for (int i = 0; i < listaProductos.Count; i++)
                        {
                            if (listaProductos[i].Descuento > 0)
                            {
                                coditem = listaProductos[i].Codproducto.ToString();
                                rechazo = listaProductos[i].Rechazo.ToString();
                                descuento = listaProductos[i].Descuento.ToString();

                                // The values are matched to the parameter names in
                                // columnasWOutputGestion by position, so the two arrays must keep
                                // the same order.
                                string[] registrosWOutputGestion = new string[] {
                                    nroDocumento,
                                    coditem,
                                    rechazo,
                                    descuento
                                };
                                string[] columnasWOutputGestion = new string[] {
                                    "@nro_guia",
                                    "@cod_producto",
                                    "@rechazo",
                                    "@descuento"
                                };
                                // Each failed update counts as an error. A failed item is not
                                // inserted into TBT_OUT, but the loop goes on to the next item.
                                if (!retail.UpdateItem(sqlConn, registrosWOutputGestion, columnasWOutputGestion))
                                {
                                    errores++;
                                }
                                else
                                {
                                    retail.InsertaData(sqlConn, registrosWOutputGestion, columnasWOutputGestion, "TBT_OUT", "Ite");
                                }
                            }
                        }

                        // Uses the totalDescuento field from the last calculaTotales, which covers
                        // every item, not only those written above.
                        string[] updateFacturaDescuento = new string[] {
                            nroDocumento,                            
                            totalDescuento.ToString()
                        };
                        string[] updateColumnaDescuento = new string[] {
                            "@nro_guia",
                            "@descuento"
                        };
                        retail.UpdateFacturaDescuento(sqlConn,
                            updateFacturaDescuento,
                            updateColumnaDescuento);

                        if (errores > 0)
                        {
                            showDialogResponse("Hubo uno o mas items que no pudieron enviarse.", "Tarea relizada con problemas");
                        }
                        else
                        {
                            showDialogResponse("Los datos se almacenaron correctamente.", "Tarea Realizada");
                        }
                    }
                    catch
                    {
                        new LogLibreria.LogInterno().ingresarError(LogLibreria.Errores.conexionSQLite);
                    }
                    finally
                    {
                        // Closing the connection and sending the queued messages both happen even
                        // when the save threw.
                        fsqlite.CloseConection(sqlConn);
                        envioDatos.EnviarListaMensajes(idMobile, this);
                    }
                }
                else
                {
                    // A zero discount in state "2" is refused, because a partial rejection needs
                    // at least one rejected unit. In other states nothing happens.
                    if (estadoEntrega == "2")
                    {
                        showDialogResponse("Para que sea un RECHAZO PARCIAL, debe ingresar cantidad de productos rechazados. De lo contrario, debe modificar estado de entrega de la factura para ingresar el cobro.", "Denegado");
                    }
                }
                
            }
            catch (Exception ex)
            {
                Log.Error("Productos/SaveItemChanges", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows a simple dialog with one Aceptar button, using a new builder each time.
        /// </summary>
        void showDialogResponse(string message, string title = "")
        {
            builder = new AlertDialog.Builder(this);
            _alertDialog = builder.Create();
            _alertDialog.SetTitle(title);
            _alertDialog.SetMessage(message);
            _alertDialog.SetButton("Aceptar", (s, ev) =>
            {
                // Only this exact title makes Aceptar open the location settings and clear
                // iniciado; any other title just closes the dialog.
                if (title == "Debe tener activado el GPS")
                {
                    StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                    iniciado = false;
                }
            });
            _alertDialog.Show();
        }

        /// <summary>
        /// The up arrow closes the activity without saving; other menu items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Location client callback; updates are requested only while mUpdatesRequested is true.
        /// </summary>
        public void OnConnected (Bundle p0)
        {
            if (mUpdatesRequested)
            {
                mLocationClient.RequestLocationUpdates(mLocationRequest, this);
            }
        }

        public void OnDisconnected ()
        {
              
        }

        /// <summary>
        /// Only tells the user the connection failed; no retry is made.
        /// </summary>
        public void OnConnectionFailed (ConnectionResult p0)
        {
            Toast.MakeText(this, "Error al conectar", ToastLength.Short).Show();
        }

        /// <summary>
        /// Keeps only the latest reported location.
        /// </summary>
        public void OnLocationChanged (Location p0)
        {
            _currentLocation = p0;
        }

        /// <summary>
        /// Text-to-speech engine created in OnCreate.
        /// </summary>
        public TextToSpeech SpeechText { get;
            set;
        }

        public void OnInit([GeneratedEnum] OperationResult status)
        {
        }

        System.Threading.Timer _timer;
        System.ComponentModel.BackgroundWorker hiloActualiza;
        Android.Content.ISharedPreferences preferencias;
        /// <summary>
        /// Interval in milliseconds (120000 = 2 minutes).
        /// </summary>
        private const int interval = 120000; //es 120000 milisegundos (2 Minutos)

        /// <summary>
        /// guia is set from the "guia" extra in OnCreate, and idMobile from the "idMobile"
        /// preference, which defaults to "".
        /// </summary>
        string idMobile, guia;
    }
}
