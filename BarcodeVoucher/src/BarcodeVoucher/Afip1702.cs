/*
 * Defines the main window that collects the voucher data (tax ID, authorization code, point of
 * sale, voucher type and due date) and the image and print options for the barcode. The window
 * itself holds no barcode logic: each button handler hands the work to a static method on Rutinas,
 * and the about box reads and updates Rutinas.DummyReg. The controls are internal fields, so other
 * types in the assembly can read and set them directly. The option group, the print group and the
 * save button start disabled, and the preview picture starts hidden; this file never changes those
 * states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LorviTro.com.Controles;

namespace BarcodeVoucher
{
	//******************************************************************************************************
	/// <summary>
	/// Genera imágenes de Códigos de Barras para ser usadas en Machetes de Pago con Tarjetas de Crédito o Débito Visa, Master Card o cualquier otra.
	/// También pueden ser usados para Pagos de Servicios (Impuestos, tasas, etc.). Son el estándar de la AFIP (www.afip.gov.ar), Argentina.
	/// Los parámetros son: CUIT (11), CAI (14), Punto de Venta (1 a 4), Tipo de Comprobante (1 o 2) y Fecha de Vencimiento (AAAAMMDD).
	/// En este caso permite codificar números hasta de 99 para los Comprobantes (valor default = 1), ya que no se restringe al estándard.
	/// <para>CB1702 genera el código y la imagen del Código de Barras en formato 2 de 5 intercalado.</para>
	/// <para>Además permite optar entre 1 CB por renglón o 2 CB por renglón, con una única etiqueta si se desea. El ancho, alto y márgenes son modificables.</para>
	/// <para>En caso de elegir 1 CB por renglón se puede emitir en archivo *.jpg (o png) y el alto es igual al ancho.</para>
	/// <para>En el caso de 2 CB por renglón, el alto será menor y tambien se puede elegir la impresión en A4, Carta o Legal (seleccionando A4 el usuario podrá elegir la cantidad de CB : 1 o 2)</para>
	/// <para>El alto del CB no incluye el alto de la etiqueta, que es fijo (igual al ancho) y puede estar arriba o abajo del mismo.</para>
	/// <para>El texto del contenido numérico del código puede tener el tamaño, color y tipografía que el usuario elija.</para>
	/// <para>El programa permite los valores por defecto anteriores y el borrado de opciones y tildes de selección en cada caso.</para>
	/// <para>El archivo de imagen se genera en la carpeta temporal del usuario. El usuario puede genrarar otras imágenes.</para>
	/// </summary>
	//******************************************************************************************************
	internal class Afip1702 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built on the components container, so disposing components in Dispose also disposes the
		/// tooltip.
		/// </summary>
		internal System.Windows.Forms.ToolTip toolTips;
		internal System.Windows.Forms.GroupBox gDatos;
		/// <summary>
		/// A drop-down list that the designer fills with no items.
		/// </summary>
		internal System.Windows.Forms.ComboBox comprobantes;
		internal System.Windows.Forms.Button limpiar;
		internal System.Windows.Forms.TextBox textoCodigo;
		internal System.Windows.Forms.Label label9;
		/// <summary>
		/// Accepts 1 to 99 and starts at 1, so it can hold a value up to two digits.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown tipoComprobante;
		internal System.Windows.Forms.Label label7;
		internal System.Windows.Forms.Label label4;
		internal System.Windows.Forms.Label label6;
		/// <summary>
		/// Accepts 1 to 9998 and starts at 1, so it can hold a value up to four digits.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown puntoDeVenta;
		internal System.Windows.Forms.Label label5;
		/// <summary>
		/// MaxLength only caps the length at 14 characters; nothing in this file restricts the
		/// field to digits or requires exactly 14.
		/// </summary>
		internal System.Windows.Forms.TextBox CAI;
		internal System.Windows.Forms.Label label8;
		/// <summary>
		/// Capped at 11 characters in the same way as CAI.
		/// </summary>
		internal System.Windows.Forms.TextBox CUIT;
		/// <summary>
		/// Limited to dates from 2006-01-01 through 2099-12-31, and starts at the lower bound.
		/// </summary>
		internal System.Windows.Forms.DateTimePicker vencimiento;
		internal System.Windows.Forms.GroupBox grupoOpciones;
		internal System.Windows.Forms.GroupBox grupoAlinear;
		internal System.Windows.Forms.RadioButton Der;
		internal System.Windows.Forms.RadioButton Cen;
		internal System.Windows.Forms.RadioButton Izq;
		/// <summary>
		/// Steps in multiples of 288, from 288 up to 9792 (34 × 288), and starts at 1152 (4 × 288).
		/// </summary>
		internal System.Windows.Forms.NumericUpDown cbAncho;
		internal System.Windows.Forms.Label label10;
		/// <summary>
		/// Accepts 0 to 4999 and starts at 0.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown margen;
		internal System.Windows.Forms.Label label2;
		/// <summary>
		/// Accepts 10 to 1152 and starts at 144.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown cbAlto;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.CheckBox cbNegro;
		internal System.Windows.Forms.Button selColor;
		internal System.Windows.Forms.CheckBox fBlanco;
		internal System.Windows.Forms.Button selFuente;
		internal System.Windows.Forms.ComboBox incluirTexto;
		internal System.Windows.Forms.Label label3;
		internal System.Windows.Forms.CheckBox mVert;
		internal System.Windows.Forms.GroupBox grupoImprimir;
		internal System.Windows.Forms.Button ajustarPagina;
		/// <summary>
		/// The scale flag 65536 in the decimal bounds means one decimal place. The range is
		/// therefore 25.4 to 399.9 with a step of 0.1, and the value starts at 100.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown imprimirAncho;
		internal System.Windows.Forms.Button vistaImpresion;
		internal System.Windows.Forms.Button imprimir;
		internal System.Windows.Forms.Label label12;
		internal System.Windows.Forms.Button acercaDe;
		internal System.Windows.Forms.Button salir;
		internal System.Windows.Forms.Button guardarImagen;
		internal System.Windows.Forms.GroupBox vistaPreliminar;
		internal System.Windows.Forms.PictureBox imagenPantalla;
		internal System.Windows.Forms.Label muestra;
		/// <summary>
		/// Owns toolTips, and is released only on the disposing path in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Afip1702()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, never on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Código generado por el Diseñador de Windows Forms
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.gDatos = new System.Windows.Forms.GroupBox();
            this.comprobantes = new System.Windows.Forms.ComboBox();
            this.limpiar = new System.Windows.Forms.Button();
            this.textoCodigo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tipoComprobante = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.puntoDeVenta = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.CAI = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.CUIT = new System.Windows.Forms.TextBox();
            this.vencimiento = new System.Windows.Forms.DateTimePicker();
            this.grupoOpciones = new System.Windows.Forms.GroupBox();
            this.muestra = new System.Windows.Forms.Label();
            this.grupoAlinear = new System.Windows.Forms.GroupBox();
            this.Der = new System.Windows.Forms.RadioButton();
            this.Cen = new System.Windows.Forms.RadioButton();
            this.Izq = new System.Windows.Forms.RadioButton();
            this.cbAncho = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.margen = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAlto = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cbNegro = new System.Windows.Forms.CheckBox();
            this.selColor = new System.Windows.Forms.Button();
            this.fBlanco = new System.Windows.Forms.CheckBox();
            this.selFuente = new System.Windows.Forms.Button();
            this.incluirTexto = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.mVert = new System.Windows.Forms.CheckBox();
            this.grupoImprimir = new System.Windows.Forms.GroupBox();
            this.ajustarPagina = new System.Windows.Forms.Button();
            this.imprimirAncho = new System.Windows.Forms.NumericUpDown();
            this.vistaImpresion = new System.Windows.Forms.Button();
            this.imprimir = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.acercaDe = new System.Windows.Forms.Button();
            this.salir = new System.Windows.Forms.Button();
            this.guardarImagen = new System.Windows.Forms.Button();
            this.vistaPreliminar = new System.Windows.Forms.GroupBox();
            this.imagenPantalla = new System.Windows.Forms.PictureBox();
            this.gDatos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tipoComprobante)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.puntoDeVenta)).BeginInit();
            this.grupoOpciones.SuspendLayout();
            this.grupoAlinear.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAncho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.margen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAlto)).BeginInit();
            this.grupoImprimir.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imprimirAncho)).BeginInit();
            this.vistaPreliminar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagenPantalla)).BeginInit();
            this.SuspendLayout();
            // 
            // gDatos
            // 
            this.gDatos.Controls.Add(this.comprobantes);
            this.gDatos.Controls.Add(this.limpiar);
            this.gDatos.Controls.Add(this.textoCodigo);
            this.gDatos.Controls.Add(this.label9);
            this.gDatos.Controls.Add(this.tipoComprobante);
            this.gDatos.Controls.Add(this.label7);
            this.gDatos.Controls.Add(this.label4);
            this.gDatos.Controls.Add(this.label6);
            this.gDatos.Controls.Add(this.puntoDeVenta);
            this.gDatos.Controls.Add(this.label5);
            this.gDatos.Controls.Add(this.CAI);
            this.gDatos.Controls.Add(this.label8);
            this.gDatos.Controls.Add(this.CUIT);
            this.gDatos.Controls.Add(this.vencimiento);
            this.gDatos.Location = new System.Drawing.Point(8, 8);
            this.gDatos.Name = "gDatos";
            this.gDatos.Size = new System.Drawing.Size(426, 248);
            this.gDatos.TabIndex = 0;
            this.gDatos.TabStop = false;
            this.gDatos.Text = "Datos para el Código de Barras:";
            // 
            // comprobantes
            // 
            this.comprobantes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comprobantes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comprobantes.ForeColor = System.Drawing.Color.DarkViolet;
            this.comprobantes.Location = new System.Drawing.Point(8, 112);
            this.comprobantes.Name = "comprobantes";
            this.comprobantes.Size = new System.Drawing.Size(366, 21);
            this.comprobantes.TabIndex = 2;
            // 
            // limpiar
            // 
            this.limpiar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.limpiar.Location = new System.Drawing.Point(348, 168);
            this.limpiar.Name = "limpiar";
            this.limpiar.Size = new System.Drawing.Size(72, 20);
            this.limpiar.TabIndex = 33;
            this.limpiar.TabStop = false;
            this.limpiar.Text = "&Limpiar";
            this.limpiar.Click += new System.EventHandler(this.limpiar_Click);
            // 
            // textoCodigo
            // 
            this.textoCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textoCodigo.ForeColor = System.Drawing.Color.Gray;
            this.textoCodigo.Location = new System.Drawing.Point(8, 216);
            this.textoCodigo.MaxLength = 40;
            this.textoCodigo.Name = "textoCodigo";
            this.textoCodigo.Size = new System.Drawing.Size(412, 20);
            this.textoCodigo.TabIndex = 32;
            this.textoCodigo.TabStop = false;
            this.textoCodigo.WordWrap = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 200);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(320, 16);
            this.label9.TabIndex = 31;
            this.label9.Text = "Código final, incluyendo dígito verificador:";
            // 
            // tipoComprobante
            // 
            this.tipoComprobante.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tipoComprobante.ForeColor = System.Drawing.Color.DarkViolet;
            this.tipoComprobante.Location = new System.Drawing.Point(380, 113);
            this.tipoComprobante.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.tipoComprobante.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tipoComprobante.Name = "tipoComprobante";
            this.tipoComprobante.Size = new System.Drawing.Size(40, 20);
            this.tipoComprobante.TabIndex = 3;
            this.tipoComprobante.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tipoComprobante.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 168);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 20);
            this.label7.TabIndex = 28;
            this.label7.Text = "Vencimiento:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(312, 20);
            this.label4.TabIndex = 27;
            this.label4.Text = "Tipo de Comprobante (1 o 2 dígitos, escribír o seleccionar):";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 144);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 20);
            this.label6.TabIndex = 26;
            this.label6.Text = "P. de Venta (1-4 dígitos):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // puntoDeVenta
            // 
            this.puntoDeVenta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.puntoDeVenta.ForeColor = System.Drawing.Color.DarkViolet;
            this.puntoDeVenta.Location = new System.Drawing.Point(144, 144);
            this.puntoDeVenta.Maximum = new decimal(new int[] {
            9998,
            0,
            0,
            0});
            this.puntoDeVenta.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.puntoDeVenta.Name = "puntoDeVenta";
            this.puntoDeVenta.Size = new System.Drawing.Size(56, 20);
            this.puntoDeVenta.TabIndex = 4;
            this.puntoDeVenta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.puntoDeVenta.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 20);
            this.label5.TabIndex = 24;
            this.label5.Text = "C.A.I. (14 dígitos):";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CAI
            // 
            this.CAI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.CAI.ForeColor = System.Drawing.Color.OrangeRed;
            this.CAI.Location = new System.Drawing.Point(144, 56);
            this.CAI.MaxLength = 14;
            this.CAI.Name = "CAI";
            this.CAI.Size = new System.Drawing.Size(276, 20);
            this.CAI.TabIndex = 1;
            this.CAI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CAI.WordWrap = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(112, 20);
            this.label8.TabIndex = 20;
            this.label8.Text = "C.U.I.T. (11 dígitos):";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CUIT
            // 
            this.CUIT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.CUIT.ForeColor = System.Drawing.Color.OrangeRed;
            this.CUIT.Location = new System.Drawing.Point(144, 24);
            this.CUIT.MaxLength = 11;
            this.CUIT.Name = "CUIT";
            this.CUIT.Size = new System.Drawing.Size(276, 20);
            this.CUIT.TabIndex = 0;
            this.CUIT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CUIT.WordWrap = false;
            // 
            // vencimiento
            // 
            this.vencimiento.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vencimiento.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vencimiento.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vencimiento.Location = new System.Drawing.Point(88, 168);
            this.vencimiento.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.vencimiento.MinDate = new System.DateTime(2006, 1, 1, 0, 0, 0, 0);
            this.vencimiento.Name = "vencimiento";
            this.vencimiento.Size = new System.Drawing.Size(256, 20);
            this.vencimiento.TabIndex = 5;
            this.vencimiento.Value = new System.DateTime(2006, 1, 1, 0, 0, 0, 0);
            // 
            // grupoOpciones
            // 
            this.grupoOpciones.Controls.Add(this.muestra);
            this.grupoOpciones.Controls.Add(this.grupoAlinear);
            this.grupoOpciones.Controls.Add(this.cbAncho);
            this.grupoOpciones.Controls.Add(this.label10);
            this.grupoOpciones.Controls.Add(this.margen);
            this.grupoOpciones.Controls.Add(this.label2);
            this.grupoOpciones.Controls.Add(this.cbAlto);
            this.grupoOpciones.Controls.Add(this.label1);
            this.grupoOpciones.Controls.Add(this.cbNegro);
            this.grupoOpciones.Controls.Add(this.selColor);
            this.grupoOpciones.Controls.Add(this.fBlanco);
            this.grupoOpciones.Controls.Add(this.selFuente);
            this.grupoOpciones.Controls.Add(this.incluirTexto);
            this.grupoOpciones.Controls.Add(this.label3);
            this.grupoOpciones.Controls.Add(this.mVert);
            this.grupoOpciones.Enabled = false;
            this.grupoOpciones.Location = new System.Drawing.Point(443, 8);
            this.grupoOpciones.Name = "grupoOpciones";
            this.grupoOpciones.Size = new System.Drawing.Size(176, 248);
            this.grupoOpciones.TabIndex = 2;
            this.grupoOpciones.TabStop = false;
            this.grupoOpciones.Text = "Opciones de imagen:";
            // 
            // muestra
            // 
            this.muestra.BackColor = System.Drawing.Color.White;
            this.muestra.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.muestra.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.muestra.ForeColor = System.Drawing.Color.Black;
            this.muestra.Location = new System.Drawing.Point(8, 96);
            this.muestra.Name = "muestra";
            this.muestra.Size = new System.Drawing.Size(96, 32);
            this.muestra.TabIndex = 39;
            this.muestra.Text = "Courier New";
            this.muestra.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grupoAlinear
            // 
            this.grupoAlinear.Controls.Add(this.Der);
            this.grupoAlinear.Controls.Add(this.Cen);
            this.grupoAlinear.Controls.Add(this.Izq);
            this.grupoAlinear.Enabled = false;
            this.grupoAlinear.Location = new System.Drawing.Point(112, 8);
            this.grupoAlinear.Name = "grupoAlinear";
            this.grupoAlinear.Size = new System.Drawing.Size(56, 80);
            this.grupoAlinear.TabIndex = 8;
            this.grupoAlinear.TabStop = false;
            this.grupoAlinear.Text = "Alinear";
            // 
            // Der
            // 
            this.Der.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Der.Location = new System.Drawing.Point(8, 56);
            this.Der.Name = "Der";
            this.Der.Size = new System.Drawing.Size(44, 16);
            this.Der.TabIndex = 2;
            this.Der.Text = "Der";
            // 
            // Cen
            // 
            this.Cen.Checked = true;
            this.Cen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cen.Location = new System.Drawing.Point(8, 36);
            this.Cen.Name = "Cen";
            this.Cen.Size = new System.Drawing.Size(44, 16);
            this.Cen.TabIndex = 1;
            this.Cen.TabStop = true;
            this.Cen.Text = "Cen";
            // 
            // Izq
            // 
            this.Izq.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Izq.Location = new System.Drawing.Point(8, 16);
            this.Izq.Name = "Izq";
            this.Izq.Size = new System.Drawing.Size(44, 16);
            this.Izq.TabIndex = 0;
            this.Izq.Text = "Izq";
            // 
            // cbAncho
            // 
            this.cbAncho.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbAncho.ForeColor = System.Drawing.Color.Blue;
            this.cbAncho.Increment = new decimal(new int[] {
            288,
            0,
            0,
            0});
            this.cbAncho.Location = new System.Drawing.Point(96, 160);
            this.cbAncho.Maximum = new decimal(new int[] {
            9792,
            0,
            0,
            0});
            this.cbAncho.Minimum = new decimal(new int[] {
            288,
            0,
            0,
            0});
            this.cbAncho.Name = "cbAncho";
            this.cbAncho.Size = new System.Drawing.Size(72, 20);
            this.cbAncho.TabIndex = 12;
            this.cbAncho.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cbAncho.Value = new decimal(new int[] {
            1152,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 216);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 20);
            this.label10.TabIndex = 38;
            this.label10.Text = "Margen (px)";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // margen
            // 
            this.margen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.margen.ForeColor = System.Drawing.Color.Blue;
            this.margen.Location = new System.Drawing.Point(88, 216);
            this.margen.Maximum = new decimal(new int[] {
            4999,
            0,
            0,
            0});
            this.margen.Name = "margen";
            this.margen.Size = new System.Drawing.Size(48, 20);
            this.margen.TabIndex = 14;
            this.margen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 192);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.TabIndex = 36;
            this.label2.Text = "Alto CB (px)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbAlto
            // 
            this.cbAlto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cbAlto.ForeColor = System.Drawing.Color.Blue;
            this.cbAlto.Location = new System.Drawing.Point(88, 192);
            this.cbAlto.Maximum = new decimal(new int[] {
            1152,
            0,
            0,
            0});
            this.cbAlto.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.cbAlto.Name = "cbAlto";
            this.cbAlto.Size = new System.Drawing.Size(48, 20);
            this.cbAlto.TabIndex = 13;
            this.cbAlto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cbAlto.Value = new decimal(new int[] {
            144,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 16);
            this.label1.TabIndex = 32;
            this.label1.Text = "Mostrar Texto:";
            // 
            // cbNegro
            // 
            this.cbNegro.Checked = true;
            this.cbNegro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNegro.Location = new System.Drawing.Point(8, 128);
            this.cbNegro.Name = "cbNegro";
            this.cbNegro.Size = new System.Drawing.Size(80, 24);
            this.cbNegro.TabIndex = 10;
            this.cbNegro.Text = "CB Negro";
            // 
            // selColor
            // 
            this.selColor.Enabled = false;
            this.selColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.selColor.Location = new System.Drawing.Point(112, 104);
            this.selColor.Name = "selColor";
            this.selColor.Size = new System.Drawing.Size(56, 24);
            this.selColor.TabIndex = 9;
            this.selColor.Text = "&Color...";
            this.selColor.Click += new System.EventHandler(this.selColor_Click);
            // 
            // fBlanco
            // 
            this.fBlanco.Checked = true;
            this.fBlanco.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fBlanco.Location = new System.Drawing.Point(96, 128);
            this.fBlanco.Name = "fBlanco";
            this.fBlanco.Size = new System.Drawing.Size(72, 24);
            this.fBlanco.TabIndex = 11;
            this.fBlanco.Text = "F.Blanco";
            // 
            // selFuente
            // 
            this.selFuente.Enabled = false;
            this.selFuente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.selFuente.Location = new System.Drawing.Point(8, 64);
            this.selFuente.Name = "selFuente";
            this.selFuente.Size = new System.Drawing.Size(96, 24);
            this.selFuente.TabIndex = 7;
            this.selFuente.Text = "&Fuente...";
            this.selFuente.Click += new System.EventHandler(this.selFuente_Click);
            // 
            // incluirTexto
            // 
            this.incluirTexto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.incluirTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.incluirTexto.ForeColor = System.Drawing.Color.Blue;
            this.incluirTexto.Location = new System.Drawing.Point(8, 40);
            this.incluirTexto.Name = "incluirTexto";
            this.incluirTexto.Size = new System.Drawing.Size(96, 21);
            this.incluirTexto.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 20);
            this.label3.TabIndex = 34;
            this.label3.Text = "Ancho CB (px)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mVert
            // 
            this.mVert.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mVert.Enabled = false;
            this.mVert.Location = new System.Drawing.Point(136, 176);
            this.mVert.Name = "mVert";
            this.mVert.Size = new System.Drawing.Size(32, 60);
            this.mVert.TabIndex = 15;
            this.mVert.Text = "M. Vert.";
            this.mVert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // grupoImprimir
            // 
            this.grupoImprimir.Controls.Add(this.ajustarPagina);
            this.grupoImprimir.Controls.Add(this.imprimirAncho);
            this.grupoImprimir.Controls.Add(this.vistaImpresion);
            this.grupoImprimir.Controls.Add(this.imprimir);
            this.grupoImprimir.Controls.Add(this.label12);
            this.grupoImprimir.Enabled = false;
            this.grupoImprimir.Location = new System.Drawing.Point(627, 8);
            this.grupoImprimir.Name = "grupoImprimir";
            this.grupoImprimir.Size = new System.Drawing.Size(160, 152);
            this.grupoImprimir.TabIndex = 3;
            this.grupoImprimir.TabStop = false;
            this.grupoImprimir.Text = "Opciones de impresión:";
            // 
            // ajustarPagina
            // 
            this.ajustarPagina.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ajustarPagina.Location = new System.Drawing.Point(8, 24);
            this.ajustarPagina.Name = "ajustarPagina";
            this.ajustarPagina.Size = new System.Drawing.Size(144, 24);
            this.ajustarPagina.TabIndex = 16;
            this.ajustarPagina.Text = "Ajustar &página...";
            this.ajustarPagina.Click += new System.EventHandler(this.ajustarPagina_Click);
            // 
            // imprimirAncho
            // 
            this.imprimirAncho.DecimalPlaces = 1;
            this.imprimirAncho.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imprimirAncho.ForeColor = System.Drawing.Color.SeaGreen;
            this.imprimirAncho.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.imprimirAncho.Location = new System.Drawing.Point(96, 56);
            this.imprimirAncho.Maximum = new decimal(new int[] {
            3999,
            0,
	            0,
            65536});
            this.imprimirAncho.Minimum = new decimal(new int[] {
            254,
            0,
            0,
            65536});
            this.imprimirAncho.Name = "imprimirAncho";
            this.imprimirAncho.Size = new System.Drawing.Size(56, 20);
            this.imprimirAncho.TabIndex = 17;
            this.imprimirAncho.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.imprimirAncho.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // vistaImpresion
            // 
            this.vistaImpresion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vistaImpresion.Location = new System.Drawing.Point(8, 88);
            this.vistaImpresion.Name = "vistaImpresion";
            this.vistaImpresion.Size = new System.Drawing.Size(144, 24);
            this.vistaImpresion.TabIndex = 18;
            this.vistaImpresion.Text = "&Vista de impresión...";
            this.vistaImpresion.Click += new System.EventHandler(this.vistaImpresion_Click);
            // 
            // imprimir
            // 
            this.imprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imprimir.Location = new System.Drawing.Point(8, 120);
            this.imprimir.Name = "imprimir";
            this.imprimir.Size = new System.Drawing.Size(144, 24);
            this.imprimir.TabIndex = 19;
            this.imprimir.Text = "&Imprimir...";
            this.imprimir.Click += new System.EventHandler(this.imprimir_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(16, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 20);
            this.label12.TabIndex = 42;
            this.label12.Text = "Ancho (mm)";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // acercaDe
            // 
            this.acercaDe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.acercaDe.Location = new System.Drawing.Point(627, 200);
            this.acercaDe.Name = "acercaDe";
            this.acercaDe.Size = new System.Drawing.Size(160, 24);
            this.acercaDe.TabIndex = 24;
            this.acercaDe.TabStop = false;
            this.acercaDe.Text = "&Acerca de CB1702...";
            this.acercaDe.Click += new System.EventHandler(this.acercaDe_Click);
            // 
            // salir
            // 
            this.salir.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.salir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.salir.Location = new System.Drawing.Point(627, 232);
            this.salir.Name = "salir";
            this.salir.Size = new System.Drawing.Size(160, 24);
            this.salir.TabIndex = 25;
            this.salir.TabStop = false;
            this.salir.Text = "&Salir";
            this.salir.Click += new System.EventHandler(this.salir_Click);
            // 
            // guardarImagen
            // 
            this.guardarImagen.Enabled = false;
            this.guardarImagen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.guardarImagen.Location = new System.Drawing.Point(627, 168);
            this.guardarImagen.Name = "guardarImagen";
            this.guardarImagen.Size = new System.Drawing.Size(160, 24);
            this.guardarImagen.TabIndex = 23;
            this.guardarImagen.Text = "&Guardar imagen...";
            this.guardarImagen.Click += new System.EventHandler(this.guardarImagen_Click);
            // 
            // vistaPreliminar
            // 
            this.vistaPreliminar.Controls.Add(this.imagenPantalla);
            this.vistaPreliminar.Location = new System.Drawing.Point(8, 264);
            this.vistaPreliminar.Name = "vistaPreliminar";
            this.vistaPreliminar.Size = new System.Drawing.Size(779, 184);
            this.vistaPreliminar.TabIndex = 45;
            this.vistaPreliminar.TabStop = false;
            // 
            // imagenPantalla
            // 
            this.imagenPantalla.Location = new System.Drawing.Point(16, 24);
            this.imagenPantalla.Name = "imagenPantalla";
            this.imagenPantalla.Size = new System.Drawing.Size(746, 144);
            this.imagenPantalla.TabIndex = 0;
            this.imagenPantalla.TabStop = false;
            this.imagenPantalla.Visible = false;
            // 
            // Afip1702
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.salir;
            this.ClientSize = new System.Drawing.Size(794, 453);
            this.Controls.Add(this.vistaPreliminar);
            this.Controls.Add(this.acercaDe);
            this.Controls.Add(this.salir);
            this.Controls.Add(this.guardarImagen);
            this.Controls.Add(this.grupoImprimir);
            this.Controls.Add(this.grupoOpciones);
            this.Controls.Add(this.gDatos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Afip1702";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.gDatos.ResumeLayout(false);
            this.gDatos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tipoComprobante)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.puntoDeVenta)).EndInit();
            this.grupoOpciones.ResumeLayout(false);
            this.grupoAlinear.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAncho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.margen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAlto)).EndInit();
            this.grupoImprimir.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imprimirAncho)).EndInit();
            this.vistaPreliminar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imagenPantalla)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        //**************************************************************************************************
        //**************************************** Eventos *************************************************
        //**************************************************************************************************

        private void limpiar_Click(object sender, System.EventArgs e)
        {
            // Calls LimpiarCodigo with true; this is the only call to it in this file.
            Rutinas.LimpiarCodigo(true);
        }

        private void selFuente_Click(object sender, System.EventArgs e)
        {
            Rutinas.SelFuente();
        }

        private void selColor_Click(object sender, System.EventArgs e)
        {
            Rutinas.SelColor();
        }

        private void ajustarPagina_Click(object sender, System.EventArgs e)
        {
            Rutinas.AjustarPagina();
        }

        private void vistaImpresion_Click(object sender, System.EventArgs e)
        {
            Rutinas.VistaPreliminar();
        }

        private void imprimir_Click(object sender, System.EventArgs e)
        {
            Rutinas.Imprimir();
        }

        private void guardarImagen_Click(object sender, System.EventArgs e)
        {
            Rutinas.GuardarImagen();
        }

        private void acercaDe_Click(object sender, System.EventArgs e)
        {
            // Passes Rutinas.DummyReg into the about box and stores its return value back, so
            // whatever the dialog returns replaces the shared value.
            Rutinas.DummyReg = AcercaDe.MostrarAcercaDe(this, false, false, Rutinas.DummyReg, Literales.FORM_TITULO, null);	// Informacion e imagen en el archivo de recursos
        }

        private void salir_Click(object sender, System.EventArgs e)
        {
            // The same button is the form's CancelButton and carries DialogResult.Cancel, so
            // pressing Escape also reaches this handler.
            this.Close();
        }
    }
}
