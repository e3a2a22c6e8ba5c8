namespace Lego.CapaInterfaz
{
    partial class FormularioMDI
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioMDI));
            this.cmbEquipoSeleccionado = new System.Windows.Forms.ComboBox();
            this.cmbVentanas = new System.Windows.Forms.ComboBox();
            this.tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this.pcbLogo = new System.Windows.Forms.PictureBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblNotification = new System.Windows.Forms.Label();
            this.pBoxLlave = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNombreComercial = new System.Windows.Forms.TextBox();
            this.ctbControlBox = new WindowControlBox();
            this.tlpCombos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxLlave)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbEquipoSeleccionado
            // 
            this.cmbEquipoSeleccionado.DisplayMember = "Nombre";
            this.cmbEquipoSeleccionado.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbEquipoSeleccionado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEquipoSeleccionado.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbEquipoSeleccionado.FormattingEnabled = true;
            this.cmbEquipoSeleccionado.Location = new System.Drawing.Point(135, 3);
            this.cmbEquipoSeleccionado.Name = "cmbEquipoSeleccionado";
            this.cmbEquipoSeleccionado.Size = new System.Drawing.Size(126, 26);
            this.cmbEquipoSeleccionado.TabIndex = 1;
            this.cmbEquipoSeleccionado.Tag = "";
            this.cmbEquipoSeleccionado.SelectedIndexChanged += new System.EventHandler(this.cmbEquipoSeleccionado_SelectedIndexChanged);
            // 
            // cmbVentanas
            // 
            this.cmbVentanas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbVentanas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVentanas.Enabled = false;
            this.cmbVentanas.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbVentanas.FormattingEnabled = true;
            this.cmbVentanas.Location = new System.Drawing.Point(3, 3);
            this.cmbVentanas.Name = "cmbVentanas";
            this.cmbVentanas.Size = new System.Drawing.Size(126, 26);
            this.cmbVentanas.TabIndex = 0;
            this.cmbVentanas.SelectedIndexChanged += new System.EventHandler(this.cmbVentanas_SelectedIndexChanged);
            // 
            // tlpCombos
            // 
            this.tlpCombos.BackColor = System.Drawing.Color.Transparent;
            this.tlpCombos.ColumnCount = 2;
            this.tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCombos.Controls.Add(this.cmbEquipoSeleccionado, 1, 0);
            this.tlpCombos.Controls.Add(this.cmbVentanas, 0, 0);
            this.tlpCombos.Location = new System.Drawing.Point(52, 28);
            this.tlpCombos.Name = "tlpCombos";
            this.tlpCombos.RowCount = 1;
            this.tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tlpCombos.Size = new System.Drawing.Size(264, 29);
            this.tlpCombos.TabIndex = 34;
            // 
            // pcbLogo
            // 
            this.pcbLogo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pcbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pcbLogo.Image = global::Lego.Properties.Resources.Logo;
            this.pcbLogo.Location = new System.Drawing.Point(319, 7);
            this.pcbLogo.Name = "pcbLogo";
            this.pcbLogo.Size = new System.Drawing.Size(100, 50);
            this.pcbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pcbLogo.TabIndex = 29;
            this.pcbLogo.TabStop = false;
            this.pcbLogo.DoubleClick += new System.EventHandler(this.pcbLogo_DoubleClick);
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersion.Font = new System.Drawing.Font("Segoe UI", 14.25F);
            this.lblVersion.ForeColor = System.Drawing.Color.White;
            this.lblVersion.Location = new System.Drawing.Point(618, 41);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(96, 25);
            this.lblVersion.TabIndex = 0;
            // 
            // lblNotification
            // 
            this.lblNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNotification.AutoSize = true;
            this.lblNotification.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotification.ForeColor = System.Drawing.Color.White;
            this.lblNotification.Location = new System.Drawing.Point(600, 41);
            this.lblNotification.Name = "lblNotification";
            this.lblNotification.Size = new System.Drawing.Size(22, 25);
            this.lblNotification.TabIndex = 36;
            this.lblNotification.Text = "0";
            // 
            // pBoxLlave
            // 
            this.pBoxLlave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pBoxLlave.Image = global::Lego.Properties.Resources.key;
            this.pBoxLlave.Location = new System.Drawing.Point(573, 41);
            this.pBoxLlave.Name = "pBoxLlave";
            this.pBoxLlave.Size = new System.Drawing.Size(25, 25);
            this.pBoxLlave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pBoxLlave.TabIndex = 36;
            this.pBoxLlave.TabStop = false;
            this.pBoxLlave.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(632, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 70);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // txtNombreComercial
            // 
            this.txtNombreComercial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNombreComercial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.txtNombreComercial.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNombreComercial.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNombreComercial.ForeColor = System.Drawing.SystemColors.Window;
            this.txtNombreComercial.Location = new System.Drawing.Point(486, 40);
            this.txtNombreComercial.Name = "txtNombreComercial";
            this.txtNombreComercial.ReadOnly = true;
            this.txtNombreComercial.Size = new System.Drawing.Size(87, 26);
            this.txtNombreComercial.TabIndex = 40;
            this.txtNombreComercial.Text = "Lego";
            this.txtNombreComercial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctbControlBox
            // 
            this.ctbControlBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctbControlBox.BackColor = System.Drawing.Color.Transparent;
            this.ctbControlBox.Location = new System.Drawing.Point(637, 7);
            this.ctbControlBox.Name = "ctbControlBox";
            this.ctbControlBox.Size = new System.Drawing.Size(120, 30);
            this.ctbControlBox.TabIndex = 30;
            // 
            // FormularioMDI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.ClientSize = new System.Drawing.Size(760, 500);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtNombreComercial);
            this.Controls.Add(this.pBoxLlave);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblNotification);
            this.Controls.Add(this.tlpCombos);
            this.Controls.Add(this.pcbLogo);
            this.Controls.Add(this.ctbControlBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MinimumSize = new System.Drawing.Size(760, 500);
            this.Name = "FormularioMDI";
            this.Padding = new System.Windows.Forms.Padding(0, 70, 0, 0);
            this.Text = "Lego ";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormularioMDI_FormClosed);
            this.Load += new System.EventHandler(this.FormularioMDI_Load);
            this.DoubleClick += new System.EventHandler(this.FormularioMDI_DoubleClick);
            this.tlpCombos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxLlave)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pcbLogo;
        private WindowControlBox ctbControlBox;
        public System.Windows.Forms.ComboBox cmbVentanas;
        public System.Windows.Forms.Label lblNotification;
        public System.Windows.Forms.ComboBox cmbEquipoSeleccionado;
        private System.Windows.Forms.TableLayoutPanel tlpCombos;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.PictureBox pBoxLlave;
        public System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtNombreComercial;
    }
}
