/*
 * Lets the user tick devices in a grid and downloads data from each ticked device in parallel,
 * with one progress control per device in the left panel. Load binds the devices and builds a
 * progress control for each ticked row. ImportarAudit then queues, for each ticked device, a
 * thread-pool loop that retries its connection every 60 seconds and, once the connection opens,
 * starts that device's BackgroundWorker on the UI thread. The device name is the shared key: it
 * names the worker in bgws, the progress control in flpProgreso and the argument each worker
 * receives. hmds and cancelButtonActivated are shared between threads under locker, and CancelHilo
 * stops every worker and re-enables the controls that a run disables.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using Lego.CapaDatos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using System.Resources;

namespace Lego.CapaInterfaz
{
    public partial class FrmDescargas : FormHeredableConVista
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// Guards hmds and cancelButtonActivated, which the connect loops, the workers and the UI
        /// thread all touch.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Static, so the count carries on across runs and across instances of the form; it only
        /// feeds the log.
        /// </summary>
        private static short bgwCounter = 0;

        /// <summary>
        /// Every device read at load, including those left out of the grid; workers look devices up
        /// here by name.
        /// </summary>
        List<Equipo> _equipos;
        /// <summary>
        /// One worker per device of the current run, keyed by device name; finished workers stay in
        /// it until CancelHilo clears it or ImportarAudit replaces it.
        /// </summary>
        Dictionary<string, BackgroundWorker> bgws;

        /// <summary>
        /// Connections that opened, added by ImportarSerie under locker; workers find theirs by
        /// serial number.
        /// </summary>
        private List<HelperModBus> hmds;
        private ResourceManager _resourceMan;

        private LogicaEquipos _equiposAdapter;
        /// <summary>
        /// Stop requests not yet used up: CancelHilo adds one per worker, each successful connect
        /// takes one, and a still-failing connect loop takes one to quit. Example: A connects (0 →
        /// -1) while B keeps failing; Stop on both gives -1 + 2 = 1, and B's loop takes it back to
        /// 0 and returns.
        /// </summary>
        private int cancelButtonActivated;
        private FormularioMDI _formPadre;

        /// <summary>
        /// Port of the first device ticked by hand; only CargarUC reads or writes it.
        /// </summary>
        private string puerto = "";

        public FrmDescargas()
        {
            InitializeComponent();
            this.Load += FrmDescargas_Load;
            _equipos = new List<Equipo>();
            _equiposAdapter = new LogicaEquipos();
            // Only the designer's five columns show, bound to Equipo properties by their
            // DataPropertyName.
            dgvEquipos.AutoGenerateColumns = false;
        }

        private void FrmDescargas_Load(object sender, EventArgs e)
        {
            // The form must be an MDI child of a FormularioMDI: the texts come from its resource
            // manager, and a run drives its device selector and window list.
            _formPadre = (FormularioMDI)this.MdiParent;
            _resourceMan = _formPadre.Res_man;

            _equipos.AddRange(_equiposAdapter.ConsultarEquipos());
            // Devices with Esclavo -1 stay in _equipos but get no row, so they can never be ticked
            // or downloaded.
            dgvEquipos.DataSource = _equipos.Where(x => x.Esclavo != -1).ToList();

            BtnCancelaImportacion.Text = _resourceMan.GetString("detener_importacion");
            btnImportarAudit.Text = _resourceMan.GetString("importar_auditorias");
            // Run once the binding is done: Mono raises DataBindingComplete inside the DataSource
            // assignment, before there is a current cell.
            DgvEquipos_DataBindingComplete(dgvEquipos, null);
        }

        /// <summary>
        /// CargarUC tests the grid's current cell, not the row it is given, so a row gets a
        /// progress control only if that current cell is a checkbox this loop has already ticked.
        /// </summary>
        private void DgvEquipos_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in dgvEquipos.Rows)
            {
                ((DataGridViewCheckBoxCell)row.Cells[0]).Value = true;
                Equipo equi = (Equipo)row.DataBoundItem;
                CargarUC(equi);
            }
        }

        private void FrmDescargas_Shown(object sender, EventArgs e)
        {
            string autoImport = ConfigurationManager.AppSettings["DescargaAutomatica"];
            // A non-numeric IntervaloDescarga makes Convert.ToInt32 throw before the auto-download
            // check; a missing key gives 0.
            int tiempoEspera = Convert.ToInt32(ConfigurationManager.AppSettings["IntervaloDescarga"]);

            // Only the exact string "1" starts a download unprompted; Shown comes after Load, so
            // the rows and progress controls already exist.
            if (autoImport == "1")
            {
                ImportarAudit();
            }
        }

        private void btnImportarAudit_Click(object sender, EventArgs e)
        {
            ImportarAudit();            
        }

        /// <summary>
        /// Starts a run over every row whose box is ticked, building for each device a worker, a
        /// connection helper and a queued connect loop; the worker itself is started later by
        /// ImportarSerie.
        /// </summary>
        private void ImportarAudit()
        {
            // Each run starts with fresh maps, so the workers of an earlier run are stopped first.
            if (bgws != null) CancelHilo();
            bgws = new Dictionary<string, BackgroundWorker>();
            // hmds is replaced too, but connect loops still running from an earlier run keep the
            // old list they were given.
            hmds = new List<HelperModBus>();

            log.Info(@" ");
            log.Info(@" ");
            log.Info(@" # (-2) - Se presiona el boton Bajar auditorias");
            log.Info(@" ");
            log.Info(@" ");

            foreach (DataGridViewRow row in dgvEquipos.Rows)
            {
                // The edited value: under Mono a box just ticked is not committed yet.
                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[0]).EditedFormattedValue))
                {
                    // Locks the ticks for the whole run; CargarUC also does nothing while the grid
                    // is read-only, so the progress controls stay as they are.
                    dgvEquipos.ReadOnly = true;
                    Equipo equipo = (Equipo)row.DataBoundItem;
                    // Through the main window's selector, so the working device and the selector
                    // stay in step.
                    _formPadre.cmbEquipoSeleccionado.SelectedItem = _formPadre.cmbEquipoSeleccionado.Items.Cast<Equipo>().First(x => x.Nro_Serie == equipo.Nro_Serie);

                    BackgroundWorker bgw = new BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.WorkerSupportsCancellation = true;
                    
                    bgw.DoWork += Bgw_DoWork;
                    bgw.ProgressChanged += Bgw_ProgressChanged;
                    bgw.RunWorkerCompleted += Bgw_RunWorkerCompleted;

                    // Two ticked devices with the same name make bgws.Add throw.
                    string tagBgw = equipo.Nombre;

                    bgws.Add(tagBgw, bgw);

                    // Each device gets its own helper; ImportarSerie opens it and adds it to hmds.
                    HelperModBus hmd = new HelperModBus();
                    hmd.SerialNumber = equipo.Nro_Serie;

                    // The counter is raised twice per device, so the logged numbers on a first run
                    // are 1, 3, 5.
                    bgwCounter++;
                    log.Info(@" ");
                    log.Info(@" # (-2) - Se crea hilo numero: " + bgwCounter.ToString() + " para el equipo: " + equipo.Nro_Serie.ToString());
                    log.Info(@" ");
                    // The connect loop runs off the UI thread because it blocks in 60-second
                    // sleeps; bgw, hmd, equipo and tagBgw are declared inside the loop body, so
                    // each queued item captures its own.
                    ThreadPool.QueueUserWorkItem(hilo =>
                    {
                        ImportarSerie(bgw, hmd, hmds, equipo, tagBgw);
                    });
                    bgwCounter++;


                    // These are set inside the loop, so they change only when at least one row is
                    // ticked.
                    BtnCancelaImportacion.Visible = true;
                    btnImportarAudit.Enabled = false;
                    _formPadre.cmbVentanas.Enabled = false;
                }
            }
        }

        private void BtnCancelaImportacion_Click(object sender, EventArgs e)
        {
            log.Info(@" ");
            log.Info(@" ");
            log.Info(@" # (100) - Se presiona el boton Detener");
            log.Info(@" ");
            log.Info(@" ");
            CancelHilo();
        }

        /// <summary>
        /// CancelAsync only sets a flag: a worker in the download loop leaves it at its next check
        /// and closes its connection, and a worker not yet started is skipped by ImportarSerie
        /// because the map no longer holds it.
        /// </summary>
        private void CancelHilo(bool? reinit = false)
        {
            foreach (BackgroundWorker bg in bgws.Values)
            {
                if (bg.IsBusy)
                {
                    bg.CancelAsync();
                }
                bg.Dispose();

                log.Info(@" ");
                log.Info(@" # (100) - Se cancela un hilo");
                log.Info(@" ");
                // One stop request per worker, whether it is connected or still connecting; see
                // cancelButtonActivated.
                lock (locker) cancelButtonActivated++;
            }
            // Clearing the map tells pending connect loops to close their connection instead of
            // starting the worker.
            bgws.Clear();

            dgvEquipos.ReadOnly = false;            
            BtnCancelaImportacion.Visible = false;
            btnImportarAudit.Enabled = true;
            _formPadre.cmbVentanas.Enabled = true;
        }

        /// <summary>
        /// Loops until the connection opens. Each attempt, even a successful one, is followed by a
        /// 60-second sleep, and a failing loop sees a stop request only after that sleep, so Stop
        /// can take up to a minute to end it.
        /// </summary>
        private void ImportarSerie(object parameter, HelperModBus conex, List<HelperModBus> conexList, Equipo equi, string tagBgw)
        {
            bool conecto = false;
            while (!conecto)
            {
                if (conex.OpenConexion(equi.Puerto, equi.BaudRate, equi.Nro_Serie))
                {
                    log.Info("# (-1) - Tag: " + tagBgw + " - Nro. Serie: " + equi.Nro_Serie.ToString() + " - Puerto/IP: " + equi.Puerto + " - baudrate/Puerto: " + equi.BaudRate.ToString() + " -> ABIERTO");
                    lock (locker)
                    {
                        // Under locker because workers of other devices search this list at the
                        // same time.
                        conexList.Add(conex);
                    }

                    BackgroundWorker bgw = (BackgroundWorker)parameter;
                    // The worker is started on the UI thread, so ProgressChanged and
                    // RunWorkerCompleted are raised there too, in turn with the Stop button. The
                    // key passed here is the device name, which Bgw_DoWork uses to find the device
                    // and its progress control. A worker stopped or left by a later run is not
                    // started, and its connection is closed.
                    this.Invoke((MethodInvoker)(() => { if (!bgws.ContainsValue(bgw)) conex.Closeconexion(); else if (!bgw.IsBusy) bgw.RunWorkerAsync(tagBgw); }));
                    conecto = true;
                    lock (locker) cancelButtonActivated--;
                }
                else
                {
                    log.Info("# (-1) - Tag: " + tagBgw + " - Nro. Serie: " + equi.Nro_Serie.ToString() + " - Puerto/IP: " + equi.Puerto + " - baudrate/Puerto: " + equi.BaudRate.ToString() + " -> NO SE PUEDE CONECTAR");
                }
                Thread.Sleep(60000);
                // A failing loop quits only when a stop request is left over, and it takes one, so
                // each request ends at most one loop.
                lock (locker) if (!conecto && cancelButtonActivated > 0) { cancelButtonActivated--; return; }
            }
        }

        /// <summary>
        /// Runs on a pool thread with the device name as its argument. A worker cancelled before it
        /// begins closes its connection and marks itself cancelled. Otherwise it downloads, closes
        /// the connection and hands a ResultDescarga to Bgw_RunWorkerCompleted.
        /// </summary>
        private void Bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker bg = (BackgroundWorker)sender;
                if (bg.CancellationPending)
                {
                    e.Cancel = true;
                    // Name to serial via _equipos, then serial to connection via hmds; the
                    // null-conditional skips the close when no connection was recorded.
                    lock (locker) hmds.Find(x => x.SerialNumber == _equipos.Find(q => q.Nombre == e.Argument.ToString()).Nro_Serie)?.Closeconexion();
                }
                else
                {
                    HelperDescarga hd = new HelperDescarga() { Estado = HelperDescarga.estados_carga.desconectado, Nombre = e.Argument.ToString() };
                    ResultDescarga ret = new ResultDescarga();
                    ret.Estado = false;

                    // ProgressChanged uses hd.Nombre to find the progress control this update is
                    // for.
                    bg.ReportProgress(0, hd);

                    var serie = _equipos.Find(x => x.Nombre.ToString() == e.Argument.ToString()).Nro_Serie;
                    Importacion imp = new Importacion(this._formPadre);
                    lock (locker) imp.Hmd = hmds.Find(x => x.SerialNumber == serie);
                    // Null when hmds holds no connection for this serial, as when a later run has
                    // replaced the list; the result then stays false.
                    if (imp.Hmd != null)
                    {
                        // Retries with no limit until ImportarViaSerie returns true or the worker
                        // is cancelled; the connection is closed after that, or on an exception.
                        try
                        {
                            // If stopped mid-download the loop just ends with Estado false;
                            // e.Cancel stays unset, so the result reaches RunWorkerCompleted like
                            // a normal finish.
                            while (!ret.Estado && !bg.CancellationPending)
                            {
                                ret.Estado = imp.ImportarViaSerie(bg,
                                                               hd,
                                                               _equipos.Find(x => x.Nombre == hd.Nombre));
                                if (!ret.Estado)
                                {
                                    log.Info("# (-1) - Nro. Serie: " + serie.ToString() + " -> ImportarViaSerie termino su ejecucion devolviendo false (ocurrio una excepcion). Se vuelve a ejecutar");
                                }
                            }
                        }
                        finally
                        {
                            imp.Hmd.Closeconexion();
                        }
                    }
                    else
                    {
                        ret.Estado = false;
                    }

                    ret.Nombre = e.Argument.ToString();

                    // Ends in the desconectado state again, which hides the progress bar.
                    hd.Estado = HelperDescarga.estados_carga.desconectado;

                    bg.ReportProgress(0, hd);

                    e.Result = ret;
                }
                
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                // Any other exception stops the whole run, not just this device, and leaves
                // e.Result null; Invoke runs CancelHilo on the UI thread that owns the controls.
                this.Invoke((MethodInvoker)(() => CancelHilo(true)));
            }
        }

        /// <summary>
        /// Runs on the UI thread, because the worker was started there through Invoke, so the
        /// Invoke calls below run at once.
        /// </summary>
        private void Bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Updates from a worker asked to stop, or that arrive after the form is disposed,
                // are dropped.
                if (!this.IsDisposed && !((BackgroundWorker)sender).CancellationPending)
                {
                    
                    HelperDescarga hd = (HelperDescarga)e.UserState;

                    Control[] controles = flpProgreso.Controls.Find(hd.Nombre, false);

                    // Throws if no control has this name; the outer catch then stops the run.
                    UserControlProgreso uc = (UserControlProgreso)controles[0];

                    string dms;
                    // ProgressBar.Value throws for a percentage outside the bar's range, which
                    // also ends in the outer catch.
                    uc.pgbImporta.Value = e.ProgressPercentage;
                    switch (hd.Estado)
                    {
                        case HelperDescarga.estados_carga.desconectado:
                            dms = _resourceMan.GetString("string_desconectado");

                            this.Invoke(new Action(() => { uc.pgbImporta.Visible = false; }));
                            this.Invoke(new Action(() => { BtnCancelaImportacion.Visible = true; }));
                            this.Invoke(new Action(() => { btnImportarAudit.Enabled = false; }));
                            this.Invoke(new Action(() => { ((FormularioMDI)this.MdiParent).cmbVentanas.Enabled = false; }));

                            break;
                        case HelperDescarga.estados_carga.descargando:
                            dms = _resourceMan.GetString("string_descargando");

                            this.Invoke(new Action(() => { uc.pgbImporta.Visible = true; }));
                            this.Invoke(new Action(() => { BtnCancelaImportacion.Visible = true; }));
                            this.Invoke(new Action(() => { btnImportarAudit.Enabled = false; }));
                            this.Invoke(new Action(() => { ((FormularioMDI)this.MdiParent).cmbVentanas.Enabled = false; }));

                            break;
                        case HelperDescarga.estados_carga.descargaCompleta:
                            dms = _resourceMan.GetString("string_descargaCompleta");
                            try
                            {
                                uc.pgbImporta.Visible = false;
                                BtnCancelaImportacion.Visible = true;
                                btnImportarAudit.Enabled = false;
                                _formPadre.cmbVentanas.Enabled = false;
                            }
                            catch (Exception ex)
                            {
                                log.Error(ex.Message);
                                // If setting these fails, the run is stopped and the window list
                                // is enabled again.
                                CancelHilo(false);
                                uc.pgbImporta.Visible = false;
                                BtnCancelaImportacion.Visible = true;
                                btnImportarAudit.Enabled = false;
                                _formPadre.cmbVentanas.Enabled = true;
                            }

                            break;
                        // Any other state shows the error text and leaves visibility unchanged.
                        default:
                            dms = _resourceMan.GetString("estado_error");
                            break;
                    }

                    uc.lblEstadoEquipo.Text = dms;
                }
                
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                // A failed update stops every worker.
                CancelHilo(true);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each finished worker: it resets that worker's progress control
        /// and, once no worker is busy, gives control back to the user.
        /// </summary>
        private void Bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                var cmb = _formPadre.cmbVentanas;
                // Reading e.Result throws when the worker marked itself cancelled; after DoWork's
                // own catch it is null, so ret.Nombre throws when there are progress controls.
                // Either way the catch calls CancelHilo.
                ResultDescarga ret = (ResultDescarga)e.Result;
                UserControlProgreso ctrl = new UserControlProgreso();
                // With no progress controls, a new control that is never shown takes the reset.
                if (flpProgreso.Controls.Count > 0)
                {
                    ctrl = (UserControlProgreso)flpProgreso.Controls.Find(ret.Nombre, false)[0];
                }
                ctrl.lblEstadoEquipo.Text = string.Empty;
                finControlProgreso(ctrl);

                // Workers still waiting in ImportarSerie for a connection have not started, so
                // they count as idle here too.
                var uwf = bgws.ToList().FindAll(x => x.Value.IsBusy);
                if (uwf.Count == 0)
                {
                    BtnCancelaImportacion.Visible = false;
                    btnImportarAudit.Enabled = true;
                    _formPadre.cmbVentanas.Enabled = true;
                    dgvEquipos.ReadOnly = false;
                }

                ((BackgroundWorker)sender).DoWork -= Bgw_DoWork;
                ((BackgroundWorker)sender).ProgressChanged -= Bgw_ProgressChanged;
                ((BackgroundWorker)sender).RunWorkerCompleted -= Bgw_RunWorkerCompleted;
                ((BackgroundWorker)sender).Dispose();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                CancelHilo(true);
            }
        }

        /// <summary>
        /// Any content click goes through CargarUC, which acts only when the current cell is a
        /// checkbox; CurrentRow is the clicked row.
        /// </summary>
        private void dgvEquipos_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Equipo equipo = (Equipo)dgvEquipos.CurrentRow.DataBoundItem;
            this.CargarUC(equipo);
        }

        /// <summary>
        /// Commits a checkbox change right away so FormattedValue reflects the new tick when
        /// CellContentClick runs (on Windows; Mono raises CellContentClick first, so CargarUC reads
        /// the edited value).
        /// </summary>
        private void dgvEquipos_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvEquipos.IsCurrentCellDirty)
            {
                dgvEquipos.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Adds a progress control named after the device when the current checkbox is ticked and
        /// removes it when unticked; does nothing during a run, while the grid is read-only.
        /// </summary>
        private void CargarUC(Equipo equipo)
        {
            if (!dgvEquipos.ReadOnly)
            {
                if (dgvEquipos.RowCount > 0 && dgvEquipos.CurrentCell is DataGridViewCheckBoxCell)
                {
                    // The edited value, so a new tick counts even before it is committed.
                    if (Convert.ToBoolean(((DataGridViewCheckBoxCell)dgvEquipos.CurrentCell).EditedFormattedValue))
                    {
                        // Both branches build the same control; the first one also records the
                        // device's port.
                        if (puerto == "")
                        {
                            puerto = equipo.Puerto;                            
                            UserControlProgreso uc = new UserControlProgreso();
                            uc.Name = equipo.Nombre;
                            uc.lblNombreEquipo.Text = equipo.Nombre;
                            uc.lblEstadoEquipo.Text = _resourceMan.GetString("estado_no_sincronizado");
                            uc.pgbImporta.Visible = false;
                            flpProgreso.Controls.Add(uc);
                        }
                        else
                        {
                            UserControlProgreso uc = new UserControlProgreso();
                            uc.Name = equipo.Nombre;
                            uc.lblNombreEquipo.Text = equipo.Nombre;
                            uc.lblEstadoEquipo.Text = _resourceMan.GetString("estado_no_sincronizado");
                            uc.pgbImporta.Visible = false;
                            flpProgreso.Controls.Add(uc);
                        }
                    }
                    else
                    {
                        // Stops at the first ticked row, so puerto is cleared whenever row 0 is
                        // unticked: with row 0 unticked and row 1 ticked, it is cleared on row 0
                        // and the loop breaks on row 1.
                        foreach (DataGridViewRow row in dgvEquipos.Rows)
                        {
                            if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[0]).Value)) break;
                            puerto = "";
                        }

                        // RemoveByKey does nothing if no control has that name.
                        flpProgreso.Controls.RemoveByKey(equipo.Nombre);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a progress control to its idle look: bar at 0 and hidden, with the
        /// not-synchronised text.
        /// </summary>
        private void finControlProgreso(UserControlProgreso ctrl)
        {
            ctrl.pgbImporta.Value = 0;
            ctrl.pgbImporta.Visible = false;
            ctrl.lblEstadoEquipo.Text = _resourceMan.GetString("estado_no_sincronizado");
        }

        private void NotifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Stops everything, then starts a new run over the rows ticked at that moment;
        /// ImportarAudit's own CancelHilo call then meets an empty map and only resets the
        /// controls.
        /// </summary>
        private void ReInitDownload(object sender, EventArgs e)
        {
            //llamar a cancel y bajar audit
            CancelHilo(false);
            btnImportarAudit_Click(sender, e);
        }
    }
}
