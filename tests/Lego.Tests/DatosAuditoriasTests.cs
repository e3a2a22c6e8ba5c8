/*
 * Fills a fresh database with audits for two devices, then reads them back through
 * LogicaAuditorias, DatosAuditoriasCampos and DatosAuditoriasEjes. The saves set up every expected
 * read: which tickets each device holds, which field and axle rows survive duplicates, and which
 * day each audit carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class DatosAuditoriasTests
    {
        /// <summary>
        /// The weights follow from the ticket number. Ticket 2 gives NetoPeso 3.0 and PesoTotal 20,
        /// and Hora is the hour and minute of fecha, "08:30" here.
        /// </summary>
        private static Auditoria Ticket(int ticket, int serie, DateTime fecha, short funcion)
        {
            return new Auditoria { Ticket = ticket, Nro_Serie = serie, Fecha = fecha, Hora = fecha.ToString("HH:mm"), NetoPeso = ticket * 1.5, PesoTotal = ticket * 10, CantidadEjes = 2, PesoTotalEjes = 30, Funcion = funcion };
        }

        /// <summary>
        /// Stored as the download stores them and read through LogicaAuditorias, as the audits
        /// screen reads them.
        /// </summary>
        [Fact]
        public void LasAuditoriasSeGuardanConSusCamposYEjesYSeLeenPorTicketYPorFecha()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(5, "Balanza");
            new LogicaEquipos().CrearEquipo(6, "Otra");
            DatosAuditorias datos = new DatosAuditorias();
            LogicaAuditorias logica = new LogicaAuditorias();
            var dia = new DateTime(2026, 3, 10, 8, 30, 0);

            // Device 5 gets tickets 1 to 3 on three consecutive days and device 6 gets ticket 1.
            // Ticket numbers may repeat across devices, but each ticket and serial pair is new.
            Assert.True(datos.GuardarAuditoria(new List<Auditoria> { Ticket(1, 5, dia, 7), Ticket(2, 5, dia.AddDays(1), 7), Ticket(3, 5, dia.AddDays(2), 7), Ticket(1, 6, dia, 1) }));
            // Ticket 3 of device 5 is already stored, so this save is expected to report false.
            Assert.False(datos.GuardarAuditoria(new List<Auditoria> { Ticket(3, 5, dia, 1) }));
            // Of these three rows, the read of ticket 2 below expects just one, the first with
            // code P1. Neither the empty code nor the repeated field 1 shows up there.
            new LogicaAuditoriasCampos().GuardarAuditoriaCampos(new List<AuditoriaCampos>
            {
                new AuditoriaCampos { Ticket = 2, Nro_Serie = 5, Nro_Campo = 1, Codigo = "P1" },
                new AuditoriaCampos { Ticket = 2, Nro_Serie = 5, Nro_Campo = 2, Codigo = "" },
                new AuditoriaCampos { Ticket = 2, Nro_Serie = 5, Nro_Campo = 1, Codigo = "P2" }
            });
            // The repeat of NumeroCampo 2 with value 99 is expected not to appear either, so the
            // read gives 10 and 20.
            new LogicaAuditoriasEjes().GuardaAuditEjes(new List<AuditoriaEjes>
            {
                new AuditoriaEjes { Ticket = 2, Nro_Serie = 5, NumeroCampo = 1, Valor = 10 },
                new AuditoriaEjes { Ticket = 2, Nro_Serie = 5, NumeroCampo = 2, Valor = 20 },
                new AuditoriaEjes { Ticket = 2, Nro_Serie = 5, NumeroCampo = 2, Valor = 99 }
            });

            Equipo equipo = new LogicaEquipos().ConsultarEquipos().Single(e => e.Nro_Serie == 5);
            Assert.Equal(3, logica.LeeUltima(5).Ticket);
            // Device 8 has no audits, so the last one is null. The counts that follow cover device
            // 5 only and leave out device 6's ticket.
            Assert.Null(logica.LeeUltima(8));
            Assert.Equal(3, logica.LeeCantAuditorias(5));
            Assert.Equal(3, logica.CantidadTickets(equipo));

            List<Auditoria> todas = logica.LeerAuditoriasEquipo(5);
            Assert.Equal(3, todas.Count);
            Assert.Equal(2, todas.Single(a => a.Ticket == 2).CantidadEjes);
            Assert.Equal("Balanza", logica.LeerAuditoria(2, 5).Single().Equipo.Nombre);
            Assert.Equal(new[] { 2, 3 }, logica.FiltrarAuditoria(5, 2, -1).Select(a => a.Ticket).OrderBy(t => t));
            // The range runs from midnight of the first day to 08:30 of the second, which takes in
            // tickets 1 and 2. Ticket 3 falls on the third day.
            Assert.Equal(new[] { 1, 2 }, logica.FiltrarAuditoriaFecha(5, dia.Date, dia.AddDays(1)).Select(a => a.Ticket).OrderBy(t => t));

            Assert.Equal("P1", new DatosAuditoriasCampos().LeerAuditoriaCampos(5, 2).Single().Codigo);
            Assert.Equal(new[] { 10.0, 20.0 }, new DatosAuditoriasEjes().LeeAuditEjes(5, 2).OrderBy(e => e.NumeroCampo).Select(e => e.Valor));

            List<AuditoriasAExportar> porTicket = new DatosAuditoriasCampos().AuditYCamposFiltroNroTicket(5, 2, 3);
            Assert.Equal(new[] { 2, 3 }, porTicket.Select(a => a.Ticket).OrderBy(t => t));
            Assert.Equal("P1", porTicket.Single(a => a.Ticket == 2).Campo1);
            // Ticket 3 has no field rows, so its Campo1 is null here but "" in the date filter
            // below.
            Assert.Null(porTicket.Single(a => a.Ticket == 3).Campo1);

            // Ticket 2 was stamped at 08:30 on the second day, earlier than this 18:30 start, yet
            // it is expected, so the start counts by day. With a null end, ticket 3 on the third
            // day still comes back.
            List<AuditoriasAExportar> porFecha = new DatosAuditoriasCampos().AuditYCamposFiltroFecha(5, dia.AddDays(1).AddHours(10), null);
            Assert.Equal(new[] { 2, 3 }, porFecha.Select(a => a.Ticket).OrderBy(t => t));
            Assert.Equal("P1", porFecha.Single(a => a.Ticket == 2).Campo1);
            Assert.Equal("", porFecha.Single(a => a.Ticket == 3).Campo1);
            Assert.All(porFecha, a => Assert.Equal(5, a.Nro_serie));
        }
    }
}
