using System.Linq;
using Lego.CapaDatos;
using Xunit;

namespace Lego.Tests
{
    public class DatosEquiposTests
    {
        [Fact]
        public void UnEquipoSeCreaSeBuscaSeFiltraSeModificaYSeElimina()
        {
            BaseDeDatos.Nueva();
            DatosEquipos datos = new DatosEquipos();
            datos.NuevoEquipo(1234, "Balanza norte", 9600, 1, "COM3");
            datos.NuevoEquipo(120, "Báscula sur");
            datos.NuevoEquipo(1234, "Repetido");

            Assert.Equal(2, datos.ConsultaEquipos().Count);
            Assert.Equal(new[] { "Producto", "Lote" }, new DatosNombreCampos().LeeCamposBD(1234).OrderBy(c => c.Nro_Campo).Select(c => c.Nombre));
            Assert.Equal(2, new DatosNombreCampos().LeeCamposBD(120).Count);
            var sinConexion = datos.ConsultaEquipos().Single(e => e.Nro_Serie == 120);
            Assert.Equal("", sinConexion.Puerto);
            Assert.Equal(-1, sinConexion.Esclavo);

            Assert.True(datos.BuscarEquipo(1234));
            Assert.False(datos.BuscarEquipo(99));
            Assert.True(datos.BuscaEquipo(1, "COM3"));
            Assert.False(datos.BuscaEquipo(2, "COM3"));
            Assert.True(datos.BuscaEquipo(1234, 1, "COM3"));
            Assert.Single(datos.BuscarEquipoCOM("COM3"));

            Assert.Equal("Balanza norte", datos.FiltroNombre("norte").Single().Nombre);
            Assert.Equal(new[] { 120, 1234 }, datos.FiltroSerie("12").Select(e => e.Nro_Serie).OrderBy(n => n));
            Assert.Equal(120, datos.FiltroSerie("120").Single().Nro_Serie);

            datos.ModificarDatos(1234, "Balanza este", 19200, 4, "COM5");
            var modificado = datos.ConsultaEquipos().Single(e => e.Nro_Serie == 1234);
            Assert.Equal("Balanza este", modificado.Nombre);
            Assert.Equal(19200, modificado.BaudRate);
            Assert.Equal("COM5", modificado.Puerto);
            Assert.Empty(datos.BuscarEquipoCOM("COM3"));

            datos.Eliminar(1234);
            Assert.False(datos.BuscarEquipo(1234));
            Assert.Empty(new DatosNombreCampos().LeeCamposBD(1234));
            datos.NuevoEquipo(1234, "Otra vez");
            Assert.Equal(2, new DatosNombreCampos().LeeCamposBD(1234).Count);
        }
    }
}
