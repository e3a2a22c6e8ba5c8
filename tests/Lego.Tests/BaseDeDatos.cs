using System;
using System.Configuration;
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
        /// Runs accion while a timer closes each message box that it opens; returns their texts.
        /// </summary>
        public static System.Collections.Generic.List<string> CerrandoMensajes(Action accion)
        {
            var textos = new System.Collections.Generic.List<string>();
            using (var reloj = new System.Windows.Forms.Timer { Interval = 100 })
            {
                reloj.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form dialogo in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    {
                        if (!dialogo.Modal) continue;
                        // Mono's message box draws its text instead of holding it in a label.
                        var texto = dialogo.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        textos.Add(string.Join(" ", Todos(dialogo).Select(c => c.Text)) + " " + texto?.GetValue(dialogo));
                        dialogo.Close();
                    }
                };
                reloj.Start();
                accion();
            }
            return textos;
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Todos(System.Windows.Forms.Control control)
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
        /// Points the context at a new, empty database and creates it the way the start does.
        /// </summary>
        public static string Nueva()
        {
            string nombre = "TEST_" + Guid.NewGuid().ToString("N");
            string archivo = Path.Combine(Carpeta(), "Lego.sdf");
            ConnectionStringSettingsCollection cadenas = ConfigurationManager.ConnectionStrings;
            FieldInfo soloLectura = typeof(ConfigurationElementCollection).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(ConfigurationElement).GetField("_readOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            soloLectura.SetValue(cadenas, false);
            cadenas.Add(new ConnectionStringSettings(nombre, "Data Source=" + archivo, "System.Data.SqlServerCe.4.0"));
            ContextClass.ValvatroEntities.ConnectionName = nombre;
            // The program runs in the culture its CULTURE setting names; the shared context and the
            // configuration rows built on it are made again for the new database.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-AR");
            typeof(Modelo).GetField("_instancia", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(Datos<DatosConfiguraciones, Lego.CapaEntidades.Configuraciones>).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Assert.True(new ConfigBD().IsConnected());
            return archivo;
        }
    }
}
