/*
 * Holds the fixed texts the program shows, prints and stores: error messages, save-dialog filters,
 * printed labels, a preview header template, the registry location and value names for saved
 * settings, and the window titles. Tips is the one piece of behaviour. It takes the main form and
 * a ToolTip, assigns a help text to each control, and hands the form on to the about dialog,
 * returning that dialog's result. ToolTipChilds walks a control's subtree so composite controls
 * show their tip wherever the pointer rests.
 */
using System.Windows.Forms;
using LorviTro.com.Controles;
using LorviTro.Uti;

namespace BarcodeVoucher {
	/// <summary>
	/// Static-only holder; every member is static and the private constructor below means the class
	/// is never instantiated.
	/// </summary>
	internal sealed class Literales {
		#region Variables/Constantes internas

		/// <summary>
		/// These error strings end with a colon and a line break, so any text concatenated after
		/// them starts on its own line beneath the heading sentence.
		/// </summary>
		internal static readonly string ERROR_IMPRESION = "Ocurrió un error al intentar imprimir la página:\r\n";
		internal static readonly string ERROR_IMPRESION_TITULO = "¡Error de impresión!";
		internal static readonly string ERROR_AJUSTE_PAGINA = "Ocurrió un error al intentar configurar la página:\r\n";
		internal static readonly string ERROR_PREVIEW = "Ocurrió un error al intentar previsualizar la página:\r\n";
		internal static readonly string ERROR_INTERNO_IMAGEN = "Error interno de validación al generar imagen!";
		internal static readonly string ERROR_FILE = "Error: Ocurrió un error al intentar guardar la imagen:\r\n";
		internal static readonly string TITULO_ERROR_FILE = "¡Error al guardar la imagen!";

		/// <summary>
		/// Uses the standard file-dialog filter format of alternating description and pattern
		/// separated by "|", giving six choices in order: PNG, TIFF, GIF, BMP, JPEG and all files,
		/// so a one-based filter index of 1 means PNG and 5 means JPEG.
		/// </summary>
		internal static readonly string FILTRO_EXT = "PNG (*.png)|*.png|TIFF (*.tif;*.tiff)|*.tif;*.tiff|GIF, puede perder calidad (*.gif)|*.gif|Mapa de bits (*.bmp;*.dib)|*.bmp;*.dib|JPEG, puede perder calidad (*.jpg;*.jpeg)|*.jpg;*.jpeg|Todos los archivos (*.*)|*.*";
		/// <summary>
		/// Single-choice filter that offers only PNG, matching the tooltip rule that a transparent
		/// background can be saved only as PNG.
		/// </summary>
		internal static readonly string FILTRO_EXT_PNG = "PNG con soporte de transparencia (*.png)|*.png";

		internal static readonly string DOC_NAME = "Código de Barras";
		internal static readonly string FILE_NOMBRE_BASE = "CodigoBarrasAFIP";

		/// <summary>
		/// This is the CUIT label with two extra spaces before the colon, which makes it a little
		/// longer than every printed label that follows it.
		/// </summary>
		internal static readonly string PRINT_CADENA_MEDIDA = "Clave Unica de Identificación Tributaria (CUIT)  :";
		internal static readonly string PRINT_CUIT = "Clave Unica de Identificación Tributaria (CUIT):";
		internal static readonly string PRINT_CAI = "Código de Autorización de Impresión (CAI):";
		internal static readonly string PRINT_PV = "Punto de Venta:";
		internal static readonly string PRINT_TC = "Tipo de Comprobante:";
		internal static readonly string PRINT_VENCIMIENTO = "Fecha de Vencimiento:";
		internal static readonly string PRINT_CB = "Código de Barras:";
		internal static readonly string PRINT_MUESTRA = "Muestra Gráfica:";
		internal static readonly string PRINT_TITULO = "Código de Barras - Resolución AFIP 1702";

		internal static readonly string NO_CODIGO = "Escribír los datos o insertar el código completo aquí...";
		internal static readonly string NO_IMAGEN = "Escribír los datos correctos para generar la imagen de muestra...";
		/// <summary>
		/// Template for the preview header. The null entries at indices 1, 3, 5 and 7 are the slots
		/// for width and height in pixels, then width and height in millimetres. String
		/// concatenation treats null as empty, so with slot 1 set to "800" and slot 3 to "200" the
		/// text reads "Tamaño de imagen para guardar: 800 x 200 píxeles...".
		/// </summary>
		internal static readonly string[] ENCABEZADO_PREVIEW = new string[] { "Tamaño de imagen para guardar: ",
			null,
			" x ",
			null,
			" píxeles. Tamaño de impresión: ",
			null,
			" x ",
			null,
			" mm. Vista preliminar:" };

