/*
 * A dialog that creates or edits one PLU record for a given field number on the equipment selected
 * in the MDI parent. The constructor picks the mode. With no PLU, the code box is editable and the
 * main button reads "crear". With a PLU, the code is locked and both descriptions are prefilled.
 * The button click and Enter in any text box both run ingresar, which validates the texts and
 * sends them through LogicaPLU to add or modify. On success the owning FrmPlu receives the code in
 * codigo_plu and the dialog closes; Cancel sets that field to null.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using System;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    public class FrmNuevoPlu : FrmHeredableSoloFuncion
    {
        /// <summary>
        /// Field number, shown in lblCampoValor and narrowed with Convert.ToInt16 when saving, so a
        /// value above 32767 throws and ends in a save error message.
        /// </summary>
        private int nro_campo;
        /// <summary>
        /// An empty string marks create mode; otherwise this holds the code being edited, and
        /// ingresar branches on it.
        /// </summary>
        private string plu_cod;
        /// <summary>
        /// The form that receives the outcome through codigo_plu.
        /// </summary>
        private FrmPlu form;
        private System.Resources.ResourceManager res_man;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpCuerpo;
        private TableLayoutPanel tlpBotones;
        protected Button BtnCancelar;
        protected Button BtnIngresar;
        private TextBox txtCodigo;
        private TextBox txtDescripcion1;
        private TextBox txtDescripcion2;
        private Label lblCodigo;
        private Label lblDescripcion1;
        private Label lblDescripcion2;
        private TableLayoutPanel tlpCampo;
        private Label lblCampoValor;
        private Label lblCampo;

        /// <summary>
        /// InitializeComponent must run first so the controls exist before the mode branch fills
        /// them; both branches overwrite the designer text of BtnIngresar.
        /// </summary>
        public FrmNuevoPlu(int _nro_campo, PLU _plu, FrmPlu _form, System.Resources.ResourceManager _res_man)
        {
            res_man = _res_man;
            this.InitializeComponent();
            this.nro_campo = _nro_campo;
            if (_plu == null)
            {
                this.plu_cod = "";
                this.BtnIngresar.Text = this.res_man.GetString("crear");
            }
            else
            {
                this.plu_cod = _plu.Codigo;
                this.txtCodigo.Text = _plu.Codigo;
                this.txtCodigo.Enabled = false;
                this.BtnIngresar.Text = this.res_man.GetString("modificar");
                this.txtDescripcion1.Text = _plu.Descripcion1;
                this.txtDescripcion2.Text = _plu.Descripcion2;
            }
            this.lblCampoValor.Text = _nro_campo.ToString();
            this.form = _form;
        }

        /// <summary>
        /// Any exception here lands in the catch and shows the creation error, even in edit mode.
        /// That includes a throw from the validator, from ExisteCodigo or from casting MdiParent to
        /// FormularioMDI.
        /// </summary>
        public void ingresar()
        {
            bool correcto = true;
            try
            {
                // && binds tighter than ||, so a blank or whitespace-only second description is
                // accepted even when IsValvatroValid rejects it; code and first description must
                // always pass.
                if (!HelperValvatro.IsValvatroValid(this.txtCodigo.Text) || !HelperValvatro.IsValvatroValid(this.txtDescripcion1.Text) || !HelperValvatro.IsValvatroValid(this.txtDescripcion2.Text) && !(this.txtDescripcion2.Text.Trim() == ""))
                {
                    ValvatroMessageBox.Show(this, this.res_man.GetString("error_formato_letras_numeros"), this.res_man.GetString("advertencia"));
                    return;
                }
                LogicaPLU logicaPlu = new LogicaPLU();
                if (this.plu_cod.Equals(""))
                    this.agregarPlu(logicaPlu);
                else
                    this.modificarPlu(logicaPlu);
            }
            catch (Exception)
            {
                correcto = false;
            }
            if (correcto)
                return;
            ValvatroMessageBox.Show(this.MdiParent, this.res_man.GetString("error_plu_crear"), this.res_man.GetString("error"));
        }

        /// <summary>
        /// The code cannot change here because txtCodigo is disabled in edit mode, so the update is
        /// keyed by serial, field and that code. On failure the dialog stays open after the
        /// message.
        /// </summary>
        private void modificarPlu(LogicaPLU PLUAdapter)
        {
            bool modificado = true;
            try
            {
                PLU _plu = new PLU()
                {
                    Codigo = this.txtCodigo.Text,
                    Descripcion1 = this.txtDescripcion1.Text,
                    Descripcion2 = this.txtDescripcion2.Text,
                    Nro_Campo = Convert.ToInt16(this.nro_campo),
                    Nro_Serie = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie
                };
                PLUAdapter.ModificarCodigo(_plu.Nro_Serie, _plu.Nro_Campo, _plu.Codigo, _plu.Descripcion1, _plu.Descripcion2);
                this.form.codigo_plu = this.txtCodigo.Text;
            }
            catch (Exception)
            {
                modificado = false;
            }
            if (!modificado)
            {
                ValvatroMessageBox.Show(this.MdiParent, this.res_man.GetString("error_plu_modificar"), this.res_man.GetString("error"));
            }
            else
            {
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// The existence check uses code, field number and the selected equipment, so the same code
        /// may exist under another field or equipment.
        /// </summary>
        private void agregarPlu(LogicaPLU PLUAdapter)
        {
            bool guardado = true;
            if (!PLUAdapter.ExisteCodigo(this.txtCodigo.Text, this.nro_campo, ((FormularioMDI)this.MdiParent).EquipoSeleccionado))
            {
                PLU plU = new PLU()
                {
                    Codigo = this.txtCodigo.Text,
                    Descripcion1 = this.txtDescripcion1.Text,
                    Descripcion2 = this.txtDescripcion2.Text,
                    Nro_Campo = Convert.ToInt16(this.nro_campo),
                    Nro_Serie = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie
                };
                guardado = PLUAdapter.GuardarCodigo(plU);
                // A false result from GuardarCodigo resets codigo_plu to null, then shows the
                // creation error and leaves the dialog open.
                this.form.codigo_plu = !guardado ? null : this.txtCodigo.Text;
            }
            else
            {
                // A code that exists keeps the dialog open with its input, to be corrected or
                // cancelled.
                ValvatroMessageBox.Show(this, this.res_man.GetString("error_plu_existente"), this.res_man.GetString("error"), MessageBoxButtons.OK);
                return;
            }
            if (!guardado)
            {
                ValvatroMessageBox.Show(this.MdiParent, this.res_man.GetString("error_plu_crear"), this.res_man.GetString("error"));
            }
            else
            {
                this.Close();
                this.Dispose();
            }
        }

        private void BtnIngresar_Click(object sender, EventArgs e)
        {
            this.ingresar();
        }

        /// <summary>
        /// Null tells the owning form that nothing was saved.
        /// </summary>
        private void BtnCancelar_Click(object sender, EventArgs e)
        {
            this.form.codigo_plu = null;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Attached to KeyUp on all three text boxes, so saving happens when Enter is released.
        /// </summary>
        private void Enter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            this.ingresar();
        }

        /// <summary>
        /// Called again after Close in every exit path, so it also frees the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column 1 is 300 wide and holds every control, after a 20 wide margin column. Row 0 (30
        /// high) shows the field number, rows 2 to 7 alternate labels and boxes, row 9 holds the
        /// buttons, and the last row fills the rest. Each text box accepts at most 30 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpCuerpo = new TableLayoutPanel();
            this.tlpBotones = new TableLayoutPanel();
            this.BtnCancelar = new Button();
            this.BtnIngresar = new Button();
            this.txtDescripcion2 = new TextBox();
            this.lblDescripcion2 = new Label();
            this.txtDescripcion1 = new TextBox();
            this.lblDescripcion1 = new Label();
            this.txtCodigo = new TextBox();
            this.lblCodigo = new Label();
            this.tlpCampo = new TableLayoutPanel();
            this.lblCampoValor = new Label();
            this.lblCampo = new Label();
            this.tlpCuerpo.SuspendLayout();
            this.tlpBotones.SuspendLayout();
            this.tlpCampo.SuspendLayout();
            this.SuspendLayout();
            this.tlpCuerpo.ColumnCount = 3;
            this.tlpCuerpo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tlpCuerpo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300f));
            this.tlpCuerpo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlpCuerpo.Controls.Add(this.tlpBotones, 1, 9);
            this.tlpCuerpo.Controls.Add(this.txtDescripcion2, 1, 7);
            this.tlpCuerpo.Controls.Add(this.lblDescripcion2, 1, 6);
            this.tlpCuerpo.Controls.Add(this.txtDescripcion1, 1, 5);
            this.tlpCuerpo.Controls.Add(this.lblDescripcion1, 1, 4);
            this.tlpCuerpo.Controls.Add(this.txtCodigo, 1, 3);
            this.tlpCuerpo.Controls.Add(this.lblCodigo, 1, 2);
            this.tlpCuerpo.Controls.Add(this.tlpCampo, 1, 0);
            this.tlpCuerpo.Dock = DockStyle.Fill;
            this.tlpCuerpo.Location = new System.Drawing.Point(0, 0);
            this.tlpCuerpo.Name = "tlpCuerpo";
            this.tlpCuerpo.RowCount = 11;
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpCuerpo.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tlpCuerpo.Size = new System.Drawing.Size(712, 468);
            this.tlpCuerpo.TabIndex = 0;
            this.tlpBotones.ColumnCount = 2;
            this.tlpBotones.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpBotones.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tlpBotones.Controls.Add(this.BtnCancelar, 0, 0);
            this.tlpBotones.Controls.Add(this.BtnIngresar, 0, 0);
            this.tlpBotones.Dock = DockStyle.Fill;
            this.tlpBotones.Location = new System.Drawing.Point(20, 310);
            this.tlpBotones.Margin = new Padding(0);
            this.tlpBotones.Name = "tlpBotones";
            this.tlpBotones.RowCount = 1;
            this.tlpBotones.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tlpBotones.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tlpBotones.Size = new System.Drawing.Size(300, 35);
            this.tlpBotones.TabIndex = 0;
            this.BtnCancelar.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelar.Dock = DockStyle.Fill;
            this.BtnCancelar.FlatAppearance.BorderSize = 0;
            this.BtnCancelar.FlatStyle = FlatStyle.Flat;
            this.BtnCancelar.Location = new System.Drawing.Point(152, 2);
            this.BtnCancelar.Margin = new Padding(2);
            this.BtnCancelar.Name = "BtnCancelar";
            this.BtnCancelar.Size = new System.Drawing.Size(146, 31);
            this.BtnCancelar.TabIndex = 33;
            this.BtnCancelar.Text = "Cancelar";
            this.BtnCancelar.UseVisualStyleBackColor = false;
            this.BtnCancelar.Click += new EventHandler(this.BtnCancelar_Click);
            this.BtnIngresar.BackColor = System.Drawing.Color.FromArgb(0, 111, 193);
            this.BtnIngresar.Dock = DockStyle.Fill;
            this.BtnIngresar.FlatAppearance.BorderSize = 0;
            this.BtnIngresar.FlatStyle = FlatStyle.Flat;
            this.BtnIngresar.ForeColor = System.Drawing.Color.White;
            this.BtnIngresar.Location = new System.Drawing.Point(2, 2);
            this.BtnIngresar.Margin = new Padding(2);
            this.BtnIngresar.Name = "BtnIngresar";
            this.BtnIngresar.Size = new System.Drawing.Size(146, 31);
            this.BtnIngresar.TabIndex = 32;
            this.BtnIngresar.Text = "IO";
            this.BtnIngresar.UseVisualStyleBackColor = false;
            this.BtnIngresar.Click += new EventHandler(this.BtnIngresar_Click);
            this.txtDescripcion2.Dock = DockStyle.Fill;
            this.txtDescripcion2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f);
            this.txtDescripcion2.Location = new System.Drawing.Point(23, 243);
            this.txtDescripcion2.MaxLength = 30;
            this.txtDescripcion2.Name = "txtDescripcion2";
            this.txtDescripcion2.Size = new System.Drawing.Size(294, 26);
            this.txtDescripcion2.TabIndex = 3;
            this.txtDescripcion2.KeyUp += new KeyEventHandler(this.Enter_KeyUp);
            this.lblDescripcion2.AutoSize = true;
            this.lblDescripcion2.Dock = DockStyle.Fill;
            this.lblDescripcion2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblDescripcion2.Location = new System.Drawing.Point(23, 205);
            this.lblDescripcion2.Name = "lblDescripcion2";
            this.lblDescripcion2.Size = new System.Drawing.Size(294, 35);
            this.lblDescripcion2.TabIndex = 6;
            this.lblDescripcion2.Text = "Descripción 2";
            this.lblDescripcion2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.txtDescripcion1.Dock = DockStyle.Fill;
            this.txtDescripcion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f);
            this.txtDescripcion1.Location = new System.Drawing.Point(23, 173);
            this.txtDescripcion1.MaxLength = 30;
            this.txtDescripcion1.Name = "txtDescripcion1";
            this.txtDescripcion1.Size = new System.Drawing.Size(294, 26);
            this.txtDescripcion1.TabIndex = 2;
            this.txtDescripcion1.KeyUp += new KeyEventHandler(this.Enter_KeyUp);
            this.lblDescripcion1.AutoSize = true;
            this.lblDescripcion1.Dock = DockStyle.Fill;
            this.lblDescripcion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblDescripcion1.Location = new System.Drawing.Point(23, 135);
            this.lblDescripcion1.Name = "lblDescripcion1";
            this.lblDescripcion1.Size = new System.Drawing.Size(294, 35);
            this.lblDescripcion1.TabIndex = 5;
            this.lblDescripcion1.Text = "Descripción 1";
            this.lblDescripcion1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.txtCodigo.Dock = DockStyle.Fill;
            this.txtCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f);
            this.txtCodigo.Location = new System.Drawing.Point(23, 103);
            this.txtCodigo.MaxLength = 30;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new System.Drawing.Size(294, 26);
            this.txtCodigo.TabIndex = 1;
            this.txtCodigo.KeyUp += new KeyEventHandler(this.Enter_KeyUp);
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Dock = DockStyle.Fill;
            this.lblCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblCodigo.Location = new System.Drawing.Point(23, 65);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new System.Drawing.Size(294, 35);
            this.lblCodigo.TabIndex = 4;
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.tlpCampo.ColumnCount = 2;
            this.tlpCampo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85f));
            this.tlpCampo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tlpCampo.Controls.Add(this.lblCampoValor, 1, 0);
            this.tlpCampo.Controls.Add(this.lblCampo, 0, 0);
            this.tlpCampo.Dock = DockStyle.Fill;
            this.tlpCampo.Location = new System.Drawing.Point(20, 0);
            this.tlpCampo.Margin = new Padding(0);
            this.tlpCampo.Name = "tlpCampo";
            this.tlpCampo.RowCount = 1;
            this.tlpCampo.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tlpCampo.Size = new System.Drawing.Size(300, 30);
            this.tlpCampo.TabIndex = 8;
            this.lblCampoValor.AutoSize = true;
            this.lblCampoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblCampoValor.Location = new System.Drawing.Point(88, 0);
            this.lblCampoValor.Name = "lblCampoValor";
            this.lblCampoValor.Size = new System.Drawing.Size(50, 24);
            this.lblCampoValor.TabIndex = 8;
            this.lblCampoValor.Text = "valor";
            this.lblCampoValor.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblCampo.AutoSize = true;
            this.lblCampo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblCampo.Location = new System.Drawing.Point(3, 0);
            this.lblCampo.Name = "lblCampo";
            this.lblCampo.Size = new System.Drawing.Size(76, 24);
            this.lblCampo.TabIndex = 7;
            this.lblCampo.Text = "Campo:";
            this.lblCampo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Controls.Add(this.tlpCuerpo);
            this.Name = "FrmNuevoPlu";
            this.Text = "FrmNuevoPlu";
            this.tlpCuerpo.ResumeLayout(false);
            this.tlpCuerpo.PerformLayout();
            this.tlpBotones.ResumeLayout(false);
            this.tlpCampo.ResumeLayout(false);
            this.tlpCampo.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
