/*
 * Checks the PC licence logic: the state that LicenciaPc.Evaluar reports as stored values change,
 * LicenciaPc.Cargar refusing licence text, and LicenciaApi replies from a server that refuses.
 * Tests that evaluate start from BaseDeDatos.Nueva() so values left by earlier tests do not affect
 * them. The server test makes its calls inside a using block, so whatever IndicadorDePrueba starts
 * is disposed when the block ends.
 */
using System;
using Lego.CapaLogica;
using Lego.CapaLogica.Licencia;
using Xunit;

namespace Lego.Tests
{
    public class LicenciaPcTests
    {
        [Fact]
        public void LaSituacionSigueALaPruebaAlRelojYAlFinDeLaPrueba()
        {
            // A fresh database gives an enabled trial of 90 days with no licences loaded.
            BaseDeDatos.Nueva();
            LicenciaPc.Situacion situacion = LicenciaPc.Evaluar();
            Assert.Equal(LicenciaPc.Estado.Prueba, situacion.Estado);
            Assert.True(situacion.Habilitado);
            Assert.Equal(90, situacion.DiasPrueba);
            Assert.Empty(situacion.Licencias);

            // Storing a date one day ahead of now in slot 8, in the dd/MM/yyyy HH:mm:ss format,
            // turns the state to FechaInvalida and disables the program.
            LlaveSoft.setValor(8, DateTime.Now.AddDays(1).ToString("dd/MM/yyyy HH:mm:ss"));
            situacion = LicenciaPc.Evaluar();
            Assert.Equal(LicenciaPc.Estado.FechaInvalida, situacion.Estado);
            Assert.False(situacion.Habilitado);

            // With slot 5 at "0" and the slot 8 date a day in the past, the result is Demo, also
            // disabled. Both slots are set before the next Evaluar.
            LlaveSoft.setValor(5, "0");
            LlaveSoft.setValor(8, DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy HH:mm:ss"));
            situacion = LicenciaPc.Evaluar();
            Assert.Equal(LicenciaPc.Estado.Demo, situacion.Estado);
            Assert.False(situacion.Habilitado);
        }

        [Fact]
        public void UnaLicenciaFirmadaNoSeCargaSinLaClaveDelFabricante()
        {
            // Two licence lines are refused before any is added, so Nuevas stays 0, and the
            // message mentions the public key ("clave pública").
            LicenciaPc.ResultadoCarga resultado = LicenciaPc.Cargar("LICENCIA-1\nLICENCIA-2\n");
            Assert.False(resultado.Ok);
            Assert.Equal(0, resultado.Nuevas);
            Assert.Contains("clave pública", resultado.Mensaje);
            // Input that is only whitespace is refused too.
            Assert.False(LicenciaPc.Cargar("  \n").Ok);
        }

        /// <summary>
        /// The licence server (its stand-in) refuses activation and recovery with its reason, and
        /// the program stays in its trial.
        /// </summary>
        [Fact]
        public void ElServidorDeLicenciasRechazaActivarYRecuperar()
        {
            BaseDeDatos.Nueva();
            // The stand-in serves the licence server at the address of the program's setting.
            int puerto = new Uri(System.Configuration.ConfigurationManager.AppSettings["UrlLicencias"]).Port;
            using (new IndicadorDePrueba("Servidor.exe", "{0} " + puerto + " \"{1}\""))
            {
                // Activation and the licence listing are both called. Each reply must be a
                // refusal, with "rechazada" in its error and an empty licence list.
                foreach (LicenciaApi.Respuesta respuesta in new[] { LicenciaApi.Activar("1234", "Empresa", "1", 10), LicenciaApi.Licencias(10) })
                {
                    Assert.False(respuesta.Ok);
                    Assert.Contains("rechazada", respuesta.Error);
                    Assert.Empty(respuesta.Licencias);
                }
                // After both refusals the state is still Prueba, so a refusal stores nothing that
                // changes the evaluation.
                Assert.Equal(LicenciaPc.Estado.Prueba, LicenciaPc.Evaluar().Estado);
            }
        }
    }
}
