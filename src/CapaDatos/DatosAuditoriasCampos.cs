/*
 * Reads and writes the per-ticket field codes attached to audit records, and builds flat export
 * rows for one device number, filtered either by ticket range or by date range. Each method opens
 * and disposes its own ValvatroEntities context, so no state is shared between calls and no call
 * order is required. Reading returns only the field number and code. Saving inserts only non-empty
 * codes whose ticket, serial and field number key is new. The two export methods place field codes
 * 1 to 16 into Campo1..Campo16 of each row.
 */
using Lego.CapaEntidades;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace Lego.CapaDatos
{
    /// <summary>
    /// Stateless data-access class for audit field codes and audit export rows.
    /// </summary>
    public class DatosAuditoriasCampos
    {
        /// <summary>
        /// Returns an empty list when no row matches the serial and ticket pair. Only Nro_Campo and
        /// Codigo are filled in the returned objects, so Ticket and Nro_Serie are left at their
        /// defaults.
        /// </summary>
        public List<AuditoriaCampos> LeerAuditoriaCampos(int nro_serie, int ticket)
        {
            using (ContextClass.ValvatroEntities context = new ContextClass.ValvatroEntities())
            {
                return context.auditoriascampos
                               .Where(ac => ac.Nro_Serie == nro_serie && ac.Ticket == ticket)
                               .ToList() // Materializa la consulta en memoria
                               .Select((auca) =>
                               {
                                   // AuditoriaCampos is the same type that GuardarAuditoriaCampos
                                   // adds to the set. LINQ to Entities in EF6 refuses to construct
                                   // a mapped entity inside a query, which is why this projection
                                   // runs after the in-memory ToList.
                                   return new AuditoriaCampos
                                   {
                                       Nro_Campo = auca.Nro_Campo,
                                       Codigo = auca.Codigo,
                                   };
                               })
                               .ToList();
            }
        }

        /// <summary>
        /// Passing a null list throws from Where. An empty list opens a context and writes nothing.
        /// </summary>
        public void GuardarAuditoriaCampos(List<AuditoriaCampos> AuditCampos)
        {
            using (ContextClass.ValvatroEntities context = new ContextClass.ValvatroEntities())
            {
                // Items whose Codigo is null or "" are skipped entirely, so a blank field never
                // creates or overwrites a row.
                foreach (var item in AuditCampos.Where(c => c.Codigo != null && c.Codigo != ""))
                {
                    // Verificar si ya existe un registro con los mismos valores
                    var existente = context.auditoriascampos.Any(x =>
                        x.Ticket == item.Ticket &&
                        x.Nro_Serie == item.Nro_Serie &&
                        x.Nro_Campo == item.Nro_Campo);

                    // When a row with the same Ticket, Nro_Serie and Nro_Campo already exists, the
                    // item is ignored rather than updated, so an existing code is never replaced.
                    if (!existente)
                    {
                        context.auditoriascampos.Add(item);
                        // Saving inside the loop commits each insert before the next existence
                        // check. With two input items sharing ticket 5, serial 10 and field 3, the
                        // first is inserted and the second then finds it and is skipped.
                        context.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// A null inicio or fin leaves that side of the ticket range open, and both bounds are
        /// inclusive. For example, inicio 100 with fin null returns every ticket of the device
        /// numbered 100 or higher.
        /// </summary>
        public List<AuditoriasAExportar> AuditYCamposFiltroNroTicket(int equipo, int? inicio, int? fin)
        {
            using (ContextClass.ValvatroEntities context = new ContextClass.ValvatroEntities())
            {
                // The whole query, including the Campo1..Campo16 lookups, is translated to SQL. A
                // missing field number therefore comes back as a null Campo value, unlike the ""
                // produced by AuditYCamposFiltroFecha. If several rows share a field number,
                // FirstOrDefault picks one of them. Field numbers outside 1 to 16 never appear in
                // the export.
                var result = context.auditorias
                .Where(x => x.Nro_Serie == equipo
                         && (inicio == null || x.Ticket >= inicio)
                         && (fin == null || x.Ticket <= fin))
                .Select(x => new AuditoriasAExportar()
                {
                    Ticket = x.Ticket,
                    Hora = x.Hora,
                    BrutoPeso = x.BrutoPeso,
                    TaraPeso = x.TaraPeso,
                    NetoPeso = x.NetoPeso,
                    NetoEstado = x.NetoEstado,
                    TaraManualEstado = x.TaraManualEstado,
                    PesoTotal = x.PesoTotal,
                    CantidadTotal = x.CantidadTotal,
                    Campo1 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 1).FirstOrDefault().Codigo,
                    Campo2 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 2).FirstOrDefault().Codigo,
                    Campo3 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 3).FirstOrDefault().Codigo,
                    Campo4 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 4).FirstOrDefault().Codigo,
                    Campo5 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 5).FirstOrDefault().Codigo,
                    Campo6 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 6).FirstOrDefault().Codigo,
                    Campo7 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 7).FirstOrDefault().Codigo,
                    Campo8 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 8).FirstOrDefault().Codigo,
                    Campo9 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 9).FirstOrDefault().Codigo,
                    Campo10 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 10).FirstOrDefault().Codigo,
                    Campo11 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 11).FirstOrDefault().Codigo,
                    Campo12 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 12).FirstOrDefault().Codigo,
                    Campo13 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 13).FirstOrDefault().Codigo,
                    Campo14 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 14).FirstOrDefault().Codigo,
                    Campo15 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 15).FirstOrDefault().Codigo,
                    Campo16 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 16).FirstOrDefault().Codigo,
                    Fecha = x.Fecha,
                    Nro_serie = x.Nro_Serie
                }).ToList();
                return result.ToList();
            }
        }

        /// <summary>
        /// Filters by calendar day rather than by ticket. Both bounds are inclusive and compare
        /// only the date part, so an end bound carrying any time of day still includes records made
        /// later that same day.
        /// </summary>
        public List<AuditoriasAExportar> AuditYCamposFiltroFecha(int equipo, DateTime? inicio_fecha, DateTime? fin_fecha)
        {
            using (ContextClass.ValvatroEntities context = new ContextClass.ValvatroEntities())
            {
                // Every audit row of the device is loaded first and the date filter runs in
                // memory, because LINQ to Entities in EF6 does not translate DateTime.Date. A
                // device with many records is therefore fully read before filtering. The field
                // lookups also run in memory, and a missing field number becomes "" instead of
                // null.
                return context.auditorias.Where(x => x.Nro_Serie == equipo)
                    .ToList()
                    .Where(x =>
                        (!inicio_fecha.HasValue || x.Fecha.Date >= inicio_fecha.Value.Date) &&
                        (!fin_fecha.HasValue || x.Fecha.Date <= fin_fecha.Value.Date)
                    )
                    .Select(x => new AuditoriasAExportar()
                    {
                        Ticket = x.Ticket,
                        Hora = x.Hora,
                        BrutoPeso = x.BrutoPeso,
                        TaraPeso = x.TaraPeso,
                        NetoPeso = x.NetoPeso,
                        NetoEstado = x.NetoEstado,
                        TaraManualEstado = x.TaraManualEstado,
                        PesoTotal = x.PesoTotal,
                        CantidadTotal = x.CantidadTotal,
                        Campo1 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 1).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 1).FirstOrDefault().Codigo,
                        Campo2 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 2).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 2).FirstOrDefault().Codigo,
                        Campo3 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 3).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 3).FirstOrDefault().Codigo,
                        Campo4 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 4).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 4).FirstOrDefault().Codigo,
                        Campo5 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 5).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 5).FirstOrDefault().Codigo,
                        Campo6 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 6).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 6).FirstOrDefault().Codigo,
                        Campo7 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 7).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 7).FirstOrDefault().Codigo,
                        Campo8 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 8).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 8).FirstOrDefault().Codigo,
                        Campo9 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 9).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 9).FirstOrDefault().Codigo,
                        Campo10 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 10).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 10).FirstOrDefault().Codigo,
                        Campo11 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 11).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 11).FirstOrDefault().Codigo,
                        Campo12 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 12).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 12).FirstOrDefault().Codigo,
                        Campo13 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 13).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 13).FirstOrDefault().Codigo,
                        Campo14 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 14).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 14).FirstOrDefault().Codigo,
                        Campo15 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 15).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 15).FirstOrDefault().Codigo,
                        Campo16 = x.AuditoriasCampos.Where(c => c.Nro_Campo == 16).FirstOrDefault() == null ? "" : x.AuditoriasCampos.Where(c => c.Nro_Campo == 16).FirstOrDefault().Codigo,
                        Fecha = x.Fecha,
                        Nro_serie = x.Nro_Serie
                    }).ToList();
            }
        }
    }
}
