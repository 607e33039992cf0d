/*
 * The about and registration box of the registered programs. MostrarAcercaDe asks Proteccion
 * whether the owner's program is registered and, unless called silently, shows the box: the
 * program's title and version, the links in RutLiterales, and a user name and serial number that
 * are handed to Proteccion on "Registrar". The result is negative while the program is not
 * registered, which keeps the callers in DEMO mode. The icon and picture come from AcercaDe.resx.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorviTro.Lit;
using LorviTro.com.Rutinas;

namespace LorviTro.com.Controles {
  /// <summary>
  /// Ventana "Acerca de..." con el registro del programa (usuario y número de serie).
  /// </summary>
  public class AcercaDe : System.Windows.Forms.Form {
    private System.Windows.Forms.PictureBox logo;
    private System.Windows.Forms.Label titulo;
    private System.Windows.Forms.Label version;
    private System.Windows.Forms.Label estado;
    private System.Windows.Forms.LinkLabel web;
    private System.Windows.Forms.LinkLabel correo;
    private System.Windows.Forms.GroupBox grupoRegistro;
    private System.Windows.Forms.Label labelUsuario;
    private System.Windows.Forms.TextBox usuario;
    private System.Windows.Forms.Label labelSerial;
    private System.Windows.Forms.TextBox serial;
    private System.Windows.Forms.Button registrar;
    private System.Windows.Forms.Button aceptar;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// What Proteccion identifies the product by (the owner form, so its program), the caller's
    /// int that seeds the check, and whether the program is registered.
    /// </summary>
    private object origen;
    private int dummy;
    private bool registrado;

    public AcercaDe() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      this.web.Text = RutLiterales.LORVITRO_URL;
      this.correo.Text = RutLiterales.LORVITRO_MAILTO.Substring("mailto:".Length);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Código generado por el Diseñador de Windows Forms
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcercaDe));
      this.logo = new System.Windows.Forms.PictureBox();
      this.titulo = new System.Windows.Forms.Label();
      this.version = new System.Windows.Forms.Label();
      this.estado = new System.Windows.Forms.Label();
      this.web = new System.Windows.Forms.LinkLabel();
      this.correo = new System.Windows.Forms.LinkLabel();
      this.grupoRegistro = new System.Windows.Forms.GroupBox();
      this.labelUsuario = new System.Windows.Forms.Label();
      this.usuario = new System.Windows.Forms.TextBox();
      this.labelSerial = new System.Windows.Forms.Label();
      this.serial = new System.Windows.Forms.TextBox();
      this.registrar = new System.Windows.Forms.Button();
      this.aceptar = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
      this.grupoRegistro.SuspendLayout();
      this.SuspendLayout();
      // 
      // logo
      // 
      this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
      this.logo.Location = new System.Drawing.Point(12, 12);
      this.logo.Name = "logo";
      this.logo.Size = new System.Drawing.Size(64, 64);
      this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.logo.TabIndex = 0;
      this.logo.TabStop = false;
      // 
      // titulo
      // 
      this.titulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.titulo.Location = new System.Drawing.Point(88, 12);
      this.titulo.Name = "titulo";
      this.titulo.Size = new System.Drawing.Size(300, 32);
      this.titulo.TabIndex = 1;
      // 
      // version
      // 
      this.version.Location = new System.Drawing.Point(88, 48);
      this.version.Name = "version";
      this.version.Size = new System.Drawing.Size(300, 16);
      this.version.TabIndex = 2;
      // 
      // estado
      // 
      this.estado.Location = new System.Drawing.Point(88, 68);
      this.estado.Name = "estado";
      this.estado.Size = new System.Drawing.Size(300, 32);
      this.estado.TabIndex = 3;
      // 
      // web
      // 
      this.web.Location = new System.Drawing.Point(88, 104);
      this.web.Name = "web";
      this.web.Size = new System.Drawing.Size(300, 16);
      this.web.TabIndex = 4;
      this.web.TabStop = true;
      this.web.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.web_LinkClicked);
      // 
      // correo
      // 
      this.correo.Location = new System.Drawing.Point(88, 124);
      this.correo.Name = "correo";
      this.correo.Size = new System.Drawing.Size(300, 16);
      this.correo.TabIndex = 5;
      this.correo.TabStop = true;
      this.correo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.correo_LinkClicked);
      // 
      // grupoRegistro
      // 
      this.grupoRegistro.Controls.Add(this.labelUsuario);
      this.grupoRegistro.Controls.Add(this.usuario);
      this.grupoRegistro.Controls.Add(this.labelSerial);
      this.grupoRegistro.Controls.Add(this.serial);
      this.grupoRegistro.Controls.Add(this.registrar);
      this.grupoRegistro.Location = new System.Drawing.Point(12, 148);
      this.grupoRegistro.Name = "grupoRegistro";
      this.grupoRegistro.Size = new System.Drawing.Size(376, 104);
      this.grupoRegistro.TabIndex = 6;
      this.grupoRegistro.TabStop = false;
      this.grupoRegistro.Text = "Registro:";
      // 
      // labelUsuario
      // 
      this.labelUsuario.Location = new System.Drawing.Point(8, 24);
      this.labelUsuario.Name = "labelUsuario";
      this.labelUsuario.Size = new System.Drawing.Size(112, 20);
      this.labelUsuario.TabIndex = 0;
      this.labelUsuario.Text = "Usuario:";
      this.labelUsuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // usuario
      // 
      this.usuario.Location = new System.Drawing.Point(128, 24);
      this.usuario.Name = "usuario";
      this.usuario.Size = new System.Drawing.Size(236, 20);
      this.usuario.TabIndex = 1;
      // 
      // labelSerial
      // 
      this.labelSerial.Location = new System.Drawing.Point(8, 48);
      this.labelSerial.Name = "labelSerial";
      this.labelSerial.Size = new System.Drawing.Size(112, 20);
      this.labelSerial.TabIndex = 2;
      this.labelSerial.Text = "Número de serie:";
      this.labelSerial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // serial
      // 
      this.serial.Location = new System.Drawing.Point(128, 48);
      this.serial.Name = "serial";
      this.serial.Size = new System.Drawing.Size(236, 20);
      this.serial.TabIndex = 3;
      // 
      // registrar
      // 
      this.registrar.Location = new System.Drawing.Point(264, 74);
      this.registrar.Name = "registrar";
      this.registrar.Size = new System.Drawing.Size(100, 24);
      this.registrar.TabIndex = 4;
      this.registrar.Text = "&Registrar";
      this.registrar.Click += new System.EventHandler(this.registrar_Click);
      // 
      // aceptar
      // 
      this.aceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.aceptar.Location = new System.Drawing.Point(288, 262);
      this.aceptar.Name = "aceptar";
      this.aceptar.Size = new System.Drawing.Size(100, 24);
      this.aceptar.TabIndex = 7;
      this.aceptar.Text = "&Aceptar";
      // 
      // AcercaDe
      // 
      this.AcceptButton = this.aceptar;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.aceptar;
      this.ClientSize = new System.Drawing.Size(400, 296);
      this.Controls.Add(this.logo);
      this.Controls.Add(this.titulo);
      this.Controls.Add(this.version);
      this.Controls.Add(this.estado);
      this.Controls.Add(this.web);
      this.Controls.Add(this.correo);
      this.Controls.Add(this.grupoRegistro);
      this.Controls.Add(this.aceptar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AcercaDe";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Acerca de...";
      ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
      this.grupoRegistro.ResumeLayout(false);
      this.grupoRegistro.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Checks the registration of the owner's program and, unless silencioso, shows the box, where
    /// the user may register it. With inicio, or once the program is registered, the owner's title
    /// becomes titulo, or tituloDemo (when given) while it is not registered. The result is dummy
    /// made negative while the program is not registered, and non-negative once it is.
    /// </summary>
    public static int MostrarAcercaDe(Form owner, bool inicio, bool silencioso, int dummy, string titulo, string tituloDemo) {
      object origen = (object)owner ?? typeof(AcercaDe);
      string usuario = null, serial = null;
      int res = Verificar(origen, dummy, ref usuario, ref serial);
      bool registrado = res == 160 || res == 161;

      if (!silencioso) {
        using (AcercaDe f = new AcercaDe()) {
          f.origen = origen;
          f.dummy = dummy;
          f.registrado = registrado;
          f.titulo.Text = titulo;
          f.Text = "Acerca de " + titulo;
          f.version.Text = "Versión " + (owner != null ? owner.ProductVersion : f.ProductVersion);
          f.MostrarEstado(usuario, serial);
          f.ShowDialog(owner);
          registrado = f.registrado;
        }
      }

      if (owner != null && (inicio || registrado)) {
        owner.Text = (registrado || tituloDemo == null) ? titulo : tituloDemo;
      }
      return registrado ? (dummy & Int32.MaxValue) : (dummy | Int32.MinValue);
    }

    /// <summary>
    /// Hands usuario and serial (null to read the stored pair) to Proteccion and returns the int
    /// it leaves: 160 when registered and stored, 161 when registered for this session only. An
    /// exception (Proteccion's static constructor refuses a library without the product's key)
    /// returns 0, that is, not registered.
    /// </summary>
    private static unsafe int Verificar(object origen, int dummy, ref string usuario, ref string serial) {
      try {
        Proteccion.VerificarRegistro(Proteccion.GenerarDummys(&dummy), &dummy, origen, ref usuario, ref serial);
      }
      catch (Exception) {
        return 0;
      }
      return dummy;
    }

    /// <summary>
    /// Shows the registered user, or the DEMO notice with the registration fields open.
    /// </summary>
    private void MostrarEstado(string usuario, string serial) {
      if (registrado) {
        this.estado.Text = "Programa registrado a nombre de: " + usuario;
        this.usuario.Text = usuario;
        this.serial.Text = serial;
      }
      else {
        this.estado.Text = "Versión DEMO: sin el número de serie no se permite guardar ni imprimir.";
      }
      this.usuario.ReadOnly = registrado;
      this.serial.ReadOnly = registrado;
      this.registrar.Enabled = !registrado;
    }

    private void registrar_Click(object sender, System.EventArgs e) {
      string u = this.usuario.Text, s = this.serial.Text;
      int res = Verificar(origen, dummy, ref u, ref s);
      if (res == 160 || res == 161) {
        registrado = true;
        MessageBox.Show(this, res == 160 ? RutLiterales.NUEVO_REGISTRO : RutLiterales.NUEVO_REGISTRO_NO_GUARDADO,
          RutLiterales.FELICITACIONES, MessageBoxButtons.OK, MessageBoxIcon.Information);
        MostrarEstado(u, s);
      }
      else {
        Boxs.ShowError(this, RutLiterales.FALLO_REGISTRO, this.Text);
      }
    }

    private void web_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      Abrir(RutLiterales.LORVITRO_URL);
    }

    private void correo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      Abrir(RutLiterales.LORVITRO_MAILTO);
    }

    /// <summary>
    /// Opens a link with the system's handler; a machine without one simply does nothing.
    /// </summary>
    internal static void Abrir(string url) {
      try {
        System.Diagnostics.Process.Start(url);
      }
      catch {
      }
    }
  }
}
