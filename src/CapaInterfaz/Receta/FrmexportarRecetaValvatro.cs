using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using log4net;
using System.Resources;
using System.IO;
using System.IO.Ports;

using Lego.CapaHelpers;
using Lego.CapaEntidades;
using Lego.CapaLogica;
using ArchivosModBus;

namespace Lego.CapaInterfaz.Receta
{
    /// <summary>
    /// Implementación de la interfaz FrmIOGeneral para la exportación de recetas a ValvatroBalanzas.
    /// </summary>
    public partial class FrmexportarRecetaValvatro : FrmIOGeneral
    {
        /// <summary>
        /// Tipos de exportación disponibles para enviar los datos a la balanza.
        /// </summary>
        private enum tipo_exportacion { usb, serie };
        private ResourceManager res_man;

        private LogicaReceta RecetaAdapter = new LogicaReceta();
        private LogicaNombreSP SPAdatpter = new LogicaNombreSP();

        /// <summary>
        /// These flags are set by the background worker and read in RunWorkerCompleted. They start
        /// true, and each is set false only by its own failure.
        /// </summary>
        private bool iscorrect = true;
        private bool haydatos = true;
        private bool NoHayConfig = true;
        private string puerto = "";
        private string BaudRate = "";
        private string esclavo = "";

        /// <summary>
        /// Inicializa una instancia del formulario FrmexportarRecetaValvatro.
        /// </summary>
        /// <param name="_res_man">Recurso que facilita la internacionalización.</param>
        public FrmexportarRecetaValvatro(ResourceManager _res_man)
        {
            res_man = _res_man;
            this.InitializeComponent();
            BtnGuardarCambiosEquipo.Text = res_man.GetString("subir");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
        }

        #region Metodos

        /// <summary>
        /// Se ejecuta cuando el botón de Subir o Importar. dependiendo si se esta por USB o por puerto serie sera la operación.
        /// Crea el Hilo para la operación de lento acceso.
        /// </summary>
        protected override void Aceptar()
        {
            // Another click while the worker is running is ignored.
            if (bgwExportarViaUsb.IsBusy != true)
            {
                Equipo _equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado;
                string iomecruta = ((FormularioMDI)this.MdiParent).RutaHastaSelnobex;
                string carpetasubida = ((FormularioMDI)this.MdiParent).CarpetaSubidas;
                string nro_serie = _equipo.Nro_Serie.ToString();
                // The serial number is left-padded with zeros to 8 digits, so 1234 becomes
                // "00001234". Longer values are kept as they are.
                nro_serie = formatearCadena(nro_serie);
                // Se establece la ruta del nombre del archivo mas la carpeta de exportación.
                string _localDir = "";

                tipo_exportacion tipo;
                int _Nro_Serie_Equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;

                string _port = "";
                // Tab 0 is USB. A root node is a drive and gets the full path to the device
                // folder. A child node is already inside that folder and only gets the upload
                // subfolder appended.
                if (this.tbcMetodoConexion.SelectedIndex == 0)
                {
                    string _unitUsb = trvUsb.SelectedNode.Tag.ToString();
                    if (this.trvUsb.SelectedNode.Parent == null)
                    {
                        _localDir = _unitUsb + iomecruta + nro_serie + carpetasubida;
                    }
                    else
                    {
                        _localDir = _unitUsb + carpetasubida;
                    }
                    tipo = tipo_exportacion.usb;
                }
                else // Puerto serie
                {
                    // For serial, files are written to a Temporal folder next to the executable,
                    // sent, and then the folder is deleted.
                    _localDir = Path.GetDirectoryName(Application.ExecutablePath) + @"\Temporal\";
                    tipo = tipo_exportacion.serie;
                    _port = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Puerto;
                }

                if (!Directory.Exists(_localDir))
                {
                    Directory.CreateDirectory(_localDir);
                }

                // DoWork reads this array by position: 0 is the folder, 1 the serial number, 2 the
                // export type, 3 the padded serial number and 4 the port.
                object[] values = new object[]{_localDir,_Nro_Serie_Equipo, tipo, nro_serie, _port};
                bgwExportarViaUsb.RunWorkerAsync(values);
            }
        }
        /// <summary>
        /// Formatea el numero de serie a 8 digitos
        /// </summary>
        /// <param name="cadena_equipo">Numero de serie</param>
        /// <returns>Numero en formato string</returns>
        private static string formatearCadena(string cadena_equipo)
        {
            while (cadena_equipo.Length < 8)
                cadena_equipo = "0" + cadena_equipo;
            return cadena_equipo;
        }

