using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class LogicaTests
    {
        [Fact]
        public void LosLadosSeControlanPorLargoDeCodigoDeBarrasYDeANP()
        {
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
            Assert.Equal(validos, logica.ControlLados(validos, equipo));
            Assert.Empty(logica.ControlLados(new List<Lado>(), equipo));

            List<Lado> resultado = new List<Lado>();
            List<string> mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12345", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("P -> 12345", mensajes.Single());
            mensajes = BaseDeDatos.CerrandoMensajes(() => resultado = logica.ControlLados(new List<Lado> { new Lado { Cod_Etiq = "12", Nro_Cod = "1", Valor_Trazab = "A" } }, equipo));
            Assert.Null(resultado);
            Assert.Contains("DPP -> 12", mensajes.Single());
        }
    }
}
