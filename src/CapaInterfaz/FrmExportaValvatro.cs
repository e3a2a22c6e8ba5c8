/*
 * Collects the destination on the UI thread in Aceptar, then hands the folder, the device and the
 * transfer mode to a background worker that reads the device's field names and codes from the
 * database and writes both files. In port mode the files go to a temporary folder, are sent one by
 * one, the device is told to reload them, and the folder is then deleted whatever happened. The
 * worker leaves its outcome in the correcto and mensaje fields, which the completion handler reads
 * on the UI thread to show one message and close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using ArchivosModBus;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Writes the selected device's field names (NOMCOD.BIN) and codes (PLUxx.BIN) to the upload
    /// folder of a USB stick, or sends them to the device over its port and has it reload them.
    /// </summary>
    public class FrmExportaValvatro : FrmIOGeneral
    {
        private readonly ResourceManager res_man;
        /// <summary>
        /// One worker per form; Aceptar checks IsBusy, so a second click while an export runs does
        /// nothing.
        /// </summary>
        private readonly BackgroundWorker bgwExportar = new BackgroundWorker();
        /// <summary>
        /// Written only by the worker and read only after it completes, so the UI thread never sees
        /// them halfway through an export.
        /// </summary>
        private string mensaje;
        private bool correcto;

        public FrmExportaValvatro(ResourceManager _res_man)
        {
            res_man = _res_man;
            BtnGuardarCambiosEquipo.Text = res_man.GetString("subir");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
            bgwExportar.DoWork += bgwExportar_DoWork;
            bgwExportar.RunWorkerCompleted += bgwExportar_RunWorkerCompleted;
        }

        protected override void Aceptar()
        {
            if (bgwExportar.IsBusy) return;
            FormularioMDI mdi = (FormularioMDI)this.MdiParent;
            Equipo equipo = mdi.EquipoSeleccionado;
            string carpeta;
            // Tab 0 is the USB stick; any other tab means the device's port.
            bool serie = tbcMetodoConexion.SelectedIndex != 0;
            if (!serie)
            {
                if (trvUsb.SelectedNode == null)
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("ruta_inexistente"), res_man.GetString("error"));
                    return;
                }
                // For a drive node the serial is padded to eight digits, so serial 1234 becomes
                // the folder 00001234 under the path to the device folders.
                carpeta = trvUsb.SelectedNode.Parent == null
                    ? trvUsb.SelectedNode.Tag.ToString() + mdi.RutaHastaSelnobex + equipo.Nro_Serie.ToString("D8") + mdi.CarpetaSubidas
                    : trvUsb.SelectedNode.Tag.ToString() + mdi.CarpetaSubidas;
            }
            else
            {
                // Port mode stages the files in a per-device temp folder, e.g. Lego-PLU-1234, with
                // a trailing separator so file names can be appended; the serial is not padded
                // here.
                carpeta = Path.Combine(Path.GetTempPath(), "Lego-PLU-" + equipo.Nro_Serie) + Path.DirectorySeparatorChar;
            }
            // Creates every missing folder on the path, so a stick without the upload tree gets
            // it; it runs before the worker, which assumes the folder exists.
            Directory.CreateDirectory(carpeta);
            bgwExportar.RunWorkerAsync(new object[] { carpeta, equipo, serie });
        }

        private void bgwExportar_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            string carpeta = (string)args[0];
            Equipo equipo = (Equipo)args[1];
            bool serie = (bool)args[2];
            // Reset on each run so an earlier success cannot carry into this one.
            correcto = false;
            // Sorted by field number so both files and the codes gathered next follow the same
            // order.
            List<NombreCampos> campos = new LogicaNombreCampos().LeerCamposBD(equipo.Nro_Serie).OrderBy(c => c.Nro_Campo).ToList();
            if (campos.Count == 0)
            {
                mensaje = "No hay datos para subir";
                return;
            }
            // Codes are read field by field and concatenated in that order.
            List<PLU> codigos = campos.SelectMany(c => new LogicaPLU().LeerCodigosDB(c.Nro_Campo, equipo.Nro_Serie)).ToList();
            // The || stops at the first failure, so the PLU file is not written when NOMCOD fails.
            if (!HelperPlu.EscribeArchivoNOMCOD(carpeta, equipo.Nro_Serie, campos) || !HelperPlu.EscribeArchivoPLU(carpeta, equipo.Nro_Serie, campos, codigos))
            {
                mensaje = res_man.GetString("error_exportar");
                return;
            }
            if (serie)
            {
                try
                {
                    var mb = new TransferenciaArchivosModbus();
                    if (!mb.openmb(equipo.Puerto, equipo.BaudRate, equipo.Nro_Serie))
                    {
                        mensaje = "No se pudo abrir el puerto " + equipo.Puerto;
                        return;
                    }
                    // All stops at the first file that fails to upload; each file goes under the
                    // padded serial's PLU folder with its own name and a trailing NUL character.
                    bool subidos = Directory.GetFiles(carpeta).All(archivo =>
                        mb.subirArchivo(string.Format("0:/selnobex/{0}/PLU/{1}\0", equipo.Nro_Serie.ToString("D8"), Path.GetFileName(archivo)), equipo.Esclavo, File.ReadAllBytes(archivo)));
                    // The reload is asked for only if every file arrived; a false from either step
                    // gives the same message listing the port settings.
                    bool recargados = subidos && mb.recargarCodigosValvatro(equipo.Esclavo);
                    mb.closemb();
                    if (!recargados)
                    {
                        mensaje = "No se pudo conectar en la balanza verifique los siguientes parametros \n Puerto: " + equipo.Puerto + "\n Esclavo: " + equipo.Esclavo + "\n Baudrate: " + equipo.BaudRate;
                        return;
                    }
                }
                finally
                {
                    // Runs on every exit from the try, the early returns included, so the temp
                    // copy never outlives the transfer; USB exports keep their files.
                    Directory.Delete(carpeta, true);
                }
            }
            correcto = true;
        }

        private void bgwExportar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in the worker arrives in e.Error and gets the generic export
            // error instead of mensaje.
            if (e.Error != null)
                ValvatroMessageBox.Show(this, res_man.GetString("error_exportar"), res_man.GetString("error"));
            else if (!correcto)
                ValvatroMessageBox.Show(this, mensaje, res_man.GetString("error"));
            else
                ValvatroMessageBox.Show(this, res_man.GetString("exportar_correcto"), res_man.GetString("exito"));
            // Every outcome closes the form.
            this.Close();
            this.Dispose();
        }
    }
}
