/*
 * Checks that LlaveSoft.RegistrarActivacion turns down a code that fails its control, returns the
 * exact message, and leaves configuration row 1 at "False".
 */
using System;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class LlaveSoftTests
    {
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
