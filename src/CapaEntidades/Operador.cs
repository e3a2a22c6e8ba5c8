using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Operator of a device's clock, member of the group (Departamentos) numbered IdDepartamento.
    /// </summary>
    public class Operador
    {
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Numero { get; set; }
        public string Nombre { get; set; }
        public int IdDepartamento { get; set; }
    }
}
