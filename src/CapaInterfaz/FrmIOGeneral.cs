/*
 * Shows how the equipment selected in the MDI parent connects, on two tabs: a USB tab whose tree
 * HelperEquipos fills and which loads subfolders when a node expands, and a COM tab with the
 * stored port and slave. On Load the form takes the resource manager and the selected equipment
 * from the parent, which must be a FormularioMDI, then fills the COM text or removes the COM tab.
 * The two buttons call the virtual Aceptar and Cancelar, so derived forms decide what accepting
 * does; here Aceptar does nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Resources;

using Lego.CapaEntidades;
using Lego.CapaLogica;
using Lego.CapaHelpers;

namespace Lego.CapaInterfaz
{
    public class FrmIOGeneral : FormHeredableConVista
    {
        ResourceManager _resourceManager;

        private IContainer components;
        protected TableLayoutPanel tlpCuerpo;
        protected TreeView trvUsb;
        protected TableLayoutPanel tlpBotones;
        protected Button BtnGuardarCambiosEquipo;
        protected Button BtnCancelarTreeView;
        protected ImageList imlIconosTreeview;
        protected TabControl tbcMetodoConexion;
        protected TabPage tbpUSB;
        protected TabPage tbpSerie;
        private TextBox txtComTexto;

        public FrmIOGeneral()
        {
            // The base constructor has already built pnlCentral and pnlSuperior, which this
            // InitializeComponent resizes and fills.
            InitializeComponent();
        }

        protected void BtnCancelarTreeView_Click(object sender, EventArgs e)
        {
            Cancelar();
        }

        protected virtual void Cancelar()
        {
            // Closing is done by disposing the form, which also releases its controls; derived
            // forms may override this.
            Dispose();
        }
        
        protected virtual void Aceptar()
        {
            
        }

        protected void BtnGuardarCambiosEquipo_Click(object sender, EventArgs e)
        {
            Aceptar();            
        }

        private void trvArchivos_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            LlenarTreeview(sender, e);
        }

        /// <summary>
        /// A node whose first child is a "..." placeholder with no Tag gets that child replaced by
        /// the subfolders of its Tag text, with the program path appended and no separator added.
        /// Once the placeholder is gone, later expansions reload nothing, and a missing folder
        /// leaves the node with no children. The subfolder nodes get no placeholder, so they do not
        /// expand further.
        /// </summary>
        protected void LlenarTreeview(object sender, TreeViewCancelEventArgs e)
        {
            //obtenemos la ruta del programa
            string rutaLego = ((FormularioMDI)MdiParent).RutaHastaSelnobex;

            //Verificamos si el nodo tiene nodos hijos
            if (e.Node.Nodes.Count > 0)
            {
                //verificamos si el nodo hijo es el dummy 
                if (e.Node.Nodes[0].Text == "..." && e.Node.Nodes[0].Tag == null)
                {
                    //limpiamos los nodos hijo 
                    e.Node.Nodes.Clear();

                    //verificamos si existe el directorio
                    if (!Directory.Exists(e.Node.Tag.ToString() + rutaLego))
                    {
                        return;
                    }

                    //establecemos la lista de directorios del nodo
                    foreach (DirectoryInfo dir in HelperDirectories.GetDirectories(e.Node.Tag.ToString() + rutaLego))
                    {
                        
                        //creamos los nodos hijo con los directorios
                        var subDirectoryNode = new TreeNode(dir.Name, 0, 0);
                        // The finally adds the node whatever happens in the try, so a folder that
                        // fails still appears, with icon 12 or the default icon, instead of
                        // vanishing.
                        try
                        {
                            //agregamos la ruta al nodo hijo
                            subDirectoryNode.Tag = dir;
                        }
                        //En caso de carpetas bloqueadas
                        catch (UnauthorizedAccessException)
                        {
                            //Bloqueamos el icono de carpeta blaqueada
                            subDirectoryNode.ImageIndex = 12;
                            subDirectoryNode.SelectedImageIndex = 12;
                        }
                        catch (Exception ex)
                        {//error
                            MessageBox.Show(ex.Message, "Listar directorio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        finally
                        {
                            //agregamos al nodo padre
                            e.Node.Nodes.Add(subDirectoryNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs _resourceManager, which only the Load handler sets, so a call before Load throws;
        /// port "COM3" with slave 1 gives two lines, "&lt;port label&gt;: COM3 " and "&lt;slave
        /// label&gt;: 1".
        /// </summary>
        public void IngresarDatos(String puerto, int esclavo)
        {
            string _puerto = _resourceManager.GetString("equipos_puerto");
            string _esclavo = _resourceManager.GetString("equipos_esclavo");

            txtComTexto.Text = $"{_puerto}: {puerto} \r\n" +
                               $"{_esclavo}: {esclavo}";
        }

        private void FrmIOGeneral_Load(object sender, EventArgs e)
        {
            _resourceManager = ((FormularioMDI)MdiParent).Res_man;

            HelperEquipos.LlenarLista(trvUsb);
            var lista = new LogicaEquipos().ConsultarEquipos();

            // The match is by serial number; when nothing matches, both tabs stay and the COM text
            // stays empty.
            var equipo = lista.FirstOrDefault(equi => equi.Nro_Serie == 
                ((FormularioMDI)MdiParent).EquipoSeleccionado.Nro_Serie);
            if (equipo != null)
            {
                // An empty port means no serial connection: the COM tab goes, so only the USB tab
                // remains (a form that already removed it is left as it is).
                if (equipo.Puerto != "") 
                {
                    string puerto = equipo.Puerto;
                    short esclavo = equipo.Esclavo;

                    IngresarDatos(puerto, esclavo);
                }
                else
                {
                    tbcMetodoConexion.TabPages.Remove(tbpSerie);
                }
            } 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIOGeneral));
            this.trvUsb = new System.Windows.Forms.TreeView();
            this.imlIconosTreeview = new System.Windows.Forms.ImageList(this.components);
            this.tlpBotones = new System.Windows.Forms.TableLayoutPanel();
            this.BtnCancelarTreeView = new System.Windows.Forms.Button();
            this.BtnGuardarCambiosEquipo = new System.Windows.Forms.Button();
            this.tlpCuerpo = new System.Windows.Forms.TableLayoutPanel();
            this.tbcMetodoConexion = new System.Windows.Forms.TabControl();
            this.tbpUSB = new System.Windows.Forms.TabPage();
            this.tbpSerie = new System.Windows.Forms.TabPage();
            this.txtComTexto = new System.Windows.Forms.TextBox();
            this.pnlCentral.SuspendLayout();
            this.tlpBotones.SuspendLayout();
            this.tlpCuerpo.SuspendLayout();
            this.tbcMetodoConexion.SuspendLayout();
            this.tbpUSB.SuspendLayout();
            this.tbpSerie.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSuperior
            // 
            this.pnlSuperior.Size = new System.Drawing.Size(512, 43);
            // 
            // pnlCentral
            // 
            this.pnlCentral.Controls.Add(this.tlpCuerpo);
            this.pnlCentral.Size = new System.Drawing.Size(512, 425);
            // 
            // trvUsb
            // 
            this.trvUsb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvUsb.ImageIndex = 0;
            this.trvUsb.ImageList = this.imlIconosTreeview;
            this.trvUsb.Location = new System.Drawing.Point(3, 3);
            this.trvUsb.Name = "trvUsb";
            this.trvUsb.SelectedImageIndex = 0;
            this.trvUsb.Size = new System.Drawing.Size(287, 149);
            this.trvUsb.TabIndex = 0;
            this.trvUsb.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvArchivos_BeforeExpand);
            // 
            // imlIconosTreeview
            // 
            this.imlIconosTreeview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIconosTreeview.ImageStream")));
            this.imlIconosTreeview.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIconosTreeview.Images.SetKeyName(0, "Folder-16.png");
            this.imlIconosTreeview.Images.SetKeyName(1, "USB On-16.png");
            this.imlIconosTreeview.Images.SetKeyName(2, "HDD-16.png");
            // 
            // tlpBotones
            // 
            this.tlpBotones.ColumnCount = 2;
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBotones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBotones.Controls.Add(this.BtnCancelarTreeView, 0, 0);
            this.tlpBotones.Controls.Add(this.BtnGuardarCambiosEquipo, 0, 0);
            this.tlpBotones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBotones.Location = new System.Drawing.Point(3, 193);
            this.tlpBotones.Name = "tlpBotones";
            this.tlpBotones.RowCount = 1;
            this.tlpBotones.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBotones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tlpBotones.Size = new System.Drawing.Size(301, 39);
            this.tlpBotones.TabIndex = 1;
            // 
            // BtnCancelarTreeView
            // 
            this.BtnCancelarTreeView.BackColor = System.Drawing.Color.Silver;
            this.BtnCancelarTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnCancelarTreeView.FlatAppearance.BorderSize = 0;
            this.BtnCancelarTreeView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnCancelarTreeView.Location = new System.Drawing.Point(3, 3);
            this.BtnCancelarTreeView.Name = "BtnCancelarTreeView";
            this.BtnCancelarTreeView.Size = new System.Drawing.Size(144, 33);
            this.BtnCancelarTreeView.TabIndex = 31;
            this.BtnCancelarTreeView.Text = "Cancelar";
            this.BtnCancelarTreeView.UseVisualStyleBackColor = false;
            this.BtnCancelarTreeView.Click += new System.EventHandler(this.BtnCancelarTreeView_Click);
            // 
            // BtnGuardarCambiosEquipo
            // 
            this.BtnGuardarCambiosEquipo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(111)))), ((int)(((byte)(193)))));
            this.BtnGuardarCambiosEquipo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnGuardarCambiosEquipo.FlatAppearance.BorderSize = 0;
            this.BtnGuardarCambiosEquipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnGuardarCambiosEquipo.ForeColor = System.Drawing.Color.White;
            this.BtnGuardarCambiosEquipo.Location = new System.Drawing.Point(153, 3);
            this.BtnGuardarCambiosEquipo.Name = "BtnGuardarCambiosEquipo";
            this.BtnGuardarCambiosEquipo.Size = new System.Drawing.Size(145, 33);
            this.BtnGuardarCambiosEquipo.TabIndex = 30;
            this.BtnGuardarCambiosEquipo.Text = "IO";
            this.BtnGuardarCambiosEquipo.UseVisualStyleBackColor = false;
            this.BtnGuardarCambiosEquipo.Click += new System.EventHandler(this.BtnGuardarCambiosEquipo_Click);
            // 
            // tlpCuerpo
            // 
            this.tlpCuerpo.ColumnCount = 2;
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpCuerpo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpCuerpo.Controls.Add(this.tlpBotones, 0, 1);
            this.tlpCuerpo.Controls.Add(this.tbcMetodoConexion, 0, 0);
            this.tlpCuerpo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCuerpo.Location = new System.Drawing.Point(0, 0);
            this.tlpCuerpo.Name = "tlpCuerpo";
            this.tlpCuerpo.RowCount = 3;
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpCuerpo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCuerpo.Size = new System.Drawing.Size(512, 425);
            this.tlpCuerpo.TabIndex = 1;
            // 
            // tbcMetodoConexion
            // 
            this.tbcMetodoConexion.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tbcMetodoConexion.Controls.Add(this.tbpUSB);
            this.tbcMetodoConexion.Controls.Add(this.tbpSerie);
            this.tbcMetodoConexion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMetodoConexion.Location = new System.Drawing.Point(3, 3);
            this.tbcMetodoConexion.Name = "tbcMetodoConexion";
            this.tbcMetodoConexion.SelectedIndex = 0;
            this.tbcMetodoConexion.Size = new System.Drawing.Size(301, 184);
            this.tbcMetodoConexion.TabIndex = 0;
            // 
            // tbpUSB
            // 
            this.tbpUSB.Controls.Add(this.trvUsb);
            this.tbpUSB.Location = new System.Drawing.Point(4, 25);
            this.tbpUSB.Name = "tbpUSB";
            this.tbpUSB.Padding = new System.Windows.Forms.Padding(3);
            this.tbpUSB.Size = new System.Drawing.Size(293, 155);
            this.tbpUSB.TabIndex = 0;
            this.tbpUSB.Text = "PENDRIVE";
            this.tbpUSB.UseVisualStyleBackColor = true;
            // 
            // tbpSerie
            // 
            this.tbpSerie.Controls.Add(this.txtComTexto);
            this.tbpSerie.Location = new System.Drawing.Point(4, 25);
            this.tbpSerie.Name = "tbpSerie";
            this.tbpSerie.Padding = new System.Windows.Forms.Padding(3);
            this.tbpSerie.Size = new System.Drawing.Size(293, 155);
            this.tbpSerie.TabIndex = 1;
            this.tbpSerie.Text = "COM";
            this.tbpSerie.UseVisualStyleBackColor = true;
            // 
            // txtComTexto
            // 
            this.txtComTexto.AcceptsReturn = true;
            this.txtComTexto.BackColor = System.Drawing.SystemColors.Window;
            this.txtComTexto.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtComTexto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComTexto.Location = new System.Drawing.Point(3, 3);
            this.txtComTexto.Multiline = true;
            this.txtComTexto.Name = "txtComTexto";
            this.txtComTexto.ReadOnly = true;
            this.txtComTexto.Size = new System.Drawing.Size(287, 149);
            this.txtComTexto.TabIndex = 0;
            // 
            // FrmIOGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Name = "FrmIOGeneral";
            this.Text = "frmGuardarEquipo";
            this.Load += new System.EventHandler(this.FrmIOGeneral_Load);
            this.pnlCentral.ResumeLayout(false);
            this.tlpBotones.ResumeLayout(false);
            this.tlpCuerpo.ResumeLayout(false);
            this.tbcMetodoConexion.ResumeLayout(false);
            this.tbpUSB.ResumeLayout(false);
            this.tbpSerie.ResumeLayout(false);
            this.tbpSerie.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
