/*
 * Creates devices on a fresh database and checks a duplicate serial, the defaults of a device
 * created without connection data, lookups by serial and by port with slave, and the name and
 * serial filters. It then checks an edit that is refused because its port and slave are taken, and
 * that deleting a device also removes its field names.
 */
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class DatosEquiposTests
    {
        /// <summary>
        /// Through LogicaEquipos, as the device dialog goes, and DatosEquipos for what the devices
        /// screen asks of it directly (filters and delete).
        /// </summary>
        [Fact]
        public void UnEquipoSeCreaSeBuscaSeFiltraSeModificaYSeElimina()
        {
            BaseDeDatos.Nueva();
            LogicaEquipos logica = new LogicaEquipos();
            DatosEquipos datos = new DatosEquipos();
            logica.CrearEquipo(1234, "Balanza norte", 9600, 1, "COM3");
            // No baud rate, slave or port is given here, so the reads below expect Puerto "" and
            // Esclavo -1.
            logica.CrearEquipo(120, "Báscula sur");
            // Serial 1234 already exists, so the device count below stays at 3.
            logica.CrearEquipo(1234, "Repetido");
            logica.CrearEquipo(7, "Oeste", 9600, 2, "COM3");

            Assert.Equal(3, logica.ConsultarEquipos().Count);
            // Each new device gets two named fields, "Producto" and "Lote", in Nro_Campo order.
            Assert.Equal(new[] { "Producto", "Lote" }, new DatosNombreCampos().LeeCamposBD(1234).OrderBy(c => c.Nro_Campo).Select(c => c.Nombre));
            Assert.Equal(2, new DatosNombreCampos().LeeCamposBD(120).Count);
            var sinConexion = logica.ConsultarEquipos().Single(e => e.Nro_Serie == 120);
            Assert.Equal("", sinConexion.Puerto);
            Assert.Equal(-1, sinConexion.Esclavo);

            Assert.True(logica.BuscaEquipo(1234));
            Assert.False(logica.BuscaEquipo(99));
            Assert.True(logica.BuscaEquipo("COM3", 1));
            Assert.False(logica.BuscaEquipo("COM4", 1));
            Assert.Equal(2, logica.BuscaEquipoCOM("COM3").Count);

            Assert.Equal("Balanza norte", datos.FiltroNombre("norte").Single().Nombre);
            // Both 120 and 1234 begin with "12", so both match.
            Assert.Equal(new[] { 120, 1234 }, datos.FiltroSerie("12").Select(e => e.Nro_Serie).OrderBy(n => n));
            Assert.Equal(120, datos.FiltroSerie("120").Single().Nro_Serie);

            // Device 1234 already holds slave 1 on COM3, so moving device 7 there is refused and
            // its slave stays 2.
            Assert.False(logica.ModificarDatos(7, "Oeste", 9600, 1, "COM3"));
            Assert.Equal(2, logica.ConsultarEquipos().Single(e => e.Nro_Serie == 7).Esclavo);
            Assert.True(logica.ModificarDatos(1234, "Balanza este", 19200, 4, "COM5"));
            var modificado = logica.ConsultarEquipos().Single(e => e.Nro_Serie == 1234);
            Assert.Equal("Balanza este", modificado.Nombre);
            Assert.Equal(19200, modificado.BaudRate);
            Assert.Equal("COM5", modificado.Puerto);
            Assert.Equal(7, logica.BuscaEquipoCOM("COM3").Single().Nro_Serie);

            // Deleting a device also drops its field names, and creating it again brings back the
            // two default ones.
            datos.Eliminar(1234);
            Assert.False(logica.BuscaEquipo(1234));
            Assert.Empty(new DatosNombreCampos().LeeCamposBD(1234));
            logica.CrearEquipo(1234, "Otra vez");
            Assert.Equal(2, new DatosNombreCampos().LeeCamposBD(1234).Count);
        }
    }
}
