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
        public void UnArchivoSeSubeSeListaSeBajaIgualYSeBorra()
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
                    Assert.True(transferencia.borrarArchivo("0:/selnobex/00004321/FORM/" + nombre + "\0", 1));
                    Assert.False(File.Exists(Path.Combine(indicador.Tarjeta, "selnobex", "00004321", "FORM", nombre)));
                }
                Assert.False(transferencia.borrarArchivo("0:/selnobex/00004321/FORM/NOHAY.BIN\0", 1));
                Assert.Empty(transferencia.descargarArchivo("0:/selnobex/00004321/FORM/NOHAY.BIN\0", 1));
                Assert.True(transferencia.closemb());
            }
        }

        [Fact]
        public void LosTicketsDelIndicadorSeDescarganEnOrdenYSeGuardanYUnoConCrcMaloSeRechaza()
        {
            BaseDeDatos.Nueva();
            using (var indicador = new IndicadorDePrueba())
            {
                new LogicaEquipos().CrearEquipo(31, "Camiones", indicador.Puerto, 1, "127.0.0.1");
                Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single();
                string pesadas = Path.Combine(indicador.Tarjeta, "Selnobex", "00000031", "Pesadas");
                Directory.CreateDirectory(pesadas);
                byte[] malo = Ticket.Registro(3, DateTime.Today, 1, 30, new int[0]);
                malo[50] ^= 0xFF;
                byte[] archivo = new byte[6].Concat(Ticket.Registro(1, DateTime.Today, 1, 10, new int[0], "A"))
                    .Concat(Ticket.Registro(2, DateTime.Today, 7, 20, new[] { 700, 800 }, "B")).Concat(malo).ToArray();
                File.WriteAllBytes(Path.Combine(pesadas, "00000000.bin"), archivo);

                var modbus = new HelperModBus();
                Assert.True(modbus.OpenConexion(equipo.Puerto, equipo.BaudRate, equipo.Nro_Serie));
                int ticketALeer;
                Assert.False(HelperAuditoria.buscar_ultimoTicket_bdLocal(equipo, out ticketALeer));
                uint ultimo = 0;
                Assert.True(modbus.buscar_ultimoTicket_indicador(ref ultimo, equipo.Esclavo));
                Assert.Equal(3u, ultimo);
                Assert.True(modbus.enviar_ruta_indicador(ticketALeer / 1000, equipo));

                int offset = 6;
                var leidos = new System.Collections.Generic.List<bool>();
                for (; ticketALeer <= ultimo; ticketALeer++, offset += 599)
                {
                    bool errorDeArchivo;
                    ushort[] paquete = new ushort[300];
                    int ticketLeido = 0;
                    Assert.True(modbus.pedidoDeCopiaARam_ticket_indicador(equipo.Esclavo, offset));
                    Assert.True(modbus.esperoCopiaARam_ticket_indicador(equipo.Esclavo, out errorDeArchivo));
                    Assert.True(modbus.leerDeRam_ticket_indicador(equipo.Esclavo, ref paquete, ref ticketLeido));
                    Assert.Equal(ticketALeer, ticketLeido);
                    byte[] registro = HelperConvert.SplitBytes(paquete);
                    bool crcCorrecto = HelperModBus.CompararCRC(registro, 0, 597);
                    leidos.Add(crcCorrecto);
                    if (crcCorrecto) Assert.True(HelperAuditoria.IngresarAuditoriaEnBytes(registro, equipo.Nro_Serie));
                }
                Assert.Equal(new[] { true, true, false }, leidos);

                bool sinArchivo;
                Assert.True(modbus.pedidoDeCopiaARam_ticket_indicador(equipo.Esclavo, offset));
                Assert.False(modbus.esperoCopiaARam_ticket_indicador(equipo.Esclavo, out sinArchivo));
                Assert.True(sinArchivo);
                Assert.True(modbus.Closeconexion());

                Assert.True(HelperAuditoria.buscar_ultimoTicket_bdLocal(equipo, out ticketALeer));
                Assert.Equal(3, ticketALeer);
                Assert.Equal(new[] { 1, 2 }, new LogicaAuditorias().LeerAuditoriasEquipo(31).Select(a => a.Ticket));
                Assert.Equal(2, new Lego.CapaDatos.DatosAuditoriasEjes().LeeAuditEjes(31, 2).Count);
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
