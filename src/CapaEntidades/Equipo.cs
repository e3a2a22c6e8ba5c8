using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lego.CapaEntidades
{
    /// <summary>
    /// Weighing indicator. Nro_Serie is typed by the user; BaudRate holds the TCP port when Puerto
    /// is an IP address, and Puerto is empty for a device handled through a USB stick.
    /// </summary>
    public class Equipo
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Nro_Serie { get; set; }
        public string Nombre { get; set; }
        public int BaudRate { get; set; }
        public short Esclavo { get; set; }
        public string Puerto { get; set; }
        public int MaximoOperador { get; set; }
        public int MaximoGrupoOperador { get; set; }
        public virtual ICollection<NombreCampos> NombreCampos { get; set; }
        [NotMapped]
        public Caracteristicas Caracteristicas { get; set; } = new Caracteristicas();
    }
}
