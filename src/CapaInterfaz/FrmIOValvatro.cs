/*
 * Derived from the general input/output form; it only restyles controls that the base form
 * creates: the tree view's line colour, the icon list's images and key names, and the form size.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    public class FrmIOValvatro : FrmIOGeneral
    {
        public FrmIOValvatro() : base()
        {
            // This runs after the base constructor because InitializeComponent sets properties on
            // inherited controls that it does not create.
            InitializeComponent();
        }

        private void BtnCancelarTreeView_Click_1(object sender, System.EventArgs e)
        {
            Close();
            Dispose();
        }
        #region Windows Form Designer generated code

        protected void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIOValvatro));
            this.tbpUSB.SuspendLayout();
            this.tbpSerie.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvUsb
            // 
            this.trvUsb.LineColor = System.Drawing.Color.Black;
            // 
            // imlIconosTreeview
            // 
            this.imlIconosTreeview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIconosTreeview.ImageStream")));
            this.imlIconosTreeview.Images.SetKeyName(0, "Folder-16.png");
            this.imlIconosTreeview.Images.SetKeyName(1, "USB On-16.png");
            this.imlIconosTreeview.Images.SetKeyName(2, "HDD-16.png");
            // 
            // FrmIOValvatro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Name = "FrmIOValvatro";
            this.Text = "FrmIOValvatro";
            this.tbpUSB.ResumeLayout(false);
            this.tbpSerie.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private IContainer components;

        #endregion
    }
}
