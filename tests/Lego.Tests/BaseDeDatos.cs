using System;
using System.Configuration;
using System.IO;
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
            Assert.True(new ConfigBD().IsConnected());
            return archivo;
        }
    }
}
