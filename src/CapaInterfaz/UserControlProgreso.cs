using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// One device's line in the downloads screen: its name, its state and the download's progress,
    /// one under the other to fit the screen's left panel.
    /// </summary>
    public class UserControlProgreso : UserControl
    {
        public Label lblNombreEquipo;
        public Label lblEstadoEquipo;
        public ProgressBar pgbImporta;

        public UserControlProgreso()
        {
            lblNombreEquipo = new Label { Location = new Point(3, 3), Size = new Size(180, 20), Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
            lblEstadoEquipo = new Label { Location = new Point(3, 24), Size = new Size(180, 18) };
            pgbImporta = new ProgressBar { Location = new Point(3, 44), Size = new Size(180, 16) };
            Controls.AddRange(new Control[] { lblNombreEquipo, lblEstadoEquipo, pgbImporta });
            Size = new Size(186, 64);
        }
    }
}
