/*
 * Title-bar buttons for whichever form hosts this control, read through ParentForm on each click:
 * close closes that form and then exits the application, and minimize minimizes it.
 */
using System;
using System.Windows.Forms;

namespace Lego.CapaInterfaz {
    public partial class WindowControlBox : UserControl
    {
        public WindowControlBox()
        {
            InitializeComponent();
        }

        private void BtnCerrar_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
            Application.Exit();
        }

        private void BtnMinimizar_Click(object sender, EventArgs e)
        {
            ParentForm.WindowState = FormWindowState.Minimized;
        }

        private void BtnRestaurar_Click(object sender, EventArgs e)
        {
            // Normal goes to Maximized; Maximized or Minimized goes back to Normal.
            if (ParentForm.WindowState == FormWindowState.Normal)
                ParentForm.WindowState = FormWindowState.Maximized;
            else
                ParentForm.WindowState = FormWindowState.Normal;
        }
    }
}
