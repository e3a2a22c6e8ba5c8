using System.Drawing;
using System.Windows.Forms;
using Lego.CapaEntidades;

namespace Lego.CapaInterfaz.Receta
{
    /// <summary>
    /// One line of the recipe form: the set point's name over the box for its value.
    /// </summary>
    public class uscLineaReceta : UserControl
    {
        public Label lblTitulo;
        public TextBox txtValor;

        public uscLineaReceta(NombreSP nombreSP)
        {
            lblTitulo = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 18, Text = nombreSP.Nombre, Font = new Font("Microsoft Sans Serif", 9F) };
            txtValor = new TextBox { Dock = DockStyle.Top, MaxLength = 30, Font = new Font("Microsoft Sans Serif", 11.25F) };
            Controls.Add(txtValor);
            Controls.Add(lblTitulo);
            Padding = new Padding(0, 12, 0, 0);
            Size = new Size(280, 60);
        }

        /// <summary>
        /// Keeps the size the name and the box need, whatever size the form sets, as an AutoSize
        /// control does: FrmNuevoReceta puts its columns 300 px apart and steps its lines by the
        /// height less 12, so the top 12 px are left free for the line above.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, 280, 60, specified);
        }
    }
}
