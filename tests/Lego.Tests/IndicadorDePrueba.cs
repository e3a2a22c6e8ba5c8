/*
 * Starts Indicador.exe, or another program given by name, under mono with a free loopback port and
 * a data folder. It waits until the program reports that it is listening, and kills it on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Lego.Tests
{
    /// <summary>
    /// Runs the indicator stand-in on a free loopback port, slave 1, with a new SD folder; or
    /// another stand-in program of the solution, given its port ({0}) and folder ({1}).
    /// </summary>
    internal sealed class IndicadorDePrueba : IDisposable
    {
        private readonly Process proceso;

        public string Tarjeta { get; private set; }
        public int Puerto { get; private set; }

        /// <summary>
        /// The port comes first, then slave 1 mapped to the folder.
        /// </summary>
        public IndicadorDePrueba() : this("Indicador.exe", "{0} \"1={1}\"")
        {
        }

        public IndicadorDePrueba(string programa, string argumentos)
        {
            Tarjeta = BaseDeDatos.Carpeta();
            // PuertoLibre binds port 0, reads the port number and releases it, so the child
            // process can bind it.
            Puerto = PuertoLibre();
            programa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, programa);
            // The program path is quoted, so the base directory may contain spaces.
            proceso = Process.Start(new ProcessStartInfo("mono", "\"" + programa + "\" " + string.Format(argumentos, Puerto, Tarjeta))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Blocks until the first output line, so the port is open by the time the constructor
            // returns.
            string linea = proceso.StandardOutput.ReadLine();
            // Any other first line means the program did not start; its error output is added to
            // the exception.
            if (linea == null || !linea.StartsWith("Escuchando")) throw new InvalidOperationException(programa + " no arrancó: " + linea + proceso.StandardError.ReadToEnd());
        }

        public static int PuertoLibre()
        {
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return puerto;
        }

        public void Dispose()
        {
            // Killed only if it is still running; WaitForExit then lets it end before the process
            // object is disposed.
            if (!proceso.HasExited) proceso.Kill();
            proceso.WaitForExit();
            proceso.Dispose();
        }
    }
}
