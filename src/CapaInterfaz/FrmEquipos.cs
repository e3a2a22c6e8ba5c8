/*
 * Lists the devices in a grid sorted by serial number: all of them, or those filtered by name or
 * by serial number as the combo chooses. Creating and editing go through FrmIngresaEquipo, and
 * importing goes through FrmImportarEquipo. The list is reread whenever either form closes, and
 * the device in nro_serie_busqueda is selected if it was set. Every reread also refills the main
 * window's device selector. Removal, the Excel export of the grid and the devices report are
 * handled here directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// The devices screen: the list of devices, searched by name or serial number, with their
    /// creation, modification, removal, import from a USB stick, Excel export and report. It also
    /// fills the main window's device selector.
    /// </summary>
    public class FrmEquipos : FormHeredableConVista
    {
        /// <summary>
        /// Serial number of the device to select when the list is read again; set by FrmIngresaEquipo.
        /// </summary>
        public int nro_serie_busqueda = -1;

        private FormularioMDI formPadre;
        private ResourceManager res_man;
        private readonly DatosEquipos datosEquipos = new DatosEquipos();
        private readonly DataGridView dgvEquipos = new DataGridView();
        private readonly ComboBox cmbBusqueda = new ComboBox();
        private readonly TextBox txtBusqueda = new TextBox();
        private readonly Button btnBuscar = new Button();
        private readonly Button BtnAgregar = new Button();
        private readonly Button BtnModificar = new Button();
        private readonly Button BtnEliminar = new Button();
        private readonly Button BtnImportar = new Button();
        private readonly Button BtnAExcel = new Button();
        private readonly Button BtnImprimir = new Button();

        public FrmEquipos()
        {
            Text = "Equipos";
            BarraDeBotones(BtnAgregar, BtnModificar, BtnEliminar, BtnImportar, BtnAExcel, BtnImprimir);
            BtnAgregar.Image = Properties.Resources.agregar_26;
            BtnModificar.Image = Properties.Resources.editar_26;
            BtnEliminar.Image = Properties.Resources.eliminar_26;
            BtnImportar.Image = Properties.Resources.importar_26;
            BtnAExcel.Image = Properties.Resources.excell_26;
            BtnImprimir.Image = Properties.Resources.imprimir_26;

            cmbBusqueda.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBusqueda.SetBounds(8, 10, 150, 24);
            txtBusqueda.SetBounds(166, 10, 220, 24);
            btnBuscar.SetBounds(394, 8, 28, 28);
            btnBuscar.BackgroundImage = Properties.Resources.Search;
            btnBuscar.BackgroundImageLayout = ImageLayout.Zoom;
            pnlSuperior.Controls.AddRange(new Control[] { cmbBusqueda, txtBusqueda, btnBuscar });

            dgvEquipos.Dock = DockStyle.Fill;
            // Columns are added in Load, once the resource texts for their headers are available.
            // Only those four properties show.
            dgvEquipos.AutoGenerateColumns = false;
            dgvEquipos.ReadOnly = true;
            dgvEquipos.AllowUserToAddRows = false;
            dgvEquipos.AllowUserToDeleteRows = false;
            dgvEquipos.MultiSelect = false;
            dgvEquipos.RowHeadersVisible = false;
            dgvEquipos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvEquipos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvEquipos.BackgroundColor = Color.White;
            pnlCentral.Controls.Add(dgvEquipos);

            // Null opens the entry form for a new device, while a selected device opens it for
            // editing.
            BtnAgregar.Click += (s, e) => AbrirIngreso(null);
            BtnModificar.Click += (s, e) => { if (Seleccionado() != null) AbrirIngreso(Seleccionado()); };
            // Header double-clicks have a RowIndex of -1 and are ignored.
            dgvEquipos.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) AbrirIngreso(Seleccionado()); };
            BtnEliminar.Click += BtnEliminar_Click;
            BtnImportar.Click += BtnImportar_Click;
            BtnAExcel.Click += BtnAExcel_Click;
            BtnImprimir.Click += BtnImprimir_Click;
            btnBuscar.Click += (s, e) => ListaEquipos();
            // Pressing Enter in the search box searches just as the button does.
            txtBusqueda.KeyUp += (s, e) => { if (e.KeyCode == Keys.Enter) ListaEquipos(); };
            Load += FrmEquipos_Load;
        }

        public override void CargarYMostrar(FormularioMDI padre)
        {
            // formPadre is set before the base call, because showing the form can raise Load,
            // which needs it.
            formPadre = padre;
            base.CargarYMostrar(padre);
        }

        private void FrmEquipos_Load(object sender, EventArgs e)
        {
            res_man = formPadre.Res_man;
            BtnAgregar.Text = res_man.GetString("crear");
            BtnModificar.Text = res_man.GetString("modificar");
            BtnEliminar.Text = "Eliminar";
            BtnImportar.Text = res_man.GetString("importar");
            BtnAExcel.Text = res_man.GetString("exportar_excel");
            BtnImprimir.Text = res_man.GetString("exportar_reporte");
            cmbBusqueda.Items.AddRange(new object[] { res_man.GetString("equipos_nombre"), res_man.GetString("equipos_nro_serie") });
            // Index 0 searches by name and index 1 by serial number, which ListaEquipos relies on.
            cmbBusqueda.SelectedIndex = 0;
            AgregarColumna("Nombre", res_man.GetString("equipos_nombre"));
            AgregarColumna("Nro_Serie", res_man.GetString("equipos_nro_serie"));
            AgregarColumna("Puerto", res_man.GetString("equipos_puerto"));
            AgregarColumna("Esclavo", res_man.GetString("equipos_esclavo"));
            ListaEquipos();
        }

        private void AgregarColumna(string propiedad, string titulo)
        {
            dgvEquipos.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = propiedad, Name = propiedad, HeaderText = titulo });
        }

        /// <summary>
        /// Reads the devices (filtered by the search text), shows them, and gives the main window's
        /// selector the full list with the same device selected as before, or the first one.
        /// </summary>
        private void ListaEquipos()
        {
            string texto = txtBusqueda.Text.Trim();
            // Empty search text lists all devices. Otherwise the combo index picks the name filter
            // or the serial-number filter.
            List<Equipo> equipos = texto == "" ? new LogicaEquipos().ConsultarEquipos()
                : cmbBusqueda.SelectedIndex == 0 ? datosEquipos.FiltroNombre(texto) : datosEquipos.FiltroSerie(texto);
            dgvEquipos.DataSource = equipos.OrderBy(eq => eq.Nro_Serie).ToList();
            // When a serial was requested, its row is selected and scrolled into view, and the
            // request is then cleared so it applies only once. A serial missing from the filtered
            // list selects nothing.
            if (nro_serie_busqueda >= 0)
            {
                foreach (DataGridViewRow fila in dgvEquipos.Rows)
                {
                    if (((Equipo)fila.DataBoundItem).Nro_Serie == nro_serie_busqueda)
                    {
                        fila.Selected = true;
                        dgvEquipos.FirstDisplayedScrollingRowIndex = fila.Index;
                    }
                }
                nro_serie_busqueda = -1;
            }
            // The selector is refilled on every reread, so additions, edits and removals reach the
            // main window at once.
            formPadre.LlenarSelectorEquipos();
        }

        private Equipo Seleccionado()
        {
            // With MultiSelect off, at most one row is selected.
            return dgvEquipos.SelectedRows.Count == 0 ? null : (Equipo)dgvEquipos.SelectedRows[0].DataBoundItem;
        }

        private void AbrirIngreso(Equipo equipo)
        {
            var ingreso = new FrmIngresaEquipo(equipo, this);
            // The list is reread when the entry form closes, whether or not anything was saved.
            ingreso.FormClosed += (s, e) => ListaEquipos();
            ingreso.CargarYMostrar(formPadre);
        }

        private void BtnEliminar_Click(object sender, EventArgs e)
        {
            Equipo equipo = Seleccionado();
            if (equipo == null) return;
            if (ValvatroMessageBox.Show(this, "Se eliminará el equipo " + equipo.Nombre + " con sus campos, códigos y auditorías. ¿Desea continuar?",
                res_man.GetString("advertencia"), MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            try
            {
                // A database error is reported, and the list is reread either way so the grid
                // matches what is stored.
                datosEquipos.Eliminar(equipo.Nro_Serie);
            }
            catch (Exception)
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_base_datos"), res_man.GetString("error"));
            }
            ListaEquipos();
        }

        private void BtnImportar_Click(object sender, EventArgs e)
        {
            var importar = new FrmImportarEquipo(res_man);
            importar.FormClosed += (s, ev) => ListaEquipos();
            importar.CargarYMostrar(formPadre);
        }

        private void BtnAExcel_Click(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog { Filter = res_man.GetString("excel_filtro"), Title = res_man.GetString("excel_titulo"), FileName = "Equipos.xlsx" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK) return;
                // The grid itself is passed to the export rather than the device list, so the
                // export starts from the rows of the last search.
                if (!HelperEquipos.Excel(dgvEquipos, sfd.FileName))
                {
                    ValvatroMessageBox.Show(this, res_man.GetString("error_excel"), res_man.GetString("error"));
                }
                else if (ValvatroMessageBox.Show(this, res_man.GetString("archivo_abrir"), res_man.GetString("exito"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Opens the saved file with the program the system associates with its type.
                    System.Diagnostics.Process.Start(sfd.FileName);
                }
            }
        }

        private void BtnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // getDocumentoFromEquipos takes no arguments, so the report does not follow the
                // search. It opens as a borderless, docked child of the same MDI parent.
                var informe = new frmInforme(new LogicaInformes().getDocumentoFromEquipos())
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
