namespace Lego.CapaInterfaz
{
    partial class FrmNuevoTicketInicio
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.tlpCuerpo = new System.Windows.Forms.TableLayoutPanel();
            this.lblTicketInicial = new System.Windows.Forms.Label();
            this.txtTicketInicial = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnCancelarTreeView = new System.Windows.Forms.Button();
            this.BtnGuardarCambiosEquipo = new System.Windows.Forms.Button();
            this.tlpCuerpo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpCuerpo
            // 
            this.tlpCuerpo.ColumnCount = 3;
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCuerpo.Controls.Add(this.lblTicketInicial, 1, 1);
            this.tlpCuerpo.Controls.Add(this.txtTicketInicial, 1, 2);
            this.tlpCuerpo.Controls.Add(this.tableLayoutPanel1, 1, 4);
            this.tlpCuerpo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCuerpo.Location = new System.Drawing.Point(0, 0);
            this.tlpCuerpo.Name = "tlpCuerpo";
            this.tlpCuerpo.RowCount = 6;
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCuerpo.Size = new System.Drawing.Size(726, 153);
            this.tlpCuerpo.TabIndex = 0;
            // 
            // lblTicketInicial
            // 
            this.lblTicketInicial.AutoSize = true;
            this.lblTicketInicial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTicketInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblTicketInicial.Location = new System.Drawing.Point(23, 20);
            this.lblTicketInicial.Name = "lblTicketInicial";
            this.lblTicketInicial.Size = new System.Drawing.Size(244, 25);
            this.lblTicketInicial.TabIndex = 4;
            this.lblTicketInicial.Text = "Ticket Inicial";
            // 
            // txtTicketInicial
            // 
            this.txtTicketInicial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTicketInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.txtTicketInicial.Location = new System.Drawing.Point(23, 48);
            this.txtTicketInicial.Name = "txtTicketInicial";
            this.txtTicketInicial.Size = new System.Drawing.Size(244, 26);
            this.txtTicketInicial.TabIndex = 0;
            this.txtTicketInicial.Text = "1";
            this.txtTicketInicial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTicketInicial.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTicketInicial_KeyUp);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.BtnCancelarTreeView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnGuardarCambiosEquipo, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(20, 100);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 35);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // BtnCancelarTreeView
            // 
            this.BtnCancelarTreeView.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelarTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnCancelarTreeView.FlatAppearance.BorderSize = 0;
            this.BtnCancelarTreeView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelarTreeView.Location = new System.Drawing.Point(128, 3);
            this.BtnCancelarTreeView.Name = "BtnCancelarTreeView";
            this.BtnCancelarTreeView.Size = new System.Drawing.Size(119, 29);
            this.BtnCancelarTreeView.TabIndex = 33;
            this.BtnCancelarTreeView.Text = "Cancelar";
            this.BtnCancelarTreeView.UseVisualStyleBackColor = false;
            this.BtnCancelarTreeView.Click += new System.EventHandler(this.BtnCancelarTreeView_Click);
            // 
            // BtnGuardarCambiosEquipo
            // 
            this.BtnGuardarCambiosEquipo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(111)))), ((int)(((byte)(193)))));
            this.BtnGuardarCambiosEquipo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnGuardarCambiosEquipo.FlatAppearance.BorderSize = 0;
            this.BtnGuardarCambiosEquipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnGuardarCambiosEquipo.ForeColor = System.Drawing.Color.White;
            this.BtnGuardarCambiosEquipo.Location = new System.Drawing.Point(3, 3);
            this.BtnGuardarCambiosEquipo.Name = "BtnGuardarCambiosEquipo";
            this.BtnGuardarCambiosEquipo.Size = new System.Drawing.Size(119, 29);
            this.BtnGuardarCambiosEquipo.TabIndex = 32;
            this.BtnGuardarCambiosEquipo.Text = "Ingresar";
            this.BtnGuardarCambiosEquipo.UseVisualStyleBackColor = false;
            this.BtnGuardarCambiosEquipo.Click += new System.EventHandler(this.BtnGuardarCambiosEquipo_Click_1);
            // 
            // FrmNuevoTicketInicio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 153);
            this.Controls.Add(this.tlpCuerpo);
            this.Name = "FrmNuevoTicketInicio";
            this.Text = "FrmNuevoEquipo";
            this.Load += new System.EventHandler(this.FrmNuevoTicketInicio_Load);
            this.tlpCuerpo.ResumeLayout(false);
            this.tlpCuerpo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpCuerpo;
        private System.Windows.Forms.TextBox txtTicketInicial;
        private System.Windows.Forms.Label lblTicketInicial;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button BtnCancelarTreeView;
        private System.Windows.Forms.Button BtnGuardarCambiosEquipo;
    }
}
