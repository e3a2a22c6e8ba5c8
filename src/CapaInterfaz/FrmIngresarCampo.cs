/*
 * A dialog that names a field for the equipment selected in the parent FormularioMDI, either
 * renaming an existing field or creating a new one. The constructor picks the mode from whether a
 * field is passed in. The save button and the Enter key both run Aceptar. Aceptar validates the
 * trimmed text, calls LogicaNombreCampos, and on success writes the field's index into the calling
 * FrmPlu's index_campos. Once the text passes validation, the dialog closes whether or not the
 * save succeeded.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;

namespace Lego.CapaInterfaz
{
    public class FrmIngresarCampo : FrmHeredableSoloFuncion
    {
        /// <summary>
        /// Number of the field being renamed, or -1 when the dialog creates a new field.
        /// </summary>
        int nro_campo;
        FrmPlu form;
        private ResourceManager res_man;

        /// <summary>
        /// A null _campo_mod selects create mode; otherwise its number and name fill the dialog.
        /// res_man supplies the localized error texts.
        /// </summary>
        public FrmIngresarCampo(NombreCampos _campo_mod, FrmPlu _form, ResourceManager _res_man)
        {
            res_man = _res_man;
            InitializeComponent();
            if (_campo_mod != null)
            {
                nro_campo = _campo_mod.Nro_Campo;
                txtNuevoNombre.Text = _campo_mod.Nombre;
            }
            else
            {
                nro_campo = -1;
            }
            form = _form;
        }

        private void BtnGuardarCambiosEquipo_Click(object sender, EventArgs e)
        {
            Aceptar();
        }

        private void Aceptar()
        {

            LogicaNombreCampos NombreCamposAdapter = new LogicaNombreCampos();
            string texto = txtNuevoNombre.Text.Trim();
         
            // On invalid text the dialog shows an error and stays open so the user can correct it.
            if (!HelperValvatro.IsValvatroValid(texto))
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_formato_letras_numeros"), res_man.GetString("error"));
                return;
            }

            if (nro_campo != -1)
            {
                if (renombrarCampo(NombreCamposAdapter, texto))
                {
                    form.index_campos = nro_campo;
                };
            }
            else
            {
                if (crearCampo(NombreCamposAdapter, texto))
                {
                    // The new field's index is the count of fields with a non-null, non-empty
                    // name, minus one. For example, four named fields after the creation give
                    // index 3.
                    var count = (from nom in NombreCamposAdapter.LeerCamposBD((((FormularioMDI)form.MdiParent).EquipoSeleccionado.Nro_Serie))
                                 where nom.Nombre != null && nom.Nombre != ""
                                 select nom).ToList().Count;

                    form.index_campos = count - 1;
                }
            }
            Close();
            Dispose();
        }

        private bool renombrarCampo(LogicaNombreCampos NombreCamposAdapter, string texto)
        {
            // This reads this dialog's MdiParent, so the dialog must be an MDI child of a
            // FormularioMDI. A false result shows an error and leaves index_campos unchanged.
            if (!NombreCamposAdapter.Renombrar(texto, nro_campo, ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie))
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_campo_cambio_nombre"), res_man.GetString("error"));

                return false;
            }
            return true;
        }

        private bool crearCampo(LogicaNombreCampos NombreCamposAdapter, string texto)
        {
            // Same MdiParent requirement as renaming. On failure the error is shown and Aceptar
            // skips the index recount.
            if (!NombreCamposAdapter.CrearNombre(texto, ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie))
            {
                ValvatroMessageBox.Show(this.MdiParent, res_man.GetString("error_campo_crear"), res_man.GetString("error"));
                
                return false;
            }
            return true;
        }

        private void BtnCancelarTreeView_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        /// <summary>
        /// Pressing Enter in the text box submits the same way as the save button.
        /// </summary>
        private void txtNuevoNombre_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Aceptar();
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
            this.tlpCuerpo = new TableLayoutPanel();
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
            this.tlpCuerpo.Size = new System.Drawing.Size(712, 468);
            this.tlpCuerpo.TabIndex = 0;
            // 
            // txtNuevoNombre
            // 
            this.txtNuevoNombre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNuevoNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNuevoNombre.Location = new System.Drawing.Point(23, 48);
            this.txtNuevoNombre.MaxLength = 30;
            this.txtNuevoNombre.Name = "txtNuevoNombre";
            this.txtNuevoNombre.Size = new System.Drawing.Size(244, 26);
            this.txtNuevoNombre.TabIndex = 1;
            this.txtNuevoNombre.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNuevoNombre_KeyUp);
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
            this.lblNombreCampo.Text = "Nombre Campo:";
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
            this.BtnCancelarTreeView.Click += new System.EventHandler(this.BtnCancelarTreeView_Click);
            // 
            // FrmIngresarCampo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Controls.Add(this.tlpCuerpo);
            this.Name = "FrmIngresarCampo";
            this.Text = "FrmIngresarCampo";
            this.tlpCuerpo.ResumeLayout(false);
            this.tlpCuerpo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private IContainer components;
        private TableLayoutPanel tlpCuerpo;
        private Label lblNombreCampo;
        private TextBox txtNuevoNombre;
        private TableLayoutPanel tableLayoutPanel1;
        private Button BtnCancelarTreeView;
        private Button BtnGuardarCambiosEquipo;

        #endregion
    }
}