		/// <summary>
		/// Subkey path for the saved settings, written without a hive; the KEY_ fields below are
		/// the value names stored under it.
		/// </summary>
		internal static readonly string CLAVE_REGISTRO = @"Software\LorviTro\CB1702";
		/// <summary>
		/// Changing one of these names means values saved under the old name are no longer found by
		/// the new one.
		/// </summary>
		internal static readonly string KEY_CODIGO = "Codigo";
		internal static readonly string KEY_INCLUIR_TEXTO = "IncluirTexto";
		internal static readonly string KEY_FUENTE = "Fuente";
		internal static readonly string KEY_ESTILO_FUENTE = "EstiloFuente";
		internal static readonly string KEY_ALINEAR = "Alinear";
		internal static readonly string KEY_CB_NEGRO = "CbNegro";
		internal static readonly string KEY_FONDO_BLANCO = "FondoBlanco";
		internal static readonly string KEY_COLOR = "Color";
		internal static readonly string KEY_ANCHO_CB = "AnchoCB";
		internal static readonly string KEY_ALTO_CB = "AltoCB";
		internal static readonly string KEY_MARGEN = "Margen";
		internal static readonly string KEY_MARGEN_VERTICAL = "MargenVertical";
		internal static readonly string KEY_ANCHO_PAGINA = "AnchoPagina";
		internal static readonly string KEY_ARCHIVO_IMAGEN = "ArchivoImagen";

		/// <summary>
		/// Normal and demo window titles; both are handed to the about dialog at the end of Tips.
		/// </summary>
		internal static readonly string FORM_TITULO = "Código de Barras Resolución AFIP 1702";
		internal static readonly string FORM_TITULO_DEMO = "Código de Barras Resolución AFIP 1702 (DEMO)";

		internal static readonly string TITULO_DIALOGO_FILE = "Guardar imagen de CB...";

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Private so no instance can be created; callers use the static members only.
		/// </summary>
		private Literales() {
		}

		#endregion

		#region Métodos estáticos

