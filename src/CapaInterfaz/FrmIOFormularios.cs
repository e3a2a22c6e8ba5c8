using System.Resources;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Chooses how FrmFormularios moves the form files: through a USB stick (the drive of the
    /// selected node) or through the device's port. FrmFormularios does the transfer once this
    /// form closes.
    /// </summary>
    public class FrmIOFormularios : FrmIOGeneral
    {
        private readonly FrmFormularios padre;
        private readonly ResourceManager res_man;

        public FrmIOFormularios(FrmFormularios _padre, ResourceManager _res_man)
        {
            padre = _padre;
            res_man = _res_man;
            BtnGuardarCambiosEquipo.Text = padre.subirValvatro ? res_man.GetString("subir") : res_man.GetString("importar");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
            padre.serie = false;
            padre.unidad = null;
        }

        protected override void Aceptar()
        {
            if (tbcMetodoConexion.SelectedIndex == 0)
            {
                TreeNode nodo = trvUsb.SelectedNode;
                if (nodo == null)
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("ruta_inexistente"), res_man.GetString("error"));
                    return;
                }
                while (nodo.Parent != null) nodo = nodo.Parent;
                padre.unidad = nodo.Tag.ToString();
            }
            else
            {
                padre.serie = true;
            }
            this.Close();
            this.Dispose();
        }
    }
}
