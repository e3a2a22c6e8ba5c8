/*
 * Keeps one Modbus connection per device serial number in a shared dictionary and runs register
 * reads (function 3) and writes (function 16) over it. Open picks the transport and replaces any
 * earlier connection for that serial; SendFc3 and SendFc16 build the request PDU, Intercambiar
 * looks up the connection and serialises exchanges on it, and the transport class frames the PDU,
 * sends it, reads the reply and strips the framing again. Failures, thrown or detected, come back
 * as false or null rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using Lego.CapaHelpers;

namespace ModBusValvatro
{
    /// <summary>
    /// Modbus master for the weighing indicators, one connection per device serial number. A port
    /// "COMn" is Modbus RTU over that serial port; an IP address is Modbus TCP to that address, with
    /// the baud-rate field holding the TCP port. A timeout or a failed exchange answers false.
    /// </summary>
    public static class modbusValvatro
    {
        /// <summary>
        /// Milliseconds allowed for the TCP connect and for every serial or socket read and write.
        /// </summary>
        private const int Espera = 2000;
        /// <summary>
        /// Keyed by device serial number; every access to the map locks the map itself.
        /// </summary>
        private static readonly Dictionary<int, Conexion> conexiones = new Dictionary<int, Conexion>();

        public static bool Open(string puerto, int baudRateOTcpPort, int serial)
        {
            lock (conexiones)
            {
                // Closing first means a reopened serial never leaves its old port or socket open.
                Close(serial);
                try
                {
                    // A COM prefix in any case picks RTU; any other text is taken as a host for
                    // TCP. A constructor that fails throws, and Open returns false with nothing
                    // stored.
                    Conexion conexion = puerto.StartsWith("COM", StringComparison.OrdinalIgnoreCase)
                        ? (Conexion)new ConexionRtu(puerto, baudRateOTcpPort)
                        : new ConexionTcp(puerto, baudRateOTcpPort);
                    conexiones[serial] = conexion;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static bool Close(int serial)
        {
            lock (conexiones)
            {
                Conexion conexion;
                if (!conexiones.TryGetValue(serial, out conexion)) return false;
                conexiones.Remove(serial);
                conexion.Dispose();
                return true;
            }
        }

        public static bool connected(int serial)
        {
            lock (conexiones)
            {
                Conexion conexion;
                return conexiones.TryGetValue(serial, out conexion) && conexion.Abierta;
            }
        }

        /// <summary>
        /// Function 3: reads count holding registers from address into buffer.
        /// </summary>
        public static bool SendFc3(byte slave, ushort address, ushort count, ref ushort[] buffer, int serial)
        {
            // The PDU is the function code, then address and count with the high byte first:
            // address 0x0102 and count 2 give 03 01 02 00 02.
            byte[] respuesta = Intercambiar(serial, slave, new byte[] { 3, (byte)(address >> 8), (byte)address, (byte)(count >> 8), (byte)count });
            // A good reply is function code, byte count and two bytes per register: for count 2 it
            // is 6 bytes with byte count 4.
            if (respuesta == null || respuesta.Length != 2 + count * 2 || respuesta[1] != count * 2) return false;
            // A caller's array that is long enough is filled in place; only a null or short one is
            // replaced.
            if (buffer == null || buffer.Length < count) buffer = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                buffer[i] = (ushort)((respuesta[2 + i * 2] << 8) | respuesta[3 + i * 2]);
            }
            return true;
        }

        /// <summary>
        /// Function 16: writes the first count values of buffer to the registers from address on.
        /// </summary>
        public static bool SendFc16(byte slave, ushort address, ushort count, ushort[] buffer, int serial)
        {
            // Function code, address (2), count (2), byte count (1), then two bytes per value:
            // three values make 12 bytes.
            byte[] pedido = new byte[6 + count * 2];
            pedido[0] = 16;
            pedido[1] = (byte)(address >> 8);
            pedido[2] = (byte)address;
            pedido[3] = (byte)(count >> 8);
            pedido[4] = (byte)count;
            pedido[5] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                pedido[6 + i * 2] = (byte)(buffer[i] >> 8);
                pedido[7 + i * 2] = (byte)buffer[i];
            }
            byte[] respuesta = Intercambiar(serial, slave, pedido);
            // The reply echoes function, address and count, 5 bytes; only the echoed address is
            // compared.
            return respuesta != null && respuesta.Length == 5 && respuesta[1] == pedido[1] && respuesta[2] == pedido[2];
        }

        /// <summary>
        /// Sends one request (function code and data) and returns the reply with the same function
        /// code, or null on an exception reply, a timeout or a broken link.
        /// </summary>
        private static byte[] Intercambiar(int serial, byte slave, byte[] pedido)
        {
            Conexion conexion;
            // The map lock is held only for the lookup; the connection's own lock then allows one
            // exchange at a time per device without holding up other devices.
            lock (conexiones)
            {
                if (!conexiones.TryGetValue(serial, out conexion)) return null;
            }
            lock (conexion)
            {
                try
                {
                    byte[] respuesta = conexion.Intercambiar(slave, pedido);
                    // An exception reply carries the function code with bit 0x80 set, so it fails
                    // this match and gives null.
                    return respuesta != null && respuesta.Length > 1 && respuesta[0] == pedido[0] ? respuesta : null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        private abstract class Conexion : IDisposable
        {
            public abstract bool Abierta { get; }
            public abstract byte[] Intercambiar(byte slave, byte[] pedido);
            public abstract void Dispose();

            /// <summary>
            /// Read may return fewer bytes than asked, so this loops until all arrive; a zero read
            /// means the other end closed.
            /// </summary>
            protected static byte[] Leer(Stream flujo, int cantidad)
            {
                byte[] datos = new byte[cantidad];
                int leidos = 0;
                while (leidos < cantidad)
                {
                    int n = flujo.Read(datos, leidos, cantidad - leidos);
                    if (n <= 0) throw new IOException("Conexión cerrada");
                    leidos += n;
                }
                return datos;
            }
        }

        private sealed class ConexionTcp : Conexion
        {
            private readonly TcpClient cliente = new TcpClient();
            private ushort transaccion;

            public ConexionTcp(string direccion, int puerto)
            {
                // A connect not done within Espera throws TimeoutException, which Open turns into
                // false.
                if (!cliente.ConnectAsync(direccion, puerto).Wait(Espera)) throw new TimeoutException();
                cliente.ReceiveTimeout = Espera;
                cliente.SendTimeout = Espera;
            }

            public override bool Abierta
            {
                get { return cliente.Connected; }
            }

            public override byte[] Intercambiar(byte slave, byte[] pedido)
            {
                NetworkStream flujo = cliente.GetStream();
                transaccion++;
                // MBAP header: transaction id, protocol id left 0, a length counting unit id and
                // PDU, then unit id; a 5-byte function 3 PDU gives length 6 and a 12-byte frame.
                byte[] trama = new byte[7 + pedido.Length];
                trama[0] = (byte)(transaccion >> 8);
                trama[1] = (byte)transaccion;
                trama[4] = (byte)((pedido.Length + 1) >> 8);
                trama[5] = (byte)(pedido.Length + 1);
                trama[6] = slave;
                Array.Copy(pedido, 0, trama, 7, pedido.Length);
                flujo.Write(trama, 0, trama.Length);

                byte[] cabecera = Leer(flujo, 7);
                int largo = (cabecera[4] << 8) | cabecera[5];
                // The length field includes the unit id already read in the header, hence one byte
                // less.
                byte[] respuesta = Leer(flujo, largo - 1);
                // The whole reply is read before this check, so a mismatched one is dropped
                // without leaving bytes in the stream.
                bool mismaTransaccion = cabecera[0] == trama[0] && cabecera[1] == trama[1] && cabecera[6] == slave;
                return mismaTransaccion ? respuesta : null;
            }

            public override void Dispose()
            {
                cliente.Close();
            }
        }

        private sealed class ConexionRtu : Conexion
        {
            private readonly SerialPort puerto;

            public ConexionRtu(string nombre, int baudRate)
            {
                // Always 8 data bits, no parity and one stop bit; only the baud rate comes from
                // the caller.
                puerto = new SerialPort(nombre, baudRate, Parity.None, 8, StopBits.One);
                puerto.ReadTimeout = Espera;
                puerto.WriteTimeout = Espera;
                puerto.Open();
            }

            public override bool Abierta
            {
                get { return puerto.IsOpen; }
            }

            public override byte[] Intercambiar(byte slave, byte[] pedido)
            {
                // Slave address, PDU, then two CRC bytes that AgregarCrc fills.
                byte[] trama = new byte[pedido.Length + 3];
                trama[0] = slave;
                Array.Copy(pedido, 0, trama, 1, pedido.Length);
                AgregarCrc(trama);
                // Drops bytes left from an earlier, timed-out exchange so they are not read as
                // this reply.
                puerto.DiscardInBuffer();
                puerto.Write(trama, 0, trama.Length);

                byte[] inicio = Leer(puerto.BaseStream, 3);
                // Bytes after the first three: an exception reply has just the CRC (2); function 3
                // has its byte count plus CRC, e.g. 4 + 2 = 6; any other reply is taken as the
                // 8-byte write echo, so 5.
                int resto = (inicio[1] & 0x80) != 0 ? 2 : inicio[1] == 3 ? inicio[2] + 2 : 5;
                byte[] respuesta = new byte[3 + resto];
                Array.Copy(inicio, respuesta, 3);
                Array.Copy(Leer(puerto.BaseStream, resto), 0, respuesta, 3, resto);
                ushort crc = HelperModBus.ModRTU_CRC(respuesta, 0, respuesta.Length - 2);
                // A wrong slave or CRC gives null; the CRC bytes are compared in the order
                // AgregarCrc writes them.
                if (respuesta[0] != slave || respuesta[respuesta.Length - 2] != (byte)(crc >> 8) || respuesta[respuesta.Length - 1] != (byte)crc) return null;
                // Drops the slave byte and the CRC, leaving the same PDU shape the TCP path
                // returns.
                byte[] pdu = new byte[respuesta.Length - 3];
                Array.Copy(respuesta, 1, pdu, 0, pdu.Length);
                return pdu;
            }

            /// <summary>
            /// ModRTU_CRC gives the CRC with its bytes swapped, so its high byte is the one sent first.
            /// </summary>
            private static void AgregarCrc(byte[] trama)
            {
                ushort crc = HelperModBus.ModRTU_CRC(trama, 0, trama.Length - 2);
                trama[trama.Length - 2] = (byte)(crc >> 8);
                trama[trama.Length - 1] = (byte)crc;
            }

            public override void Dispose()
            {
                puerto.Close();
            }
        }
    }
}
