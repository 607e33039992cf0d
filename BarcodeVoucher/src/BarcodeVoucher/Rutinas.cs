/*
 * Drives a single form that edits a 40-character voucher barcode held in the shared barras object,
 * previews it, prints it with a summary sheet and saves it as an image. The static constructor
 * runs before Main. It fills the lists, restores settings and the last valid code from the
 * registry, and only then hooks the control events, so restoring values does not trigger handlers.
 * Field handlers pass user input to barras setters and, on a Changed result, call Redibujar(true)
 * to copy the normalized values back into every control; option handlers persist their setting and
 * call Redibujar(false). The static noEventos flag silences the handlers that programmatic control
 * updates would otherwise fire.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using LorviTro;

using LorviTro.Sys ;
using LorviTro.Txt ;
using LorviTro.Arr ;
using LorviTro.Uti ;
using LorviTro.Img ;
using LorviTro.Lit ;

using LorviTro.com.Controles ;
using LorviTro.com.Rutinas ;

namespace BarcodeVoucher
{
	/// <summary>
	/// Holds only static state and handlers; the private constructor prevents instances, so every
	/// field here is shared by all event handlers for the life of the process.
	/// </summary>
	internal sealed class Rutinas
	{
		/// <summary>
		/// Both constants are opaque black in ARGB (alpha 255, RGB zero); ALFA_OPACO is ORed into
		/// colors to force full opacity, while NEGRO_OPACO is compared against to detect plain
		/// black.
		/// </summary>
		private const int ALFA_OPACO = unchecked((int) 0xFF000000);
		private const int NEGRO_OPACO = unchecked((int) 0xFF000000);

		/// <summary>
		/// Holds the current code and its fields; Valido must be true before Redibujar or the print
		/// and save routines use it.
		/// </summary>
		private static readonly Barras1702 barras = new Barras1702();

		/// <summary>
		/// Opened writable under LocalMachine first; the static constructor falls back to
		/// CurrentUser when this is null. When both fail, every registry write below is skipped and
		/// settings are not kept between sessions.
		/// </summary>
		private static readonly Microsoft.Win32.RegistryKey key = Registry.GetKey(
			Microsoft.Win32.Registry.LocalMachine, Literales.CLAVE_REGISTRO, true);

		/// <summary>
		/// Created by the field initializer, so it already exists when the static constructor reads
		/// and fills its controls.
		/// </summary>
		private static Afip1702 form = new Afip1702();
		/// <summary>
		/// Color used for bars or text; assigned once in the static constructor, recolored in place
		/// by SelColor and disposed at exit in Main.
		/// </summary>
		private static readonly SolidBrush actualBrush;
		private static string fontName;
		private static FontStyle fontStyle;

		/// <summary>
		/// Set while code changes control values, so the handlers that check it do nothing and
		/// cannot recurse into each other.
		/// </summary>
		public static bool noEventos = false;
		/// <summary>
		/// Holds the value returned by Literales.Tips and later by AcercaDe.MostrarAcercaDe; each
		/// later call passes it shifted right by one.
		/// </summary>
		internal static int DummyReg = 1;
		/// <summary>
		/// Decremented before each gate test in the print and save routines.
		/// </summary>
		private static long negativo = 0;
		/// <summary>
		/// Holds -1 for Izq, 0 for Cen and 1 for Der, matching both the radio buttons and the
		/// stored registry value.
		/// </summary>
		private static int align = 0;	// Alineacion
		/// <summary>
		/// Barcode image size in pixels; ancho stays within 288..9792 and alto within 10..ancho,
		/// and the default height is ancho &gt;&gt; 3 (1152 &gt;&gt; 3 = 144).
		/// </summary>
		private static int ancho = 1152;
		private static int alto = 144;
		/// <summary>
		/// Horizontal margin in the same units as ancho, 0..4999; also used as the vertical margin
		/// when mVert is checked.
		/// </summary>
		private static int margen = 0;
		/// <summary>
		/// Printed barcode width in millimetres (Impresion divides it by 25.4 to get inches),
		/// stored in the registry in tenths.
		/// </summary>
		private static float anchoPrint = 100;

		/// <summary>
		/// Maps a comprobantes list index to its voucher type number; index 0 holds -1 so no real
		/// type matches it. ArrComp.IndexOf on this array yields the list index, which relies on
		/// both arrays having the same order and length (61 entries).
		/// </summary>
		private static readonly int[] predefinidos;
		/// <summary>
		/// Created lazily by testDocument and shared by printing, page setup and preview.
		/// </summary>
		private static PrintDocument doc = null;
		/// <summary>
		/// Written through a pointer by GenerarImagen in Redibujar, then read by TextoPreview.
		/// </summary>
		private static Size sizeTotal = Size.Empty;

		/// <summary>
		/// Default expiry, reused whenever LimpiarCodigo resets the fields.
		/// </summary>
		private static DateTime vencDef;
		/// <summary>
		/// Full path of the last image that was saved successfully; empty when there is none.
		/// </summary>
		private static string archivoImagen;

		
		private Rutinas()
		{
		}
		
		/// <summary>
		/// Windows Forms and the common dialogs used here need a single-threaded apartment.
		/// </summary>
		[STAThread]
		internal static void Main()
		{
			// Blocks until the form closes, so the cleanup after it runs once, at exit.
			Application.Run(form);
			if (key != null)
				key.Close();
			if (doc != null)
				doc.Dispose();
			form.Dispose();
			actualBrush.Dispose();
		}

		/// <summary>
		/// The field initializers have already created barras, key and form when this runs. It
		/// configures the lists, restores each setting only when the stored value differs from the
		/// default and lies in range, loads the stored code, and attaches event handlers last.
		/// </summary>
		static Rutinas()
		{
			// The order of these entries must match the cases in PropTexto, which turns the
			// selected index into a text proportion.
			form.incluirTexto.DataSource = new []
				{
					"No Mostrar",
					"1/4 Ancho",
					"1/3 Ancho",
					"2/5 Ancho",
					"1/2 Ancho",
					"3/5 Ancho",
					"2/3 Ancho",
					"3/4 Ancho",
					"4/5 Ancho",
					"5/6 Ancho",
					"9/10 Ancho",
					"11/12 Ancho",
					"Justificado",
					"1/1 Ancho"
				};
			form.incluirTexto.SelectedIndex = 0;

			// Entry i pairs with entry i of comprobantes below; for example index 14 (Recibo "C")
			// maps to type 15, because type 14 has no entry.
			predefinidos = new int[]
							{
								-1,  1,  2,  3,  4,  5,  6,  7,  8,  9,
								10, 11, 12, 13, 15, 16, 19, 20, 21, 22,
								23, 24, 25, 26, 27, 28, 29, 30, 31, 32,
								34, 35, 36, 37, 38, 39, 40, 41, 43, 44,
								45, 46, 47, 48, 49, 51, 52, 53, 54, 55,
								56, 57, 58, 59, 60, 61, 62, 63, 64, 70,
								91
							};
			form.comprobantes.DataSource = new []
				{
					/*  0 */	"Tipo de comprobante no predefinido...",
					/*  1 */	"Factura \"A\"",
					/*  2 */	"Nota de Débito \"A\"",
					/*  3 */	"Nota de Crédito \"A\"",
					/*  4 */	"Recibo \"A\"",
					/*  5 */	"Nota de Venta al Contado \"A\"",
					/*  6 */	"Factura \"B\"",
					/*  7 */	"Nota de Débito \"B\"",
					/*  8 */	"Nota de Crédito \"B\"",
					/*  9 */	"Recibo \"B\"",
					/* 10 */	"Nota de Venta al Contado \"B\"",
					/* 11 */	"Factura \"C\"",
					/* 12 */	"Nota de Débito \"C\"",
					/* 13 */	"Nota de Crédito \"C\"",
					/* 14 */	"Recibo \"C\"",
					/* 15 */	"Nota de Venta al Contado \"C\"",
					/* 16 */	"Facturas por Operaciones con el Exterior",
					/* 17 */	"Nota de Débito por Operaciones con el Exterior",
					/* 18 */	"Nota de Crédito por Operaciones con el Exterior",
					/* 19 */	"Fac. Perm. Export. Simp. Dto.855/97",
					/* 20 */	"Comprobante Clase \"A\" Compra Prim. Sect. Pesq. Mar.",
					/* 21 */	"Comprobante Clase \"A\" Consignación Prim. Sect. Pesq. Mar.",
					/* 22 */	"Comprobante Clase \"B\" Compra Prim. Sect. Pesq. Mar.",
					/* 23 */	"Comprobante Clase \"B\" Consignación Prim. Sect. Pesq. Mar.",
					/* 24 */	"Liquidación Unica Comercial Impositiva Clase \"A\"",
					/* 25 */	"Liquidación Unica Comercial Impositiva Clase \"B\"",
					/* 26 */	"Liquidación Unica Comercial Impositiva Clase \"C\"",
					/* 27 */	"Comprobante Compra de Bienes Usados",
					/* 28 */	"Mandato / Consignación",
					/* 29 */	"Comprobante de Compra de Mat. a Recic. Prov. de Resid.",
					/* 30 */	"Comprobante \"A\" RG 1415 (An.I, Ap.A, In.f)",
					/* 31 */	"Comprobante \"B\" RG 1415 (An.I, Ap.A, In.f)",
					/* 32 */	"Comprobante \"C\" RG 1415 (An.I, Ap.A, In.f)",
					/* 33 */	"Nota de Débito o Equivalente RG 1415",
					/* 34 */	"Nota de Crédito o Equivalente RG 1415",
					/* 35 */	"Otros Comprobantes \"A\" RG 1415",
					/* 36 */	"Otros Comprobantes \"B\" RG 1415",
					/* 37 */	"Otros Comprobantes \"C\" RG 1415",
					/* 38 */	"Nota de Crédito Liquidación Unica Comercial Impositiva \"B\"",
					/* 39 */	"Nota de Crédito Liquidación Unica Comercial Impositiva \"C\"",
					/* 40 */	"Nota de Débito Liquidación Unica Comercial Impositiva \"A\"",
					/* 41 */	"Nota de Débito Liquidación Unica Comercial Impositiva \"B\"",
					/* 42 */	"Nota de Débito Liquidación Unica Comercial Impositiva \"C\"",
					/* 43 */	"Nota de Crédito Liquidación Unica Comercial Impositiva \"A\"",
					/* 44 */	"Comprobante de Compra Bienes Usados no Regist. a Cons. Final",
					/* 45 */	"Factura \"M\"",
					/* 46 */	"Nota de Débito \"M\"",
					/* 47 */	"Nota de Crédito \"M\"",
					/* 48 */	"Recibo \"M\"",
					/* 49 */	"Nota de Venta al Contado \"M\"",
					/* 50 */	"Comprobante \"M\" RG 1415 (An.I, Ap.A, In.f)",
					/* 51 */	"Otros Comprobantes \"M\" RG 1415",
					/* 52 */	"Cuenta de Venta y Liquidación Producto \"M\"",
					/* 53 */	"Liquidación \"M\"",
					/* 54 */	"Cuenta de Venta y Liquidación Producto \"A\"",
					/* 55 */	"Cuenta de Venta y Liquidación Producto \"B\"",
					/* 56 */	"Cuenta de Venta y Liquidación Producto \"C\"",
					/* 57 */	"Liquidación \"A\"",
					/* 58 */	"Liquidación \"B\"",
					/* 59 */	"Recibo de Factura de Crédito \"R\"",
					/* 60 */	"Remito \"R\""
				};			
			// The form icon is taken from the AcercaDe resources.
			form.Icon= (Icon) new ResourceManager(typeof(AcercaDe)).GetObject("$this.Icon");

			DummyReg = 1;

			// Defaults the expiry to 730 days from now when the current year is within 2006..2090;
			// otherwise it keeps the control's own value.
			vencDef = DateTime.Now;
			int num = vencDef.Year;
			if (num < 2006 || num > 2090)
				vencDef = form.vencimiento.Value;
			else
			{
				vencDef = vencDef.AddDays(730);
				form.vencimiento.Value = vencDef;
			}

			// Stays false unless a stored code loads, so the fallback at the end clears the
			// display.
			bool codigoCargado = false;
			if (key == null)
				key = Registry.GetKey(Microsoft.Win32.Registry.CurrentUser, Literales.CLAVE_REGISTRO, true);

			// With no registry key at all, built-in defaults apply: bold Courier New, a black
			// brush and no remembered image.
			if (key == null)
			{
				fontName = ImgLiterals.COURIER_NEW;
				fontStyle = FontStyle.Bold;
				actualBrush = new SolidBrush(ImgUtil.Black);
				archivoImagen = Others.Empty;
			}
			else
			{
				// Each setting is read with its current value as the default, so a missing entry
				// leaves the control untouched.
				num = Registry.GetValue(key, Literales.KEY_ALINEAR, align);
				// Only -1 and 1 get past this test, because 0 equals the default; the default
				// branch covers 0 anyway.
				if (num != align && num > -2 && num < 2)
				{
					switch (num)
					{
						case -1:
							form.Izq.Checked = true;
							form.Cen.Checked = false;
							form.Der.Checked = false;
							break;
						case 1:
							form.Izq.Checked = false;
							form.Cen.Checked = false;
							form.Der.Checked = true;
							break;
						default:
							form.Izq.Checked = false;
							form.Cen.Checked = true;
							form.Der.Checked = false;
							break;
					}
					align = num;
				}

				// A stored width also resets the height to width / 8 and caps cbAlto at the width
				// before any stored height is applied; for example 2304 gives alto 288.
				num = Registry.GetValue(key, Literales.KEY_ANCHO_CB, ancho);
				if (num != ancho && num >= 288 && num <= 9792)
				{
					form.cbAncho.Value = num;
					alto = num >> 3;
					form.cbAlto.Maximum = num;
					form.cbAlto.Value = alto;
					ancho = num;
				}

				// Read after the width, so it is checked against the new ancho.
				num = Registry.GetValue(key, Literales.KEY_ALTO_CB, alto);
				if (num != alto && num >= 10 && num <= ancho)
				{
					form.cbAlto.Value = num;
					alto = num;
				}

				// A non-zero margin also enables the vertical-margin option, which has no effect
				// without a margin.
				num = Registry.GetValue(key, Literales.KEY_MARGEN, 0);
				if (num > 0 && num <= 4999)
				{
					form.margen.Value = num;
					margen = num;
					form.mVert.Enabled = true;
				}

				// Stored in tenths: decimal(num,0,0,false,1) has scale 1, so 1000 means 100.0 mm
				// and the accepted range 254..3999 gives 25.4..399.9.
				num = Registry.GetValue(key, Literales.KEY_ANCHO_PAGINA, 1000);
				if (num != 1000 && num >= 254 && num < 4000)
				{
					form.imprimirAncho.Value = new decimal(num, 0, 0, false, 1);
					anchoPrint = (float) form.imprimirAncho.Value;
				}

				// Indexes 1..13 show text, so the font and color pickers become usable; alignment
				// is enabled only below 12, where the text is narrower than the justified width.
				num = Registry.GetValue(key, Literales.KEY_INCLUIR_TEXTO, 0);
				if (num > 0 && num < 14)
				{
					form.incluirTexto.SelectedIndex = num;
					form.selColor.Enabled = true;
					form.selFuente.Enabled = true;
					form.grupoAlinear.Enabled = (num < 12);
				}

				fontName = Registry.GetValue(key, Literales.KEY_FUENTE, ImgLiterals.COURIER_NEW);
				// FontStyle is a set of four flag bits, so 0..15 covers every combination; 1 is
				// Bold.
				num = Registry.GetValue(key, Literales.KEY_ESTILO_FUENTE, 1);
				if (num != 1 && num >= 0 && num < 16)
					fontStyle = (FontStyle) num;
				else
					fontStyle = FontStyle.Bold;
				if (fontName == null || fontName.Length == 0)
					fontName = ImgLiterals.COURIER_NEW;
				// Skipped when the style is Bold and the font is Courier New; otherwise the font
				// is resolved and its actual name replaces the stored one.
				if (num != 1 || !TxtComp.EqualNC(fontName, ImgLiterals.COURIER_NEW, default(TableCase), false))
				{
					Font fuente = ImgUtil.GetFont(fontName, null, 8.25f, fontStyle, GraphicsUnit.Point);
					fontName = fuente.Name;
					form.muestra.Font = fuente;
					form.muestra.Text = fontName;
				}

				if (!Registry.GetValue(key, Literales.KEY_CB_NEGRO, true))
				{
					form.cbNegro.Checked = false;
					form.selColor.Enabled = true;
				}
				if (!Registry.GetValue(key, Literales.KEY_FONDO_BLANCO, true))
				{
					form.fBlanco.Checked = false;
					form.muestra.BackColor = ImgUtil.Transparent;
				}
				if (Registry.GetValue(key, Literales.KEY_MARGEN_VERTICAL, false))
					form.mVert.Checked = true;

				// The stored color is forced opaque; the default value means black and keeps
				// ImgUtil.Black.
				num = Registry.GetValue(key, Literales.KEY_COLOR, NEGRO_OPACO);
				if (num != NEGRO_OPACO)
				{
					Color color = Color.FromArgb(num | ALFA_OPACO);
					actualBrush = new SolidBrush(color);
					form.muestra.ForeColor = color;
				}
				else
					actualBrush = new SolidBrush(ImgUtil.Black);

				archivoImagen = FileHelpers.GetFullPath(
					Registry.GetValue(key, Literales.KEY_ARCHIVO_IMAGEN, (string) null), false);

				string codigo = Registry.GetValue(key, Literales.KEY_CODIGO, Others.Empty);
				// Only a 40-character code that barras accepts as Changed is restored; anything
				// else leaves the defaults and the cleared display below.
				if (codigo.Length == 40 && barras.Setear(codigo) == ValidateResult.Changed)
				{
					form.textoCodigo.Text = barras.ObtenerCodigo(null, true);
					form.CUIT.Text = barras.CUIT;
					form.CAI.Text = barras.CAI;
					num = barras.PV;
					// PV and TC are written to the controls only when they are not 1. When TC is
					// 1, the list shows index 1, whose predefinidos entry is 1.
					if (num != 1)
						form.puntoDeVenta.Value = num;
					num = barras.TC;
					if (num != 1)
					{
						form.tipoComprobante.Value = num;
						// A type that is not in the list selects index 0, the "not predefined"
						// entry.
						if ((num = ArrComp.IndexOf(predefinidos, num, false)) != -1)
							form.comprobantes.SelectedIndex = num;
						else
							form.comprobantes.SelectedIndex = 0;
					}
					else
						form.comprobantes.SelectedIndex = 1;
					form.vencimiento.Value = barras.Vencimiento;
					// Uses false because the controls were filled above; the call still enables
					// the option groups and draws the preview.
					Redibujar(false);
					codigoCargado = true;
				}
			}

			if (!codigoCargado)
			{
				form.textoCodigo.Text = Literales.NO_CODIGO;
				form.vistaPreliminar.Text = Literales.NO_IMAGEN;
				form.comprobantes.SelectedIndex = 1;
				barras.Limpiar(vencDef, 1, 1);
			}

			// Tips sets up the tooltips, and its return value becomes the DummyReg value that
			// later gates printing and saving.
			DummyReg = Literales.Tips(form, form.toolTips);

			// Handlers are attached only now, so the values set above did not trigger them.
			form.comprobantes.SelectedIndexChanged +=new System.EventHandler(CambioComprobantes);
			form.tipoComprobante.ValueChanged +=new System.EventHandler(CambioTipoComprobante);
			form.comprobantes.Validated += new System.EventHandler(TC);
			form.tipoComprobante.Validated += new System.EventHandler(TC);
			form.puntoDeVenta.Validated += new System.EventHandler(PV);
			form.CUIT.Validated += new System.EventHandler(CUIT);
			form.CAI.Validated += new System.EventHandler(CAI);
			form.vencimiento.Validated +=new EventHandler(Vencimiento);
			form.textoCodigo.Validated += new System.EventHandler(Codigo);
			form.Cen.CheckedChanged +=new System.EventHandler(Alineacion);
			form.Izq.CheckedChanged +=new System.EventHandler(Alineacion);
			form.Der.CheckedChanged +=new System.EventHandler(Alineacion);
			form.fBlanco.CheckedChanged +=new System.EventHandler(FondoBlanco);
			form.cbNegro.CheckedChanged +=new System.EventHandler(CbNegro);
			form.mVert.CheckedChanged +=new System.EventHandler(MVertical);
			form.incluirTexto.SelectedIndexChanged +=new System.EventHandler(IncluirTexto);
			form.cbAncho.ValueChanged +=new System.EventHandler(CambioAncho);
			form.cbAlto.ValueChanged +=new System.EventHandler(CambioAlto);
			form.margen.ValueChanged +=new System.EventHandler(CambioMargen);
			// Handlers on the same event run in the order they were added: CambioAncho updates the
			// sizes first, then FinDims persists them and redraws. The same holds for cbAlto and
			// margen.
			form.cbAncho.Validated +=new System.EventHandler(CambioAncho);
			form.cbAncho.Validated +=new System.EventHandler(FinDims);
			form.cbAlto.Validated +=new System.EventHandler(CambioAlto);
			form.cbAlto.Validated +=new System.EventHandler(FinDims);
			form.margen.Validated +=new System.EventHandler(CambioMargen);
			form.margen.Validated +=new System.EventHandler(FinDims);
			form.imprimirAncho.Validated +=new System.EventHandler(ImprimirAncho);
		}

		/// <summary>
		/// Fraction of the image width given to the text under the bars, chosen by the incluirTexto
		/// index. Index 12 (Justificado) gives 139/144 ≈ 0.9653, the threshold callers use to
		/// decide whether alignment applies.
		/// </summary>
		private static double PropTexto
		{
			get
			{
				switch (Rutinas.form.incluirTexto.SelectedIndex)
				{
						case 0:
													return 0;
						case 1:
													return 0.25;
						case 2:
													return 1.0/3;
						case 3:
													return 0.4;
						case 4:
													return 0.5;
						case 5:
													return 0.6;
						case 6:
													return 2.0/3;
						case 7:
													return 0.75;
						case 8:
													return 0.8;
						case 9:
													return 5.0/6;
						case 10:
													return 0.9;
						case 11:
													return 11.0/12;
						case 12:
													return 139.0/144;
						case 13:
													return 1;
					// Any other index, such as -1 when nothing is selected, throws.
					default:	throw new Exception(Errors.INTERNAL_ERROR);
				}
			}
		}

		/// <summary>
		/// Clears the displayed code and preview and disables the option, print and save controls.
		/// With reset true it also sets every input back to its default (type 1, point of sale 1,
		/// expiry vencDef) and deletes the stored code, so the next start shows no code.
		/// </summary>
		internal static void LimpiarCodigo(bool reset)
		{
			// Guards the programmatic control changes below; the method leaves noEventos false on
			// return, whatever it was on entry.
			Rutinas.noEventos=true;
			if (reset)
			{
				Rutinas.barras.Limpiar(Rutinas.vencDef,1,1);
				form.vencimiento.Value= Rutinas.vencDef;
				form.tipoComprobante.Value=1;
				form.comprobantes.SelectedIndex=0x01;
				form.puntoDeVenta.Value=1;
				form.CAI.Text=Others.Empty;
				form.CUIT.Text=Others.Empty;

				if (Rutinas.key!=null)
					Registry.DeleteValue(Rutinas.key,Literales.KEY_CODIGO);

			}
			form.textoCodigo.Text= Literales.NO_CODIGO;
			form.vistaPreliminar.Text=Literales.NO_IMAGEN;
			// Toggled only when currently enabled, so repeated calls change nothing.
			if (form.grupoOpciones.Enabled==true)
			{
				form.grupoOpciones.Enabled=false;
				form.grupoImprimir.Enabled=false;
				form.guardarImagen.Enabled=false;
				form.imagenPantalla.Visible=false;
			}
			Rutinas.noEventos=false;
		}

		/// <summary>
		/// Throws unless barras holds a valid code, so call it only after a Changed result or a
		/// confirmed load. With cambioCodigo true it stores the code and copies each field of
		/// barras back into the controls; callers set noEventos first so those writes do not
		/// re-enter the handlers. It then regenerates the preview and refreshes the size text.
		/// </summary>
		private unsafe static void Redibujar(bool cambioCodigo)
		{
			if (!barras.Valido)
				throw new Exception(Errors.INTERNAL_ERROR);

			string codigo;
			int ent;

			if (cambioCodigo)
			{
				codigo=barras.ObtenerCodigo(null,true);

				if (key!=null)
					Registry.WriteValue(key,Literales.KEY_CODIGO,codigo);

				form.textoCodigo.Text=codigo;
				form.CUIT.Text=barras.CUIT;
				form.CAI.Text=barras.CAI;

				ent=barras.PV;
				form.puntoDeVenta.Value=ent;
				ent=barras.TC;
				form.tipoComprobante.Value=ent;
				// Same list sync as CambioTipoComprobante: a listed type selects its entry, and
				// any other type selects index 0.
				if ((ent=ArrComp.IndexOf(predefinidos,ent,false))!=-1)
					form.comprobantes.SelectedIndex=ent;
				else
					form.comprobantes.SelectedIndex=0;
				form.vencimiento.Value=barras.Vencimiento;
			}
			if (form.grupoOpciones.Enabled==false)
			{
				form.grupoOpciones.Enabled=true;
				form.grupoImprimir.Enabled=true;
				form.guardarImagen.Enabled=true;
			}

			// The old image is kept so it can be disposed only after the PictureBox holds the new
			// one.
			Image bmp=form.imagenPantalla.Image;
			double d=PropTexto;
			// sizeTotal is a static field, so it must be pinned before its address is passed;
			// GenerarImagen fills it.
			fixed (Size* ptrTotal = &sizeTotal)
			{
				// The vertical margin equals the horizontal one only when mVert is checked.
				// Alignment is passed only when the text proportion is below the Justificado value
				// 139/144; otherwise 0 is passed.
				form.imagenPantalla.Image =
							barras.GenerarImagen(

									Rutinas.ancho,
									Rutinas.alto,
									Rutinas.margen,

									(Rutinas.margen!=0 && Rutinas.form.mVert.Checked==true)?
											Rutinas.margen:0,
							
									d,
									(d<0.9652777777777778)?
											Rutinas.align:0,
							
									fontName,
									fontStyle,
									actualBrush,
							
									form.imagenPantalla.Width,
									form.imagenPantalla.Height,
									0f,0f,false,

									form.fBlanco.Checked,
									Rutinas.form.cbNegro.Checked,
									Rutinas.ancho *2,
									form,
									ptrTotal

							);
			}

			if (form.imagenPantalla.Visible==false)
				form.imagenPantalla.Visible=true;
			if (bmp!=null)
				bmp.Dispose();
			TextoPreview();
		}

		/// <summary>
		/// Fills slots 1, 3, 5 and 7 of the header array with the pixel width, pixel height, print
		/// width and printed height, then joins the array. The printed height keeps the image
		/// aspect ratio: 1152 x 144 at 100 mm gives 100/1152*144 = 12.5, which Convert.ToInt32
		/// rounds to the even value 12.
		/// </summary>
		private static void TextoPreview()
		{
			string []valor=Literales.ENCABEZADO_PREVIEW;
			valor[1]=sizeTotal.Width.ToString();
			valor[3]=sizeTotal.Height.ToString();
			valor[5]=Rutinas.anchoPrint.ToString(Texts.CulInfoCurrent);
			valor[7]=Convert.ToInt32(((double)Rutinas.anchoPrint/sizeTotal.Width)*sizeTotal.Height).ToString();
			form.vistaPreliminar.Text=String.Concat(valor);
		}

		/// <summary>
		/// Creates the shared print document once and hooks Impresion to it; does nothing if it
		/// already exists. Setting doc to null after a failure makes the next call build a fresh
		/// one.
		/// </summary>
		private static void testDocument()
		{
			if (doc!=null)
				return;
			doc= new PrintDocument();
			doc.DocumentName= Literales.DOC_NAME;
			doc.PrintPage +=new PrintPageEventHandler(Rutinas.Impresion);
		}

		// EVENTOS

		private static void CambioComprobantes(object sender, System.EventArgs e)
		{
			// Maps the list choice to a type number, with the "not predefined" entry setting 99;
			// noEventos stops CambioTipoComprobante from mapping it back.
			if (Rutinas.noEventos==false)
			{
				Rutinas.noEventos=true;
				int respuesta= form.comprobantes.SelectedIndex;

				if (respuesta==0)
					form.tipoComprobante.Value=99;
				else
					form.tipoComprobante.Value=predefinidos[respuesta];
				Rutinas.noEventos=false;
			}
		}

		private static void CambioTipoComprobante(object sender, System.EventArgs e)
		{
			// Ignores values outside 1..99; any other value selects the matching list entry, or
			// index 0 when it has none.
			if (Rutinas.noEventos==true)
				return;
			int respuesta=Convert.ToInt32(form.tipoComprobante.Value);
			if (respuesta<=0 || respuesta>=100)
				return;
			Rutinas.noEventos=true;
			respuesta=ArrComp.IndexOf(predefinidos,
			  Convert.ToInt32(form.tipoComprobante.Value),false);
			if (respuesta!=-1)
				form.comprobantes.SelectedIndex=respuesta;
			else
				form.comprobantes.SelectedIndex=0;		
			Rutinas.noEventos=false;
		}

		/// <summary>
		/// Runs on Validated of both the list and the number box. An unchanged value returns before
		/// any validation, and only a Changed result from SetearTC redraws.
		/// </summary>
		private static void TC(object sender, System.EventArgs e)
		{
			if (Rutinas.noEventos==true)
				return;

			int num=(int) form.tipoComprobante.Value;
			if (barras.TC==num)
				return;

			if (barras.SetearTC(num)==ValidateResult.Changed)
			{
				Rutinas.noEventos=true;
				Redibujar(true);
				Rutinas.noEventos=false;
			}
		}

		/// <summary>
		/// Returns early when the value already equals barras.PV; only a Changed result redraws and
		/// resyncs the controls under noEventos.
		/// </summary>
		private static void PV(object sender, System.EventArgs e)
		{
			int num=Convert.ToInt32(form.puntoDeVenta.Value);
			if (barras.PV==num)
				return;

			if (barras.SetearPV(num)==ValidateResult.Changed)
			{
				Rutinas.noEventos=true;
				Rutinas.Redibujar(true);
				Rutinas.noEventos=false;
			}
		}

		/// <summary>
		/// Same pattern for the expiry date: an equal date is ignored, and only a Changed result
		/// redraws.
		/// </summary>
		private static void Vencimiento(object sender, System.EventArgs e)
		{
			DateTime nuevoV=form.vencimiento.Value;
			if (barras.Vencimiento==nuevoV)
				return;

			if (barras.SetearVencimiento(nuevoV)==ValidateResult.Changed)
			{
				Rutinas.noEventos=true;
				Rutinas.Redibujar(true);
				Rutinas.noEventos=false;
			}
		}

		/// <summary>
		/// Validates the typed taxpayer ID through SetearCuit. Format errors blank the box; unknown
		/// IDs or bad check digits show a message and return focus to the box. Every failure clears
		/// the display without resetting the other fields. NoChanged puts the stored text back when
		/// the code is valid.
		/// </summary>
		private static void CUIT(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;

			string cuit=form.CUIT.Text;
			string valor=barras.CUIT;

			// Text already equal to the value in barras needs no validation.
			if (TxtComp.Equal(valor,cuit,false))
				return;
			noEventos=true;

			switch (barras.SetearCuit(cuit))
			{
				case ValidateResult.FormatError:
					form.CUIT.Text=LorviTro.Lit.Others.Empty;
					LimpiarCodigo(false);
					break;
				case ValidateResult.ItemNotFound:
					Boxs.ShowNoValidation(form,RutLiterales.CUIT_NO_VALIDO);
					form.CUIT.Focus();
					LimpiarCodigo(false);
					break;
				case ValidateResult.ChecksumError:
					Boxs.ShowNoValidation(form,RutLiterales.CUIT_NO_CHECKSUM);
					form.CUIT.Focus();
					LimpiarCodigo(false);
					break;
				case ValidateResult.NoChanged:
					if (barras.Valido)
						form.CUIT.Text=valor;
					break;
				case ValidateResult.Changed:
					Redibujar(true);
					break;
				default:
					LimpiarCodigo(false);
					break;
			}
			noEventos=false;
		}

		/// <summary>
		/// Same flow for the authorization code, without a checksum case; any result not listed
		/// clears the display.
		/// </summary>
		private static void CAI(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;

			string cai=form.CAI.Text;
			string valor=barras.CAI;

			if (TxtComp.Equal(valor,cai,false))
				return;
			noEventos=true;

			switch (barras.SetearCai(cai))
			{
				case ValidateResult.FormatError:
					form.CAI.Text=LorviTro.Lit.Others.Empty; 
					LimpiarCodigo(false);
					break;
				case ValidateResult.ItemNotFound:
					Boxs.ShowNoValidation(form,RutLiterales.CAI_NO_VALIDO);
					form.CAI.Focus();
					LimpiarCodigo(false);
					break;
				case ValidateResult.NoChanged:
					if (barras.Valido)
						form.CAI.Text=valor;
					break;
				case ValidateResult.Changed:
					Redibujar(true);
					break;
				default:
					LimpiarCodigo(false);
					break;
			}
			noEventos=false;
		}

		/// <summary>
		/// Handles a whole code typed into textoCodigo. A format error only restores the last valid
		/// code, or the placeholder. An unknown code or a failed checksum resets all fields and
		/// deletes the stored code through LimpiarCodigo(true). Changed splits the code into the
		/// other fields through Redibujar(true).
		/// </summary>
		private static void Codigo(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;

			string nuevoC=form.textoCodigo.Text;
			// Compares against the formatted code, so matching text skips validation.
			if (TxtComp.Equal(barras.ObtenerCodigo(null,true),nuevoC,false))
				return;
			noEventos=true;
			switch (barras.Setear(nuevoC))
			{
				case ValidateResult.FormatError:
					if (barras.Valido)
						form.textoCodigo.Text=barras.ObtenerCodigo(null,true);
					else
						form.textoCodigo.Text= Literales.NO_CODIGO;
					break;
				case ValidateResult.ItemNotFound:
					Boxs.ShowNoValidation(form,RutLiterales.CODIGO_NO_VALIDO);
					LimpiarCodigo(true);
					break;
				case ValidateResult.ChecksumError:
					Boxs.ShowNoValidation(form,RutLiterales.CODIGO_NO_CHECKSUM);
					LimpiarCodigo(true);
					break;
				case ValidateResult.NoChanged:
					form.textoCodigo.Text=barras.ObtenerCodigo(null,true);
					break;
				case ValidateResult.Changed:
					Redibujar(true);
					break;
				default:
					LimpiarCodigo(true);
					break;
			}
			noEventos=false;
		}

		/// <summary>
		/// Switching radio buttons fires CheckedChanged on both the button being unchecked and the
		/// one being checked; comparing with align gives one registry write and one redraw per
		/// change.
		/// </summary>
		private static void Alineacion(object sender, System.EventArgs e)
		{
			if (Rutinas.form.Cen.Checked)
			{
				if (Rutinas.align != 0)
				{
					Rutinas.align = 0;
					if (key!=null)
						Registry.WriteValue(key,Literales.KEY_ALINEAR,Rutinas.align);
					Rutinas.Redibujar(false);
					return;
				}
			}
			else if (Rutinas.form.Izq.Checked)
			{
				if (Rutinas.align!=-1)
				{
					Rutinas.align=-1;
					if (key!=null)
						Registry.WriteValue(key,Literales.KEY_ALINEAR,Rutinas.align);
					Rutinas.Redibujar(false);
					return;
				}
			}
			else if (Rutinas.align!=1)
			{
				Rutinas.align=1;
				if (key!=null)
					Registry.WriteValue(key,Literales.KEY_ALINEAR,Rutinas.align);
				Rutinas.Redibujar(false);
			}
		}

		/// <summary>
		/// The sample background shows white or transparent; the setting is persisted and the
		/// preview redrawn.
		/// </summary>
		private static void FondoBlanco(object sender, System.EventArgs e)
		{
			Rutinas.form.muestra.BackColor =(Rutinas.form.fBlanco.Checked==true?
				ImgUtil.White:ImgUtil.Transparent);
			if (key!=null)
				Registry.WriteValue(key,Literales.KEY_FONDO_BLANCO,Rutinas.form.fBlanco.Checked);
			Rutinas.Redibujar(false);
		}

		private static void CbNegro(object sender, System.EventArgs e)
		{
			// The color picker stays usable unless the bars are black and no text is shown, when
			// nothing would use the color.
			Rutinas.form.selColor.Enabled=!
				(Rutinas.form.cbNegro.Checked==true&& Rutinas.form.incluirTexto.SelectedIndex==0);
			if (key!=null)
				Registry.WriteValue(key,Literales.KEY_CB_NEGRO,Rutinas.form.cbNegro.Checked);
			// Redraws only when the brush is not plain black; with a black brush the preview would
			// not change.
			if (Rutinas.actualBrush.Color.ToArgb()!=NEGRO_OPACO)
				Rutinas.Redibujar(false);
		}

		private static void MVertical(object sender, System.EventArgs e)
		{
			if (key!=null)
				Registry.WriteValue(key,Literales.KEY_MARGEN_VERTICAL,Rutinas.form.mVert.Checked);
			Rutinas.Redibujar(false);
		}

		/// <summary>
		/// Index 0 hides the text, so font and alignment are disabled and the color picker is
		/// needed only when the bars are not black. Alignment also stays off for 12 and 13, where
		/// the text spans the full width.
		/// </summary>
		private static void IncluirTexto(object sender, System.EventArgs e)
		{
			int val=Rutinas.form.incluirTexto.SelectedIndex;
			if (key!=null)
				Registry.WriteValue(key,Literales.KEY_INCLUIR_TEXTO,val);

			if (val!=0)
			{
				Rutinas.form.grupoAlinear.Enabled=(val<12);
				Rutinas.form.selFuente.Enabled=true;
				Rutinas.form.selColor.Enabled=true;
			}
			else
			{
				Rutinas.form.grupoAlinear.Enabled=false;
				Rutinas.form.selFuente.Enabled=false;
				Rutinas.form.selColor.Enabled=!Rutinas.form.cbNegro.Checked;
			}
			Rutinas.Redibujar(false);
		}

		/// <summary>
		/// Runs after the dimension handlers on Validated; it stores all three values together and
		/// redraws once.
		/// </summary>
		private static void FinDims(object sender, System.EventArgs e)
		{
			if (key!=null)
			{
				Registry.WriteValue(key,Literales.KEY_MARGEN,Rutinas.margen);
				Registry.WriteValue(key,Literales.KEY_ALTO_CB,Rutinas.alto);
				Registry.WriteValue(key,Literales.KEY_ANCHO_CB,Rutinas.ancho);
			}
			// Mono validates every child, disabled ones too, when the form closes.
			if (barras.Valido)
				Rutinas.Redibujar(false);
		}

		/// <summary>
		/// Runs on both ValueChanged and Validated and ignores widths that are unchanged or out of
		/// range. The height and any non-zero margin are scaled by the width ratio: going from 1152
		/// to 2304 gives prop 2, so a height of 144 becomes about 288, clamped to 10..new width,
		/// and the margin is capped at 4999. The redraw happens in FinDims.
		/// </summary>
		private static void CambioAncho(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;
			int nAncho=(int) Rutinas.form.cbAncho.Value;
			if (nAncho==ancho)
				return;
			if (nAncho<288 || nAncho>9792)
				return;

			noEventos=true;

			double prop=(double) nAncho/ancho;

			ancho=nAncho;
			alto=Calc.Scale(alto,prop,true,true);
			if (alto>nAncho)
				alto=nAncho;
			else if (alto<10)
				alto=10;
			// Maximum is set first so the new height is inside the allowed range when it is
			// assigned.
			form.cbAlto.Maximum=nAncho;
			form.cbAlto.Value=alto;

			if (margen != 0)
			{
				margen=Calc.Scale(margen,prop,true,true);
				if (margen>4999)
					margen=4999;
				form.margen.Value=margen;
			}
			
			noEventos=false;
		}

		/// <summary>
		/// Records only a height within 10..ancho; other values are ignored.
		/// </summary>
		private static void CambioAlto(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;
			int nAlto=(int) form.cbAlto.Value;
			if (nAlto<=9 || nAlto> ancho)
				return;
			alto=nAlto;
		}

		/// <summary>
		/// Records the margin and keeps the vertical-margin option enabled only while the margin is
		/// non-zero.
		/// </summary>
		private static void CambioMargen(object sender, System.EventArgs e)
		{
			if (noEventos)
				return;
			int nMarg=(int) form.margen.Value;
			if (nMarg==margen || margen>4999)
				return;
			if (form.mVert.Enabled != (nMarg!=0))
				form.mVert.Enabled = (nMarg!=0);
			margen=nMarg;
		}

		/// <summary>
		/// Shows a solid-color dialog. A new choice is forced opaque, persisted and applied to the
		/// shared brush and the sample. Picking black also checks cbNegro, which fires CbNegro.
		/// </summary>
		internal static void SelColor()
		{
			ColorDialog dialog= new ColorDialog();
			dialog.AllowFullOpen=true;
			dialog.AnyColor=true;
			dialog.Color=Rutinas.actualBrush.Color;
			dialog.FullOpen=false;
			dialog.ShowHelp=false;
			dialog.SolidColorOnly=true;
			
			if (dialog.ShowDialog(form)==System.Windows.Forms.DialogResult.OK)
			{
				// ORing with ALFA_OPACO makes the comparison against NEGRO_OPACO exact for any
				// black the dialog returns.
				int result=dialog.Color.ToArgb() | ALFA_OPACO;

				if (actualBrush.Color.ToArgb()!=result)
				{
					if (key!=null)
						Registry.WriteValue(key,Literales.KEY_COLOR, result);
					if (result == NEGRO_OPACO)
					{
						actualBrush.Color=ImgUtil.Black;
						if (!form.cbNegro.Checked)
							form.cbNegro.Checked=true;
					}
					else
						actualBrush.Color= Color.FromArgb(result);
					form.muestra.ForeColor= actualBrush.Color;
					Redibujar(false);
				}				
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Stores the print width in tenths (100.0 becomes 1000), matching how the constructor
		/// reads it back; only the size text changes, with no redraw.
		/// </summary>
		private static void ImprimirAncho(object sender, System.EventArgs e)
		{
			float num= (float) form.imprimirAncho.Value;
			if (num==anchoPrint)
				return;
			anchoPrint=num;
			if (key!=null)
				Registry.WriteValue(key,Literales.KEY_ANCHO_PAGINA,
					Decimal.ToInt32(Decimal.Multiply(form.imprimirAncho.Value,10)));
			TextoPreview();
		}
		
		/// <summary>
		/// The dialog is fixed at 12 pt (MinSize equals MaxSize), so only face and style are
		/// chosen; the sample uses 8.25 pt, and the name and style are persisted.
		/// </summary>
		internal static void SelFuente()
		{
			FontDialog dialog= new FontDialog();
			dialog.AllowVerticalFonts=false;
			dialog.Font= ImgUtil.GetFont(fontName,ImgLiterals.ARIAL,12,fontStyle
											,GraphicsUnit.Point);
			dialog.FontMustExist=true;
			dialog.MaxSize= 12;
			dialog.MinSize= 12;
			dialog.ShowColor=false;
			dialog.ShowEffects=false;
			dialog.ShowHelp=false;

			if (dialog.ShowDialog(form)==System.Windows.Forms.DialogResult.OK)
			{
				if (fontName!=dialog.Font.Name || fontStyle!=dialog.Font.Style)
				{
					fontName=dialog.Font.Name;
					fontStyle=dialog.Font.Style;
					form.muestra.Font= ImgUtil.GetFont(fontName,null,8.25f,fontStyle
															,GraphicsUnit.Point);
					form.muestra.Text= fontName;
					if (key!=null)
					{
						Registry.WriteValue(key,Literales.KEY_FUENTE,fontName);
						Registry.WriteValue(key,Literales.KEY_ESTILO_FUENTE,(int) fontStyle);
					}
			
					Redibujar(false);
				}
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Shows the about box first; its return value becomes DummyReg and, together with the
		/// decremented negativo, decides whether printing goes on. Exceptions from the dialog or
		/// the print job show an error and drop doc, so testDocument rebuilds it.
		/// </summary>
		internal static void Imprimir()
		{
			DummyReg=AcercaDe.MostrarAcercaDe(form,false,true,DummyReg>>1,Literales.FORM_TITULO,null);

			if (barras.Valido==false || (((DummyReg & --negativo)<ImgUtil.Black.R)))
				return;

			testDocument();

			PrintDialog dialog = new PrintDialog();
			dialog.AllowSomePages=false;
			dialog.AllowSelection=false;
			dialog.Document=doc;
			try
			{
				if (dialog.ShowDialog(form)==DialogResult.OK)
					doc.Print();
			}
			catch(Exception ex)
			{
				Boxs.ShowError(form,
					Literales.ERROR_IMPRESION + ex.Message,
					Literales.ERROR_IMPRESION_TITULO);
				doc.Dispose();
				doc = null;
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Page setup edits doc.DefaultPageSettings, which Impresion reads on the next print or
		/// preview.
		/// </summary>
		internal static void AjustarPagina()
		{
			DummyReg=AcercaDe.MostrarAcercaDe(form,false,true,DummyReg>>1,Literales.FORM_TITULO,null);
			if (barras.Valido==false || (((DummyReg & --negativo)<ImgUtil.Black.R)))
				return;
	
			testDocument();

			PageSetupDialog dialog= new PageSetupDialog();
			dialog.AllowPaper=true;
			dialog.AllowMargins=true;
			dialog.AllowOrientation=true;
			dialog.AllowPrinter=true;
			dialog.Document=doc;

			Margins oldM= doc.DefaultPageSettings.Margins;
			// In metric regions the margins are converted from display units (hundredths of an
			// inch) to tenths of a millimetre before the dialog reads them; the saved copy
			// restores the original margins when the dialog is cancelled.
			if (RegionInfo.CurrentRegion.IsMetric==true)
				doc.DefaultPageSettings.Margins=PrinterUnitConvert.Convert(oldM,PrinterUnit.Display,PrinterUnit.TenthsOfAMillimeter);
			try
			{
				if (dialog.ShowDialog(form)!= DialogResult.OK)
					doc.DefaultPageSettings.Margins=oldM;
			}
			catch(Exception ex)
			{
				Boxs.ShowError(form,
					Literales.ERROR_AJUSTE_PAGINA + ex.Message,
					Literales.ERROR_IMPRESION_TITULO);
				doc.Dispose();
				doc = null;
			}
			dialog.Dispose();
		}

		/// <summary>
		/// The preview renders through the same doc and therefore through Impresion.
		/// </summary>
		internal static void VistaPreliminar()
		{
			DummyReg=AcercaDe.MostrarAcercaDe(form,false,true,DummyReg>>1,Literales.FORM_TITULO,null);
			if (barras.Valido==false || (((DummyReg & --negativo)<ImgUtil.Black.R)))
				return;
	
			testDocument();

			PrintPreviewDialog dialog = new PrintPreviewDialog();
			dialog.UseAntiAlias=true;
			dialog.Document=doc;
			try
			{
				dialog.ShowDialog(form);
			}
			catch(Exception ex)
			{
				Boxs.ShowError(form,
					Literales.ERROR_PREVIEW + ex.Message,
					Literales.ERROR_IMPRESION_TITULO);
				doc.Dispose();
				doc = null;
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Prints one page: a centered title, six label-value lines (CUIT, CAI, point of sale,
		/// type, expiry, code) and then the barcode image. The same gate as the callers is repeated
		/// here, since the print job calls this handler directly.
		/// </summary>
		private unsafe static void Impresion (object sender, PrintPageEventArgs ev)
		{
			DummyReg=AcercaDe.MostrarAcercaDe(form,false,true,DummyReg>>1,Literales.FORM_TITULO,null);

			if ((((DummyReg & --negativo)<ImgUtil.Black.R)))
				return;
			PageSettings page =ev.PageSettings;
			Graphics g=ev.Graphics;
			// Works in points, while page margins and bounds arrive in hundredths of an inch; that
			// is why the 0.72 factors appear (72 points per inch divided by 100).
			g.PageUnit=GraphicsUnit.Point;

			int mIz=page.Margins.Left;
			int hGral=page.Bounds.Width-(page.Margins.Right+mIz);
			int mSu=page.Margins.Top;
			int xDpi=Convert.ToInt32(g.DpiX);

			// Printable width in device pixels: hundredths of an inch times dpi / 100, so 650 at
			// 600 dpi gives 3900.
			int hGi=(int) ((hGral*xDpi)/100);

			float hi=mIz*0.72f;
			float wi=hGral*0.72f;
			float y=mSu*0.72f;

			//Ancho asignado a las figuras
			int wImg=Convert.ToInt32((anchoPrint/25.4f) * g.DpiX);

			float pos;

			// wImg is anchoPrint millimetres in device pixels (100 mm at 600 dpi ≈ 2362). When it
			// is narrower than the printable width it is centered by half the spare pixels,
			// converted to points; otherwise it is shrunk to the full width and left-aligned.
			if (wImg<hGi)
				pos=hi+(((hGi-wImg)>>1)*72f/g.DpiX);
			else
			{
				wImg=hGi;
				pos=hi;
			}

			// Provisional font size, rescaled below so that the longest line fits.
			float posV=wi/90;

			StringFormat formato= new StringFormat();

			string codigo= barras.Codigo;

			Font fuenteMedida=ImgUtil.GetFont(ImgLiterals.COURIER_NEW,ImgLiterals.ARIAL,posV,FontStyle.Bold,GraphicsUnit.Point);

			// Measures the label column and the code followed by " |". ini becomes the x position
			// where values start, proportional to the label width, and posV is scaled so that
			// label plus code span exactly wi points.
			float ini=   ImgUtil.MeasureStringWidth(g, Literales.PRINT_CADENA_MEDIDA,fuenteMedida,formato);
			float ini_f= ImgUtil.MeasureStringWidth(g, codigo+" |",fuenteMedida,formato)+ini;
			fuenteMedida.Dispose();
			ini= (ini/ini_f)*wi+hi;
			posV*=wi/ini_f;

			// Prints with the user brush only when it is opaque black; otherwise a new black brush
			// is used.
			SolidBrush pincelNegro= actualBrush.Color.ToArgb()==NEGRO_OPACO?
				actualBrush:new SolidBrush(ImgUtil.Black); 
			// The title uses 1.5 times the body size, is centered across the printable width and
			// is followed by a blank line.
			Font fuenteNegrita=ImgUtil.GetFont(ImgLiterals.ARIAL,ImgLiterals.COURIER_NEW,(posV*1.5f),FontStyle.Bold,GraphicsUnit.Point);
			StringFormat deCentre= new StringFormat(formato);
			deCentre.Alignment= StringAlignment.Center;

			float altoLinea= fuenteNegrita.Height;
			g.DrawString(Literales.PRINT_TITULO,fuenteNegrita,pincelNegro,new RectangleF(hi,y,wi,altoLinea),deCentre);
			y+= altoLinea+altoLinea;

			deCentre.Dispose();
			fuenteNegrita.Dispose();

			fuenteNegrita= ImgUtil.GetFont(ImgLiterals.COURIER_NEW,ImgLiterals.ARIAL,posV,FontStyle.Bold,GraphicsUnit.Point);
			Font fuenteNormal = ImgUtil.GetFont(ImgLiterals.COURIER_NEW,ImgLiterals.ARIAL,posV,FontStyle.Regular,GraphicsUnit.Point);
			altoLinea= fuenteNormal.Height;

			g.DrawString(Literales.PRINT_CUIT,fuenteNormal, pincelNegro, hi,y, formato);
			g.DrawString(barras.CUIT,fuenteNegrita, pincelNegro, ini, y, formato);
			
			y+=altoLinea;
			g.DrawString(Literales.PRINT_CAI,fuenteNormal, pincelNegro, hi, y, formato);
			g.DrawString(barras.CAI,fuenteNegrita, pincelNegro, ini, y, formato);

			y+=altoLinea;
			g.DrawString(Literales.PRINT_PV,fuenteNormal, pincelNegro, hi, y, formato);
			g.DrawString(barras.PV.ToString(),fuenteNegrita, pincelNegro, ini, y, formato);

			y+=altoLinea;
			g.DrawString(Literales.PRINT_TC,fuenteNormal, pincelNegro, hi, y, formato);
			g.DrawString(barras.TC.ToString(),fuenteNegrita, pincelNegro, ini, y, formato);

			y+=altoLinea;
			g.DrawString(Literales.PRINT_VENCIMIENTO,fuenteNormal, pincelNegro, hi,y, formato);
			g.DrawString(barras.Vencimiento.ToLongDateString(),fuenteNegrita, pincelNegro, ini, y, formato);

			y+=altoLinea;
			g.DrawString(Literales.PRINT_CB,fuenteNormal, pincelNegro, hi, y, formato);
			g.DrawString(codigo,fuenteNegrita, pincelNegro, ini, y, formato);

			y+=altoLinea+altoLinea;
			g.DrawString(Literales.PRINT_MUESTRA,fuenteNegrita, pincelNegro, hi, y, formato);
			y+=altoLinea;

			// With mVert checked, adds the top margin as it would appear in the image:
			// margen/ancho of wImg pixels, converted to points with DpiY.
			if (form.mVert.Checked)
				y+=((float) margen/ancho)*wImg/g.DpiY*72;

			double propT = PropTexto;
			// Margins are passed as 0 because the horizontal margin is dropped on paper and the
			// vertical one was already added to y; the image is sized to wImg at the printer's
			// resolution.
			Bitmap img = barras.GenerarImagen(
				ancho,
				alto,
				0,
				0,
				propT,
				(propT<0.9652777777777778)? align: 0,
				fontName,
				fontStyle,
				pincelNegro,
				wImg,0,
				g.DpiX,
				g.DpiY,				
				false,
				true,
				form.cbNegro.Checked,
				ancho / 2,
				form,
				null
				);
								
			g.DrawImage(img,pos,y);
			// Everything fits on a single page.
			ev.HasMorePages=false;
			img.Dispose();
			fuenteNormal.Dispose();
			fuenteNegrita.Dispose();
			formato.Dispose();
			if (pincelNegro!=actualBrush)
				pincelNegro.Dispose();
		}

		/// <summary>
		/// Saves the barcode at 300 dpi. With a white background any of the listed formats is
		/// offered; without it only PNG is offered, since it keeps transparency. The last saved
		/// path seeds the dialog and is updated only after a successful save.
		/// </summary>
		internal unsafe static void GuardarImagen()
		{
			DummyReg=AcercaDe.MostrarAcercaDe(form,false,true,DummyReg>>1,Literales.FORM_TITULO,null);

			if (barras.Valido==false || (((DummyReg & --negativo)<ImgUtil.Black.R)))
				return;

			bool fondoBlanco= form.fBlanco.Checked;
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.AddExtension=true;
			dialog.CheckFileExists=false;
			dialog.CheckPathExists=true;
			dialog.CreatePrompt=false;
			dialog.DereferenceLinks=true;
			dialog.OverwritePrompt=true;
			dialog.Title= Literales.TITULO_DIALOGO_FILE;
			dialog.ValidateNames=true;
			dialog.Filter = fondoBlanco?
						Literales.FILTRO_EXT:Literales.FILTRO_EXT_PNG;

			string valor,dir,file;
			// Rebuilds the dialog's starting folder and file name from the last save; an empty
			// folder falls back to My Pictures.
			if (archivoImagen.Length!=0)
			{
				dir= Path.GetDirectoryName(archivoImagen);
				file= Path.GetFileNameWithoutExtension(archivoImagen);
				if (dir.Length==0)
					dir=System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
				if (file.Length!=0)
				{
					// Avoids a doubled separator when the folder already ends with one.
					if (dir[dir.Length-1]=='\\')
                                            file=dir+file;
					else
                                            file=dir + Others.DirectorySlash + file;
				}
                                else
                                    file=Literales.FILE_NOMBRE_BASE;
                                
				dialog.InitialDirectory=dir;
				dialog.FileName=file;				

				if (fondoBlanco==false)
					valor="PNG";
				else
				{
					// Path.GetExtension includes the dot, so ".jpeg" yields "JPE" and ".tif"
					// yields "TIF"; an extension of three characters or fewer, dot included, stays
					// as it is and falls to the PNG default.
					valor=Path.GetExtension(archivoImagen);
					if (valor.Length>3)
						valor=valor.Substring(1, 3).ToUpperInvariant();
				}

				// Filter index 1..5 is chosen for PNG, TIF, GIF, BMP/DIB and JPEG; unknown
				// extensions choose PNG.
				switch (valor)
				{
					case "PNG":
						dialog.FilterIndex=1;
						break;
					case "TIF":
						dialog.FilterIndex=2;
						break;
					case "GIF":
						dialog.FilterIndex=3;
						break;
					case "BMP":
					case "DIB":
						dialog.FilterIndex=4;
						break;
					case "JPG":
					case "JPE":
					case "JFI":
						dialog.FilterIndex=5;
						break;
					default:
						dialog.FilterIndex=1;
						valor="PNG";
						break;
				}
				dialog.DefaultExt=valor.ToLowerInvariant();
			}
			else
			{
				// With no previous save, the dialog starts in My Pictures with a PNG default.
				dialog.InitialDirectory=System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
				dialog.FileName=Literales.FILE_NOMBRE_BASE;
				dialog.DefaultExt="png";
				dialog.FilterIndex=1;
			}

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				if (dialog.FileName.Length!=0)
				{
					valor=dialog.FileName;
					// Same three-letter uppercase extension as above, used here to pick the
					// ImageFormat.
					file= Path.GetExtension(valor);
					if (file.Length>3)
						file=file.Substring(1,3).ToUpperInvariant();

					double d= PropTexto;
					Bitmap img;
					ImageFormat tipo;


					if (fondoBlanco==true)
					{
						switch (file)
						{
							case "TIF":
								tipo = ImageFormat.Tiff;
								break;
							case "PNG":
								tipo = ImageFormat.Png;
								break;
							case "GIF":
								tipo = ImageFormat.Gif;
								break;
							case "BMP":
							case "DIB":
								tipo = ImageFormat.Bmp;
								break;
							case "JPG":
							case "JPE":
							case "JFI":
								tipo = ImageFormat.Jpeg;
								break;
							// Unknown extensions are saved as PNG with ".png" appended, or "png"
							// when the name ends with a dot.
							default:
								tipo = ImageFormat.Png;
								valor+=(valor[valor.Length-1]=='.')?"png":".png";
								break;
						}

						// Rendered at 300 x 300 dpi with the same margins, text and alignment as
						// the preview.
						img=barras.GenerarImagen(
							Rutinas.ancho,
							Rutinas.alto,
							Rutinas.margen,
							(Rutinas.margen!=0 && Rutinas.form.mVert.Checked==true)?
								Rutinas.margen:0,

							d,
							(d<0.9652777777777778)?
								Rutinas.align:0,

							fontName,
							fontStyle,
							actualBrush,

							0, 0, // Original Size
							300,
							300,
							false,
							true,
							Rutinas.form.cbNegro.Checked,
							Rutinas.ancho /2,
							form,
							null
							);
					}
					else
					{
						// Output without a white background is always PNG; any other extension
						// gets ".png" appended.
						if (file!="PNG")
							valor+=(valor[valor.Length-1]=='.')?"png":".png"; 
						tipo=ImageFormat.Png;

						img = barras.GenerarImagen(
							Rutinas.ancho,
							Rutinas.alto,
							Rutinas.margen,
							(Rutinas.margen!=0 && Rutinas.form.mVert.Checked==true)?
								Rutinas.margen:0,

							d,
							(d<0.9652777777777778)?
								Rutinas.align:0,

							fontName,
							fontStyle,
							actualBrush,

							0, 0, // Original size
							300,
							300,
							true,
							false,
							Rutinas.form.cbNegro.Checked,
							Rutinas.ancho /2,
							form,
							null
							);
					}

					// Only a save that did not throw updates archivoImagen and the registry; the
					// bitmap is disposed either way.
					bool seGrabo= false;
					try
					{
						img.Save(valor,tipo);
						seGrabo=true;
					}
					catch (Exception ex)
					{
						Boxs.ShowError(form,
							Literales.ERROR_FILE + ex.Message,
							Literales.TITULO_ERROR_FILE);
					}

					img.Dispose();
					if (seGrabo==true)
					{
						Rutinas.archivoImagen= valor;
						if (key!=null)
							Registry.WriteValue(key,Literales.KEY_ARCHIVO_IMAGEN,valor);
					}
				}
			}
			dialog.Dispose();
		}
	}
}
