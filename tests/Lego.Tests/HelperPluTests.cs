/*
 * Round-trips the code files and the CSV. Fields and codes of one device are written in the binary
 * format and imported into another device. Codes go out to CSV and come back under a new device
 * and field. The character check for text sent to the indicator is pinned down too.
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
    public class HelperPluTests
    {
        [Fact]
        public void LosArchivosNomcodYPluDeUnEquipoSeImportanEnOtro()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(1, "Origen");
            new LogicaEquipos().CrearEquipo(2, "Destino");
            // A 31-character field name, expected to come back unchanged.
            string nombreLargo = new string('N', 31);
            // Becomes field 3, after the two fields a new device already holds.
            new DatosNombreCampos().CrearCampo(nombreLargo, 1);
            var codigos = new List<PLU>
            {
                new PLU { Nro_Serie = 1, Nro_Campo = 1, Codigo = "10", Descripcion1 = "Ñandú", Descripcion2 = "" },
                new PLU { Nro_Serie = 1, Nro_Campo = 3, Codigo = "X1", Descripcion1 = "Chofer uno", Descripcion2 = "Turno" }
            };
            new LogicaPLU().GuardarCodigo(codigos.Take(1).ToList());
            new LogicaPLU().GuardarCodigo(codigos.Skip(1).ToList());
            List<NombreCampos> campos = new DatosNombreCampos().LeeCamposBD(1).OrderBy(c => c.Nro_Campo).ToList();
            string carpeta = BaseDeDatos.Carpeta();

            // The name-file writer is given the folder with a trailing separator, and the
            // code-file writer without one.
            Assert.True(HelperPlu.EscribeArchivoNOMCOD(carpeta + Path.DirectorySeparatorChar, 1, campos));
            Assert.True(HelperPlu.EscribeArchivoPLU(carpeta, 1, campos, new DatosPLU().LeeCodigosDB(1)));
            string[] archivos = Directory.GetFiles(carpeta, "PLU*.BIN");
            // Sixteen code files are written, although the device has three fields.
            Assert.Equal(16, archivos.Length);

            var trabajo = new BackgroundWorker { WorkerReportsProgress = true };
            // NOMCOD.BIN holds the three names, and all of them are imported into device 2.
            Assert.Equal(3, HelperPlu.LeeArchivoNOMCOD(Path.Combine(carpeta, "NOMCOD.BIN"), 2, trabajo));
            Assert.Equal(new[] { "Producto", "Lote", nombreLargo }, new DatosNombreCampos().LeeCamposBD(2).OrderBy(c => c.Nro_Campo).Select(c => c.Nombre));
            // The second argument is the number of files in the list.
            Assert.True(HelperPlu.LeeArchivoPLU(archivos, archivos.Length, 2, trabajo));
            List<PLU> importados = new DatosPLU().LeeCodigosDB(2).OrderBy(p => p.Nro_Campo).ToList();
            Assert.Equal(new[] { "10", "X1" }, importados.Select(p => p.Codigo));
            // "Ñ" and "ú" survive the binary format.
            Assert.Equal("Ñandú", importados[0].Descripcion1);
            // The second code keeps its field number 3 and its second description.
            Assert.Equal(3, importados[1].Nro_Campo);
            Assert.Equal("Turno", importados[1].Descripcion2);
            // Importing the same files again into device 2, where those codes now exist, returns
            // false.
            Assert.False(HelperPlu.LeeArchivoPLU(archivos, archivos.Length, 2, trabajo));
        }

        [Fact]
        public void LosCodigosDeUnCampoSeExportanEImportanPorCsv()
        {
            // Only a file is used here, so no database is created.
            string archivo = Path.Combine(BaseDeDatos.Carpeta(), "codigos.csv");
            HelperPlu.exportarPLUxCSV(new List<PLU>
            {
                new PLU { Codigo = "1", Descripcion1 = "Uno", Descripcion2 = "", CantidadPesadas = 4, PesoTotal = 250 },
                new PLU { Codigo = "2", Descripcion1 = "Dos", Descripcion2 = "b", CantidadPesadas = 0, PesoTotal = 0 }
            }, ';', archivo);

            // Device and field numbers come from the arguments, not from the file; the exported
            // rows had none.
            List<PLU> leidos = HelperPlu.importarPLUxCSV(';', archivo, 5, 2);
            Assert.Equal(new[] { "1", "2" }, leidos.Select(p => p.Codigo));
            Assert.All(leidos, p => Assert.Equal(5, p.Nro_Serie));
            Assert.All(leidos, p => Assert.Equal(2, p.Nro_Campo));
            // The weighing count and the total weight travel with each code.
            Assert.Equal(250, leidos[0].PesoTotal);
            Assert.Equal("b", leidos[1].Descripcion2);
        }

        [Fact]
        public void LosCaracteresInvalidosParaLaBalanzaSeQuitanOSeCambianPorSuVocal()
        {
            Assert.Equal('A', HelperValvatro.BorrarInvalido('A'));
            // Char 160 is expected to become the plain vowel 'a'.
            Assert.Equal('a', HelperValvatro.BorrarInvalido((char)160));
            // A character the indicator cannot take becomes '\0'.
            Assert.Equal('\0', HelperValvatro.BorrarInvalido('~'));
            Assert.False(HelperValvatro.IsValvatroValid(""));
            Assert.True(HelperValvatro.IsValvatroValid("Lote 12"));
            Assert.True(HelperValvatro.IsValvatroValid("ÑANDU"));
            // "Ñ" is accepted, but "é" is not.
            Assert.False(HelperValvatro.IsValvatroValid("Café"));
        }
    }
}
