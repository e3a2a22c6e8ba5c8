using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Lego.CapaLogica.Licencia;
using log4net;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Dialogo de compra asistida: abre la pagina de compra en el navegador
    /// y/o muestra un QR con el enlace (para escanear con un celular si la PC no tiene
    /// internet).
    /// </summary>
    public partial class frmComprarLicencia : Form
    {
        /// <summary>
        /// Read once, so the text box, QR and clipboard show the same link.
        /// </summary>
        private readonly string url;

        public frmComprarLicencia()
        {
            InitializeComponent();
            url = LicenciaApi.UrlCompra();
            txtEnlace.Text = url;
            picQr.Image = QrLicencia.Generar(url);
        }

        private void btnAbrir_Click(object sender, EventArgs e)
        {
            try
            {
                // On .NET Framework, Process.Start opens the URL through the shell in the default
                // browser; a failure throws into the warning below.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MessageBox.Show(this, "No se pudo abrir el navegador. Copie el enlace o escanee el QR con el celular.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCopiar_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(url);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            // PictureBox never disposes an assigned Image, so the QR bitmap from the constructor
            // is released here.
            if (disposing && picQr.Image != null) picQr.Image.Dispose();
            base.Dispose(disposing);
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
