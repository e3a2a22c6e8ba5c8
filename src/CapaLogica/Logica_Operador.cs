/*
 * Reads a device's operators ordered by number and all departments ordered by Id, each call
 * opening its own database context.
 */
using System.Collections.Generic;
using System.Linq;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    public class Logica_Operador
    {
        public List<Operador> LeeOperadorBD(int nroSerie)
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                // ToList runs the query before the using block disposes the context.
                return context.operadores.Where(o => o.Nro_Serie == nroSerie).OrderBy(o => o.Numero).ToList();
            }
        }
    }

    public class Logica_Departamento
    {
        public List<Departamentos> LeeDepartamentoBD()
        {
            using (var context = new ContextClass.ValvatroEntities())
            {
                return context.departamentos.OrderBy(d => d.Id).ToList();
            }
        }
    }
}
