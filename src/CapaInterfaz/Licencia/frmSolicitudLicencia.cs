/*
 * Builds the dialog around the request code and the page address it is given, drawing the QR from
 * the address alone. The copy button puts the code on the clipboard, the open button hands the
 * address to the system, and the other two buttons close the dialog with OK or Cancel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Lego.CapaLogica.Licencia;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Activation without internet: shows the request code and the page (with its QR, for a
    /// phone) where the signed answer is obtained. OK means the user has the answer to load.
    /// </summary>
    public class frmSolicitudLicencia : Form
    {
        /// <summary>
        /// Kept for BtnAbrir_Click, which runs after the constructor.
        /// </summary>
        private readonly string url;

        public frmSolicitudLicencia(string codigo, string url)
        {
            this.url = url;
            Text = "Activar sin internet";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(560, 330);
            var lblPasos = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(330, 90),
                Text = "1. Copie el código de solicitud o escanee el QR con un celular.\n2. En la página de activación obtenga la respuesta firmada.\n3. Presione \"Cargar respuesta\" y péguela."
            };
            var txtCodigo = new TextBox { Location = new Point(12, 110), Size = new Size(330, 120), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = codigo };
            var txtUrl = new TextBox { Location = new Point(12, 238), Size = new Size(536, 22), ReadOnly = true, Text = url };
            // The QR encodes url, not the request code, so the phone reaches the page; the code
            // itself travels only through the box and the clipboard.
            var picQr = new PictureBox { Location = new Point(352, 12), Size = new Size(196, 196), SizeMode = PictureBoxSizeMode.Zoom, Image = QrLicencia.Generar(url) };
            var btnCopiar = new Button { Location = new Point(12, 286), Size = new Size(120, 30), Text = "Copiar código" };
            var btnAbrir = new Button { Location = new Point(138, 286), Size = new Size(120, 30), Text = "Abrir página" };
            // No handler: closing with OK is all it does, and the answer is loaded by whoever
            // opened the dialog.
            var btnCargar = new Button { Location = new Point(318, 286), Size = new Size(130, 30), Text = "Cargar respuesta", DialogResult = DialogResult.OK };
            var btnCancelar = new Button { Location = new Point(454, 286), Size = new Size(94, 30), Text = "Cancelar", DialogResult = DialogResult.Cancel };
            // Copies the code as it was passed in, not the box's text.
            btnCopiar.Click += (s, e) => Clipboard.SetText(codigo);
            btnAbrir.Click += BtnAbrir_Click;
            Controls.AddRange(new Control[] { lblPasos, txtCodigo, txtUrl, picQr, btnCopiar, btnAbrir, btnCargar, btnCancelar });
            CancelButton = btnCancelar;
        }

        private void BtnAbrir_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start with an address opens the system's default handler for it; any
                // failure, such as no registered browser, falls to the message below pointing to
                // the other two ways.
                Process.Start(url);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "No se pudo abrir el navegador. Copie el enlace o escanee el QR con el celular.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
