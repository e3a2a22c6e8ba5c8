/*
 * Forwards each audit query or save for a device to its own data-access adapter and returns the
 * adapter's result unchanged. The adapter is an instance field, so every LogicaAuditorias holds a
 * separate one. FiltrarAuditoria alone adds logic of its own, mapping -1 bounds to null.
 */
using System;
using System.Collections.Generic;
using Lego.CapaEntidades;
using Lego.CapaDatos;
using static Lego.CapaDatos.ContextClass;

namespace Lego.CapaLogica
{
    class LogicaAuditorias
    {
        DatosAuditorias AuditoriasAdapter = new DatosAuditorias();
        public List<Auditoria> LeerAuditoria(int nro_ticket, int equipo)
        {
            return AuditoriasAdapter.LeerAuditoria(nro_ticket, equipo);
        }
        public Auditoria LeeUltima(int equipo)
        {
            return AuditoriasAdapter.LeerUltima(equipo);
        }

        public int LeeCantAuditorias(int equipo)
        {
            return AuditoriasAdapter.LeeCantAuditorias(equipo);
        }

        public int CantidadTickets(Equipo equipo)
        {
            return AuditoriasAdapter.CantidadTickets(equipo);
        }

        public List<Auditoria> LeerAuditoriasEquipo(int equipo)
        {
            return AuditoriasAdapter.LeerAuditoria(equipo);
        }
        public List<Auditoria> FiltrarAuditoria(int equipo, int _desde, int _hasta)
        {
            // A bound of -1 is passed on as null, so FiltrarAuditoria(7, -1, 20) sends no lower
            // bound and 20 as the upper one; any other value, even negative, is passed as given.
            int? desde;
            int? hasta;
            if (_desde == -1)
                desde = null;
            else
                desde = _desde;
            if (_hasta == -1)
                hasta = null;
            else
                hasta = _hasta;
            return AuditoriasAdapter.FiltrarAuditoria(equipo, desde, hasta);
        }
        public List<Auditoria> FiltrarAuditoriaFecha(int equipo, DateTime desde, DateTime hasta)
        {
            return AuditoriasAdapter.FiltrarAuditoriaFecha(equipo, desde, hasta);
        }
        public void GuardarAuditoria(List<Auditoria> audit)
        {
            AuditoriasAdapter.GuardarAuditoria(audit);
        }
    }
}
