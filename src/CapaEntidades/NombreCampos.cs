using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Name of one code field (1 to 16) of a device.
    /// </summary>
    public class NombreCampos
    {
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short Nro_Campo { get; set; }
        public string Nombre { get; set; }
    }
}
