/*
 * The about box of the free programs: the same as AcercaDe without registration. It shows the
 * owner's title and version and the links in RutLiterales. The icon and picture come from
 * AcercaDeFree.resx.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorviTro.Lit;

namespace LorviTro.com.Controles {
  /// <summary>
  /// Ventana "Acerca de..." de los programas gratuitos (sin registro).
  /// </summary>
  public class AcercaDeFree : System.Windows.Forms.Form {
    private System.Windows.Forms.PictureBox logo;
    private System.Windows.Forms.Label titulo;
    private System.Windows.Forms.Label version;
    private System.Windows.Forms.Label gratuito;
    private System.Windows.Forms.LinkLabel web;
    private System.Windows.Forms.LinkLabel correo;
    private System.Windows.Forms.Button aceptar;
    private System.ComponentModel.IContainer components = null;

    public AcercaDeFree() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The link text is the site address itself, and the click handler opens that same literal.
      this.web.Text = RutLiterales.LORVITRO_URL;
      // The first seven characters are cut so only the address shows; the literal is expected to
      // begin with "mailto:", and the click handler still opens the full link.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcercaDeFree));
      this.logo = new System.Windows.Forms.PictureBox();
      this.titulo = new System.Windows.Forms.Label();
      this.version = new System.Windows.Forms.Label();
      this.gratuito = new System.Windows.Forms.Label();
      this.web = new System.Windows.Forms.LinkLabel();
      this.correo = new System.Windows.Forms.LinkLabel();
      this.aceptar = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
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
      // gratuito
      // 
      this.gratuito.Location = new System.Drawing.Point(88, 68);
      this.gratuito.Name = "gratuito";
      this.gratuito.Size = new System.Drawing.Size(300, 16);
      this.gratuito.TabIndex = 3;
      this.gratuito.Text = "Programa de uso libre y gratuito.";
      // 
      // web
      // 
      this.web.Location = new System.Drawing.Point(88, 92);
      this.web.Name = "web";
      this.web.Size = new System.Drawing.Size(300, 16);
      this.web.TabIndex = 4;
      this.web.TabStop = true;
      this.web.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.web_LinkClicked);
      // 
      // correo
      // 
      this.correo.Location = new System.Drawing.Point(88, 112);
      this.correo.Name = "correo";
      this.correo.Size = new System.Drawing.Size(300, 16);
      this.correo.TabIndex = 5;
      this.correo.TabStop = true;
      this.correo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.correo_LinkClicked);
      // 
      // aceptar
      // 
      this.aceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.aceptar.Location = new System.Drawing.Point(288, 140);
      this.aceptar.Name = "aceptar";
      this.aceptar.Size = new System.Drawing.Size(100, 24);
      this.aceptar.TabIndex = 6;
      this.aceptar.Text = "&Aceptar";
      // 
      // AcercaDeFree
      // 
      this.AcceptButton = this.aceptar;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.aceptar;
      this.ClientSize = new System.Drawing.Size(400, 176);
      this.Controls.Add(this.logo);
      this.Controls.Add(this.titulo);
      this.Controls.Add(this.version);
      this.Controls.Add(this.gratuito);
      this.Controls.Add(this.web);
      this.Controls.Add(this.correo);
      this.Controls.Add(this.aceptar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AcercaDeFree";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Acerca de...";
      ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Shows the box over owner, with owner's title and version, unless silencioso.
    /// </summary>
    public static void MostrarAcercaDe(Form owner, bool silencioso) {
      // Nothing is created or shown when silent, since this free box has no registration to check.
      if (silencioso) {
        return;
      }
      using (AcercaDeFree f = new AcercaDeFree()) {
        // With no owner, titulo stays empty and the caption keeps the designer's "Acerca de...".
        if (owner != null) {
          f.titulo.Text = owner.Text;
          f.Text = "Acerca de " + owner.Text;
        }
        // The version comes from the assembly of the owner's form class, or, with no owner, from
        // the assembly of this box.
        f.version.Text = "Versión " + (owner != null ? owner.ProductVersion : f.ProductVersion);
        // The using block disposes the box once the modal dialog closes.
        f.ShowDialog(owner);
      }
    }

    /// <summary>
    /// The link is opened through AcercaDe.Abrir, which ignores any failure to start a handler.
    /// </summary>
    private void web_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      AcercaDe.Abrir(RutLiterales.LORVITRO_URL);
    }

    private void correo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
      AcercaDe.Abrir(RutLiterales.LORVITRO_MAILTO);
    }
  }
}
