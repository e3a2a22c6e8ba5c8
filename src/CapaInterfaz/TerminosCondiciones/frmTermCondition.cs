/*
 * Shows the service contract PDF in one of two modes. Passing "AcercaDe" gives a read-only view
 * whose Salir button just closes it. Any other value asks the user to tick the checkbox and
 * accept, which stores TermCond=true in the executable's configuration file. Cancelling, or
 * closing without accepting, exits the whole application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using PdfiumViewer;

namespace Lego.CapaInterfaz.TerminosCondiciones
{
    public partial class frmTermCondition : Form
    {
        /// <summary>
        /// Must be true before Close is called, because the FormClosed handler exits the
        /// application whenever it is false.
        /// </summary>
        public bool IsAceptar;
        private string valsal = "";

        public frmTermCondition(string val = "")
        {
            InitializeComponent();
            if (val.Equals("AcercaDe"))
            {
                this.btnSalir.Text = "Salir";
                this.btntermcond.Visible = false;
                this.chckBxtermcond.Visible = false;             
            }
            else
            {
                this.btnSalir.Text = "Cancelar";
                this.btntermcond.Visible = true;
                this.chckBxtermcond.Visible = true;
            }
            this.valsal = val;
            LoadPolicy("Contrato_servicios_Selnobex.pdf");
        }

        private void btntermcond_Click(object sender, EventArgs e)
        {
            if (chckBxtermcond.Checked == true)
            {
                Configuration c = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Removing the key first leaves a single TermCond setting holding true, whether or
                // not it existed before.
                c.AppSettings.Settings.Remove("TermCond");
                c.AppSettings.Settings.Add("TermCond", "true");
                c.Save(ConfigurationSaveMode.Modified);
                // Refreshing the section makes later reads through
                // ConfigurationManager.AppSettings see the saved value.
                ConfigurationManager.RefreshSection(c.AppSettings.SectionInformation.Name);
                IsAceptar = true;
                this.Close();
            }
            else
            {
                MessageBox.Show(this, "Por favor aceptar terminos y condiciones para continuar", "Error terminos y condiciones", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            if (this.valsal.Equals("AcercaDe"))
            {
                IsAceptar = true;
                this.Close();
            }
            else
            {
                IsAceptar = false;
                Application.Exit();
            }
        }

        private void frmTermCondition_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!IsAceptar)
                Application.Exit();
        }

        private void LoadPolicy(string _arch)
        {
            // A relative name is resolved against the current working directory; when no file is
            // found the viewer stays empty.
            if (File.Exists(_arch))
            {
                PdfDocument document = PdfDocument.Load(_arch);
                this.pdfViewer.Document = document;
            }
        }
    }
}
