using System.Collections.Generic;
using System.Linq;
using Lego.CapaEntidades;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// Operators' part of the clock's text block: one line "number;name;group;group name" per
    /// operator, at most max of them.
    /// </summary>
    public class CreadorArchivoOperador
    {
        public string ArmarStringOperador(List<Operador> operadores, List<Departamentos> departamentos, int max)
        {
            return string.Join("\r\n", operadores.Take(max).Select(o => o.Numero + ";" + o.Nombre + ";" + o.IdDepartamento + ";"
                + departamentos.Where(d => d.Id == o.IdDepartamento).Select(d => d.Nombre).FirstOrDefault()));
        }
    }

    /// <summary>
    /// Groups' part of the clock's text block: one line "number;name" per group, at most max of
    /// them.
    /// </summary>
    public class CreadorArchivoGrupoOperador
    {
        public string ArmarStringGrupoOperador(List<Departamentos> departamentos, int max)
        {
            return string.Join("\r\n", departamentos.Take(max).Select(d => d.Id + ";" + d.Nombre));
        }
    }
}
