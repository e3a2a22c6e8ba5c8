/*
 * Starts from an empty data folder and sets type 0, after which IsConnected is expected to create
 * Lego.sdf with 11 configuration rows, all in section "Llave Software". Type 1 then switches to
 * LegoServidor.sdf, and an unknown connection name makes IsConnected report false.
 */
using System;
using System.IO;
using System.Linq;
using Lego.CapaDatos;
using Xunit;

namespace Lego.Tests
{
    public class ConfigBDTests
    {
        [Fact]
        public void LaPrimeraConexionCreaLaBaseConSusValoresYLaSegundaNoLosRepite()
        {
            string carpeta = BaseDeDatos.CarpetaDeDatos();
            ConfigBD config = new ConfigBD();
            config.SetTipoBD(0);
            Assert.True(config.IsConnected());
            Assert.True(File.Exists(Path.Combine(carpeta, "Lego.sdf")));
            Assert.True(config.IsConnected());

            // The rows are read only after a second IsConnected call, so a count of 11, not 22,
            // shows that the seeding ran once.
            using (var contexto = new ContextClass.ValvatroEntities())
            {
                var filas = contexto.configuraciones.ToList();
                Assert.Equal(11, filas.Count);
                Assert.All(filas, f => Assert.Equal("Llave Software", f.Seccion));
                Assert.Equal("90", filas.Single(f => f.Campo == "DiasPrueba").Valor);
            }

            config.SetTipoBD(1);
            Assert.True(config.IsConnected());
            Assert.True(File.Exists(Path.Combine(carpeta, "LegoServidor.sdf")));

            ContextClass.ValvatroEntities.ConnectionName = "SIN_CONEXION";
            Assert.False(config.IsConnected());
        }
    }
}
