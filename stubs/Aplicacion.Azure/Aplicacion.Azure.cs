// Stand-in for the Aplicacion.Azure library (the client of the maker's web service for updates,
// notifications and usage events), which cannot be had on these machines. Each proxy sends HTTP
// requests with JSON to the base address in the ApiSelnobex setting.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Aplicacion.Azure.DTO
{
    public class DownloadDTO
    {
        public string message { get; set; }
        public string Btn { get; set; }
    }

    public class NotificationDTO
    {
        public long Id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string link { get; set; }
    }

    public class ViewNotificationDTO
    {
        public long Id { get; set; }
        public long idNotification { get; set; }
        public long idViewNotification { get; set; }
        public DateTime dateView { get; set; }
        public string disckNro { get; set; }
        public bool viewNoti { get; set; }
    }
}

namespace Aplicacion.Azure.Proxy
{
    /// <summary>
    /// JSON over HTTP to {ApiSelnobex}{recurso}: GET with a query string or an id, PUT to update.
    /// Every caller passes an empty token, so none is sent.
    /// </summary>
    public abstract class BaseSelnobexApiProxy<T>
    {
        private readonly string recurso;

        protected BaseSelnobexApiProxy(string recurso)
        {
            this.recurso = recurso;
        }

        public List<T> GetAll(string query, string token)
        {
            return JsonConvert.DeserializeObject<List<T>>(Api.Enviar("GET", recurso + query, null));
        }

        public T Get(long id, string token)
        {
            return JsonConvert.DeserializeObject<T>(Api.Enviar("GET", recurso + "/" + id, null));
        }

        public void Update(T item, string token)
        {
            Api.Enviar("PUT", recurso, JsonConvert.SerializeObject(item));
        }
    }

    public class DownloadProxy : BaseSelnobexApiProxy<DTO.DownloadDTO>
    {
        public DownloadProxy() : base("Download") { }
    }

    public class NotificationProxy : BaseSelnobexApiProxy<DTO.NotificationDTO>
    {
        public NotificationProxy() : base("Notification") { }
    }

    public class ViewNotificationProxy : BaseSelnobexApiProxy<DTO.ViewNotificationDTO>
    {
        public ViewNotificationProxy() : base("ViewNotification") { }
    }

    internal static class Api
    {
        public static string Enviar(string metodo, string ruta, string cuerpo)
        {
            var pedido = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["ApiSelnobex"] + ruta);
            pedido.Method = metodo;
            pedido.Timeout = 10000;
            pedido.Accept = "application/json";
            if (cuerpo != null)
            {
                byte[] datos = Encoding.UTF8.GetBytes(cuerpo);
                pedido.ContentType = "application/json";
                using (Stream flujo = pedido.GetRequestStream()) flujo.Write(datos, 0, datos.Length);
            }
            using (var respuesta = (HttpWebResponse)pedido.GetResponse())
            using (var lector = new StreamReader(respuesta.GetResponseStream(), Encoding.UTF8))
            {
                return lector.ReadToEnd();
            }
        }
    }
}

namespace Aplicacion.Azure
{
    public static class EventLog
    {
        /// <summary>
        /// Reports that the program started on this machine.
        /// </summary>
        public static void EventSist()
        {
            Proxy.Api.Enviar("POST", "EventLog", JsonConvert.SerializeObject(new
            {
                machine = Environment.MachineName,
                os = Environment.OSVersion.ToString(),
                date = DateTime.Now
            }));
        }
    }
}
