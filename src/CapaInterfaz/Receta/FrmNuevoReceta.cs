/*
 * Creates or edits a recipe (Receta) for one serial number. The constructor loads that serial's
 * set-point names, picks the code and name to show, and calls SetDescripciones. SetDescripciones
 * builds one uscLineaReceta per row into _lineas and places them on the form in columns. On
 * Aceptar, SaveReceta checks that the name is present and unique for the serial, then copies the
 * line values into the Receta through Transform. It then calls CrearReceta or ModificarReceta
 * according to IsCreate. _lineas is the state all of these share: index 0 is the code, index 1 the
 * name, and later indexes the set-points in list order.
 */
using Lego.CapaEntidades;
using Lego.CapaLogica;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Lego.CapaInterfaz.Receta
{
    public class FrmNuevoReceta : FrmHeredableSoloFuncion
    {
        /// <summary>
        /// Serial number that filters the set-point names and the duplicate-name search, and is
        /// written to the recipe as Nro_Serie.
        /// </summary>
        int nro_serie;
        /// <summary>
        /// Text shown in the disabled code line; for a new recipe it is the next id padded to three
        /// digits.
        /// </summary>
        string Receta_cod;
        string Receta_name;

        private FrmReceta form;
        private System.Resources.ResourceManager res_man;
        /// <summary>
        /// Null while creating until SaveReceta builds one; when editing, the passed recipe is
        /// changed in place.
        /// </summary>
        Lego.CapaEntidades.Receta receta;

        /// <summary>
        /// Puts Cancelar and Aceptar in the two right-hand columns of a fixed-position table and
        /// wires both clicks and SizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnIngresar = new System.Windows.Forms.Button();
            this.BtnCancelar = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 147F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 121F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.tableLayoutPanel1.Controls.Add(this.BtnIngresar, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnCancelar, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(474, 656);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(522, 35);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // BtnIngresar
            // 
            this.BtnIngresar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(111)))), ((int)(((byte)(193)))));
            this.BtnIngresar.FlatAppearance.BorderSize = 0;
            this.BtnIngresar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnIngresar.ForeColor = System.Drawing.Color.White;
            this.BtnIngresar.Location = new System.Drawing.Point(391, 2);
            this.BtnIngresar.Margin = new System.Windows.Forms.Padding(2);
            this.BtnIngresar.Name = "BtnIngresar";
            this.BtnIngresar.Size = new System.Drawing.Size(129, 31);
            this.BtnIngresar.TabIndex = 34;
            this.BtnIngresar.Text = "Aceptar";
            this.BtnIngresar.UseVisualStyleBackColor = false;
            this.BtnIngresar.Click += new System.EventHandler(this.BtnIngresar_Click);
            // 
            // BtnCancelar
            // 
            this.BtnCancelar.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelar.FlatAppearance.BorderSize = 0;
            this.BtnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelar.Location = new System.Drawing.Point(270, 2);
            this.BtnCancelar.Margin = new System.Windows.Forms.Padding(2);
            this.BtnCancelar.Name = "BtnCancelar";
            this.BtnCancelar.Size = new System.Drawing.Size(117, 31);
            this.BtnCancelar.TabIndex = 35;
            this.BtnCancelar.Text = "Cancelar";
            this.BtnCancelar.UseVisualStyleBackColor = false;
            this.BtnCancelar.Click += new System.EventHandler(this.BtnCancelar_Click);
            // 
            // FrmNuevoReceta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FrmNuevoReceta";
            this.Text = "Receta";
            this.SizeChanged += new System.EventHandler(this.FrmNuevoReceta_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        LogicaReceta RecetaAdapter = new LogicaReceta();
        LogicaNombreSP NombreSPAdapter = new LogicaNombreSP();
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;

        protected Button BtnCancelar;
        private Button BtnIngresar;
        /// <summary>
        /// The order is fixed by SetDescripciones, and SaveReceta and Transform depend on it: they
        /// read the name from index 1 and map set-points by each line's Name.
        /// </summary>
        List<uscLineaReceta> _lineas = new List<uscLineaReceta>();

        /// <summary>
        /// Set only in the constructor; it decides whether SaveReceta creates or modifies.
        /// </summary>
        bool IsCreate = true;

        public FrmNuevoReceta(int nro_serie, Lego.CapaEntidades.Receta _receta, FrmReceta _form, System.Resources.ResourceManager _res_man)
        {
            res_man = _res_man;
            InitializeComponent();

            this.nro_serie = nro_serie;
            this.receta = _receta;

            // The set-point names decide how many value lines are built. If the list is empty,
            // only the code and name lines are.
            List<NombreSP> nombreSP = NombreSPAdapter.LeerNombreSPBD(nro_serie);

            // A null recipe means create mode: a new code is derived and the name starts empty.
            if (_receta == null)
            {
                var NextID = RecetaAdapter.LastIdSp();

                // Padding by range, for example NextID 7 gives "007" and 42 gives "042". Values of
                // 100 or more, and 0 or below, fall to the last branch unpadded, so 123 gives
                // "123" and 0 gives "0".
                if (NextID < 10 && NextID > 0)
                {
                    Receta_cod = "00" + NextID.ToString();
                    IsCreate = true;
                    Receta_name = "";
                    this.BtnIngresar.Text = "Guardar";
                }
                else if (NextID < 100 && NextID > 9)
                {
                    Receta_cod = "0" + NextID.ToString();
                    IsCreate = true;
                    Receta_name = "";
                    this.BtnIngresar.Text = "Guardar";
                }
                else
                {
                    Receta_cod = NextID.ToString();
                    IsCreate = true;
                    Receta_name = "";
                    this.BtnIngresar.Text = "Guardar";
                }
            }
            else
            {
                // Edit mode shows the stored code and name, and the button reads "Modificar".
                this.Receta_cod = _receta.Codigo.ToString();
                this.Receta_name = _receta.Nombre;
                //Carga valores modificacion
                IsCreate = false;
                this.BtnIngresar.Text = "Modificar";
            }

            form = _form;
            // This must run after Receta_cod and Receta_name are set, because the first two lines
            // copy them.
            this.SetDescripciones(nombreSP, _receta);
        }


        private void SetDescripciones(List<NombreSP> sp, Lego.CapaEntidades.Receta receta)
        {
            
            // Two extra rows for code and name, so 5 set-point names give 7 lines.
            for (int i = 0; i < sp.Count+2; i++)
            {
                uscLineaReceta ustc;
                if(i == 0)
                {
                    // The code and name lines get an empty NombreSP since they match no set-point.
                    ustc = new uscLineaReceta(new NombreSP());
                    ustc.Name = "lineaNombreSP" + i.ToString();
                    ustc.lblTitulo.Text = "Codigo";
                    ustc.txtValor.Text = this.Receta_cod;
                }
                else
                if (i == 1)
                {
                    ustc = new uscLineaReceta(new NombreSP());
                    ustc.Name = "lineaNombreSP" + i.ToString();
                    ustc.lblTitulo.Text = "Nombre Receta";
                    // Limits the recipe name to 31 characters at entry.
                    ustc.txtValor.MaxLength = 31;
                    ustc.txtValor.Text = this.Receta_name;
                }
                else 
                {
                    var sptmp = sp[i-2];

                    ustc = new uscLineaReceta(sptmp);
                    ustc.Name = "lineaNombreSP" + i.ToString();
                    ustc.lblTitulo.Text = sptmp.Nombre;
                    // Only set-point lines get the numeric key filter; the code and name lines
                    // accept any text.
                    ustc.txtValor.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                    if(receta != null)
                        switch (i)
                        {
                            case 2:
                                ustc.txtValor.Text = receta.SP1;
                                break;
                            case 3:
                                ustc.txtValor.Text = receta.SP2;
                                break;
                            case 4:
                                ustc.txtValor.Text = receta.SP3;
                                break;
                            case 5:
                                ustc.txtValor.Text = receta.SP4;
                                break;
                            case 6:
                                ustc.txtValor.Text = receta.SP5;
                                break;
                            case 7:
                                ustc.txtValor.Text = receta.SP6;
                                break;
                            case 8:
                                ustc.txtValor.Text = receta.SP7;
                                break;
                            case 9:
                                ustc.txtValor.Text = receta.SP8;
                                break;
                            case 10:
                                ustc.txtValor.Text = receta.SP9;
                                break;
                            case 11:
                                ustc.txtValor.Text = receta.SP10;
                                break;
                            case 12:
                                ustc.txtValor.Text = receta.SP11;
                                break;
                            case 13:
                                ustc.txtValor.Text = receta.SP12;
                                break;
                            case 14:
                                ustc.txtValor.Text = receta.SP13;
                                break;
                            case 15:
                                ustc.txtValor.Text = receta.SP14;
                                break;
                            case 16:
                                ustc.txtValor.Text = receta.SP15;
                                break;
                            case 17:
                                ustc.txtValor.Text = receta.SP16;
                                break;
                            default:
                                break;
                        }   
                }
                _lineas.Add(ustc);
            }

            // Reads the first line's top margin before the loop resets every margin to (0,0,20,0).
            // Only the first column is offset by it.
            int y1 = _lineas.Count > 0 ? _lineas.First().Margin.Top : 0;
            // These flags mark the first line of each new column, so y1 restarts at the top once
            // per column.
            bool isFirstLine1 = true, isFirstLine2 = false, isFirstLine3 = false;
            int y = 0;
            int x=0;
            for (int j = 0; j < _lineas.Count; j++)
            {
                uscLineaReceta item = _lineas.ElementAt(j);
                item.Margin = new Padding(0, 0, 20, 0);
                item.Width = 30;
                if (j == 0)
                {
                    item.Location = new Point(x, y);
                    item.Enabled = false;
                    this.Controls.Add(item);
                    x += 400;
                }
                else if (j == 1)
                {
                    item.Location = new Point(x, y);
                    this.Controls.Add(item);
                }
                else if (6 > j)
                {
                    item.Location = new Point(8, y1+100);
                    this.Controls.Add(item);
                    y1 += item.Height + (item.Margin.Top - 12);
                }
                else if (10 > j)
                {
                    if (isFirstLine1)
                    {
                        isFirstLine1 = false;
                        isFirstLine2 = true;
                        y1 = item.Margin.Top;
                    }
                    item.Location = new Point(300, y1 + 100);
                    this.Controls.Add(item);
                    y1 += (item.Height + item.Margin.Top)-12;
                }
                else if (14 > j)
                {
                    if (isFirstLine2)
                    {
                        isFirstLine1 = false;
                        isFirstLine2 = false;
                        isFirstLine3 = true;
                        y1 = item.Margin.Top;
                    }
                    item.Location = new Point(600, y1+100);
                    this.Controls.Add(item);
                    y1 += (item.Height + item.Margin.Top)-12;
                }
                else
                {
                    if (isFirstLine3)
                    {
                        isFirstLine3 = false;
                        y1 = item.Margin.Top;
                    }
                    item.Location = new Point(900, y1+100);
                    this.Controls.Add(item);
                    y1 += (item.Height + item.Margin.Top) - 12;
                }
            }
        }

        /// <summary>
        /// Rejects letters, symbols, whitespace and punctuation except '.' and ','. Digits and
        /// control keys such as Backspace pass, while '-' is rejected as punctuation.
        /// </summary>
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsLetter(e.KeyChar) || char.IsSymbol(e.KeyChar) || char.IsWhiteSpace(e.KeyChar) || char.IsPunctuation(e.KeyChar))
            {
                if (e.KeyChar != '.' && e.KeyChar != ',')
                {
                    e.Handled = true;
                }
            }
        }

        private void FrmNuevoReceta_SizeChanged(object sender, EventArgs e)
        {
            // Moves focus back to the form on every resize.
            this.Focus();
        }

        #region Guardar Datos en Base de Datos
        private void BtnIngresar_Click(object sender, EventArgs e)
        {
            SaveReceta();
        }

        private void SaveReceta()
        {
            if (!string.IsNullOrEmpty(_lineas[1].txtValor.Text.Trim()))
            {
                int filtroBase = 0;
                string _message = "";

                if (receta == null)
                {
                    // In create mode, any existing recipe of this serial with the same name blocks
                    // the save.
                    List<Lego.CapaEntidades.Receta> recetabd = RecetaAdapter.FiltraReceta(nro_serie, _lineas[1].txtValor.Text.Trim());
                    filtroBase = recetabd.Count();

                    if (filtroBase > 0)
                    {
                        _message = "El nombre de la receta no se puede repetir";
                    }
                }
                else
                {
                    // In edit mode, recipes with this recipe's own code are excluded, so keeping
                    // the current name is allowed.
                    List<Lego.CapaEntidades.Receta> recetabd = RecetaAdapter.FiltraReceta(nro_serie, _lineas[1].txtValor.Text.Trim()).Where(x => x.Codigo != this.receta.Codigo).ToList();
                    filtroBase = recetabd.Count() > 0 ? recetabd.Count() : 0;

                    if (filtroBase > 0)
                    {
                        _message = "Ya existe una receta con ese nombre";
                    }
                }

                

                if (filtroBase == 0)
                {
                    if(receta == null)
                    {
                        // A new Receta is created only after the name check passes.
                        this.receta = new Lego.CapaEntidades.Receta();
                    }

                    receta.Codigo = _lineas[0].txtValor.Text.Trim();
                    receta.Nombre = _lineas[1].txtValor.Text.Trim();

                    receta.Nro_Serie = this.nro_serie;

                    // Transform writes the set-point values into the same receta object and
                    // returns it.
                    receta =  Transform();

                    if (IsCreate == true)
                    {
                        // Success is recognised only by the exact result "OK". On any other result
                        // the form stays open so the user can retry.
                        if (RecetaAdapter.CrearReceta(receta) == "OK")
                        {
                            ValvatroMessageBox.Show(this.MdiParent, "La Receta fue creada con exito.", res_man.GetString("exito"));
                            this.Close();
                        }
                        else
                        {
                            ValvatroMessageBox.Show(this.MdiParent, "No se pudo dar de alta a la receta.", res_man.GetString("error"));
                        }
                    }
                    else
                    {
                        if (RecetaAdapter.ModificarReceta(receta) == "OK")
                        {
                            ValvatroMessageBox.Show(this.MdiParent, "La Receta fue modificada con exito.", res_man.GetString("exito"));
                            this.Close();
                        }
                        else
                        {
                            ValvatroMessageBox.Show(this.MdiParent, "No se pudo modificar  la receta.", res_man.GetString("error"));
                        }
                    }                    
                }
                else
                {
                    ValvatroMessageBox.Show(this.MdiParent, _message, res_man.GetString("error"));
                }
            }
            else
            {
                ValvatroMessageBox.Show(this.MdiParent, "El nombre de la receta es obligatorio", res_man.GetString("error"));
            }
        }

        /// <summary>
        /// Empty text boxes are replaced with "0" before mapping. This runs after Codigo and Nombre
        /// were copied, so only set-point values receive it. Text of only spaces is not "" and
        /// trims to an empty value.
        /// </summary>
        private Lego.CapaEntidades.Receta Transform()
        {
            (from p in _lineas where p.txtValor.Text == "" select p).ToList().ForEach(p => p.txtValor.Text = "0");
            // Values are matched by control Name, not index: lineaNombreSP2 maps to SP1 and
            // lineaNombreSP17 to SP16. Later lines are not written.
            for (int j = 2; j < _lineas.Count; j++)
            {
                if (_lineas[j].Name == "lineaNombreSP2")
                {
                    receta.SP1 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP3")
                {
                    receta.SP2 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP4")
                {
                    receta.SP3 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP5")
                {
                    receta.SP4 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP6")
                {
                    receta.SP5 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP7")
                {
                    receta.SP6 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP8")
                {
                    receta.SP7 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP9")
                {
                    receta.SP8 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP10")
                {
                    receta.SP9 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP11")
                {
                    receta.SP10 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP12")
                {
                    receta.SP11 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP13")
                {
                    receta.SP12 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP14")
                {
                    receta.SP13 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP15")
                {
                    receta.SP14 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP16")
                {
                    receta.SP15 = _lineas[j].txtValor.Text.Trim();
                }
                else if (_lineas[j].Name == "lineaNombreSP17")
                {
                    receta.SP16 = _lineas[j].txtValor.Text.Trim();
                }
                 
            }
            return receta;
        }


        /// <summary>
        /// Closes the form and then disposes it explicitly.
        /// </summary>
        private void BtnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
            Dispose();
        }

        /// <summary>
        /// Liberar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose and only when it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
