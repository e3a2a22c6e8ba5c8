using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Recipe of a device: its code, name and the values of set points 1 to 16. The members that
    /// are not browsable stay out of the recipes grid, whose columns go by position.
    /// </summary>
    public class Receta : ICloneable
    {
        [Key, Column(Order = 0)]
        public string Codigo { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        /// <summary>
        /// 0 for the recipe, 1 for the copy saved beside it when it is first stored.
        /// </summary>
        [Key, Column(Order = 2), DatabaseGenerated(DatabaseGeneratedOption.None), Browsable(false)]
        public int Copia { get; set; }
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

        /// <summary>
        /// The recipe's key, which its barcode sides name in Lado.Clave_Rec: its code.
        /// </summary>
        [NotMapped, Browsable(false)]
        public string Clave
        {
            get { return Codigo; }
            set { Codigo = value; }
        }

        [NotMapped, Browsable(false)]
        public List<Lado> Lados { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
