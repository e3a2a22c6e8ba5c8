namespace Lego.CapaInterfaz
{
    partial class FrmFormularios
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tblPanelIzquierdo;
        private System.Windows.Forms.Button btnGuardarFormularios;
        private System.Windows.Forms.Button btnBajarFormularios;
        public System.Windows.Forms.DataGridView dgvFormularios;
        private System.Windows.Forms.TableLayoutPanel tlpBarraSuperior;
        private System.Windows.Forms.Button BtnAgregar;
        private System.Windows.Forms.Button BtnEliminar;
        private System.Windows.Forms.ProgressBar pgbPorcentaje;
        private System.Windows.Forms.Button btnCarpeta;
        private System.Windows.Forms.Button btnRefresh;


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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFormularios));
            this.tblPanelIzquierdo = new System.Windows.Forms.TableLayoutPanel();
            this.btnBajarFormularios = new System.Windows.Forms.Button();
            this.btnGuardarFormularios = new System.Windows.Forms.Button();
            this.pgbPorcentaje = new System.Windows.Forms.ProgressBar();
            this.dgvFormularios = new System.Windows.Forms.DataGridView();
            this.tlpBarraSuperior = new System.Windows.Forms.TableLayoutPanel();
            this.btnCarpeta = new System.Windows.Forms.Button();
            this.BtnEliminar = new System.Windows.Forms.Button();
            this.BtnAgregar = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.pnlBarraIzquierda.SuspendLayout();
            this.pnlSuperior.SuspendLayout();
            this.pnlCentral.SuspendLayout();
            this.tblPanelIzquierdo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormularios)).BeginInit();
            this.tlpBarraSuperior.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBarraIzquierda
            // 
            this.pnlBarraIzquierda.Controls.Add(this.tblPanelIzquierdo);
            // 
            // pnlSuperior
            // 
            this.pnlSuperior.Controls.Add(this.tlpBarraSuperior);
            this.pnlSuperior.Size = new System.Drawing.Size(650, 43);
            // 
            // pnlCentral
            // 
            this.pnlCentral.Controls.Add(this.dgvFormularios);
            this.pnlCentral.Size = new System.Drawing.Size(650, 425);
            // 
            // tblPanelIzquierdo
            // 
            this.tblPanelIzquierdo.BackColor = System.Drawing.Color.Transparent;
            this.tblPanelIzquierdo.ColumnCount = 1;
            this.tblPanelIzquierdo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanelIzquierdo.Controls.Add(this.btnBajarFormularios, 0, 3);
            this.tblPanelIzquierdo.Controls.Add(this.btnGuardarFormularios, 0, 2);
            this.tblPanelIzquierdo.Controls.Add(this.pgbPorcentaje, 0, 1);
            this.tblPanelIzquierdo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPanelIzquierdo.Location = new System.Drawing.Point(0, 0);
            this.tblPanelIzquierdo.Name = "tblPanelIzquierdo";
            this.tblPanelIzquierdo.RowCount = 4;
            this.tblPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPanelIzquierdo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPanelIzquierdo.Size = new System.Drawing.Size(200, 468);
            this.tblPanelIzquierdo.TabIndex = 10;
            this.tblPanelIzquierdo.Paint += new System.Windows.Forms.PaintEventHandler(this.tblPanelIzquierdo_Paint);
            // 
            // btnBajarFormularios
            // 
            this.btnBajarFormularios.BackColor = System.Drawing.Color.Transparent;
            this.btnBajarFormularios.FlatAppearance.BorderSize = 0;
            this.btnBajarFormularios.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.btnBajarFormularios.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBajarFormularios.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnBajarFormularios.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBajarFormularios.Image = global::Lego.Properties.Resources.importar_26;
            this.btnBajarFormularios.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBajarFormularios.Location = new System.Drawing.Point(3, 436);
            this.btnBajarFormularios.Name = "btnBajarFormularios";
            this.btnBajarFormularios.Padding = new System.Windows.Forms.Padding(2);
            this.btnBajarFormularios.Size = new System.Drawing.Size(194, 29);
            this.btnBajarFormularios.TabIndex = 7;
            this.btnBajarFormularios.Text = "Bajar datos desde Valvatro";
            this.btnBajarFormularios.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBajarFormularios.UseVisualStyleBackColor = false;
            this.btnBajarFormularios.Click += new System.EventHandler(this.btnBajarFormularios_Click);
            // 
            // btnGuardarFormularios
            // 
            this.btnGuardarFormularios.BackColor = System.Drawing.Color.Transparent;
            this.btnGuardarFormularios.FlatAppearance.BorderSize = 0;
            this.btnGuardarFormularios.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.btnGuardarFormularios.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGuardarFormularios.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnGuardarFormularios.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGuardarFormularios.Image = global::Lego.Properties.Resources.exportar_26;
            this.btnGuardarFormularios.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGuardarFormularios.Location = new System.Drawing.Point(3, 401);
            this.btnGuardarFormularios.Name = "btnGuardarFormularios";
            this.btnGuardarFormularios.Padding = new System.Windows.Forms.Padding(2);
            this.btnGuardarFormularios.Size = new System.Drawing.Size(194, 29);
            this.btnGuardarFormularios.TabIndex = 6;
            this.btnGuardarFormularios.Text = "Subir datos a Valvatro";
            this.btnGuardarFormularios.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGuardarFormularios.UseVisualStyleBackColor = false;
            this.btnGuardarFormularios.Click += new System.EventHandler(this.btnGuardarFormularios_Click);
            // 
            // pgbPorcentaje
            // 
            this.pgbPorcentaje.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgbPorcentaje.Location = new System.Drawing.Point(3, 366);
            this.pgbPorcentaje.Name = "pgbPorcentaje";
            this.pgbPorcentaje.Size = new System.Drawing.Size(194, 29);
            this.pgbPorcentaje.TabIndex = 8;
            this.pgbPorcentaje.Visible = false;
            // 
            // dgvFormularios
            // 
            this.dgvFormularios.AllowUserToAddRows = false;
            this.dgvFormularios.AllowUserToDeleteRows = false;
            this.dgvFormularios.AllowUserToResizeRows = false;
            this.dgvFormularios.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFormularios.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvFormularios.BackgroundColor = System.Drawing.Color.White;
            this.dgvFormularios.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFormularios.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvFormularios.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFormularios.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFormularios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvFormularios.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvFormularios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFormularios.EnableHeadersVisualStyles = false;
            this.dgvFormularios.GridColor = System.Drawing.Color.White;
            this.dgvFormularios.Location = new System.Drawing.Point(0, 0);
            this.dgvFormularios.Name = "dgvFormularios";
            this.dgvFormularios.ReadOnly = true;
            this.dgvFormularios.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFormularios.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvFormularios.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvFormularios.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvFormularios.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFormularios.Size = new System.Drawing.Size(650, 425);
            this.dgvFormularios.StandardTab = true;
            this.dgvFormularios.TabIndex = 11;
            // 
            // tlpBarraSuperior
            // 
            this.tlpBarraSuperior.BackColor = System.Drawing.Color.Transparent;
            this.tlpBarraSuperior.ColumnCount = 5;
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBarraSuperior.Controls.Add(this.btnCarpeta, 1, 0);
            this.tlpBarraSuperior.Controls.Add(this.BtnEliminar, 4, 0);
            this.tlpBarraSuperior.Controls.Add(this.BtnAgregar, 3, 0);
            this.tlpBarraSuperior.Controls.Add(this.btnRefresh, 2, 0);
            this.tlpBarraSuperior.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBarraSuperior.Location = new System.Drawing.Point(0, 0);
            this.tlpBarraSuperior.Name = "tlpBarraSuperior";
            this.tlpBarraSuperior.RowCount = 1;
            this.tlpBarraSuperior.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBarraSuperior.Size = new System.Drawing.Size(650, 43);
            this.tlpBarraSuperior.TabIndex = 1;
            // 
            // btnCarpeta
            // 
            this.btnCarpeta.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCarpeta.BackColor = System.Drawing.Color.Transparent;
            this.btnCarpeta.BackgroundImage = global::Lego.Properties.Resources.Folder;
            this.btnCarpeta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCarpeta.FlatAppearance.BorderSize = 0;
            this.btnCarpeta.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnCarpeta.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCarpeta.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnCarpeta.Location = new System.Drawing.Point(525, 3);
            this.btnCarpeta.Name = "btnCarpeta";
            this.btnCarpeta.Padding = new System.Windows.Forms.Padding(2);
            this.btnCarpeta.Size = new System.Drawing.Size(26, 37);
            this.btnCarpeta.TabIndex = 6;
            this.btnCarpeta.UseVisualStyleBackColor = false;
            this.btnCarpeta.Click += new System.EventHandler(this.btnCarpeta_Click);
            // 
            // BtnEliminar
            // 
            this.BtnEliminar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEliminar.BackColor = System.Drawing.Color.Transparent;
            this.BtnEliminar.BackgroundImage = global::Lego.Properties.Resources.Eliminar;
            this.BtnEliminar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnEliminar.FlatAppearance.BorderSize = 0;
            this.BtnEliminar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.BtnEliminar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnEliminar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BtnEliminar.Image = global::Lego.Properties.Resources.Eliminar;
            this.BtnEliminar.Location = new System.Drawing.Point(621, 3);
            this.BtnEliminar.Name = "BtnEliminar";
            this.BtnEliminar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnEliminar.Size = new System.Drawing.Size(26, 37);
            this.BtnEliminar.TabIndex = 5;
            this.BtnEliminar.UseVisualStyleBackColor = false;
            this.BtnEliminar.Click += new System.EventHandler(this.BtnEliminar_Click);
            // 
            // BtnAgregar
            // 
            this.BtnAgregar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAgregar.BackColor = System.Drawing.Color.Transparent;
            this.BtnAgregar.BackgroundImage = global::Lego.Properties.Resources.Agregar;
            this.BtnAgregar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnAgregar.FlatAppearance.BorderSize = 0;
            this.BtnAgregar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.BtnAgregar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnAgregar.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BtnAgregar.Location = new System.Drawing.Point(589, 3);
            this.BtnAgregar.Name = "BtnAgregar";
            this.BtnAgregar.Padding = new System.Windows.Forms.Padding(2);
            this.BtnAgregar.Size = new System.Drawing.Size(26, 37);
            this.BtnAgregar.TabIndex = 3;
            this.BtnAgregar.UseVisualStyleBackColor = false;
            this.BtnAgregar.Click += new System.EventHandler(this.BtnAgregar_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.BackgroundImage")));
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnRefresh.Location = new System.Drawing.Point(557, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Padding = new System.Windows.Forms.Padding(2);
            this.btnRefresh.Size = new System.Drawing.Size(26, 37);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // FrmFormularios
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 468);
            this.Name = "FrmFormularios";
            this.Text = "FrmFormularios";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFormularios_FormClosing);
            this.Load += new System.EventHandler(this.FrmFormularios_Load);
            this.Enter += new System.EventHandler(this.FrmFormularios_Enter);
            this.pnlBarraIzquierda.ResumeLayout(false);
            this.pnlSuperior.ResumeLayout(false);
            this.pnlCentral.ResumeLayout(false);
            this.tblPanelIzquierdo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormularios)).EndInit();
            this.tlpBarraSuperior.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
