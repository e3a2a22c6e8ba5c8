using System;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class LlaveSoftTests
    {
        private static bool Buscar(out bool bloqueado, out bool demo, out bool prueba)
        {
            string serie, mensaje;
            return LlaveSoft.BuscarActivacion(out serie, out bloqueado, out demo, out prueba, out mensaje);
        }

        private static void UltimoIngreso(DateTime fecha)
        {
            LlaveSoft.setValor(8, fecha.ToString("dd/MM/yyyy HH:mm:ss"));
        }

        [Fact]
        public void LaPruebaDescuentaUnDiaPorDiaYRechazaUnRelojAtrasado()
        {
            BaseDeDatos.Nueva();
            bool bloqueado, demo, prueba;

            Assert.True(Buscar(out bloqueado, out demo, out prueba));
            Assert.True(prueba);
            Assert.Equal(90, LlaveSoft.getDiasDePrueba());

            UltimoIngreso(DateTime.Now.AddDays(-1));
            Assert.True(Buscar(out bloqueado, out demo, out prueba));
            Assert.Equal(89, LlaveSoft.getDiasDePrueba());

            UltimoIngreso(DateTime.Now.AddDays(1));
            Assert.False(Buscar(out bloqueado, out demo, out prueba));
            Assert.True(bloqueado);
            Assert.Equal(89, LlaveSoft.getDiasDePrueba());

            LlaveSoft.setValor(5, "1");
            UltimoIngreso(DateTime.Now.AddDays(-2));
            Assert.False(Buscar(out bloqueado, out demo, out prueba));
            Assert.False(prueba);
            Assert.False(Buscar(out bloqueado, out demo, out prueba));
            Assert.True(demo);
        }

        [Fact]
        public void UnCodigoDeActivacionQueNoPasaSuControlSeRechaza()
        {
            BaseDeDatos.Nueva();
            string mensaje;
            Assert.False(LlaveSoft.RegistrarActivacion("CODIGO-INVALIDO", out mensaje));
            Assert.Equal("Código de Activación incorrecto.", mensaje);
            Assert.Equal("False", new Lego.CapaDatos.ContextClass.ValvatroEntities().configuraciones.Find(1).Valor);
        }
    }
}