        /// <summary>
        /// Se ejecuta en otro hilo Crea Directorio y archivos donde se guardan datos del equipo.
        /// Crea archivos en directorio donde se guardan datos de receta.
        /// </summary>
        private void bgwExportar_DoWork(object sender, DoWorkEventArgs e)
        {
            TransferenciaArchivosModbus mb = null;
            try
            {
                string _localDir = ((object[])e.Argument)[0].ToString();
                int _Nro_Serie_Equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;

                List<NombreSP> Lista_SP = SPAdatpter.LeerNombreSPBD(_Nro_Serie_Equipo);
                // With no SP names, nothing is written or sent, and the completion handler shows
                // "no data".
                if (Lista_SP.Count == 0)
                {
                    haydatos = false;
                    return;
                }
                else
                {
                    haydatos = true;
                }

                List<Lego.CapaEntidades.Receta> Lista_Recetas = RecetaAdapter.LeerRecetaBD(_Nro_Serie_Equipo);
                // The files are written for both USB and serial. For USB the work ends here.
                HelperReceta.EscribeArchivoNOMBRESP(_localDir, _Nro_Serie_Equipo, Lista_SP);
                HelperReceta.EscribeArchivoReceta(_localDir, _Nro_Serie_Equipo, Lista_SP, Lista_Recetas);

                if ((tipo_exportacion)((object[])e.Argument)[2] == tipo_exportacion.serie)
                {
                    // Por puerto serie se suben los archivos a la balanza vía Modbus
                    mb = new TransferenciaArchivosModbus();
                    // Every file in the staging folder is sent, not just the two written above.
                    string[] balanza = Directory.GetFiles(_localDir);
                    int baudrate = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.BaudRate;
                    int slave = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Esclavo;
                    int _serie = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;
                    string numSerie = ((object[])e.Argument)[3].ToString();
                    string puerto = ((object[])e.Argument)[4].ToString();
                    if (!mb.openmb(puerto, baudrate, _serie)) {
                        iscorrect = false;
                        this.puerto = puerto;
                        return;
                    }
                    iscorrect = true;
                    foreach (string file in balanza)
                    {
                        byte[] archivo = File.ReadAllBytes(file);
                        // The device path ends in a NUL character. Example:
                        // "0:/selnobex/00001234/PLU/" followed by the file name.
                        string path = String.Format("0:/selnobex/{0}/PLU/{1}\0", numSerie, Path.GetFileName(file));
                        mb.subirArchivo(path, slave, archivo);
                    }

                    // A failed code reload saves the port, slave and baud rate so the completion
                    // message can show them.
                    if (!mb.recargarCodigosValvatro(slave))
                    {
                        NoHayConfig = false;
                        this.puerto = puerto;
                        this.BaudRate = baudrate.ToString();
                        this.esclavo = slave.ToString();
                    }
                    else
                    {
                        NoHayConfig = true;
                    }

                    mb.closemb();

                    if (Directory.Exists(_localDir))
                    {
                        Directory.Delete(_localDir, true);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception marks the run as cancelled, which the completion handler reports
                // as a generic export error; an open channel is closed.
                mb?.closemb();
                bgwExportarViaUsb.CancelAsync();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Se ejecuta cuando termina el hilo de exportación. Libera recursos.
        /// </summary>
        private void bgwExportarViaUsb_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Checks run in this order: no data, port not opened, reload failed, cancelled,
            // success. Only the first that applies is shown, and the form closes in every case.
            if (!haydatos)
            {
                ValvatroMessageBox.Show(this, "No hay datos para subir");
            }
            else if (!iscorrect)
            {
                ValvatroMessageBox.Show(this, "No se pudo abrir el puerto " + this.puerto);
            }
            else if (!NoHayConfig)
            {
                ValvatroMessageBox.Show(this, "No se pudo conectar en la balanza verifique los siguientes parametros \n Puerto: " + this.puerto + "\n Esclavo: " + this.esclavo + "\n Baudrate: " + this.BaudRate, res_man.GetString("error"));
            }
            else if (e.Cancelled)
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_exportar"), res_man.GetString("error"));
            }
            else
            {
                 ValvatroMessageBox.Show(this, res_man.GetString("exportar_correcto"), res_man.GetString("exito"));
            }
            this.Close();
            this.Dispose();
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Ejecuta la exportación al presionar Enter.
        /// </summary>
        private void trvUsb_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Aceptar();
            }
        }

        /// <summary>
        /// Ejecuta la exportación al presionar Enter.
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
