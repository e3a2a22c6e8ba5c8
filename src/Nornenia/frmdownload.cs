/*
 * A small progress window that downloads the installer when it is shown, moves the bar from
 * WebClient's progress events and, once the file is complete, starts it and closes. Cancelling, a
 * download error or a failure to start the installer closes the window with iscomplete still
 * false; errors are first shown in a warning.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Lego.Nornenia
{
    /// <summary>
    /// Downloads the installer of the new version from the maker's service and starts it;
    /// iscomplete tells whether it was started.
    /// </summary>
    public class frmdownload : Form
    {
        private readonly Label lblEstado = new Label();
        private readonly ProgressBar pgbDescarga = new ProgressBar();
        private readonly Button btnCancelar = new Button();
        private readonly WebClient cliente = new WebClient();
        /// <summary>
        /// The same temp-folder file each time, so a new download overwrites the last.
        /// </summary>
        private readonly string archivo = Path.Combine(Path.GetTempPath(), "Lego-instalador.exe");

        public bool iscomplete;

        public frmdownload()
        {
            Text = "Actualización";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 120);
            lblEstado.SetBounds(12, 12, 376, 20);
            lblEstado.Text = "Descargando la nueva versión de " + LoginInfo.ProductName + "...";
            pgbDescarga.SetBounds(12, 40, 376, 22);
            btnCancelar.SetBounds(300, 78, 88, 28);
            btnCancelar.Text = "Cancelar";
            // After CancelAsync the completion event still fires with Cancelled set, and
            // Descargado returns at once.
            btnCancelar.Click += (s, e) => { cliente.CancelAsync(); Close(); };
            Controls.AddRange(new Control[] { lblEstado, pgbDescarga, btnCancelar });
            cliente.DownloadProgressChanged += (s, e) => pgbDescarga.Value = e.ProgressPercentage;
            cliente.DownloadFileCompleted += Descargado;
            // Starting on Shown lets the window appear before the download begins.
            Shown += (s, e) => Descargar();
        }

        private void Descargar()
        {
            try
            {
                // A missing ApiSelnobex setting leaves a relative address, which new Uri rejects,
                // so Fallo runs.
                cliente.DownloadFileAsync(new Uri(ConfigurationManager.AppSettings["ApiSelnobex"] + "Download/Installer?Softname="
                    + Uri.EscapeDataString(LoginInfo.ProductName) + "&version=" + Uri.EscapeDataString(LoginInfo.version)), archivo);
            }
            catch (Exception ex)
            {
                Fallo(ex.Message);
            }
        }

        private void Descargado(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled) return;
            if (e.Error != null)
            {
                Fallo(e.Error.Message);
                return;
            }
            try
            {
                // Starts the downloaded file; iscomplete is set only if that succeeds.
                Process.Start(archivo);
                iscomplete = true;
                Close();
            }
            catch (Exception ex)
            {
                Fallo(ex.Message);
            }
        }

        private void Fallo(string motivo)
        {
            MessageBox.Show(this, "No se pudo descargar la actualización: " + motivo, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Close();
        }
    }
}
