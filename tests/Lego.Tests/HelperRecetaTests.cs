/*
 * Writes the set-point name file and the recipe file of one device and imports them into another.
 * It then checks that a file with one changed bit is refused and leaves the stored names and
 * recipes as they were.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class HelperRecetaTests
    {
        [Fact]
        public void LosArchivosDeRecetasDeUnEquipoSeImportanEnOtro()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(1, "Origen");
            new LogicaEquipos().CrearEquipo(2, "Destino");
            // The two names become set points 1 and 2 of device 1.
            new DatosNombreSP().CrearCampo("Harina", 1);
            new DatosNombreSP().CrearCampo("Agua", 1);
            new LogicaReceta().CrearReceta(new Receta { Codigo = "001", Nro_Serie = 1, Nombre = "Pan de ñandú", SP1 = "500", SP2 = "300" });
            new LogicaReceta().CrearReceta(new Receta { Codigo = "002", Nro_Serie = 1, Nombre = "Bizcocho", SP1 = "250" });
            // Device 2 starts with its own recipe "009", which is gone after the import.
            new LogicaReceta().CrearReceta(new Receta { Codigo = "009", Nro_Serie = 2, Nombre = "Vieja" });
            // The folder ends with a separator, and file names are appended to it directly.
            string carpeta = BaseDeDatos.Carpeta() + Path.DirectorySeparatorChar;
            List<NombreSP> nombres = new LogicaNombreSP().LeerNombreSPBD(1);

            Assert.True(HelperReceta.EscribeArchivoNOMBRESP(carpeta, 1, nombres));
            // Writes SP.bin with the recipes of device 1, using the names just read.
            Assert.True(HelperReceta.EscribeArchivoReceta(carpeta, 1, nombres, new LogicaReceta().LeerRecetaBD(1)));

            var trabajo = new BackgroundWorker { WorkerReportsProgress = true };
            // A missing file gives -1.
            Assert.Equal(-1, HelperReceta.LeeArchivoNOMBRESP(carpeta + "NOHAY.BIN", 2, trabajo));
            // A good file gives the number of names imported, here 2.
            Assert.Equal(2, HelperReceta.LeeArchivoNOMBRESP(carpeta + "NOMBRESP.BIN", 2, trabajo));
            Assert.Equal(new[] { "Harina", "Agua" }, new LogicaNombreSP().LeerNombreSPBD(2).Select(n => n.Nombre));
            // The second argument equals the number of set-point names in both tests: 2 here, 1
            // below.
            Assert.True(HelperReceta.LeeArchivoReceta(new[] { carpeta + "SP.bin" }, 2, 2, trabajo));
            List<Receta> importadas = new LogicaReceta().LeerRecetaBD(2);
            Assert.Equal(new[] { "001", "002" }, importadas.Select(r => r.Codigo));
            // The "ñ" in the name survives.
            Assert.Equal("Pan de ñandú", importadas[0].Nombre);
            Assert.Equal("300", importadas[0].SP2);
            // A set point that was never given comes back as an empty string.
            Assert.Equal("", importadas[1].SP2);
        }

        /// <summary>
        /// A file that fails its checksum stops the import: the stored names and recipes stay.
        /// </summary>
        [Fact]
        public void UnArchivoConUnByteCambiadoNoReemplazaLoGuardado()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(1, "Balanza");
            new DatosNombreSP().CrearCampo("Harina", 1);
            new LogicaReceta().CrearReceta(new Receta { Codigo = "001", Nro_Serie = 1, Nombre = "Pan", SP1 = "500" });
            string carpeta = BaseDeDatos.Carpeta() + Path.DirectorySeparatorChar;
            List<NombreSP> nombres = new LogicaNombreSP().LeerNombreSPBD(1);
            HelperReceta.EscribeArchivoNOMBRESP(carpeta, 1, nombres);
            // The file holds recipe "002", which would sit beside "001" if the import went
            // through.
            HelperReceta.EscribeArchivoReceta(carpeta, 1, nombres, new List<Receta> { new Receta { Codigo = "002", Nombre = "Otra", SP1 = "1" } });
            foreach (string archivo in new[] { "NOMBRESP.BIN", "SP.bin" })
            {
                byte[] datos = File.ReadAllBytes(carpeta + archivo);
                // Flipping the lowest bit of byte 8 is enough to make both files fail.
                datos[8] ^= 1;
                File.WriteAllBytes(carpeta + archivo, datos);
            }

            var trabajo = new BackgroundWorker { WorkerReportsProgress = true };
            Assert.Equal(-1, HelperReceta.LeeArchivoNOMBRESP(carpeta + "NOMBRESP.BIN", 1, trabajo));
            Assert.False(HelperReceta.LeeArchivoReceta(new[] { carpeta + "SP.bin" }, 1, 1, trabajo));
            // The stored name and recipe are the ones from before the import.
            Assert.Equal("Harina", new LogicaNombreSP().LeerNombreSPBD(1).Single().Nombre);
            Assert.Equal("Pan", new LogicaReceta().LeerRecetaBD(1).Single().Nombre);
        }
    }
}
