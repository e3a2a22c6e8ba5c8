using System;
using System.IO;
using System.Linq;
using ArchivosModBus;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class ModbusTests
    {
        [Fact]
        public void UnArchivoSeSubeSeListaYSeBajaIgual()
        {
            using (var indicador = new IndicadorDePrueba())
            {
                var transferencia = new TransferenciaArchivosModbus();
                Assert.True(transferencia.openmb("127.0.0.1", indicador.Puerto, 4321));
                var azar = new Random(7);
                foreach (int tamano in new[] { 1500, 240, 2048 })
                {
                    byte[] contenido = new byte[tamano];
                    azar.NextBytes(contenido);
                    string nombre = "F" + tamano + ".BIN";
                    Assert.True(transferencia.subirArchivo("0:/selnobex/00004321/FORM/" + nombre + "\0", 1, contenido));

                    bool correcto = false;
                    string lista = transferencia.listarArchivo("0:/selnobex/00004321/FORM\0", 1, ref correcto);
                    Assert.True(correcto);
                    Assert.Contains(lista.Split('\n'), l => l.StartsWith(nombre + " "));

                    Assert.Equal(contenido, transferencia.descargarArchivo("0:/Selnobex/00004321/form/" + nombre + "\0", 1));
                }
                Assert.Empty(transferencia.descargarArchivo("0:/selnobex/00004321/FORM/NOHAY.BIN\0", 1));
                Assert.True(transferencia.closemb());
            }
        }

        [Fact]
        public void AbrirDondeNadieEscuchaFallaYConectadoSigueAAbrirYCerrar()
        {
            Assert.False(ModBusValvatro.modbusValvatro.Open("127.0.0.1", IndicadorDePrueba.PuertoLibre(), 11));
            Assert.False(ModBusValvatro.modbusValvatro.connected(11));
            using (var indicador = new IndicadorDePrueba())
            {
                Assert.True(ModBusValvatro.modbusValvatro.Open("127.0.0.1", indicador.Puerto, 11));
                Assert.True(ModBusValvatro.modbusValvatro.connected(11));
                ushort[] registros = new ushort[2];
                Assert.False(ModBusValvatro.modbusValvatro.SendFc3(9, 10, 2, ref registros, 11));
                Assert.True(ModBusValvatro.modbusValvatro.Close(11));
                Assert.False(ModBusValvatro.modbusValvatro.connected(11));
                Assert.False(ModBusValvatro.modbusValvatro.SendFc3(1, 10, 2, ref registros, 11));
            }
        }
    }
}
