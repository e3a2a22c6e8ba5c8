namespace Lego.CapaInterfaz.Receta
{
    partial class FrmImportarRecetaValvatro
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
            this.SuspendLayout();
            // 
            // FrmImportarRecetaValvatro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FrmImportarRecetaValvatro";
            this.Text = "FrmImportarRecetaValvatro";
            this.ResumeLayout(false);
        }
    }
}
