using System.IO;
using System.Resources;
using System.Windows.Forms;
using Lego.CapaEntidades;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Chooses where FrmPlu imports the field names and codes from: a download folder on a USB
    /// stick or the device's port. FrmPlu imports once this form closes.
    /// </summary>
    public class FrmImportaValvatro : FrmIOGeneral
    {
        private readonly FrmPlu padre;
        private readonly ResourceManager res_man;

        public FrmImportaValvatro(FrmPlu _padre, ResourceManager _res_man)
        {
            res_man = _res_man;
            padre = _padre;
            BtnGuardarCambiosEquipo.Text = res_man.GetString("importar");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
        }

        protected override void Aceptar()
        {
            FormularioMDI mdi = (FormularioMDI)this.MdiParent;
            Equipo _equipo = mdi.EquipoSeleccionado;
            if (this.tbcMetodoConexion.SelectedIndex == 0)
            {
                if (trvUsb.SelectedNode == null)
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("carpeta_descarga_inexistente") + _equipo.Nombre, res_man.GetString("error"));
                    return;
                }
                // A root node is a drive and needs the path to the device folder; a child node is
                // already that folder.
                string _localDir = trvUsb.SelectedNode.Parent == null
                    ? trvUsb.SelectedNode.Tag.ToString() + mdi.RutaHastaSelnobex + _equipo.Nro_Serie.ToString("D8") + mdi.CarpetaDescarga
                    : trvUsb.SelectedNode.Tag.ToString() + mdi.CarpetaDescarga;
                if (!Directory.Exists(_localDir))
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("carpeta_descarga_inexistente") + _equipo.Nombre, res_man.GetString("error"));
                    return;
                }
                padre.Usb = _localDir;
                padre.Com = "";
            }
            else
            {
                padre.Usb = "";
                padre.Com = _equipo.Puerto;
            }
            padre.importarPlu = true;
            this.Close();
            this.Dispose();
        }
    }
}
