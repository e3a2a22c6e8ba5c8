/*
 * Checks the field-name store of one device: fields are created up to a cap of sixteen, renamed by
 * field number and disabled, and only the highest-numbered field is actually removed; an unknown
 * device is refused.
 */
using System.Linq;
using Lego.CapaDatos;
using Xunit;

namespace Lego.Tests
{
    public class DatosNombreCamposTests
    {
        [Fact]
        public void LosCamposSeAgreganHastaDieciseisSeRenombranYSoloSeQuitaElUltimo()
        {
            BaseDeDatos.Nueva();
            new DatosEquipos().NuevoEquipo(7, "Balanza");
            DatosNombreCampos datos = new DatosNombreCampos();

            Assert.True(datos.CrearCampo("Chofer", 7));
            // A new device already holds fields 1 and 2, so the first field created gets number 3.
            Assert.Equal(3, datos.LeeCamposBD(7).Single(c => c.Nombre == "Chofer").Nro_Campo);
            for (int i = 0; i < 15; i++) Assert.True(datos.CrearCampo("Extra", 7));
            // Two default fields plus sixteen creations would make eighteen, yet the store keeps
            // sixteen, though every call returned true.
            Assert.Equal(16, datos.LeeCamposBD(7).Count);

            Assert.True(datos.Renombrar("Patente", 3, 7));
            Assert.Equal("Patente", datos.LeeCamposBD(7).Single(c => c.Nro_Campo == 3).Nombre);
            Assert.False(datos.Renombrar("Nada", 17, 7));

            Assert.True(datos.DeshabilitaCampo(3, 7));
            // Disabling field 3, which is not the last one, is accepted but leaves all sixteen
            // rows.
            Assert.Equal(16, datos.LeeCamposBD(7).Count);
            Assert.True(datos.DeshabilitaCampo(16, 7));
            Assert.Equal(15, datos.LeeCamposBD(7).Max(c => c.Nro_Campo));
            Assert.False(datos.DeshabilitaCampo(1, 99));
            Assert.False(datos.CrearCampo("Sin equipo", 99));
        }
    }
}
