namespace Lego.CapaDatos
{
    using Lego.CapaEntidades;
    using System.Collections.Generic;
    using System.Linq;
    using PLU = Lego.CapaEntidades.PLU;

    public class DatosPLU
    {

        /// <summary>
        /// Lee un código almacenado en la base de datos con los 
        /// datos solicitados
        /// </summary>
        /// <param name="campo"> Número del campo a leer</param>
        /// <param name="equipo"> Número el equipo al que pertenece los campos</param>
        /// <returns> Lista con un código.</returns>
        public List<PLU> LeeCodigosDB(int campo, int equipo)
        {
            // The initial empty list is replaced by the query result; with no matches the result
            // is still an empty list, never null.
            List<PLU> Codigo = new List<PLU>();
            // The field navigation is loaded eagerly because the context is disposed before the
            // caller reads the entities.
            using (var context = new ContextClass.ValvatroEntities())
            {

                // Sorting by length and then by text puts numeric codes in numeric order, e.g. "9"
                // before "10", as long as they carry no leading zeros.
                Codigo = context.plu.Include("campo").Where(cod => cod.Nro_Campo == campo && cod.Nro_Serie == equipo).OrderBy(cod => cod.Codigo.Length).ThenBy(cod => cod.Codigo).ToList();

                return Codigo;
            }
        }

        /// <summary>
        /// Lee un código almacenado en la base de datos con los 
        /// datos solicitados
        /// </summary>
        /// <param name="equipo"> Número el equipo al que pertenece los campos</param>
        /// <returns> Lista con un código.</returns>
        public List<PLU> LeeCodigosDB(int equipo)
        {
            List<PLU> Codigo = new List<PLU>();
            using (var context = new ContextClass.ValvatroEntities())
            {

                // Same ordering as the per-field overload, but covers every field of the device.
                Codigo = context.plu.Include("campo").Where(cod => cod.Nro_Serie == equipo).OrderBy(cod => cod.Codigo.Length).ThenBy(cod => cod.Codigo).ToList();

                return Codigo;
            }
        }

