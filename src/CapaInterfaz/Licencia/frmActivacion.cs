/*
 * Sends the pasted code to LlaveSoft.RegistrarActivacion and shows the message it returns, with an
 * information icon on success and a warning otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Legacy activation, second step: registers the activation code the maker answered.
    /// </summary>
    public class frmActivacion : Form
    {
        private readonly TextBox txtCodigo = new TextBox();

        public frmActivacion()
        {
            Text = "Activación";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 170);
            Controls.Add(new Label { Location = new Point(12, 12), Size = new Size(436, 20), Text = "Código de activación:" });
            txtCodigo.SetBounds(12, 36, 436, 80);
            txtCodigo.Multiline = true;
            var btnActivar = new Button { Location = new Point(238, 126), Size = new Size(100, 30), Text = "Activar" };
            // Its DialogResult closes the form when it is shown as a dialog; CancelButton lets Esc
            // do the same.
            var btnCerrar = new Button { Location = new Point(348, 126), Size = new Size(100, 30), Text = "Cerrar", DialogResult = DialogResult.Cancel };
            btnActivar.Click += BtnActivar_Click;
            Controls.AddRange(new Control[] { txtCodigo, btnActivar, btnCerrar });
            CancelButton = btnCerrar;
        }

        private void BtnActivar_Click(object sender, EventArgs e)
        {
            string mensaje;
            // Trimming drops the spaces and line breaks that often come pasted around the code.
            bool activado = LlaveSoft.RegistrarActivacion(txtCodigo.Text.Trim(), out mensaje);
            MessageBox.Show(this, mensaje, Text, MessageBoxButtons.OK, activado ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            // After a failure the form stays open so the code can be corrected and tried again.
            if (activado) Close();
        }
    }
}
