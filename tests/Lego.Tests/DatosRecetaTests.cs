/*
 * Covers the recipe store and the set-point name store of one device. It checks that a repeated
 * code is refused, the running id, reading in code order, the three filters, modification, and the
 * sixteen-name limit.
 */
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Xunit;

namespace Lego.Tests
{
    public class DatosRecetaTests
    {
        [Fact]
        public void LasRecetasSeCreanSeBuscanSeFiltranYSeModifican()
        {
            BaseDeDatos.Nueva();
            new DatosEquipos().NuevoEquipo(3, "Dosificadora");
            Equipo equipo = new DatosEquipos().ConsultaEquipos().Single();
            DatosReceta datos = new DatosReceta();

            // LastIdSp reports 1 on an empty database and 3 after two recipes, one past the rows
            // created.
            Assert.Equal(1, datos.LastIdSp());
            Assert.Equal("OK", datos.CrearReceta(new Receta { Codigo = "001", Nro_Serie = 3, Nombre = "Pan", SP1 = "10" }));
            Assert.Equal("OK", datos.CrearReceta(new Receta { Codigo = "002", Nro_Serie = 3, Nombre = "Pan negro", SP1 = "12" }));
            // A repeated code on the same device returns some text other than "OK".
            Assert.NotEqual("OK", datos.CrearReceta(new Receta { Codigo = "002", Nro_Serie = 3, Nombre = "Otra" }));
            Assert.Equal(3, datos.LastIdSp());

            Assert.Equal(new[] { "001", "002" }, datos.LeerRecetaBD(3).Select(r => r.Codigo));
            Assert.Equal("002", datos.FiltraPorCodigo(equipo, "2").Single().Codigo);
            // Filtering by name with "Pan" returns both recipes that contain it.
            Assert.Equal(2, datos.FiltraNombreReceta(equipo, "Pan").Count);
            // With the same text, FiltraReceta is expected to return only "001", leaving out "Pan
            // negro", which FiltraNombreReceta includes.
            Assert.Equal("001", datos.FiltraReceta(3, "Pan").Single().Codigo);

            Receta receta = datos.BuscarPOrNroSerieCodigo(3, "001");
            receta.SP1 = "15";
            Assert.Equal("OK", datos.ModificarReceta(receta));
            Assert.Equal("15", datos.BuscarPOrNroSerieCodigo(3, "001").SP1);
            // An unknown code gives null.
            Assert.Null(datos.BuscarPOrNroSerieCodigo(3, "009"));
        }

        [Fact]
        public void LosNombresDeSetPointSeNumeranDeUnoADieciseis()
        {
            BaseDeDatos.Nueva();
            new DatosEquipos().NuevoEquipo(3, "Dosificadora");
            DatosNombreSP nombres = new DatosNombreSP();
            DatosSp sp = new DatosSp();

            Assert.Equal(1, sp.LastIdSp());
            // All seventeen creations report success, but only the first sixteen are kept,
            // numbered 1 to 16, and "SP16" is the last name.
            for (int i = 0; i < 17; i++) Assert.True(nombres.CrearCampo("SP" + (i + 1), 3));
            Assert.Equal(Enumerable.Range(1, 16).Select(i => (short)i), sp.LeerNombreSPBD(3).Select(n => n.Nro_SP));
            Assert.Equal("SP16", sp.LeerNombreSPBD(3).Last().Nombre);
            // After sixteen names, LastIdSp reports 17.
            Assert.Equal(17, sp.LastIdSp());
            // A device that was never created has no names.
            Assert.Empty(sp.LeerNombreSPBD(4));
        }
    }
}
