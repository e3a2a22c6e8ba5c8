/*
 * Shows a small Windows Forms dialog for one set-point name: a caption, a text box and two
 * buttons, laid out in nested table panels. The constructor runs InitializeComponent first, then
 * fills the text box from an existing NombreSP when one is passed. When none is passed, it asks
 * LogicSP for an id and keeps it in nro_campo. The parent FrmReceta and the resource manager are
 * kept in fields for use after construction.
 */
using Lego.CapaEntidades;
using Lego.CapaLogica;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Receta
{
    public class FrmIngresarSp : FrmHeredableSoloFuncion
    {
        private long nro_campo;
        private FrmReceta form;
        private System.Resources.ResourceManager res_man;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpCuerpo;
        private TextBox txtNuevoNombre;
        private Label lblNombreCampo;
        private TableLayoutPanel tableLayoutPanel1;
        private Button BtnGuardarCambiosEquipo;
        private Button BtnCancelarTreeView;
        LogicSP Datoslogico = new LogicSP();  

        /// <summary>
        /// A non-null _campo_mod means an existing name is shown for editing; null means a new
        /// entry.
        /// </summary>
        public FrmIngresarSp(NombreSP _campo_mod, FrmReceta _form, ResourceManager _res_man)
        {

            res_man = _res_man;
            InitializeComponent();

            if (_campo_mod != null)
            {
                txtNuevoNombre.Text = _campo_mod.Nombre;
            }
            else
            {
                // The text box stays empty in this case; only the id from LastIdSp is stored.
                nro_campo = Datoslogico.LastIdSp();          
            }
            form = _form;

        }

        #region Guardar Datos en Base de Datos
        private void BtnGuardarCambiosEquipo_Click(object sender, EventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// Liberar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose (disposing true) and
            // only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpCuerpo = new System.Windows.Forms.TableLayoutPanel();
            this.txtNuevoNombre = new System.Windows.Forms.TextBox();
            this.lblNombreCampo = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnGuardarCambiosEquipo = new System.Windows.Forms.Button();
            this.BtnCancelarTreeView = new System.Windows.Forms.Button();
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
            this.tlpCuerpo.Controls.Add(this.txtNuevoNombre, 1, 2);
            this.tlpCuerpo.Controls.Add(this.lblNombreCampo, 1, 1);
            this.tlpCuerpo.Controls.Add(this.tableLayoutPanel1, 1, 4);
            this.tlpCuerpo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCuerpo.Location = new System.Drawing.Point(0, 0);
            this.tlpCuerpo.Name = "tlpCuerpo";
            this.tlpCuerpo.RowCount = 6;
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCuerpo.Size = new System.Drawing.Size(800, 450);
            this.tlpCuerpo.TabIndex = 1;
            // 
            // txtNuevoNombre
            // 
            this.txtNuevoNombre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNuevoNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNuevoNombre.Location = new System.Drawing.Point(23, 48);
            this.txtNuevoNombre.Name = "txtNuevoNombre";
            this.txtNuevoNombre.Size = new System.Drawing.Size(244, 26);
            this.txtNuevoNombre.TabIndex = 1;
            // 
            // lblNombreCampo
            // 
            this.lblNombreCampo.AutoSize = true;
            this.lblNombreCampo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNombreCampo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNombreCampo.Location = new System.Drawing.Point(23, 20);
            this.lblNombreCampo.Name = "lblNombreCampo";
            this.lblNombreCampo.Size = new System.Drawing.Size(244, 25);
            this.lblNombreCampo.TabIndex = 0;
            this.lblNombreCampo.Text = "Nombre del Set Point:";
            this.lblNombreCampo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.BtnGuardarCambiosEquipo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnCancelarTreeView, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(20, 95);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 35);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // BtnGuardarCambiosEquipo
            // 
            this.BtnGuardarCambiosEquipo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(111)))), ((int)(((byte)(193)))));
            this.BtnGuardarCambiosEquipo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnGuardarCambiosEquipo.FlatAppearance.BorderSize = 0;
            this.BtnGuardarCambiosEquipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnGuardarCambiosEquipo.ForeColor = System.Drawing.Color.White;
            this.BtnGuardarCambiosEquipo.Location = new System.Drawing.Point(2, 2);
            this.BtnGuardarCambiosEquipo.Margin = new System.Windows.Forms.Padding(2);
            this.BtnGuardarCambiosEquipo.Name = "BtnGuardarCambiosEquipo";
            this.BtnGuardarCambiosEquipo.Size = new System.Drawing.Size(121, 31);
            this.BtnGuardarCambiosEquipo.TabIndex = 34;
            this.BtnGuardarCambiosEquipo.Text = "Ingresar";
            this.BtnGuardarCambiosEquipo.UseVisualStyleBackColor = false;
            this.BtnGuardarCambiosEquipo.Click += new System.EventHandler(this.BtnGuardarCambiosEquipo_Click);
            // 
            // BtnCancelarTreeView
            // 
            this.BtnCancelarTreeView.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelarTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnCancelarTreeView.FlatAppearance.BorderSize = 0;
            this.BtnCancelarTreeView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelarTreeView.Location = new System.Drawing.Point(127, 2);
            this.BtnCancelarTreeView.Margin = new System.Windows.Forms.Padding(2);
            this.BtnCancelarTreeView.Name = "BtnCancelarTreeView";
            this.BtnCancelarTreeView.Size = new System.Drawing.Size(121, 31);
            this.BtnCancelarTreeView.TabIndex = 35;
            this.BtnCancelarTreeView.Text = "Cancelar";
            this.BtnCancelarTreeView.UseVisualStyleBackColor = false;
            // 
            // FrmIngresarSp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tlpCuerpo);
            this.Name = "FrmIngresarSp";
            this.Text = "FrmIngresarSp";
            this.tlpCuerpo.ResumeLayout(false);
            this.tlpCuerpo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
