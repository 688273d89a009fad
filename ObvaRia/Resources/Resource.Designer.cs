#pragma warning disable 1591

namespace ObvaRia
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public Resource() { }

		public partial class Animation
		{

			// aapt resource value: 0x7F010000
			public const int anim_texto_desplazamiento = 2130771968;

			// aapt resource value: 0x7F010001
			public const int blink = 2130771969;

			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Animation()
			{
			}
		}

		public partial class Array
		{

			// aapt resource value: 0x7F020000
			public const int estado_item = 2130837504;

			// aapt resource value: 0x7F020001
			public const int estado_reducido_item = 2130837505;

			// aapt resource value: 0x7F020002
			public const int evaluacion_item = 2130837506;

			// aapt resource value: 0x7F020003
			public const int spnArrayDesgasteHorometro = 2130837507;

			// aapt resource value: 0x7F020004
			public const int spnArrayLubricacionHorometro = 2130837508;

			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Array()
			{
			}
		}

		public partial class Attribute
		{

			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}

		public partial class Color
		{

			// aapt resource value: 0x7F040000
			public const int anaranjadoprincipal = 2130968576;

			// aapt resource value: 0x7F040001
			public const int blanco = 2130968577;

			// aapt resource value: 0x7F040002
			public const int jalvelia_list_selector = 2130968578;

			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}

		public partial class Drawable
		{

			// aapt resource value: 0x7F050000
			public const int GoogleMapMarkerIcon50X50 = 2131034112;

			// aapt resource value: 0x7F050001
			public const int GoogleMapMarkerIcon50X50_2 = 2131034113;

			// aapt resource value: 0x7F050002
			public const int Ingresar128 = 2131034114;

			// aapt resource value: 0x7F050003
			public const int Ivt128 = 2131034115;

			// aapt resource value: 0x7F050004
			public const int ListItemSelector = 2131034116;

			// aapt resource value: 0x7F050005
			public const int LogOff128 = 2131034117;

			// aapt resource value: 0x7F050006
			public const int OTDetalle = 2131034118;

			// aapt resource value: 0x7F050007
			public const int arrow_left_icon = 2131034119;

			// aapt resource value: 0x7F050008
			public const int btnEstadot = 2131034120;

			// aapt resource value: 0x7F050009
			public const int burbuja_chats_1 = 2131034121;

			// aapt resource value: 0x7F05000A
			public const int burbuja_chats_2 = 2131034122;

			// aapt resource value: 0x7F05000B
			public const int buttom_menu3 = 2131034123;

			// aapt resource value: 0x7F05000C
			public const int camion_espalda = 2131034124;

			// aapt resource value: 0x7F05000D
			public const int camionsindesp = 2131034125;

			// aapt resource value: 0x7F05000E
			public const int capsula_seleccionado = 2131034126;

			// aapt resource value: 0x7F05000F
			public const int car_icon = 2131034127;

			// aapt resource value: 0x7F050010
			public const int hijtalle = 2131034128;

			// aapt resource value: 0x7F050011
			public const int holo_blue_bright = 2131034129;

			// aapt resource value: 0x7F050012
			public const int ic_action_gps = 2131034130;

			// aapt resource value: 0x7F050013
			public const int ic_action_next_item = 2131034131;

			// aapt resource value: 0x7F050014
			public const int ic_add_direccion = 2131034132;

			// aapt resource value: 0x7F050015
			public const int icon_truck = 2131034133;

			// aapt resource value: 0x7F050016
			public const int icono_carro = 2131034134;

			// aapt resource value: 0x7F050017
			public const int icono_carro_alreves = 2131034135;

			// aapt resource value: 0x7F050018
			public const int inputWithTextDisabled = 2131034136;

			// aapt resource value: 0x7F050019
			public const int inputWithTextPressed = 2131034137;

			// aapt resource value: 0x7F05001A
			public const int marcador_lugar = 2131034138;

			// aapt resource value: 0x7F05001B
			public const int parkingPos = 2131034139;

			// aapt resource value: 0x7F05001C
			public const int ruta = 2131034140;

			// aapt resource value: 0x7F05001D
			public const int textbox = 2131034141;

			// aapt resource value: 0x7F05001E
			public const int truckmap = 2131034142;

			// aapt resource value: 0x7F05001F
			public const int truckmapinvert = 2131034143;

			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}

		public partial class Id
		{

			// aapt resource value: 0x7F060000
			public const int CheckBoxEncuestaCustom = 2131099648;

			// aapt resource value: 0x7F060001
			public const int Codigo = 2131099649;

			// aapt resource value: 0x7F060002
			public const int LagridvieDetalleABMencuesta = 2131099650;

			// aapt resource value: 0x7F060003
			public const int LayoutEstadoItem = 2131099651;

			// aapt resource value: 0x7F060004
			public const int LayoutGeneral = 2131099652;

			// aapt resource value: 0x7F060005
			public const int LayoutGrupoTrabajos = 2131099653;

			// aapt resource value: 0x7F060006
			public const int LyGrupoTrabajos = 2131099654;

			// aapt resource value: 0x7F060007
			public const int LyTipo = 2131099655;

			// aapt resource value: 0x7F060008
			public const int PreguntaIncidencias = 2131099656;

			// aapt resource value: 0x7F060009
			public const int PreguntasListView = 2131099657;

			// aapt resource value: 0x7F06000A
			public const int RepuestosListView = 2131099658;

			// aapt resource value: 0x7F06000B
			public const int anuncios = 2131099659;

			// aapt resource value: 0x7F06000C
			public const int autotxtGuia = 2131099660;

			// aapt resource value: 0x7F06000D
			public const int bills_search_bar = 2131099661;

			// aapt resource value: 0x7F06000E
			public const int btnAccept = 2131099662;

			// aapt resource value: 0x7F06000F
			public const int btnAceptarR = 2131099663;

			// aapt resource value: 0x7F060010
			public const int btnAgregarCobro = 2131099664;

			// aapt resource value: 0x7F060011
			public const int btnAgregarDireccion = 2131099665;

			// aapt resource value: 0x7F060012
			public const int btnBaño = 2131099666;

			// aapt resource value: 0x7F060013
			public const int btnCambioEquipos = 2131099667;

			// aapt resource value: 0x7F060014
			public const int btnCancelar = 2131099668;

			// aapt resource value: 0x7F060015
			public const int btnCancelarLubricante = 2131099669;

			// aapt resource value: 0x7F060016
			public const int btnCancelarR = 2131099670;

			// aapt resource value: 0x7F060017
			public const int btnCancelarTrabajo = 2131099671;

			// aapt resource value: 0x7F060018
			public const int btnCerrarJornada = 2131099672;

			// aapt resource value: 0x7F060019
			public const int btnCerrarViaje = 2131099673;

			// aapt resource value: 0x7F06001A
			public const int btnColacion = 2131099674;

			// aapt resource value: 0x7F06001B
			public const int btnCrdAceptar = 2131099675;

			// aapt resource value: 0x7F06001C
			public const int btnCrdCancelar = 2131099676;

			// aapt resource value: 0x7F06001D
			public const int btnCrearRuta = 2131099677;

			// aapt resource value: 0x7F06001E
			public const int btnDescanso = 2131099678;

			// aapt resource value: 0x7F06001F
			public const int btnEdtAceptar = 2131099679;

			// aapt resource value: 0x7F060020
			public const int btnEdtCancelar = 2131099680;

			// aapt resource value: 0x7F060021
			public const int btnEdtOrdenar = 2131099681;

			// aapt resource value: 0x7F060022
			public const int btnEnviar = 2131099682;

			// aapt resource value: 0x7F060023
			public const int btnExterna = 2131099683;

			// aapt resource value: 0x7F060024
			public const int btnFallaMecanica = 2131099684;

			// aapt resource value: 0x7F060025
			public const int btnFinContadorMenu = 2131099685;

			// aapt resource value: 0x7F060026
			public const int btnFinalizarVisitaT = 2131099686;

			// aapt resource value: 0x7F060027
			public const int btnFirma = 2131099687;

			// aapt resource value: 0x7F060028
			public const int btnFoto = 2131099688;

			// aapt resource value: 0x7F060029
			public const int btnGuardar = 2131099689;

			// aapt resource value: 0x7F06002A
			public const int btnGuardarCobro = 2131099690;

			// aapt resource value: 0x7F06002B
			public const int btnGuardarFirma = 2131099691;

			// aapt resource value: 0x7F06002C
			public const int btnGuardarLubricante = 2131099692;

			// aapt resource value: 0x7F06002D
			public const int btnGuardarRuta = 2131099693;

			// aapt resource value: 0x7F06002E
			public const int btnGuardarTrabajo = 2131099694;

			// aapt resource value: 0x7F06002F
			public const int btnIDGPS = 2131099695;

			// aapt resource value: 0x7F060030
			public const int btnImagen = 2131099696;

			// aapt resource value: 0x7F060031
			public const int btnImagenes = 2131099697;

			// aapt resource value: 0x7F060032
			public const int btnInformeSeguridad = 2131099698;

			// aapt resource value: 0x7F060033
			public const int btnInformeTecnico = 2131099699;

			// aapt resource value: 0x7F060034
			public const int btnIngresarGuia = 2131099700;

			// aapt resource value: 0x7F060035
			public const int btnInicioTrabajo = 2131099701;

			// aapt resource value: 0x7F060036
			public const int btnLblActividad = 2131099702;

			// aapt resource value: 0x7F060037
			public const int btnLimpiar = 2131099703;

			// aapt resource value: 0x7F060038
			public const int btnLimpiarFirma = 2131099704;

			// aapt resource value: 0x7F060039
			public const int btnLimpiarGuia = 2131099705;

			// aapt resource value: 0x7F06003A
			public const int btnLimpiarMapa = 2131099706;

			// aapt resource value: 0x7F06003B
			public const int btnLogin1 = 2131099707;

			// aapt resource value: 0x7F06003C
			public const int btnLogin3 = 2131099708;

			// aapt resource value: 0x7F06003D
			public const int btnLogin5 = 2131099709;

			// aapt resource value: 0x7F06003E
			public const int btnLogin6 = 2131099710;

			// aapt resource value: 0x7F06003F
			public const int btnLubricante = 2131099711;

			// aapt resource value: 0x7F060040
			public const int btnMantencion = 2131099712;

			// aapt resource value: 0x7F060041
			public const int btnMostrarTodos = 2131099713;

			// aapt resource value: 0x7F060042
			public const int btnMsje = 2131099714;

			// aapt resource value: 0x7F060043
			public const int btnOrdenarGuias = 2131099715;

			// aapt resource value: 0x7F060044
			public const int btnOrdenarPorDistancia = 2131099716;

			// aapt resource value: 0x7F060045
			public const int btnOtro = 2131099717;

			// aapt resource value: 0x7F060046
			public const int btnPatente = 2131099718;

			// aapt resource value: 0x7F060047
			public const int btnRefresh = 2131099719;

			// aapt resource value: 0x7F060048
			public const int btnRepuesto = 2131099720;

			// aapt resource value: 0x7F060049
			public const int btnRevisarGuias = 2131099721;

			// aapt resource value: 0x7F06004A
			public const int btnRutas = 2131099722;

			// aapt resource value: 0x7F06004B
			public const int btnScanIdGpsIN = 2131099723;

			// aapt resource value: 0x7F06004C
			public const int btnScanIdGpsOUT = 2131099724;

			// aapt resource value: 0x7F06004D
			public const int btnScanSimIN = 2131099725;

			// aapt resource value: 0x7F06004E
			public const int btnScanSimIN2 = 2131099726;

			// aapt resource value: 0x7F06004F
			public const int btnScanSimOUT = 2131099727;

			// aapt resource value: 0x7F060050
			public const int btnScanSimOUT2 = 2131099728;

			// aapt resource value: 0x7F060051
			public const int btnValidaGPS = 2131099729;

			// aapt resource value: 0x7F060052
			public const int btnViaje = 2131099730;

			// aapt resource value: 0x7F060053
			public const int btnVisitaGuardar = 2131099731;

			// aapt resource value: 0x7F060054
			public const int btnVisitaTerreno = 2131099732;

			// aapt resource value: 0x7F060055
			public const int btnVolver = 2131099733;

			// aapt resource value: 0x7F060056
			public const int btnVolverAtras = 2131099734;

			// aapt resource value: 0x7F060057
			public const int btn_save_line = 2131099735;

			// aapt resource value: 0x7F060058
			public const int btnfirma = 2131099736;

			// aapt resource value: 0x7F060059
			public const int chG2Q1 = 2131099737;

			// aapt resource value: 0x7F06005A
			public const int chG2Q10 = 2131099738;

			// aapt resource value: 0x7F06005B
			public const int chG2Q11 = 2131099739;

			// aapt resource value: 0x7F06005C
			public const int chG2Q12 = 2131099740;

			// aapt resource value: 0x7F06005D
			public const int chG2Q13 = 2131099741;

			// aapt resource value: 0x7F06005E
			public const int chG2Q14 = 2131099742;

			// aapt resource value: 0x7F06005F
			public const int chG2Q15 = 2131099743;

			// aapt resource value: 0x7F060060
			public const int chG2Q16 = 2131099744;

			// aapt resource value: 0x7F060061
			public const int chG2Q17 = 2131099745;

			// aapt resource value: 0x7F060062
			public const int chG2Q18 = 2131099746;

			// aapt resource value: 0x7F060063
			public const int chG2Q19 = 2131099747;

			// aapt resource value: 0x7F060064
			public const int chG2Q2 = 2131099748;

			// aapt resource value: 0x7F060065
			public const int chG2Q20 = 2131099749;

			// aapt resource value: 0x7F060066
			public const int chG2Q3 = 2131099750;

			// aapt resource value: 0x7F060067
			public const int chG2Q4 = 2131099751;

			// aapt resource value: 0x7F060068
			public const int chG2Q5 = 2131099752;

			// aapt resource value: 0x7F060069
			public const int chG2Q6 = 2131099753;

			// aapt resource value: 0x7F06006A
			public const int chG2Q7 = 2131099754;

			// aapt resource value: 0x7F06006B
			public const int chG2Q8 = 2131099755;

			// aapt resource value: 0x7F06006C
			public const int chG2Q9 = 2131099756;

			// aapt resource value: 0x7F06006D
			public const int chkAssist = 2131099757;

			// aapt resource value: 0x7F06006E
			public const int chkCheckList = 2131099758;

			// aapt resource value: 0x7F06006F
			public const int chkCondicion = 2131099759;

			// aapt resource value: 0x7F060070
			public const int chkFotos = 2131099760;

			// aapt resource value: 0x7F060071
			public const int chkG1Q1 = 2131099761;

			// aapt resource value: 0x7F060072
			public const int chkG1Q2 = 2131099762;

			// aapt resource value: 0x7F060073
			public const int chkG1Q3 = 2131099763;

			// aapt resource value: 0x7F060074
			public const int chkG1Q4 = 2131099764;

			// aapt resource value: 0x7F060075
			public const int chkG1Q5 = 2131099765;

			// aapt resource value: 0x7F060076
			public const int chkG1Q6 = 2131099766;

			// aapt resource value: 0x7F060077
			public const int chkL_Seleccion = 2131099767;

			// aapt resource value: 0x7F060078
			public const int chkMuestraAceite = 2131099768;

			// aapt resource value: 0x7F060079
			public const int chkMuestraCombustible = 2131099769;

			// aapt resource value: 0x7F06007A
			public const int chkPM1 = 2131099770;

			// aapt resource value: 0x7F06007B
			public const int chkPM2 = 2131099771;

			// aapt resource value: 0x7F06007C
			public const int chkPM3 = 2131099772;

			// aapt resource value: 0x7F06007D
			public const int chkR_Seleccion = 2131099773;

			// aapt resource value: 0x7F06007E
			public const int chkSinFirma = 2131099774;

			// aapt resource value: 0x7F06007F
			public const int chkTarjetaMatris = 2131099775;

			// aapt resource value: 0x7F060080
			public const int chkTarjetaTechTool = 2131099776;

			// aapt resource value: 0x7F060081
			public const int chkTrabajos = 2131099777;

			// aapt resource value: 0x7F060082
			public const int cmbTrabajoParametrizado = 2131099778;

			// aapt resource value: 0x7F060083
			public const int compartir = 2131099779;

			// aapt resource value: 0x7F060084
			public const int content = 2131099780;

			// aapt resource value: 0x7F060085
			public const int dcTiempo = 2131099781;

			// aapt resource value: 0x7F060086
			public const int edtBUsqueda = 2131099782;

			// aapt resource value: 0x7F060087
			public const int edtBuscar = 2131099783;

			// aapt resource value: 0x7F060088
			public const int edtBuscarCobro = 2131099784;

			// aapt resource value: 0x7F060089
			public const int edtBusqueda = 2131099785;

			// aapt resource value: 0x7F06008A
			public const int edtCrdDireccion = 2131099786;

			// aapt resource value: 0x7F06008B
			public const int edtCrdGuia = 2131099787;

			// aapt resource value: 0x7F06008C
			public const int edtDireccionEditar = 2131099788;

			// aapt resource value: 0x7F06008D
			public const int edtMensaje = 2131099789;

			// aapt resource value: 0x7F06008E
			public const int etRAntiguo = 2131099790;

			// aapt resource value: 0x7F06008F
			public const int etRNombre = 2131099791;

			// aapt resource value: 0x7F060090
			public const int etRNuevo = 2131099792;

			// aapt resource value: 0x7F060091
			public const int iconimageview = 2131099793;

			// aapt resource value: 0x7F060092
			public const int imgApp = 2131099794;

			// aapt resource value: 0x7F060093
			public const int imgApp_ = 2131099795;

			// aapt resource value: 0x7F060094
			public const int imgBtn_IVT = 2131099796;

			// aapt resource value: 0x7F060095
			public const int imgBtn_Ingreso = 2131099797;

			// aapt resource value: 0x7F060096
			public const int imgBtn_LogOff = 2131099798;

			// aapt resource value: 0x7F060097
			public const int layoutGpsIn = 2131099799;

			// aapt resource value: 0x7F060098
			public const int layoutGpsout = 2131099800;

			// aapt resource value: 0x7F060099
			public const int layoutRepuestos = 2131099801;

			// aapt resource value: 0x7F06009A
			public const int layoutTipo = 2131099802;

			// aapt resource value: 0x7F06009B
			public const int layoutValidaGPS = 2131099803;

			// aapt resource value: 0x7F06009C
			public const int layoutbotoncambioequipo = 2131099804;

			// aapt resource value: 0x7F06009D
			public const int lbDir = 2131099805;

			// aapt resource value: 0x7F06009E
			public const int lbFechaE = 2131099806;

			// aapt resource value: 0x7F06009F
			public const int lblActividad = 2131099807;

			// aapt resource value: 0x7F0600A0
			public const int lblDireccion = 2131099808;

			// aapt resource value: 0x7F0600A1
			public const int lblFecha = 2131099809;

			// aapt resource value: 0x7F0600A2
			public const int lblFechaHora = 2131099810;

			// aapt resource value: 0x7F0600A3
			public const int lblOrdenTrabajo = 2131099811;

			// aapt resource value: 0x7F0600A4
			public const int lblSpinnerModel = 2131099812;

			// aapt resource value: 0x7F0600A5
			public const int lbl_counter = 2131099813;

			// aapt resource value: 0x7F0600A6
			public const int lbl_groupTitle = 2131099814;

			// aapt resource value: 0x7F0600A7
			public const int lbl_item_cliente = 2131099815;

			// aapt resource value: 0x7F0600A8
			public const int lbl_item_ot = 2131099816;

			// aapt resource value: 0x7F0600A9
			public const int lbl_item_patente = 2131099817;

			// aapt resource value: 0x7F0600AA
			public const int lbl_item_trabajo = 2131099818;

			// aapt resource value: 0x7F0600AB
			public const int lbl_title = 2131099819;

			// aapt resource value: 0x7F0600AC
			public const int lblactividad = 2131099820;

			// aapt resource value: 0x7F0600AD
			public const int line_a = 2131099821;

			// aapt resource value: 0x7F0600AE
			public const int line_icon = 2131099822;

			// aapt resource value: 0x7F0600AF
			public const int linearLayout1 = 2131099823;

			// aapt resource value: 0x7F0600B0
			public const int list_delete_cobro = 2131099824;

			// aapt resource value: 0x7F0600B1
			public const int list_descripcion_cobro = 2131099825;

			// aapt resource value: 0x7F0600B2
			public const int list_importe_cobro = 2131099826;

			// aapt resource value: 0x7F0600B3
			public const int list_orden_cobro = 2131099827;

			// aapt resource value: 0x7F0600B4
			public const int list_tp_cobro = 2131099828;

			// aapt resource value: 0x7F0600B5
			public const int login = 2131099829;

			// aapt resource value: 0x7F0600B6
			public const int login2 = 2131099830;

			// aapt resource value: 0x7F0600B7
			public const int login3 = 2131099831;

			// aapt resource value: 0x7F0600B8
			public const int login4 = 2131099832;

			// aapt resource value: 0x7F0600B9
			public const int lstLugares = 2131099833;

			// aapt resource value: 0x7F0600BA
			public const int lvCobros = 2131099834;

			// aapt resource value: 0x7F0600BB
			public const int lvProductos = 2131099835;

			// aapt resource value: 0x7F0600BC
			public const int lyMensaje = 2131099836;

			// aapt resource value: 0x7F0600BD
			public const int lytCancelar = 2131099837;

			// aapt resource value: 0x7F0600BE
			public const int lytContenido = 2131099838;

			// aapt resource value: 0x7F0600BF
			public const int lytGuardar = 2131099839;

			// aapt resource value: 0x7F0600C0
			public const int lytLIsta = 2131099840;

			// aapt resource value: 0x7F0600C1
			public const int lytListView = 2131099841;

			// aapt resource value: 0x7F0600C2
			public const int lytLista = 2131099842;

			// aapt resource value: 0x7F0600C3
			public const int map = 2131099843;

			// aapt resource value: 0x7F0600C4
			public const int map_rutas = 2131099844;

			// aapt resource value: 0x7F0600C5
			public const int menu_item_lista_trabajo = 2131099845;

			// aapt resource value: 0x7F0600C6
			public const int menu_item_share = 2131099846;

			// aapt resource value: 0x7F0600C7
			public const int menu_listview = 2131099847;

			// aapt resource value: 0x7F0600C8
			public const int menu_pausa = 2131099848;

			// aapt resource value: 0x7F0600C9
			public const int menu_share = 2131099849;

			// aapt resource value: 0x7F0600CA
			public const int productCatSpinner = 2131099850;

			// aapt resource value: 0x7F0600CB
			public const int radioB31 = 2131099851;

			// aapt resource value: 0x7F0600CC
			public const int radioB32 = 2131099852;

			// aapt resource value: 0x7F0600CD
			public const int radioChequeosIniciales = 2131099853;

			// aapt resource value: 0x7F0600CE
			public const int radioChequeosIniciales2 = 2131099854;

			// aapt resource value: 0x7F0600CF
			public const int radioChequeosIniciales3 = 2131099855;

			// aapt resource value: 0x7F0600D0
			public const int radioChequeosIniciales4 = 2131099856;

			// aapt resource value: 0x7F0600D1
			public const int radioChequeosIniciales5 = 2131099857;

			// aapt resource value: 0x7F0600D2
			public const int radioChequeosIniciales6 = 2131099858;

			// aapt resource value: 0x7F0600D3
			public const int radioGroup11 = 2131099859;

			// aapt resource value: 0x7F0600D4
			public const int radioImpactos = 2131099860;

			// aapt resource value: 0x7F0600D5
			public const int radioImpactos2 = 2131099861;

			// aapt resource value: 0x7F0600D6
			public const int radioImpactos3 = 2131099862;

			// aapt resource value: 0x7F0600D7
			public const int radioLubricantes = 2131099863;

			// aapt resource value: 0x7F0600D8
			public const int rbAlto = 2131099864;

			// aapt resource value: 0x7F0600D9
			public const int rbBajo = 2131099865;

			// aapt resource value: 0x7F0600DA
			public const int rbBueno1 = 2131099866;

			// aapt resource value: 0x7F0600DB
			public const int rbBueno2 = 2131099867;

			// aapt resource value: 0x7F0600DC
			public const int rbBueno3 = 2131099868;

			// aapt resource value: 0x7F0600DD
			public const int rbBueno4 = 2131099869;

			// aapt resource value: 0x7F0600DE
			public const int rbBueno5 = 2131099870;

			// aapt resource value: 0x7F0600DF
			public const int rbBueno6 = 2131099871;

			// aapt resource value: 0x7F0600E0
			public const int rbDesintalacion = 2131099872;

			// aapt resource value: 0x7F0600E1
			public const int rbInstalacion = 2131099873;

			// aapt resource value: 0x7F0600E2
			public const int rbMalo1 = 2131099874;

			// aapt resource value: 0x7F0600E3
			public const int rbMalo2 = 2131099875;

			// aapt resource value: 0x7F0600E4
			public const int rbMalo3 = 2131099876;

			// aapt resource value: 0x7F0600E5
			public const int rbMalo4 = 2131099877;

			// aapt resource value: 0x7F0600E6
			public const int rbMalo5 = 2131099878;

			// aapt resource value: 0x7F0600E7
			public const int rbMalo6 = 2131099879;

			// aapt resource value: 0x7F0600E8
			public const int rbMantenimiento = 2131099880;

			// aapt resource value: 0x7F0600E9
			public const int rbMedio = 2131099881;

			// aapt resource value: 0x7F0600EA
			public const int rbNo1 = 2131099882;

			// aapt resource value: 0x7F0600EB
			public const int rbNo2 = 2131099883;

			// aapt resource value: 0x7F0600EC
			public const int rbNo3 = 2131099884;

			// aapt resource value: 0x7F0600ED
			public const int rbRecamTecnologico = 2131099885;

			// aapt resource value: 0x7F0600EE
			public const int rbRegular1 = 2131099886;

			// aapt resource value: 0x7F0600EF
			public const int rbRegular2 = 2131099887;

			// aapt resource value: 0x7F0600F0
			public const int rbRegular3 = 2131099888;

			// aapt resource value: 0x7F0600F1
			public const int rbRegular4 = 2131099889;

			// aapt resource value: 0x7F0600F2
			public const int rbRegular5 = 2131099890;

			// aapt resource value: 0x7F0600F3
			public const int rbRegular6 = 2131099891;

			// aapt resource value: 0x7F0600F4
			public const int rbReinstalacion = 2131099892;

			// aapt resource value: 0x7F0600F5
			public const int rbSi1 = 2131099893;

			// aapt resource value: 0x7F0600F6
			public const int rbSi2 = 2131099894;

			// aapt resource value: 0x7F0600F7
			public const int rbSi3 = 2131099895;

			// aapt resource value: 0x7F0600F8
			public const int rgTipoTrabajo = 2131099896;

			// aapt resource value: 0x7F0600F9
			public const int share = 2131099897;

			// aapt resource value: 0x7F0600FA
			public const int snpEmpresa = 2131099898;

			// aapt resource value: 0x7F0600FB
			public const int spDiaEditar = 2131099899;

			// aapt resource value: 0x7F0600FC
			public const int spinnerJOb = 2131099900;

			// aapt resource value: 0x7F0600FD
			public const int spnActividades = 2131099901;

			// aapt resource value: 0x7F0600FE
			public const int spnAmbiente = 2131099902;

			// aapt resource value: 0x7F0600FF
			public const int spnAplicacion = 2131099903;

			// aapt resource value: 0x7F060100
			public const int spnCantRechazos = 2131099904;

			// aapt resource value: 0x7F060101
			public const int spnCliente = 2131099905;

			// aapt resource value: 0x7F060102
			public const int spnDesgaste = 2131099906;

			// aapt resource value: 0x7F060103
			public const int spnEvaluacion = 2131099907;

			// aapt resource value: 0x7F060104
			public const int spnFormaPago = 2131099908;

			// aapt resource value: 0x7F060105
			public const int spnGrupoServicio = 2131099909;

			// aapt resource value: 0x7F060106
			public const int spnLubricacion = 2131099910;

			// aapt resource value: 0x7F060107
			public const int spnModelos = 2131099911;

			// aapt resource value: 0x7F060108
			public const int spnNeumatico = 2131099912;

			// aapt resource value: 0x7F060109
			public const int spnRegion = 2131099913;

			// aapt resource value: 0x7F06010A
			public const int spnSolucion = 2131099914;

			// aapt resource value: 0x7F06010B
			public const int spnSubGrupoServicio = 2131099915;

			// aapt resource value: 0x7F06010C
			public const int spnTipoServicio = 2131099916;

			// aapt resource value: 0x7F06010D
			public const int spnTrabajos = 2131099917;

			// aapt resource value: 0x7F06010E
			public const int spn_trabajosParametrizado = 2131099918;

			// aapt resource value: 0x7F06010F
			public const int statusSpn = 2131099919;

			// aapt resource value: 0x7F060110
			public const int svMensajeria = 2131099920;

			// aapt resource value: 0x7F060111
			public const int textDropDown = 2131099921;

			// aapt resource value: 0x7F060112
			public const int textPosision = 2131099922;

			// aapt resource value: 0x7F060113
			public const int textView1 = 2131099923;

			// aapt resource value: 0x7F060114
			public const int texto_App_subtitulo_min = 2131099924;

			// aapt resource value: 0x7F060115
			public const int texto_App_titulo = 2131099925;

			// aapt resource value: 0x7F060116
			public const int texto_App_titulo_ = 2131099926;

			// aapt resource value: 0x7F060117
			public const int tiempoStop = 2131099927;

			// aapt resource value: 0x7F060118
			public const int tipos_ventasSpin = 2131099928;

			// aapt resource value: 0x7F060119
			public const int tvCantidad = 2131099929;

			// aapt resource value: 0x7F06011A
			public const int tvCodProducto = 2131099930;

			// aapt resource value: 0x7F06011B
			public const int tvData = 2131099931;

			// aapt resource value: 0x7F06011C
			public const int tvDesc = 2131099932;

			// aapt resource value: 0x7F06011D
			public const int tvDescuento = 2131099933;

			// aapt resource value: 0x7F06011E
			public const int tvLinea = 2131099934;

			// aapt resource value: 0x7F06011F
			public const int tvRechazo = 2131099935;

			// aapt resource value: 0x7F060120
			public const int tvUM = 2131099936;

			// aapt resource value: 0x7F060121
			public const int tvwCantidadCurva = 2131099937;

			// aapt resource value: 0x7F060122
			public const int tvwCnuCurva = 2131099938;

			// aapt resource value: 0x7F060123
			public const int tvwFechaCurva = 2131099939;

			// aapt resource value: 0x7F060124
			public const int tvwNroGuiaCurva = 2131099940;

			// aapt resource value: 0x7F060125
			public const int tvwReferenciaCurva = 2131099941;

			// aapt resource value: 0x7F060126
			public const int tvwSecuenciaCurvas = 2131099942;

			// aapt resource value: 0x7F060127
			public const int txt2D = 2131099943;

			// aapt resource value: 0x7F060128
			public const int txtAFI = 2131099944;

			// aapt resource value: 0x7F060129
			public const int txtAccionFalla = 2131099945;

			// aapt resource value: 0x7F06012A
			public const int txtAfi = 2131099946;

			// aapt resource value: 0x7F06012B
			public const int txtAlturaMastil = 2131099947;

			// aapt resource value: 0x7F06012C
			public const int txtAnuncio = 2131099948;

			// aapt resource value: 0x7F06012D
			public const int txtAperturaPuerta = 2131099949;

			// aapt resource value: 0x7F06012E
			public const int txtBuzzer = 2131099950;

			// aapt resource value: 0x7F06012F
			public const int txtCan = 2131099951;

			// aapt resource value: 0x7F060130
			public const int txtCantidad = 2131099952;

			// aapt resource value: 0x7F060131
			public const int txtCargo = 2131099953;

			// aapt resource value: 0x7F060132
			public const int txtCargoFirma = 2131099954;

			// aapt resource value: 0x7F060133
			public const int txtCausaTrabajo = 2131099955;

			// aapt resource value: 0x7F060134
			public const int txtCliente = 2131099956;

			// aapt resource value: 0x7F060135
			public const int txtCodBarra = 2131099957;

			// aapt resource value: 0x7F060136
			public const int txtCodCliente = 2131099958;

			// aapt resource value: 0x7F060137
			public const int txtCodEmpresa = 2131099959;

			// aapt resource value: 0x7F060138
			public const int txtCodRegion = 2131099960;

			// aapt resource value: 0x7F060139
			public const int txtCodSolucion = 2131099961;

			// aapt resource value: 0x7F06013A
			public const int txtCodigo = 2131099962;

			// aapt resource value: 0x7F06013B
			public const int txtCodigoProd = 2131099963;

			// aapt resource value: 0x7F06013C
			public const int txtComentario = 2131099964;

			// aapt resource value: 0x7F06013D
			public const int txtComuna = 2131099965;

			// aapt resource value: 0x7F06013E
			public const int txtCondicion = 2131099966;

			// aapt resource value: 0x7F06013F
			public const int txtContacto = 2131099967;

			// aapt resource value: 0x7F060140
			public const int txtCorteCombustible = 2131099968;

			// aapt resource value: 0x7F060141
			public const int txtDanosClientes = 2131099969;

			// aapt resource value: 0x7F060142
			public const int txtDañosCliente = 2131099970;

			// aapt resource value: 0x7F060143
			public const int txtDescripcion = 2131099971;

			// aapt resource value: 0x7F060144
			public const int txtDescripcionCliente = 2131099972;

			// aapt resource value: 0x7F060145
			public const int txtDescriptionItemEstado = 2131099973;

			// aapt resource value: 0x7F060146
			public const int txtDescuento = 2131099974;

			// aapt resource value: 0x7F060147
			public const int txtDescuentoProd = 2131099975;

			// aapt resource value: 0x7F060148
			public const int txtDireccion = 2131099976;

			// aapt resource value: 0x7F060149
			public const int txtEvaluacionFalla = 2131099977;

			// aapt resource value: 0x7F06014A
			public const int txtFatiga = 2131099978;

			// aapt resource value: 0x7F06014B
			public const int txtFecha = 2131099979;

			// aapt resource value: 0x7F06014C
			public const int txtFechaAtencion = 2131099980;

			// aapt resource value: 0x7F06014D
			public const int txtFirmaName = 2131099981;

			// aapt resource value: 0x7F06014E
			public const int txtGama = 2131099982;

			// aapt resource value: 0x7F06014F
			public const int txtHHs = 2131099983;

			// aapt resource value: 0x7F060150
			public const int txtHoraFin = 2131099984;

			// aapt resource value: 0x7F060151
			public const int txtHoraInicio = 2131099985;

			// aapt resource value: 0x7F060152
			public const int txtHoraLlegada = 2131099986;

			// aapt resource value: 0x7F060153
			public const int txtHoraSalida = 2131099987;

			// aapt resource value: 0x7F060154
			public const int txtHorometro = 2131099988;

			// aapt resource value: 0x7F060155
			public const int txtHorometroReal = 2131099989;

			// aapt resource value: 0x7F060156
			public const int txtIDGPS_IN = 2131099990;

			// aapt resource value: 0x7F060157
			public const int txtIDGPS_OUT = 2131099991;

			// aapt resource value: 0x7F060158
			public const int txtIbutton = 2131099992;

			// aapt resource value: 0x7F060159
			public const int txtIdGpsIN = 2131099993;

			// aapt resource value: 0x7F06015A
			public const int txtIdGpsOUT = 2131099994;

			// aapt resource value: 0x7F06015B
			public const int txtImporte = 2131099995;

			// aapt resource value: 0x7F06015C
			public const int txtL_Cod = 2131099996;

			// aapt resource value: 0x7F06015D
			public const int txtL_Com = 2131099997;

			// aapt resource value: 0x7F06015E
			public const int txtL_Qty = 2131099998;

			// aapt resource value: 0x7F06015F
			public const int txtL_UM = 2131099999;

			// aapt resource value: 0x7F060160
			public const int txtLubricante = 2131100000;

			// aapt resource value: 0x7F060161
			public const int txtMP = 2131100001;

			// aapt resource value: 0x7F060162
			public const int txtMarca = 2131100002;

			// aapt resource value: 0x7F060163
			public const int txtMastil = 2131100003;

			// aapt resource value: 0x7F060164
			public const int txtMedida = 2131100004;

			// aapt resource value: 0x7F060165
			public const int txtMedidaTrabajo = 2131100005;

			// aapt resource value: 0x7F060166
			public const int txtMedidas = 2131100006;

			// aapt resource value: 0x7F060167
			public const int txtModelo = 2131100007;

			// aapt resource value: 0x7F060168
			public const int txtMotivo = 2131100008;

			// aapt resource value: 0x7F060169
			public const int txtNMotor = 2131100009;

			// aapt resource value: 0x7F06016A
			public const int txtNombreActividad = 2131100010;

			// aapt resource value: 0x7F06016B
			public const int txtNombreFirma = 2131100011;

			// aapt resource value: 0x7F06016C
			public const int txtNombreOperador = 2131100012;

			// aapt resource value: 0x7F06016D
			public const int txtNumFact = 2131100013;

			// aapt resource value: 0x7F06016E
			public const int txtNumFactura = 2131100014;

			// aapt resource value: 0x7F06016F
			public const int txtNumInformeTecnico = 2131100015;

			// aapt resource value: 0x7F060170
			public const int txtNumMovil = 2131100016;

			// aapt resource value: 0x7F060171
			public const int txtNumeroOT = 2131100017;

			// aapt resource value: 0x7F060172
			public const int txtObservaciones = 2131100018;

			// aapt resource value: 0x7F060173
			public const int txtObservacionesAdicionales = 2131100019;

			// aapt resource value: 0x7F060174
			public const int txtObservacionesFinalCliente = 2131100020;

			// aapt resource value: 0x7F060175
			public const int txtOdometro = 2131100021;

			// aapt resource value: 0x7F060176
			public const int txtOdometroReal = 2131100022;

			// aapt resource value: 0x7F060177
			public const int txtOjo = 2131100023;

			// aapt resource value: 0x7F060178
			public const int txtOperador = 2131100024;

			// aapt resource value: 0x7F060179
			public const int txtPanico = 2131100025;

			// aapt resource value: 0x7F06017A
			public const int txtPatente = 2131100026;

			// aapt resource value: 0x7F06017B
			public const int txtPnd200 = 2131100027;

			// aapt resource value: 0x7F06017C
			public const int txtPpt = 2131100028;

			// aapt resource value: 0x7F06017D
			public const int txtPuertas = 2131100029;

			// aapt resource value: 0x7F06017E
			public const int txtR_Antiguo = 2131100030;

			// aapt resource value: 0x7F06017F
			public const int txtR_Com = 2131100031;

			// aapt resource value: 0x7F060180
			public const int txtR_Nuevo = 2131100032;

			// aapt resource value: 0x7F060181
			public const int txtRegion = 2131100033;

			// aapt resource value: 0x7F060182
			public const int txtResto = 2131100034;

			// aapt resource value: 0x7F060183
			public const int txtRiesgo = 2131100035;

			// aapt resource value: 0x7F060184
			public const int txtRut = 2131100036;

			// aapt resource value: 0x7F060185
			public const int txtRutFirma = 2131100037;

			// aapt resource value: 0x7F060186
			public const int txtSensorGiro = 2131100038;

			// aapt resource value: 0x7F060187
			public const int txtSensorTolva = 2131100039;

			// aapt resource value: 0x7F060188
			public const int txtSerie = 2131100040;

			// aapt resource value: 0x7F060189
			public const int txtSerieAntigua = 2131100041;

			// aapt resource value: 0x7F06018A
			public const int txtSerieAntiguaR = 2131100042;

			// aapt resource value: 0x7F06018B
			public const int txtSerieMastil = 2131100043;

			// aapt resource value: 0x7F06018C
			public const int txtSerieNuevo = 2131100044;

			// aapt resource value: 0x7F06018D
			public const int txtSerieNuevoR = 2131100045;

			// aapt resource value: 0x7F06018E
			public const int txtSimIN = 2131100046;

			// aapt resource value: 0x7F06018F
			public const int txtSimIN2 = 2131100047;

			// aapt resource value: 0x7F060190
			public const int txtSimOUT = 2131100048;

			// aapt resource value: 0x7F060191
			public const int txtSimOUT2 = 2131100049;

			// aapt resource value: 0x7F060192
			public const int txtSkyWave = 2131100050;

			// aapt resource value: 0x7F060193
			public const int txtSolucion = 2131100051;

			// aapt resource value: 0x7F060194
			public const int txtTelefono = 2131100052;

			// aapt resource value: 0x7F060195
			public const int txtTemperatura = 2131100053;

			// aapt resource value: 0x7F060196
			public const int txtTipoDeUso = 2131100054;

			// aapt resource value: 0x7F060197
			public const int txtTipoTarea = 2131100055;

			// aapt resource value: 0x7F060198
			public const int txtTitIdGPS = 2131100056;

			// aapt resource value: 0x7F060199
			public const int txtTitNumOT = 2131100057;

			// aapt resource value: 0x7F06019A
			public const int txtTotFactura = 2131100058;

			// aapt resource value: 0x7F06019B
			public const int txtTotalCobrado = 2131100059;

			// aapt resource value: 0x7F06019C
			public const int txtTotalCobrar = 2131100060;

			// aapt resource value: 0x7F06019D
			public const int txtTotalCobro = 2131100061;

			// aapt resource value: 0x7F06019E
			public const int txtTotalDescuento = 2131100062;

			// aapt resource value: 0x7F06019F
			public const int txtTotalFact = 2131100063;

			// aapt resource value: 0x7F0601A0
			public const int txtTrabajo = 2131100064;

			// aapt resource value: 0x7F0601A1
			public const int txtTrabajos = 2131100065;

			// aapt resource value: 0x7F0601A2
			public const int txtTrabajosRealizados = 2131100066;

			// aapt resource value: 0x7F0601A3
			public const int txtUltimoMp = 2131100067;

			// aapt resource value: 0x7F0601A4
			public const int txtUnidadMedida = 2131100068;

			// aapt resource value: 0x7F0601A5
			public const int txtYear = 2131100069;

			// aapt resource value: 0x7F0601A6
			public const int wbGPS = 2131100070;

			// aapt resource value: 0x7F0601A7
			public const int webViewEnlaceSgt = 2131100071;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Layout
		{

			// aapt resource value: 0x7F070000
			public const int BillItemView = 2131165184;

			// aapt resource value: 0x7F070001
			public const int BuscarData_Layout = 2131165185;

			// aapt resource value: 0x7F070002
			public const int CambiarEquipo = 2131165186;

			// aapt resource value: 0x7F070003
			public const int Checkin = 2131165187;

			// aapt resource value: 0x7F070004
			public const int Cobrar = 2131165188;

			// aapt resource value: 0x7F070005
			public const int CrearDireccion = 2131165189;

			// aapt resource value: 0x7F070006
			public const int DialogRepuestos = 2131165190;

			// aapt resource value: 0x7F070007
			public const int EditarDireccion = 2131165191;

			// aapt resource value: 0x7F070008
			public const int EditarProducto = 2131165192;

			// aapt resource value: 0x7F070009
			public const int Firma = 2131165193;

			// aapt resource value: 0x7F07000A
			public const int FullFormIVT = 2131165194;

			// aapt resource value: 0x7F07000B
			public const int IngresarGuia = 2131165195;

			// aapt resource value: 0x7F07000C
			public const int InicioTrabajo = 2131165196;

			// aapt resource value: 0x7F07000D
			public const int ItemListadoEstados = 2131165197;

			// aapt resource value: 0x7F07000E
			public const int ItemSeguridad = 2131165198;

			// aapt resource value: 0x7F07000F
			public const int ListProductosRow = 2131165199;

			// aapt resource value: 0x7F070010
			public const int Login = 2131165200;

			// aapt resource value: 0x7F070011
			public const int Lubricantes = 2131165201;

			// aapt resource value: 0x7F070012
			public const int Lubricantes_Listview = 2131165202;

			// aapt resource value: 0x7F070013
			public const int MantencionPreventiva = 2131165203;

			// aapt resource value: 0x7F070014
			public const int MensajeriaLayout = 2131165204;

			// aapt resource value: 0x7F070015
			public const int Menu = 2131165205;

			// aapt resource value: 0x7F070016
			public const int NavigatorHeaderView = 2131165206;

			// aapt resource value: 0x7F070017
			public const int NavigatorItemView = 2131165207;

			// aapt resource value: 0x7F070018
			public const int OrdenarGuias = 2131165208;

			// aapt resource value: 0x7F070019
			public const int Productos = 2131165209;

			// aapt resource value: 0x7F07001A
			public const int Repuestos_Listview = 2131165210;

			// aapt resource value: 0x7F07001B
			public const int Repuestos_add = 2131165211;

			// aapt resource value: 0x7F07001C
			public const int Seguridad = 2131165212;

			// aapt resource value: 0x7F07001D
			public const int Seguridad2 = 2131165213;

			// aapt resource value: 0x7F07001E
			public const int SpinnerModelsRow = 2131165214;

			// aapt resource value: 0x7F07001F
			public const int SpinnerRow = 2131165215;

			// aapt resource value: 0x7F070020
			public const int TiempoPausa = 2131165216;

			// aapt resource value: 0x7F070021
			public const int TiempoViaje = 2131165217;

			// aapt resource value: 0x7F070022
			public const int TipoDeUsoItems = 2131165218;

			// aapt resource value: 0x7F070023
			public const int Tracking = 2131165219;

			// aapt resource value: 0x7F070024
			public const int ValidaGPS = 2131165220;

			// aapt resource value: 0x7F070025
			public const int VisitaTecnico = 2131165221;

			// aapt resource value: 0x7F070026
			public const int actionbarItems = 2131165222;

			// aapt resource value: 0x7F070027
			public const int dropdownspin = 2131165223;

			// aapt resource value: 0x7F070028
			public const int layout_trabajo_pramatrizado = 2131165224;

			// aapt resource value: 0x7F070029
			public const int lippcurvas = 2131165225;

			// aapt resource value: 0x7F07002A
			public const int list_checkbox_condiciones = 2131165226;

			// aapt resource value: 0x7F07002B
			public const int list_checkbox_trabajos = 2131165227;

			// aapt resource value: 0x7F07002C
			public const int lista_cobros = 2131165228;

			// aapt resource value: 0x7F07002D
			public const int lista_trabajos = 2131165229;

			// aapt resource value: 0x7F07002E
			public const int m_actividades = 2131165230;

			// aapt resource value: 0x7F07002F
			public const int m_pausa = 2131165231;

			// aapt resource value: 0x7F070030
			public const int main_menu = 2131165232;

			// aapt resource value: 0x7F070031
			public const int rutas_scroll_main = 2131165233;

			// aapt resource value: 0x7F070032
			public const int spinner = 2131165234;

			// aapt resource value: 0x7F070033
			public const int spinner_item = 2131165235;

			// aapt resource value: 0x7F070034
			public const int spinner_tipos_ventas = 2131165236;

			// aapt resource value: 0x7F070035
			public const int splashScreen = 2131165237;

			// aapt resource value: 0x7F070036
			public const int support_simple_spinner_dropdown_item = 2131165238;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class Menu
		{

			// aapt resource value: 0x7F080000
			public const int ActionBar_MantencionPreventiva = 2131230720;

			// aapt resource value: 0x7F080001
			public const int MainMenu = 2131230721;

			// aapt resource value: 0x7F080002
			public const int PrincipalConBoton = 2131230722;

			// aapt resource value: 0x7F080003
			public const int ab_menu = 2131230723;

			// aapt resource value: 0x7F080004
			public const int action_bar = 2131230724;

			// aapt resource value: 0x7F080005
			public const int action_bar_items = 2131230725;

			// aapt resource value: 0x7F080006
			public const int action_menu = 2131230726;

			// aapt resource value: 0x7F080007
			public const int compartirmenu = 2131230727;

			// aapt resource value: 0x7F080008
			public const int gps_menu = 2131230728;

			// aapt resource value: 0x7F080009
			public const int main_menu = 2131230729;

			// aapt resource value: 0x7F08000A
			public const int menu_generico = 2131230730;

			// aapt resource value: 0x7F08000B
			public const int side_nav_menu = 2131230731;

			// aapt resource value: 0x7F08000C
			public const int visita_terreno_menu = 2131230732;

			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}

		public partial class String
		{

			// aapt resource value: 0x7F090000
			public const int ActionBar_Rutas = 2131296256;

			// aapt resource value: 0x7F090001
			public const int CheckBillActivity_Tab_Ruta = 2131296257;

			// aapt resource value: 0x7F090002
			public const int EInterno = 2131296258;

			// aapt resource value: 0x7F090003
			public const int ErorrFunction404 = 2131296259;

			// aapt resource value: 0x7F090004
			public const int ErrorMenu = 2131296260;

			// aapt resource value: 0x7F090005
			public const int Main_Menu_Label = 2131296261;

			// aapt resource value: 0x7F090006
			public const int SettingActivity2 = 2131296262;

			// aapt resource value: 0x7F090007
			public const int app_name = 2131296263;

			// aapt resource value: 0x7F090008
			public const int no_sharing = 2131296264;

			// aapt resource value: 0x7F090009
			public const int regresar = 2131296265;

			// aapt resource value: 0x7F09000A
			public const int txtOrdenarGuias = 2131296266;

			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
