/*
 * Main MDI window: the constructor checks acceptance of the terms, loads localized texts,
 * evaluates the PC licence and may show the licence form. It then starts the background info work,
 * asks the remote services for updates and notifications, fills the screen and device selectors,
 * and opens the default screen. Picking a screen in cmbVentanas closes every open child and loads
 * the matching form into this window. The licence state kept in llave decides which entries follow
 * the six fixed screens and what index 6 opens. Update notices become labels and buttons in
 * groupBox1, which is shown or hidden by clicking the counter label.
 */
using Aplicacion.Azure.DTO;
using Aplicacion.Azure.Proxy;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaInterfaz.Generales;
using Lego.CapaInterfaz.Licencia;
using Lego.CapaLogica;
using Lego.CapaLogica.Licencia;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using Lego.Nornenia;
using log4net;

namespace Lego.CapaInterfaz
{
    public partial class FormularioMDI : Form
    {
        /// <summary>
        /// Each of these three calls builds a new proxy, so every GetAll, Get or Update below works
        /// on a fresh object.
        /// </summary>
        public BaseSelnobexApiProxy<DownloadDTO> Myproxy() { return new DownloadProxy(); }
        public BaseSelnobexApiProxy<NotificationDTO> MyproxyNoti() { return new NotificationProxy(); }
        public BaseSelnobexApiProxy<ViewNotificationDTO> MyproxyVNoti() { return new ViewNotificationProxy(); }

        /// <summary>
        /// Device chosen in cmbEquipoSeleccionado, kept in step by that combo's
        /// SelectedIndexChanged handler and replaced by a new Equipo when no device exists.
        /// </summary>
        public Equipo EquipoSeleccionado { get; set; }
        /// <summary>
        /// Relative folder names, assigned once in the constructor.
        /// </summary>
        public string RutaHastaSelnobex { get; set; }
        public string CarpetaRecetas { get; set; }
        public string CarpetaDescarga { get; set; }
        public string CarpetaSubidas { get; set; }
        public string CarpetaPesadas { get; set; }
        public bool libreCarga { get; set; }
        /// <summary>
        /// Set from licencia.Habilitado in AplicarLicencia; decides whether a downloads entry is
        /// added and whether index 6 opens downloads or the licence dialog.
        /// </summary>
        private bool llave;
        private bool collasp = true;
        /// <summary>
        /// Grows by each update message plus a newline in ShowNotification; after the update loop
        /// it becomes the tooltip of lblNotification.
        /// </summary>
        private string tooltipMessage = "";
        public ResourceManagerPers Res_man { get; set; }

        /// <summary>
        /// Runs Bg_DoWork once, started by PostGetAfterRun.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bg = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Window state seen at the last client resize, so layout is redone only when the state
        /// actually changes.
        /// </summary>
        private FormWindowState ultimoEstadoVentana;
        /// <summary>
        /// Localized downloads text, kept so AplicarLicencia can add the entry again every time the
        /// licence is re-applied.
        /// </summary>
        private string descargas;
        /// <summary>
        /// Designer text of txtNombreComercial, captured before AplicarLicencia may replace it, so
        /// a non-PRO licence shows the original name again.
        /// </summary>
        private string nombreComercial;
        private Color ColorPadding { get; set; }

        /// <summary>
        /// One dialog reused for every update and notification prompt; its resp is read right after
        /// each ShowDialog.
        /// </summary>
        Lego.Nornenia.NotificationClasses.DialogFormDisplay nxtfrm = new Lego.Nornenia.NotificationClasses.DialogFormDisplay();

        

