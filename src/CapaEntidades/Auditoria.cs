/*
 * Maps a device's weighing ticket, with its weights, counts and state flags, to a table row linked
 * to its device and to the codes entered in its fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// One weighing ticket read from a device. Hora is "HH:mm"; Funcion holds an eTipoOperacion.
    /// </summary>
    public class Auditoria
    {
        /// <summary>
        /// Ticket and device number form the key, and neither is generated. The same ticket number
        /// can therefore exist once per device, and both values must be supplied.
        /// </summary>
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Ticket { get; set; }
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        public DateTime Fecha { get; set; }
        public string Hora { get; set; }
        public double BrutoPeso { get; set; }
        public double TaraPeso { get; set; }
        public double NetoPeso { get; set; }
        public double NetoPesoUnidad { get; set; }
        public double BrutoPesoUnidad { get; set; }
        public double TaraPesoUnidad { get; set; }
        public double PesoTotal { get; set; }
        public double PesoTotalEjes { get; set; }
        public int CantidadTotal { get; set; }
        public int CantidadPiezas { get; set; }
        public int CantidadEjes { get; set; }
        public float PesoPromedioPieza { get; set; }
        public bool NetoEstado { get; set; }
        public bool TaraManualEstado { get; set; }
        /// <summary>
        /// Stored as a short; cast to eTipoOperacion, 1 is Pesada and 11 is VerifIntComp.
        /// </summary>
        public short Funcion { get; set; }
        public short PuntoDecimal { get; set; }
        /// <summary>
        /// These are virtual, so EF can load the device and the field codes lazily while the
        /// context that read the ticket is still alive.
        /// </summary>
        public virtual Equipo Equipo { get; set; }
        public virtual ICollection<AuditoriaCampos> AuditoriasCampos { get; set; }
    }
}
