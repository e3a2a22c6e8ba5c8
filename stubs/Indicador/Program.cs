// Stand-in for the weighing indicator, which cannot be had on these machines: a console program
// that serves Modbus TCP on 127.0.0.1 for the slave numbers it is given, each with the register
// map the program uses and a folder that stands for its SD card ("0:/" is that folder). It
// carries out the file commands written to its command block and serves only what is in the
// folder.
//
//   mono Indicador.exe <puerto> <esclavo>=<carpeta> [<esclavo>=<carpeta> ...]
//
// Registers: 10-11 last ticket (low word first), 132 command, 133-136 parameters (size low/high,
// offset low/high), 138 busy, 139 result (1 = error), 140 size of the last listing, 144 path
// (two characters a word, the first in the low byte), 512 on the RAM window. Commands (those the
// program sends): 1 create, 3 append, 5 size, 6 read segment into RAM, 7 list, 8 reload codes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Indicador
{
    /// <summary>
    /// Main maps each slave number to a Balanza and serves loopback connections, each on a
    /// background thread. Atender reads the 7-byte Modbus TCP header, then the request by the
    /// header's length. That length also counts the unit byte, so a length of 6 means a 5-byte read
    /// request. It answers with the transaction and protocol bytes copied, or with exception 0x0B
    /// for an unknown unit, until Leer throws IOException when the client closes. Responder holds
    /// the lock on the register array, so requests to one slave do not interleave. A read that
    /// touches registers 10-11 first rescans the card for the last ticket. A write that covers the
    /// command register with a nonzero value runs the command before replying, so busy is already
    /// back to 0 and the result is set when the client next reads.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Uso: Indicador <puerto> <esclavo>=<carpeta> [<esclavo>=<carpeta> ...]");
                return 1;
            }
            var esclavos = new Dictionary<byte, Balanza>();
            foreach (string esclavo in args.Skip(1))
            {
                string[] partes = esclavo.Split(new[] { '=' }, 2);
                esclavos[byte.Parse(partes[0])] = new Balanza(Path.GetFullPath(partes[1]));
            }
            var servidor = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            servidor.Start();
            Console.WriteLine("Escuchando en 127.0.0.1:" + ((IPEndPoint)servidor.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient cliente = servidor.AcceptTcpClient();
                new Thread(() => Atender(cliente, esclavos)) { IsBackground = true }.Start();
            }
        }

        private static void Atender(TcpClient cliente, Dictionary<byte, Balanza> esclavos)
        {
            using (cliente)
            {
                NetworkStream flujo = cliente.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] cabecera = Leer(flujo, 7);
                        byte[] pedido = Leer(flujo, ((cabecera[4] << 8) | cabecera[5]) - 1);
                        Balanza balanza;
                        byte[] respuesta = esclavos.TryGetValue(cabecera[6], out balanza)
                            ? balanza.Responder(pedido)
                            : new byte[] { (byte)(pedido[0] | 0x80), 0x0B };
                        byte[] trama = new byte[7 + respuesta.Length];
                        Array.Copy(cabecera, trama, 4);
                        trama[4] = (byte)((respuesta.Length + 1) >> 8);
                        trama[5] = (byte)(respuesta.Length + 1);
                        trama[6] = cabecera[6];
                        Array.Copy(respuesta, 0, trama, 7, respuesta.Length);
                        flujo.Write(trama, 0, trama.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] Leer(Stream flujo, int cantidad)
        {
            byte[] datos = new byte[cantidad];
            for (int leidos = 0; leidos < cantidad;)
            {
                int n = flujo.Read(datos, leidos, cantidad - leidos);
                if (n <= 0) throw new IOException("Conexión cerrada");
                leidos += n;
            }
            return datos;
        }
    }

    /// <summary>
    /// One indicator: its registers and its SD card.
    /// </summary>
    internal sealed class Balanza
    {
        private const int Comando = 132, Ocupado = 138, Resultado = 139, TamanoLista = 140, Ruta = 144, LargoRuta = 128, Ram = 512;
        private const int TamanoTicket = 599, InicioTickets = 6;
        private readonly ushort[] registros = new ushort[65536];
        private readonly string tarjeta;

        public Balanza(string tarjeta)
        {
            this.tarjeta = tarjeta;
        }

        public byte[] Responder(byte[] pedido)
        {
            lock (registros)
            {
                int direccion = (pedido[1] << 8) | pedido[2];
                int cantidad = (pedido[3] << 8) | pedido[4];
                switch (pedido[0])
                {
                    case 3:
                        if (cantidad < 1 || cantidad > 125) return Excepcion(pedido, 3);
                        if (direccion + cantidad > registros.Length) return Excepcion(pedido, 2);
                        if (direccion <= 11 && direccion + cantidad > 10) UltimoTicket();
                        byte[] lectura = new byte[2 + cantidad * 2];
                        lectura[0] = 3;
                        lectura[1] = (byte)(cantidad * 2);
                        for (int i = 0; i < cantidad; i++)
                        {
                            lectura[2 + i * 2] = (byte)(registros[direccion + i] >> 8);
                            lectura[3 + i * 2] = (byte)registros[direccion + i];
                        }
                        return lectura;
                    case 16:
                        if (cantidad < 1 || cantidad > 123 || pedido.Length != 6 + cantidad * 2 || pedido[5] != cantidad * 2) return Excepcion(pedido, 3);
                        if (direccion + cantidad > registros.Length) return Excepcion(pedido, 2);
                        if (direccion == Ruta) Array.Clear(registros, Ruta, LargoRuta);
                        for (int i = 0; i < cantidad; i++)
                        {
                            registros[direccion + i] = (ushort)((pedido[6 + i * 2] << 8) | pedido[7 + i * 2]);
                        }
                        if (direccion <= Comando && direccion + cantidad > Comando && registros[Comando] != 0) Ejecutar();
                        return pedido.Take(5).ToArray();
                    default:
                        return Excepcion(pedido, 1);
                }
            }
        }

        private static byte[] Excepcion(byte[] pedido, byte codigo)
        {
            return new byte[] { (byte)(pedido[0] | 0x80), codigo };
        }

        private void Ejecutar()
        {
            int comando = registros[Comando];
            registros[Ocupado] = 1;
            bool correcto;
            try
            {
                correcto = Ejecutar(comando, Archivo(), registros[133] | (registros[134] << 16), registros[135] | (registros[136] << 16));
            }
            catch (Exception)
            {
                correcto = false;
            }
            registros[Resultado] = (ushort)(correcto ? 0 : 1);
            registros[Ocupado] = 0;
            registros[Comando] = 0;
        }

        private bool Ejecutar(int comando, string archivo, int tamano, int offset)
        {
            switch (comando)
            {
                case 1:
                    Directory.CreateDirectory(Path.GetDirectoryName(archivo));
                    File.WriteAllBytes(archivo, new byte[0]);
                    return true;
                case 3:
                    if (!File.Exists(archivo) || tamano > 1024) return false;
                    using (var flujo = new FileStream(archivo, FileMode.Append))
                        flujo.Write(LeerRam(tamano), 0, tamano);
                    return true;
                case 5:
                    if (!File.Exists(archivo)) return false;
                    EscribirRam(BitConverter.GetBytes((int)new FileInfo(archivo).Length));
                    return true;
                case 6:
                    if (!File.Exists(archivo) || tamano > 10 * 1024) return false;
                    byte[] contenido = File.ReadAllBytes(archivo);
                    if (offset >= contenido.Length) return false;
                    EscribirRam(contenido.Skip(offset).Take(tamano).ToArray());
                    return true;
                case 7:
                    if (!Directory.Exists(archivo)) return false;
                    var lineas = new DirectoryInfo(archivo).GetFileSystemInfos().OrderBy(f => f.Name)
                        .Select(f => f.Name + " " + f.LastWriteTime.ToString("dd/MM/yyyy HH:mm:ss"));
                    byte[] lista = Encoding.UTF8.GetBytes(string.Join("\n", lineas));
                    EscribirRam(lista);
                    registros[TamanoLista] = (ushort)lista.Length;
                    return true;
                case 8:
                    return Directory.Exists(archivo) || File.Exists(archivo);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The last ticket is the highest ticket number in the newest file of a Pesadas folder.
        /// </summary>
        private void UltimoTicket()
        {
            var archivos = Directory.Exists(tarjeta)
                ? Directory.GetDirectories(tarjeta).Where(d => Path.GetFileName(d).Equals("Selnobex", StringComparison.OrdinalIgnoreCase))
                    .SelectMany(d => Directory.GetDirectories(d)).SelectMany(d => Directory.GetDirectories(d))
                    .Where(d => Path.GetFileName(d).Equals("Pesadas", StringComparison.OrdinalIgnoreCase))
                    .SelectMany(d => Directory.GetFiles(d, "*.bin")).OrderBy(f => Path.GetFileName(f).ToLowerInvariant()).ToList()
                : new List<string>();
            uint ultimo = 0;
            if (archivos.Count > 0)
            {
                byte[] datos = File.ReadAllBytes(archivos.Last());
                for (int posicion = InicioTickets; posicion + TamanoTicket <= datos.Length; posicion += TamanoTicket)
                {
                    ultimo = Math.Max(ultimo, BitConverter.ToUInt32(datos, posicion));
                }
            }
            registros[10] = (ushort)ultimo;
            registros[11] = (ushort)(ultimo >> 16);
        }

        private byte[] LeerRam(int cantidad)
        {
            byte[] datos = new byte[cantidad];
            for (int i = 0; i < cantidad; i++)
            {
                ushort palabra = registros[Ram + i / 2];
                datos[i] = (byte)(i % 2 == 0 ? palabra : palabra >> 8);
            }
            return datos;
        }

        private void EscribirRam(byte[] datos)
        {
            for (int i = 0; i < datos.Length; i += 2)
            {
                registros[Ram + i / 2] = (ushort)(datos[i] | (i + 1 < datos.Length ? datos[i + 1] << 8 : 0));
            }
        }

        /// <summary>
        /// The path register as a file in the card's folder. Names are matched without regard to
        /// case, as on the card's file system.
        /// </summary>
        private string Archivo()
        {
            var ruta = new StringBuilder();
            for (int i = Ruta; i < Ruta + LargoRuta; i++)
            {
                char bajo = (char)(registros[i] & 0xFF), alto = (char)(registros[i] >> 8);
                if (bajo == '\0') break;
                ruta.Append(bajo);
                if (alto == '\0') break;
                ruta.Append(alto);
            }
            string texto = ruta.ToString();
            if (!texto.StartsWith("0:/")) throw new IOException("Ruta fuera de la tarjeta: " + texto);
            string actual = tarjeta;
            foreach (string parte in texto.Substring(3).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string existente = Directory.Exists(actual)
                    ? Directory.GetFileSystemEntries(actual).FirstOrDefault(e => Path.GetFileName(e).Equals(parte, StringComparison.OrdinalIgnoreCase))
                    : null;
                actual = existente ?? Path.Combine(actual, parte);
            }
            return actual;
        }
    }
}
