/*
 * Maps one configuration entry: a text value under a field name, with its section, index,
 * description and notes.
 */
using System.ComponentModel.DataAnnotations;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Setting row; Id is an identity.
    /// </summary>
    public class Configuraciones
    {
        [Key]
        public int Id { get; set; }
        public string Campo { get; set; }
        public string Valor { get; set; }
        public string Seccion { get; set; }
        public string Indice { get; set; }
        public string Descripcion { get; set; }
        public string Observaciones { get; set; }
    }
}
