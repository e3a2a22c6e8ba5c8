namespace Lego.CapaInterfaz.Receta
{
    partial class FrmexportarRecetaValvatro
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
            this.bgwExportarViaUsb = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // bgwExportarViaUsb
            // 
            this.bgwExportarViaUsb.WorkerReportsProgress = true;
            this.bgwExportarViaUsb.WorkerSupportsCancellation = true;
            this.bgwExportarViaUsb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwExportar_DoWork);
            this.bgwExportarViaUsb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwExportarViaUsb_RunWorkerCompleted);
            // 
            // FrmexportarRecetaValvatro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FrmexportarRecetaValvatro";
            this.Text = "FrmexportarRecetaValvatro";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.BackgroundWorker bgwExportarViaUsb;
    }
}