        public FormularioMDI()
        {
           //Esta clase se encarga de mostrar el Formulario MDI, que es el formulario principal de la aplicacion

            bool verific = true;
            // Convert.ToBoolean returns false for a missing setting, so without TermCond the terms
            // dialog is shown.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["TermCond"]) == false)
            {
                Lego.CapaInterfaz.TerminosCondiciones.frmTermCondition TermNoAccepted = new TerminosCondiciones.frmTermCondition("");
                TermNoAccepted.ShowDialog();
                verific = TermNoAccepted.IsAceptar;
            }

            // When the terms are refused, nothing below runs and InitializeComponent is never
            // called, so the form has no controls.
            if (verific == true)
            {
                // CULTURE must be a culture name CultureInfo accepts, or construction throws here.
                var cultura = new System.Globalization.CultureInfo(ConfigurationManager.AppSettings["CULTURE"]);
                Res_man = new ResourceManagerPers("Lego.CapaInterfaz.Textos", this.GetType().Assembly, cultura);
                InitializeComponent();

                groupBox1.Text = "Lista de notificaciones";

                // Evaluar runs after CanjearOnline; the Situacion it returns drives every later
                // licence decision in this constructor.
                LicenciaPc.CanjearOnline(15);
                var licencia = LicenciaPc.Evaluar();

                if (licencia.Estado == CapaLogica.Licencia.LicenciaPc.Estado.FechaInvalida)
                {
                    MessageBox.Show("La fecha del sistema operativo es incorrecta, por favor verificar y volver a intentar.", "Error");
                    // An invalid system date ends the process with exit code 0 right after the
                    // message.
                    System.Environment.Exit(0);
                }

                // The Notificacion setting is created as "True" when missing, so
                // getNotificacionValue always has a row to read.
                if (!LlaveSoft.isConfiguracionByCampo("Notificacion"))
                {
                    LlaveSoft.createConfiguracionNotificacion("Notificacion", "True");
                }

                var noti = LlaveSoft.getNotificacionValue();

                // Trial example: non-permanent with 30 days left and noti false gives 30 <= 90
                // true but (false or 30 <= 5) false, so no form; with 4 days left the form shows
                // even with notifications off. Pending redemption with 3 grace days shows it too.
                bool showMsg;
                if (licencia.Estado == CapaLogica.Licencia.LicenciaPc.Estado.Prueba)
                {
                    //Check if Key ! PRO or not PRO whit 90 or less days to expired and User Config allowed or not allowed after 5 Days Expired
                    showMsg = !licencia.Permanente && licencia.DiasParaVencer <= 90 && (noti || licencia.DiasParaVencer <= 5);
                }
                else if (licencia.Estado == CapaLogica.Licencia.LicenciaPc.Estado.CanjePendiente)
                {
                    //Check if is canjear pendiente
                    showMsg = noti || licencia.DiasGraciaCanje <= 5;
                }
                else
                {
                    showMsg = noti;
                }

                
                if (showMsg)
                {
                    // Application.Run starts a message loop for the licence form and returns when
                    // it closes; only a reported change triggers a new evaluation.
                    var cambioLic = new frmLicencia(true);
                    Application.Run(cambioLic);

                    if (cambioLic.Cambio)
                    {
                        licencia = LicenciaPc.Evaluar();
                    }
                }
                // Background work starts here and runs alongside the blocking remote calls and
                // prompts that follow.
                PostGetAfterRun();
                // The counter stays hidden unless GetUpgradeSoft finds updates.
                lblNotification.Visible = false;
                GetUpgradeSoft(Lego.Nornenia.LoginInfo.ProductName, Lego.Nornenia.LoginInfo.version);
                GetShowNotification(Lego.Nornenia.LoginInfo.DisckNro);

                // The same grey as the designer BackColor; ColorearParent copies it to the logo
                // and the selector panel.
                EstablecerColor(100, 100, 100);
                ColorearParent();

                // Non-null placeholder, so LlenarSelectorEquipos can read its Nro_Serie instead of
                // falling back to -1.
                EquipoSeleccionado = new Equipo();

                RutaHastaSelnobex = @"Selnobex\";
                CarpetaDescarga = @"\DESCARGA\";
                CarpetaSubidas = @"\SUBIDAS\";
                CarpetaPesadas = @"\PESADAS\";
                libreCarga = true;

                ultimoEstadoVentana = this.WindowState;

                // Added in a fixed order; positions 0 to 5 must match the cases of
                // cmbVentanas_SelectedIndexChanged.
                var equipos = Res_man.GetString("equipos");
                var plu = Res_man.GetString("plu");
                var receta = Res_man.GetString("receta");
                var auditorias = Res_man.GetString("auditorias");
                var formularios = Res_man.GetString("formularios");
                var ayuda = Res_man.GetString("ayuda");
                descargas = Res_man.GetString("descargas");

                this.cmbVentanas.Items.Add(equipos);
                this.cmbVentanas.Items.Add(plu);
                this.cmbVentanas.Items.Add(receta);
                this.cmbVentanas.Items.Add(auditorias);
                this.cmbVentanas.Items.Add(formularios);
                this.cmbVentanas.Items.Add(ayuda);
                nombreComercial = txtNombreComercial.Text;

                // Adds index 6 (downloads, only when enabled) and the last entry (licence or PRO
                // offer) after the six fixed screens.
                AplicarLicencia(licencia);

                string window = ConfigurationManager.AppSettings["DefaultWindow"];
                int selectedIndex;

                // Only "auditorias" (3) and "descargas" (6) pick something other than the first
                // screen; any other or missing value opens index 0. Without a licence index 6 is
                // the licence entry, so "descargas" then shows the licence dialog and falls back
                // to index 0.
                switch (window)
                {
                    case "equipos":
                        selectedIndex = 0;
                        break;
                    case "plu":
                        selectedIndex = 0;
                        break;
                    case "receta":
                        selectedIndex = 0;
                        break;
                    case "auditorias":
                        selectedIndex = 3;
                        break;
                    case "formularios":
                        selectedIndex = 0;
                        break;
                    case "ayuda":
                        selectedIndex = 0;
                        break;
                    case "descargas":
                        selectedIndex = 6;
                        break;
                    default:
                        selectedIndex = 0;
                        break;
                }

                // Whatever screen opens first, the devices are in their selector and the screens
                // can be chosen.
                LlenarSelectorEquipos();
                // Setting the index raises SelectedIndexChanged, which opens the first screen.
                this.cmbVentanas.SelectedIndex = selectedIndex;
                this.lblVersion.Text = "V " + Application.ProductVersion;
            }
          
        }

