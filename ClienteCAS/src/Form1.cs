/*
 * A Windows Forms window that turns a text into a comma-separated keyword list in three
 * user-driven steps. The text is either fetched from a URL and stripped of HTML, or pasted in.
 * Generate posts it, with an optional context phrase, to a term-extraction web service and lists
 * the returned terms. Verify drops repeated terms and terms absent from the reference text. The
 * textoReferencia field links the steps, and the TextChanged handlers enable each step's button
 * and move AcceptButton to the furthest step available.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Web;
using System.Net;
using System.Text;

using LorviTro.Col;
using LorviTro.com.Controles;
using LorviTro.Lit;
using LorviTro.Txt;

namespace ClienteCAS
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox url;
        private System.Windows.Forms.Button recuperar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox consulta;
        private System.Windows.Forms.TextBox resultado;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button consultar;
        private System.Windows.Forms.TextBox texto;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button acercade;
        private System.Windows.Forms.Button formatear;
        private System.Windows.Forms.PictureBox logo;
        private System.Windows.Forms.Button salir;
        /// <summary>
        /// A null value means the reference must be rebuilt from texto before verifying;
        /// texto_TextChanged resets it to null.
        /// </summary>
        private string textoReferencia; // al recuperar un articulo iniciamos el texto de referencia, al escribir uno cambiamos la referencia para que coincidan

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Recuperar, Generar and Verificar start disabled and Acerca de starts as AcceptButton;
        /// Salir is CancelButton, so Esc closes the window.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.url = new System.Windows.Forms.TextBox();
            this.recuperar = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.consulta = new System.Windows.Forms.TextBox();
            this.resultado = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.consultar = new System.Windows.Forms.Button();
            this.texto = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.acercade = new System.Windows.Forms.Button();
            this.formatear = new System.Windows.Forms.Button();
            this.logo = new System.Windows.Forms.PictureBox();
            this.salir = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            this.SuspendLayout();
            // 
            // url
            // 
            this.url.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.url.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
            this.url.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.url.Location = new System.Drawing.Point(47, 15);
            this.url.Name = "url";
            this.url.Size = new System.Drawing.Size(381, 20);
            this.url.TabIndex = 0;
            this.url.TextChanged += new System.EventHandler(this.url_TextChanged);
            // 
            // recuperar
            // 
            this.recuperar.Enabled = false;
            this.recuperar.Location = new System.Drawing.Point(440, 13);
            this.recuperar.Name = "recuperar";
            this.recuperar.Size = new System.Drawing.Size(155, 23);
            this.recuperar.TabIndex = 1;
            this.recuperar.Text = "&Recuperar desde la Web";
            this.recuperar.UseVisualStyleBackColor = true;
            this.recuperar.Click += new System.EventHandler(this.iniciar_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "URL:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Frase contexto (opcional):";
            // 
            // consulta
            // 
            this.consulta.Location = new System.Drawing.Point(144, 43);
            this.consulta.Name = "consulta";
            this.consulta.Size = new System.Drawing.Size(284, 20);
            this.consulta.TabIndex = 3;
            this.consulta.TextChanged += new System.EventHandler(this.consulta_TextChanged);
            // 
            // resultado
            // 
            this.resultado.Location = new System.Drawing.Point(440, 170);
            this.resultado.Multiline = true;
            this.resultado.Name = "resultado";
            this.resultado.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.resultado.Size = new System.Drawing.Size(320, 305);
            this.resultado.TabIndex = 5;
            this.resultado.TextChanged += new System.EventHandler(this.resultado_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(437, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Palabras clave recuperadas:";
            // 
            // consultar
            // 
            this.consultar.Enabled = false;
            this.consultar.Location = new System.Drawing.Point(440, 41);
            this.consultar.Name = "consultar";
            this.consultar.Size = new System.Drawing.Size(155, 23);
            this.consultar.TabIndex = 4;
            this.consultar.Text = "&Generar Claves!";
            this.consultar.UseVisualStyleBackColor = true;
            this.consultar.Click += new System.EventHandler(this.consultar_Click);
            // 
            // texto
            // 
            this.texto.AcceptsReturn = true;
            this.texto.AcceptsTab = true;
            this.texto.AllowDrop = true;
            this.texto.Location = new System.Drawing.Point(12, 94);
            this.texto.MaxLength = 1048575;
            this.texto.Multiline = true;
            this.texto.Name = "texto";
            this.texto.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.texto.Size = new System.Drawing.Size(416, 410);
            this.texto.TabIndex = 2;
            this.texto.TextChanged += new System.EventHandler(this.texto_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(336, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Texto a analizar: Recuperar desde la Web o pegar del portapapeles...";
            // 
            // acercade
            // 
            this.acercade.Location = new System.Drawing.Point(605, 13);
            this.acercade.Name = "acercade";
            this.acercade.Size = new System.Drawing.Size(155, 23);
            this.acercade.TabIndex = 7;
            this.acercade.Text = "&Acerca de...";
            this.acercade.UseVisualStyleBackColor = true;
            this.acercade.Click += new System.EventHandler(this.button1_Click);
            // 
            // formatear
            // 
            this.formatear.Enabled = false;
            this.formatear.Location = new System.Drawing.Point(440, 481);
            this.formatear.Name = "formatear";
            this.formatear.Size = new System.Drawing.Size(320, 23);
            this.formatear.TabIndex = 6;
            this.formatear.Text = "&Verificar y dar formato a las claves";
            this.formatear.UseVisualStyleBackColor = true;
            this.formatear.Click += new System.EventHandler(this.formatear_Click);
            // 
            // logo
            // 
            this.logo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(65)))), ((int)(((byte)(74)))));
            this.logo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.logo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
            this.logo.Location = new System.Drawing.Point(440, 78);
            this.logo.Margin = new System.Windows.Forms.Padding(0);
            this.logo.Name = "logo";
            this.logo.Size = new System.Drawing.Size(320, 61);
            this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.logo.TabIndex = 14;
            this.logo.TabStop = false;
            this.logo.Click += new System.EventHandler(this.logo_Click);
            // 
            // salir
            // 
            this.salir.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.salir.Location = new System.Drawing.Point(605, 40);
            this.salir.Name = "salir";
            this.salir.Size = new System.Drawing.Size(155, 23);
            this.salir.TabIndex = 8;
            this.salir.Text = "&Salir";
            this.salir.UseVisualStyleBackColor = true;
            this.salir.Click += new System.EventHandler(this.salir_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.acercade;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.salir;
            this.ClientSize = new System.Drawing.Size(772, 516);
            this.Controls.Add(this.salir);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.formatear);
            this.Controls.Add(this.acercade);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.texto);
            this.Controls.Add(this.consultar);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.resultado);
            this.Controls.Add(this.consulta);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.recuperar);
            this.Controls.Add(this.url);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cliente CAS";
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void iniciar_Click(object sender, System.EventArgs e)
        {
            // A null Uri means the typed URL could not be parsed, and nothing else is done.
            Uri uri = Utils.GetUri(url.Text);
            if (uri == null)
            {
                MessageBox.Show("La Url debe tener un formato correcto!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            Chars query = Utils.GetQuery(uri);
            // A null or empty download is treated as a failure, and the wait cursor is restored
            // before returning.
            if (query == null || query.Length == 0)
            {
                MessageBox.Show("Ocurrio un error al intentar recibír el archivo de la Web!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Cursor = Cursors.Default;
                return;
            }
            // filtro todos los códigos HTML
            Utils.Html2Text(query);
            // actualizamos el texto
            texto.Text = query.ToString();
            this.Cursor = Cursors.Default;
        }

        private void url_TextChanged(object sender, System.EventArgs e)
        {
            if (url.Text.Length != 0)
            {
                if (!recuperar.Enabled) recuperar.Enabled = true;
                // Once a URL is typed, Enter triggers the fetch.
                if (this.AcceptButton != recuperar) this.AcceptButton = recuperar;
            }
            else
            {
                if (recuperar.Enabled) recuperar.Enabled = false;
                updateAccept();
            }
        }

        private void texto_TextChanged(object sender, System.EventArgs e)
        {
            if (texto.Text.Length != 0)
            {
                if (!consultar.Enabled) consultar.Enabled = true;
                if (this.AcceptButton != consultar) this.AcceptButton = consultar;
                // Any edit invalidates the reference built by the last Generate, so
                // formatear_Click rebuilds it from the current text.
                if (textoReferencia != null) textoReferencia = null; // el texto a cambiado, hay que recalcular el texto de referencia
            }
            else
            {
                if (consultar.Enabled) consultar.Enabled = false;
                updateAccept();
            }
        }

        /// <summary>
        /// Picks the furthest enabled step as AcceptButton, in the order Verificar, Generar,
        /// Recuperar, then Acerca de.
        /// </summary>
        private void updateAccept()
        {
            if (formatear.Enabled)
            {
                if (this.AcceptButton != formatear) this.AcceptButton = formatear;
            }
            else if (consultar.Enabled)
            {
                if (this.AcceptButton != consultar) this.AcceptButton = consultar;
            }
            else if (recuperar.Enabled)
            {
                if (this.AcceptButton != recuperar) this.AcceptButton = recuperar;
            }
            else if (this.AcceptButton != acercade) this.AcceptButton = acercade;
        }

        private void consultar_Click(object sender, System.EventArgs e)
        {
            string localTexto = texto.Text.Trim();
            if (localTexto.Length == 0)
            {
                MessageBox.Show("La cadena de texto está vacia!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The trimmed text is kept as the reference for the later Verify step.
            textoReferencia = localTexto; // referencia

            // analizamos el texto
            this.Cursor = Cursors.WaitCursor;
            // llamada al servicio de indexado de texto de yahoo
            // the appSettings key TermExtractionUrl in app.config can point it elsewhere
            Uri uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["TermExtractionUrl"] ?? "http://api.search.yahoo.com/ContentAnalysisService/V1/termExtraction");
            HttpWebRequest postRequest = HttpWebRequest.Create(uri) as HttpWebRequest;
            postRequest.Method = "POST";
            postRequest.ContentType = "application/x-www-form-urlencoded";
            Chars parametros = new Chars(); // donde almacenaremos los parametros de entrada y salida

            parametros.Append("appid=");
            // The request body is form-urlencoded with appid, the escaped text as context, and an
            // optional escaped query.
            parametros.Append(HttpUtility.UrlEncode("YOUR_YAHOO_APP_ID"));
            parametros.Append("&context=");
            parametros.Append(HttpUtility.UrlEncode(localTexto));

            string localFraseContexto = consulta.Text.Trim();
            if (localFraseContexto.Length > 0)
            {
                parametros.Append("&query=");
                parametros.Append(HttpUtility.UrlEncode(localFraseContexto));
            }

            // envio del request
            byte[] data = Encoding.UTF8.GetBytes(parametros.Array, 0, parametros.Length);
            postRequest.ContentLength = data.Length;
            
            DataSet dataSet = new DataSet();
            DataTable resultset = null;
            HttpWebResponse response = null;
            int cantidad = 0;
            try
            {
                using (Stream stream = postRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                response = postRequest.GetResponse() as HttpWebResponse;
                dataSet.ReadXml(response.GetResponseStream());
                // The first table read from the XML response holds the terms. Each row's first
                // column is trimmed and lowercased, and empty values are skipped without being
                // counted.
                resultset = dataSet.Tables[0];

                // Nos aseguramos que la cadena resultado esta vacia
                parametros.Clear();
                // parseo del codigo xml de respuesta.
                foreach (DataRow row in resultset.Rows)
                {
                    if (row.ItemArray[0] != null)
                    {
                        string palabra = row.ItemArray[0].ToString().Trim().ToLower();
                        if (palabra.Length != 0)
                        {
                            parametros.Append(palabra);
                            parametros.Append(',');
                            cantidad++;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("No se pudo recibír o interpretar correctamente la lista de claves!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            finally
            {
                if (resultset != null) resultset.Dispose();
                if (dataSet != null) dataSet.Dispose();
                if (response != null) response.Close();
                this.Cursor = Cursors.Default;
            }
            if (parametros.Length != 0)
            {
                // Drops the trailing comma; for terms "seo" and "web" the buffer goes from
                // "seo,web," to "seo,web", and the label reports 2 keys and 7 characters.
                parametros.Length--; // quitamos la ultima coma
                parametros.ToLower();
                label3.Text = "Se recuperaron " + cantidad.ToString() + " claves (" + parametros.Length + " carácteres):";
                resultado.Text = parametros.ToString();

                // The term list is placed before the reference text, so every term the service
                // returned is found by the substring check in formatear_Click. Terms the user adds
                // must appear in the text itself.
                parametros.Append(textoReferencia);
                parametros.ToLower();
                textoReferencia = parametros.ToString();
            }
            else
            {
                label3.Text = "No se recuperaron palabras clave!";
                resultado.Text = "";
            }
            // Setting resultado.Text enabled Verificar through resultado_TextChanged; it is
            // disabled again so that a fresh list is verified only after it is edited.
            formatear.Enabled = false;
            
        }

        private void acercade_Click(object sender, System.EventArgs e)
        {
            AcercaDeFree.MostrarAcercaDe(this, false);
        }

        private void logo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the LorviTro site from the logo; any failure to start the process is
                // ignored.
                System.Diagnostics.Process.Start(RutLiterales.LORVITRO_URL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The About button's Click event is wired to this handler in InitializeComponent.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            AcercaDeFree.MostrarAcercaDe(this, false);
        }

        private void salir_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void resultado_TextChanged(object sender, System.EventArgs e)
        {
            // A non-empty key list enables Verificar and makes it the Enter target. An empty list
            // falls back through updateAccept.
            if (resultado.Text.Length != 0)
            {
                if (!formatear.Enabled) formatear.Enabled = true;
                if (this.AcceptButton != formatear) this.AcceptButton = formatear;
            }
            else
            {
                if (formatear.Enabled) formatear.Enabled = false;
                updateAccept();
            }
        }

        private void formatear_Click(object sender, System.EventArgs e)
        {
            // With no reference from a recent Generate, the current text lowercased invariantly
            // becomes the reference, so only terms occurring in it survive.
            if (textoReferencia == null) textoReferencia = Texts.ToLower(texto.Text, TableCase.Invariant);
            string localClaves = resultado.Text.ToLower();
            // Keys may be separated by comma, tab, semicolon or pipe, and all are rejoined with
            // commas below.
            Strings campos = new Strings(Texts.Split(localClaves, true, true, ',', '\t', ';', '|'), true);
            for (int i = 0; i < campos.Length; i++)
            {
                int j = campos.LastIndexOf(campos[i]);
                // When a later copy exists (j != i), that copy is removed and index i is checked
                // again. A term absent from the reference is removed at its own index. For
                // example, "a,b,a" with both terms in the text becomes "a,b".
                if (j != i || textoReferencia.IndexOf(campos[i], StringComparison.Ordinal) == -1)
                {
                    campos.RemoveAt(j);
                    i--;
                }
            }
            SB localSB = new SB(Texts.Join(',', false, false, campos.ArrayCompact), true);
            if (localSB.Length != 0)
            {
                label3.Text = "La cadena contiene " + campos.Length.ToString() + " claves (" + localSB.Length + " carácteres):";
                resultado.Text = localSB.String;
            }
            else
            {
                label3.Text = "No se detectaron palabras clave!";
                resultado.Text = "";
            }
            // Assigning resultado.Text re-enables Verificar, so it is turned off after the
            // assignment.
            formatear.Enabled = false;
        }

        private void consulta_TextChanged(object sender, System.EventArgs e)
        {
            // Editing the context phrase has the same effect as editing the text: it clears the
            // reference and refreshes the Generar button.
            this.texto_TextChanged(null, null);
        }
    }
}
