using System.Drawing;

namespace Lego.CapaInterfaz
{
    partial class FrmPlu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpPanelIzquierdo;
        private System.Windows.Forms.TableLayoutPanel tlpBotonesAgregarEliminar;
        private System.Windows.Forms.Button BtnAExcel;
        private System.Windows.Forms.Button BtnExportar;
        private System.Windows.Forms.Button BtnImportar;
        private System.Windows.Forms.Button BtnRenombrarCampo;
        private System.Windows.Forms.Button BtnImprimir;
        private System.Windows.Forms.Button BtnEliminarCampo;
        private System.Windows.Forms.Button BtnAgregarCampo;
        private System.Windows.Forms.TableLayoutPanel tlpBarraSuperior;
        private System.Windows.Forms.TextBox txtBusqueda;
        private ComboBoxConBordes cmbBusqueda;
        private System.Windows.Forms.Button BtnModificar;
        private System.Windows.Forms.Button BtnEliminar;
        private System.Windows.Forms.Button BtnAgregar;
        public System.Windows.Forms.DataGridView dvgCampos;
        private System.Windows.Forms.Button btnBuscar;
        private System.Windows.Forms.SaveFileDialog sfvExcell;
        private System.ComponentModel.BackgroundWorker excellBG;
        private System.Windows.Forms.ProgressBar pgbProceso;
        private System.ComponentModel.BackgroundWorker bgwImportarViaUsb;
        private System.Windows.Forms.ListBox lsbCampos;
        private System.ComponentModel.BackgroundWorker bgwImportarViaSerie;
        private System.Windows.Forms.TableLayoutPanel tlpCSV;
        private System.Windows.Forms.Button btnExportarCSV;
        private System.Windows.Forms.Button btnImportarCSV;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unhooks the parent combo handler; without this, the disposed form would keep
            // receiving device changes and try to rebuild itself.
            if (MdiParent != null)
            {
                ((FormularioMDI)this.MdiParent).cmbEquipoSeleccionado.SelectedIndexChanged -= new System.EventHandler(this.ComboBoxEquiposMDI_SelectedIndexChanged);
            }

            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpPanelIzquierdo = new System.Windows.Forms.TableLayoutPanel();
            this.lsbCampos = new System.Windows.Forms.ListBox();
            this.pgbProceso = new System.Windows.Forms.ProgressBar();
            this.tlpBotonesAgregarEliminar = new System.Windows.Forms.TableLayoutPanel();
            this.BtnEliminarCampo = new System.Windows.Forms.Button();
            this.BtnAgregarCampo = new System.Windows.Forms.Button();
            this.BtnRenombrarCampo = new System.Windows.Forms.Button();
            this.BtnImportar = new System.Windows.Forms.Button();
            this.BtnExportar = new System.Windows.Forms.Button();
            this.BtnImprimir = new System.Windows.Forms.Button();
            this.BtnAExcel = new System.Windows.Forms.Button();
            this.tlpBarraSuperior = new System.Windows.Forms.TableLayoutPanel();
            this.txtBusqueda = new System.Windows.Forms.TextBox();
            this.cmbBusqueda = new Lego.CapaInterfaz.ComboBoxConBordes();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.BtnAgregar = new System.Windows.Forms.Button();
            this.BtnModificar = new System.Windows.Forms.Button();
            this.BtnEliminar = new System.Windows.Forms.Button();
            this.tlpCSV = new System.Windows.Forms.TableLayoutPanel();
            this.btnExportarCSV = new System.Windows.Forms.Button();
            this.btnImportarCSV = new System.Windows.Forms.Button();
            this.dvgCampos = new System.Windows.Forms.DataGridView();
            this.sfvExcell = new System.Windows.Forms.SaveFileDialog();
            this.excellBG = new System.ComponentModel.BackgroundWorker();
            this.bgwImportarViaUsb = new System.ComponentModel.BackgroundWorker();
            this.bgwImportarViaSerie = new System.ComponentModel.BackgroundWorker();
            this.pnlBarraIzquierda.SuspendLayout();
            this.pnlSuperior.SuspendLayout();
            this.pnlCentral.SuspendLayout();
            this.tlpPanelIzquierdo.SuspendLayout();
            this.tlpBotonesAgregarEliminar.SuspendLayout();
            this.tlpBarraSuperior.SuspendLayout();
            this.tlpCSV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvgCampos)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBarraIzquierda
            // 
            this.pnlBarraIzquierda.Controls.Add(this.tlpPanelIzquierdo);
            this.pnlBarraIzquierda.Size = new System.Drawing.Size(200, 466);
            // 
            // pnlSuperior
            // 
            this.pnlSuperior.Controls.Add(this.tlpBarraSuperior);
            this.pnlSuperior.Size = new System.Drawing.Size(635, 43);
            // 
            // pnlCentral
            // 
            this.pnlCentral.Controls.Add(this.dvgCampos);
            this.pnlCentral.Size = new System.Drawing.Size(635, 423);
            // 
            // tlpPanelIzquierdo
            // 
            this.tlpPanelIzquierdo.ColumnCount = 1;
            this.tlpPanelIzquierdo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPanelIzquierdo.Controls.Add(this.lsbCampos, 0, 0);
            this.tlpPanelIzquierdo.Controls.Add(this.pgbProceso, 0, 1);
            this.tlpPanelIzquierdo.Controls.Add(this.tlpBotonesAgregarEliminar, 0, 2);
            this.tlpPanelIzquierdo.Controls.Add(this.BtnRenombrarCampo, 0, 3);
            this.tlpPanelIzquierdo.Controls.Add(this.BtnImportar, 0, 7);
            this.tlpPanelIzquierdo.Controls.Add(this.BtnExportar, 0, 6);
            this.tlpPanelIzquierdo.Controls.Add(this.BtnImprimir, 0, 4);
            this.tlpPanelIzquierdo.Controls.Add(this.BtnAExcel, 0, 5);
            this.tlpPanelIzquierdo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPanelIzquierdo.Location = new System.Drawing.Point(0, 0);
            this.tlpPanelIzquierdo.Name = "tlpPanelIzquierdo";
            this.tlpPanelIzquierdo.RowCount = 8;
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPanelIzquierdo.Size = new System.Drawing.Size(200, 466);
            this.tlpPanelIzquierdo.TabIndex = 0;
            this.tlpPanelIzquierdo.Paint += new System.Windows.Forms.PaintEventHandler(this.tlpPanelIzquierdo_Paint);
            // 
            // lsbCampos
            // 
            this.lsbCampos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lsbCampos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lsbCampos.DisplayMember = "Nombre";
            this.lsbCampos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbCampos.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsbCampos.ForeColor = System.Drawing.SystemColors.MenuText;
            this.lsbCampos.FormattingEnabled = true;
            this.lsbCampos.ItemHeight = 23;
            this.lsbCampos.Location = new System.Drawing.Point(3, 3);
            this.lsbCampos.Name = "lsbCampos";
            this.lsbCampos.Size = new System.Drawing.Size(194, 215);
            this.lsbCampos.TabIndex = 38;
            this.lsbCampos.ValueMember = "Nro_Campo";
            this.lsbCampos.SelectedIndexChanged += new System.EventHandler(this.lsbCampos_SelectedIndexChanged);
            this.lsbCampos.DataSourceChanged += new System.EventHandler(this.lsbCampos_DataSourceChanged);
            // 
            // pgbProceso
            // 
            this.pgbProceso.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgbProceso.Location = new System.Drawing.Point(3, 224);
            this.pgbProceso.Name = "pgbProceso";
            this.pgbProceso.Size = new System.Drawing.Size(194, 29);
            this.pgbProceso.TabIndex = 39;
            this.pgbProceso.Visible = false;
            // 
            // tlpBotonesAgregarEliminar
            // 
            this.tlpBotonesAgregarEliminar.ColumnCount = 2;
            this.tlpBotonesAgregarEliminar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBotonesAgregarEliminar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBotonesAgregarEliminar.Controls.Add(this.BtnEliminarCampo, 0, 0);
            this.tlpBotonesAgregarEliminar.Controls.Add(this.BtnAgregarCampo, 0, 0);
            this.tlpBotonesAgregarEliminar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBotonesAgregarEliminar.Location = new System.Drawing.Point(0, 256);
            this.tlpBotonesAgregarEliminar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBotonesAgregarEliminar.Name = "tlpBotonesAgregarEliminar";
            this.tlpBotonesAgregarEliminar.RowCount = 1;
            this.tlpBotonesAgregarEliminar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBotonesAgregarEliminar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpBotonesAgregarEliminar.Size = new System.Drawing.Size(200, 35);
            this.tlpBotonesAgregarEliminar.TabIndex = 0;
            // 
            // BtnEliminarCampo
            // 
            this.BtnEliminarCampo.BackColor = System.Drawing.Color.Transparent;
            this.BtnEliminarCampo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnEliminarCampo.Enabled = false;
            this.BtnEliminarCampo.FlatAppearance.BorderSize = 0;
            this.BtnEliminarCampo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnEliminarCampo.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.BtnEliminarCampo.Image = global::Lego.Properties.Resources.eliminar_26;
            this.BtnEliminarCampo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnEliminarCampo.Location = new System.Drawing.Point(103, 3);
            this.BtnEliminarCampo.Name = "BtnEliminarCampo";
            this.BtnEliminarCampo.Padding = new System.Windows.Forms.Padding(2);
            this.BtnEliminarCampo.Size = new System.Drawing.Size(94, 29);
            this.BtnEliminarCampo.TabIndex = 36;
            this.BtnEliminarCampo.Text = "[Eliminar]";
            this.BtnEliminarCampo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnEliminarCampo.UseVisualStyleBackColor = false;
            this.BtnEliminarCampo.Click += new System.EventHandler(this.BtnEliminarCampo_Click);
            // 
            // BtnAgregarCampo
            // 
            this.BtnAgregarCampo.BackColor = System.Drawing.Color.Transparent;
            this.BtnAgregarCampo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnAgregarCampo.FlatAppearance.BorderSize = 0;
            this.BtnAgregarCampo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnAgregarCampo.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.BtnAgregarCampo.Image = global::Lego.Properties.Resources.agregar_26;
            this.BtnAgregarCampo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAgregarCampo.Location = new System.Drawing.Point(3, 3);
            this.BtnAgregarCampo.Name = "BtnAgregarCampo";
            this.BtnAgregarCampo.Padding = new System.Windows.Forms.Padding(2);
            this.BtnAgregarCampo.Size = new System.Drawing.Size(94, 29);
            this.BtnAgregarCampo.TabIndex = 35;
            this.BtnAgregarCampo.Text = "[Agregar]";
            this.BtnAgregarCampo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAgregarCampo.UseVisualStyleBackColor = false;
            this.BtnAgregarCampo.Click += new System.EventHandler(this.BtnAgregarCampo_Click);
            // 
            // BtnRenombrarCampo
            // 
            this.BtnRenombrarCampo.BackColor = System.Drawing.Color.Transparent;
            this.BtnRenombrarCampo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnRenombrarCampo.Enabled = false;
            this.BtnRenombrarCampo.FlatAppearance.BorderSize = 0;
            this.BtnRenombrarCampo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnRenombrarCampo.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.BtnRenombrarCampo.Image = global::Lego.Properties.Resources.editar_26;
            this.BtnRenombrarCampo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnRenombrarCampo.Location = new System.Drawing.Point(3, 294);
            this.BtnRenombrarCampo.Name = "BtnRenombrarCampo";
            this.BtnRenombrarCampo.Padding = new System.Windows.Forms.Padding(2);
            this.BtnRenombrarCampo.Size = new System.Drawing.Size(194, 29);
            this.BtnRenombrarCampo.TabIndex = 33;
            this.BtnRenombrarCampo.Text = "[Renombrar Campo]";
            this.BtnRenombrarCampo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnRenombrarCampo.UseVisualStyleBackColor = false;
            this.BtnRenombrarCampo.Click += new System.EventHandler(this.BtnRenombrarCampo_Click);
            // 
            // BtnImportar
            // 
            this.BtnImportar.BackColor = System.Drawing.Color.Transparent;
            this.BtnImportar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnImportar.FlatAppearance.BorderSize = 0;
            this.BtnImportar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.BtnImportar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnImportar.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.BtnImportar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnImportar.Image = global::Lego.Properties.Resources.importar_26;
            this.BtnImportar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnImportar.Location = new System.Drawing.Point(3, 434);
            this.BtnImportar.Name = "BtnImportar";
            this.BtnImportar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnImportar.Size = new System.Drawing.Size(194, 29);
            this.BtnImportar.TabIndex = 36;
            this.BtnImportar.Text = "[Bajar datos desde Valvatro]";
            this.BtnImportar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnImportar.UseVisualStyleBackColor = false;
            this.BtnImportar.Click += new System.EventHandler(this.BtnImportar_Click);
            // 
            // BtnExportar
            // 
            this.BtnExportar.BackColor = System.Drawing.Color.Transparent;
            this.BtnExportar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnExportar.FlatAppearance.BorderSize = 0;
            this.BtnExportar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.BtnExportar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnExportar.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.BtnExportar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnExportar.Image = global::Lego.Properties.Resources.exportar_26;
            this.BtnExportar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnExportar.Location = new System.Drawing.Point(3, 399);
            this.BtnExportar.Name = "BtnExportar";
            this.BtnExportar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnExportar.Size = new System.Drawing.Size(194, 29);
            this.BtnExportar.TabIndex = 35;
            this.BtnExportar.Text = "[Subir datos a Valvatro]";
            this.BtnExportar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnExportar.UseVisualStyleBackColor = false;
            this.BtnExportar.Click += new System.EventHandler(this.BtnExportar_Click);
            // 
            // BtnImprimir
            // 
            this.BtnImprimir.BackColor = System.Drawing.Color.Transparent;
            this.BtnImprimir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnImprimir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnImprimir.FlatAppearance.BorderSize = 0;
            this.BtnImprimir.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.BtnImprimir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnImprimir.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.BtnImprimir.Image = global::Lego.Properties.Resources.imprimir_26;
            this.BtnImprimir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnImprimir.Location = new System.Drawing.Point(3, 329);
            this.BtnImprimir.Name = "BtnImprimir";
            this.BtnImprimir.Size = new System.Drawing.Size(194, 29);
            this.BtnImprimir.TabIndex = 37;
            this.BtnImprimir.Text = "[Reporte Impreso]";
            this.BtnImprimir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnImprimir.UseVisualStyleBackColor = false;
            this.BtnImprimir.Click += new System.EventHandler(this.BtnImprimir_Click);
            // 
            // BtnAExcel
            // 
            this.BtnAExcel.BackColor = System.Drawing.Color.Transparent;
            this.BtnAExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnAExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnAExcel.FlatAppearance.BorderSize = 0;
            this.BtnAExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.BtnAExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnAExcel.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.BtnAExcel.Image = global::Lego.Properties.Resources.excell_26;
            this.BtnAExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAExcel.Location = new System.Drawing.Point(3, 364);
            this.BtnAExcel.Name = "BtnAExcel";
            this.BtnAExcel.Size = new System.Drawing.Size(194, 29);
            this.BtnAExcel.TabIndex = 34;
            this.BtnAExcel.Text = "[Reporte Excel]";
            this.BtnAExcel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAExcel.UseVisualStyleBackColor = false;
            this.BtnAExcel.Click += new System.EventHandler(this.BtnAExcel_Click);
            // 
            // tlpBarraSuperior
            // 
            this.tlpBarraSuperior.ColumnCount = 7;
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.Controls.Add(this.txtBusqueda, 1, 0);
            this.tlpBarraSuperior.Controls.Add(this.cmbBusqueda, 0, 0);
            this.tlpBarraSuperior.Controls.Add(this.btnBuscar, 2, 0);
            this.tlpBarraSuperior.Controls.Add(this.BtnAgregar, 4, 0);
            this.tlpBarraSuperior.Controls.Add(this.BtnModificar, 5, 0);
            this.tlpBarraSuperior.Controls.Add(this.BtnEliminar, 6, 0);
            this.tlpBarraSuperior.Controls.Add(this.tlpCSV, 3, 0);
            this.tlpBarraSuperior.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBarraSuperior.Location = new System.Drawing.Point(0, 0);
            this.tlpBarraSuperior.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBarraSuperior.Name = "tlpBarraSuperior";
            this.tlpBarraSuperior.RowCount = 1;
            this.tlpBarraSuperior.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBarraSuperior.Size = new System.Drawing.Size(635, 43);
            this.tlpBarraSuperior.TabIndex = 0;
            // 
            // txtBusqueda
            // 
            this.txtBusqueda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBusqueda.Enabled = false;
            this.txtBusqueda.Font = new System.Drawing.Font("Calibri", 13F);
            this.txtBusqueda.Location = new System.Drawing.Point(153, 3);
            this.txtBusqueda.MaxLength = 30;
            this.txtBusqueda.Name = "txtBusqueda";
            this.txtBusqueda.Size = new System.Drawing.Size(144, 29);
            this.txtBusqueda.TabIndex = 6;
            this.txtBusqueda.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBusqueda_KeyUp_1);
            // 
            // cmbBusqueda
            // 
            this.cmbBusqueda.BackColor = System.Drawing.Color.White;
            this.cmbBusqueda.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(175)))), ((int)(((byte)(175)))));
            this.cmbBusqueda.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbBusqueda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbBusqueda.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBusqueda.Enabled = false;
            this.cmbBusqueda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbBusqueda.Font = new System.Drawing.Font("Calibri", 13F);
            this.cmbBusqueda.ForeColor = System.Drawing.Color.Black;
            this.cmbBusqueda.FormattingEnabled = true;
            this.cmbBusqueda.ItemHeight = 21;
            this.cmbBusqueda.Location = new System.Drawing.Point(3, 3);
            this.cmbBusqueda.Name = "cmbBusqueda";
            this.cmbBusqueda.Size = new System.Drawing.Size(144, 29);
            this.cmbBusqueda.Sorted = false;
            this.cmbBusqueda.TabIndex = 5;
            // 
            // btnBuscar
            // 
            this.btnBuscar.BackColor = System.Drawing.Color.Transparent;
            this.btnBuscar.BackgroundImage = global::Lego.Properties.Resources.Search;
            this.btnBuscar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnBuscar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBuscar.Enabled = false;
            this.btnBuscar.FlatAppearance.BorderSize = 0;
            this.btnBuscar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnBuscar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuscar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnBuscar.Location = new System.Drawing.Point(303, 3);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Padding = new System.Windows.Forms.Padding(2);
            this.btnBuscar.Size = new System.Drawing.Size(26, 37);
            this.btnBuscar.TabIndex = 35;
            this.btnBuscar.UseVisualStyleBackColor = false;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // BtnAgregar
            // 
            this.BtnAgregar.BackgroundImage = global::Lego.Properties.Resources.Agregar;
            this.BtnAgregar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnAgregar.FlatAppearance.BorderSize = 0;
            this.BtnAgregar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.BtnAgregar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnAgregar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BtnAgregar.Location = new System.Drawing.Point(542, 3);
            this.BtnAgregar.Name = "BtnAgregar";
            this.BtnAgregar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnAgregar.Size = new System.Drawing.Size(26, 37);
            this.BtnAgregar.TabIndex = 30;
            this.BtnAgregar.UseVisualStyleBackColor = false;
            this.BtnAgregar.Click += new System.EventHandler(this.BtnAgregar_Click);
            // 
            // BtnModificar
            // 
            this.BtnModificar.BackgroundImage = global::Lego.Properties.Resources.Editar;
            this.BtnModificar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnModificar.FlatAppearance.BorderSize = 0;
            this.BtnModificar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.BtnModificar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnModificar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BtnModificar.Location = new System.Drawing.Point(574, 3);
            this.BtnModificar.Name = "BtnModificar";
            this.BtnModificar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnModificar.Size = new System.Drawing.Size(26, 37);
            this.BtnModificar.TabIndex = 31;
            this.BtnModificar.UseVisualStyleBackColor = false;
            this.BtnModificar.Click += new System.EventHandler(this.BtnModificar_Click);
            // 
            // BtnEliminar
            // 
            this.BtnEliminar.BackgroundImage = global::Lego.Properties.Resources.eliminar_26;
            this.BtnEliminar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnEliminar.FlatAppearance.BorderSize = 0;
            this.BtnEliminar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.BtnEliminar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnEliminar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BtnEliminar.Location = new System.Drawing.Point(606, 3);
            this.BtnEliminar.Name = "BtnEliminar";
            this.BtnEliminar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnEliminar.Size = new System.Drawing.Size(26, 37);
            this.BtnEliminar.TabIndex = 32;
            this.BtnEliminar.UseVisualStyleBackColor = false;
            this.BtnEliminar.Click += new System.EventHandler(this.BtnEliminar_Click);
            // 
            // tlpCSV
            // 
            this.tlpCSV.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpCSV.ColumnCount = 2;
            this.tlpCSV.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCSV.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCSV.Controls.Add(this.btnExportarCSV, 0, 0);
            this.tlpCSV.Controls.Add(this.btnImportarCSV, 0, 0);
            this.tlpCSV.Location = new System.Drawing.Point(335, 3);
            this.tlpCSV.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCSV.Name = "tlpCSV";
            this.tlpCSV.RowCount = 1;
            this.tlpCSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCSV.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tlpCSV.Size = new System.Drawing.Size(200, 37);
            this.tlpCSV.TabIndex = 36;
            // 
            // btnExportarCSV
            // 
            this.btnExportarCSV.BackColor = System.Drawing.Color.Transparent;
            this.btnExportarCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExportarCSV.Enabled = false;
            this.btnExportarCSV.FlatAppearance.BorderSize = 0;
            this.btnExportarCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportarCSV.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportarCSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportarCSV.Location = new System.Drawing.Point(103, 3);
            this.btnExportarCSV.Name = "btnExportarCSV";
            this.btnExportarCSV.Size = new System.Drawing.Size(94, 31);
            this.btnExportarCSV.TabIndex = 37;
            this.btnExportarCSV.Text = "[Exportar CSV]";
            this.btnExportarCSV.UseVisualStyleBackColor = false;
            this.btnExportarCSV.Click += new System.EventHandler(this.btnExportarCSV_Click);
            // 
            // btnImportarCSV
            // 
            this.btnImportarCSV.BackColor = System.Drawing.Color.Transparent;
            this.btnImportarCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnImportarCSV.Enabled = false;
            this.btnImportarCSV.FlatAppearance.BorderSize = 0;
            this.btnImportarCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportarCSV.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportarCSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImportarCSV.Location = new System.Drawing.Point(3, 3);
            this.btnImportarCSV.Name = "btnImportarCSV";
            this.btnImportarCSV.Size = new System.Drawing.Size(94, 31);
            this.btnImportarCSV.TabIndex = 36;
            this.btnImportarCSV.Text = "[Importar CSV]";
            this.btnImportarCSV.UseVisualStyleBackColor = false;
            this.btnImportarCSV.Click += new System.EventHandler(this.btnImportarCSV_Click);
            // 
            // dvgCampos
            // 
            this.dvgCampos.AllowUserToAddRows = false;
            this.dvgCampos.AllowUserToDeleteRows = false;
            this.dvgCampos.AllowUserToResizeRows = false;
            this.dvgCampos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dvgCampos.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dvgCampos.BackgroundColor = System.Drawing.Color.White;
            this.dvgCampos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dvgCampos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dvgCampos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dvgCampos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dvgCampos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dvgCampos.DefaultCellStyle = dataGridViewCellStyle2;
            this.dvgCampos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvgCampos.EnableHeadersVisualStyles = false;
            this.dvgCampos.GridColor = System.Drawing.Color.White;
            this.dvgCampos.Location = new System.Drawing.Point(0, 0);
            this.dvgCampos.MultiSelect = false;
            this.dvgCampos.Name = "dvgCampos";
            this.dvgCampos.ReadOnly = true;
            this.dvgCampos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dvgCampos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dvgCampos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dvgCampos.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dvgCampos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dvgCampos.Size = new System.Drawing.Size(635, 423);
            this.dvgCampos.StandardTab = true;
            this.dvgCampos.TabIndex = 6;
            this.dvgCampos.DataSourceChanged += new System.EventHandler(this.dvgCampos_DataSourceChanged);
            this.dvgCampos.SelectionChanged += new System.EventHandler(this.dvgCampos_SelectionChanged);
            // 
            // excellBG
            // 
            this.excellBG.WorkerReportsProgress = true;
            this.excellBG.WorkerSupportsCancellation = true;
            this.excellBG.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ExcelBG_DoWork);
            this.excellBG.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ExcelBG_ProgressChanged);
            this.excellBG.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ExcelBG_RunWorkerCompleted);
            // 
            // bgwImportarViaUsb
            // 
            this.bgwImportarViaUsb.WorkerReportsProgress = true;
            this.bgwImportarViaUsb.WorkerSupportsCancellation = true;
            this.bgwImportarViaUsb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwImportar_DoWork);
            this.bgwImportarViaUsb.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwImportar_ProgressChanged);
            this.bgwImportarViaUsb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwImportar_RunWorkerCompleted);
            // 
            // bgwImportarViaSerie
            // 
            this.bgwImportarViaSerie.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwImportarViaSerie_DoWork);
            // 
            // FrmPlu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 466);
            this.Name = "FrmPlu";
            this.Text = "Plu";
            this.Load += new System.EventHandler(this.FrmPlu_Load);
            this.Enter += new System.EventHandler(this.FrmPlu_Enter);
            this.pnlBarraIzquierda.ResumeLayout(false);
            this.pnlSuperior.ResumeLayout(false);
            this.pnlCentral.ResumeLayout(false);
            this.tlpPanelIzquierdo.ResumeLayout(false);
            this.tlpBotonesAgregarEliminar.ResumeLayout(false);
            this.tlpBarraSuperior.ResumeLayout(false);
            this.tlpBarraSuperior.PerformLayout();
            this.tlpCSV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dvgCampos)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Paint handler hooked by the designer; it does nothing.
        /// </summary>
        private void tlpPanelIzquierdo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
    }
}
