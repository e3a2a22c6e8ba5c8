/*
 * Feeds raw ticket records from Ticket.Registro into HelperAuditoria and checks what is stored:
 * the audit row, its field codes and its axle weights. It then checks the Excel and CSV exports
 * and the ticket range used for downloads, including an empty device and a gap in the numbers.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using OfficeOpenXml;
using Xunit;

namespace Lego.Tests
{
    public class HelperAuditoriaTests
    {
        [Fact]
        public void UnRegistroDeTicketSeDecodificaYSeGuardaConSusCamposYEjes()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(77, "Balanza de camiones");
            var fecha = new DateTime(2026, 5, 4, 9, 7, 0);

            // The record carries ticket 15, function 7, net 12345, two axles and two field codes;
            // it is decoded and stored for device 77.
            Assert.True(HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(15, fecha, 7, 12345, new[] { 4000, 5000 }, "Soja", "L-22"), 77));

            Auditoria guardada = new LogicaAuditorias().LeerAuditoria(15, 77).Single();
            // Weights come in hundredths, so 12345 is stored as 123.45.
            Assert.Equal(123.45, guardada.NetoPeso);
            Assert.Equal(128.45, guardada.BrutoPeso);
            Assert.Equal(3, guardada.CantidadTotal);
            // Date and time are split: Fecha keeps only the day, and Hora keeps hours and minutes
            // as text.
            Assert.Equal(fecha.Date, guardada.Fecha);
            Assert.Equal("09:07", guardada.Hora);
            Assert.True(guardada.NetoEstado);
            Assert.False(guardada.TaraManualEstado);
            // Function 7 in the record is read as eTipoOperacion.VehEjes.
            Assert.Equal(eTipoOperacion.VehEjes, (eTipoOperacion)guardada.Funcion);
            Assert.Equal(new[] { "Soja", "L-22" }, new DatosAuditoriasCampos().LeerAuditoriaCampos(77, 15).OrderBy(c => c.Nro_Campo).Select(c => c.Codigo));
            // Axle weights are scaled the same way: 4000 and 5000 become 40.0 and 50.0.
            Assert.Equal(new[] { 40.0, 50.0 }, new DatosAuditoriasEjes().LeeAuditEjes(77, 15).OrderBy(e => e.NumeroCampo).Select(e => e.Valor));
        }

        [Fact]
        public void LasAuditoriasSeExportanAExcelYACsvYSeLeenDeVuelta()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(8, "Balanza");
            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single();
            var fecha = new DateTime(2026, 6, 1, 14, 30, 0);
            HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(1, fecha, 1, 1000, new int[0], "Maíz"), 8);
            HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(2, fecha.AddDays(1), 1, 2000, new int[0], "Trigo"), 8);
            string carpeta = BaseDeDatos.Carpeta();

            string excel = Path.Combine(carpeta, "auditorias.xlsx");
            Assert.True(HelperAuditoria.GuardaExcel(equipo, excel, new BackgroundWorker { WorkerReportsProgress = true }, 2, null, null, null, 0));
            using (var paquete = new ExcelPackage(new FileInfo(excel)))
            {
                ExcelWorksheet hoja = paquete.Workbook.Worksheets[1];
                // Column 11 is headed with the name of field 1.
                Assert.Equal("Producto", hoja.Cells[1, 11].Value);
                Assert.Equal(fecha.AddDays(1).ToShortDateString(), hoja.Cells[2, 2].Value);
                Assert.Equal(2, Convert.ToInt32(hoja.Cells[2, 1].Value));
                Assert.Equal(20.0, Convert.ToDouble(hoja.Cells[2, 6].Value));
                Assert.Equal("Trigo", hoja.Cells[2, 11].Value);
                // Only one data row is expected: ticket 2, with its day, net 20.0 and "Trigo". Row
                // 3 is empty.
                Assert.Null(hoja.Cells[3, 1].Value);
            }

            string csv = Path.Combine(carpeta, "auditorias.csv");
            // Every audit of device 8 goes to the CSV, with no date limits.
            HelperAuditoria.exportarAuditoriasxCSV(new DatosAuditorias().FiltrarAuditoria(8, null, null), ';', csv);
            string[,] filas = HelperCSV.RecuperarCSV(File.ReadAllText(csv), ';');
            Assert.Equal("1", filas[0, 0]);
            // Day and month are written without leading zeros, and the time as hours and minutes.
            Assert.Equal("1/6/2026", filas[0, 1]);
            Assert.Equal("14:30", filas[0, 2]);
            Assert.Equal("2", filas[1, 0]);
            // A net of 2000 hundredths is written as "20".
            Assert.Equal("20", filas[1, 5]);
        }

        [Fact]
        public void ElRangoDeTicketsDeUnEquipoSinTicketsEsCeroACero()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(9, "Vacía");
            // A device with no tickets gives the pair 0, 0.
            Assert.Equal(new[] { 0, 0 }, HelperAuditoria.RangoTickets(9));
            HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(3, DateTime.Today, 1, 10, new int[0]), 9);
            HelperAuditoria.IngresarAuditoriaEnBytes(Ticket.Registro(4, DateTime.Today, 1, 10, new int[0]), 9);
            // With tickets 3 and 4 stored, the range runs from the first to the last.
            Assert.Equal(new[] { 3, 4 }, HelperAuditoria.RangoTickets(9));
        }

        [Fact]
        public void ConMasDeCienTicketsElRangoEmpiezaEnElPrimeroGuardadoDesdeCienAntesDelUltimo()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(10, "Con hueco");
            // Tickets 1 to 105, except 5, are saved directly as audit rows.
            new LogicaAuditorias().GuardarAuditoria(Enumerable.Range(1, 105).Where(t => t != 5)
                .Select(t => new Auditoria { Ticket = t, Nro_Serie = 10, Fecha = DateTime.Today, Hora = "10:00" }).ToList());
            // 105 minus 100 is 5, which is missing, so the range begins at the next stored ticket,
            // 6.
            Assert.Equal(new[] { 6, 105 }, HelperAuditoria.RangoTickets(10));
        }
    }
}
