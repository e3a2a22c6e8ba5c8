/*
 * Sends JSON requests to the licence server and turns every outcome, HTTP errors and lost
 * connections included, into a Respuesta instead of an exception. It also builds the offline
 * request code and the addresses of the offline-activation and purchase pages, each tagged with
 * this PC's code from LicenciaPc.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Lego.CapaLogica.Licencia
{
    /// <summary>
    /// Client of the licence server, at the address in the UrlLicencias setting.
    /// </summary>
    public static class LicenciaApi
    {
        /// <summary>
        /// Filled from the server's JSON; Ok is set by Pedir, not taken from the body.
        /// </summary>
        public class Respuesta
        {
            public bool Ok { get; set; }
            public string Error { get; set; }
            /// <summary>
            /// Starts empty so a reply without a licences list still gives a list to iterate.
            /// </summary>
            public List<string> Licencias { get; set; } = new List<string>();
        }

        /// <summary>
        /// Read on every call, and routes are appended with no separator, so the setting must end
        /// with one, e.g. a slash.
        /// </summary>
        private static string Servidor
        {
            get { return ConfigurationManager.AppSettings["UrlLicencias"]; }
        }

        public static Respuesta Activar(string sos, string razon, string estacion, int segundos)
        {
            // The body is one JSON object with producto, equipo, sos, razonSocial and estacion.
            return Pedir("POST", "activar", JsonConvert.SerializeObject(new { producto = "Lego", equipo = LicenciaPc.CodigoEquipo(), sos, razonSocial = razon, estacion }), segundos);
        }

        public static Respuesta Licencias(int segundos)
        {
            // A missing PC code is sent as an empty value; EscapeDataString escapes it for the
            // query string.
            return Pedir("GET", "licencias?producto=Lego&equipo=" + Uri.EscapeDataString(LicenciaPc.CodigoEquipo() ?? ""), null, segundos);
        }

        /// <summary>
        /// The request to activate without internet: the same data as Activar, with its check
        /// digits, for the user to take to the activation page.
        /// </summary>
        public static string CodigoSolicitud(string sos, string razon, string estacion)
        {
            // The product name, the PC code and the three user values are joined with colons and
            // encrypted; AddCRC16 then appends the check digits to that text in place.
            string codigo = LlaveSoft.Encrypt("Lego:" + LicenciaPc.CodigoEquipo() + ":" + sos + ":" + razon + ":" + estacion);
            LlaveSoft.AddCRC16(ref codigo);
            return codigo;
        }

        public static string UrlActivarSinInternet(string codigo)
        {
            return Servidor + "activar-sin-internet?codigo=" + Uri.EscapeDataString(codigo);
        }

        public static string UrlCompra()
        {
            return Servidor + "comprar?producto=Lego&equipo=" + Uri.EscapeDataString(LicenciaPc.CodigoEquipo() ?? "");
        }

        private static Respuesta Pedir(string metodo, string ruta, string cuerpo, int segundos)
        {
            try
            {
                var pedido = (HttpWebRequest)WebRequest.Create(Servidor + ruta);
                pedido.Method = metodo;
                // Seconds to milliseconds: 15 gives 15000.
                pedido.Timeout = segundos * 1000;
                // Only requests with a body write one; GET passes null.
                if (cuerpo != null)
                {
                    byte[] datos = Encoding.UTF8.GetBytes(cuerpo);
                    pedido.ContentType = "application/json";
                    using (Stream flujo = pedido.GetRequestStream()) flujo.Write(datos, 0, datos.Length);
                }
                using (var respuesta = (HttpWebResponse)pedido.GetResponse())
                using (var lector = new StreamReader(respuesta.GetResponseStream(), Encoding.UTF8))
                {
                    Respuesta leida = JsonConvert.DeserializeObject<Respuesta>(lector.ReadToEnd());
                    // Set after deserialising, so any Ok in the body is overwritten.
                    leida.Ok = true;
                    return leida;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                // Reached only when the server answered with an error status; its body text
                // becomes Error, or the exception message when the body is blank.
                using (var lector = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    string texto = lector.ReadToEnd();
                    return new Respuesta { Ok = false, Error = string.IsNullOrWhiteSpace(texto) ? ex.Message : texto };
                }
            }
            catch (Exception ex)
            {
                // Timeouts, failed name lookups, refused connections and any other failure end
                // here, with the reason prefixed.
                return new Respuesta { Ok = false, Error = "No se pudo conectar con el servidor de licencias: " + ex.Message };
            }
        }
    }

    /// <summary>
    /// Gives the QR image that frmSolicitudLicencia shows, built from the address by the shared QR
    /// helper.
    /// </summary>
    public static class QrLicencia
    {
        public static System.Drawing.Image Generar(string url)
        {
            return CapaHelpers.QRUtilidades.GenerarQRCode(url, 6, false, false);
        }
    }
}
