/*
 * Lists the weighing tickets stored for the device chosen in the main window, by ticket range or
 * by dates, and shows the chosen ticket's fields and axles below the list. Importing goes through
 * FrmImportaAuditorias, which fills the public Usb and Com fields. When that form closes, Importar
 * reads either a folder of .bin files or the device over its serial link on a BackgroundWorker,
 * through Trabajar, which stores the completion callback in alTerminar. The Excel export also uses
 * that worker, while CSV and the report are built on the UI thread. Changing the device in the
 * main window resets the range and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// The weighing audits (tickets) of the selected device: filtered by ticket range or by dates,
    /// with the fields and axles of the selected ticket; imported from a USB stick or from the
    /// device's port; exported to Excel or CSV and printed.
    /// </summary>
    public class FrmAuditorias : FormHeredableConVista
    {
        /// <summary>
        /// Where FrmImportaAuditorias says to import from: the weighing folder of a USB stick, or
        /// the device's port with its baud rate and slave.
        /// </summary>
        public string Usb = "";
        /// <summary>
        /// A non-empty Com means import over the port named by puerto at BaudRate, and a non-empty
        /// esclavo overrides the device's stored slave. Importar clears Usb and Com before
        /// starting, so the next close of the import form does nothing unless they are set again.
        /// </summary>
        public string Com = "";
        public string puerto = "";
        public string BaudRate = "";
        public string esclavo = "";

        private FormularioMDI formPadre;
        private ResourceManager res_man;
        private Equipo equipoSeleccionado;
        /// <summary>
        /// Holds the tickets last read by ListaAuditorias. The CSV export and the report start from
        /// this list, so they follow the last search rather than the current text boxes.
        /// </summary>
        private List<Auditoria> auditorias = new List<Auditoria>();
        private readonly LogicaAuditorias logicaAuditorias = new LogicaAuditorias();
        /// <summary>
        /// One worker is shared by imports and the Excel export, so both callers check IsBusy
        /// before starting: RunWorkerAsync throws while a job is running.
        /// </summary>
        private readonly BackgroundWorker bgwTrabajo = new BackgroundWorker { WorkerReportsProgress = true };
        /// <summary>
        /// The completion callback for the job now on the worker. Each Trabajar call replaces it,
        /// and RunWorkerCompleted calls it.
        /// </summary>
        private Action<bool> alTerminar;
        private readonly DataGridView dgvAuditorias = new DataGridView();
        private readonly DataGridView dgvDetalle = new DataGridView();
        private readonly RadioButton rdbTickets = new RadioButton { Text = "Tickets", Checked = true };
        private readonly RadioButton rdbFechas = new RadioButton { Text = "Fechas" };
        private readonly TextBox txtDesde = new TextBox();
        private readonly TextBox txtHasta = new TextBox();
        private readonly DateTimePicker dtpDesde = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dtpHasta = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly Button btnBuscar = new Button();
        private readonly Button BtnImportar = new Button();
        private readonly Button BtnAExcel = new Button();
        private readonly Button BtnCsv = new Button();
        private readonly Button BtnImprimir = new Button();
        private readonly ProgressBar pgbProceso = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };

        public FrmAuditorias()
        {
            Text = "Auditorías";
            BarraDeBotones(BtnImportar, BtnAExcel, BtnCsv, BtnImprimir);
            BtnImportar.Image = Properties.Resources.importar_26;
            BtnAExcel.Image = Properties.Resources.excell_26;
            BtnCsv.Image = Properties.Resources.exportar_26;
            BtnImprimir.Image = Properties.Resources.imprimir_26;

            rdbTickets.SetBounds(8, 10, 70, 24);
            rdbFechas.SetBounds(8, 10, 70, 24);
            var filtro = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(4) };
            txtDesde.Width = txtHasta.Width = 80;
            dtpDesde.Width = dtpHasta.Width = 110;
            btnBuscar.Size = new Size(28, 28);
            btnBuscar.BackgroundImage = Properties.Resources.Search;
            btnBuscar.BackgroundImageLayout = ImageLayout.Zoom;
            filtro.Controls.AddRange(new Control[] { rdbTickets, txtDesde, txtHasta, rdbFechas, dtpDesde, dtpHasta, btnBuscar });
            pnlSuperior.Controls.Add(filtro);

            foreach (DataGridView grilla in new[] { dgvAuditorias, dgvDetalle })
            {
                grilla.ReadOnly = true;
                grilla.AllowUserToAddRows = false;
                grilla.AllowUserToDeleteRows = false;
                grilla.RowHeadersVisible = false;
                grilla.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grilla.MultiSelect = false;
                grilla.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grilla.BackgroundColor = Color.White;
            }
            // Columns are added by hand below and bound by property name, so only these eight
            // properties of Auditoria show.
            dgvAuditorias.AutoGenerateColumns = false;
            dgvAuditorias.Dock = DockStyle.Fill;
            dgvDetalle.Dock = DockStyle.Bottom;
            dgvDetalle.Height = 160;
            foreach (string columna in new[] { "Ticket", "Fecha", "Hora", "BrutoPeso", "TaraPeso", "NetoPeso", "PesoTotal", "CantidadTotal" })
            {
                dgvAuditorias.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = columna, Name = columna, HeaderText = columna });
            }
            // The standard "d" format shows dates in the current culture's short date form.
            dgvAuditorias.Columns["Fecha"].DefaultCellStyle.Format = "d";
            pnlCentral.Controls.Add(dgvAuditorias);
            // Docking is laid out in reverse order of addition. The Fill grid is added first so
            // the detail grid and the progress bar take the bottom edge and the list fills the
            // rest.
            pnlCentral.Controls.Add(dgvDetalle);
            pnlCentral.Controls.Add(pgbProceso);

            btnBuscar.Click += (s, e) => ListaAuditorias();
            dgvAuditorias.SelectionChanged += (s, e) => MostrarDetalle();
            BtnImportar.Click += BtnImportar_Click;
            BtnAExcel.Click += BtnAExcel_Click;
            BtnCsv.Click += BtnCsv_Click;
            BtnImprimir.Click += BtnImprimir_Click;
            // The value is clamped to 0..100 because ProgressBar.Value throws outside its default
            // Minimum and Maximum.
            bgwTrabajo.ProgressChanged += (s, e) => pgbProceso.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            // The job travels as the worker argument, and its bool becomes the result. An
            // exception it throws lands in e.Error instead.
            bgwTrabajo.DoWork += (s, e) => e.Result = ((Func<bool>)e.Argument)();
            bgwTrabajo.RunWorkerCompleted += (s, e) =>
            {
                pgbProceso.Visible = false;
                // e.Result is read only when there is no error, because reading Result after an
                // exception rethrows it.
                alTerminar(e.Error == null && (bool)e.Result);
            };
            Load += FrmAuditorias_Load;
        }

        public override void CargarYMostrar(FormularioMDI padre)
        {
            formPadre = padre;
            base.CargarYMostrar(padre);
            // The handler is subscribed here because the main window is only known now.
            // OnFormClosed removes it, so the main window's combo stops refreshing a closed form.
            formPadre.cmbEquipoSeleccionado.SelectedIndexChanged += ComboBoxEquiposMDI_SelectedIndexChanged;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            formPadre.cmbEquipoSeleccionado.SelectedIndexChanged -= ComboBoxEquiposMDI_SelectedIndexChanged;
            base.OnFormClosed(e);
        }

        private void FrmAuditorias_Load(object sender, EventArgs e)
        {
            // formPadre must already be set by CargarYMostrar when Load runs, since the resources
            // and the device both come from it.
            res_man = formPadre.Res_man;
            BtnImportar.Text = res_man.GetString("importar_auditorias");
            BtnAExcel.Text = res_man.GetString("exportar_excel");
            BtnCsv.Text = res_man.GetString("exportar_csv");
            BtnImprimir.Text = res_man.GetString("exportar_reporte");
            RangoInicial();
        }

        private void ComboBoxEquiposMDI_SelectedIndexChanged(object sender, EventArgs e)
        {
            RangoInicial();
        }

        /// <summary>
        /// Shows the device's last hundred tickets.
        /// </summary>
        private void RangoInicial()
        {
            // The device is captured here, and every later read and import uses it until the next
            // device change.
            equipoSeleccionado = formPadre.EquipoSeleccionado;
            // Only the first two values are used, as the lower and the upper ticket of the search.
            List<int> rango = HelperAuditoria.RangoTickets(equipoSeleccionado.Nro_Serie);
            txtDesde.Text = rango[0].ToString();
            txtHasta.Text = rango[1].ToString();
            // Switching back to ticket mode makes the search use the range just written, even if
            // dates were selected before.
            rdbTickets.Checked = true;
            ListaAuditorias();
        }

        private void ListaAuditorias()
        {
            int desde, hasta;
            if (rdbTickets.Checked)
            {
                // Both bounds must parse as integers. Otherwise an error is shown and the current
                // list is kept unchanged.
                if (!int.TryParse(txtDesde.Text.Trim(), out desde) || !int.TryParse(txtHasta.Text.Trim(), out hasta))
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("error_formato_ticket"), res_man.GetString("error"));
                    return;
                }
                auditorias = logicaAuditorias.FiltrarAuditoria(equipoSeleccionado.Nro_Serie, desde, hasta);
            }
            else
            {
                // The end date is stretched to its last tick, so days 1 to 3 include every time on
                // day 3.
                auditorias = logicaAuditorias.FiltrarAuditoriaFecha(equipoSeleccionado.Nro_Serie, dtpDesde.Value.Date, dtpHasta.Value.Date.AddDays(1).AddTicks(-1));
            }
            // A sorted copy is bound, so the rows follow ticket order while auditorias keeps the
            // order the query returned.
            dgvAuditorias.DataSource = auditorias.OrderBy(a => a.Ticket).ToList();
            // Refreshes the detail for whatever row binding left selected, or clears it when there
            // is none.
            MostrarDetalle();
        }

        /// <summary>
        /// The selected ticket's fields, each with its name, and its axles when it has any.
        /// </summary>
        private void MostrarDetalle()
        {
            if (dgvAuditorias.SelectedRows.Count == 0)
            {
                dgvDetalle.DataSource = null;
                return;
            }
            int ticket = ((Auditoria)dgvAuditorias.SelectedRows[0].DataBoundItem).Ticket;
            var campos = new DatosAuditoriasConNombreCampos().LeerTodos(ticket, equipoSeleccionado.Nro_Serie)
                .Select(c => new { Campo = c.Nombre, c.Codigo }).ToList();
            // Each axle becomes a row named "Eje" plus its field number, with its value as text.
            // Fields and axles share the Campo and Codigo members, so the two sequences can be
            // concatenated into one grid.
            var ejes = new DatosAuditoriasEjes().LeeAuditEjes(equipoSeleccionado.Nro_Serie, ticket)
                .Select(eje => new { Campo = "Eje " + eje.NumeroCampo, Codigo = eje.Valor.ToString() });
            dgvDetalle.DataSource = campos.Concat(ejes).ToList();
        }

        private void BtnImportar_Click(object sender, EventArgs e)
        {
            var importar = new FrmImportaAuditorias(this);
            // The import runs when the dialog closes, however it closes. Importar returns at once
            // unless the dialog set Usb or Com.
            importar.FormClosed += (s, ev) => Importar();
            importar.CargarYMostrar(formPadre);
        }

        /// <summary>
        /// Imports from where FrmImportaAuditorias said, on a worker, then shows the new tickets.
        /// </summary>
        private void Importar()
        {
            // Nothing happens while a job is running or when the dialog chose no source.
            if (bgwTrabajo.IsBusy || (Usb == "" && Com == "")) return;
            int ticketALeer;
            // The starting ticket comes from buscar_ultimoTicket_bdLocal. For a serial import the
            // user chooses it in FrmNuevoTicketInicio instead, and a value of zero or less there
            // cancels the import.
            HelperAuditoria.buscar_ultimoTicket_bdLocal(equipoSeleccionado, out ticketALeer);
            if (Com != "")
            {
                var inicio = new FrmNuevoTicketInicio(new Size(360, 160), FormStartPosition.CenterScreen, res_man);
                inicio.ShowDialog(this);
                if (inicio.ticketALeer <= 0) return;
                ticketALeer = inicio.ticketALeer;
            }
            // The device, folder and mode are copied to locals before Usb and Com are cleared. The
            // worker's job therefore uses the values chosen now, not fields the UI may change
            // later.
            Equipo equipo = equipoSeleccionado;
            string carpeta = Usb;
            bool serie = Com != "";
            Usb = Com = "";
            // The main window's device and window selectors stay disabled until the job ends, so
            // the device cannot be switched during an import.
            formPadre.cmbEquipoSeleccionado.Enabled = formPadre.cmbVentanas.Enabled = false;
            Trabajar(() => serie ? ImportarViaSerie(equipo, ticketALeer) : ImportarDesdeCarpeta(equipo, carpeta, ticketALeer), correcto =>
            {
                formPadre.cmbEquipoSeleccionado.Enabled = formPadre.cmbVentanas.Enabled = true;
                if (!correcto)
                    ValvatroMessageBox.Show(this, res_man.GetString("error_importar_auditorias"), res_man.GetString("error"));
                // The default range is reloaded whatever the outcome, so any newly stored tickets
                // appear.
                RangoInicial();
            });
        }

        /// <summary>
        /// Runs trabajo on the worker with the progress bar shown, then alTerminar on this thread
        /// with its result (false when it threw).
        /// </summary>
        private void Trabajar(Func<bool> trabajo, Action<bool> alTerminar)
        {
            // There is one worker and one stored callback, which is why callers check
            // bgwTrabajo.IsBusy before calling this.
            this.alTerminar = alTerminar;
            pgbProceso.Visible = true;
            bgwTrabajo.RunWorkerAsync(trabajo);
        }

        /// <summary>
        /// Ticket files hold a 6-byte header and then 599-byte records; the records from the
        /// wanted ticket on that pass their CRC are stored.
        /// </summary>
        private bool ImportarDesdeCarpeta(Equipo equipo, string carpeta, int ticketALeer)
        {
            // Only .bin files are read, in name order. Progress rises by file: for example, the
            // 2nd of 4 files reports 2 * 100 / 4 = 50.
            string[] archivos = Directory.GetFiles(carpeta).Where(a => a.EndsWith(".bin", StringComparison.OrdinalIgnoreCase)).OrderBy(a => a).ToArray();
            for (int i = 0; i < archivos.Length; i++)
            {
                byte[] datos = File.ReadAllBytes(archivos[i]);
                // Records start after the 6-byte header and step by LongBloqueConCRC. A trailing
                // partial record is skipped, because the loop only reads a record that fits whole.
                for (int posicion = 6; posicion + HelperValvatro.LongBloqueConCRC <= datos.Length; posicion += HelperValvatro.LongBloqueConCRC)
                {
                    byte[] registro = new byte[HelperValvatro.LongBloqueConCRC];
                    Buffer.BlockCopy(datos, posicion, registro, 0, registro.Length);
                    // The first four bytes of a record are its ticket number. Records below
                    // ticketALeer, or failing the CRC over LongBloqueSinCRC bytes, are skipped.
                    if (BitConverter.ToInt32(registro, 0) >= ticketALeer && HelperModBus.CompararCRC(registro, 0, HelperValvatro.LongBloqueSinCRC))
                    {
                        HelperAuditoria.IngresarAuditoriaEnBytes(registro, equipo.Nro_Serie);
                    }
                }
                bgwTrabajo.ReportProgress((i + 1) * 100 / archivos.Length);
            }
            // Returns true even when no record matched. Failures surface as exceptions, which the
            // worker turns into false.
            return true;
        }

        /// <summary>
        /// Reads the device's tickets from ticketALeer to its last one, in the order of the
        /// downloads screen: last ticket, file path, then each ticket copied to RAM and read.
        /// </summary>
        private bool ImportarViaSerie(Equipo equipo, int ticketALeer)
        {
            var hmd = new HelperModBus();
            // The slave from the import dialog takes priority over the device's stored one.
            // Non-numeric slave or baud text makes Convert throw, and the worker reports that as a
            // failure.
            short slave = Convert.ToInt16(esclavo == "" ? equipo.Esclavo.ToString() : esclavo);
            // If the port cannot be opened, nothing is read and the import fails. Once the port is
            // open, the finally block closes it on every exit.
            if (!hmd.OpenConexion(puerto, Convert.ToInt32(BaudRate), equipo.Nro_Serie)) return false;
            try
            {
                uint ultimo = 0;
                // ultimo is the device's last ticket. When it is below ticketALeer, the loop does
                // not run and the import succeeds with nothing stored.
                if (!hmd.buscar_ultimoTicket_indicador(ref ultimo, slave)) return false;
                int archivo = -1, primero = 0;
                for (int ticket = ticketALeer; ticket <= ultimo; ticket++)
                {
                    byte[] registro;
                    // Tickets are grouped into files by ticket / 1000. On entering a new group,
                    // its path is sent and the record at offset 6 is read to learn the file's
                    // first ticket. For example, ticket 2345 is in file 2, and if that file starts
                    // at 2000, the ticket sits at 6 + 345 * LongBloqueConCRC.
                    if (ticket / 1000 != archivo)
                    {
                        archivo = ticket / 1000;
                        if (!hmd.enviar_ruta_indicador(archivo, equipo) || (registro = LeerTicket(hmd, slave, 6)) == null) return false;
                        primero = BitConverter.ToInt32(registro, 0);
                    }
                    registro = LeerTicket(hmd, slave, 6 + (ticket - primero) * HelperValvatro.LongBloqueConCRC);
                    if (registro == null) return false;
                    // A record is stored only if it holds the requested ticket and its CRC
                    // matches. A mismatched record is skipped without failing the import.
                    if (BitConverter.ToInt32(registro, 0) == ticket && HelperModBus.CompararCRC(registro, 0, HelperValvatro.LongBloqueSinCRC))
                    {
                        HelperAuditoria.IngresarAuditoriaEnBytes(registro, equipo.Nro_Serie);
                    }
                    // Uses long arithmetic and a divisor of at least 1. For example, when reading
                    // 101 to 200, ticket 150 reports 50 * 100 / 100 = 50.
                    bgwTrabajo.ReportProgress((int)((ticket - ticketALeer + 1) * 100L / Math.Max(1, ultimo - ticketALeer + 1)));
                }
                return true;
            }
            finally
            {
                hmd.Closeconexion();
            }
        }

        /// <summary>
        /// Asks the device to copy the block at offset to RAM, waits for the copy, then reads
        /// TamanoPesadasRamEnWords words and splits them into bytes. Any step that fails returns
        /// null.
        /// </summary>
        private static byte[] LeerTicket(HelperModBus hmd, short slave, int offset)
        {
            bool errorDeArchivo;
            ushort[] paquete = new ushort[HelperValvatro.TamanoPesadasRamEnWords];
            int leido = 0;
            if (!hmd.pedidoDeCopiaARam_ticket_indicador(slave, offset) || !hmd.esperoCopiaARam_ticket_indicador(slave, out errorDeArchivo)
                || !hmd.leerDeRam_ticket_indicador(slave, ref paquete, ref leido)) return null;
            return HelperConvert.SplitBytes(paquete);
        }

        private void BtnAExcel_Click(object sender, EventArgs e)
        {
            if (bgwTrabajo.IsBusy) return;
            using (var sfd = new SaveFileDialog { Filter = res_man.GetString("excel_filtro"), Title = res_man.GetString("excel_titulo"), FileName = "Auditorias.xlsx" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                int desde, hasta;
                // The single & makes both TryParse calls run, so desde and hasta are definitely
                // assigned for the lambda below. Ticket mode is used only if both parse and
                // Tickets is checked; otherwise the last argument is 1, selecting dates.
                bool porTickets = int.TryParse(txtDesde.Text, out desde) & int.TryParse(txtHasta.Text, out hasta) && rdbTickets.Checked;
                Equipo equipo = equipoSeleccionado;
                // Control values are read here on the UI thread, and the worker's job uses only
                // these locals.
                DateTime fechaDesde = dtpDesde.Value.Date, fechaHasta = dtpHasta.Value.Date;
                string archivo = sfd.FileName;
                Trabajar(() => HelperAuditoria.GuardaExcel(equipo, archivo, bgwTrabajo, desde, hasta, fechaDesde, fechaHasta, porTickets ? 0 : 1), correcto =>
                {
                    if (!correcto)
                        ValvatroMessageBox.Show(this, res_man.GetString("error_excel"), res_man.GetString("error"));
                    else if (ValvatroMessageBox.Show(this, res_man.GetString("archivo_abrir"), res_man.GetString("exito"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        System.Diagnostics.Process.Start(archivo);
                });
            }
        }

        private void BtnCsv_Click(object sender, EventArgs e)
        {
            // This export runs on the UI thread without the worker. Any exception shows a generic
            // error message instead.
            using (var sfd = new SaveFileDialog { Filter = "Archivos CSV (*.csv)|*.csv", Title = res_man.GetString("exportar_csv"), FileName = "Auditorias.csv" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    // Exports Listadas, so the file follows the last search shown, with ';' as the
                    // separator.
                    HelperAuditoria.exportarAuditoriasxCSV(Listadas(), ';', sfd.FileName);
                    ValvatroMessageBox.Show(this, res_man.GetString("exportar_correcto"), res_man.GetString("exito"));
                }
                catch (Exception)
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("error_exportar"), res_man.GetString("error"));
                }
            }
        }

        /// <summary>
        /// The listed tickets as stored: the lists read for the screen hold only the columns it
        /// shows.
        /// </summary>
        private List<Auditoria> Listadas()
        {
            // Makes one stored read per listed ticket, in ticket order. An empty list returns an
            // empty result without reading.
            return auditorias.OrderBy(a => a.Ticket).SelectMany(a => logicaAuditorias.LeerAuditoria(a.Ticket, equipoSeleccionado.Nro_Serie)).ToList();
        }

        private void BtnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // The report opens as a borderless, docked child of the same MDI parent. An error
                // while building it shows a message instead.
                var informe = new frmInforme(new LogicaInformes().getDocumentoFromAuditorias(equipoSeleccionado, Listadas()))
                {
                    MdiParent = this.MdiParent,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill
                };
                informe.Show();
            }
            catch (Exception)
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_reporte"), res_man.GetString("error"));
            }
        }
    }
}