        /// <summary>
        /// Gives the devices selector every device, with the same one selected as before or the
        /// first, and enables the screens selector.
        /// </summary>
        public void LlenarSelectorEquipos()
        {
            // -1 stands for no previous device.
            int actual = EquipoSeleccionado == null ? -1 : EquipoSeleccionado.Nro_Serie;
            // Sorted by serial, so the fallback below is the device with the lowest serial.
            List<Equipo> todos = new LogicaEquipos().ConsultarEquipos().OrderBy(eq => eq.Nro_Serie).ToList();
            cmbEquipoSeleccionado.Items.Clear();
            cmbEquipoSeleccionado.Items.AddRange(todos.Cast<object>().ToArray());
            // Example: previous serial 12 with devices 5, 12, 20 keeps 12; previous 7 falls back
            // to 5.
            Equipo elegido = todos.FirstOrDefault(eq => eq.Nro_Serie == actual) ?? todos.FirstOrDefault();
            if (elegido != null)
                cmbEquipoSeleccionado.SelectedItem = elegido;
            else
                EquipoSeleccionado = new Equipo();
            cmbVentanas.Enabled = true;
        }

        private void EstablecerColor(int red, int green, int blue)
        {
            this.ColorPadding = Color.FromArgb(red, green, blue);
        }

        private void ColorearParent()
        {
            pcbLogo.BackColor = tlpCombos.BackColor = ColorPadding;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // RaisePaintEvent notifies Paint subscribers in place of base.OnPaint; BackColor is
            // then set again to ColorPadding on every paint.
            base.RaisePaintEvent(this, e);
            this.BackColor = ColorPadding;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // on resizing the area that holds the MDI Children
            if (ultimoEstadoVentana != this.WindowState)
            {
                OnWindowStateChanged(e);
                ultimoEstadoVentana = this.WindowState;
            }

        }

        protected void OnWindowStateChanged(EventArgs e)
        {
            SetPosicionComponentes();
        }

