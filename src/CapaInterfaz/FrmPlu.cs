/*
 * Manages the named fields of the device chosen in the MDI parent's combo, and the PLU codes
 * stored under each field: the list on the left holds the fields and the grid shows the codes of
 * the selected one. Rebinding the list raises its SelectedIndexChanged, which reloads the grid.
 * Grid DataSourceChanged then sets the headers and the search controls, and grid SelectionChanged
 * enables or disables modify and delete. Positions to restore after a reload travel in
 * index_campos and codigo_plu, which VerificarPosicionCampos applies after deletes and on every
 * Enter. CargarYMostrar must run before Load, because Load reads the resource manager from
 * formPadre. The Excel export and the parsing of imported files run on BackgroundWorkers and reach
 * the UI through Invoke.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using OfficeOpenXml;
using System.Diagnostics;
using System.IO.Ports;
using System.Resources;

namespace Lego.CapaInterfaz
{
    public partial class FrmPlu : FormHeredableConVista
    {
        /// <summary>
        /// Shared adapter. Most methods replace it with a new LogicaPLU before use, but ExportarCSV
        /// and ImportarCSV use whatever instance it holds at that moment.
        /// </summary>
        LogicaPLU PLUAdapter = new LogicaPLU();
        /// <summary>
        /// Set by filtroGeneral just before a search rebinds the grid, so
        /// dvgCampos_DataSourceChanged keeps the search controls enabled. That handler clears it
        /// again.
        /// </summary>
        private bool esBusqueda = false;
        /// <summary>
        /// Code of a PLU row to select after the next reload. VerificarPosicionCampos consumes it
        /// and always resets it to null, whether a row matched or not.
        /// </summary>
        public string codigo_plu = null;
        /// <summary>
        /// List position to restore after a reload; -1 means none is pending. Only values above 0
        /// and inside the list are applied, so a pending 0 simply stays stored.
        /// </summary>
        public int index_campos = -1;
        /// <summary>
        /// Read and cleared in FrmPlu_Enter. When true, the next activation starts an import from
        /// Usb, or from Com if Usb is empty.
        /// </summary>
        public bool importarPlu = false;
        /// <summary>
        /// Folder to import from. When it is non-empty it takes precedence over Com.
        /// </summary>
        public string Usb = "";
        /// <summary>
        /// Serial port name for the Modbus download. It is used only when Usb is empty.
        /// </summary>
        public string Com = "";
        /// <summary>
        /// The five localized header texts filled in FrmPlu_Load. They are applied to the first
        /// five grid columns and match the Excel header row.
        /// </summary>
        String[] columnas_plu = null;
        /// <summary>
        /// Taken from the parent in FrmPlu_Load; every message and label text is looked up through
        /// it, so it is null until Load has run.
        /// </summary>
        ResourceManager res_man;
        /// <summary>
        /// Set only in CargarYMostrar. ListaCampos does nothing while it is null, and Load reads
        /// the resource manager from it.
        /// </summary>
        FormularioMDI formPadre;
        /// <summary>
        /// Refreshed from the MDI combo by ListaCampos. Every database call in this class keys on
        /// its Nro_Serie.
        /// </summary>
        Equipo equipoSeleccionado;
        public FrmPlu()
        {
            InitializeComponent();
        }

        public override void CargarYMostrar(FormularioMDI padre)
        {
            // Stored before anything else because the base call, ListaCampos and Load all read
            // formPadre.
            formPadre = padre;
            base.CargarYMostrar(padre);
            
            // Dispose removes this same handler again, so a disposed instance stops reacting to
            // device changes.
            AgregarHandlerCmbEquipoSelected();
            equipoSeleccionado = formPadre.EquipoSeleccionado;
            // Pushes the parent's current device into the combo, so that ListaCampos, which reads
            // the combo's SelectedItem, sees the same device.
            formPadre.cmbEquipoSeleccionado.SelectedItem = equipoSeleccionado;
            ListaCampos();
        }
        private void AgregarHandlerCmbEquipoSelected()
        {
            formPadre.cmbEquipoSeleccionado.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEquiposMDI_SelectedIndexChanged);
        }
        private void ListaCampos()
        {
            bool consulta = true;
            // Without a parent there is no device combo to read, so the list is left untouched.
            if (formPadre == null)
            {
                return;
            }
            try
            {
                // Any failure from here on, such as a null SelectedItem or a database error, is
                // caught below and reported once.
                equipoSeleccionado =(Equipo) formPadre.cmbEquipoSeleccionado.SelectedItem;
                LogicaNombreCampos campoAdapter = new LogicaNombreCampos();

                List<NombreCampos> campos = campoAdapter.LeerCamposBD(equipoSeleccionado.Nro_Serie);

                if (campos.Count > 0)
                {
                    // Fields with a null or empty name are dropped. If every field is unnamed, the
                    // list is bound to an empty list, not null. Binding raises
                    // lsbCampos_DataSourceChanged and, through the selection change, reloads the
                    // grid for the first field.
                    lsbCampos.DataSource = (campos
                                            .Where(c => c.Nombre != null && c.Nombre!= "")
                                            .ToList());
                }
                else
                {
                    lsbCampos.DataSource = null;
                }
            }
            catch(Exception ee)
            {
                consulta = false;
            }
            if (!consulta)
            {
                // The message needs res_man, which is assigned in FrmPlu_Load.
                ValvatroMessageBox.Show(formPadre, res_man.GetString("error_campos_listar"), res_man.GetString("error"));
            }
        }

        private void lsbCampos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CargarCampos runs first so the grid shows the newly selected field. A pending
            // index_campos then moves the selection; the assignment re-enters this handler and
            // reloads the grid for that field. index_campos is reset only afterwards, so it is
            // applied just once.
            CargarCampos();
            if (index_campos > 0 && index_campos < lsbCampos.Items.Count)
            {
                lsbCampos.SelectedIndex = index_campos;
                index_campos = -1;
            }

            // CSV import and export need a selected field, so those buttons follow whether
            // anything is selected.
            if (lsbCampos.SelectedIndex >= 0)
            {
                BotonesCSV(true);
            }
            else {
                BotonesCSV(false);
            }
        }

        private void CargarCampos()
        {
            // With the list unbound there is nothing to load, and every button keeps its current
            // state.
            if (lsbCampos.DataSource == null)
            {
                return;
            }
            List<NombreCampos> nombre_de_campos = (List<NombreCampos>)lsbCampos.DataSource;
            int cantidad_de_campos_disponibles = nombre_de_campos.Count;
            BtnRenombrarCampo.Enabled = true;
            // ListaCampos filters out unnamed fields, so this branch is the usual one. A field
            // with a null name clears the grid instead.
            if (((NombreCampos)lsbCampos.SelectedItem).Nombre != null)
            {
                EstadoBotonesListBox(true);
                PLUAdapter = new LogicaPLU();
                // SelectedValue is the field's Nro_Campo, because the list's ValueMember is set to
                // it.
                List<PLU> lista = PLUAdapter.LeerCodigosDB(Convert.ToInt32(lsbCampos.SelectedValue), equipoSeleccionado.Nro_Serie);
                if (lista.Count > 0)
                {
                    dvgCampos.DataSource = lista;
                    // Clearing the selection fires dvgCampos_SelectionChanged, which disables
                    // modify and delete until the user picks a row.
                    dvgCampos.ClearSelection();
                }
                else
                {
                    // A field with no codes binds null rather than an empty list.
                    // dvgCampos_DataSourceChanged then disables the search controls.
                    dvgCampos.DataSource = null;
                }
            }
            else
            {
                dvgCampos.DataSource = null;
            }
            // Only the last field can be deleted. With 5 fields, index 4 gives 4 + 1 == 5 and
            // enables the button; any other index disables it.
            if (lsbCampos.SelectedIndex + 1 == cantidad_de_campos_disponibles)
            {
                CambiarEstadoBotonEliminar(true);
            }
            else
            {
                CambiarEstadoBotonEliminar(false);
            }
            // A device holds at most 16 fields. At exactly 16 the add-field button is disabled,
            // below that it is enabled.
            if (16 == cantidad_de_campos_disponibles)
            {
                CambiarEstadoBotonAgregar(false);
            }
            else
            {
                CambiarEstadoBotonAgregar(true);
            }

        }
        private void EstadoBotonesListBox(bool estado)
        {
            // Rename and add-PLU are switched on and off together.
            BtnRenombrarCampo.Enabled = estado;
            BtnAgregar.Enabled = estado;
        }

        private void ComboBoxEquiposMDI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The device change closes and disposes this instance, and Dispose unhooks this
            // handler from the combo. A fresh FrmPlu is then opened for the new device, so pending
            // positions and search text are not carried over.
            this.Close();
            this.Dispose();
            FrmPlu plu = new FrmPlu();
            plu.CargarYMostrar(formPadre);
        }

        private void BtnAExcel_Click(object sender, EventArgs e)
        {
            // The dialog opens at the root of the drive holding the current directory, e.g. C:\
            // when the current directory is C:\app\bin. The suggested file name is the device
            // name.
            sfvExcell.InitialDirectory = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory());
            sfvExcell.Title = res_man.GetString("excel_titulo");
            sfvExcell.FileName = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nombre;
            sfvExcell.Filter = res_man.GetString("excel_filtro");
            if (sfvExcell.ShowDialog() != DialogResult.Cancel)
            {
                // The export runs off the UI thread. DoWork reads the chosen path back from
                // sfvExcell.
                excellBG.RunWorkerAsync();
            }
        }
        private void ExcelBG_DoWork(object sender, DoWorkEventArgs e)
        {
            // porcentaje counts sheets; it is not a percentage. It reports 1 for the first field's
            // sheet, 2 for the second, and so on.
            int porcentaje = 1;
            bool ejecutado = true;

            string path = sfvExcell.FileName.ToString();
            try
            {
                int celda = 2;
                PLUAdapter = new LogicaPLU();

                List<PLU> lista = PLUAdapter.CamCods(((FormularioMDI)this.MdiParent).EquipoSeleccionado);
                // The PLUs are grouped by field number. No groups means there is nothing to
                // export, which is handled as a failure.
                if (lista.Distinct().GroupBy(x => x.Nro_Campo).Count() != 0)
                {

                    // An existing file is deleted first, so ExcelPackage starts from an empty
                    // workbook instead of opening the old one.
                    if (File.Exists(path))
                        File.Delete(path);

                    FileInfo file = new FileInfo(path);
                    using (ExcelPackage documento = new ExcelPackage(file))
                    {
                        PLUAdapter = new LogicaPLU();
                        foreach (var campos in lista.Distinct().GroupBy(x => x.Nro_Campo))
                        {
                            // One worksheet per field, named after the Campo of the group's first
                            // PLU. If Add throws, for example on a repeated sheet name, the catch
                            // below ends the export as failed.
                            var hojaCampo = documento.Workbook.Worksheets.Add(campos.FirstOrDefault().Campo.Nombre);

                            //Estilos
                            using ( var TITULOS = hojaCampo.Cells[1, 1, 1, 5])
                            {
                                // Styles the header cells A1:E1, one for each of the five exported
                                // columns.
                                TITULOS.Style.Font.Bold = true;
                                TITULOS.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                TITULOS.Style.Fill.BackgroundColor.SetColor(Color.DarkBlue);
                                TITULOS.Style.Font.Color.SetColor(Color.White);
                            }

                            hojaCampo.Calculate();

                            excellBG.ReportProgress(porcentaje);

                            hojaCampo.DefaultColWidth = 30;
                            hojaCampo.Cells[1, 1].Value = res_man.GetString("plu_codigo");
                            hojaCampo.Cells[1, 2].Value = res_man.GetString("plu_desc1");
                            hojaCampo.Cells[1, 3].Value = res_man.GetString("plu_desc2");
                            hojaCampo.Cells[1, 4].Value = res_man.GetString("plu_cantidad");
                            hojaCampo.Cells[1, 5].Value = res_man.GetString("plu_peso_total");

                            int num_de_campo = campos.Key;

                            // The rows of each field are read again through CodigosPorCampo rather
                            // than taken from the grouped list. They start at row 2 under the
                            // header, so three codes fill rows 2 to 4.
                            foreach (var c in PLUAdapter.CodigosPorCampo(num_de_campo, ((FormularioMDI)this.MdiParent).EquipoSeleccionado))
                            {
                                hojaCampo.Cells[celda, 1].Value = c.Codigo;
                                hojaCampo.Cells[celda, 2].Value = c.Descripcion1;
                                hojaCampo.Cells[celda, 3].Value = c.Descripcion2;
                                hojaCampo.Cells[celda, 4].Value = c.CantidadPesadas;
                                hojaCampo.Cells[celda, 5].Value = c.PesoTotal;
                                celda++;
                            }
                            // The row counter returns to 2 so the next sheet starts right under
                            // its own header.
                            celda = 2;
                            porcentaje++;
                        }
                        documento.SaveAs(file);
                    }
                }
                else
                {
                    ejecutado = false;
                }
            }
            catch(Exception exc)
            {
                ejecutado = false;
            }
            if (!ejecutado)
            {
                // Setting Cancel makes RunWorkerCompleted see Cancelled, so no open prompt
                // follows. The error box goes through Invoke because this code runs on the worker
                // thread.
                e.Cancel = true;
                this.Invoke((MethodInvoker)(() => ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_excel"), res_man.GetString("error"))));
            }
        }

        private void ExcelBG_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Receives the sheet counter that DoWork reports.
            pgbProceso.Value = e.ProgressPercentage;

        }
        //Cuando termina se abre el libro en Excel
        private void ExcelBG_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // Only a successful export offers to open the file. Process.Start on the path
                // opens it with the program associated with its extension.
                if (ValvatroMessageBox.Show(this, res_man.GetString("archivo_abrir"), res_man.GetString("exito"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process.Start(sfvExcell.FileName.ToString());
                }
            }
            // The bar returns to 0 whether the export succeeded or not.
            pgbProceso.Value = pgbProceso.Value =0;
        }

        private void BtnImprimir_Click(object sender, EventArgs e)
        {
            bool consulta = true;
            try
            {
                NombreCampos campoSeleccionado = ((NombreCampos)lsbCampos.SelectedItem);
                LogicaInformes informeAdapter = new LogicaInformes();
                // Builds the report for the selected field and the current device. It is shown as
                // a borderless MDI child docked to fill the parent. Any exception while building
                // or showing it ends in the error_reporte message.
                frmInforme frmInforme = new frmInforme(informeAdapter.ObtenerDocumentoDesdeCampo(campoSeleccionado, equipoSeleccionado))
                {
                    MdiParent = this.MdiParent,
                    FormBorderStyle = FormBorderStyle.None,
                    Size = new Size(this.MdiParent.Size.Width - 5, this.MdiParent.Size.Height - this.MdiParent.Padding.Top - 5)
                };
                frmInforme.Dock = DockStyle.Fill;
                frmInforme.Show();
            }
            catch(Exception exc)
            {
                consulta = false;
            }
            if (!consulta)
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_reporte"), res_man.GetString("error"));
            }
        }

        private void BtnEliminarCampo_Click(object sender, EventArgs e)
        {
            

            if (lsbCampos.SelectedItems.Count > 0)
            {
                LogicaNombreCampos c = new LogicaNombreCampos();
                // The field is read again from the database to put its current name in the
                // confirmation text. First throws if no field with that number exists.
                NombreCampos campo = c.LeerCamposBD(equipoSeleccionado.Nro_Serie).First(nm => nm.Nro_Campo == (short)lsbCampos.SelectedValue);

                if (ValvatroMessageBox.Show(this, res_man.GetString("campo_eliminar_confirmacion") +campo.Nombre, res_man.GetString("advertencia"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    int Puesto_Seleccionado = lsbCampos.SelectedIndex;
                    PLUAdapter = new LogicaPLU();
                    // The field's codes are disabled before the field itself; both calls key on
                    // the field number and the device serial.
                    PLUAdapter.DeshabilitarCodigos(Convert.ToInt32(lsbCampos.SelectedValue), equipoSeleccionado.Nro_Serie);

                    LogicaNombreCampos camposAdapter = new LogicaNombreCampos();
                    camposAdapter.DeshabilitarCampo(Convert.ToInt32(lsbCampos.SelectedValue), equipoSeleccionado.Nro_Serie);

                    // The delete button is only enabled on the last field, so index 0 here means
                    // the only field was removed, and the buttons are set for an empty list.
                    if (lsbCampos.SelectedIndex == 0)
                    {
                        CambiarEstadoBotonEliminar(false);
                        CambiarEstadoBotonAgregar(true);
                        BtnRenombrarCampo.Enabled = false;
                    }
                    ListaCampos();
                    // The pending position is one above the removed field. Removing the field at
                    // position 3 reselects position 2, which is now the last field. Removing
                    // position 1 stores 0, which is never applied.
                    if (Puesto_Seleccionado > 0)
                    {
                        index_campos = Puesto_Seleccionado - 1;
                    }
                    VerificarPosicionCampos();
                }
            }
        }

        private void BtnAgregarCampo_Click(object sender, EventArgs e)
        {
            // A null number tells IngresarCampo to create a new field.
            IngresarCampo(null);

        }

        private void BtnRenombrarCampo_Click(object sender, EventArgs e)
        {
            NombreCampos campoABuscar = new NombreCampos();
            // Rename reuses the add dialog with the existing field. With nothing selected, the
            // database error message is shown instead.
            if (((NombreCampos)lsbCampos.SelectedItem) != null)
            {
                campoABuscar = ((NombreCampos)lsbCampos.SelectedItem);
                IngresarCampo(campoABuscar.Nro_Campo);
            }
            else {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_base_datos"), res_man.GetString("error"));
            }
        }
        private void IngresarCampo(int? _nro_campo)
        {
            NombreCampos campo = null;
            // For a rename, the record is fetched fresh from the database. First throws if that
            // field number no longer exists for the device.
            if (_nro_campo.HasValue)
            {
                LogicaNombreCampos nombreCampoAdapter = new LogicaNombreCampos();
                campo = nombreCampoAdapter.LeerCamposBD(equipoSeleccionado.Nro_Serie).First(nom => nom.Nro_Campo == _nro_campo);
            }
            // The dialog receives this form and res_man, in addition to the field to edit (null
            // for a new one).
            FrmIngresarCampo formulario = new FrmIngresarCampo(campo, this, res_man);
            formulario.CargarYMostrar(formPadre);
        }

        private void FrmPlu_Enter(object sender, EventArgs e)
        {
            // Runs on every activation, so changes made in child forms appear when focus returns
            // here.
            ListaCampos();
            if (importarPlu)
            {
                // The device and window selectors stay locked for the whole import. The import
                // worker unlocks them, or the catch below does if the download fails.
                formPadre.cmbEquipoSeleccionado.Enabled = false;
                formPadre.cmbVentanas.Enabled = false;
                importarPlu = false;
                if (!Usb.Equals(""))
                {
                    // USB import: the folder is parsed as it is, and the false flag keeps the
                    // worker from deleting it afterwards.
                    object[] args = { Usb, false };
                    bgwImportarViaUsb.RunWorkerAsync(argument: args);
                }
                else if (!Com.Equals(""))
                {
                    //Descargar archivos
                    ArchivosModBus.TransferenciaArchivosModbus tam = new ArchivosModBus.TransferenciaArchivosModbus();

                    bool puertoabierto = true;
                    // Opens the Modbus channel with the port, the device baud rate and the serial.
                    // A failure is only recorded, and the listing below still runs.
                    if (!tam.openmb(Com, 
                            equipoSeleccionado.BaudRate,
                            equipoSeleccionado.Nro_Serie))
                    {
                        puertoabierto = false;
                    }
                    else
                    {
                        puertoabierto = true;
                    }

                    try
                    {
                        int esclavo = equipoSeleccionado.Esclavo;
                        string[] listaArchivo = new string[0];

                        // Files are staged in a Temporal folder next to the executable. It is
                        // wiped first, so files from an earlier download cannot be imported again.
                        // The trailing backslash lets later code append file names directly.
                        string directorio = Path.GetDirectoryName(Application.ExecutablePath) + "\\Temporal\\";
                        if(Directory.Exists(directorio))
                            Directory.Delete(directorio, true);

                        Directory.CreateDirectory(directorio);

                        //lista de archivos
                        string numeroSerie = equipoSeleccionado.Nro_Serie.ToString("D8");
                        // The serial is zero-padded to eight digits, so 1234 becomes 00001234, and
                        // each device path ends with a NUL character.
                        string rutaArchivo = string.Format("0:/selnobex/{0}/PLU{1}\0", numeroSerie, "");
                        bool esCarpeta = true;
                        // The listing comes back as newline-separated lines, and the first
                        // space-separated token of each line is taken as the file name. Blank
                        // tokens leave null slots, which are removed before the names are sorted.
                        string lista = tam.listarArchivo(rutaArchivo, esclavo, ref esCarpeta);
                        if (lista.Trim() != "")
                        {
                            var listaPLUEncontrados = lista.Split('\n');
                            listaArchivo = new string[listaPLUEncontrados.Count()];
                            int index_lista_plu = 0;
                            foreach (var string_plu in listaPLUEncontrados)
                            {
                                var plu = string_plu.Split(' ')[0];
                                if(plu!="")
                                    listaArchivo[index_lista_plu] = plu;
                                index_lista_plu++;
                            }
                            listaArchivo =listaArchivo.Where(nom => nom != null).OrderBy(nom => nom).ToArray();
                        }

                        foreach (string nombarch in listaArchivo)
                        {
                            rutaArchivo = string.Format("0:/selnobex/{0}/PLU/{1}\0", numeroSerie, nombarch);
                            // Each file is downloaded whole and written under its own name into
                            // the staging folder. This transfer runs on the UI thread; only the
                            // parsing moves to the worker.
                            byte[] archivo = tam.descargarArchivo(rutaArchivo, esclavo);
                            File.WriteAllBytes(directorio + nombarch, archivo);
                        }
                        tam.closemb();
                        // The true flag makes the worker delete the staging folder once the import
                        // finishes.
                        object[] args = { directorio, true };
                        // These messages warn about an empty listing or a port that did not open.
                        // The import worker is still started in every case.
                        if ((listaArchivo.Count() == 0) & puertoabierto)
                        {
                            ValvatroMessageBox.Show(this, "No se pudo conectar en la balanza verifique los siguientes parametros \n Puerto: " + Com + "\n Esclavo: " + esclavo + "\n Baudrate: " + equipoSeleccionado.BaudRate, res_man.GetString("error"));

                        }
                        else if (!puertoabierto )
                        {
                            ValvatroMessageBox.Show(this, "No se pudo abrir el puerto " + Com);
                        }

                        bgwImportarViaUsb.RunWorkerAsync(argument: args);
                    }
                    catch (Exception)
                    {
                        // A failed download closes the channel and frees the selectors; nothing
                        // is imported.
                        tam.closemb();
                        // The selectors locked above are released here, because no worker was
                        // started to release them.
                        formPadre.cmbEquipoSeleccionado.Enabled = true;
                        formPadre.cmbVentanas.Enabled = true;
                        ValvatroMessageBox.Show(this, res_man.GetString("error_importacion"), res_man.GetString("error"));
                    }
                }
            }
            // Applies any pending field position and PLU code after the re-list above.
            VerificarPosicionCampos();
        }
        private void VerificarPosicionCampos()
        {
            // Same rule as in lsbCampos_SelectedIndexChanged. Changing SelectedIndex reloads the
            // grid for that field before the code search below.
            if (index_campos > 0 && index_campos < lsbCampos.Items.Count)
            {
                lsbCampos.SelectedIndex = index_campos;
                index_campos = -1;
            }

            if (codigo_plu != null)
            {
                foreach (DataGridViewRow row in dvgCampos.Rows)
                {
                    // Matches on the text of the first column, the PLU code. The first matching
                    // row is selected and scrolled to the top of the view.
                    if (row.Cells[0].Value.ToString() == codigo_plu)
                    {
                        row.Selected = true;
                        row.Cells[0].Selected = true;
                        this.codigo_plu = null;
                        dvgCampos.FirstDisplayedScrollingRowIndex = row.Index;
                        break;
                    }
                }
                // Cleared even when no row matched, so an old code is never applied to a later
                // reload.
                codigo_plu = null;
            }
        }
        private void BtnImportar_Click(object sender, EventArgs e)
        {
            // The import form receives this instance along with res_man.
            FrmImportaValvatro formulario = new FrmImportaValvatro(this, res_man);
            formulario.CargarYMostrar(this.formPadre);
        }

        private void BtnExportar_Click(object sender, EventArgs e)
        {
            FrmExportaValvatro formulario = new FrmExportaValvatro(res_man);
            formulario.CargarYMostrar(this.formPadre);
        }

        private void BtnAgregar_Click(object sender, EventArgs e)
        {
            // Remembers the field so the list can return to it later. The null PLU argument means
            // a new code is created.
            index_campos = lsbCampos.SelectedIndex;
            FrmNuevoPlu formulario = new FrmNuevoPlu(((NombreCampos)lsbCampos.SelectedItem).Nro_Campo, null, this, res_man);
            formulario.CargarYMostrar(this.formPadre);
        }

        private void BtnModificar_Click(object sender, EventArgs e)
        {
            if (dvgCampos.SelectedRows.Count > 0)
            {
                index_campos = lsbCampos.SelectedIndex;
                short Campo = ((NombreCampos)lsbCampos.SelectedItem).Nro_Campo;
                // The PLU is read again from the database by the Codigo column of the selected
                // row, not taken from the grid. First throws if the code no longer exists.
                PLU plu = new LogicaPLU().LeerCodigosDB(Campo, equipoSeleccionado.Nro_Serie).First(pl => pl.Codigo == dvgCampos.SelectedRows[0].Cells["Codigo"].Value.ToString());
                FrmNuevoPlu formulario = new FrmNuevoPlu(Campo, plu, this, res_man);
                formulario.CargarYMostrar(this.formPadre);
            }
        }

        private void BtnEliminar_Click(object sender, EventArgs e)
        {
            if (dvgCampos.SelectedRows.Count > 0)
            {
                int index_campo = lsbCampos.SelectedIndex;
                int id_plu_seleccionado = dvgCampos.SelectedRows[0].Index;
                string codigo_plu_proximo = null;
                if (id_plu_seleccionado > 0)
                {
                    // The code in the row above the deleted one becomes the row to reselect.
                    // Deleting row 5 reselects the code of row 4; deleting row 0 leaves nothing to
                    // reselect.
                    codigo_plu_proximo = dvgCampos.Rows[id_plu_seleccionado-1].Cells[0].Value.ToString();
                }
                
                bool consulta = true;
                try
                {
                    string codigo_plu_seleccionado = dvgCampos.SelectedRows[0].Cells["Codigo"].Value.ToString();

                    PLUAdapter = new LogicaPLU();
                    PLUAdapter.EliminarPLU(codigo_plu_seleccionado, ((NombreCampos)lsbCampos.SelectedItem).Nro_Campo, equipoSeleccionado);
                    // Re-listing rebinds the field list, which moves the selection back to the
                    // first field. The saved positions below restore it.
                    ListaCampos();
                }
                catch(Exception exc)
                {
                    consulta = false;
                }
                if (!consulta)
                {
                    ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_plu_eliminar"), res_man.GetString("error"));
                    // On failure only the field position stays pending, to be applied on a later
                    // reload such as the next Enter.
                    index_campos = index_campo;
                }
                else
                {
                    codigo_plu = codigo_plu_proximo;
                    index_campos = index_campo;
                    VerificarPosicionCampos();
                }
            }
        }

        /* * * * * * * * * * * * * * * * * * * * BUSQUEDA  * * * * * * * * * * * * * * * * * * * * */
        private void txtBusqueda_KeyUp_1(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the same search as the search button.
            if(e.KeyCode == Keys.Return)
                filtroGeneral();
        }

        /// <summary>
        /// Empty text reloads the full list instead of searching. cmbBusqueda keeps its items in the
        /// order they were added.
        /// </summary>
        private void filtroGeneral()
        {
            if (txtBusqueda.Text.Trim() == "")
            {//Restablece la lista al ser llamada con un texto de busqueda vacio
                ListaCampos();
                return;
            }
            esBusqueda = true;
            int tipo = -1;
            // Maps the combo index to a search type. Index 0 ("all") gives -1, which FiltrarPor's
            // default branch handles; indexes 1 to 3 pass through unchanged.
            switch (cmbBusqueda.SelectedIndex)
            {
                case 0:
                    tipo = -1;
                    break;
                case 1:
                    tipo = 1;
                    break;
                case 2:
                    tipo = 2;
                    break;
                case 3:
                    tipo = 3;
                    break;
            }
            FiltrarPor(tipo, txtBusqueda.Text.Trim());
        }

        private void FiltrarPor(int Tipo, string Texto)
        {
            bool consulta = true;
            try
            {
                List<PLU> Lista_PLUs;
                LogicaPLU pluAdapter = new LogicaPLU();
                // Searches are limited to the selected field and the device. With no field
                // selected, this line throws and the catch shows the database error.
                short id_campo = ((NombreCampos)lsbCampos.SelectedItem).Nro_Campo;

                switch (Tipo) {
                    case 1:
                        Lista_PLUs = pluAdapter.FiltrarCodigo(equipoSeleccionado, id_campo, Texto);

                        filtrarDataSourcePorList(Lista_PLUs);
                        break;
                    case 2:
                        Lista_PLUs = pluAdapter.FiltrarDescripcion1(equipoSeleccionado, id_campo, Texto);

                        filtrarDataSourcePorList(Lista_PLUs);
                        break;
                    case 3:
                        Lista_PLUs = pluAdapter.FiltrarDescripcion2(equipoSeleccionado, id_campo, Texto);

                        filtrarDataSourcePorList(Lista_PLUs);
                        break;
                    default:
                        // The default branch merges the three searches, then removes duplicates by
                        // grouping on the seven listed properties, keeping the first of each
                        // group. Anonymous types compare by value, so a PLU whose code and first
                        // description both match appears only once.
                        Lista_PLUs = pluAdapter.FiltrarCodigo(equipoSeleccionado, id_campo, Texto);
                        Lista_PLUs.AddRange(pluAdapter.FiltrarDescripcion1(equipoSeleccionado, id_campo, Texto));
                        Lista_PLUs.AddRange(pluAdapter.FiltrarDescripcion2(equipoSeleccionado, id_campo, Texto));
                        Lista_PLUs = Lista_PLUs
                        .GroupBy(e => new
                        {
                            e.Nro_Campo,
                            e.Nro_Serie,
                            e.CantidadPesadas,
                            e.Codigo,
                            e.Descripcion1,
                            e.Descripcion2,
                            e.PesoTotal
                        })
                        .Select(g => g.First())
                        .ToList();
                        filtrarDataSourcePorList(Lista_PLUs);
                        break;
                }
            }
            catch(Exception exc)
            {
                consulta = false;
            }
            if (!consulta)
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_base_datos"), res_man.GetString("error"));
            }
            
        }
        private void filtrarDataSourcePorList(List<PLU> Filtro)
        {
            // An empty result binds an empty list rather than null. DataSourceChanged then keeps
            // the search controls enabled, so the user can search again or clear the text.
            if(Filtro.Count == 0)
            {
                dvgCampos.DataSource = new List<PLU>();
                return;
            }
            dvgCampos.DataSource = Filtro;
            dvgCampos.ClearSelection();
        }
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            filtroGeneral();
        }
        private void dvgCampos_SelectionChanged(object sender, EventArgs e)
        {
            // Modify and delete act on the selected row, so they are enabled only while one is
            // selected.
            if(dvgCampos.SelectedRows.Count == 0)
            {
                botonesGrid(false);
                return;
            }
            botonesGrid(true);
        }
        private void botonesGrid(bool estado)
        {
            BtnModificar.Enabled = estado;
            BtnEliminar.Enabled = estado;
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

        private void dvgCampos_DataSourceChanged(object sender, EventArgs e)
        {
            // The search controls stay enabled whenever something is bound; only a null source
            // disables them. Each rebind hides the last three generated columns and relabels the
            // first five from columnas_plu. With 8 columns, for example, indices 5 to 7 are
            // hidden.
            if (dvgCampos.DataSource != null || esBusqueda)
            {
                CambiarEstadoBotonesBusqueda(true);
                esBusqueda = false;
                for (int i = dvgCampos.ColumnCount -3; i < dvgCampos.ColumnCount; i++)
                {
                    dvgCampos.Columns[i].Visible = false;
                }

                for (int i = 0; i < columnas_plu.Length; i++)
                {
                    dvgCampos.Columns[i].HeaderText = columnas_plu[i];
                }
                return;
            }
            CambiarEstadoBotonesBusqueda(false);
        }

        private void CambiarEstadoBotonEliminar(bool estado)
        {
            BtnEliminarCampo.Enabled = estado;
        }
        private void CambiarEstadoBotonAgregar(bool estado)
        {
            BtnAgregarCampo.Enabled = estado;
        }

        private void lsbCampos_DataSourceChanged(object sender, EventArgs e)
        {
            // Rename is available only when at least one field exists; otherwise the grid is
            // cleared as well.
            List<NombreCampos> lc = (List<NombreCampos>)lsbCampos.DataSource;
            //Si hay campos creados habilita el boton
            if (lc != null && lc.Count > 0)
            {
                BtnRenombrarCampo.Enabled = true;
            }
            else
            {
                BtnRenombrarCampo.Enabled = false;
                dvgCampos.DataSource = null;
            }
            //si no hay 16 campos creados habilita el boton de agregar
            if (lc == null || lc.Count != 16)
            {
                BtnAgregarCampo.Enabled = true;
            }
            else
            {
                BtnAgregarCampo.Enabled = false;
            }
        }



        private void bgwImportar_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is an object array holding the folder and a flag telling whether to
            // delete that folder afterwards.
            string dircompleta = (string)((object[])e.Argument)[0];
            try
            {
                ImportarPLUsDesdeCarpeta(sender, dircompleta);
                // ImportarPLUsDesdeCarpeta calls CancelAsync when a step fails. That sets
                // CancellationPending, which becomes Cancelled for RunWorkerCompleted.
                if (bgwImportarViaUsb.CancellationPending)
                {
                    e.Cancel = true;
                }
                // The folder is removed only when the flag is true, which is the case for the
                // Modbus staging folder.
                if ((bool)((object[])e.Argument)[1])
                {
                    if (Directory.Exists(dircompleta))
                    {
                        Directory.Delete(dircompleta, true);
                    }
                }

                // Releases the selectors locked in FrmPlu_Enter. It goes through Invoke because
                // this runs on the worker thread.
                this.Invoke(new Action(() =>
                {
                    this.formPadre.cmbEquipoSeleccionado.Enabled = true;
                }));

                this.Invoke(new Action(() =>
                {
                    this.formPadre.cmbVentanas.Enabled = true;
                }));

            }
            catch (Exception exc)
            {
                this.Invoke(new Action(() =>
                {
                    this.formPadre.cmbEquipoSeleccionado.Enabled = true;
                }));

                this.Invoke(new Action(() =>
                {
                    this.formPadre.cmbVentanas.Enabled = true;
                }));


                // On an exception the selectors are released in the same way, the bar is reset,
                // and the run is marked cancelled.
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
                e.Cancel = true;
            }
        }
        private void ImportarPLUsDesdeCarpeta(object sender,string dircompleta)
        {
            // Three steps with fixed progress marks at 40, 70 and 100; each failing step reports 0
            // and requests cancellation. dircompleta must end with a separator, because NOMCOD.BIN
            // is appended to it directly.
            int Campos = 0;
            LogicaPLU adaptador = new LogicaPLU();

            Invoke((MethodInvoker)delegate {
                pgbProceso.Visible = true;
            });
            
            
            // Returns the field count used to read the PLU files, or -1 on failure.
            Campos = HelperPlu.LeeArchivoNOMCOD(dircompleta + "NOMCOD.BIN", equipoSeleccionado.Nro_Serie, sender as BackgroundWorker);
            if (Campos == -1)
            {
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
                return;
            }
            bgwImportarViaUsb.ReportProgress(40);
            // Keeps only files whose name starts with PLU and ends in .bin, without regard to
            // case, so plu01.BIN qualifies.
            String[] Ruta = Directory.GetFiles(dircompleta).Where(f => Path.GetFileName(f).StartsWith("PLU", StringComparison.OrdinalIgnoreCase) && f.EndsWith(".bin", StringComparison.OrdinalIgnoreCase)).ToArray();

            if (Ruta.Count()==0)
            {
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
                return;
            }

            bgwImportarViaUsb.ReportProgress(70);
            // When this fails, the run still falls through to report 100, which ProgressChanged
            // turns into a bar value of 0.
            if (!HelperPlu.LeeArchivoPLU(Ruta,Campos, equipoSeleccionado.Nro_Serie, sender as BackgroundWorker))
            {
                bgwImportarViaUsb.ReportProgress(0);
                bgwImportarViaUsb.CancelAsync();
            }

            bgwImportarViaUsb.ReportProgress(100);
        }
        private void bgwImportar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Invoke(new Action(()=> 
            {
                // Re-lists the fields so imported data shows up, then reports a failure if the run
                // was cancelled, and finally hides the bar.
                ListaCampos();
            }));
            if (e.Cancelled)
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_importacion"),res_man.GetString("error"));
            }
            this.Invoke(new Action(() =>
            {
                pgbProceso.Visible = false;
            }));
        }

        private void bgwImportar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A report of 100 counts as finished: the bar goes back to 0 instead of staying full.
            if (e.ProgressPercentage < 100)
            {
                this.Invoke(new Action(() =>
                {
                    pgbProceso.Value = e.ProgressPercentage;
                }));
            }
            else {
                this.Invoke(new Action(() =>
                {
                    pgbProceso.Value = 0;
                }));
            }
        }
        private void ExportarCSV()
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog(this) == DialogResult.OK)
            {
                string carpeta_seleccionada = folder.SelectedPath;

                List<PLU> plus = PLUAdapter.LeerCodigosDB(Convert.ToInt32(lsbCampos.SelectedValue), equipoSeleccionado.Nro_Serie);
                string nombre_csv = ((NombreCampos)lsbCampos.SelectedItem).Nombre;
                // The file is written into the chosen folder as plu-<serial>-<field name>.csv,
                // comma separated. Serial 1234 with field Frutas gives plu-1234-Frutas.csv,
                // without the zero padding used in the Modbus paths.
                HelperPlu.exportarPLUxCSV(plus, ',', carpeta_seleccionada + "\\plu-" + equipoSeleccionado.Nro_Serie + "-" + nombre_csv + ".csv");
            }
        }

        private void ImportarCSV()
        {
            try
            {
                OpenFileDialog folder = new OpenFileDialog();
                if (folder.ShowDialog(this) == DialogResult.OK)
                {
                    string carpeta_seleccionada = folder.FileName;
                    int nro_serie = equipoSeleccionado.Nro_Serie;
                    short nro_campo = ((NombreCampos)lsbCampos.SelectedItem).Nro_Campo;

                    // The dialog picks a single file. Each parsed row is tagged with the current
                    // device serial and the selected field number before it is saved.
                    List<PLU> codigos = HelperPlu.importarPLUxCSV(',', carpeta_seleccionada, nro_serie, nro_campo);

                    PLUAdapter.GuardarCodigo(codigos);
                }
            }
            catch(Exception ee)
            {
                 // Any failure, including a parse error or no selected field, ends in this one
                 // message.
                 ValvatroMessageBox.Show(this, res_man.GetString("error_csv_importar"), res_man.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExportarCSV_Click(object sender, EventArgs e)
        {
            ExportarCSV();
        }

        private void btnImportarCSV_Click(object sender, EventArgs e)
        {
            ImportarCSV();
            // The grid is reloaded after the import so new codes appear; this also happens when
            // the dialog was cancelled.
            CargarCampos();
        }

        private void bgwImportarViaSerie_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }



        private void FrmPlu_Load(object sender, EventArgs e)
        {
            // Needs formPadre, so CargarYMostrar must have run before the form loads.
            res_man = this.formPadre.Res_man;
        
            // The header order matches the Excel header row and the first five bound grid columns.
            columnas_plu=new String[] { res_man.GetString("plu_codigo"), res_man.GetString("plu_desc1"), res_man.GetString("plu_desc2"), res_man.GetString("plu_cantidad"), res_man.GetString("plu_peso_total") };
            // The item order must match the switch in filtroGeneral: 0 all, 1 code, 2 first
            // description, 3 second description.
            cmbBusqueda.Items.Add(res_man.GetString("plu_busqueda_todos"));
            cmbBusqueda.Items.Add(res_man.GetString("plu_codigo"));
            cmbBusqueda.Items.Add(res_man.GetString("plu_desc1"));
            cmbBusqueda.Items.Add(res_man.GetString("plu_desc2"));
            cmbBusqueda.SelectedIndex = 0;

            BtnAgregarCampo.Text = res_man.GetString("campo_crear");
            BtnEliminarCampo.Text = res_man.GetString("campo_eliminar");
            BtnRenombrarCampo.Text = res_man.GetString("campo_renombrar");
            BtnImprimir.Text = res_man.GetString("exportar_reporte");
            btnExportarCSV.Text = res_man.GetString("exportar_csv");
            btnImportarCSV.Text = res_man.GetString("importar_csv");
            BtnAExcel.Text = res_man.GetString("exportar_excel");
            BtnExportar.Text = res_man.GetString("valvatro_subir");
            BtnImportar.Text = res_man.GetString("valvatro_bajar");
        }
    }

}
