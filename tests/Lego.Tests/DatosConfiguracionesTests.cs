/*
 * Works the shared DatosConfiguraciones instance on a freshly created database. It adds a row,
 * changes DiasPrueba and removes the added row, then checks through a new context that the change
 * was stored and the count is back at the 11 seeded rows.
 */
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Xunit;

namespace Lego.Tests
{
    public class DatosConfiguracionesTests
    {
        [Fact]
        public void LasConfiguracionesSeLeenAgreganModificanYEliminanPorLaInstanciaCompartida()
        {
            BaseDeDatos.Nueva();
            DatosConfiguraciones datos = Datos<DatosConfiguraciones, Configuraciones>.Instancia;

            Assert.Equal(11, datos.Recuperar().Count());
            Configuraciones nueva = new Configuraciones { Campo = "Prueba", Valor = "1", Seccion = "Otra" };
            datos.Agregar(nueva);
            // The new Id follows the 11 seeded rows.
            Assert.Equal(12, nueva.Id);

            Configuraciones dias = datos.Recuperar().Single(c => c.Campo == "DiasPrueba");
            dias.Valor = "30";
            datos.Modificar(dias);
            datos.Eliminar(nueva);
            using (var contexto = new ContextClass.ValvatroEntities())
            {
                Assert.Equal("30", contexto.configuraciones.Single(c => c.Campo == "DiasPrueba").Valor);
                Assert.Equal(11, contexto.configuraciones.Count());
            }
        }
    }
}
