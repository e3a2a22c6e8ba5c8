/*
 * Drives the code store through LogicaPLU on two devices. It covers saving lists and single codes
 * with duplicates refused per device and field, reading and filtering one field, editing
 * descriptions, and deleting one code or a whole field.
 */
using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class DatosPLUTests
    {
        /// <summary>
        /// Builds a code with an empty second description, which is all the save and filter calls
        /// below need.
        /// </summary>
        private static PLU Codigo(int serie, short campo, string codigo, string descripcion)
        {
            return new PLU { Nro_Serie = serie, Nro_Campo = campo, Codigo = codigo, Descripcion1 = descripcion, Descripcion2 = "" };
        }

        /// <summary>
        /// Through LogicaPLU, as the PLU screens call it.
        /// </summary>
        [Fact]
        public void LosCodigosSeGuardanSeFiltranSeModificanYSeEliminan()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(10, "Balanza");
            new LogicaEquipos().CrearEquipo(20, "Otra");
            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single(e => e.Nro_Serie == 10);
            LogicaPLU datos = new LogicaPLU();

            Assert.True(datos.GuardarCodigo(new List<PLU> { Codigo(10, 1, "10", "Tomate"), Codigo(10, 1, "9", "Papa"), Codigo(10, 2, "L1", "Lote uno") }));
            // The same code "10" is accepted on device 20, so a code is checked against its own
            // device only.
            Assert.True(datos.GuardarCodigo(new List<PLU> { Codigo(20, 1, "10", "Otro tomate") }));
            Assert.False(datos.GuardarCodigo(new List<PLU> { Codigo(10, 1, "9", "Repetido") }));
            // An empty list counts as a failed save.
            Assert.False(datos.GuardarCodigo(new List<PLU>()));
            Assert.True(datos.GuardarCodigo(Codigo(10, 2, "L2", "Lote dos")));
            Assert.False(datos.GuardarCodigo(Codigo(10, 2, "L2", "Repetido")));

            List<PLU> campo1 = datos.LeerCodigosDB(1, 10);
            // "9" is expected before "10", although "10" was saved first and also comes first as
            // plain text.
            Assert.Equal(new[] { "9", "10" }, campo1.Select(p => p.Codigo));
            // Field 1 of a new device is named "Producto", reached through the code's Campo link.
            Assert.Equal("Producto", campo1[0].Campo.Nombre);
            Assert.Equal(4, new DatosPLU().LeeCodigosDB(10).Count);
            // An empty filter counts every code of the device, across both fields.
            Assert.Equal(4, new DatosPLU().CantidadRegistros(10, ""));
            Assert.Equal(new[] { "9", "10" }, datos.CodigosPorCampo(1, equipo).Select(p => p.Codigo));

            Assert.True(datos.ExisteCodigo("9", 1, equipo));
            Assert.False(datos.ExisteCodigo("9", 2, equipo));
            // The filter "1" matches "10" only.
            Assert.Equal("10", datos.FiltrarCodigo(equipo, 1, "1").Single().Codigo);
            Assert.Equal("9", datos.FiltrarDescripcion1(equipo, 1, "pa").Single().Codigo);
            Assert.Empty(datos.FiltrarDescripcion2(equipo, 1, "x"));

            // CamCods returns the codes of every field of the device: two in field 1 and two in
            // field 2.
            Assert.Equal(new short[] { 1, 1, 2, 2 }, datos.CamCods(equipo).Select(p => p.Nro_Campo).OrderBy(n => n));

            // The code is found by device, field and code, and only its two descriptions change.
            datos.ModificarCodigo(10, 1, "9", "Papa blanca", "Kg");
            PLU modificado = datos.LeerCodigosDB(1, 10).First();
            Assert.Equal("Papa blanca", modificado.Descripcion1);
            Assert.Equal("Kg", modificado.Descripcion2);

            datos.EliminarPLU("9", 1, equipo);
            Assert.Equal("10", datos.LeerCodigosDB(1, 10).Single().Codigo);
            // Disabling clears only field 1 of device 10; field 2 and device 20 keep their codes.
            datos.DeshabilitarCodigos(1, 10);
            Assert.Empty(datos.LeerCodigosDB(1, 10));
            Assert.Equal(2, datos.LeerCodigosDB(2, 10).Count);
            Assert.Single(datos.LeerCodigosDB(1, 20));
        }
    }
}
