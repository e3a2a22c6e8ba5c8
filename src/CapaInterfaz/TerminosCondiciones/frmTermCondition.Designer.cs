namespace Lego.CapaInterfaz.TerminosCondiciones
{
    partial class frmTermCondition
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnSalir = new System.Windows.Forms.Button();
            this.btntermcond = new System.Windows.Forms.Button();
            this.chckBxtermcond = new System.Windows.Forms.CheckBox();
            this.pdfViewer = new PdfiumViewer.PdfViewer();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSalir
            // 
            this.btnSalir.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSalir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSalir.Location = new System.Drawing.Point(767, 3);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new System.Drawing.Size(167, 33);
            this.btnSalir.TabIndex = 5;
            this.btnSalir.Text = "Cancelar";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
            // 
            // btntermcond
            // 
            this.btntermcond.BackColor = System.Drawing.Color.FromArgb(0, 111, 193);
            this.btntermcond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btntermcond.FlatAppearance.BorderSize = 0;
            this.btntermcond.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btntermcond.ForeColor = System.Drawing.Color.White;
            this.btntermcond.Location = new System.Drawing.Point(592, 3);
            this.btntermcond.Name = "btntermcond";
            this.btntermcond.Size = new System.Drawing.Size(169, 33);
            this.btntermcond.TabIndex = 0;
            this.btntermcond.Text = "Aceptar";
            this.btntermcond.UseVisualStyleBackColor = false;
            this.btntermcond.Click += new System.EventHandler(this.btntermcond_Click);
            // 
            // chckBxtermcond
            // 
            this.chckBxtermcond.AutoSize = true;
            this.chckBxtermcond.Location = new System.Drawing.Point(3, 3);
            this.chckBxtermcond.Name = "chckBxtermcond";
            this.chckBxtermcond.Size = new System.Drawing.Size(170, 17);
            this.chckBxtermcond.TabIndex = 6;
            this.chckBxtermcond.Text = "Acepto terminos y condiciones";
            this.chckBxtermcond.UseVisualStyleBackColor = true;
            // 
            // pdfViewer
            // 
            this.pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer.Location = new System.Drawing.Point(3, 3);
            this.pdfViewer.Name = "pdfViewer";
            this.pdfViewer.Size = new System.Drawing.Size(937, 660);
            this.pdfViewer.TabIndex = 7;
            this.pdfViewer.ZoomMode = PdfiumViewer.PdfViewerZoomMode.FitWidth;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.pdfViewer, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(943, 711);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel3.Controls.Add(this.btntermcond, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.chckBxtermcond, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnSalir, 2, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 669);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(937, 39);
            this.tableLayoutPanel3.TabIndex = 8;
            // 
            // frmTermCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(943, 711);
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmtermcondition";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Terminos y Condiciones";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTermCondition_FormClosed);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnSalir;
        private System.Windows.Forms.Button btntermcond;
        private System.Windows.Forms.CheckBox chckBxtermcond;
        private PdfiumViewer.PdfViewer pdfViewer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
