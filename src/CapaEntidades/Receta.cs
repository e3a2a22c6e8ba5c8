using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Recipe of a device: its code, name and the values of set points 1 to 16.
    /// </summary>
    public class Receta
    {
        [Key, Column(Order = 0)]
        public string Codigo { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        public string Nombre { get; set; }
        public string SP1 { get; set; }
        public string SP2 { get; set; }
        public string SP3 { get; set; }
        public string SP4 { get; set; }
        public string SP5 { get; set; }
        public string SP6 { get; set; }
        public string SP7 { get; set; }
        public string SP8 { get; set; }
        public string SP9 { get; set; }
        public string SP10 { get; set; }
        public string SP11 { get; set; }
        public string SP12 { get; set; }
        public string SP13 { get; set; }
        public string SP14 { get; set; }
        public string SP15 { get; set; }
        public string SP16 { get; set; }
    }
}
