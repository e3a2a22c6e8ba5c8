/*
 * Hands a list of axis audit records unchanged to DatosAuditoriasEjes to be saved; nothing is
 * checked here.
 */
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    public class LogicaAuditoriasEjes
    {
        DatosAuditoriasEjes AuditoriasEjesAdapter = new DatosAuditoriasEjes();

        public void GuardaAuditEjes(List<AuditoriaEjes> ejes)
        {
            AuditoriasEjesAdapter.GuardaAuditEjes(ejes);
        }
    }
}