        /// <summary>
        /// Places the counter and notice panel against the right edge for the current state.
        /// Example: maximized at width 1920 with a 200-wide panel puts it at x 1718, y 69. In
        /// Normal state the size is forced to 750×400; the resize this causes finds the state
        /// unchanged, so it does not come back here.
        /// </summary>
        private void SetPosicionComponentes()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                lblNotification.Location = new Point(this.Size.Width - lblNotification.Size.Width + 3, this.Padding.Top - 28);
                groupBox1.Location = new Point(this.Size.Width - groupBox1.Size.Width - 2, this.Padding.Top - 1);
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                lblNotification.Location = new Point(this.Size.Width - lblNotification.Size.Width - 18, this.Padding.Top - 28);
                groupBox1.Location = new Point(this.Size.Width - groupBox1.Size.Width - 10, this.Padding.Top - 1);
                this.Size = new Size(750, 400);
            }

        }

        private void cmbVentanas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Closes every child first, so only one screen is open at a time.
            CerrarAbiertos();
            cmbEquipoSeleccionado.Visible = true;
            groupBox1.Visible = false;
            collasp = true;
            switch (cmbVentanas.SelectedIndex)
            {
                case 0:
                    new FrmEquipos().CargarYMostrar(this);
                    break;

                case 1:
                    new FrmPlu().CargarYMostrar(this);
                    break;

                case 2:
                    new CapaInterfaz.Receta.FrmReceta().CargarYMostrar(this);
                    break;

                case 3:
                    new FrmAuditorias().CargarYMostrar(this);
                    break;

                case 4:
                    new FrmFormularios().CargarYMostrar(this);
                    break;

                case 5:
                    cmbEquipoSeleccionado.Visible = false;
                    new FrmAyuda().CargarYMostrar(this);
                    break;

                case 6:
                    // Without a licence AplicarLicencia adds no downloads entry, so index 6 is the
                    // licence entry: the dialog is shown and the selection returns to index 0,
                    // which reopens the devices screen.
                    if (llave)
                    {
                        cmbEquipoSeleccionado.Visible = false;
                        new FrmDescargas().CargarYMostrar(this);
                    }
                    else
                    {
                        cmbEquipoSeleccionado.Visible = false;
                        MostrarLicencia();
                        cmbVentanas.SelectedIndex = 0;
                    }
                    break;

                // Index 7 exists only when the downloads entry was added, and is then the licence
                // entry.
                case 7:
                    cmbEquipoSeleccionado.Visible = false;
                    MostrarLicencia();
                    break;

            }
        }

        /// <summary>
        /// Rebuilds every entry after the six fixed screens. Example: an enabled trial gives llave
        /// true, trial true, llavePro false, so the entries become downloads and "Lego PRO", with
        /// the key hidden and the original name. A full licence gives downloads and "Licencia", the
        /// key icon and the name "Lego PRO".
        /// </summary>
        private void AplicarLicencia(LicenciaPc.Situacion licencia)
        {
            llave = licencia.Habilitado;
            var trial = licencia.Estado == LicenciaPc.Estado.Prueba || licencia.Estado == LicenciaPc.Estado.CanjePendiente;
            var llavePro = llave && !trial;

            // Trimming back to six keeps repeated calls from adding duplicate entries.
            while (cmbVentanas.Items.Count > 6)
            {
                cmbVentanas.Items.RemoveAt(6);
            }

            pBoxLlave.Visible = llavePro;
            txtNombreComercial.Text = llavePro == true ? "Lego PRO" : nombreComercial;

            if (llave)
            {
                cmbVentanas.Items.Add(descargas);
            }

            cmbVentanas.Items.Add(llavePro == true ? "Licencia" : "Lego PRO");
        }

        private void MostrarLicencia()
        {
            using (var l = new frmLicencia())
            {
                l.ShowDialog(this);

                if (l.Cambio)
                {
                    // Queued with BeginInvoke so the entries and the selection change after the
                    // running SelectedIndexChanged handler has returned.
                    this.BeginInvoke((Action)(() =>
                    {
                        AplicarLicencia(LicenciaPc.Evaluar());
                        cmbVentanas.SelectedIndex = 0;
                    }));
                }
            }
        }

        private void CerrarAbiertos()
        {
            // Each child is closed and then disposed.
            foreach (var form in MdiChildren)
            {
                form.Close();
                form.Dispose();
            }
        }

        private void FormularioMDI_DoubleClick(object sender, EventArgs e)
        {
            // Toggles only between Maximized and Normal; a minimized window is left as is.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }

        private void cmbEquipoSeleccionado_SelectedIndexChanged(object sender, EventArgs e)
        {
            EquipoSeleccionado = (Equipo)cmbEquipoSeleccionado.SelectedItem;
        }

        private void pcbLogo_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.fabricante.example/");
        }

        private void FormularioMDI_Load(object sender, EventArgs e)
        {
            // Maximizing on load raises the client resize, which runs SetPosicionComponentes for
            // the maximized layout.
            WindowState = FormWindowState.Maximized;
        }

        private void FormularioMDI_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the main window kills the whole process, which also ends the background
            // worker.
            Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            currentProcess.Kill();
        }

        #region metodos del Nornenia
        /// <summary>
        /// DoWork is subscribed on each call; the constructor makes one.
        /// </summary>
        private void PostGetAfterRun()
        {
            bg.WorkerReportsProgress = true;
            bg.DoWork += Bg_DoWork;
            bg.RunWorkerAsync();
        }

        /// <summary>
        /// Any exception is swallowed, so LoginInfo.state becomes 1 only when GetInfo returns and
        /// EventSist is then reached.
        /// </summary>
        private void Bg_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                GetInfo();
                LoginInfo.state = 1;
                Aplicacion.Azure.EventLog.EventSist();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Asks the download service for updates newer than this product version. Each update gets
        /// a yes/no prompt; a completed download ends the program so the installer can replace it,
        /// otherwise the notice is added to groupBox1. The counter then shows how many updates
        /// there were. Example: two updates give t 3, 33, 63, so buttons at y 28 and 58, labels at
        /// y 43 and 73, and the counter "2". Errors leave the counter as it was.
        /// </summary>
        private void GetUpgradeSoft(string ProductName, string version)
        {
            try
            {
                var param = "?Softname=" + ProductName + "&version=" + version;
                List<DownloadDTO> obj = Myproxy().GetAll(param, "");
                if (obj != null && obj.Count > 0)
                {
                    lblNotification.Visible = true;
                    lblNotification.BackColor = Color.Red;
                    // The click handler is attached once per call that finds updates.
                    lblNotification.Click += LblNotification_Click;
                    ToolTip buttonToolTip = new ToolTip();
                    int t = 3;
                    int i = 0;

                    foreach (var it in obj)
                    {

                        i = i + 1;
                        LoginInfo.Message = it.message;
                        nxtfrm.Display("Actualización", "YesNo", "Sistama " + LoginInfo.ProductName, it.message + "\n¿Desea descargarla ahora?");
                        nxtfrm.ShowDialog();

                        if (nxtfrm.resp == true)
                        {
                            frmdownload dw = new frmdownload();
                            dw.ShowDialog();
                            if (dw.iscomplete == true)
                            {
                                // A completed download ends the program, so the installer can
                                // replace it.
                                System.Environment.Exit(0);
                            }
                            else
                            {
                                lblNotification.Visible = true;
                                collasp = true;
                                ShowNotification(it.message, it.Btn, ref t);
                            }
                        }
                        else
                        {
                            lblNotification.Visible = true;
                            collasp = true;
                            ShowNotification(it.message, it.Btn, ref t);
                        }
                    }
                    lblNotification.Text = i.ToString();

                    buttonToolTip.SetToolTip(lblNotification, tooltipMessage);
                }
                else
                {
                    lblNotification.Visible = false;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks for notifications this disk has not yet seen, fetches each one's details and asks
        /// whether to view it. Both answers are recorded through PostNotification; a link is opened
        /// only when it is an absolute http or https address. Any error ends the loop quietly.
        /// </summary>
        private void GetShowNotification(string DiskNro)
        {
            try
            {

                ToolTip buttonToolTip = new ToolTip();
                var param = "?DiskNro=" + DiskNro + "&SoftName=" + LoginInfo.ProductName + "&nonesee=true&estadosof=" + LoginInfo.stateSoft.ToString();
                List<ViewNotificationDTO> obj = MyproxyVNoti().GetAll(param, "");
                if (obj == null || obj.Count == 0)
                { return; }
                foreach (var it in obj)
                {
                    NotificationDTO noti = MyproxyNoti().Get(it.idNotification, "");

                    nxtfrm.Display("Notificación", "YesNo", noti.name, noti.description + "\n¿Desea verla ahora?");
                    nxtfrm.ShowDialog();

                    if (nxtfrm.resp == true)
                    {
                        PostNotification(it.Id, noti.Id, true);
                        if (Uri.TryCreate(noti.link, UriKind.Absolute, out Uri destino)
                            && (destino.Scheme == Uri.UriSchemeHttp || destino.Scheme == Uri.UriSchemeHttps))
                        {
                            System.Diagnostics.Process.Start(destino.AbsoluteUri);
                        }

                    }
                    else
                    {
                        PostNotification(it.Id, noti.Id, false);
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds one notice as a label and a download button inside groupBox1, which grows through
        /// AutoSize. pos is passed by reference so each call moves the next notice 30 pixels lower.
        /// </summary>
        private void ShowNotification(string message, string btn, ref int pos)
        {
            try
            {
                Button button1 = new Button();
                button1.Name = "btn" + btn;
                button1.Text = btn;
                button1.Location = new System.Drawing.Point(620, 25 + pos);
                button1.BackColor = System.Drawing.Color.FromArgb(0, 111, 193);
                button1.TabStop = false;
                button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button1.FlatAppearance.BorderSize = 2;
                button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(51, 153, 255);
                button1.Width = 120;
                button1.Height = 40;
                button1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                button1.Click += Button_Click;

                Label myLabel = new Label();

                myLabel.AutoSize = true;
                myLabel.Location = new System.Drawing.Point(20, 40 + pos);
                myLabel.Text = message;

                groupBox1.AutoSize = true;
                groupBox1.Controls.Add(myLabel);
                groupBox1.Controls.Add(button1);
                tooltipMessage += message + "\n";
                pos = pos + 30;
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Records whether the user chose to view the notification, with the current time and this
        /// disk number.
        /// </summary>
        private void PostNotification(long id, long idNotification, bool val)
        {

            try
            {
                ViewNotificationDTO vn = new ViewNotificationDTO
                {
                    idViewNotification = id,
                    dateView = DateTime.Now,
                    disckNro = LoginInfo.DisckNro,
                    idNotification = idNotification,
                    viewNoti = val,
                };

                MyproxyVNoti().Update(vn, "");


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every notice button opens the same download form; a completed download disposes this
        /// window.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = false;
            collasp = true;

            frmdownload dw = new frmdownload();
            dw.ShowDialog();
            if (dw.iscomplete == true)
            {
                this.Dispose();
            }

            
        }

        private void LblNotification_Click(object sender, EventArgs e)
        {
            if (groupBox1.Visible == false)
            {
                groupBox1.Visible = true;
            }
            else
            {
                groupBox1.Visible = false;
            }

        }

        /// <summary>
        /// Reads the "Llave Software" configuration rows by position. It sets the notification type
        /// first and returns early when DatosTelemetria is true. Otherwise position 5 gives the
        /// install date, 6 the expiry plus one year, 9 the last activated disk and 2 an encrypted
        /// contract. Errors are swallowed, so values set before an error stay set.
        /// </summary>
        private void GetInfo()
        {
            try
            {
                Lego.CapaDatos.Datos<DatosConfiguraciones, Configuraciones> datos;
                datos = Datos<DatosConfiguraciones, Configuraciones>.Instancia;
                List<Configuraciones> confs = datos.Recuperar().Where(x => x.Seccion == "Llave Software").ToList();


                LoginInfo.stateSoft = Lego.Nornenia.Notifications.GettypeNotification(confs);

                if (LicenciaPc.DatosTelemetria() == true)
                {
                    return;
                }


                if (confs.Count > 0)
                {
                    // An empty value, or five rows or fewer, falls back to the current time.
                    LoginInfo.installdateactual = confs.Count > 5 ? confs[5].Valor != string.Empty ? Convert.ToDateTime(confs[5].Valor) : DateTime.Now : DateTime.Now;
                    // Without a stored expiry the result is today, which the check below treats as
                    // nothing to compare.
                    DateTime lastExpirDate = confs.Count > 5 ? confs[6].Valor != string.Empty ? Convert.ToDateTime(confs[6].Valor).AddYears(1) : DateTime.Today : DateTime.Today;
                    string lastActivDisk = confs.Count > 8 ? confs[9].Valor != string.Empty ? confs[9].Valor : null : null;
                    if (lastActivDisk != null)
                    {
                        if (lastExpirDate != DateTime.Today)
                        {
                            // Example: an expiry stored more than a year ago becomes a past date
                            // after AddYears(1), so the licence type is set to 4.
                            if (lastExpirDate < DateTime.Today)
                            {
                                //Intento de hack en la Llave, Fecha expirada cargada en sistema
                                LoginInfo.typeLicense = 4;
                            }

                        }

                    }


                    String lastData = null;
                    var sosContract = confs.Count > 2 ? confs[2].Valor : "";
                    // Decrypted only when the CRC check passes; the check takes the value by
                    // reference and may change it.
                    if (LlaveSoft.verifyCRC16(ref sosContract))
                    {
                        lastData = LlaveSoft.Decrypt(sosContract);
                    }

                    if (lastData != null)
                    {
                        // The fourth colon-separated field becomes SOS; "a:b:c:d" gives "d".
                        LoginInfo.SOS = lastData.Split(':')[3];
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }


}
