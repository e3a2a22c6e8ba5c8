using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Valid code of a device's field. The grid of codes shows the first five properties; Campo is
    /// not virtual, so the codes read are plain PLU objects and the grid's columns keep this order.
    /// </summary>
    public class PLU
    {
        [Key, Column(Order = 2)]
        public string Codigo { get; set; }
        public string Descripcion1 { get; set; }
        public string Descripcion2 { get; set; }
        public int CantidadPesadas { get; set; }
        public int PesoTotal { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short Nro_Campo { get; set; }
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        [ForeignKey("Nro_Serie,Nro_Campo")]
        public NombreCampos Campo { get; set; }
    }
}
