/*
 * Reads and writes the audit records (Auditoria rows) of a device, keyed by its serial number
 * Nro_Serie, through the ValvatroEntities Entity Framework context. Every method opens its own
 * context in a using block and fully loads its result with ToList, FirstOrDefault or Count before
 * the context is disposed, so the class keeps no state besides its static logger and its methods
 * can be called in any order. The list readers LeerAuditoria(int), FiltrarAuditoria and
 * FiltrarAuditoriaFecha fetch the matching rows, read the operation type from the first row's
 * Funcion, and return new Auditoria copies that carry only the fields listed for that type.
 * LeerAuditoria(int, int) returns the loaded entities without this projection, and
 * GuardarAuditoria inserts a batch and reports the outcome as a bool. Error handling differs by
 * method: some log and return a sentinel, GuardarAuditoria returns false without logging, and the
 * rest let exceptions reach the caller.
 */
using Lego.CapaEntidades;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lego.CapaDatos
{
    /// <summary>
    /// The class has no instance fields, so any instance behaves like any other and no state
    /// carries over from one call to the next.
    /// </summary>
    public class DatosAuditorias
    {
        /// <summary>
        /// One logger serves the whole class and is named after DatosAuditorias through reflection;
        /// only LeerUltima and LeeCantAuditorias write to it, and both record just the exception
        /// message, without the stack trace.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the audit row with the highest Ticket for the device whose Nro_Serie equals
        /// equipo. It returns null both when the device has no rows and when the query throws, so a
        /// null result cannot tell those two cases apart.
        /// </summary>
        public Auditoria LeerUltima(int equipo)
        {
            // The try also covers creating the context, so a connection or configuration failure
            // ends in the catch below, not only a failing query.
            try
            {
                Auditoria aud = new Auditoria();
                using (var ctx = new ContextClass.ValvatroEntities())
                {
                    // Sorting by Ticket in descending order and taking the first row gives the
                    // latest ticket; for tickets 3, 7 and 5 the result is 7. FirstOrDefault runs
                    // the query while the context is still open.
                    aud = ctx.auditorias.Where(x => x.Nro_Serie == equipo).OrderByDescending(x => x.Ticket).FirstOrDefault();
                }

                return aud;
            }
            catch (Exception e)
            {
                // The caller receives null and never sees the exception itself.
                log.Error(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Counts the device's audit rows. It returns 0 when there are none and -1 when the query
        /// fails, so callers must treat a negative value as an error and not as a count.
        /// </summary>
        public int LeeCantAuditorias(int equipo)
        {
            // As in LeerUltima, the try covers both building the context and running the count.
            try
            {
                int cant = 0;
                using (var ctx = new ContextClass.ValvatroEntities())
                {
                    // Count runs on the database as one count query, so no rows are loaded into
                    // memory.
                    cant = ctx.auditorias.Where(aud => aud.Nro_Serie == equipo).Count();
                }

                return cant;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                // A real count can never be -1, so this value stays distinct from every genuine
                // result.
                return -1;
            }
        }

        /// <summary>
        /// Gives the same count as LeeCantAuditorias but takes the device entity and uses its
        /// Nro_Serie. It has no try/catch, so a database failure reaches the caller as an exception
        /// instead of -1.
        /// </summary>
        public int CantidadTickets(Equipo equipo)
        {
            using (var ctx = new ContextClass.ValvatroEntities())
            {
                // Counts the tickets of this device only.
                return ctx.auditorias.Where(au => au.Nro_Serie == equipo.Nro_Serie).Count();
            }
        }

        /// <summary>
        /// Returns every audit row of the device, projected to the shape of its operation type. No
        /// sort is applied on this path, so the rows come in whatever order the database yields.
        /// </summary>
        public List<Auditoria> LeerAuditoria(int equipo)
        {
            // Passing null for ultimos selects the shared reader's branch with no row limit and no
            // sorting.
            return LeerAuditoriaComun(equipo, null);
        }

        /// <summary>
        /// Shared reader behind LeerAuditoria(int). It queries the device's rows, then copies them
        /// into new Auditoria objects that hold only the fields matching the operation type found
        /// in the first row. Only whether ultimos is null matters: any non-null value takes the 100
        /// highest tickets.
        /// </summary>
        private List<Auditoria> LeerAuditoriaComun(int equipo, int? ultimos)
        {
            List<Auditoria> lst = new List<Auditoria>();

            // The context is disposed right after ToList, so everything the projection below reads
            // must already be in memory. Include("Equipo") loads the related device together with
            // each row.
            using (var ctx = new ContextClass.ValvatroEntities())
            {
                // With a non-null ultimos, the rows are sorted by Ticket in descending order, cut
                // to the first 100, then sorted again in ascending order; for tickets 1 to 250 the
                // result is 151 to 250 in rising order, and a device with 40 rows returns all 40.
                if (ultimos == null)
                    lst = ctx.auditorias.Include("Equipo")
                         .Where(e => e.Nro_Serie == equipo)
                         .ToList();
                else
                    lst = ctx.auditorias.Include("Equipo")
                         .Where(e => e.Nro_Serie == equipo)
                         .OrderByDescending(c => c.Ticket)
                         .Take(100)
                        .OrderBy(c => c.Ticket)
                         .ToList();
            }

            // An empty result returns the empty list, as FiltrarAuditoria and FiltrarAuditoriaFecha
            // do.
            if (lst.Count == 0)
                return lst;

            // The first row alone decides the shape of the whole list, so rows with a different
            // Funcion still get that row's fields. The empty-list return above ensures
            // FirstOrDefault finds a row here; without it, reading .Funcion from the null default
            // would throw.
            var Funcion = lst.Select(a => new Auditoria { Funcion = a.Funcion }).FirstOrDefault().Funcion;

            // Funcion is cast to eTipoOperacion, so a stored code that matches no named member
            // goes to default and is handled like Pesada.
            switch ((eTipoOperacion)Funcion)
            {
                default:
                // This is the base shape: ticket, date and time, gross, tare and net weight, the
                // net and manual-tare flags, and the two totals. Properties that are not listed
                // keep what a new Auditoria holds, including Funcion and Equipo, so callers cannot
                // read those from the result.
                case eTipoOperacion.Pesada:

                    // Each case builds new objects that were never attached to a context, and
                    // returns them through ToList instead of the loaded entities in lst.
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // Conteo adds the average piece weight and the piece count to the base fields.
                case eTipoOperacion.Conteo:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
                // Animal copies exactly the same fields as Conteo.
                case eTipoOperacion.Animal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
                // PesAnimal adds the per-unit gross, tare and net weights to the base fields.
                case eTipoOperacion.PesAnimal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPesoUnidad = item.BrutoPesoUnidad,
                        TaraPesoUnidad = item.TaraPesoUnidad,
                        NetoPesoUnidad = item.NetoPesoUnidad,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // MultiĺR copies the same fields as Pesada. A field added for this type must go
                // into this case, because the cases share no code.
                case eTipoOperacion.MultiĺR:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // MultiĺK also uses the base shape unchanged.
                case eTipoOperacion.MultiĺK:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // VehEjes adds the axle count and the total axle weight to the base fields.
                case eTipoOperacion.VehEjes:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        CantidadEjes = item.CantidadEjes,
                        PesoTotalEjes = item.PesoTotalEjes,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // VerifPeso and the three verification cases after it all copy the base fields
                // only.
                case eTipoOperacion.VerifPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifIntPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // This is the last named case. Any operation type added to eTipoOperacion without
                // a case here falls to default and gets the Pesada shape.
                case eTipoOperacion.VerifIntComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
            }
        }

        /// <summary>
        /// Looks up one ticket of one device and returns the entities exactly as loaded, with every
        /// property and the related Equipo, instead of a projection. The list is empty when the
        /// ticket does not exist and holds more than one row if that ticket and device are stored
        /// more than once. The ticket comes first here, while the one-argument overload takes the
        /// device.
        /// </summary>
        public List<Auditoria> LeerAuditoria(int nro_ticket, int equipo)
        {
            List<Auditoria> lst = new List<Auditoria>();

            using (var ctx = new ContextClass.ValvatroEntities())
            {
                // There is no exception handling in this method, so a failing query reaches the
                // caller.
                lst = ctx.auditorias.Include("Equipo").Where(e => e.Nro_Serie == equipo && e.Ticket == nro_ticket).ToList();
            }

            return lst;
        }

        /// <summary>
        /// Filters one device's rows by ticket range. Both bounds are inclusive, and either one can
        /// be null to leave that side open: desde 10 with hasta null returns tickets 10 and above,
        /// and desde 20 with hasta 10 returns nothing. The rows are not sorted and are projected
        /// the same way as in LeerAuditoriaComun.
        /// </summary>
        public List<Auditoria> FiltrarAuditoria(int equipo, int? desde, int? hasta)
        {
            List<Auditoria> lst = new List<Auditoria>();

            using (var ctx = new ContextClass.ValvatroEntities())
            {
                // The null checks sit inside the query, so one expression covers all four
                // combinations of bounds without building the filter conditionally.
                lst = ctx.auditorias.Include("Equipo")
                                       .Where(e => e.Nro_Serie == equipo
                                                 && (desde == null || e.Ticket >= desde)
                                                 && (hasta == null || e.Ticket <= hasta))
                                       .ToList();
            }

            // An empty result returns at once, because the first-row lookup below needs at least
            // one row.
            if (lst.Count == 0)
            {
                return lst;
            }

            // As in LeerAuditoriaComun, the first row's Funcion sets the shape for every row.
            var Funcion = lst.Select(a => new Auditoria { Funcion = a.Funcion }).FirstOrDefault().Funcion;

            // This switch repeats the one in LeerAuditoriaComun case for case. A change to any
            // shape has to be made in all three readers, or they will return different fields for
            // the same type.
            switch ((eTipoOperacion)Funcion)
            {
                default:
                // Codes with no named member share Pesada's base shape here as well.
                case eTipoOperacion.Pesada:

                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // Conteo adds the piece fields here, as it does in LeerAuditoriaComun.
                case eTipoOperacion.Conteo:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
                // Animal has the same shape as Conteo in this reader too.
                case eTipoOperacion.Animal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // PesAnimal adds the three per-unit weights.
                case eTipoOperacion.PesAnimal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPesoUnidad = item.BrutoPesoUnidad,
                        TaraPesoUnidad = item.TaraPesoUnidad,
                        NetoPesoUnidad = item.NetoPesoUnidad,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // MultiĺR uses the base fields.
                case eTipoOperacion.MultiĺR:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // MultiĺK uses the base fields.
                case eTipoOperacion.MultiĺK:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // VehEjes adds the axle count and the axle weight total.
                case eTipoOperacion.VehEjes:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        CantidadEjes = item.CantidadEjes,
                        PesoTotalEjes = item.PesoTotalEjes,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // VerifPeso through VerifIntComp below all use the base fields.
                case eTipoOperacion.VerifPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifIntPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifIntComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
            }
        }

        /// <summary>
        /// Filters one device's rows by date range. Both bounds are required and inclusive, and
        /// they are compared with Fecha as full DateTime values, so if Fecha carries a time, a
        /// hasta set at midnight leaves out rows later that same day. Rows come back unsorted and
        /// projected by operation type.
        /// </summary>
        public List<Auditoria> FiltrarAuditoriaFecha(int equipo, DateTime desde, DateTime hasta)
        {
            // No initial value is needed, because the using block either assigns it or throws.
            List<Auditoria> lst;

            using (var ctx = new ContextClass.ValvatroEntities())
            {
                lst = ctx.auditorias.Include("Equipo")
                                       .Where(e => e.Nro_Serie == equipo
                                                 && e.Fecha >= desde
                                                 && e.Fecha <= hasta)
                                       .ToList();
            }

            // The guard comes before the first-row lookup below, which needs at least one row.
            if (lst.Count == 0)
            {
                // Projecting an empty list yields a new empty list, so this returns the same empty
                // result as the plain return in the other two filters.
                return lst.Select(item => new Auditoria
                {
                    Ticket = item.Ticket,
                }).ToList();
            }

            // The first row decides the shape, as in the other readers.
            var Funcion = lst.Select(a => new Auditoria { Funcion = a.Funcion }).FirstOrDefault().Funcion;

            // The cases below match the other two readers; keep all three in step when a shape
            // changes.
            switch ((eTipoOperacion)Funcion)
            {
                default:
                // Pesada and unknown codes get the base fields.
                case eTipoOperacion.Pesada:

                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // Conteo adds the piece weight and piece count.
                case eTipoOperacion.Conteo:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
                // Animal uses the same fields as Conteo.
                case eTipoOperacion.Animal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        PesoPromedioPieza = item.PesoPromedioPieza,
                        CantidadPiezas = item.CantidadPiezas,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // PesAnimal adds the per-unit weights.
                case eTipoOperacion.PesAnimal:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPesoUnidad = item.BrutoPesoUnidad,
                        TaraPesoUnidad = item.TaraPesoUnidad,
                        NetoPesoUnidad = item.NetoPesoUnidad,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // MultiĺR and MultiĺK use the base fields.
                case eTipoOperacion.MultiĺR:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.MultiĺK:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // VehEjes adds the axle fields.
                case eTipoOperacion.VehEjes:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        CantidadEjes = item.CantidadEjes,
                        PesoTotalEjes = item.PesoTotalEjes,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                // The four verification cases below copy the base fields only.
                case eTipoOperacion.VerifPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifIntPeso:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();

                case eTipoOperacion.VerifIntComp:
                    return lst.Select(item => new Auditoria
                    {
                        Ticket = item.Ticket,
                        Fecha = item.Fecha,
                        Hora = item.Hora,
                        BrutoPeso = item.BrutoPeso,
                        TaraPeso = item.TaraPeso,
                        NetoPeso = item.NetoPeso,
                        NetoEstado = item.NetoEstado,
                        TaraManualEstado = item.TaraManualEstado,
                        PesoTotal = item.PesoTotal,
                        CantidadTotal = item.CantidadTotal
                    }).ToList();
            }
        }

        /// <summary>
        /// Inserts every record in audit with a single SaveChanges call and reports the outcome as
        /// a bool. Entity Framework runs SaveChanges inside a transaction, so when any row fails,
        /// none of the batch is stored. An empty list saves nothing and returns true.
        /// </summary>
        public bool GuardarAuditoria(List<Auditoria> audit)
        {
            try
            {
                using (var ctx = new ContextClass.ValvatroEntities())
                {
                    // AddRange marks each object as Added, so saving inserts them as new rows,
                    // even objects that were read earlier through this class.
                    ctx.auditorias.AddRange(audit);
                    // SaveChanges is called only once, after every record has been added, so the
                    // whole batch is written in one step.
                    ctx.SaveChanges();
                }

                return true;
            }
            catch (Exception)
            {
                // The exception is neither logged nor rethrown, so a false result gives the caller
                // no detail about what failed.
                return false;
            }
        }
    }
}
