using System;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Base of every screen: it opens as a child of the main window.
    /// </summary>
    public class FrmHeredableSoloFuncion : Form
    {
        /// <summary>
        /// Makes the form a child of the main window and shows it; Load runs inside Show. When it
        /// closes, the screen that was active before it runs its Enter handlers, as on Windows.
        /// </summary>
        public virtual void CargarYMostrar(FormularioMDI padre)
        {
            FrmHeredableSoloFuncion anterior = padre.ActiveMdiChild as FrmHeredableSoloFuncion;
            MdiParent = padre;
            if (anterior != null)
                FormClosed += (s, e) => { if (!anterior.IsDisposed) anterior.OnEnter(EventArgs.Empty); };
            Show();
        }
    }
}
