/*
 * Reads NombreSP rows, and each call opens and disposes its own ValvatroEntities context.
 */
using Lego.CapaDatos;
using Lego.CapaEntidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lego.CapaDatos
{
    internal class DatosSp
    {
        public long LastIdSp()
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                var datos = dc.NombreSP.ToList();
                if (datos.Count() > 0)
                {
                    // Loads every NombreSP row into memory and returns the highest Nro_SP plus
                    // one, or 1 for an empty table. With Nro_SP values 3 and 7, the result is 8.
                    return datos.Max(p => p.Nro_SP) + 1;
                }
                else
                {
                    return 1;
                }
            }
        }

        //Lee los registros de NombreSP de un número de serie
        public List<NombreSP> LeerNombreSPBD(long nro_serie)
        {
            var lista = new List<NombreSP>();
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // Returns the rows for one Nro_Serie ordered by Nro_SP, or an empty list when none
                // match.
                lista = dc.NombreSP.Where(cod => cod.Nro_Serie == nro_serie).OrderBy(cod => cod.Nro_SP).ToList();
            }
            return lista;
        }
    }
}
