namespace Lego.CapaInterfaz
{
    partial class FrmIngresaEquipo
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
            this.tlpCuerpo = new System.Windows.Forms.TableLayoutPanel();
            this.lblNumeroSerie = new System.Windows.Forms.Label();
            this.txtNumeroSerie = new System.Windows.Forms.TextBox();
            this.lblNombre = new System.Windows.Forms.Label();
            this.txtNombre = new System.Windows.Forms.TextBox();
            this.lblPuerto = new System.Windows.Forms.Label();
            this.txtPuerto = new System.Windows.Forms.TextBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.lblEsclavo = new System.Windows.Forms.Label();
            this.txtEsclavo = new System.Windows.Forms.TextBox();
            this.btnPickPuerto = new System.Windows.Forms.Button();
            this.lblComunicacion = new System.Windows.Forms.Label();
            this.cmbComunicacion = new System.Windows.Forms.ComboBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.txtPuertoEthernet = new System.Windows.Forms.TextBox();
            this.lblPuertoEthernet = new System.Windows.Forms.Label();
            this.tlpBotones = new System.Windows.Forms.TableLayoutPanel();
            this.BtnGuardarCambiosEquipo = new System.Windows.Forms.Button();
            this.BtnCancelarTreeView = new System.Windows.Forms.Button();
            this.tlpPrincipal = new System.Windows.Forms.TableLayoutPanel();
            this.tlpCuerpo.SuspendLayout();
            this.tlpBotones.SuspendLayout();
            this.tlpPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpCuerpo
            // 
            this.tlpCuerpo.AutoScroll = true;
            this.tlpCuerpo.ColumnCount = 6;
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCuerpo.Controls.Add(this.lblNumeroSerie, 1, 1);
            this.tlpCuerpo.Controls.Add(this.txtNumeroSerie, 1, 3);
            this.tlpCuerpo.Controls.Add(this.lblNombre, 1, 5);
            this.tlpCuerpo.Controls.Add(this.txtNombre, 1, 7);
            this.tlpCuerpo.Controls.Add(this.lblPuerto, 3, 1);
            this.tlpCuerpo.Controls.Add(this.txtPuerto, 3, 3);
            this.tlpCuerpo.Controls.Add(this.lblBaudRate, 3, 5);
            this.tlpCuerpo.Controls.Add(this.cmbBaudRate, 3, 7);
            this.tlpCuerpo.Controls.Add(this.lblEsclavo, 3, 9);
            this.tlpCuerpo.Controls.Add(this.txtEsclavo, 3, 11);
            this.tlpCuerpo.Controls.Add(this.btnPickPuerto, 4, 3);
            this.tlpCuerpo.Controls.Add(this.lblComunicacion, 1, 9);
            this.tlpCuerpo.Controls.Add(this.cmbComunicacion, 1, 11);
            this.tlpCuerpo.Controls.Add(this.lblIP, 5, 1);
            this.tlpCuerpo.Controls.Add(this.txtIP, 5, 3);
            this.tlpCuerpo.Controls.Add(this.txtPuertoEthernet, 5, 7);
            this.tlpCuerpo.Controls.Add(this.lblPuertoEthernet, 5, 5);
            this.tlpCuerpo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCuerpo.Location = new System.Drawing.Point(0, 0);
            this.tlpCuerpo.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCuerpo.Name = "tlpCuerpo";
            this.tlpCuerpo.RowCount = 12;
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCuerpo.Size = new System.Drawing.Size(805, 350);
            this.tlpCuerpo.TabIndex = 0;
            // 
            // lblNumeroSerie
            // 
            this.lblNumeroSerie.AutoSize = true;
            this.lblNumeroSerie.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblNumeroSerie.Location = new System.Drawing.Point(23, 20);
            this.lblNumeroSerie.Name = "lblNumeroSerie";
            this.lblNumeroSerie.Size = new System.Drawing.Size(155, 24);
            this.lblNumeroSerie.TabIndex = 4;
            this.lblNumeroSerie.Text = "Número de Serie";
            this.lblNumeroSerie.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtNumeroSerie
            // 
            this.txtNumeroSerie.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtNumeroSerie.Location = new System.Drawing.Point(23, 78);
            this.txtNumeroSerie.Name = "txtNumeroSerie";
            this.txtNumeroSerie.Size = new System.Drawing.Size(244, 26);
            this.txtNumeroSerie.TabIndex = 0;
            this.txtNumeroSerie.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSolonumerosKeyUp);
            this.txtNumeroSerie.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNumeroSerie_KeyUp);
            // 
            // lblNombre
            // 
            this.lblNombre.AutoSize = true;
            this.lblNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblNombre.Location = new System.Drawing.Point(23, 130);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new System.Drawing.Size(79, 24);
            this.lblNombre.TabIndex = 5;
            this.lblNombre.Text = "Nombre";
            this.lblNombre.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtNombre
            // 
            this.txtNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtNombre.Location = new System.Drawing.Point(23, 188);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new System.Drawing.Size(244, 26);
            this.txtNombre.TabIndex = 1;
            this.txtNombre.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNumeroSerie_KeyUp);
            // 
            // lblPuerto
            // 
            this.lblPuerto.AutoSize = true;
            this.lblPuerto.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblPuerto.Location = new System.Drawing.Point(293, 20);
            this.lblPuerto.Name = "lblPuerto";
            this.lblPuerto.Size = new System.Drawing.Size(65, 24);
            this.lblPuerto.TabIndex = 11;
            this.lblPuerto.Text = "Puerto";
            this.lblPuerto.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtPuerto
            // 
            this.txtPuerto.Enabled = false;
            this.txtPuerto.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtPuerto.Location = new System.Drawing.Point(293, 78);
            this.txtPuerto.Name = "txtPuerto";
            this.txtPuerto.Size = new System.Drawing.Size(244, 26);
            this.txtPuerto.TabIndex = 12;
            this.txtPuerto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSolonumerosKeyUp);
            this.txtPuerto.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNumeroSerie_KeyUp);
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.AutoSize = true;
            this.lblBaudRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblBaudRate.Location = new System.Drawing.Point(293, 130);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Size = new System.Drawing.Size(92, 24);
            this.lblBaudRate.TabIndex = 6;
            this.lblBaudRate.Text = "BaudRate";
            this.lblBaudRate.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.Enabled = false;
            this.cmbBaudRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.cmbBaudRate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Location = new System.Drawing.Point(293, 188);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(244, 28);
            this.cmbBaudRate.TabIndex = 9;
            // 
            // lblEsclavo
            // 
            this.lblEsclavo.AutoSize = true;
            this.lblEsclavo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblEsclavo.Location = new System.Drawing.Point(293, 240);
            this.lblEsclavo.Name = "lblEsclavo";
            this.lblEsclavo.Size = new System.Drawing.Size(76, 24);
            this.lblEsclavo.TabIndex = 7;
            this.lblEsclavo.Text = "Esclavo";
            this.lblEsclavo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtEsclavo
            // 
            this.txtEsclavo.Enabled = false;
            this.txtEsclavo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtEsclavo.Location = new System.Drawing.Point(293, 298);
            this.txtEsclavo.Name = "txtEsclavo";
            this.txtEsclavo.Size = new System.Drawing.Size(244, 26);
            this.txtEsclavo.TabIndex = 3;
            this.txtEsclavo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSolonumerosKeyUp);
            this.txtEsclavo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNumeroSerie_KeyUp);
            // 
            // btnPickPuerto
            // 
            this.btnPickPuerto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPickPuerto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickPuerto.Location = new System.Drawing.Point(543, 78);
            this.btnPickPuerto.Name = "btnPickPuerto";
            this.btnPickPuerto.Size = new System.Drawing.Size(29, 29);
            this.btnPickPuerto.TabIndex = 15;
            this.btnPickPuerto.Text = "...";
            this.btnPickPuerto.UseVisualStyleBackColor = true;
            this.btnPickPuerto.Click += new System.EventHandler(this.btnPickPuerto_Click);
            // 
            // lblComunicacion
            // 
            this.lblComunicacion.AutoSize = true;
            this.lblComunicacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblComunicacion.Location = new System.Drawing.Point(23, 240);
            this.lblComunicacion.Name = "lblComunicacion";
            this.lblComunicacion.Size = new System.Drawing.Size(132, 24);
            this.lblComunicacion.TabIndex = 16;
            this.lblComunicacion.Text = "Comunicación";
            // 
            // cmbComunicacion
            // 
            this.cmbComunicacion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComunicacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.cmbComunicacion.FormattingEnabled = true;
            this.cmbComunicacion.Location = new System.Drawing.Point(23, 298);
            this.cmbComunicacion.Name = "cmbComunicacion";
            this.cmbComunicacion.Size = new System.Drawing.Size(244, 28);
            this.cmbComunicacion.TabIndex = 17;
            this.cmbComunicacion.SelectedIndexChanged += new System.EventHandler(this.cmbComunicacion_SelectedIndexChanged);
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblIP.Location = new System.Drawing.Point(578, 20);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(111, 24);
            this.lblIP.TabIndex = 18;
            this.lblIP.Text = "Dirección IP";
            // 
            // txtIP
            // 
            this.txtIP.Enabled = false;
            this.txtIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtIP.Location = new System.Drawing.Point(578, 78);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(224, 26);
            this.txtIP.TabIndex = 19;
            // 
            // txtPuertoEthernet
            // 
            this.txtPuertoEthernet.Enabled = false;
            this.txtPuertoEthernet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtPuertoEthernet.Location = new System.Drawing.Point(578, 188);
            this.txtPuertoEthernet.Name = "txtPuertoEthernet";
            this.txtPuertoEthernet.Size = new System.Drawing.Size(224, 26);
            this.txtPuertoEthernet.TabIndex = 20;
            this.txtPuertoEthernet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSolonumerosKeyUp);
            // 
            // lblPuertoEthernet
            // 
            this.lblPuertoEthernet.AutoSize = true;
            this.lblPuertoEthernet.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPuertoEthernet.Location = new System.Drawing.Point(578, 130);
            this.lblPuertoEthernet.Name = "lblPuertoEthernet";
            this.lblPuertoEthernet.Size = new System.Drawing.Size(65, 24);
            this.lblPuertoEthernet.TabIndex = 21;
            this.lblPuertoEthernet.Text = "Puerto";
            // 
            // tlpBotones
            // 
            this.tlpBotones.ColumnCount = 4;
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tlpBotones.Controls.Add(this.BtnGuardarCambiosEquipo, 2, 0);
            this.tlpBotones.Controls.Add(this.BtnCancelarTreeView, 1, 0);
            this.tlpBotones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBotones.Location = new System.Drawing.Point(0, 350);
            this.tlpBotones.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBotones.Name = "tlpBotones";
            this.tlpBotones.RowCount = 1;
            this.tlpBotones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBotones.Size = new System.Drawing.Size(805, 35);
            this.tlpBotones.TabIndex = 8;
            // 
            // BtnGuardarCambiosEquipo
            // 
            this.BtnGuardarCambiosEquipo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(111)))), ((int)(((byte)(193)))));
            this.BtnGuardarCambiosEquipo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnGuardarCambiosEquipo.FlatAppearance.BorderSize = 0;
            this.BtnGuardarCambiosEquipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnGuardarCambiosEquipo.ForeColor = System.Drawing.Color.White;
            this.BtnGuardarCambiosEquipo.Location = new System.Drawing.Point(304, 3);
            this.BtnGuardarCambiosEquipo.Name = "BtnGuardarCambiosEquipo";
            this.BtnGuardarCambiosEquipo.Size = new System.Drawing.Size(194, 29);
            this.BtnGuardarCambiosEquipo.TabIndex = 32;
            this.BtnGuardarCambiosEquipo.Text = "Ingresar";
            this.BtnGuardarCambiosEquipo.UseVisualStyleBackColor = false;
            this.BtnGuardarCambiosEquipo.Click += new System.EventHandler(this.BtnGuardarCambiosEquipo_Click_1);
            // 
            // BtnCancelarTreeView
            // 
            this.BtnCancelarTreeView.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelarTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnCancelarTreeView.FlatAppearance.BorderSize = 0;
            this.BtnCancelarTreeView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelarTreeView.Location = new System.Drawing.Point(104, 3);
            this.BtnCancelarTreeView.Name = "BtnCancelarTreeView";
            this.BtnCancelarTreeView.Size = new System.Drawing.Size(194, 29);
            this.BtnCancelarTreeView.TabIndex = 33;
            this.BtnCancelarTreeView.Text = "Cancelar";
            this.BtnCancelarTreeView.UseVisualStyleBackColor = false;
            this.BtnCancelarTreeView.Click += new System.EventHandler(this.BtnCancelarTreeView_Click);
            // 
            // tlpPrincipal
            // 
            this.tlpPrincipal.ColumnCount = 1;
            this.tlpPrincipal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPrincipal.Controls.Add(this.tlpCuerpo, 0, 0);
            this.tlpPrincipal.Controls.Add(this.tlpBotones, 0, 1);
            this.tlpPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPrincipal.Location = new System.Drawing.Point(0, 0);
            this.tlpPrincipal.Margin = new System.Windows.Forms.Padding(0);
            this.tlpPrincipal.Name = "tlpPrincipal";
            this.tlpPrincipal.RowCount = 3;
            this.tlpPrincipal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this.tlpPrincipal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpPrincipal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPrincipal.Size = new System.Drawing.Size(805, 591);
            this.tlpPrincipal.TabIndex = 1;
            // 
            // FrmIngresaEquipo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 591);
            this.Controls.Add(this.tlpPrincipal);
            this.Name = "FrmIngresaEquipo";
            this.Text = "FrmNuevoEquipo";
            this.Load += new System.EventHandler(this.FrmIngresaEquipo_Load);
            this.tlpCuerpo.ResumeLayout(false);
            this.tlpCuerpo.PerformLayout();
            this.tlpBotones.ResumeLayout(false);
            this.tlpPrincipal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tlpCuerpo;
        private System.Windows.Forms.TextBox txtNumeroSerie;
        private System.Windows.Forms.TextBox txtNombre;
        private System.Windows.Forms.Label lblNumeroSerie;
        private System.Windows.Forms.Label lblNombre;
        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.Label lblEsclavo;
        private System.Windows.Forms.TableLayoutPanel tlpBotones;
        private System.Windows.Forms.Button BtnCancelarTreeView;
        private System.Windows.Forms.Button BtnGuardarCambiosEquipo;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.Label lblPuerto;
        private System.Windows.Forms.TextBox txtPuerto;
        private System.Windows.Forms.TableLayoutPanel tlpPrincipal;
        private System.Windows.Forms.TextBox txtEsclavo;
        private System.Windows.Forms.Button btnPickPuerto;
        private System.Windows.Forms.Label lblComunicacion;
        private System.Windows.Forms.ComboBox cmbComunicacion;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.TextBox txtPuertoEthernet;
        private System.Windows.Forms.Label lblPuertoEthernet;
    }
}
