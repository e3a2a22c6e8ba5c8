/*
 * Merges a device's audit values for one ticket with that device's field names into a single list
 * sorted by field number. Audit rows come in with the placeholder name "<Sin Nombre>" and name
 * rows with the placeholder code "<Vacío>". A name whose field number already has a row only lends
 * its name to that row; otherwise the name row is added on its own.
 */
using System.Collections.Generic;
using System.Linq;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;




namespace Lego.CapaDatos
{
    class DatosAuditoriasConNombreCampos
    {
        public List<AuditoriasConNombreCampos> LeerTodos(int Ticket, int nro_serie)
        {
            List<AuditoriasConNombreCampos> auditoriasConNombreCampos = new List<AuditoriasConNombreCampos>();

            using (ValvatroEntities context = new ValvatroEntities())
            {
                List<AuditoriasConNombreCampos> auditoriasCampos = context.auditoriascampos
                    .Where(aud_cam => aud_cam.Ticket == Ticket && aud_cam.Nro_Serie == nro_serie)
                    .Select(aud_cam => new AuditoriasConNombreCampos
                    {
                        Nro_Serie = aud_cam.Nro_Serie,
                        Ticket = aud_cam.Ticket,
                        Nro_Campo = aud_cam.Nro_Campo,
                        Nombre = "<Sin Nombre>",
                        Codigo = aud_cam.Codigo
                    }).ToList();

                List<AuditoriasConNombreCampos> nombreCampos = context.nombrecampos
                    .Where(nom => nom.Nro_Serie == nro_serie)
                    .Select(nom => new AuditoriasConNombreCampos
                    {
                        Nro_Serie = nro_serie,
                        Ticket = Ticket,
                        Nro_Campo = nom.Nro_Campo,
                        Nombre = nom.Nombre,
                        Codigo = "<Vacío>"
                    }).ToList();

                // Audit rows go in first, so a field that has both an audit value and a name keeps
                // the audit code and takes the name. Example: audits for fields 1 and 3 plus names
                // 1 "Producto" and 2 "Lote" give 1 Producto with its code, 2 Lote "<Vacío>", 3
                // "<Sin Nombre>" with its code.
                auditoriasConNombreCampos.AddRange(auditoriasCampos);

                foreach (AuditoriasConNombreCampos nuevo in nombreCampos)
                {
                    // The match is made against the whole merged list, so when audit rows share a
                    // field number only the first of them gets the name.
                    AuditoriasConNombreCampos viejo = auditoriasConNombreCampos.FirstOrDefault(nom => nom.Nro_Campo == nuevo.Nro_Campo);

                    if (viejo != null)
                    {
                        AuditoriasConNombreCampos itemViejo = auditoriasConNombreCampos.First(item => item == viejo);
                        itemViejo.Nombre = nuevo.Nombre;
                        auditoriasConNombreCampos.Remove(viejo);
                        auditoriasConNombreCampos.Add(itemViejo);
                    }
                    else
                    {
                        auditoriasConNombreCampos.Add(nuevo);
                    }
                }
            }

            // The Remove/Add steps above move the updated rows to the end of the list, and this
            // final sort restores the order by field number.
            return auditoriasConNombreCampos.OrderBy(item => item.Nro_Campo).ToList();
        }
    }
}
