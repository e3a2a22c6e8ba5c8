/*
 * Shows the recipes of the device picked in the parent MDI window's selector in a read-only grid,
 * relabels and hides its setpoint columns from that device's stored field names, and lets the user
 * add, edit, search, import and export recipes. Loading, changing device, closing the add or edit
 * form and finishing an import each run CargarNombreSP and then ListaReceta, so the columns are
 * reset and relabelled before data is bound. Imports run on bgwImportarViaUsb over a folder; the
 * serial route first downloads the device's files over Modbus into a temporary folder and gives
 * that folder to the same worker. Spreadsheet export fills the shared tbl and pck fields on
 * excellBG from fresh database reads, saves the workbook and then offers to open it.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using Lego.HelperColors;
using Lego.Properties;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Receta
{
    public partial class FrmReceta : FormHeredableConVista
    {

        /// <summary>
        /// Filled in FrmReceta_Load from the parent window; the captions and message texts in this
        /// form are looked up through it.
        /// </summary>
        ResourceManager res_man; //Idioma
        private FormularioMDI formPadre;
        public int index_campos = -1;
        /// <summary>
        /// Re-read from the parent's selector at the start of ListaReceta and CargarNombreSP, so it
        /// follows the combo box rather than the value captured in CargarYMostrar.
        /// </summary>
        private Lego.CapaEntidades.Equipo equipoSeleccionado;
        /// <summary>
        /// Set from outside this form; on the next Enter, VerificarPosicionCampos selects and
        /// scrolls to the row whose first cell equals this text, then clears it.
        /// </summary>
        public string codigo_receta;
        /// <summary>
        /// One-shot flag read and cleared in FrmReceta_Enter; a non-empty Usb (a folder path) or
        /// Com (a serial port name) then decides where the import reads from, with Usb tried first.
        /// </summary>
        public bool importarReceta = false;
        public string Usb = "";
        public string Com = "";
        /// <summary>
        /// Set by filtroGeneral before a search rebinds the grid; dvgCampos_DataSourceChanged takes
        /// it as a reason to keep the search controls enabled and then clears it.
        /// </summary>
        private bool esBusqueda = false;

        /// <summary>
        /// Created anew in BtnAExcel_Click for each export, filled by Export on the excellBG
        /// worker, and released when excellBG_DoWork disposes the package after saving.
        /// </summary>
        private DataTable tbl;
        private ExcelPackage pck;
        private ExcelWorksheet ws;

        LogicaReceta RecetaAdapter = new LogicaReceta();
        LogicaNombreSP NombreSPAdapter = new LogicaNombreSP();

        int footer = 1;
        /// <summary>
        /// Set by Export and read by excelBG_DoWork and excellBG_RunWorkerCompleted; only true lets
        /// the file be saved and offered for opening.
        /// </summary>
        bool iscomplete = false;
        /// <summary>
        /// Reset to true at the start of each import and set false when the field-names file cannot
        /// be read, which brings up a message once the worker's step is done.
        /// </summary>
        bool completeProcess = true;

        public FrmReceta()
        {
            InitializeComponent();
        }

        /// <summary>
        /// formPadre is stored before the base call, since loading the form reads the parent's
        /// selector and language resources through it.
        /// </summary>
        public override void CargarYMostrar(FormularioMDI padre)
        {
            this.formPadre = padre;
            base.CargarYMostrar(padre);
            // From here on, each change of device in the parent reloads the field names and
            // recipes of this form.
            AgregarHandlerCmbEquipoSelected();
            equipoSeleccionado = formPadre.EquipoSeleccionado;
            // If this changes the parent's selection, the handler attached above reloads the grid
            // at once.
            formPadre.cmbEquipoSeleccionado.SelectedItem = equipoSeleccionado;
        }

        private void AgregarHandlerCmbEquipoSelected()
        {
            formPadre.cmbEquipoSeleccionado.SelectedIndexChanged += new EventHandler(ComboBoxEquiposMDI_SelectedIndexChanged);
        }
        /// <summary>
        /// Names go first because, with its default argument, CargarNombreSP rebinds an empty list
        /// to reset the columns before ListaReceta binds the real data.
        /// </summary>
        private void ComboBoxEquiposMDI_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargarNombreSP();
            ListaReceta();
        }

        private void FrmReceta_Load(object sender, EventArgs e)
        {
            CargarNombreSP();
            ListaReceta();
            res_man = formPadre.Res_man; //Obtenemos la configuración de idioma del formulario principal (MDI)

            // Item order matters: filtroGeneral maps index 0, 1 and 2 to filter types 1 (all), 2
            // (code) and 3 (recipe name).
            cmbBusqueda.Items.Add(res_man.GetString("recetas_busqueda_todos"));
            cmbBusqueda.Items.Add(res_man.GetString("Receta_Codigo"));
            cmbBusqueda.Items.Add(res_man.GetString("receta_nombre"));
            cmbBusqueda.SelectedIndex = 0;
            BtnAExcel.Text = res_man.GetString("exportar_excel");
            BtnExportar.Text = res_man.GetString("valvatro_subir");
            BtnImportar.Text = res_man.GetString("valvatro_bajar");
        }

        private void BtnAgregar_Click(object sender, EventArgs e)
        {
            // A null recipe puts the shared add/edit form in add mode; closing it reloads names
            // and recipes through Form_alta_FormClosed.
            FrmNuevoReceta Form_alta = new FrmNuevoReceta(this.equipoSeleccionado.Nro_Serie, null, this, res_man);
            Form_alta.FormClosed += new FormClosedEventHandler(Form_alta_FormClosed);
            Form_alta.CargarYMostrar(formPadre);
        }

        private void Form_alta_FormClosed(object sender, FormClosedEventArgs e)
        {
            CargarNombreSP();
            ListaReceta();
        }

        private void BtnAgregarCampo_Click(object sender, EventArgs e)
        {
            IngresarCampo();
        }

        private void IngresarCampo(int? _nro_campo = null)
        {
            // Opens the field-entry form with no existing field and this form as its owner.
            FrmIngresarSp Form_ingreso_campo = new FrmIngresarSp(null, this, res_man);
            Form_ingreso_campo.CargarYMostrar(formPadre);
        }
        private void BtnImprimir_Click(object sender, EventArgs e)
        {
            // With an empty grid nothing happens; otherwise the report is built from the selected
            // device's recipes, not from the grid rows.
            if (dvgRecetas.Rows.Count > 0)
            {
                bool igual = true;
                try
                {
                    LogicaInformes logicaInformes = new LogicaInformes();
                    // The report opens as a borderless child that fills the MDI parent, its size
                    // taken from the parent minus its top padding and a small margin.
                    var frmInformes = new frmInforme(logicaInformes.ObtenerDocumentoDesdeReceta(equipoSeleccionado))
                    {
                        MdiParent = this.MdiParent,
                        FormBorderStyle = FormBorderStyle.None,
                        Size = new System.Drawing.Size(this.MdiParent.Size.Width - 5, this.MdiParent.Size.Height - this.MdiParent.Padding.Top - 5),
                        Dock = DockStyle.Fill,
                    };
                    frmInformes.Show();
                }
                catch (Exception ex)
                {
                    // Any failure while building or showing the report ends in one generic report
                    // error message.
                    igual = false;
                }
                if (!igual)
                {
                    ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_reporte"), res_man.GetString("error"));
                }
            }
        }

        private void dvgCampos_SelectionChanged(object sender, EventArgs e)
        {
            // FullRowSelect with MultiSelect off means zero or one selected row; only the edit
            // button depends on it.
            if (dvgRecetas.SelectedRows.Count == 0)
            {
                botonesGrid(false);
            }
            else
            {
                botonesGrid(true);
            }
        }

        /// <summary>
        /// The delete button is always hidden and the add button enabled, whatever the selection
        /// state.
        /// </summary>
        private void botonesGrid(bool estado)
        {
            BtnModificar.Enabled = estado;
            // Adding needs no selected recipe, so a device with none can get its first.
            BtnAgregar.Enabled = true;
            BtnEliminar.Visible = false;
        }

        private void dvgCampos_DataSourceChanged(object sender, EventArgs e)
        {
            // CargarNombreSP binds null when the device has no field names, which disables
            // searching unless a search had set esBusqueda just before.
            if (dvgRecetas.DataSource != null || esBusqueda)
            {
                CambiarEstadoBotonesBusqueda(true);
                esBusqueda = false;
            }
            else
            {
                CambiarEstadoBotonesBusqueda(false);
            }
        }

        private void BotonesCSV(bool estado)
        {
            btnImportarCSV.Enabled = estado;
            btnExportarCSV.Enabled = estado;
        }
        private void CambiarEstadoBotonesBusqueda(bool estado)
        {
            btnBuscar.Enabled = estado;
            txtBusqueda.Enabled = estado;
            cmbBusqueda.Enabled = estado;
        }
        private void ListaReceta()
        {
            bool igual = true;
            // Before CargarYMostrar has set the parent there is no device to read, so the method
            // returns quietly.
            if (this.formPadre == null)
            {
                return;
            }
            try
            {
                equipoSeleccionado = (Lego.CapaEntidades.Equipo)formPadre.cmbEquipoSeleccionado.SelectedItem;
                List<Lego.CapaEntidades.Receta> listaReceta = RecetaAdapter.LeerRecetaBD(equipoSeleccionado.Nro_Serie);
                // An empty result binds nothing, leaving what CargarNombreSP last bound: an empty
                // list when the device has names, or null when it has none.
                if (listaReceta.Count > 0)
                {
                    // ToList hands the grid a new list instance; the names are then put on the
                    // columns of this binding without resetting them.
                    dvgRecetas.DataSource = listaReceta.ToList();
                    CargarNombreSP(false);
                }


                dvgRecetas.AutoResizeColumns();
                // Up to 1001 recipes keep the field-add button enabled; at 1002 or more it is
                // disabled.
                if (listaReceta.Count > 1001)
                {
                    CambiarEstadoBotonAgregar(false);
                }
                else
                {
                    CambiarEstadoBotonAgregar(true);
                }
            }
            catch (Exception ex)
            {
                // Any read or binding failure is reported once, with the recipe-listing error
                // message.
                igual = false;
            }
            if (!igual)
            {
                ValvatroMessageBox.Show(this.formPadre, res_man.GetString("error_recetas_listar"), res_man.GetString("error"));
            }
        }
        /// <summary>
        /// reiniciar first binds an empty list, so that columns hidden for another device show
        /// again. Without it the names go on the columns of the list just bound: Mono rebuilds a
        /// grid's columns on every binding, where Windows keeps them.
        /// </summary>
        private void CargarNombreSP(bool reiniciar = true)
        {
            try
            {
                // Failures from here on are caught below with no message, leaving the grid with
                // whatever headers and visibility it had reached.
                equipoSeleccionado = (Lego.CapaEntidades.Equipo)formPadre.cmbEquipoSeleccionado.SelectedItem;
                List<NombreSP> ListaNombre = NombreSPAdapter.LeerNombreSPBD(equipoSeleccionado.Nro_Serie);
                if (ListaNombre.Count > 0)
                {
                    if (reiniciar) dvgRecetas.DataSource = new List<Lego.CapaEntidades.Receta>(); //resetar las columnas
                    // The grid has room for 16 named setpoint columns, starting at index 3; iterar
                    // counts the unused ones.
                    int iterar = 16;
                    for (int i = 0; i < ListaNombre.Count; i++)
                    {
                        // Each name labels the column three places after its position: five names
                        // rename columns 3 to 7 and leave iterar at 11.
                        dvgRecetas.Columns[i + 3].HeaderText = ListaNombre[i].Nombre;
                        dvgRecetas.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                        iterar--;
                    }

                    if (iterar > 0) //puede llegar a 0 o negativo desde el citclo for de arriba
                    {
                        // Continuing the example, the loop runs a from 5 to 15 and hides columns 8
                        // to 18, the slots with no name.
                        for (int a = ListaNombre.Count; a < ListaNombre.Count + iterar; a++)
                        {
                            dvgRecetas.Columns[a + 3].Visible = false;
                        }
                    }
                    else
                    {
                        // Reached only with 16 or more names, where every slot from index 3 on is
                        // shown.
                        for (int a = 3; a < ListaNombre.Count + 3; a++)
                        {
                            dvgRecetas.Columns[a].Visible = true;
                        }
                    }
                    Deseable();
                }
                else if (reiniciar)
                {
                    // With reiniciar false the grid keeps its current data and default headers
                    // when the device has no names.
                    dvgRecetas.DataSource = null;
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void CambiarEstadoBotonAgregar(bool estado)
        {
            BtnAgregarCampo.Enabled = estado;
        }
        private void Deseable()
        {
            // Column 1 is hidden after every relabel, since each rebinding can bring it back.
            dvgRecetas.Columns[1].Visible = false;
        }
        #region Ejecutar Valvatro
        private void BtnImportar_Click(object sender, EventArgs e)
        {
            // The import form receives this form; the import itself starts in FrmReceta_Enter from
            // importarReceta, Usb and Com, not from the closed handler below, which does nothing.
            FrmImportarRecetaValvatro Form_importa_valvatro = new FrmImportarRecetaValvatro(this, res_man);
            Form_importa_valvatro.FormClosed += new FormClosedEventHandler(Form_importa_valvatro_FormClosed);
            Form_importa_valvatro.CargarYMostrar(formPadre);
        }

        private void Form_importa_valvatro_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void BtnExportar_Click(object sender, EventArgs e)
        {
            // The export form is opened with only the language resources; its closed handler does
            // nothing.
            FrmexportarRecetaValvatro Form_exporta_valvatro = new FrmexportarRecetaValvatro(res_man);
            Form_exporta_valvatro.FormClosed += new FormClosedEventHandler(Form_exporta_valvatro_FormClosed);
            Form_exporta_valvatro.CargarYMostrar(formPadre);
        }

        private void Form_exporta_valvatro_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        #endregion //Ejecutar Valvatro

        private void FrmReceta_Enter(object sender, EventArgs e)
        {
            // The device and window selectors stay locked until the import worker or the catch
            // below enables them again.
            if (importarReceta)
            {
                formPadre.cmbEquipoSeleccionado.Enabled = false;
                formPadre.cmbVentanas.Enabled = false;
                importarReceta = false;
                if (!Usb.Equals(""))
                {
                    // The second element tells bgwImportar_DoWork whether to delete the folder
                    // afterwards; a folder given by the user is kept.
                    var parametros = new object[] { this.Usb, false };
                    bgwImportarViaUsb.RunWorkerAsync(parametros);
                }
                else if (!Com.Equals(""))
                {
                    var tm = new ArchivosModBus.TransferenciaArchivosModbus();

                    var status = true;
                    // The channel is opened with the selected device's baud rate and serial
                    // number; status records whether that worked.
                    if (!tm.openmb(Com, equipoSeleccionado.BaudRate, equipoSeleccionado.Nro_Serie))
                        status = false;
                    else
                        status = true;

                    try
                    {
                        var esc = equipoSeleccionado.Esclavo;

                        string[] archivos = new string[] { };

                        // The temporary folder sits next to the executable and is deleted and
                        // recreated, so files from an earlier download are never imported again.
                        var rutaBase = Path.GetDirectoryName(Application.ExecutablePath) + "\\Temporal\\";

                        if (Directory.Exists(rutaBase))
                            Directory.Delete(rutaBase, true);

                        Directory.CreateDirectory(rutaBase);

                        // The serial number is zero-padded to eight digits: 1234 becomes 00001234.
                        var nroSerie = equipoSeleccionado.Nro_Serie.ToString("D8");

                        // The second placeholder is filled with an empty string, so this lists the
                        // PLU folder itself; the path ends in a NUL character.
                        var dir = string.Format("0:/selnobex/{0}/PLU{1}\0", nroSerie, "");
                        var st = true;
                        var archResult = tm.listarArchivo(dir, esc, ref st);
                        if (archResult.Trim() != "")
                        {
                            // Each listing line contributes its first space-separated word; blank
                            // words leave null slots that the filter below drops. For example
                            // "SP.bin 120\nNOMBRESP.BIN 64\n" gives NOMBRESP.BIN and SP.bin,
                            // sorted.
                            var archLineas = archResult.Split('\n');
                            archivos = new string[archLineas.Count()];
                            var x = 0;
                            foreach (var archLinea in archLineas)
                            {
                                var nombreArchivo = archLinea.Split(' ')[0];

                                if (nombreArchivo != "")
                                    archivos[x] = nombreArchivo;

                                x++;
                            }

                            archivos = archivos.Where(nom => nom != null).OrderBy(nom => nom).ToArray();
                        }

                        var rutaBaseCompleta = Path.GetFullPath(rutaBase);
                        foreach (var arch in archivos)
                        {
                            // A name that resolves outside the temporary folder, such as one
                            // starting with "..\\", is skipped and not downloaded.
                            var rutaArchivo = Path.GetFullPath(Path.Combine(rutaBase, arch));
                            if (!rutaArchivo.StartsWith(rutaBaseCompleta, StringComparison.OrdinalIgnoreCase))
                                continue;
                            // Unlike the listing path, the file path has a slash between PLU and
                            // the file name.
                            dir = String.Format("0:/selnobex/{0}/PLU/{1}\0", nroSerie, arch);
                            var data = tm.descargarArchivo(dir, esc);
                            File.WriteAllBytes(rutaArchivo, data);
                        }

                        // The channel is closed before any message is shown or the worker starts.
                        tm.closemb(); //se cierra el canal SB
                        var parametros = new object[] { rutaBase, true };

                        // Opened but no files listed gives the port, slave and baud-rate message;
                        // a port that would not open gives the port message. The worker starts in
                        // both cases too, with whatever the folder holds.
                        if (archivos.Count() == 0 & status)
                            ValvatroMessageBox.Show(this, "No se pudo conectar en la balanza verifique los siguientes parametros \n Puerto: " + Com + "\n Esclavo: " + esc + "\n Baudrate: " + equipoSeleccionado.BaudRate, res_man.GetString("error"));
                        else if (!status)
                            ValvatroMessageBox.Show(this, "No se pudo abrir el puerto " + Com);
                        bgwImportarViaUsb.RunWorkerAsync(parametros);
                    }
                    catch (Exception)
                    {
                        // A failed download closes the channel and frees the selectors; nothing
                        // is imported.
                        tm.closemb();
                        formPadre.cmbEquipoSeleccionado.Enabled = true;
                        formPadre.cmbVentanas.Enabled = true;
                        ValvatroMessageBox.Show(this, res_man.GetString("error_importacion"), res_man.GetString("error"));
                    }
                }
            }

            // Runs on every Enter, whether or not an import started.
            VerificarPosicionCampos();
        }

        private void VerificarPosicionCampos()
        {
            if (this.codigo_receta != null)
            {
                foreach (DataGridViewRow row in dvgRecetas.Rows)
                {
                    // Rows are matched on the string form of their first cell; the first match is
                    // selected and scrolled to the top.
                    if (row.Cells[0].Value.ToString() == this.codigo_receta)
                    {
                        row.Selected = true;
                        row.Cells[0].Selected = true;
                        this.codigo_receta = null;
                        dvgRecetas.FirstDisplayedScrollingRowIndex = row.Index;
                        break;
                    }
                }
                // Cleared whether or not a row matched, so a code is used for one Enter only.
                this.codigo_receta = null;
            }
        }

        private void bgwImportar_DoWork(object sender, DoWorkEventArgs e)
        {
            this.completeProcess = true;
            // The argument is the object array built in FrmReceta_Enter: the folder path, then
            // whether to delete it.
            var ruta = (string)((object[])e.Argument)[0];
            try
            {
                ImportarPLUsDesdeCarpeta(sender, ruta);
                // A stopped import is reported as cancelled, which shows the import error.
                e.Cancel = bgwImportarViaUsb.CancellationPending;
                if ((bool)((object[])e.Argument)[1])
                    if (Directory.Exists(ruta))
                        Directory.Delete(ruta, true);
                // The worker runs off the UI thread, so the selectors are enabled again through
                // Invoke.
                this.Invoke((MethodInvoker)(() => formPadre.cmbEquipoSeleccionado.Enabled = true));
                this.Invoke((MethodInvoker)(() => formPadre.cmbVentanas.Enabled = true));
                if (!this.completeProcess)
                {
                    this.Invoke((MethodInvoker)(() => ValvatroMessageBox.Show(this, "El archivo NombresSP no fue encontrado. Para crear archivo vea el manual.", res_man.GetString("error"))));
                }
            }
            catch (Exception ex)
            {
                this.Invoke((MethodInvoker)(() => formPadre.cmbEquipoSeleccionado.Enabled = true));
                this.Invoke((MethodInvoker)(() => formPadre.cmbVentanas.Enabled = true));
                // Any exception marks the run as cancelled, so RunWorkerCompleted shows the import
                // error after reloading the grid.
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
                e.Cancel = true;
            }
        }

        private void ImportarPLUsDesdeCarpeta(object sender, string dircompleta)
        {

            var LogicaPLU = new Lego.CapaLogica.LogicaPLU();
            this.Invoke((MethodInvoker)(() => this.pgbProceso.Visible = true));
            // The folder path is joined to the file name by plain concatenation, so it has to end
            // in a separator, as the temporary path built in FrmReceta_Enter does. A result of -1
            // means the names file could not be used.
            var cantidadCampos = HelperReceta.LeeArchivoNOMBRESP(dircompleta + "NOMBRESP.BIN", equipoSeleccionado.Nro_Serie, sender as BackgroundWorker);
            if (cantidadCampos == -1)
            {
                bgwImportarViaUsb.ReportProgress(0);
                // CancelAsync only sets CancellationPending; back in bgwImportar_DoWork that flag
                // becomes e.Cancel.
                bgwImportarViaUsb.CancelAsync();
                this.completeProcess = false;
                return;
            }
            // Progress steps are fixed: 40 after the names file, 70 once the recipe file is found,
            // 100 at the end.
            bgwImportarViaUsb.ReportProgress(40);
            // Only a file named SP.bin in the folder itself is looked for; without it the import
            // stops as cancelled.
            string[] archivos = Directory.GetFiles(dircompleta, "SP.bin");
            if (archivos.Count() == 0)
            {
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
                return;
            }
            bgwImportarViaUsb.ReportProgress(70);
            // A failed recipe read is marked as cancelled, but the method still goes on to report
            // 100.
            if (!HelperReceta.LeeArchivoReceta(archivos, cantidadCampos, equipoSeleccionado.Nro_Serie, sender as BackgroundWorker))
            {
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
            }
            bgwImportarViaUsb.ReportProgress(100);
        }

        private void bgwImportar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Names are reloaded before the list, as elsewhere, so imported field names reach the
            // column headers before the recipes are bound.
            this.Invoke((MethodInvoker)(() => CargarNombreSP()));
            this.Invoke((MethodInvoker)(() => ListaReceta()));
            if (e.Cancelled)
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_importacion"), res_man.GetString("error"));
            }
            this.Invoke((MethodInvoker)(() => this.pgbProceso.Visible = false));
        }

        private void bgwImportar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // 100 sets the bar back to 0 instead of full: 40 shows 40, 100 shows an empty bar.
            if (e.ProgressPercentage < 100)
            {
                this.Invoke((MethodInvoker)(() => this.pgbProceso.Value = e.ProgressPercentage));
            }
            else
            {
                this.Invoke((MethodInvoker)(() => this.pgbProceso.Value = 0));
            }
        }

        private void filtroGeneral()
        {
            // Blank or whitespace-only text lists all recipes without setting esBusqueda.
            if (this.txtBusqueda.Text.Trim() == "")
            {
                ListaReceta();
            }
            else
            {
                esBusqueda = true;
                // Tipo stays -1 if no item is selected, and FiltrarPor's default case then does
                // nothing.
                var Tipo = -1;
                switch (this.cmbBusqueda.SelectedIndex)
                {
                    case 0: //Buscar Todo
                        Tipo = 1;
                        break;
                    case 1: //Codigo
                        Tipo = 2;
                        break;
                    case 2: //Nombre Receta
                        Tipo = 3;
                        break;
                }
                this.FiltrarPor(Tipo, this.txtBusqueda.Text.Trim());
            }
        }
        private void FiltrarPor(int Tipo, string Texto)
        {
            bool igual = true;
            try
            {
                switch (Tipo)
                {
                    // Type 1 ignores the text and reloads the full list.
                    case 1:
                        this.ListaReceta();
                        break;
                    case 2:
                        // The filters query the database for the selected device rather than
                        // filtering the rows already in the grid.
                        List<Lego.CapaEntidades.Receta> FiltroCodigo = RecetaAdapter.FiltraPorCodigo(equipoSeleccionado, Texto);
                        this.filtrarDataSourcePorList(FiltroCodigo);
                        break;

                    case 3:
                        List<Lego.CapaEntidades.Receta> FiltroNombreReceta = RecetaAdapter.FiltraNombreReceta(equipoSeleccionado, Texto);
                        this.filtrarDataSourcePorList(FiltroNombreReceta);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                igual = false;
            }
            if (!igual)
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_base_datos"), res_man.GetString("error"));
            }
        }

        private void filtrarDataSourcePorList(List<Lego.CapaEntidades.Receta> Filtro)
        {
            // Unlike ListaReceta, an empty result is bound too, so a search with no matches
            // empties the grid.
            dvgRecetas.DataSource = Filtro;
            CargarNombreSP(false);
            // Clearing the selection fires SelectionChanged, which disables the edit button until
            // a row is picked.
            dvgRecetas.ClearSelection();
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            this.filtroGeneral();
        }

        private void BtnModificar_Click(object sender, EventArgs e)
        {
            if (dvgRecetas.SelectedRows.Count > 0)
            {
                // The code is read from the column named Codigo, and the recipe is then fetched
                // again from the database by serial number and code.
                var nro_codigo = dvgRecetas.SelectedRows[0].Cells["Codigo"].Value.ToString();
                Lego.CapaEntidades.Receta receta = RecetaAdapter.BuscarPOrNroSerieCodigo(this.equipoSeleccionado.Nro_Serie, nro_codigo);
                FrmNuevoReceta Form_modif = new FrmNuevoReceta(this.equipoSeleccionado.Nro_Serie, receta, this, res_man);
                // Reuses the add form's closed handler, so saving an edit also reloads names and
                // recipes.
                Form_modif.FormClosed += new FormClosedEventHandler(Form_alta_FormClosed);
                Form_modif.CargarYMostrar(formPadre);
            }
        }

        private void BtnAExcel_Click(object sender, EventArgs e)
        {
            // A selected row is required, though the export covers all recipes of the device.
            if (dvgRecetas.SelectedRows.Count > 0)
            {
                sfvExcell.InitialDirectory = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory());
                sfvExcell.Title = res_man.GetString("excel_titulo");
                sfvExcell.FileName = ((CapaInterfaz.FormularioMDI)this.MdiParent).EquipoSeleccionado.Nombre;
                sfvExcell.Filter = res_man.GetString("excel_filtro");
                if (sfvExcell.ShowDialog() != DialogResult.Cancel)
                {
                    // A fresh table and package for each run: the previous package was disposed
                    // after saving, and the table gets its columns added again in Export.
                    tbl = new DataTable();
                    pck = new ExcelPackage();
                    excellBG.RunWorkerAsync();
                }
            }
        }

        private void excellBG_DoWork(object sender, DoWorkEventArgs e)
        {
            bool igual = true;
            var ruta = sfvExcell.FileName.ToString();
            try
            {
                int nro_equi = ((CapaInterfaz.FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;
                List<Lego.CapaEntidades.Receta> listaReceta = RecetaAdapter.LeerRecetaBD(nro_equi);
                List<NombreSP> ListaNombre = NombreSPAdapter.LeerNombreSPBD(nro_equi);
                // Both recipes and field names must exist; otherwise the error message is shown
                // and nothing is written.
                if (listaReceta.Count > 0 && ListaNombre.Count > 0)
                {
                    //Para que se sobre escriba y no nos lance error de uso
                    if (File.Exists(ruta))
                    {
                        File.Delete(ruta);
                    }
                    FileInfo fileInfo = new FileInfo(ruta);
                    // Export returns the shared pck, and this using block disposes it once the
                    // file is saved or skipped.
                    using (var excelPack = (ExcelPackage)Export())
                    {
                        // Export can return the package after a failure, so iscomplete decides
                        // whether it is saved.
                        if (iscomplete)
                        {
                            excelPack.SaveAs(new FileInfo(ruta));
                        }
                        else
                        {
                            igual = iscomplete;
                        }
                    }
                }
                else
                {
                    igual = false;
                }
            }
            catch (Exception ex)
            {
                igual = false;
            }
            if (!igual)
            {
                // Clearing iscomplete here keeps RunWorkerCompleted from offering to open a file
                // that was not written.
                iscomplete = false;
                this.Invoke((MethodInvoker)(() => ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_excel"), res_man.GetString("error"))));
                return;
            }
        }

        private object Export()
        {
            // The device comes from the parent window at call time and its recipes and names are
            // read again, not taken from the grid.
            int nro_equi = ((CapaInterfaz.FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;
            List<Lego.CapaEntidades.Receta> listaReceta = RecetaAdapter.LeerRecetaBD(nro_equi);
            List<NombreSP> ListaNombre = NombreSPAdapter.LeerNombreSPBD(nro_equi);
            ws = pck.Workbook.Worksheets.Add("Receta");
            try
            {
                if (listaReceta.Count > 0 && ListaNombre.Count > 0)
                {
                    int i;
                    DataRow Row;
                    // Rows 5, 6 and 8 hold the title, device name and date, each merged across
                    // columns A to E below.
                    ws.Cells["A5:E5"].Value = "EXPORTACION DE DATOS de las recetas ";
                    ws.Cells["A6:E6"].Value = "Nombre del equipo: " + equipoSeleccionado.Nombre;
                    ws.Cells["A8:E8"].Value = "Fecha exportación :" + DateTime.Today.ToShortDateString();

                    //Ancho y seteo de columna default
                    using (ExcelRange colA = ws.Cells["A1:" + ObtenerColumna((ListaNombre.Count + 2)) + "10"])
                    {
                        colA.AutoFitColumns();
                        colA.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        colA.AutoFitColumns();
                        colA.Style.HorizontalAlignment = ExcelHorizontalAlignment.CenterContinuous;
                        colA.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        colA.Style.Fill.BackgroundColor.SetColor(Color.White);
                    }
                    ws.Cells["A5:E5"].Merge = true; // Hacer merge
                    ws.Cells["A6:E6"].Merge = true; // Hacer merge
                    ws.Cells["A8:E8"].Merge = true; // Hacer merge
                    // The section title is merged across A to P, a fixed width, while the styled
                    // ranges end at the computed column.
                    ws.Cells["A11:P11"].Merge = true;
                    ws.Cells["A11:P11"].Value = "LISTA DETALLADA";

                    using (var rng = ws.Cells["A11:" + ObtenerColumna((ListaNombre.Count + 2)) + "11"])
                    {
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        rng.AutoFitColumns();
                        rng.Style.Font.Bold = true;
                        rng.Style.Font.SetFromFont(new Font("Calibri", 14, FontStyle.Regular));
                        rng.Style.Font.Color.SetColor(Colors.GetInstance().GetColor(Nornenia.Enum.ColorEnum.Blue));
                    }

                    // Row 12 gets the header look because LoadFromDataTable below writes the
                    // column names there, with recipe rows from row 13 on.
                    using (var rng = ws.Cells["A12:" + ObtenerColumna((ListaNombre.Count + 2)) + "12"])
                    {
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        rng.AutoFitColumns();
                        rng.Style.Font.Bold = true;
                        rng.Style.Font.SetFromFont(new Font("Calibri", 11, FontStyle.Regular));
                        rng.Style.Font.Color.SetColor(Color.White);
                        rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.CenterContinuous;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Colors.GetInstance().GetColor(Nornenia.Enum.ColorEnum.Blue));
                        rng.Style.Border.BorderAround(ExcelBorderStyle.Thin, Colors.GetInstance().GetColor(Nornenia.Enum.ColorEnum.DarkGrey));
                    }
                    tbl.Clear();
                    Row = tbl.NewRow();
                    i = 1;
                    // footer starts at 13, the first data row, and moves down by one for each
                    // recipe.
                    footer = 13;

                    // Table columns are the code, the recipe name, then one per field name in
                    // stored order.
                    for (int k = 0; k < (ListaNombre.Count + 2); k++)
                    {
                        if (k == 0)
                        {
                            tbl.Columns.Add("Código");
                        }
                        else if (k == 1)
                        {
                            tbl.Columns.Add("Nombre Receta");
                        }
                        else
                        {
                            tbl.Columns.Add(ListaNombre[k - 2].Nombre);
                        }

                    }

                    for (int h = 0; h < listaReceta.Count; h++)
                    {
                        Row = tbl.NewRow();

                        // Each setpoint is copied only if its column exists: with three names,
                        // columns 0 to 4 get code, name, SP1, SP2 and SP3. At most SP1 to SP16 are
                        // copied.
                        var cantidadColumnas = ListaNombre.Count + 2; //2 codigo y nombre de receta que no se encuentran dentro
                        if (cantidadColumnas > 0) { Row[this.tbl.Columns[0].ColumnName] = listaReceta[h].Codigo; }
                        if (cantidadColumnas > 1) { Row[this.tbl.Columns[1].ColumnName] = listaReceta[h].Nombre; }
                        if (cantidadColumnas > 2) { Row[this.tbl.Columns[2].ColumnName] = listaReceta[h].SP1; }
                        if (cantidadColumnas > 3) { Row[this.tbl.Columns[3].ColumnName] = listaReceta[h].SP2; }
                        if (cantidadColumnas > 4) { Row[this.tbl.Columns[4].ColumnName] = listaReceta[h].SP3; }
                        if (cantidadColumnas > 5) { Row[this.tbl.Columns[5].ColumnName] = listaReceta[h].SP4; }
                        if (cantidadColumnas > 6) { Row[this.tbl.Columns[6].ColumnName] = listaReceta[h].SP5; }
                        if (cantidadColumnas > 7) { Row[this.tbl.Columns[7].ColumnName] = listaReceta[h].SP6; }
                        if (cantidadColumnas > 8) { Row[this.tbl.Columns[8].ColumnName] = listaReceta[h].SP7; }
                        if (cantidadColumnas > 9) { Row[this.tbl.Columns[9].ColumnName] = listaReceta[h].SP8; }
                        if (cantidadColumnas > 10) { Row[this.tbl.Columns[10].ColumnName] = listaReceta[h].SP9; }
                        if (cantidadColumnas > 11) { Row[this.tbl.Columns[11].ColumnName] = listaReceta[h].SP10; }
                        if (cantidadColumnas > 12) { Row[this.tbl.Columns[12].ColumnName] = listaReceta[h].SP11; }
                        if (cantidadColumnas > 13) { Row[this.tbl.Columns[13].ColumnName] = listaReceta[h].SP12; }
                        if (cantidadColumnas > 14) { Row[this.tbl.Columns[14].ColumnName] = listaReceta[h].SP13; }
                        if (cantidadColumnas > 15) { Row[this.tbl.Columns[15].ColumnName] = listaReceta[h].SP14; }
                        if (cantidadColumnas > 16) { Row[this.tbl.Columns[16].ColumnName] = listaReceta[h].SP15; }
                        if (cantidadColumnas > 17) { Row[this.tbl.Columns[17].ColumnName] = listaReceta[h].SP16; }

                        tbl.Rows.Add(Row);

                        i++;
                        footer++;
                    }
                    ws.Cells["A12"].LoadFromDataTable(tbl, true);
                }
                // Also set when either list is empty; excellBG_DoWork checks that case before
                // calling.
                iscomplete = true;
                return pck;
            }
            catch (Exception ex)
            {
                // On failure the package is still returned, so the caller's using block can
                // dispose it.
                iscomplete = false;
                return pck;
            }
        }
        /// <summary>
        /// Turns a 1-based column number into a letter by adding 64 to the remainder: 1 gives 65,
        /// A; 18 gives 82, R. Callers pass the name count plus two.
        /// </summary>
        private string ObtenerColumna(int value)
        {
            string nombreColumna = String.Empty;
            int intermedio;
            int divisor = 27;
            var CHARATERASCIIMAYUSCULA = 65;

            do
            {
                intermedio = (value % divisor) + CHARATERASCIIMAYUSCULA - 1;
                nombreColumna += (intermedio == CHARATERASCIIMAYUSCULA - 1) ? "" : ((char)intermedio).ToString(); //Verificar si es 0
                value = value / divisor;

            } while (value > 0);
            return nombreColumna;
        }

        private void excellBG_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgbProceso.Value = e.ProgressPercentage;
        }

        private void excellBG_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The open offer appears only for a run not cancelled and with iscomplete set by a
            // successful save.
            if (!e.Cancelled)
            {
                if (iscomplete)
                {
                    var resultado = ValvatroMessageBox.Show(this, res_man.GetString("archivo_abrir"), res_man.GetString("exito"), MessageBoxButtons.YesNo);
                    if (resultado == DialogResult.Yes)
                    {
                        // Process.Start with a file path opens it in the program the system
                        // associates with that file type.
                        Process.Start(sfvExcell.FileName.ToString());
                    }
                }
            }
            pgbProceso.Value = pgbProceso.Value = 0;
        }

        private void tlpPanelIzquierdo_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
