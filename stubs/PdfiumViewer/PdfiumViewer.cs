// Stand-in for the PdfiumViewer library (a PDF viewer control over the native PDFium), which
// cannot be had on these machines. PdfDocument.Load renders each page of the file to an image
// with poppler-utils' pdftoppm; PdfViewer shows those pages one below the other, scaled to its
// width (FitWidth, the zoom mode the program sets).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PdfiumViewer
{
    /// <summary>
    /// Load turns each page into a PNG in a temporary folder, which is deleted even on failure, and
    /// keeps the pages as bitmaps that Dispose frees. Setting Document shows one picture per page,
    /// rescaled to the panel's width on each resize. This enum lacks the library's FitHeight and
    /// FitBest, and ZoomMode is never read.
    /// </summary>
    public enum PdfViewerZoomMode
    {
        FitWidth
    }

    public sealed class PdfDocument : IDisposable
    {
        public IList<Image> Pages { get; private set; }

        private PdfDocument(IList<Image> pages)
        {
            Pages = pages;
        }

        public static PdfDocument Load(string path)
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "pdf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            try
            {
                var inicio = new ProcessStartInfo("pdftoppm", "-png -r 96 \"" + Path.GetFullPath(path) + "\" \"" + Path.Combine(carpeta, "pagina") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true
                };
                using (Process proceso = Process.Start(inicio))
                {
                    string error = proceso.StandardError.ReadToEnd();
                    proceso.WaitForExit();
                    if (proceso.ExitCode != 0) throw new IOException("No se pudo leer el PDF: " + error);
                }
                var paginas = Directory.GetFiles(carpeta, "*.png").OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => (Image)new Bitmap(new MemoryStream(File.ReadAllBytes(f)))).ToList();
                return new PdfDocument(paginas);
            }
            finally
            {
                Directory.Delete(carpeta, true);
            }
        }

        public void Dispose()
        {
            foreach (Image pagina in Pages) pagina.Dispose();
        }
    }

    public class PdfViewer : UserControl
    {
        private readonly FlowLayoutPanel paginas = new FlowLayoutPanel();
        private PdfDocument document;

        public PdfViewer()
        {
            paginas.Dock = DockStyle.Fill;
            paginas.AutoScroll = true;
            paginas.FlowDirection = FlowDirection.TopDown;
            paginas.WrapContents = false;
            paginas.BackColor = Color.Gray;
            Controls.Add(paginas);
            paginas.Resize += (s, e) => Ajustar();
        }

        public PdfViewerZoomMode ZoomMode { get; set; }

        public PdfDocument Document
        {
            get { return document; }
            set
            {
                document = value;
                paginas.Controls.Clear();
                if (document == null) return;
                foreach (Image pagina in document.Pages)
                {
                    paginas.Controls.Add(new PictureBox { Image = pagina, SizeMode = PictureBoxSizeMode.Zoom, Margin = new Padding(4) });
                }
                Ajustar();
            }
        }

        private void Ajustar()
        {
            int ancho = Math.Max(1, paginas.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 8);
            foreach (PictureBox pagina in paginas.Controls)
            {
                Size original = pagina.Image.Size;
                pagina.Size = new Size(ancho, original.Height * ancho / original.Width);
            }
        }
    }
}
