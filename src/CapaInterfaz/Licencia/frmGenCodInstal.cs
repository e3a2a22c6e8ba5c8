/*
 * Lays out three input boxes, checks that all are filled and asks LlaveSoft.BuildCodInst for the
 * code, which lands in a read-only box to be copied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Legacy activation, first step: builds this installation's code from the order number,
    /// company and workstation, stores it and shows it to be sent to the maker.
    /// </summary>
    public class frmGenCodInstal : Form
    {
        private readonly TextBox txtSos = new TextBox();
        private readonly TextBox txtRazon = new TextBox();
        private readonly TextBox txtEstacion = new TextBox();
        private readonly TextBox txtCodigo = new TextBox();

        public frmGenCodInstal()
        {
            Text = "Generar código de instalación";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 250);
            string[] etiquetas = { "SOS:", "Razón social:", "Estación:" };
            TextBox[] campos = { txtSos, txtRazon, txtEstacion };
            // Rows are 30 px apart: row 0 has its box at y 12 and its label at y 16, row 2 has
            // them at 72 and 76, so each label sits 4 px below its box's top.
            for (int i = 0; i < campos.Length; i++)
            {
                Controls.Add(new Label { Location = new Point(12, 16 + i * 30), Size = new Size(100, 20), Text = etiquetas[i] });
                campos[i].SetBounds(116, 12 + i * 30, 332, 22);
                Controls.Add(campos[i]);
            }
            txtCodigo.SetBounds(12, 110, 436, 80);
            txtCodigo.Multiline = true;
            // Read-only so the code can be selected and copied but not altered before it is sent.
            txtCodigo.ReadOnly = true;
            var btnGenerar = new Button { Location = new Point(238, 204), Size = new Size(100, 30), Text = "Generar" };
            var btnCerrar = new Button { Location = new Point(348, 204), Size = new Size(100, 30), Text = "Cerrar", DialogResult = DialogResult.Cancel };
            btnGenerar.Click += BtnGenerar_Click;
            Controls.AddRange(new Control[] { txtCodigo, btnGenerar, btnCerrar });
            CancelButton = btnCerrar;
        }

        private void BtnGenerar_Click(object sender, EventArgs e)
        {
            // Text made only of spaces counts as empty; the same trimmed values are passed to
            // BuildCodInst.
            if (txtSos.Text.Trim() == "" || txtRazon.Text.Trim() == "" || txtEstacion.Text.Trim() == "")
            {
                MessageBox.Show(this, "Complete la SOS, la razón social y la estación.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string codigo;
            // A false result leaves any earlier code in the box and is reported as a failure to
            // read the disk serial number, the only cause this form names.
            if (LlaveSoft.BuildCodInst(txtSos.Text.Trim(), txtRazon.Text.Trim(), txtEstacion.Text.Trim(), out codigo))
            {
                txtCodigo.Text = codigo;
            }
            else
            {
                MessageBox.Show(this, "No se pudo generar el código de instalación: no se pudo leer el número de serie del disco.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
