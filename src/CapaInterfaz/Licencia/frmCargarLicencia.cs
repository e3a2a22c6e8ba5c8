/*
 * Builds a fixed dialog whose multiline box holds the pasted text; the text is read through Texto
 * once the dialog has returned OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Takes the signed licences the user pastes, one a line.
    /// </summary>
    public class frmCargarLicencia : Form
    {
        private readonly TextBox txtLicencias = new TextBox();

        /// <summary>
        /// The raw text, untrimmed and with its line breaks; nothing here splits it into licences.
        /// </summary>
        public string Texto
        {
            get { return txtLicencias.Text; }
        }

        public frmCargarLicencia()
        {
            Text = "Cargar licencia";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(520, 300);
            var lblAyuda = new Label { Location = new Point(12, 12), Size = new Size(496, 20), Text = "Pegue la licencia firmada (una por línea):" };
            txtLicencias.SetBounds(12, 36, 496, 210);
            txtLicencias.Multiline = true;
            txtLicencias.ScrollBars = ScrollBars.Vertical;
            // Both buttons close the dialog only through their DialogResult, with no click
            // handler; Esc acts as Cancel.
            var btnAceptar = new Button { Location = new Point(320, 258), Size = new Size(90, 30), Text = "Cargar", DialogResult = DialogResult.OK };
            var btnCancelar = new Button { Location = new Point(418, 258), Size = new Size(90, 30), Text = "Cancelar", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lblAyuda, txtLicencias, btnAceptar, btnCancelar });
            CancelButton = btnCancelar;
        }
    }
}
