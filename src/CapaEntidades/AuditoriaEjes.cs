/*
 * Maps one axle weight of a ticket, one row per axle.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Weight of one axle of a vehicle ticket.
    /// </summary>
    public class AuditoriaEjes
    {
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Ticket { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        /// <summary>
        /// NumeroCampo tells apart the axles of one ticket; together with the ticket and device it
        /// forms the key, which is supplied and not generated.
        /// </summary>
        [Key, Column(Order = 2), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int NumeroCampo { get; set; }
        public double Valor { get; set; }
    }
}
