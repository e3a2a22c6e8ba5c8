/*
 * Renders text as a black-on-white QR code image with a quiet zone at error-correction level M,
 * with qr_size giving the pixels per module.
 */
using System.Drawing;
using QRCoder;
using System.Xml.Serialization;

namespace Lego.CapaHelpers
{
    public static class QRUtilidades
    {
        public static Image GenerarQRCode(string xml, float qr_size, bool xmlClear, bool lite)
        {
            var qrEncoder = new QRCoder.QRCodeGenerator();
            var qrCodeData = qrEncoder.CreateQrCode(xml, QRCoder.QRCodeGenerator.ECCLevel.M);
            var QRimg = new QRCoder.QRCode(qrCodeData);
            var size = qr_size;
            // Lite mode shrinks the module size: 40 becomes (40/2)-10 = 10.
            if (lite) size = (size /2)-10;
            return QRimg.GetGraphic((int)size, Color.Black, Color.White, true);
        }
    }
}
