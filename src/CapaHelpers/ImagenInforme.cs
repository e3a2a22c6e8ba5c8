/*
 * Wraps an image file as a MigraDocCore image source. The constructor reads the whole file into
 * memory and decodes it once into a Bitmap. The size and save members then answer from that
 * Bitmap, so the file is read only at construction.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// An image file for a MigraDocCore report, read with System.Drawing.
    /// </summary>
    public class ImagenInforme : ImageSource.IImageSource
    {
        private readonly Bitmap imagen;

        public ImagenInforme(string archivo)
        {
            Name = archivo;
            imagen = new Bitmap(new MemoryStream(File.ReadAllBytes(archivo)));
        }

        public int Width
        {
            get { return imagen.Width; }
        }

        public int Height
        {
            get { return imagen.Height; }
        }

        public string Name { get; private set; }

        public bool Transparent
        {
            // Images are always reported as opaque, whatever the file holds.
            get { return false; }
        }

        public void SaveAsJpeg(MemoryStream ms)
        {
            imagen.Save(ms, ImageFormat.Jpeg);
        }

        public void SaveAsPdfBitmap(MemoryStream ms)
        {
            imagen.Save(ms, ImageFormat.Bmp);
        }
    }
}
