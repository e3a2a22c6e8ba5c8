// Stand-in for the maker's servers, which cannot be had on these machines: a console program that
// serves on 127.0.0.1 the web service of updates, notices and usage events (the ApiSelnobex
// setting) and the licence server (UrlLicencias), with only the requests the program sends. What
// it serves comes from a folder:
//
//   mono Servidor.exe <puerto servicio> <puerto licencias> <carpeta>
//
//   <producto>-<version>.exe   an installer: offered as an update to a lower version of <producto>
//   aviso-<id>.json            a notice: {"name": "...", "description": "...", "link": "..."}
//   vistos.txt                 the notices marked seen, "<disco>;<id>" a line (written here)
//   eventos.log                the usage events received, one a line (written here)
//
// The licence server refuses every request: it never issues, returns or stores a licence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servidor
{
    /// <summary>
    /// Main serves both ports from one HttpListener and handles one request at a time; an exception
    /// in Atender is answered with status 500 and its message. Atender recognises the licence port
    /// by the request's local endpoint, then dispatches on the method and on the path with its
    /// trailing slash trimmed. Download and Download/Installer both pick the file through
    /// Instalador with the same product and version, so the offer and the download name the same
    /// installer while the folder is unchanged. ViewNotification lists the notice ids that
    /// vistos.txt does not yet hold for the DiskNro. Its PUT appends to that file only when
    /// viewNoti is true. Version reads the text after the last hyphen, so "app-1.2.3.exe" gives
    /// 1.2.3.
    /// </summary>
    internal static class Program
    {
        private const string Rechazo = "El servidor de licencias no emite licencias: la solicitud fue rechazada.";
        private static string carpeta;
        private static int puertoLicencias;

        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Uso: Servidor <puerto servicio> <puerto licencias> <carpeta>");
                return 1;
            }
            carpeta = Path.GetFullPath(args[2]);
            puertoLicencias = int.Parse(args[1]);
            var servidor = new HttpListener();
            servidor.Prefixes.Add("http://127.0.0.1:" + args[0] + "/api/");
            servidor.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            servidor.Start();
            Console.WriteLine("Escuchando en 127.0.0.1:" + args[0] + " (servicio) y 127.0.0.1:" + args[1] + " (licencias)");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext contexto = servidor.GetContext();
                try
                {
                    Atender(contexto.Request, contexto.Response);
                }
                catch (Exception ex)
                {
                    Responder(contexto.Response, 500, ex.Message);
                }
            }
        }

        private static void Atender(HttpListenerRequest pedido, HttpListenerResponse respuesta)
        {
            string ruta = pedido.Url.AbsolutePath.TrimEnd('/');
            string metodo = pedido.HttpMethod;
            if (pedido.LocalEndPoint.Port == puertoLicencias)
            {
                if ((metodo == "POST" && ruta == "/activar") || (metodo == "GET" && ruta == "/licencias"))
                    Responder(respuesta, 403, Rechazo);
                else
                    Responder(respuesta, 404, "");
                return;
            }
            string producto = pedido.QueryString["Softname"];
            if (metodo == "GET" && ruta == "/api/Download")
            {
                string instalador = Instalador(producto, pedido.QueryString["version"]);
                var ofertas = new List<object>();
                if (instalador != null)
                    ofertas.Add(new { message = "Está disponible la versión " + Version(instalador) + " de " + producto + ".", Btn = "Actualizar" });
                Json(respuesta, ofertas);
            }
            else if (metodo == "GET" && ruta == "/api/Download/Installer")
            {
                string instalador = Instalador(producto, pedido.QueryString["version"]);
                if (instalador == null)
                {
                    Responder(respuesta, 404, "");
                    return;
                }
                byte[] datos = File.ReadAllBytes(instalador);
                respuesta.ContentType = "application/octet-stream";
                respuesta.ContentLength64 = datos.Length;
                respuesta.OutputStream.Write(datos, 0, datos.Length);
                respuesta.Close();
            }
            else if (metodo == "GET" && ruta == "/api/ViewNotification")
            {
                string disco = pedido.QueryString["DiskNro"] ?? "";
                HashSet<string> vistos = Vistos();
                Json(respuesta, Avisos().Where(id => !vistos.Contains(disco + ";" + id))
                    .Select(id => new { Id = id, idNotification = id, idViewNotification = 0, dateView = DateTime.Now, disckNro = disco, viewNoti = false }).ToList());
            }
            else if (metodo == "GET" && ruta.StartsWith("/api/Notification/"))
            {
                long id;
                string archivo = Path.Combine(carpeta, "aviso-" + ruta.Substring("/api/Notification/".Length) + ".json");
                if (!long.TryParse(ruta.Substring("/api/Notification/".Length), out id) || !File.Exists(archivo))
                {
                    Responder(respuesta, 404, "");
                    return;
                }
                JObject aviso = JObject.Parse(File.ReadAllText(archivo));
                aviso["Id"] = id;
                Json(respuesta, aviso);
            }
            else if (metodo == "PUT" && ruta == "/api/ViewNotification")
            {
                JObject visto = JObject.Parse(Cuerpo(pedido));
                if ((bool)visto["viewNoti"])
                    File.AppendAllText(Path.Combine(carpeta, "vistos.txt"), (string)visto["disckNro"] + ";" + (long)visto["idNotification"] + "\n");
                Responder(respuesta, 204, "");
            }
            else if (metodo == "POST" && ruta == "/api/EventLog")
            {
                File.AppendAllText(Path.Combine(carpeta, "eventos.log"), Cuerpo(pedido).Replace("\n", " ") + "\n");
                Responder(respuesta, 204, "");
            }
            else
            {
                Responder(respuesta, 404, "");
            }
        }

        /// <summary>
        /// The folder's installer of producto with the highest version, when it is higher than
        /// version; otherwise null.
        /// </summary>
        private static string Instalador(string producto, string version)
        {
            Version actual;
            if (producto == null || !System.Version.TryParse(version ?? "", out actual)) return null;
            return Directory.GetFiles(carpeta, producto + "-*.exe")
                .Where(archivo => Version(archivo) != null && Version(archivo) > actual)
                .OrderByDescending(Version).FirstOrDefault();
        }

        private static Version Version(string instalador)
        {
            string nombre = Path.GetFileNameWithoutExtension(instalador);
            Version version;
            return System.Version.TryParse(nombre.Substring(nombre.LastIndexOf('-') + 1), out version) ? version : null;
        }

        private static IEnumerable<long> Avisos()
        {
            foreach (string archivo in Directory.GetFiles(carpeta, "aviso-*.json"))
            {
                long id;
                if (long.TryParse(Path.GetFileNameWithoutExtension(archivo).Substring("aviso-".Length), out id)) yield return id;
            }
        }

        private static HashSet<string> Vistos()
        {
            string archivo = Path.Combine(carpeta, "vistos.txt");
            return new HashSet<string>(File.Exists(archivo) ? File.ReadAllLines(archivo) : new string[0]);
        }

        private static string Cuerpo(HttpListenerRequest pedido)
        {
            using (var lector = new StreamReader(pedido.InputStream, Encoding.UTF8)) return lector.ReadToEnd();
        }

        private static void Json(HttpListenerResponse respuesta, object valor)
        {
            respuesta.ContentType = "application/json";
            Responder(respuesta, 200, JsonConvert.SerializeObject(valor));
        }

        private static void Responder(HttpListenerResponse respuesta, int estado, string texto)
        {
            byte[] datos = Encoding.UTF8.GetBytes(texto);
            respuesta.StatusCode = estado;
            respuesta.ContentLength64 = datos.Length;
            respuesta.OutputStream.Write(datos, 0, datos.Length);
            respuesta.Close();
        }
    }
}
