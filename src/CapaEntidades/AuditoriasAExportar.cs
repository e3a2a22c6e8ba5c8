/*
 * Gives a ticket a flat shape for export. It carries the ticket's main weights, counts and flags,
 * and holds each field's code in a string property instead of a separate AuditoriaCampos row.
 */
using System;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// One ticket with the codes of its sixteen fields, as exported; not a table.
    /// </summary>
    public class AuditoriasAExportar
    {
        public int Ticket { get; set; }
        public string Hora { get; set; }
        public double BrutoPeso { get; set; }
        public double TaraPeso { get; set; }
        public double NetoPeso { get; set; }
        public bool NetoEstado { get; set; }
        public bool TaraManualEstado { get; set; }
        public double PesoTotal { get; set; }
        public int CantidadTotal { get; set; }
        /// <summary>
        /// Campo1 to Campo16 stand for field numbers 1 to 16, the Nro_Campo of AuditoriaCampos. A
        /// property left unset stays null.
        /// </summary>
        public string Campo1 { get; set; }
        public string Campo2 { get; set; }
        public string Campo3 { get; set; }
        public string Campo4 { get; set; }
        public string Campo5 { get; set; }
        public string Campo6 { get; set; }
        public string Campo7 { get; set; }
        public string Campo8 { get; set; }
        public string Campo9 { get; set; }
        public string Campo10 { get; set; }
        public string Campo11 { get; set; }
        public string Campo12 { get; set; }
        public string Campo13 { get; set; }
        public string Campo14 { get; set; }
        public string Campo15 { get; set; }
        public string Campo16 { get; set; }
        public DateTime Fecha { get; set; }
        public int Nro_serie { get; set; }
    }
}
