using System;
using System.IO.Ports;
using System.Text;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// Sends ASCII text to a device's clock over a serial port.
    /// </summary>
    public class ComunicacionSerie
    {
        private SerialPort puerto;

        /// <summary>
        /// False while an operator block is being sent.
        /// </summary>
        public bool Ver_numerooperador { get; set; } = true;

        public void AbrirCom(string nombre, int baudRate)
        {
            puerto = new SerialPort(nombre, baudRate, Parity.None, 8, StopBits.One);
            puerto.Open();
        }

        public bool EnviarStringRelojComAscii(byte[] datos)
        {
            try
            {
                puerto.Write(datos, 0, datos.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the date and time as "dd/MM/yy HH:mm:ss" and a line break.
        /// </summary>
        public bool EnviarFechaHoraComAscii(DateTime fechaHora)
        {
            return EnviarStringRelojComAscii(Encoding.ASCII.GetBytes(fechaHora.ToString("dd/MM/yy HH:mm:ss") + "\r\n"));
        }

        public void CerrarCom()
        {
            if (puerto != null && puerto.IsOpen)
            {
                puerto.Close();
            }
        }
    }
}
