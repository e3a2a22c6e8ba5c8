/*
 * Maps an operator group by number and name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Group of operators.
    /// </summary>
    public class Departamentos
    {
        /// <summary>
        /// The number is supplied, not generated; operators refer to it through IdDepartamento.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
