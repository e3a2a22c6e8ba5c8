using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Base of every screen: it opens as a child of the main window.
    /// </summary>
    public class FrmHeredableSoloFuncion : Form
    {
        /// <summary>
        /// Makes the form a child of the main window and shows it; Load runs inside Show.
        /// </summary>
        public virtual void CargarYMostrar(FormularioMDI padre)
        {
            MdiParent = padre;
            Show();
        }
    }
}
