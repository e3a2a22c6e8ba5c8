using System.Data;
using System.Text;
using System.Windows.Forms;

using log4net;
using System.Resources;
using System.IO;
using System.IO.Ports;
using ArchivosModBus;

using Lego.CapaHelpers;
using Lego.CapaEntidades;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz.Receta
{
    /// <summary>
    /// Implementación de la interfaz FrmIOGeneral para la importación de recetas a valvatroBalanzas.
    /// </summary>
    public partial class FrmImportarRecetaValvatro : FrmIOGeneral
    {
        private FrmReceta padre;
        private ResourceManager res_man;

        private LogicaReceta RecetaAdapter = new LogicaReceta();
        private LogicaNombreSP SPAdatpter = new LogicaNombreSP();
        
        /// <summary>
        /// Inicializa una instancia del formulario FrmImportarRecetaValvatro.
        /// </summary>
        /// <param name="_padre">Formulario que llama a este formulario.</param>
        /// <param name="_res_man">Recurso que facilita la internacionalización.</param>
        public FrmImportarRecetaValvatro(FrmReceta _padre, ResourceManager _res_man)
        {
            res_man = _res_man;
            this.InitializeComponent();
            BtnGuardarCambiosEquipo.Text = res_man.GetString("importar");
            padre = _padre;
        }

        #region Metodos

        /// <summary>
        /// Se ejecuta cuando el botón de Subir o Importar. dependiendo si se esta por USB o por puerto serie sera la operación.
        /// Indica al formulario padre el origen desde donde importar.
        /// </summary>
        protected override void Aceptar()
        {
            // This does not import anything itself. It only tells the parent form where to read
            // from, and the parent does the import after this form closes.
            Equipo _equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado;
            string iomecruta = ((FormularioMDI)this.MdiParent).RutaHastaSelnobex;
            string carpetadescarga = ((FormularioMDI)this.MdiParent).CarpetaDescarga;
            string nro_serie = _equipo.Nro_Serie.ToString();
            // Left-padded with zeros to 8 digits, so 42 becomes "00000042". This must match the
            // folder name the export side builds.
            while(nro_serie.Length < 8)
                nro_serie = "0" + nro_serie;

            // Se establece la ruta del nombre del archivo mas la carpeta de exportación.
            if (this.tbcMetodoConexion.SelectedIndex == 0)
            {
                string _unitUsb = "";
                // With no node selected, an error is shown and the form stays open.
                if (trvUsb.SelectedNode == null)
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("carpeta_descarga_inexistente") + _equipo.Nombre, res_man.GetString("error"));
                    return;
                }
                else
                {
                    _unitUsb = trvUsb.SelectedNode.Tag.ToString();
                }
                string _localDir = "";
                // A root node is a drive and needs the full path to the device. A child node is
                // already inside the device folder.
                if (this.trvUsb.SelectedNode.Parent == null)
                {
                    _localDir = _unitUsb + iomecruta + nro_serie + carpetadescarga;
                }
                else
                {
                    _localDir = _unitUsb + carpetadescarga;
                }

                // Unlike export, the download folder is never created here. It must already exist
                // on the USB drive.
                if (!Directory.Exists(_localDir))
                {
                    ValvatroMessageBox.Show(this,res_man.GetString("carpeta_descarga_inexistente") + _equipo.Nombre, res_man.GetString("error"));
                    return;
                }
                padre.Usb = _localDir;
                padre.importarReceta = true;
            }
            else // Puerto serie
            {
                // An empty Usb marks a serial import, and Com carries the port of the selected
                // device.
                padre.Usb = "";
                padre.importarReceta = true;
                padre.Com = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Puerto;
            }

            this.Close();
            this.Dispose();
        }
        
        #endregion

        #region Eventos

        /// <summary>
        /// Ejecuta la importación al presionar Enter.
        /// </summary>
        private void trvUsb_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Aceptar();
            }
        }

        /// <summary>
        /// Ejecuta la importación al presionar Enter.
        /// </summary>
        private void lsbSerie_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Aceptar();
            }
        }
        #endregion
    }
}
