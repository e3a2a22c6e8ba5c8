using Lego.CapaEntidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lego.CapaDatos
{
    /// <summary>
    /// Data access for recipes; each method opens and disposes its own context.
    /// </summary>
    internal class DatosReceta
    {
        /// <summary>
        /// Returns the number for a new recipe code: the highest numeric code stored plus one, or 1
        /// when there is none.
        /// </summary>
        public long LastIdSp()
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                long numero;
                var codigos = dc.receta.Select(r => r.Codigo).ToList()
                    .Where(c => long.TryParse(c, out numero))
                    .Select(c => long.Parse(c)).ToList();
                return codigos.Count > 0 ? codigos.Max() + 1 : 1;
            }
        }

        //Lee las recetas de un número de serie, ordenadas por código
        public List<Receta> LeerRecetaBD(long nro_serie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.receta.Where(r => r.Nro_Serie == nro_serie).OrderBy(r => r.Codigo.Length).ThenBy(r => r.Codigo).ToList();
            }
        }

        public List<Receta> FiltraPorCodigo(Equipo equipo, string Texto)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.receta.Where(r => r.Nro_Serie == equipo.Nro_Serie && r.Codigo.Contains(Texto)).OrderBy(r => r.Codigo.Length).ThenBy(r => r.Codigo).ToList();
            }
        }

        public List<Receta> FiltraNombreReceta(Equipo equipo, string Texto)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.receta.Where(r => r.Nro_Serie == equipo.Nro_Serie && r.Nombre.Contains(Texto)).OrderBy(r => r.Codigo.Length).ThenBy(r => r.Codigo).ToList();
            }
        }

        /// <summary>
        /// Recipes of the device whose name is exactly the given one.
        /// </summary>
        public List<Receta> FiltraReceta(int nro_serie, string Texto)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.receta.Where(r => r.Nro_Serie == nro_serie && r.Nombre == Texto).ToList();
            }
        }

        /// <summary>
        /// Returns "OK" when the recipe was saved, otherwise the error's message.
        /// </summary>
        public string CrearReceta(Receta receta)
        {
            try
            {
                using (var dc = new ContextClass.ValvatroEntities())
                {
                    dc.receta.Add(receta);
                    dc.SaveChanges();
                }
                return "OK";
            }
            catch (Exception e)
            {
                return e.GetBaseException().Message;
            }
        }

        /// <summary>
        /// Overwrites the stored recipe with the same code and device; "OK" when saved.
        /// </summary>
        public string ModificarReceta(Receta receta)
        {
            try
            {
                using (var dc = new ContextClass.ValvatroEntities())
                {
                    dc.Entry(receta).State = System.Data.Entity.EntityState.Modified;
                    dc.SaveChanges();
                }
                return "OK";
            }
            catch (Exception e)
            {
                return e.GetBaseException().Message;
            }
        }

        public Receta BuscarPOrNroSerieCodigo(int Nro_serie, string Codigo)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.receta.FirstOrDefault(r => r.Nro_Serie == Nro_serie && r.Codigo == Codigo);
            }
        }
    }
}
