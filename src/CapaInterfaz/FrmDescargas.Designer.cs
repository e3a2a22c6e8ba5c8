namespace Lego.CapaInterfaz
{
    partial class FrmDescargas
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnImportarAudit = new System.Windows.Forms.Button();
            this.BtnCancelaImportacion = new System.Windows.Forms.Button();
            this.flpProgreso = new System.Windows.Forms.FlowLayoutPanel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.dgvEquipos = new System.Windows.Forms.DataGridView();
            this.colSeleccionado = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colNombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNroSerie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPuerto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEsclavo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlBarraIzquierda.SuspendLayout();
            this.pnlCentral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEquipos)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBarraIzquierda
            // 
            this.pnlBarraIzquierda.Controls.Add(this.flpProgreso);
            this.pnlBarraIzquierda.Controls.Add(this.BtnCancelaImportacion);
            this.pnlBarraIzquierda.Controls.Add(this.btnImportarAudit);
            this.pnlBarraIzquierda.Size = new System.Drawing.Size(207, 450);
            // 
            // pnlSuperior
            // 
            this.pnlSuperior.Location = new System.Drawing.Point(207, 0);
            this.pnlSuperior.Size = new System.Drawing.Size(593, 43);
            // 
            // pnlCentral
            // 
            this.pnlCentral.Controls.Add(this.dgvEquipos);
            this.pnlCentral.Location = new System.Drawing.Point(207, 43);
            this.pnlCentral.Size = new System.Drawing.Size(593, 407);
            // 
            // btnImportarAudit
            // 
            this.btnImportarAudit.BackColor = System.Drawing.Color.Transparent;
            this.btnImportarAudit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnImportarAudit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnImportarAudit.FlatAppearance.BorderSize = 0;
            this.btnImportarAudit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.btnImportarAudit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportarAudit.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnImportarAudit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnImportarAudit.Image = global::Lego.Properties.Resources.importar_26;
            this.btnImportarAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImportarAudit.Location = new System.Drawing.Point(0, 412);
            this.btnImportarAudit.Margin = new System.Windows.Forms.Padding(0);
            this.btnImportarAudit.Name = "btnImportarAudit";
            this.btnImportarAudit.Size = new System.Drawing.Size(207, 38);
            this.btnImportarAudit.TabIndex = 37;
            this.btnImportarAudit.Text = "[Bajar datos desde Valvatro]";
            this.btnImportarAudit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImportarAudit.UseVisualStyleBackColor = false;
            this.btnImportarAudit.Click += new System.EventHandler(this.btnImportarAudit_Click);
            // 
            // BtnCancelaImportacion
            // 
            this.BtnCancelaImportacion.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelaImportacion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BtnCancelaImportacion.FlatAppearance.BorderSize = 0;
            this.BtnCancelaImportacion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelaImportacion.Location = new System.Drawing.Point(0, 377);
            this.BtnCancelaImportacion.Margin = new System.Windows.Forms.Padding(0);
            this.BtnCancelaImportacion.Name = "BtnCancelaImportacion";
            this.BtnCancelaImportacion.Size = new System.Drawing.Size(207, 35);
            this.BtnCancelaImportacion.TabIndex = 42;
            this.BtnCancelaImportacion.Text = "[Detener]";
            this.BtnCancelaImportacion.UseVisualStyleBackColor = false;
            this.BtnCancelaImportacion.Visible = false;
            this.BtnCancelaImportacion.Click += new System.EventHandler(this.BtnCancelaImportacion_Click);
            // 
            // flpProgreso
            // 
            this.flpProgreso.AutoScroll = true;
            this.flpProgreso.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpProgreso.Location = new System.Drawing.Point(0, 0);
            this.flpProgreso.Name = "flpProgreso";
            this.flpProgreso.Size = new System.Drawing.Size(207, 377);
            this.flpProgreso.TabIndex = 43;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon1_MouseDoubleClick);
            // 
            // dgvEquipos
            // 
            this.dgvEquipos.AllowUserToAddRows = false;
            this.dgvEquipos.AllowUserToDeleteRows = false;
            this.dgvEquipos.AllowUserToResizeRows = false;
            this.dgvEquipos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvEquipos.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvEquipos.BackgroundColor = System.Drawing.Color.White;
            this.dgvEquipos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvEquipos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvEquipos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvEquipos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvEquipos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEquipos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSeleccionado,
            this.colNombre,
            this.colNroSerie,
            this.colPuerto,
            this.colEsclavo});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvEquipos.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvEquipos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEquipos.EnableHeadersVisualStyles = false;
            this.dgvEquipos.GridColor = System.Drawing.Color.White;
            this.dgvEquipos.Location = new System.Drawing.Point(0, 0);
            this.dgvEquipos.MultiSelect = false;
            this.dgvEquipos.Name = "dgvEquipos";
            this.dgvEquipos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvEquipos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvEquipos.RowHeadersVisible = false;
            this.dgvEquipos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvEquipos.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvEquipos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEquipos.Size = new System.Drawing.Size(593, 407);
            this.dgvEquipos.StandardTab = true;
            this.dgvEquipos.TabIndex = 11;
            this.dgvEquipos.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEquipos_CellContentClick);
            this.dgvEquipos.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvEquipos_CurrentCellDirtyStateChanged);
            // 
            // colSeleccionado
            // 
            this.colSeleccionado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSeleccionado.FalseValue = "false";
            this.colSeleccionado.HeaderText = "";
            this.colSeleccionado.Name = "colSeleccionado";
            this.colSeleccionado.TrueValue = "true";
            this.colSeleccionado.Width = 5;
            // 
            // colNombre
            // 
            this.colNombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNombre.DataPropertyName = "Nombre";
            this.colNombre.FillWeight = 84.47727F;
            this.colNombre.HeaderText = "Nombre";
            this.colNombre.Name = "colNombre";
            // 
            // colNroSerie
            // 
            this.colNroSerie.DataPropertyName = "Nro_Serie";
            this.colNroSerie.FillWeight = 84.47727F;
            this.colNroSerie.HeaderText = "Nº Serie";
            this.colNroSerie.Name = "colNroSerie";
            // 
            // colPuerto
            // 
            this.colPuerto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPuerto.DataPropertyName = "Puerto";
            this.colPuerto.FillWeight = 84.47727F;
            this.colPuerto.HeaderText = "Puerto COM / IP";
            this.colPuerto.Name = "colPuerto";
            // 
            // colEsclavo
            // 
            this.colEsclavo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colEsclavo.DataPropertyName = "Esclavo";
            this.colEsclavo.FillWeight = 84.47727F;
            this.colEsclavo.HeaderText = "Esclavo";
            this.colEsclavo.Name = "colEsclavo";
            // 
            // FrmDescargas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FrmDescargas";
            this.Text = "FrmDescargas";
            this.Shown += new System.EventHandler(this.FrmDescargas_Shown);
            this.pnlBarraIzquierda.ResumeLayout(false);
            this.pnlCentral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEquipos)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnImportarAudit;
        private System.Windows.Forms.Button BtnCancelaImportacion;
        private System.Windows.Forms.FlowLayoutPanel flpProgreso;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        public System.Windows.Forms.DataGridView dgvEquipos;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSeleccionado;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNroSerie;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPuerto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEsclavo;
    }
}
