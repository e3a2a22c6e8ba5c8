/*
 * Lays out a base form as three docked panels that derived forms fill through the protected
 * fields: a 200-pixel left bar, a 43-pixel top strip, and an auto-scrolling centre that takes the
 * rest.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    public class FormHeredableConVista : FrmHeredableSoloFuncion
    {
        private IContainer components;

        protected Panel pnlBarraIzquierda;
        protected Panel pnlSuperior;
        protected Panel pnlCentral;

        public FormHeredableConVista()
        {
            // This is a static setting, so it switches off the cross-thread check for every
            // control in the process, not only for this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }

        /// <summary>
        /// Stacks the screen's action buttons at the top of the left bar, one under the other.
        /// </summary>
        protected void BarraDeBotones(params Button[] botones)
        {
            // Each button gets a fixed 44-pixel row, and the extra 16 covers the 8-pixel padding
            // above and below; three buttons give 3 * 44 + 16 = 148 pixels.
            var barra = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 1, Height = botones.Length * 44 + 16, Padding = new Padding(8) };
            foreach (Button boton in botones)
            {
                boton.Dock = DockStyle.Fill;
                boton.FlatStyle = FlatStyle.Flat;
                boton.TextAlign = ContentAlignment.MiddleLeft;
                boton.ImageAlign = ContentAlignment.MiddleRight;
                barra.RowStyles.Add(new RowStyle(SizeType.Absolute, 44));
                barra.Controls.Add(boton);
            }
            pnlBarraIzquierda.Controls.Add(barra);
        }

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
            this.pnlBarraIzquierda = new System.Windows.Forms.Panel();
            this.pnlSuperior = new System.Windows.Forms.Panel();
            this.pnlCentral = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlBarraIzquierda
            // 
            this.pnlBarraIzquierda.BackColor = System.Drawing.Color.Transparent;
            this.pnlBarraIzquierda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlBarraIzquierda.Location = new System.Drawing.Point(0, 0);
            this.pnlBarraIzquierda.Name = "pnlBarraIzquierda";
            this.pnlBarraIzquierda.Size = new System.Drawing.Size(200, 468);
            this.pnlBarraIzquierda.TabIndex = 0;
            // 
            // pnlSuperior
            // 
            this.pnlSuperior.BackColor = System.Drawing.Color.Transparent;
            this.pnlSuperior.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSuperior.Location = new System.Drawing.Point(200, 0);
            this.pnlSuperior.Name = "pnlSuperior";
            this.pnlSuperior.Size = new System.Drawing.Size(612, 43);
            this.pnlSuperior.TabIndex = 1;
            // 
            // pnlCentral
            // 
            this.pnlCentral.AutoScroll = true;
            this.pnlCentral.BackColor = System.Drawing.Color.Transparent;
            this.pnlCentral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCentral.Location = new System.Drawing.Point(200, 43);
            this.pnlCentral.Name = "pnlCentral";
            this.pnlCentral.Size = new System.Drawing.Size(612, 425);
            this.pnlCentral.TabIndex = 2;
            // 
            // FormHeredableConVista
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.ClientSize = new System.Drawing.Size(812, 468);
            this.Controls.Add(this.pnlCentral);
            this.Controls.Add(this.pnlSuperior);
            this.Controls.Add(this.pnlBarraIzquierda);
            this.Name = "FormHeredableConVista";
            this.Text = "FormHeredable";
            this.ResumeLayout(false);

        }
    }
}
