using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// One device's line in the downloads screen: its name, its state and the download's progress.
    /// </summary>
    public class UserControlProgreso : UserControl
    {
        public Label lblNombreEquipo;
        public Label lblEstadoEquipo;
        public ProgressBar pgbImporta;

        public UserControlProgreso()
        {
            lblNombreEquipo = new Label { Location = new Point(3, 6), Size = new Size(160, 20), Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
            lblEstadoEquipo = new Label { Location = new Point(166, 6), Size = new Size(140, 20) };
            pgbImporta = new ProgressBar { Location = new Point(310, 3), Size = new Size(220, 23) };
            Controls.AddRange(new Control[] { lblNombreEquipo, lblEstadoEquipo, pgbImporta });
            Size = new Size(536, 30);
        }
    }
}
