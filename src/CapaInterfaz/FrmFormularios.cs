using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ArchivosModBus;
using MessageBox = System.Windows.Forms.MessageBox;
using Button = System.Windows.Forms.Button;

namespace Lego.CapaInterfaz
{
    /// <summary
    // Formulario para la administración de archivos del equipo ValvatroVt,como carteles e imágenes
    /// </summary>
    public partial class FrmFormularios : FormHeredableConVista
    {


        /// <summary>
        // Almacena la ruta del directorio donde se almacenarán los archivos del equipo ValvatroVt en la pc
        /// </summary>
        private string ruta;
        /// <summary>
        /// The button handlers set these flags before opening FrmIOFormularios.
        /// FrmFormularios_Enter reads them to decide which transfer to run.
        /// </summary>
        public bool subirValvatro;
        public bool bajarValvatro;
        public bool serie;
        /// <summary>
        /// Holds the drive prefix for USB transfers. It is concatenated without a separator, so it
        /// must end with one, e.g. "E:\" gives "E:\Selnobex\...". When it is null and serie is
        /// false, no transfer runs.
        /// </summary>
        public string unidad = null;


        /// <summary>
        // Administrador de Recursos para el cambio de lenguaje
        /// </summary>
        private System.Resources.ResourceManager res_man;

        /// <summary>
        // Almacena los titulos de las columnas de la grilla CapaInterfaz.ListaFormularios
        /// </summary>
        private string[] titulos;
        /// <summary>
        /// Inverted flag: true means no error is pending. A serial transfer sets it to false when
        /// the port cannot be opened, and FrmFormularios_Enter shows the message once and sets it
        /// back to true.
        /// </summary>
        private bool nohaypuerto=true;
        /// <summary>
        /// Inverted like nohaypuerto: it becomes false when recargarCodigosValvatro fails after the
        /// port opened. It is only touched when the port opened, so one transfer never leaves both
        /// errors pending.
        /// </summary>
        private bool nohaydatos=true;
        string puerto="";
        string BaudRate="";
        string esclavo="";
        /// <summary>
        // Inicializa los Componentes de CapaInterfaz.FrmListaFormularios
        /// </summary>
        public FrmFormularios()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Obtiene los archivos del directorio de la computadora con la ruta "ruta" y los muestra en la grilla CapaInterfaz.ListaFormularios
        /// </summary>        
        private void obtenerArchivosPC()
        {
            List<Archivo> res = new List<Archivo>();
            string[] archivos = Directory.GetFiles(ruta);
            foreach (string file in archivos)
            {
                Archivo reg = new Archivo();
                reg.Nombre = System.IO.Path.GetFileName(file);
                DateTime fecha = Directory.GetLastWriteTime(file);
                reg.Fecha= fecha.Date.ToShortDateString();
                reg.Hora = fecha.ToShortTimeString();                
                res.Add(reg);                
            }

            //Muestra los archivos obtenidos desde el directorio en la grilla CapaInterfaz.ListaFormularios
            dgvFormularios.DataSource = res;

            //Cambia los titulos de las columnas
            if (res.Count > 0)
            {
                // Columns are renamed by position, so titulos must stay in the order Nombre,
                // Fecha, Hora of the Archivo columns. Titles are only applied when at least one
                // file is listed.
                for (int x = 0; x < titulos.Length; x++)
                {
                    dgvFormularios.Columns[x].HeaderText = titulos[x];
                }
            }
        }
        /// <summary>
        /// <seealso cref="CapaInterfaz.ListaFormularios"/>
        /// Borra los archivos del directorio con la ruta "ruta" y vuelve a obtener los archivos del directorio
        /// </summary>        
        private void BtnEliminar_Click(object sender, EventArgs e)
        {
            if (dgvFormularios.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in dgvFormularios.SelectedRows)
                {
                    // Relies on column 0 being the file name. Files already gone from disk are
                    // skipped.
                    string file_name = (string)row.Cells[0].Value;
                    string file_path = ruta + "\\" + file_name;
                    if (File.Exists(file_path))
                    {
                        File.Delete(file_path);
                    }
                }
                obtenerArchivosPC();
            }
        }

