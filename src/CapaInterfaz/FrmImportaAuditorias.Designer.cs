namespace Lego.CapaInterfaz
{
    partial class FrmImportaAuditorias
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportaAuditorias));
            this.tbpUSB.SuspendLayout();
            this.tbpSerie.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvUsb
            // 
            this.trvUsb.LineColor = System.Drawing.Color.Black;
            this.trvUsb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trvUsb_KeyUp);
            // 
            // imlIconosTreeview
            // 
            this.imlIconosTreeview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIconosTreeview.ImageStream")));
            this.imlIconosTreeview.Images.SetKeyName(0, "Folder-16.png");
            this.imlIconosTreeview.Images.SetKeyName(1, "USB On-16.png");
            this.imlIconosTreeview.Images.SetKeyName(2, "HDD-16.png");
            // 
            // FrmImportaAuditorias
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Name = "FrmImportaAuditorias";
            this.Text = "FrmImpotaAuditorias";
            this.tbpUSB.ResumeLayout(false);
            this.tbpSerie.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