        public bool ExisteCodigo(string Codigo, int nroCampo, Equipo EquipoSeleccionado)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                // A code counts as existing only when series, field and code all match; the same
                // code in another field or device does not.
                return context.plu.Any(x => x.Nro_Serie == EquipoSeleccionado.Nro_Serie && x.Nro_Campo == nroCampo && x.Codigo == Codigo);
            }
        }

        /// <summary>
        /// Elimina un código de la tabla de codigos validos de la base de datos
        /// </summary>
        /// <param name="CodigoSeleccionado"> Código a eliminar </param>
        /// <param name="CampoSeleccionado"> Número del campo del código a eliminar</param>
        /// <param name="EquipoSeleccionado"> Número del equipo al que pertenece el código a eliminar</param>
        public void EliminarPLU(string CodigoSeleccionado, int CampoSeleccionado, Equipo EquipoSeleccionado)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                var Borrar = context.plu.Where(c => c.Codigo == CodigoSeleccionado && c.Nro_Campo == CampoSeleccionado && c.Nro_Serie == EquipoSeleccionado.Nro_Serie);
                // Removes only the first matching row; when no row matches, null reaches Remove.
                context.plu.Remove(Borrar.FirstOrDefault());
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Elimina todos los códigos de un campo y equipo de la base de datos
        /// </summary>
        /// <param name="campo">Número del campo a eliminar</param>
        /// <param name="equipo"> Número del equipo al que pertenece el campo a eliminar</param>
        public void DeshabilitarCodigos(int campo, int equipo)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                var Borrar = context.plu.Where(co => co.Nro_Campo == campo && co.Nro_Serie == equipo);
                // Removes every code of the field for that device in a single save; an empty match
                // deletes nothing.
                context.plu.RemoveRange(Borrar);
                context.SaveChanges();
            }
        }



        public int CantidadRegistros(int equipo, string CadenaConexion)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                // Counts the device's codes; the connection string parameter does not take part in
                // the query.
                return context.plu.Where(au => au.Nro_Serie == equipo).Count();
            }
        }


        /// <summary>
        /// Guarda códigos de PLU a la base de datos
        /// </summary>
        /// <param name="plus"> Lista con los códigos PLU a guardar </param>
        /// <returns>True si se guardaron los códigos o False en caso contrario</returns>
        public bool GuardarCodigo(List<PLU> plus)
        {
            // An empty list returns false without opening a context.
            if (plus.Count > 0)
            {
                using (var context = new ContextClass.ValvatroEntities())
                {
                    List<PLU> actuales = context.plu.ToList();

                    // Verificar que no se repitan los códigos
                    plus = plus.Where(plu => actuales.TrueForAll(act => act.Nro_Serie != plu.Nro_Serie || act.Nro_Campo != plu.Nro_Campo || act.Codigo != plu.Codigo)).ToList();

                    // If every incoming code already existed, nothing is written and false is
                    // returned, the same result as hitting the limit.
                    if (plus.Count > 0)
                    {
                        PLU primero = plus.ElementAt(0);
                        // The limit counts only rows for the series and field of the first new
                        // code, so the batch is assumed to share one series and field. Example:
                        // 4990 stored plus 9 new gives 4999 and saves; plus 10 gives 5000 and
                        // nothing is saved, since the sum must stay strictly below 5000.
                        if (context.plu.Where(x => x.Nro_Serie == primero.Nro_Serie && x.Nro_Campo == primero.Nro_Campo).Count() + plus.Count < 5000)
                        {

                            context.plu.AddRange(plus);
                            context.SaveChanges();
                            return true;
                        }

                        return false;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Modifica las desscripciones de un código en concreto
        /// </summary>
        /// <param name="nroSerie"> Número de serie del equipo a modificar</param>
        /// <param name="campo"> Número de campo a modificar</param>
        /// <param name="codigo"> Código a modificar </param>
        /// <param name="descripcion1_nuevo"> Nueva descripcion 1</param>
        /// <param name="descripcion2_nuevo"> Nueva descripcion 2 </param>
        public void ModificarCodigo(int nroSerie, int campo, string codigo, string descripcion1_nuevo, string descripcion2_nuevo)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                PLU consul = context.plu.FirstOrDefault(c => c.Codigo == codigo && c.Nro_Campo == campo && c.Nro_Serie == nroSerie);
                // FirstOrDefault yields null when no row matches, so the code must exist before
                // this method is called.
                consul.Descripcion1 = descripcion1_nuevo;
                consul.Descripcion2 = descripcion2_nuevo;
                // Changing the descriptions also resets the accumulated weight and weighing count
                // to zero for this code.
                consul.PesoTotal = 0;
                consul.CantidadPesadas = 0;
                // The entity is already tracked by this context; marking it Modified sends every
                // column in the update, not only the changed ones.
                context.plu.Attach(consul);
                context.Entry(consul).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Esta función se encarga de listar los códigos y los campos
        /// </summary>
        public List<PLU> CamCods(Equipo EquipoSeleccionado)
        {

            using (var context = new ContextClass.ValvatroEntities())
            {
                // Returns one entry per code, so the same field appears once for each of its
                // codes. Fields whose name is "..." are left out.
                var codi = from ca in context.plu
                           join nc in context.nombrecampos on new { ca.Nro_Serie, ca.Nro_Campo } equals new { nc.Nro_Serie, nc.Nro_Campo }
                           where ca.Nro_Serie == EquipoSeleccionado.Nro_Serie && ca.Campo.Nombre != "..."
                           select new
                           {
                               ca.Nro_Campo,
                               ca.Campo
                           };
                // The query projects to an anonymous type first because Entity Framework cannot
                // build entity types inside a query; the PLU objects are created after the rows
                // are in memory.
                return codi.ToList().AsEnumerable().Select(x => new PLU { Nro_Campo = x.Nro_Campo, Campo = x.Campo }).ToList();
            }
        }

        /// <summary>
        /// Esta función se enarga de obtener los códigos de un campo determinado de la base de datos
        /// </summary>
        /// <param name="HojaActual"> Número del campo del cuál se desean obtener los códigos</param>
        /// <param name="EquipoSeleccionado"> Número de equipo al que pertenecen los códigos </param>
        public List<PLU> CodigosPorCampo(int HojaActual, Equipo EquipoSeleccionado)
        {

            using (var context = new ContextClass.ValvatroEntities())
            {
                // Only the columns shown in the list are read; series, field and navigation
                // properties stay unset in the returned objects.
                var codi = from ca in context.plu.Where(ca => ca.Nro_Campo == HojaActual && ca.Nro_Serie == EquipoSeleccionado.Nro_Serie && ca.Campo.Nombre != "...").OrderBy(ca => ca.Codigo.Length).ThenBy(ca => ca.Codigo) select new { ca.Codigo, ca.Descripcion1, ca.Descripcion2, ca.CantidadPesadas, ca.PesoTotal };
                return codi.ToList().AsEnumerable().Select(x => new PLU { Codigo = x.Codigo, Descripcion2 = x.Descripcion2, Descripcion1 = x.Descripcion1, CantidadPesadas = x.CantidadPesadas, PesoTotal = x.PesoTotal }).ToList();
            }
        }

        /// <summary>
        /// Funcion que se encarga de filtrar los códigos de la base de datos con un búsqueda específica
        /// en la columna de Código
        /// </summary>
        /// <param name="equipo"> El equipo al que pertenece los códigos a filtrar </param>
        /// <param name="CampoSeleccionado"> Número del campo que se desea filtrar </param>
        /// <param name="Texto"> Texto a filtrar </param>
        /// <returns></returns>
        public List<PLU> FiltraCodigo(Equipo equipo, int CampoSeleccionado, string Texto)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                // Contains becomes a substring match on the server; an empty search text matches
                // every code of the field.
                var codi = from co in context.plu.Where(co => co.Nro_Campo == CampoSeleccionado && co.Nro_Serie == equipo.Nro_Serie && co.Codigo.Contains(Texto)).OrderBy(co => co.Codigo.Length).ThenBy(co => co.Codigo) select new { co.Codigo, co.Descripcion1, co.Descripcion2, co.CantidadPesadas, co.PesoTotal };
                return codi.ToList().AsEnumerable().Select(x => new PLU { Codigo = x.Codigo, Descripcion1 = x.Descripcion1, Descripcion2 = x.Descripcion2, CantidadPesadas = x.CantidadPesadas, PesoTotal = x.PesoTotal }).ToList();
            }
        }
        /// <summary>
        /// Funcion que se encarga de filtrar los códigos de la base de datos con un búsqueda específica
        /// en la columna de Descripción 1
        /// </summary>
        /// <param name="equipo"> El equipo al que pertenece los códigos a filtrar </param>
        /// <param name="CampoSeleccionado"> Número del campo que se desea filtrar </param>
        /// <param name="Texto"> Texto a filtrar </param>
        public List<PLU> FiltraDescripcion1(Equipo equipo, int CampoSeleccionado, string Texto)
        {

            using (var context = new ContextClass.ValvatroEntities())
            {
                // Filters on the first description instead of the code, with the same
                // length-then-text ordering.
                var codi = from co in context.plu.Where(co => co.Nro_Campo == CampoSeleccionado && co.Nro_Serie == equipo.Nro_Serie && co.Descripcion1.Contains(Texto)).OrderBy(co => co.Codigo.Length).ThenBy(co => co.Codigo) select new { co.Codigo, co.Descripcion1, co.Descripcion2, co.CantidadPesadas, co.PesoTotal };
                return codi.ToList().AsEnumerable().Select(x => new PLU { Codigo = x.Codigo, Descripcion1 = x.Descripcion1, Descripcion2 = x.Descripcion2, CantidadPesadas = x.CantidadPesadas, PesoTotal = x.PesoTotal }).ToList();
            }
        }
        /// <summary>
        /// Funcion que se encarga de filtrar los códigos de la base de datos con un búsqueda específica
        /// en la columna de Descripción 2
        /// </summary>
        /// <param name="equipo"> El equipo al que pertenece los códigos a filtrar </param>
        /// <param name="CampoSeleccionado"> Número del campo que se desea filtrar </param>
        /// <param name="Texto"> Texto a filtrar</param>
        public List<PLU> FiltraDescripcion2(Equipo equipo, int CampoSeleccionado, string Texto)
        {

            using (var context = new ContextClass.ValvatroEntities())
            {
                // Filters on the second description; rows whose description is null do not match.
                var codi = from co in context.plu.Where(co => co.Nro_Campo == CampoSeleccionado && co.Nro_Serie == equipo.Nro_Serie && co.Descripcion2.Contains(Texto)).OrderBy(co => co.Codigo.Length).ThenBy(co => co.Codigo) select new { co.Codigo, co.Descripcion1, co.Descripcion2, co.CantidadPesadas, co.PesoTotal };
                return codi.ToList().AsEnumerable().Select(x => new PLU { Codigo = x.Codigo, Descripcion1 = x.Descripcion1, Descripcion2 = x.Descripcion2, CantidadPesadas = x.CantidadPesadas, PesoTotal = x.PesoTotal }).ToList();
            }
        }
    }
}
