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

        public NombreSP NombreSP { get; private set; }

        public uscLineaReceta(NombreSP nombreSP)
        {
            NombreSP = nombreSP;
            lblTitulo = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 18, Text = nombreSP.Nombre, Font = new Font("Microsoft Sans Serif", 9F) };
            txtValor = new TextBox { Dock = DockStyle.Top, MaxLength = 30, Font = new Font("Microsoft Sans Serif", 11.25F) };
            Controls.Add(txtValor);
            Controls.Add(lblTitulo);
            Size = new Size(360, 48);
        }
    }
}
