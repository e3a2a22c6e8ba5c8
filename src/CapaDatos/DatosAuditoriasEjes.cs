/*
 * Reads and inserts the per-field axis audit values of a device, keyed by field number, ticket and
 * serial number.
 */
using System.Collections.Generic;
using System.Linq;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;

namespace Lego.CapaDatos
{
    public class DatosAuditoriasEjes
    {
        public List<AuditoriaEjes> LeeAuditEjes(int equipo, int ticket)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {
                // The rows are materialized before the projection because LINQ to Entities cannot
                // construct a mapped entity type inside a query. Only NumeroCampo and Valor are
                // copied into the returned objects.
                return context.auditoriasejes
                    .Where(ae => ae.Nro_Serie == equipo && ae.Ticket == ticket)
                    .ToList()
                    .Select(auej => new AuditoriaEjes { NumeroCampo = auej.NumeroCampo, Valor = auej.Valor })
                    .ToList();
            }
        }

        public void GuardaAuditEjes(List<AuditoriaEjes> AuditEj)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {
                foreach (AuditoriaEjes item in AuditEj)
                {

                    // Inserts only items whose key triple is not stored yet. Each item is saved on
                    // its own, so a later duplicate in the same list is skipped. Items saved
                    // before a failure stay committed.
                    if (!context.auditoriasejes.Any(x => x.NumeroCampo == item.NumeroCampo && x.Ticket == item.Ticket && x.Nro_Serie == item.Nro_Serie))
                    {
                        context.auditoriasejes.Add(item);
                        context.SaveChanges();
                    }
                }
            }
        }
    }
}
