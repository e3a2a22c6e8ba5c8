/*
 * Tests LogicaReceta in two parts. ControlLados checks sides against the equipo's barcode and ANP
 * length settings, and GuardarRecetaBD stores a recipe with its sides. Rejections show up as
 * messages, which BaseDeDatos.CerrandoMensajes collects while the action runs. Its optional second
 * delegate acts on each form it is given, and here it answers No.
 */
using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using System.Windows.Forms;
using Xunit;

namespace Lego.Tests
{
    public class LogicaTests
    {
        [Fact]
        public void LosLadosSeControlanPorLargoDeCodigoDeBarrasYDeANP()
        {
            // Traceability is on, barcodes must be 2 to 4 digits, and the ANP code has a fixed
            // length with at most 6 digits.
            Equipo equipo = new Equipo
            {
                Caracteristicas = new Caracteristicas { TieneTrazabilidad = true, CodigoBarraMinDigitos = 2, CodigoBarraMaxDigitos = 4, CodANPLongFija = true, CodigoANPMaxDigitos = 6 }
            };
            LogicaReceta logica = new LogicaReceta();
            var validos = new List<Lado>
            {
                new Lado { Cod_Etiq = "1234", Nro_Cod = "1", Valor_Trazab = "AB" },
                new Lado { Cod_Etiq = "123", Nro_Cod = "2", Valor_Trazab = "ABC" }
            };
            // Sides that pass come back with the same content as the input list, and an empty
            // input gives an empty result.
            Assert.Equal(validos, logica.ControlLados(validos, equipo));
            Assert.Empty(logica.ControlLados(new List<Lado>(), equipo));

            List<Lado> resultado = new List<Lado>();
            // A five-digit barcode is over the maximum of 4, so the result is null and exactly one
            // message comes back, tagged "P -> 12345".
            List<string> mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12345", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("P -> 12345", mensajes.Single());
            // Barcode "12" is within 2 to 4 digits, but with trace value "A" the call is still
            // rejected, and the message is tagged "DPP -> 12".
            mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("DPP -> 12", mensajes.Single());
        }

        [Fact]
        public void UnaRecetaGuardaSusLadosSeActualizaYNoQuedaSiSeRehusaMoverSuCodigo()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(7, "Lados");
            Equipo equipo = new Equipo { Nro_Serie = 7, Caracteristicas = new Caracteristicas { ManejaLados = true, CodigoBarraMaxDigitos = 4, CodigoANPMaxDigitos = 4 } };
            LogicaReceta logica = new LogicaReceta();
            var lados = new List<Lado> { new Lado { Cod_Etiq = "1234", Nro_Cod = "1", Clave_Rec = "R1", Nom_Rec = "Pan" } };
            // The first save returns true and links side 1234/1 on serial 7 to R1.
            Assert.True(logica.GuardarRecetaBD(new Receta { Codigo = "R1", Nombre = "Pan", Lados = lados }, equipo));
            Assert.Equal("R1", AccesoLado.LeerLado("1234", "1", 7).Clave_Rec);

            // Saving R1 again returns false, yet the new name Pan negro is stored anyway, so false
            // here does not mean nothing was written.
            Assert.False(logica.GuardarRecetaBD(new Receta { Codigo = "R1", Nombre = "Pan negro", Lados = lados }, equipo));
            Assert.Equal("Pan negro", AccesoReceta.LeerRecetaXNroSerieXClaveXCopy(7, "R1", 0).Nombre);

            bool guardada = true;
            var torta = new Receta { Codigo = "R2", Nombre = "Torta", Lados = new List<Lado> { new Lado { Cod_Etiq = "1234", Nro_Cod = "1", Clave_Rec = "R2", Nom_Rec = "Torta" } } };
            // R2 claims the side that R1 already holds. Each form shown has its No button clicked,
            // or is closed if it has none, which refuses the move.
            List<string> mensajes = BaseDeDatos.CerrandoMensajes(() => guardada = logica.GuardarRecetaBD(torta, equipo), f =>
            {
                var no = BaseDeDatos.Todos(f).OfType<Button>().FirstOrDefault(b => b.Text == "No");
                if (no != null) no.PerformClick(); else f.Close();
            });
            // Two messages are raised, the save reports false, R2 is not stored and the side still
            // belongs to R1.
            Assert.Equal(2, mensajes.Count);
            Assert.False(guardada);
            Assert.DoesNotContain(logica.LeerRecetaBD(7), r => r.Codigo == "R2");
            Assert.Equal("R1", AccesoLado.LeerLado("1234", "1", 7).Clave_Rec);
        }
    }
}
