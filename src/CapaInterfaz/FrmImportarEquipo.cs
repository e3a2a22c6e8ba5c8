/*
 * Imports equipment records from the folder picked in the inherited USB tree, and does the work on
 * a BackgroundWorker. Accepting, by button or by Enter in the tree, builds a path from the
 * selected node: a top-level node stands for every numerically named subfolder of its program
 * folder, and a deeper node stands for that one folder, whose node text is the serial.
 * ImportaEquipo checks that the folder exists and starts the worker. DoWork calls
 * LogicaEquipos.CrearEquipo for each equipment, and RunWorkerCompleted either reports success and
 * closes the form or shows an error.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Resources;

using Lego.CapaEntidades;
using Lego.CapaLogica;
using Lego.CapaHelpers;

namespace Lego.CapaInterfaz
{
    public class FrmImportarEquipo : FrmIOEquipos
    {
        ResourceManager res_man;

        private IContainer components;
        private BackgroundWorker bgwImportar;

        /// <summary>
        /// The buttons come from the base constructors, which run before this body, so setting
        /// their text after InitializeComponent replaces the designer captions.
        /// </summary>
        public FrmImportarEquipo(ResourceManager _res_man)
        {
            res_man = _res_man;
            InitializeComponent();
            BtnGuardarCambiosEquipo.Text = res_man.GetString("importar");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
        }

        protected override void Aceptar()
        {          

            //Obtenemos la ruta del programa
            String rutaLego = ((FormularioMDI)MdiParent).RutaHastaSelnobex;
            bool importacionmultiple = false;

            // verificamos si hay un nodo seleccionado
            if (trvUsb.SelectedNode == null) { return; }

            //Creamos la ruta completa hasta la carpeta de los equipos
            string _rutaCompleta = "";

            //obtenemos la ruta de la carpeta seleccionada
            string rutaSerie = trvUsb.SelectedNode.Tag.ToString();
                        
            // A top-level node has no parent: the program path is appended to its Tag text and
            // every numeric subfolder there is imported. A deeper node's Tag text alone is the
            // path of one equipment folder.
            if (trvUsb.SelectedNode.Parent == null)
            {
                _rutaCompleta = rutaSerie + rutaLego;
                importacionmultiple = true;
            }
            else
            {
                _rutaCompleta = rutaSerie;
            }

            ImportaEquipo(_rutaCompleta, importacionmultiple);
        }

        private void ImportaEquipo(string RutaCompleta, bool importacionmultiple)
        {
            //verificamos si existe la carpeta
            if (!Directory.Exists(RutaCompleta))
            {
                ValvatroMessageBox.Show(MdiParent, res_man.GetString("ruta_inexistente") + RutaCompleta, res_man.GetString("error"));
                return;//salimos del metodo 
            }
                        
            //Lanzamos la tarea asincronica y le pasamos la ruta completa
            object[] lista = new object[2];
            // DoWork unpacks this array by position, with the path at index 0 and the flag at
            // index 1, so this order must match the casts there.
            lista[0] = RutaCompleta;
            lista[1] = importacionmultiple;
            
            // While an import is still running, a new request is ignored.
            if (!bgwImportar.IsBusy) bgwImportar.RunWorkerAsync(lista);
        }

        private void ImportaEquiposBG_DoWork(object sender, DoWorkEventArgs e)
        {
            string NroEquipo;
            int contador = 0;
            
            LogicaEquipos logicaEquipo = new LogicaEquipos();

            try
            {
                Equipo _equipoPrueba = new Equipo();

                object[] lista = (object[])e.Argument;
                string RutaCompleta = (String)lista[0];
                bool importacionmultiple = (bool)lista[1];

                if (importacionmultiple == false)
                {
                    // The worker copies the selected node's text through Invoke on the UI thread.
                    // That text must be a whole number: "15" creates equipment 15 named "15",
                    // while "abc" makes Convert.ToInt32 throw, so the import ends with the error
                    // message.
                    NroEquipo = "";
                    //obtenemos el numero de serie del equipo
                    this.trvUsb.Invoke(new Action(() => NroEquipo = trvUsb.SelectedNode.Text));
                    //Creamos el objeto que manejará las consultas en la capa de datos
                    LogicaEquipos instEquipo = new LogicaEquipos();
                    //Lanzamos el evento que creará el equipo
                    instEquipo.CrearEquipo(Convert.ToInt32(NroEquipo), NroEquipo);
                }
                else
                {                  
                    foreach (DirectoryInfo subDir in HelperDirectories.GetDirectories(RutaCompleta))
                    {
                        int numEntero;
                        // Names that are not numbers are skipped; folders "12", "backup" and "007"
                        // create equipment 12 named "12" and equipment 7 named "007", and the
                        // counter reaches 2.
                        bool resultadoEntero = int.TryParse(subDir.Name, out numEntero);

                        if (resultadoEntero == true)
                        {
                            //cast del valor a Int
                            int nroEquip = Convert.ToInt32(subDir.Name);
                            //creamos el objeto que usaremos
                            LogicaEquipos instEquipo = new LogicaEquipos();
                            //agregamos el equipo
                            instEquipo.CrearEquipo(nroEquip, subDir.Name);
                            contador++;
                            // WorkerReportsProgress is set to true in InitializeComponent; without
                            // it this call would throw.
                            bgwImportar.ReportProgress(contador);
                        }

                    }
                }
            }
            catch (Exception)
            {
                // The error reaches RunWorkerCompleted, which reports the failure.
                throw;
            }
        }

        private void ImportaEquiposBG_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error, so a failed CrearEquipo only
            // brings the error message and the form stays open. Equipment created earlier in the
            // same run is not removed here.
            if (e.Cancelled == false && e.Error == null)
            {
                ValvatroMessageBox.Show(MdiParent, res_man.GetString("equipos_exportacion_correcta"), res_man.GetString("exito"),
                              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
                Dispose();
            }
            else
            {
                ValvatroMessageBox.Show(MdiParent, res_man.GetString("equipos_exportacion_error"), res_man.GetString("error"));
            }

        }

        private void trvUsb_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Aceptar();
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

        /// <summary>
        /// Only adds to what the base constructors built: the Enter-key handler on trvUsb, the
        /// worker with its handlers, and the tree's icon images loaded again.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportarEquipo));
            this.bgwImportar = new System.ComponentModel.BackgroundWorker();
            this.tbpUSB.SuspendLayout();
            this.tbpSerie.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvUsb
            // 
            this.trvUsb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trvUsb_KeyUp);
            // 
            // imlIconosTreeview
            // 
            this.imlIconosTreeview.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIconosTreeview.ImageStream")));
            this.imlIconosTreeview.Images.SetKeyName(0, "Folder-16.png");
            this.imlIconosTreeview.Images.SetKeyName(1, "USB On-16.png");
            this.imlIconosTreeview.Images.SetKeyName(2, "HDD-16.png");
            // 
            // bgwImportar
            // 
            this.bgwImportar.WorkerReportsProgress = true;
            this.bgwImportar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ImportaEquiposBG_DoWork);
            this.bgwImportar.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ImportaEquiposBG_RunWorkerCompleted);
            // 
            // FrmImportarEquipo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 468);
            this.Name = "FrmImportarEquipo";
            this.tbpUSB.ResumeLayout(false);
            this.tbpSerie.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
