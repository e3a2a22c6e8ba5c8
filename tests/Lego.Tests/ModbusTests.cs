/*
 * Exercises Modbus file transfer in three tests. The first uploads, lists and downloads files
 * through TransferenciaArchivosModbus against a local IndicadorDePrueba. The second checks fault
 * handling against EsclavoGuionado, whose Registros array and Responder delegate script the slave.
 * The third checks the open, connected and close calls of ModBusValvatro.modbusValvatro. Each link
 * is opened with openmb or Open before any transfer, and the last argument given there is passed
 * again to every later call on that link.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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
                // The serial 4321 given here appears as 00004321 in every file path.
                Assert.True(transferencia.openmb("127.0.0.1", indicador.Puerto, 4321));
                // Seed 7 makes the random contents the same on every run. The sizes 1500, 240 and
                // 2048 cover files of different lengths.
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
                    // The listing is separated by newlines, and each line starts with the file
                    // name followed by a space.
                    Assert.Contains(lista.Split('\n'), l => l.StartsWith(nombre + " "));

                    // The download path uses different letter case and still returns the same
                    // bytes, so the path lookup ignores case.
                    Assert.Equal(contenido, transferencia.descargarArchivo("0:/Selnobex/00004321/form/" + nombre + "\0", 1));
                }
                // A file that does not exist downloads as an empty array, not null.
                Assert.Empty(transferencia.descargarArchivo("0:/selnobex/00004321/FORM/NOHAY.BIN\0", 1));
                Assert.True(transferencia.closemb());
            }
        }

        [Fact]
        public void UnEsclavoOcupadoOQueFallaAMitadNoCuelgaNiDaPorBuenaLaTransferencia()
        {
            using (var esclavo = new EsclavoGuionado())
            {
                var transferencia = new TransferenciaArchivosModbus();
                Assert.True(transferencia.openmb("127.0.0.1", esclavo.Puerto, 4322));
                // Setting register 138 to 1 makes the slave busy. The delete and size requests run
                // on tasks so that a 40-second wait can catch a hang, and both must return false.
                esclavo.Registros[138] = 1;
                var borrado = Task.Run(() => transferencia.borrarArchivo("0:/A.BIN\0", 1));
                Assert.True(borrado.Wait(TimeSpan.FromSeconds(40)));
                Assert.False(borrado.Result);
                var tamano = Task.Run(() => { int t = 0; return new HelperModBus { SerialNumber = 4322 }.pidoTamanoArchivo(ref t, 1); });
                Assert.True(tamano.Wait(TimeSpan.FromSeconds(40)));
                Assert.False(tamano.Result);

                // Idle: size 3000 for command 5; the segment read (command 6) fails, then the path.
                esclavo.Registros[138] = 0;
                bool segmentoFalla = true;
                // Responder receives each request's function code and address, and returning true
                // lets the request be answered. A function 16 (write multiple registers) at
                // address 132 writes the command: the handler fills registers 512 and 139 for that
                // command and then clears 132.
                esclavo.Responder = (funcion, direccion) =>
                {
                    if (funcion == 16 && direccion == 132)
                    {
                        esclavo.Registros[512] = esclavo.Registros[132] == 5 ? (ushort)3000 : esclavo.Registros[512];
                        esclavo.Registros[139] = (ushort)(esclavo.Registros[132] == 6 && segmentoFalla ? 1 : 0);
                        esclavo.Registros[132] = 0;
                    }
                    return true;
                };
                Assert.Empty(transferencia.descargarArchivo("0:/A.BIN\0", 1));
                // The current responder is copied into a local so the wrappers can call it.
                // Reading esclavo.Responder inside the new lambda would make it call itself.
                var responder = esclavo.Responder;
                // Function 16 writes at address 144 are now refused while the segment read
                // succeeds, so the download of B.BIN fails at that step and again returns an empty
                // array.
                esclavo.Responder = (funcion, direccion) => responder(funcion, direccion) && !(funcion == 16 && direccion == 144);
                segmentoFalla = false;
                Assert.Empty(transferencia.descargarArchivo("0:/B.BIN\0", 1));

                // The listing's size cannot be read.
                esclavo.Responder = (funcion, direccion) => responder(funcion, direccion) && !(funcion == 3 && direccion == 140);
                bool correcto = true;
                Assert.Equal("", transferencia.listarArchivo("0:/\0", 1, ref correcto));
                Assert.False(correcto);
                transferencia.closemb();
            }
        }

        [Fact]
        public void AbrirDondeNadieEscuchaFallaYConectadoSigueAAbrirYCerrar()
        {
            // Opening a free port where nothing listens fails and leaves id 11 disconnected.
            Assert.False(ModBusValvatro.modbusValvatro.Open("127.0.0.1", IndicadorDePrueba.PuertoLibre(), 11));
            Assert.False(ModBusValvatro.modbusValvatro.connected(11));
            using (var indicador = new IndicadorDePrueba())
            {
                Assert.True(ModBusValvatro.modbusValvatro.Open("127.0.0.1", indicador.Puerto, 11));
                Assert.True(ModBusValvatro.modbusValvatro.connected(11));
                ushort[] registros = new ushort[2];
                // On a live link, the read whose first argument is 9 is refused. After Close,
                // connected is false and even the read with 1 fails.
                Assert.False(ModBusValvatro.modbusValvatro.SendFc3(9, 10, 2, ref registros, 11));
                Assert.True(ModBusValvatro.modbusValvatro.Close(11));
                Assert.False(ModBusValvatro.modbusValvatro.connected(11));
                Assert.False(ModBusValvatro.modbusValvatro.SendFc3(1, 10, 2, ref registros, 11));
            }
        }
    }
}