		/// <summary>
		/// Expects a form whose controls already exist, since each one is dereferenced directly.
		/// Simple controls get their text through SetToolTip, while the numeric and composite ones
		/// at the end go through ToolTipChilds. The returned int is whatever the about dialog call
		/// returns, passed through unchanged.
		/// </summary>
		internal static int Tips(Afip1702 f, ToolTip t) {
			// 30000 ms keeps a tip on screen for 30 seconds, long enough to read the multi-line
			// texts below.
			t.AutoPopDelay = 30000;
			t.SetToolTip(f.ajustarPagina, @"Establece opciones de impresión como, por ejemplo:
Tamaño de página, orientación, margenes y calidad de impresión.");
			t.SetToolTip(f.vistaImpresion, @"Muestra una vista preliminar en pantalla de la página de prueba impresa.");
			t.SetToolTip(f.imprimir, @"Imprime una página de prueba del código de barras.");
			t.SetToolTip(f.guardarImagen, @"Guarda la imágen del código de barras.
Se soportan los formatos TIFF, PNG, BMP, GIF y JPEG.
En modo de transparencia (Fondo Blanco desactivado), solo se permite guardar en formato PNG.");
			t.SetToolTip(f.acercaDe, @"Además de mostrar información general sobre el programa, permite la introducción del número de serie.
Sin el número de serie, el programa funciona como DEMO (no permite guardar ni imprimir).");
			t.SetToolTip(f.salir, @"Cierra el programa.
Todos los parámetros actuales son guardados para reutilizarse en la siguiente sesión.");
			t.SetToolTip(f.incluirTexto, @"Establece el ancho de la cadena númerica que figura debajo del código de barras.
Ejemplos:
- ""No Mostrar"": No se mostrará ninguna cadena númerica en la imagen.
- ""1/4 Ancho"": La cadena númerica tendrá una extensión igual al 25% del CB.
- ""Justificado"": Usado en combinación con una fuente de ancho fijo, como Courier,
  cada número se ubicará debajo de su representación en el CB.
- ""1/1 Ancho"": La cadena númerica tendrá una extensión igual a la del CB.");
			t.SetToolTip(f.selFuente, @"Establece la fuente para la cadena númerica.");
			t.SetToolTip(f.selColor, @"Si CB negro está desactivado, establece el color del CB y la fuente.
Si está activado solo establece el color de la fuente.");
			t.SetToolTip(f.cbNegro, @"Si está activado, siempre se usará color negro para el CB, independientemente a la
selección de color dado que en este caso, la selección solo afectarará al color de la fuente.");
			t.SetToolTip(f.fBlanco, @"Si está activado, se usará un fondo de imagen blanco.
De lo contrario se usará un fondo de imagen transparente.
Nota: Con fondo blanco desactivado solo se podra guardar la imagen en formato PNG
dado que el mismo soporta las transparencias de un modo estándar.
Para usar los formatos TIFF, GIF, BMP o JPEG se deberá activar el fondo blanco.");
			t.SetToolTip(f.mVert, @"Si está activado, los márgenes también se usarán en el ámbito superior e inferior.");
			t.SetToolTip(f.CUIT, @"Clave Unica de Identificación Tributaria:
Debe consistir en 11 carácteres numéricos unicamente.
Nota: El programa valida si el CUIT es correcto de acuerdo a su suma de verificación.");
			t.SetToolTip(f.CAI, @"Código de Autorización de Impresión:
Debe consistir en 14 carácteres numéricos unicamente.");
			t.SetToolTip(f.comprobantes, @"Permite establecer el Tipo de Comprobante
a partir de una lista de comprobantes predefinidos.
Si se selecciona ""Tipo de comprobante no predefinido...""
habrá que escribirlo directamente.");
			t.SetToolTip(f.vencimiento, @"Fecha de vencimiento: No se aceptan años inferiores a 2006.");
			t.SetToolTip(f.limpiar, @"Reestablece la información de CB en el formulario, a su estado original.");
			t.SetToolTip(f.textoCodigo, @"Texto completo del código de barras, incluyendo el dígito final de verificación.
Si en este campo se escribe o pega una cadena completa (de 40 o 39 dígitos, según tenga o no verificador final)
esta será validada y se actualizarán los datos del formulario si es correcta.");
			t.SetToolTip(f.imagenPantalla, @"Imagen de muestra para pantalla (baja resolución).
Por lo general esta imagen se actualiza automáticamente aunque,
en los campos que requieren validación, para provocar la actualización
hay que oprimir la tecla TAB o situar el cursor en una ubicación diferente
a la del campo modificado.");
			t.SetToolTip(f.Izq, @"Alinea el texto del código a la izquierda.");
			t.SetToolTip(f.Cen, @"Alinea el texto del código al centro.");
			t.SetToolTip(f.Der, @"Alinea el texto del código a la derecha.");
			t.SetToolTip(f.muestra, @"Muestra la fuente, estilo y color seleccionados actualmente.");
			// These controls may contain child controls, and a tip set only on the parent does not
			// appear while the pointer is over a child, so the same text is pushed down the whole
			// subtree.
			ToolTipChilds(f.imprimirAncho, t, @"Establece el ancho de impresión, en milímetros, del código de barras solamente (sin márgenes).");
			// The quoted upper bound 9792 is 34 times the minimum of 288, which fits the note that
			// the arrows step in multiples of 288.
			ToolTipChilds(f.cbAncho, t, @"Establece el ancho, en píxeles, del código de barras en la imágen de exportación.
Este valor no incluye márgenes ni texto, solo a las barras.
Se pueden seleccionar valores entre 288 (el mínimo requerido para que sean visibles todas las barras) y 9792.
Notas:
- Usando las flechas se establecen valores múltiplo de 288 (proporcionales al CB)
  Para especificar un valor intermedio, por ej. 800, escribirlo manualmente.
- Al modificar este valor se corregirá automáticamente el alto y los márgenes para mantener las proporciones.
- Para establecer valores mayores a 7000 píxeles, es recomendable contar con 256 MB o más de memoria RAM.");
			ToolTipChilds(f.margen, t, @"Margen, en píxeles, a la izquierda y derecha del CB.
Incluír una zona muda en la imagen de exportación
da un enmarque en el diseño adecuado para asegurar que los
scanners tengan suficiente espacio en blanco para diferenciar los limites del CB.");
			ToolTipChilds(f.tipoComprobante, t, @"Tipo de Comprobante:
Se puede seleccionar uno predefinido o escribirlo directamente.
En este caso, debe consistir en nu número de 1 a 99.
Por ejemplo: 1 para Factura ""A"".");
			ToolTipChilds(f.puntoDeVenta, t, @"Punto de Venta:
Debe consistir en un número de 1 a 9998.");
			ToolTipChilds(f.cbAlto, t, @"Altura del código de barras, en píxeles.
Se permite cualquier valor mayor a 9 y menor o igual al ancho.");
			// The form, two true flags, a value from Rand.NextIntPos and both titles are
			// forwarded; this call runs only after every tooltip above has been assigned.
			return AcercaDe.MostrarAcercaDe(f, true, true, Rand.NextIntPos, FORM_TITULO, FORM_TITULO_DEMO);
		}

		/// <summary>
		/// Depth-first recursion: it sets the tip on the control first, then on each child, each
		/// child's children and so on, all with the same caption. Recursion depth equals how deeply
		/// the controls are nested, and a control with no children just gets its own tip.
		/// </summary>
		private static void ToolTipChilds(Control control, ToolTip t, string caption) {
			t.SetToolTip(control, caption);
			// Guards the loop so a control without a child collection ends the recursion at that
			// level.
			if (!(control.Controls == null)) {
				foreach (Control c in control.Controls) {
					ToolTipChilds(c, t, caption);
				}
			}
		}

		#endregion

	}
}
