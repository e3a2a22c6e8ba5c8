/*
 * Maps one row for each ticket field that got a code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Code entered in one field of a ticket.
    /// </summary>
    public class AuditoriaCampos
    {
        /// <summary>
        /// The ticket, device and field number are supplied and not generated, so a field holds at
        /// most one code per ticket.
        /// </summary>
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Ticket { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        [Key, Column(Order = 2), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short Nro_Campo { get; set; }
        public string Codigo { get; set; }
    }
}
