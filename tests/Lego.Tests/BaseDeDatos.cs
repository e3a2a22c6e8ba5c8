using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Lego.CapaDatos;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lego.Tests
{
    /// <summary>
    /// Gives a test a database file of its own: EF creates and initializes a database once per
    /// connection string in a process, so each test gets a connection string named for it.
    /// </summary>
    internal static class BaseDeDatos
    {
        /// <summary>
        /// Runs accion while a timer hands each form it opens (other than those open before) to
        /// alAparecer, once; by default the form is closed. Returns the forms' texts, message
        /// included.
        /// </summary>
        public static System.Collections.Generic.List<string> CerrandoMensajes(Action accion, Action<System.Windows.Forms.Form> alAparecer = null)
        {
            var textos = new System.Collections.Generic.List<string>();
            var vistos = new System.Collections.Generic.HashSet<System.Windows.Forms.Form>(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>());
            using (var reloj = new System.Windows.Forms.Timer { Interval = 100 })
            {
                reloj.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form dialogo in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    {
                        if (!dialogo.Visible || dialogo.IsMdiChild || !vistos.Add(dialogo)) continue;
                        // Mono's message box draws its text instead of holding it in a label.
                        var texto = dialogo.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        textos.Add(string.Join(" ", Todos(dialogo).Select(c => c.Text)) + " " + texto?.GetValue(dialogo));
                        (alAparecer ?? (f => f.Close()))(dialogo);
                    }
                };
                reloj.Start();
                accion();
            }
            return textos;
        }

        public static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Todos(System.Windows.Forms.Control control)
        {
            yield return control;
            foreach (System.Windows.Forms.Control hijo in control.Controls)
                foreach (var c in Todos(hijo)) yield return c;
        }

        public static string Carpeta()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "lego-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>
        /// Points the program at a new, empty data folder, where the start will create its
        /// database. EF initializes a database once per connection string in a process, and the
        /// shared context and configuration rows belong to the previous database, so both are
        /// forgotten.
        /// </summary>
        public static string CarpetaDeDatos()
        {
            string carpeta = Carpeta();
            AppDomain.CurrentDomain.SetData("DataDirectory", carpeta);
            var inicializadas = typeof(System.Data.Entity.DbContext).Assembly.GetType("System.Data.Entity.Internal.LazyInternalContext")
                .GetField("InitializedDatabases", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            inicializadas.GetType().GetMethod("Clear").Invoke(inicializadas, null);
            typeof(Modelo).GetField("_instancia", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(Datos<DatosConfiguraciones, Lego.CapaEntidades.Configuraciones>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // The program runs in the culture its CULTURE setting names.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-AR");
            return carpeta;
        }

        /// <summary>
        /// A new data folder with its database created the way the start creates it.
        /// </summary>
        public static string Nueva()
        {
            string carpeta = CarpetaDeDatos();
            ConfigBD config = new ConfigBD();
            config.SetTipoBD(0);
            Assert.True(config.IsConnected());
            return Path.Combine(carpeta, "Lego.sdf");
        }
    }
}
