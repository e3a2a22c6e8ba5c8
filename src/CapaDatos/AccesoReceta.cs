/*
 * Reads and writes the recipe and barcode-side rows of one device. Each call opens its own
 * ValvatroEntities context and disposes it before returning, so the entities it hands back are no
 * longer tracked. Recipes are found by device, code and copy, and sides by device, barcode and
 * number; ComparadorLado matches sides on the last two only.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lego.CapaEntidades;

namespace Lego.CapaDatos
{
    /// <summary>
    /// Recipe rows by device, key and copy, for the recipe logic that keeps barcode sides.
    /// </summary>
    public static class AccesoReceta
    {
        public static List<Receta> LeerRecetasSqlXIdEquipo(int nroSerie)
        {
            // The rows come back ordered by code length and then by code, so code "9" comes before
            // "10".
            return new DatosReceta().LeerRecetaBD(nroSerie);
        }

        public static Receta LeerRecetaXNroSerieXClaveXCopy(int nroSerie, string clave, int copia)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // Returns null when no row matches.
                return dc.receta.FirstOrDefault(r => r.Nro_Serie == nroSerie && r.Codigo == clave && r.Copia == copia);
            }
        }

        public static void InsertaRecetaSql(Receta receta, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // The device number is set on the caller's own object before it is added. A row
                // with the same code, device and copy already stored makes SaveChanges throw.
                receta.Nro_Serie = nroSerie;
                dc.receta.Add(receta);
                dc.SaveChanges();
            }
        }

        public static void ActualizarRecetaSql(Receta receta, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                receta.Nro_Serie = nroSerie;
                // Marking the recipe Modified overwrites every column of the row with the same
                // code, device and copy. When no such row exists, SaveChanges throws.
                dc.Entry(receta).State = EntityState.Modified;
                dc.SaveChanges();
            }
        }

        public static void EliminarRecetaXClaveCopySql(string clave, int nroSerie, int copia)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // When no row matches, nothing is removed and SaveChanges has nothing to do.
                dc.receta.RemoveRange(dc.receta.Where(r => r.Nro_Serie == nroSerie && r.Codigo == clave && r.Copia == copia));
                dc.SaveChanges();
            }
        }
    }

    /// <summary>
    /// Barcode sides by device; a side is identified by its barcode and number.
    /// </summary>
    public static class AccesoLado
    {
        public static List<Lado> LeerLados(string claveReceta, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // Returns the sides whose Clave_Rec equals the recipe's key, which Receta.Clave
                // gives as its code.
                return dc.lados.Where(l => l.Nro_Serie == nroSerie && l.Clave_Rec == claveReceta).ToList();
            }
        }

        public static Lado LeerLado(string codEtiq, string nroCod, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                return dc.lados.FirstOrDefault(l => l.Nro_Serie == nroSerie && l.Cod_Etiq == codEtiq && l.Nro_Cod == nroCod);
            }
        }

        public static void InsertarLado(Lado lado, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // Same rule as for recipes: the caller's object gets the device number, and a
                // duplicate key throws on SaveChanges.
                lado.Nro_Serie = nroSerie;
                dc.lados.Add(lado);
                dc.SaveChanges();
            }
        }

        /// <summary>
        /// Moves the stored side to the recipe that the given side names.
        /// </summary>
        public static void ActualizarClaveLado(Lado lado, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // First throws when no side has this barcode and number, so the side must already
                // be stored.
                Lado guardado = dc.lados.First(l => l.Nro_Serie == nroSerie && l.Cod_Etiq == lado.Cod_Etiq && l.Nro_Cod == lado.Nro_Cod);
                // Only these three columns change; the stored side keeps its key.
                guardado.Clave_Rec = lado.Clave_Rec;
                guardado.Nom_Rec = lado.Nom_Rec;
                guardado.Valor_Trazab = lado.Valor_Trazab;
                dc.SaveChanges();
            }
        }

        public static void EliminarLado(string codEtiq, string nroCod, int nroSerie)
        {
            using (var dc = new ContextClass.ValvatroEntities())
            {
                // Barcode, number and device form the key, so at most one side is removed.
                dc.lados.RemoveRange(dc.lados.Where(l => l.Nro_Serie == nroSerie && l.Cod_Etiq == codEtiq && l.Nro_Cod == nroCod));
                dc.SaveChanges();
            }
        }
    }

    /// <summary>
    /// Two sides are the same when their barcode and number are.
    /// </summary>
    public class ComparadorLado : IEqualityComparer<Lado>
    {
        public bool Equals(Lado x, Lado y)
        {
            // The device number is not compared, so sides of two devices with the same barcode and
            // number count as equal.
            return x.Cod_Etiq == y.Cod_Etiq && x.Nro_Cod == y.Nro_Cod;
        }

        public int GetHashCode(Lado lado)
        {
            // The separator keeps ("12","3") and ("1","23") apart, since "12|3" differs from
            // "1|23".
            return (lado.Cod_Etiq + "|" + lado.Nro_Cod).GetHashCode();
        }
    }
}
