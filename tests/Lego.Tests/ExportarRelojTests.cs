/*
 * Builds the clock's export block from the operators and departments stored for a device, cuts
 * each part to the limit passed in, and checks the ISO-8859-1 text.
 */
using System.Text;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using Xunit;

namespace Lego.Tests
{
    public class ExportarRelojTests
    {
        [Fact]
        public void ElBloqueDelRelojLlevaLosOperadoresYGruposDeLaBaseHastaSuMaximo()
        {
            BaseDeDatos.Nueva();
            new LogicaEquipos().CrearEquipo(6, "Reloj");
            // Departments and operators are added straight through the data context.
            using (var contexto = new ContextClass.ValvatroEntities())
            {
                contexto.departamentos.Add(new Departamentos { Id = 1, Nombre = "Planta" });
                contexto.departamentos.Add(new Departamentos { Id = 2, Nombre = "Oficina" });
                contexto.operadores.Add(new Operador { Nro_Serie = 6, Numero = 1, Nombre = "Ana", IdDepartamento = 2 });
                contexto.operadores.Add(new Operador { Nro_Serie = 6, Numero = 2, Nombre = "Luis", IdDepartamento = 1 });
                contexto.operadores.Add(new Operador { Nro_Serie = 6, Numero = 3, Nombre = "Eva", IdDepartamento = 1 });
                contexto.SaveChanges();
            }

            // The last two arguments are the limits: two operators and one department, so the
            // third operator and the second department are left out.
            byte[] bloque = new ExportarRelojSerieAdaptador().ArmarStringRelojParaBalanza(
                new Logica_Operador().LeeOperadorBD(6), new Logica_Departamento().LeeDepartamentoBD(), 2, 1);

            // Each operator line holds number, name, department id and department name. Operator
            // lines are joined by a literal CRLF, while each block ends with Environment.NewLine.
            Assert.Equal("1;Ana;2;Oficina\r\n2;Luis;1;Planta" + System.Environment.NewLine + "1;Planta" + System.Environment.NewLine,
                Encoding.GetEncoding("ISO-8859-1").GetString(bloque));
        }
    }
}
