/*
 * Equipment input/output dialog built on the shared base form; once its controls exist, the
 * constructor removes the connection-method tab at index 1.
 */
using Lego.CapaDatos;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;


namespace Lego.CapaInterfaz
{
    public partial class FrmIOEquipos : FrmIOGeneral
    {
        public FrmIOEquipos()
        {
            this.InitializeComponent();
            this.tbcMetodoConexion.TabPages.RemoveAt(1);
        }


    }
}
