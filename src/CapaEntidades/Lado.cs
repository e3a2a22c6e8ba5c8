using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Barcode side of a recipe: a barcode (Cod_Etiq) and its number within the device, tied to
    /// the recipe whose key is Clave_Rec.
    /// </summary>
    public class Lado
    {
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        [Key, Column(Order = 1)]
        public string Cod_Etiq { get; set; }
        [Key, Column(Order = 2)]
        public string Nro_Cod { get; set; }
        public string Clave_Rec { get; set; }
        public string Nom_Rec { get; set; }
        public string Valor_Trazab { get; set; }
    }
}
