/*
 * Serves Modbus TCP requests from one client on a background thread. Each request works on a
 * shared register array: function 16 writes into it and function 3 reads from it. A test can turn
 * any answer into a Modbus exception through Responder. The slave must exist before the client
 * connects to Puerto, and Dispose stops the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lego.Tests
{
    /// <summary>
    /// A Modbus TCP slave on a free loopback port for what the indicator stand-in does not play:
    /// a device that stays busy or fails one request. It keeps registers; after each request
    /// Responder(function, address) may change them, and false answers a Modbus exception.
    /// </summary>
    internal sealed class EsclavoGuionado : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Puerto reads it back after Start.
        /// </summary>
        private readonly TcpListener servidor = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// One slot per 16-bit address, so any address in a request is in range; Atender locks the
        /// array while it uses it.
        /// </summary>
        public readonly ushort[] Registros = new ushort[65536];
        /// <summary>
        /// Called inside the lock after the request has been applied; the default answers every
        /// request normally.
        /// </summary>
        public Func<byte, int, bool> Responder = (funcion, direccion) => true;

        public int Puerto { get { return ((IPEndPoint)servidor.LocalEndpoint).Port; } }

        public EsclavoGuionado()
        {
            servidor.Start();
            // A background thread, so an open connection does not keep the test process alive.
            new Thread(Atender) { IsBackground = true }.Start();
        }

        private void Atender()
        {
            try
            {
                // Only one connection is accepted; when it closes, Leer throws and the empty catch
                // ends the thread.
                using (TcpClient cliente = servidor.AcceptTcpClient())
                {
                    NetworkStream flujo = cliente.GetStream();
                    while (true)
                    {
                        // The MBAP header holds a transaction id, a protocol id, a two-byte length
                        // and the unit id; the length counts the unit id plus the PDU.
                        byte[] cabecera = Leer(flujo, 7);
                        // So the PDU is the length minus one: a read of two registers has length 6
                        // and a 5-byte PDU of function, address and quantity.
                        byte[] pedido = Leer(flujo, ((cabecera[4] << 8) | cabecera[5]) - 1);
                        int direccion = (pedido[1] << 8) | pedido[2], cantidad = (pedido[3] << 8) | pedido[4];
                        byte[] respuesta;
                        lock (Registros)
                        {
                            // For function 16 the values follow the address, the quantity and the
                            // byte count, starting at PDU byte 6, high byte first.
                            for (int i = 0; pedido[0] == 16 && i < cantidad; i++)
                                Registros[direccion + i] = (ushort)((pedido[6 + i * 2] << 8) | pedido[7 + i * 2]);
                            // Function 3 answers with the function, a byte count and two bytes per
                            // register, which is 6 bytes for 2 registers; any other function gets
                            // a 5-byte echo of function, address and quantity.
                            respuesta = new byte[pedido[0] == 3 ? 2 + cantidad * 2 : 5];
                            Array.Copy(pedido, respuesta, pedido[0] == 3 ? 1 : 5);
                            respuesta[1] = pedido[0] == 3 ? (byte)(cantidad * 2) : respuesta[1];
                            for (int i = 0; pedido[0] == 3 && i < cantidad; i++)
                            {
                                respuesta[2 + i * 2] = (byte)(Registros[direccion + i] >> 8);
                                respuesta[3 + i * 2] = (byte)Registros[direccion + i];
                            }
                            // Values written by function 16 stay in Registros even when Responder
                            // refuses; the refusal is the function with its high bit set, plus
                            // exception code 4.
                            if (!Responder(pedido[0], direccion)) respuesta = new byte[] { (byte)(pedido[0] | 0x80), 4 };
                        }
                        byte[] trama = new byte[7 + respuesta.Length];
                        // The transaction id and unit id are echoed back; only the length is
                        // rewritten to fit the answer.
                        Array.Copy(cabecera, trama, 7);
                        trama[5] = (byte)(respuesta.Length + 1);
                        Array.Copy(respuesta, 0, trama, 7, respuesta.Length);
                        flujo.Write(trama, 0, trama.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loops because one Read may return fewer bytes than asked for; zero means the client
        /// closed, which is raised as IOException.
        /// </summary>
        private static byte[] Leer(Stream flujo, int cantidad)
        {
            byte[] datos = new byte[cantidad];
            for (int leidos = 0; leidos < cantidad;)
            {
                int n = flujo.Read(datos, leidos, cantidad - leidos);
                if (n <= 0) throw new IOException();
                leidos += n;
            }
            return datos;
        }

        public void Dispose()
        {
            // Stopping the listener makes a pending accept throw, and the catch in Atender absorbs
            // it.
            servidor.Stop();
        }
    }
}