        /// <summary>
        /// <seealso cref="CapaInterfaz.ListaFormularios"/>
        /// Agrega archivos al directorio con la ruta "ruta"
        /// </summary>        
        private void BtnAgregar_Click(object sender, EventArgs e)
        {
            agregarArchivos();
        }

        /// <summary>
        /// Copia los archivos al directorio designado
        /// </summary>     
        private void agregarArchivos()
        {
            // Define un cuadro de diálogo para buscar archivos de los tipos requeridos
            OpenFileDialog ofd = new OpenFileDialog();

            // Configura acciones para el cuadro de diálogo

            //Permite seleccionar mas de un archivo
            ofd.Multiselect = true;

            //Muestra el cuadro de diálogo para abrir archivo
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                //Recorre los archivos seleccionados 
                foreach (string file_path_origen in ofd.FileNames)
                {
                    //Copia los archivos seleccionados            
                    //ruta definida en FrmListaFormulario.ruta el segundo param el nom del archivo
                    //el ultimo indica que si el archivo existe lo sobreescribe 
                    File.Copy(file_path_origen, ruta + "/" + Path.GetFileName(file_path_origen), true);

                }
                //Refresca los datos de la grilla
                obtenerArchivosPC();
            }

        }

        /// <summary>
        /// No transfer happens here. The flags are consumed in FrmFormularios_Enter once
        /// FrmIOFormularios has finished.
        /// </summary>
        private void btnGuardarFormularios_Click(object sender, EventArgs e)
        {
            subirValvatro = true;
            bajarValvatro = false;
            //verifica conexion
            FrmIOFormularios form = new FrmIOFormularios(this, res_man);
            form.CargarYMostrar((FormularioMDI)MdiParent);
        }

        private void subirFormsViaSerie()
        {
            var archivos_modbus = new TransferenciaArchivosModbus();
            Equipo equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado;
            // Re-reads the folder so the grid rows, which are what gets sent, match the disk.
            obtenerArchivosPC();
            puerto = equipo.Puerto;
            BaudRate = equipo.BaudRate.ToString();
            // Kept as text so FrmFormularios_Enter can show the connection parameters in the error
            // message.
            esclavo = equipo.Esclavo.ToString();
            //Abre el puerto serie
            if (archivos_modbus.openmb(equipo.Puerto, equipo.BaudRate, equipo.Nro_Serie))
            {
                pgbPorcentaje.Visible = true;
                nohaypuerto = true;
                pgbPorcentaje.Value = 0;
                int x = 0;

                // This result only decides the message shown later. The upload loop below runs
                // either way.
                if(!archivos_modbus.recargarCodigosValvatro(equipo.Esclavo))
                {
                    nohaydatos = false;
                }
                else
                {
                    nohaydatos = true;
                }

                //Recorre los archivos
                foreach (DataGridViewRow row in dgvFormularios.Rows)
                {
                    //Obtiene el nombre del archivo
                    String file_path_pc = ruta + "\\" + row.Cells[0].Value.ToString();

                    //Obtiene el valor del archivo
                    byte[] archivo_value = File.ReadAllBytes(file_path_pc);

                    //Obtiene el Nro de Serie del equipo al cual se le subiran los formularios
                    string nroser = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie.ToString("D8");


                    //Arma la ruta del archivo que se va a enviar al equipo Valvatro
                    string file_path_valvatro = "0:/selnobex/"+ nroser +"/FORM/" + Path.GetFileName(file_path_pc)+"\0";


                    //Sube los archivos al equipo Valvatro
                    archivos_modbus.subirArchivo(file_path_valvatro, equipo.Esclavo, archivo_value);

                    //Actualizar porcentajes de carga de archivos al equipo
                    x++;
                    // Worked example: after 3 of 4 rows, 3/4*100 = 75. The last row always gives
                    // 100. The loop only runs when Count > 0, so there is no division by zero.
                    pgbPorcentaje.Value = (int)(((float)x / (float)dgvFormularios.Rows.Count) * 100);

                }

                //Cierra la conexion con el archivo de la balanza
                archivos_modbus.closemb();
            }
            else
            {
                nohaypuerto = false;
            }
            // Runs whether or not the port opened, so the bar never stays visible after a failure.
            pgbPorcentaje.Visible = false;
            pgbPorcentaje.Value = 0;
        }

        private void btnBajarFormularios_Click(object sender, EventArgs e)
        {
            subirValvatro = false;
            bajarValvatro = true;
            //verifica conexion
            FrmIOFormularios form = new FrmIOFormularios(this, res_man);
            form.CargarYMostrar((FormularioMDI)MdiParent);
        }

        private void FrmFormularios_Enter(object sender, EventArgs e)
        {
            // Repaints the form before the transfer, which runs on the UI thread and blocks it.
            this.Refresh();
            
            if (subirValvatro)
            {
                // Cleared before the transfer runs, so a later Enter does not repeat it.
                subirValvatro = false;
                // Serial takes precedence over USB. When neither applies, the flag is still
                // cleared and nothing is transferred.
                if (serie)
                {
                    subirFormsViaSerie();
                }
                else if (unidad != null)
                {
                    subirFormsViaUsb();
                }
            }

            else if (bajarValvatro)
            {
                bajarValvatro = false;
                if (serie)
                {
                    bajarFormsViaSerie();
                }
                else if (unidad != null)
                {
                    bajarFormsViaUsb();
                }
            }

            // Each error is shown once, for the transfer that raised it.
            if (!nohaypuerto)
            {
                nohaypuerto = true;
                ValvatroMessageBox.Show(this, "No se pudo abrir el puerto " + puerto);
                return;
            }

            if (!nohaydatos)
            {
                nohaydatos = true;
                ValvatroMessageBox.Show(this, "No se pudo conectar en la balanza verifique los siguientes parametros \n Puerto: " + puerto
                    + "\n Esclavo: " + esclavo + "\n Baudrate: " + BaudRate, res_man.GetString("error"));
            }

        }

        /// <summary>
        /// Returns null when the device reports a failure or an empty listing, so callers must
        /// check for null. Otherwise it returns the entries sorted by name.
        /// </summary>
        private Archivo[] ListarArchivos(string ruta, TransferenciaArchivosModbus archivos)
        {
            Archivo[] file_list = null;
        
            Equipo equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado;

            puerto = equipo.Puerto;

            BaudRate= equipo.BaudRate.ToString();
            esclavo = equipo.Esclavo.ToString();

            //Recibe la lista de los archivos del equipo y modificacion
            bool correcto;
            int esclav;
            string lista;
            correcto = true;
            esclav = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Esclavo;

            lista = archivos.listarArchivo(ruta,esclav, ref correcto);

            if (correcto && lista.Trim() != "")
            {
                string[] lineas = lista.Split('\n');
                // Sized to the number of lines, including a trailing empty one. Slots for lines
                // with fewer than three fields stay null and are dropped at 631.
                Archivo[] file_aux = new Archivo[lineas.Count()];
                int i = 0;
                foreach (string linea in lineas)
                {
                    // Fields are space-separated and empty tokens come from repeated spaces. The
                    // name is the first token, the date the second and the time the third.
                    string[] l = linea.Split(' ');
                    l = l.Where(car => car != "").ToArray();

                    if (l.Length > 2 && l[0] != "")
                    {
                        file_aux[i] = new Archivo();
                        file_aux[i].Nombre = l[0];
                        file_aux[i].Fecha = l[1];
                        file_aux[i].Hora = l[2];
                    }
                    i++;
                }

                file_list = file_aux.Where(nom => nom != null).OrderBy(nom => nom.Nombre).ToArray();

            }

            return file_list;
        }
        private void bajarFormsViaSerie()
        {
            var archivos_modbus = new TransferenciaArchivosModbus();
            Equipo equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado;
            obtenerArchivosPC();

            //Abre el puerto serie
            if (archivos_modbus.openmb(equipo.Puerto, equipo.BaudRate, equipo.Nro_Serie))
            {
                pgbPorcentaje.Visible = true;

                nohaypuerto = true;
                pgbPorcentaje.Value = 0;
                int x = 0;

                int id_equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;
                             
                // D8 left-pads the serial number to 8 digits, e.g. 42 becomes "00000042". This is
                // the folder name used both on the device and on the PC.
                string nroser = id_equipo.ToString("D8"); 
                // Device paths end in "\0". This one names the folder itself, with no trailing
                // slash.
                string ruta_desde_valvatro = "0:/selnobex/"+ nroser + "/FORM\0";

                //Recibe la lista de los archivos del equipo y modificacion
                var lista_archivos_modbus = ListarArchivos(ruta_desde_valvatro, archivos_modbus);



                // As in the upload, the download proceeds whatever this returns.
                if (!archivos_modbus.recargarCodigosValvatro(equipo.Esclavo))
                {
                    nohaydatos = false;
                }
                else
                {
                    nohaydatos = true;
                }
                if(lista_archivos_modbus!=null)
                {                
                        //Recorre los archivos
                    foreach (var file in lista_archivos_modbus)
                    {
                        //Arma la ruta del archivo en el equipo Valvatro
                        string file_path_valvatro = "0:/selnobex/"+ nroser +"/FORM/" + file.Nombre+"\0";

                        //ruta de dest en la pc
                         string pc_file = ruta + "\\" + file.Nombre;
                        //Obtiene el archivo en bytes
                        //recive el archivo en bytes
                         byte[] archivo_value = archivos_modbus.descargarArchivo(file_path_valvatro, equipo.Esclavo);

                        //Guarda el archivo en el directorio correspondiente
                        File.WriteAllBytes(pc_file, archivo_value);


                        //Obtiene la fecha correcta para guardar el archivo
                        DateTime fecha = DateTime.Parse(file.Fecha);
                        // DateTime.Parse uses the current culture and throws FormatException on
                        // text it cannot read.
                        DateTime hora = DateTime.Parse(file.Hora);
                        // Takes only the date part from Fecha and only the time of day from Hora.
                        DateTime fecha_for_file = new DateTime(fecha.Year, fecha.Month, fecha.Day, hora.Hour, hora.Minute, hora.Second);

                        //Settea la fecha en el archivo, que representará la fecha de modificacion del mismo
                        File.SetLastWriteTime(pc_file, fecha_for_file);


                        //Actualizar porcentajes de carga de archivos al equipo
                        x++;
                        // Same formula as the upload. Length is at least 1 inside the loop.
                        pgbPorcentaje.Value =(int)(((float)x / (float)(lista_archivos_modbus.Length)) * 100);
                    }
                }
                //Cierra la conexion con el archivo de la balanza
                archivos_modbus.closemb();
            }
            else
            {
                nohaypuerto = false;
            }

            pgbPorcentaje.Visible = false;
            pgbPorcentaje.Value = 0;
            // Reloads the grid so the downloaded files and their new write times appear.
            obtenerArchivosPC();
        }

        private void subirFormsViaUsb()
        {
            obtenerArchivosPC();

            pgbPorcentaje.Visible = true;
            pgbPorcentaje.Value = 0;
            int x = 0;

            //Recorre los archivos
            foreach (DataGridViewRow row in dgvFormularios.Rows)
            {
                string file_path_pc = ruta + "\\" + row.Cells[0].Value.ToString();

                string nroser = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie.ToString("D8");
                // Worked example: with unidad "E:\" and serial 42, the file goes to
                // "E:\Selnobex\00000042\SUBIDAS\name".
                string unidad_path_valvatro = this.unidad + "Selnobex\\" + nroser + "\\SUBIDAS\\" + System.IO.Path.GetFileName(file_path_pc);

                // Creates the whole folder chain if missing and does nothing if it exists.
                // File.Copy then overwrites any file with the same name.
                Directory.CreateDirectory(Path.GetDirectoryName(unidad_path_valvatro));
                File.Copy(file_path_pc, unidad_path_valvatro, true);

                //Actualizar porcentajes de carga de archivos al equipo
                x++;
                pgbPorcentaje.Value = (int)(((float)x / (float)dgvFormularios.Rows.Count) * 100);
            }

            pgbPorcentaje.Visible = false;
            pgbPorcentaje.Value = 0;
        }

        private void bajarFormsViaUsb()
        {
            obtenerArchivosPC();

            pgbPorcentaje.Visible = true;
            pgbPorcentaje.Value = 0;
            int x = 0;
            int id_equipo = ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie;

            string nroser = id_equipo.ToString("D8");
            string ruta_desde_valvatro = unidad +"Selnobex\\" + nroser + "\\SUBIDAS";

            // GetFiles throws when the SUBIDAS folder does not exist. The ".txt" comparison is
            // case-sensitive, so ".TXT" files are not copied.
            var lista_archivos_unidad = Directory.GetFiles(ruta_desde_valvatro)
                .Where(file => Path.GetExtension(file) == ".txt").ToArray();

            foreach (var file in lista_archivos_unidad)
            {
                string file_path_pc = ruta + "\\" + Path.GetFileName(file);
                // Overwrites any local file with the same name.
                File.Copy(file, file_path_pc, true);

                x++;
                pgbPorcentaje.Value = (int)(((float)x / (float)(lista_archivos_unidad.Length)) * 100);
            }

            pgbPorcentaje.Visible = false;
            pgbPorcentaje.Value = 0;
            obtenerArchivosPC();
        }

     

        private void btnCarpeta_Click(object sender, EventArgs e)
        {
            // Opens the folder in the shell. ruta must already exist, and Load guarantees that.
            System.Diagnostics.Process.Start(ruta);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            obtenerArchivosPC();
        }

        /// <summary>
        /// res_man must be read before the texts and titulos are set. ruta depends on the equipment
        /// selected when the form loads.
        /// </summary>
        private void FrmFormularios_Load(object sender, EventArgs e)
        {
            // Obtiene los recursos
            res_man = ((FormularioMDI)this.MdiParent).Res_man;

            // Cambia los textos segun el idioma seleccionado
            btnGuardarFormularios.Text = res_man.GetString("valvatro_subir");
            btnBajarFormularios.Text = res_man.GetString("valvatro_bajar");


            // Carga los títulos de las columnas
            titulos = new string[] {
                res_man.GetString("archivo_nombre"),
                res_man.GetString("archivo_fecha"),
                res_man.GetString("archivo_hora")
            };

            // Detached again in FrmFormularios_FormClosing. Every instance must detach, or closed
            // forms would keep reacting to the combo box.
            AgregarHandlerCmbEquipoSelected();

            //Setea la ruta del directorio donde se almacenaran los archivos del Valvatro
            ruta = Application.StartupPath + "\\Datos\\Formularios\\" +
                 ((FormularioMDI)this.MdiParent).EquipoSeleccionado.Nro_Serie.ToString("D8");


            //Si no existe el directorio crea uno nuevo con la ruta "ruta"
            inicializarDirectorio();


            //obtiene los archivos existentes en el directorio y los guarda en la grilla CapaInterfaz.ListaFormularios
            obtenerArchivosPC();
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        private void inicializarDirectorio()
        {
            if (!Directory.Exists(ruta))
            {
                Directory.CreateDirectory(ruta);
            }
        }

        //Restart seleccionado el equipo en el combobox:
        void ComboBoxEquiposMDI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The parent is captured before Close and Dispose, so the replacement form attaches to
            // the same MDI parent. The form is rebuilt rather than reloaded because ruta and
            // titulos are only computed in Load.
            FormularioMDI mdiPadre = (FormularioMDI)this.MdiParent;
            this.Close();
            this.Dispose();
            FrmFormularios newMDIChildFormularios = new FrmFormularios();
            newMDIChildFormularios.CargarYMostrar(mdiPadre);
        }

        //Agrega el handler del combobox:
        private void AgregarHandlerCmbEquipoSelected()
        {
            ((FormularioMDI)this.MdiParent).cmbEquipoSeleccionado.SelectedIndexChanged += new System.EventHandler(ComboBoxEquiposMDI_SelectedIndexChanged);
        }

        //Remueve el handler del combobox:
        private void FrmFormularios_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((FormularioMDI)this.MdiParent).cmbEquipoSeleccionado.SelectedIndexChanged -= new System.EventHandler(ComboBoxEquiposMDI_SelectedIndexChanged);
        }

        private void tblPanelIzquierdo_Paint(object sender, PaintEventArgs e)
        {

        }

        
    }
}
