/*
 * Dialog that picks where audits are imported from and passes that source to the parent
 * FrmAuditorias through its public members. Tab 0 builds a folder path from the selected tree node
 * and the selected equipment. Tab 1 copies that equipment's serial-port settings. Pressing Enter
 * in either list runs the same Aceptar path as the import button.
 */
using Lego.CapaDatos;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    public partial class FrmImportaAuditorias : FrmIOGeneral
    {
        private FrmAuditorias padre;
        System.Resources.ResourceManager res_man;

        public FrmImportaAuditorias(FrmAuditorias _padre)
        {
            // _padre must already be an MDI child of a FormularioMDI, or this cast throws. The
            // resource manager has to be set before the button captions below are read from it.
            this.res_man = ((FormularioMDI)_padre.MdiParent).Res_man;
            this.InitializeComponent();

            BtnGuardarCambiosEquipo.Text = this.res_man.GetString("importar");
            BtnCancelarTreeView.Text = this.res_man.GetString("cancelar");

            this.padre = _padre; //HAGO REFERENCIA AL MENU PADRE PARA QUE SE ACTUALICE AUTOMATICAMENTE
            // Clears both sources so a value from an earlier import does not stay set. Aceptar
            // then fills in only the one for the chosen tab.
            this.padre.Usb = "";
            this.padre.Com = "";
            
        }

        /// <summary>
        /// Uses this.MdiParent as a FormularioMDI, so this form must also be an MDI child of it.
        /// </summary>
        protected override void Aceptar()
        {
            Application.UseWaitCursor = true;
            try
            {
                if (tbcMetodoConexion.SelectedIndex == 0)
                {
                    string numeroSerie = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie.ToString();
                    // If no node is selected, nTmp.Parent throws below, and the catch shows the
                    // import error.
                    TreeNode nTmp = trvUsb.SelectedNode;
                    int numeracion;
                    // A serial number that does not parse as an int skips this block, so the
                    // dialog still returns OK with Usb left empty.
                    if (Int32.TryParse(numeroSerie, out numeracion))
                    {
                        // Left-pads to eight digits: "1234" becomes "00001234". Longer values stay
                        // unchanged.
                        while (numeroSerie.Count() < 8)
                            numeroSerie = "0" + numeroSerie;
                        string carpeta = ((FormularioMDI)this.MdiParent).CarpetaPesadas;
                        string rutaSipel = ((FormularioMDI)this.MdiParent).RutaHastaSelnobex;
                        //el if es muy importante por si viene de la configuración de equipos, que no agrega mas ramas
                        string former;
                        // A root node's Tag holds only a base path, so the equipment subpath is
                        // appended. A child node's Tag is already inside it. Parts are joined with
                        // no separator, so the stored strings must supply their own.
                        if (nTmp.Parent == null)
                            former = nTmp.Tag.ToString() + rutaSipel + numeroSerie + carpeta;
                        else
                            former = nTmp.Tag.ToString() + carpeta;

                        // On a missing folder the dialog reports it with the equipment name,
                        // returns Cancel and stays open.
                        if (!(Directory.Exists(former)))
                        {
                            ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_carpeta_pesadas") + ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nombre, this.res_man.GetString("error"));
                            this.DialogResult = DialogResult.Cancel;
                            Application.UseWaitCursor = false;
                            return;
                        }
                        
                        padre.Usb = former;
                    }
                }
                else if (tbcMetodoConexion.SelectedIndex == 1)
                {
                    padre.Com = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Puerto;
                    padre.puerto = padre.Com;//PARA TENER UN VALOR NO NULO
                    padre.BaudRate = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.BaudRate.ToString();
                    padre.esclavo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Esclavo.ToString();
                }

                // Close and Dispose run only after a source has been set.
                this.DialogResult = DialogResult.OK;
                this.Close();
                this.Dispose();
            }
            catch (Exception)
            {
                // The dialog stays open, and the wait cursor is cleared below.
                ValvatroMessageBox.Show(this.MdiParent, this.res_man.GetString("error_importar_auditorias"), this.res_man.GetString("error"));
            }
           
            Application.UseWaitCursor = false;

        }

        private void BtnCancelarTreeView_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            this.Dispose();
        }

        private void trvUsb_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Aceptar();
            }
        }

        private void lsbSerie_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Aceptar();
            }
        }
    }
}
