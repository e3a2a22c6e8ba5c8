/*
 * Renders the document once, in the constructor, to a temp PDF that the viewer loads; Guardar
 * copies that file, and closing the form releases and deletes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using PdfiumViewer;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Shows a report: the document is rendered to a PDF file and shown in the viewer, and can be
    /// saved where the user chooses.
    /// </summary>
    public class frmInforme : Form
    {
        private readonly PdfViewer pdfViewer = new PdfViewer();
        /// <summary>
        /// A new GUID per form ("N" gives 32 hex digits, no dashes) keeps two open reports from
        /// sharing a file.
        /// </summary>
        private readonly string archivo = Path.Combine(Path.GetTempPath(), "Lego-informe-" + Guid.NewGuid().ToString("N") + ".pdf");

        public frmInforme(Document documento)
        {
            Text = "Informe";
            var barra = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36, FlowDirection = FlowDirection.RightToLeft, BackColor = System.Drawing.Color.FromArgb(240, 240, 240) };
            var btnCerrar = new Button { Text = "Cerrar", Width = 90, Height = 28 };
            var btnGuardar = new Button { Text = "Guardar PDF", Width = 110, Height = 28 };
            btnCerrar.Click += (s, e) => Close();
            btnGuardar.Click += (s, e) => Guardar();
            // The bar flows right to left, so Cerrar, added first, ends up rightmost with Guardar
            // to its left.
            barra.Controls.Add(btnCerrar);
            barra.Controls.Add(btnGuardar);
            pdfViewer.Dock = DockStyle.Fill;
            pdfViewer.ZoomMode = PdfViewerZoomMode.FitWidth;
            // The filling viewer is added before the bar because docking lays out the last-added
            // control first; the other order would let the viewer cover the bar.
            Controls.Add(pdfViewer);
            Controls.Add(barra);

            // The true argument asks MigraDoc for Unicode text encoding.
            var renderizador = new PdfDocumentRenderer(true) { Document = documento };
            renderizador.RenderDocument();
            renderizador.PdfDocument.Save(archivo);
            pdfViewer.Document = PdfDocument.Load(archivo);
        }

        private void Guardar()
        {
            using (var sfd = new SaveFileDialog { Filter = "Archivos PDF (*.pdf)|*.pdf", FileName = "Informe.pdf" })
            {
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // Overwrites an existing file of that name; the save dialog has the user
                    // confirm that by default.
                    File.Copy(archivo, sfd.FileName, true);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The loaded document is disposed first so the file it was read from is released
            // before it is deleted.
            if (pdfViewer.Document != null) pdfViewer.Document.Dispose();
            File.Delete(archivo);
        }
    }
}
