using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Licencia
{
    partial class frmComprarLicencia
    {
        private IContainer components;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblInstrucciones;
        private System.Windows.Forms.PictureBox picQr;
        private System.Windows.Forms.TextBox txtEnlace;
        private System.Windows.Forms.Button btnAbrir;
        private System.Windows.Forms.Button btnCopiar;
        private System.Windows.Forms.Button btnCerrar;

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.lblInstrucciones = new Label();
            this.picQr = new PictureBox();
            this.txtEnlace = new TextBox();
            this.btnAbrir = new Button();
            this.btnCopiar = new Button();
            this.btnCerrar = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.picQr)).BeginInit();
            this.SuspendLayout();

            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.ForeColor = Color.FromArgb(195, 77, 66);
            this.lblTitulo.Location = new Point(20, 16);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(259, 28);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Comprar licencia de Lego";

            this.lblInstrucciones.Location = new Point(22, 54);
            this.lblInstrucciones.Name = "lblInstrucciones";
            this.lblInstrucciones.Size = new Size(516, 60);
            this.lblInstrucciones.TabIndex = 1;
            this.lblInstrucciones.Text = "Abra la página de compra en esta PC, o escanee el QR con un celular si la PC no tiene internet. La SOS de la compra llega por correo; con ella se activa la licencia.";

            this.picQr.Location = new Point(150, 120);
            this.picQr.Name = "picQr";
            this.picQr.Size = new Size(260, 260);
            this.picQr.SizeMode = PictureBoxSizeMode.Zoom;
            this.picQr.TabIndex = 2;
            this.picQr.TabStop = false;

            this.txtEnlace.Location = new Point(22, 394);
            this.txtEnlace.Name = "txtEnlace";
            this.txtEnlace.Size = new Size(516, 25);
            this.txtEnlace.ReadOnly = true;
            this.txtEnlace.TabIndex = 3;
            this.txtEnlace.TabStop = false;

            this.btnAbrir.Location = new Point(22, 436);
            this.btnAbrir.Name = "btnAbrir";
            this.btnAbrir.Size = new Size(200, 34);
            this.btnAbrir.TabIndex = 0;
            this.btnAbrir.Text = "Abrir en el navegador";
            this.btnAbrir.BackColor = Color.FromArgb(195, 77, 66);
            this.btnAbrir.FlatStyle = FlatStyle.Flat;
            this.btnAbrir.FlatAppearance.BorderColor = Color.FromArgb(195, 77, 66);
            this.btnAbrir.ForeColor = Color.White;
            this.btnAbrir.UseVisualStyleBackColor = false;
            this.btnAbrir.Click += new System.EventHandler(this.btnAbrir_Click);

            this.btnCopiar.Location = new Point(232, 436);
            this.btnCopiar.Name = "btnCopiar";
            this.btnCopiar.Size = new Size(150, 34);
            this.btnCopiar.TabIndex = 4;
            this.btnCopiar.Text = "Copiar enlace";
            this.btnCopiar.FlatStyle = FlatStyle.Flat;
            this.btnCopiar.FlatAppearance.BorderColor = Color.FromArgb(195, 77, 66);
            this.btnCopiar.UseVisualStyleBackColor = true;
            this.btnCopiar.Click += new System.EventHandler(this.btnCopiar_Click);

            this.btnCerrar.Location = new Point(438, 436);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new Size(100, 34);
            this.btnCerrar.TabIndex = 5;
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.FlatStyle = FlatStyle.Flat;
            this.btnCerrar.FlatAppearance.BorderColor = Color.FromArgb(195, 77, 66);
            this.btnCerrar.DialogResult = DialogResult.Cancel;
            this.btnCerrar.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(560, 490);
            this.Controls.Add(this.btnCerrar);
            this.Controls.Add(this.btnCopiar);
            this.Controls.Add(this.btnAbrir);
            this.Controls.Add(this.txtEnlace);
            this.Controls.Add(this.picQr);
            this.Controls.Add(this.lblInstrucciones);
            this.Controls.Add(this.lblTitulo);
            this.Font = new Font("Segoe UI", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComprarLicencia";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Comprar licencia";
            this.CancelButton = this.btnCerrar;
            ((System.ComponentModel.ISupportInitialize)(this.picQr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
