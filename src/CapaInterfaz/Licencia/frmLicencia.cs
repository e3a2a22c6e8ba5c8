/*
 * Builds the license dialog, which serves both as the normal license screen and, when built with
 * aviso true, as a startup notice with a "don't show again" checkbox. The constructor fills the
 * controls from LicenciaPc. Each activation path ends in CargarYRefrescar, which loads signed
 * license text, marks Cambio, redraws the state and reports the result: online activation, offline
 * request plus paste, manual load and recovery from the server. Refrescar is the only method that
 * paints status, machine code and the license list, so any action that changes stored licenses
 * must call it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lego.CapaLogica.Licencia;

namespace Lego.CapaInterfaz.Licencia
{
    /// <summary>
    /// Pantalla de la licencia: estado, activar (con SOS + razón social + estación) y cargar/recuperar licencias.
    /// Sirve tanto para ingresar la licencia como para el aviso de vencimiento.
    /// </summary>
    public class frmLicencia : Form
    {
        /// <summary>
        /// Status colors. Refrescar picks between them by situacion.Habilitado before the switch
        /// can override with orange.
        /// </summary>
        private static readonly Color VERDE = Color.FromArgb(29, 107, 47);
        private static readonly Color ROJO = Color.FromArgb(195, 77, 66);

        /// <summary>
        /// Set once in the constructor. It decides whether the checkbox is shown and whether
        /// closing writes the notification setting.
        /// </summary>
        private readonly bool esAviso;
        /// <summary>
        /// Becomes true only when a load succeeded with at least one new license, and is never
        /// reset, so the caller can read it after the dialog closes.
        /// </summary>
        public bool Cambio { get; private set; }

        /// <summary>
        /// The parameterless form opens in normal mode, with the checkbox hidden and the
        /// notification setting left untouched on close.
        /// </summary>
        public frmLicencia() : this(false) { }
        public frmLicencia(bool aviso)
        {
            // Must run before the following lines, which all touch controls it creates.
            InitializeComponent();
            esAviso = aviso;
            this.Text = "Licencia de Lego";
            chkNoMostrar.Visible = aviso;
            // The box is ticked when the stored notification value is false, the inverse of what
            // FormClosing writes back. In normal mode it stays unticked.
            chkNoMostrar.Checked = aviso && !CapaLogica.LlaveSoft.getNotificacionValue();

            // Refrescar paints status and the list. CompletarDatos then pre-fills the activation
            // fields from the latest stored license or the earlier activation.
            Refrescar();
            CompletarDatos();
        }

        private void frmLicencia_Shown(object sender, EventArgs e)
        {
            // Clears any selection in the read-only machine code box and puts the cursor in the
            // SOS field for typing.
            txtEquipo.SelectionLength = 0;
            ActiveControl = txtSos;
        }

        private void frmLicencia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the notice instance persists the checkbox, so opening the screen normally never
            // changes the setting.
            if (!esAviso) return;
            // If no configuration row is found (id 0 or less), the choice is silently dropped.
            int idNotificacion = CapaLogica.LlaveSoft.getConfiguracionIdByCampo("Notificacion");
            if (idNotificacion > 0)
            {
                // Stores the inverse of the checkbox: ticked saves "False", unticked saves "True".
                CapaLogica.LlaveSoft.setValor(idNotificacion, chkNoMostrar.Checked ? "False" : "True");
            }
        }

        // ------------------------------------------------------------------ estado

        private void Refrescar()
        {
            LicenciaPc.Situacion situacion = LicenciaPc.Evaluar();

            // LicenciaPc.CodigoEquipo returns null when the PC can't be identified; the
            // placeholder keeps the box from being empty.
            txtEquipo.Text = LicenciaPc.CodigoEquipo() ?? "(sin identificar)";
            string fuente = LicenciaPc.FuenteEquipo();
            lblFuenteEquipo.Text = fuente == null ? "No se pudo identificar la PC" : "Por " + fuente;
            lblFuenteEquipo.ForeColor = fuente == null ? ROJO : SystemColors.GrayText;

            // Baseline color. The Licenciada and CanjePendiente cases may change it to orange
            // below.
            lblEstado.ForeColor = situacion.Habilitado ? VERDE : ROJO;

            switch (situacion.Estado)
            {
                case LicenciaPc.Estado.Licenciada:
                    lblEstado.Text = "Licencia activa";
                    lblDetalle.Text = situacion.Permanente
                        ? "Licencia de validez permanente."
                        : "Vence el " + situacion.Vence.Value.ToString("dd/MM/yyyy") + " (" + situacion.DiasParaVencer + " días). Las licencias nuevas se suman a partir del vencimiento.";
                    // Warns in orange from 90 days out. For example, 45 days left turns it orange,
                    // while 120 days keeps the green from above.
                    if (!situacion.Permanente && situacion.DiasParaVencer <= 90)
                    {
                        lblEstado.ForeColor = Color.DarkOrange;
                    }
                    break;
                case LicenciaPc.Estado.CanjePendiente:
                    lblEstado.Text = "Licencia anterior: falta canjearla";
                    // DiasGraciaCanje is shown as given; the form does not compute it.
                    lblDetalle.Text = "Esta versión usa licencias firmadas. La licencia que tenía el equipo se canjea automáticamente al iniciar con internet (o con Activar sin internet, con la SOS de siempre). Quedan " + situacion.DiasGraciaCanje + " días para hacerlo.";
                    lblEstado.ForeColor = Color.DarkOrange;
                    break;
                case LicenciaPc.Estado.Prueba:
                    lblEstado.Text = "Modo prueba";
                    lblDetalle.Text = "Quedan " + situacion.DiasPrueba + " días de prueba antes de pasar a modo Demo.";
                    break;
                case LicenciaPc.Estado.Demo:
                    lblEstado.Text = "Modo Demo - sin licencia";
                    lblDetalle.Text = "Sin licencia vigente ni días de prueba: el programa funciona con las limitaciones del modo Demo.";
                    break;
                case LicenciaPc.Estado.FechaInvalida:
                    lblEstado.Text = "Fecha de la PC incorrecta";
                    lblDetalle.Text = "La fecha de Windows es anterior al último uso o a la emisión de una licencia. Corrija la fecha y vuelva a abrir el programa.";
                    break;
            }

            // Licencias guardadas en el equipo.
            lvLicencias.Items.Clear();
            // Rebuilt from scratch on each refresh, oldest emission first, with one row per
            // license in the column order SOS, razón social, emisión, validez.
            foreach (LicenciaFirmada licencia in situacion.Licencias.OrderBy(x => x.FechaEmision))
            {
                lvLicencias.Items.Add(new ListViewItem(new string[]
                {
                    licencia.Sos,
                    licencia.RazonSocial,
                    licencia.FechaEmision.ToString("dd/MM/yyyy"),
                    licencia.Permanente ? "Permanente" : licencia.Dias + " días"
                }));
            }
        }

        private void CompletarDatos()
        {
            // Takes the most recently emitted valid license, or null when there are none.
            LicenciaFirmada ultima = LicenciaPc.LicenciasValidas()
                .OrderBy(x => x.FechaEmision)
                .LastOrDefault();
            LicenciaPc.ActivacionAnterior anterior = LicenciaPc.LeerActivacionAnterior();

            if (ultima != null)
            {
                // Shows only the digits. For example, "SOS1234" becomes "1234". The prefix check
                // here is case-sensitive, unlike the one in DatosCompletos.
                txtSos.Text = ultima.Sos.StartsWith("SOS") ? ultima.Sos.Substring(3) : ultima.Sos;
                txtRazon.Text = ultima.RazonSocial;
                txtEstacion.Text = ultima.Estacion;
            }
            else if (anterior != null)
            {
                txtSos.Text = anterior.Sos;
                txtRazon.Text = anterior.RazonSocial;
                txtEstacion.Text = anterior.Estacion;
            }
        }

        /// <summary>
        /// Validates in order: SOS, then razón social and estación, then machine identity. It stops
        /// at the first failure with a warning, and only the SOS failure moves focus. On success it
        /// writes the normalized SOS back to txtSos, which the callers then read.
        /// </summary>
        private bool DatosCompletos()
        {
            string sos = txtSos.Text.Trim();
            if (sos.StartsWith("SOS", StringComparison.OrdinalIgnoreCase))
            {
                // For example, " sos 1234 " trims to "sos 1234", drops the prefix to " 1234" and
                // trims again to "1234". "12a" or an empty value fails the digit check.
                sos = sos.Substring(3).Trim();
            }
            if (sos.Length == 0 || !sos.All(char.IsDigit))
            {
                Mensaje("Ingrese el número de SOS (solo números).", true);
                txtSos.Focus();
                return false;
            }
            if (txtRazon.Text.Trim().Length == 0 || txtEstacion.Text.Trim().Length == 0)
            {
                Mensaje("Ingrese la razón social y la estación.", true);
                return false;
            }
            if (LicenciaPc.CodigoEquipo() == null)
            {
                Mensaje("No se pudo identificar esta PC (ni por el disco ni por Windows). En la pantalla Licencia use \"Diagnóstico\" y envíe el texto a soporte@proveedor.example.", true);
                return false;
            }
            txtSos.Text = sos;
            return true;
        }

        private string Razon()
        {
            // Both razón social and estación are trimmed and passed through LicenciaPc.TextoLatino
            // before any request is built.
            return LicenciaPc.TextoLatino(txtRazon.Text.Trim());
        }

        private string Estacion()
        {
            return LicenciaPc.TextoLatino(txtEstacion.Text.Trim());
        }

        // ------------------------------------------------------------------ acciones

        private void btnCopiarEquipo_Click(object sender, EventArgs e)
        {
            // The null check keeps a null machine code from reaching Clipboard.SetText, which
            // rejects null.
            if (LicenciaPc.CodigoEquipo() != null)
            {
                Clipboard.SetText(LicenciaPc.CodigoEquipo());
            }
        }

        private void btnDiagnostico_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The wait cursor is shown only around this call. The returned text is both copied and
            // displayed.
            string texto = IdentidadEquipo.Diagnostico("Lego");
            this.Cursor = Cursors.Default;

            Clipboard.SetText(texto);
            MessageBox.Show(this, texto + Environment.NewLine + "(Copiado al portapapeles: péguelo en un correo a soporte@proveedor.example.)",
                "Diagnóstico de licencia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnActivarOnline_Click(object sender, EventArgs e)
        {
            // Must run first: it validates the fields and normalizes txtSos.Text, which is sent
            // next.
            if (!DatosCompletos()) return;

            this.Cursor = Cursors.WaitCursor;
            LicenciaApi.Respuesta respuesta = LicenciaApi.Activar(txtSos.Text, Razon(), Estacion(), 30);
            this.Cursor = Cursors.Default;

            // On failure the server's error text is shown and nothing stored changes.
            if (!respuesta.Ok)
            {
                Mensaje(respuesta.Error, true);
                return;
            }
            // Joins the returned licenses with newlines into one text, so they take the same load
            // path as pasted text.
            CargarYRefrescar(string.Join("\n", respuesta.Licencias));
        }

        private void btnSinInternet_Click(object sender, EventArgs e)
        {
            if (!DatosCompletos()) return;

            // Builds a request code from the same validated fields used by the online path, then
            // shows it together with a URL built from it.
            string codigo = LicenciaApi.CodigoSolicitud(txtSos.Text, Razon(), Estacion());
            using (frmSolicitudLicencia solicitud = new frmSolicitudLicencia(codigo, LicenciaApi.UrlActivarSinInternet(codigo)))
            {
                // On OK the manual load dialog is reused so the user can paste the signed
                // response.
                if (solicitud.ShowDialog(this) == DialogResult.OK)
                {
                    // El cliente cargó la respuesta firmada.
                    btnCargar_Click(sender, e);
                }
            }
        }

        private void btnCargar_Click(object sender, EventArgs e)
        {
            using (frmCargarLicencia cargar = new frmCargarLicencia())
            {
                if (cargar.ShowDialog(this) == DialogResult.OK)
                {
                    // Only an OK result with its Texto is loaded; canceling leaves everything as
                    // it was.
                    CargarYRefrescar(cargar.Texto);
                }
            }
        }

        private void btnRecuperar_Click(object sender, EventArgs e)
        {
            // Needs no SOS or company data, so it skips DatosCompletos.
            this.Cursor = Cursors.WaitCursor;
            LicenciaApi.Respuesta respuesta = LicenciaApi.Licencias(30);
            this.Cursor = Cursors.Default;

            if (!respuesta.Ok)
            {
                Mensaje(respuesta.Error, true);
                return;
            }
            // An empty answer is reported as information, not as an error.
            if (respuesta.Licencias.Count == 0)
            {
                Mensaje("No hay licencias emitidas para este equipo. Active con su SOS.", false);
                return;
            }
            CargarYRefrescar(string.Join("\n", respuesta.Licencias));
        }

        private void btnComprar_Click(object sender, EventArgs e)
        {
            // Purchase is modal and its result is ignored; no refresh follows.
            using (frmComprarLicencia comprar = new frmComprarLicencia())
            {
                comprar.ShowDialog(this);
            }
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, where a notice instance saves the checkbox.
            Close();
        }

        private void CargarYRefrescar(string texto)
        {
            LicenciaPc.ResultadoCarga resultado = LicenciaPc.Cargar(texto);
            // A successful load that added nothing leaves Cambio unchanged.
            if (resultado.Ok && resultado.Nuevas > 0)
            {
                Cambio = true;
            }
            // Refreshes even on failure, before the message box, so the list behind the message
            // already shows the stored state.
            Refrescar();
            Mensaje(resultado.Mensaje, !resultado.Ok);
        }

        private void Mensaje(string texto, bool error)
        {
            // The caption is the form title. Errors use the warning icon; other results use
            // information.
            MessageBox.Show(this, texto, this.Text, MessageBoxButtons.OK,
                error ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        // ------------------------------------------------------------------ diseño

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer-created controls. components owns the tooltip and is disposed with the form.
        /// </summary>
        private System.Windows.Forms.Label lblEstado;
        private System.Windows.Forms.Label lblDetalle;
        private System.Windows.Forms.Label lblEquipo;
        private System.Windows.Forms.TextBox txtEquipo;
        private System.Windows.Forms.Button btnCopiarEquipo;
        private System.Windows.Forms.Button btnDiagnostico;
        private System.Windows.Forms.Label lblFuenteEquipo;
        private System.Windows.Forms.Label lblLicencias;
        private System.Windows.Forms.ListView lvLicencias;
        private System.Windows.Forms.ColumnHeader colSos;
        private System.Windows.Forms.ColumnHeader colRazon;
        private System.Windows.Forms.ColumnHeader colEmision;
        private System.Windows.Forms.ColumnHeader colValidez;
        private System.Windows.Forms.GroupBox grpActivar;
        private System.Windows.Forms.Label lblSos;
        private System.Windows.Forms.TextBox txtSos;
        private System.Windows.Forms.Label lblRazon;
        private System.Windows.Forms.TextBox txtRazon;
        private System.Windows.Forms.Label lblEstacion;
        private System.Windows.Forms.TextBox txtEstacion;
        private System.Windows.Forms.Button btnActivarOnline;
        private System.Windows.Forms.Button btnSinInternet;
        private System.Windows.Forms.Button btnCargar;
        private System.Windows.Forms.Button btnRecuperar;
        private System.Windows.Forms.Button btnComprar;
        private System.Windows.Forms.Button btnCerrar;
        private System.Windows.Forms.CheckBox chkNoMostrar;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Disposes the components container and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the Click, Shown and FormClosing handlers. btnCerrar is
        /// the CancelButton with DialogResult Cancel, so Esc closes the form. chkNoMostrar's
        /// visibility is decided afterwards in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblEstado = new System.Windows.Forms.Label();
            this.lblDetalle = new System.Windows.Forms.Label();
            this.lblEquipo = new System.Windows.Forms.Label();
            this.txtEquipo = new System.Windows.Forms.TextBox();
            this.btnCopiarEquipo = new System.Windows.Forms.Button();
            this.btnDiagnostico = new System.Windows.Forms.Button();
            this.lblFuenteEquipo = new System.Windows.Forms.Label();
            this.lblLicencias = new System.Windows.Forms.Label();
            this.lvLicencias = new System.Windows.Forms.ListView();
            this.colSos = new System.Windows.Forms.ColumnHeader();
            this.colRazon = new System.Windows.Forms.ColumnHeader();
            this.colEmision = new System.Windows.Forms.ColumnHeader();
            this.colValidez = new System.Windows.Forms.ColumnHeader();
            this.grpActivar = new System.Windows.Forms.GroupBox();
            this.btnSinInternet = new System.Windows.Forms.Button();
            this.btnActivarOnline = new System.Windows.Forms.Button();
            this.txtEstacion = new System.Windows.Forms.TextBox();
            this.lblEstacion = new System.Windows.Forms.Label();
            this.txtRazon = new System.Windows.Forms.TextBox();
            this.lblRazon = new System.Windows.Forms.Label();
            this.txtSos = new System.Windows.Forms.TextBox();
            this.lblSos = new System.Windows.Forms.Label();
            this.btnCargar = new System.Windows.Forms.Button();
            this.btnRecuperar = new System.Windows.Forms.Button();
            this.btnComprar = new System.Windows.Forms.Button();
            this.btnCerrar = new System.Windows.Forms.Button();
            this.chkNoMostrar = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grpActivar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEstado
            // 
            this.lblEstado.AutoSize = true;
            this.lblEstado.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.lblEstado.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.lblEstado.Location = new System.Drawing.Point(20, 18);
            this.lblEstado.Name = "lblEstado";
            this.lblEstado.Size = new System.Drawing.Size(80, 28);
            this.lblEstado.TabIndex = 0;
            this.lblEstado.Text = "Estado";
            // 
            // lblDetalle
            // 
            this.lblDetalle.AutoSize = true;
            this.lblDetalle.Location = new System.Drawing.Point(22, 54);
            this.lblDetalle.MaximumSize = new System.Drawing.Size(680, 0);
            this.lblDetalle.Name = "lblDetalle";
            this.lblDetalle.Size = new System.Drawing.Size(51, 19);
            this.lblDetalle.TabIndex = 1;
            this.lblDetalle.Text = "Detalle";
            // 
            // lblEquipo
            // 
            this.lblEquipo.AutoSize = true;
            this.lblEquipo.Location = new System.Drawing.Point(22, 117);
            this.lblEquipo.Name = "lblEquipo";
            this.lblEquipo.Size = new System.Drawing.Size(117, 19);
            this.lblEquipo.TabIndex = 2;
            this.lblEquipo.Text = "Código de equipo:";
            // 
            // txtEquipo
            // 
            this.txtEquipo.Font = new System.Drawing.Font("Consolas", 11F);
            this.txtEquipo.Location = new System.Drawing.Point(148, 113);
            this.txtEquipo.Name = "txtEquipo";
            this.txtEquipo.ReadOnly = true;
            this.txtEquipo.Size = new System.Drawing.Size(210, 25);
            this.txtEquipo.TabIndex = 3;
            this.txtEquipo.TabStop = false;
            this.toolTip.SetToolTip(this.txtEquipo, "Identifica a esta PC en la licencia (se calcula con el número de serie del disco " +
        "o, si no se puede leer, con la instalación de Windows)");
            // 
            // btnCopiarEquipo
            // 
            this.btnCopiarEquipo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnCopiarEquipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopiarEquipo.Location = new System.Drawing.Point(366, 109);
            this.btnCopiarEquipo.Name = "btnCopiarEquipo";
            this.btnCopiarEquipo.Size = new System.Drawing.Size(90, 34);
            this.btnCopiarEquipo.TabIndex = 4;
            this.btnCopiarEquipo.Text = "Copiar";
            this.btnCopiarEquipo.UseVisualStyleBackColor = true;
            this.btnCopiarEquipo.Click += new System.EventHandler(this.btnCopiarEquipo_Click);
            // 
            // btnDiagnostico
            // 
            this.btnDiagnostico.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnDiagnostico.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDiagnostico.Location = new System.Drawing.Point(464, 109);
            this.btnDiagnostico.Name = "btnDiagnostico";
            this.btnDiagnostico.Size = new System.Drawing.Size(110, 34);
            this.btnDiagnostico.TabIndex = 7;
            this.btnDiagnostico.TabStop = false;
            this.btnDiagnostico.Text = "Diagnóstico";
            this.toolTip.SetToolTip(this.btnDiagnostico, "Copiar los datos de identificación de la PC para enviarlos a soporte");
            this.btnDiagnostico.UseVisualStyleBackColor = true;
            this.btnDiagnostico.Click += new System.EventHandler(this.btnDiagnostico_Click);
            // 
            // lblFuenteEquipo
            // 
            this.lblFuenteEquipo.AutoSize = true;
            this.lblFuenteEquipo.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblFuenteEquipo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblFuenteEquipo.Location = new System.Drawing.Point(148, 140);
            this.lblFuenteEquipo.Name = "lblFuenteEquipo";
            this.lblFuenteEquipo.Size = new System.Drawing.Size(63, 15);
            this.lblFuenteEquipo.TabIndex = 8;
            this.lblFuenteEquipo.Text = "Por disco";
            // 
            // lblLicencias
            // 
            this.lblLicencias.AutoSize = true;
            this.lblLicencias.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblLicencias.Location = new System.Drawing.Point(22, 160);
            this.lblLicencias.Name = "lblLicencias";
            this.lblLicencias.Size = new System.Drawing.Size(240, 19);
            this.lblLicencias.TabIndex = 5;
            this.lblLicencias.Text = "Licencias activadas en este equipo";
            // 
            // lvLicencias
            // 
            this.lvLicencias.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSos,
            this.colRazon,
            this.colEmision,
            this.colValidez});
            this.lvLicencias.FullRowSelect = true;
            this.lvLicencias.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvLicencias.HideSelection = false;
            this.lvLicencias.Location = new System.Drawing.Point(24, 184);
            this.lvLicencias.MultiSelect = false;
            this.lvLicencias.Name = "lvLicencias";
            this.lvLicencias.Size = new System.Drawing.Size(678, 130);
            this.lvLicencias.TabIndex = 6;
            this.lvLicencias.TabStop = false;
            this.lvLicencias.UseCompatibleStateImageBehavior = false;
            this.lvLicencias.View = System.Windows.Forms.View.Details;
            // 
            // colSos
            // 
            this.colSos.Text = "SOS";
            this.colSos.Width = 140;
            // 
            // colRazon
            // 
            this.colRazon.Text = "Razón social";
            this.colRazon.Width = 250;
            // 
            // colEmision
            // 
            this.colEmision.Text = "Emisión";
            this.colEmision.Width = 120;
            // 
            // colValidez
            // 
            this.colValidez.Text = "Validez";
            this.colValidez.Width = 130;
            // 
            // grpActivar
            // 
            this.grpActivar.Controls.Add(this.btnSinInternet);
            this.grpActivar.Controls.Add(this.btnActivarOnline);
            this.grpActivar.Controls.Add(this.txtEstacion);
            this.grpActivar.Controls.Add(this.lblEstacion);
            this.grpActivar.Controls.Add(this.txtRazon);
            this.grpActivar.Controls.Add(this.lblRazon);
            this.grpActivar.Controls.Add(this.txtSos);
            this.grpActivar.Controls.Add(this.lblSos);
            this.grpActivar.Location = new System.Drawing.Point(24, 332);
            this.grpActivar.Name = "grpActivar";
            this.grpActivar.Size = new System.Drawing.Size(678, 190);
            this.grpActivar.TabIndex = 0;
            this.grpActivar.TabStop = false;
            this.grpActivar.Text = "Activar licencia";
            // 
            // lblSos
            // 
            this.lblSos.AutoSize = true;
            this.lblSos.Location = new System.Drawing.Point(14, 32);
            this.lblSos.Name = "lblSos";
            this.lblSos.Size = new System.Drawing.Size(32, 19);
            this.lblSos.TabIndex = 0;
            this.lblSos.Text = "SOS";
            // 
            // txtSos
            // 
            this.txtSos.Location = new System.Drawing.Point(140, 29);
            this.txtSos.Name = "txtSos";
            this.txtSos.Size = new System.Drawing.Size(400, 25);
            this.txtSos.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtSos, "Número de orden de venta del proveedor (ventas@proveedor.example)");
            // 
            // lblRazon
            // 
            this.lblRazon.AutoSize = true;
            this.lblRazon.Location = new System.Drawing.Point(14, 66);
            this.lblRazon.Name = "lblRazon";
            this.lblRazon.Size = new System.Drawing.Size(83, 19);
            this.lblRazon.TabIndex = 2;
            this.lblRazon.Text = "Razón social";
            // 
            // txtRazon
            // 
            this.txtRazon.Location = new System.Drawing.Point(140, 63);
            this.txtRazon.Name = "txtRazon";
            this.txtRazon.Size = new System.Drawing.Size(400, 25);
            this.txtRazon.TabIndex = 3;
            this.toolTip.SetToolTip(this.txtRazon, "Nombre de fantasía de la firma o usuario");
            // 
            // lblEstacion
            // 
            this.lblEstacion.AutoSize = true;
            this.lblEstacion.Location = new System.Drawing.Point(14, 100);
            this.lblEstacion.Name = "lblEstacion";
            this.lblEstacion.Size = new System.Drawing.Size(58, 19);
            this.lblEstacion.TabIndex = 4;
            this.lblEstacion.Text = "Estación";
            // 
            // txtEstacion
            // 
            this.txtEstacion.Location = new System.Drawing.Point(140, 97);
            this.txtEstacion.Name = "txtEstacion";
            this.txtEstacion.Size = new System.Drawing.Size(400, 25);
            this.txtEstacion.TabIndex = 5;
            this.toolTip.SetToolTip(this.txtEstacion, "Nombre del puesto de trabajo");
            // 
            // btnActivarOnline
            // 
            this.btnActivarOnline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnActivarOnline.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnActivarOnline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivarOnline.ForeColor = System.Drawing.Color.White;
            this.btnActivarOnline.Location = new System.Drawing.Point(140, 136);
            this.btnActivarOnline.Name = "btnActivarOnline";
            this.btnActivarOnline.Size = new System.Drawing.Size(160, 34);
            this.btnActivarOnline.TabIndex = 6;
            this.btnActivarOnline.Text = "Activar online";
            this.btnActivarOnline.UseVisualStyleBackColor = false;
            this.btnActivarOnline.Click += new System.EventHandler(this.btnActivarOnline_Click);
            // 
            // btnSinInternet
            // 
            this.btnSinInternet.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnSinInternet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSinInternet.Location = new System.Drawing.Point(310, 136);
            this.btnSinInternet.Name = "btnSinInternet";
            this.btnSinInternet.Size = new System.Drawing.Size(180, 34);
            this.btnSinInternet.TabIndex = 7;
            this.btnSinInternet.Text = "Activar sin internet";
            this.btnSinInternet.UseVisualStyleBackColor = true;
            this.btnSinInternet.Click += new System.EventHandler(this.btnSinInternet_Click);
            // 
            // btnCargar
            // 
            this.btnCargar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnCargar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCargar.Location = new System.Drawing.Point(24, 540);
            this.btnCargar.Name = "btnCargar";
            this.btnCargar.Size = new System.Drawing.Size(150, 34);
            this.btnCargar.TabIndex = 1;
            this.btnCargar.Text = "Cargar licencia";
            this.toolTip.SetToolTip(this.btnCargar, "Pegar o abrir desde un archivo el código de licencia");
            this.btnCargar.UseVisualStyleBackColor = true;
            this.btnCargar.Click += new System.EventHandler(this.btnCargar_Click);
            // 
            // btnRecuperar
            // 
            this.btnRecuperar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnRecuperar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecuperar.Location = new System.Drawing.Point(184, 540);
            this.btnRecuperar.Name = "btnRecuperar";
            this.btnRecuperar.Size = new System.Drawing.Size(170, 34);
            this.btnRecuperar.TabIndex = 2;
            this.btnRecuperar.Text = "Recuperar licencias";
            this.toolTip.SetToolTip(this.btnRecuperar, "Descargar las licencias ya emitidas para este equipo (por ejemplo, tras reinstala" +
        "r)");
            this.btnRecuperar.UseVisualStyleBackColor = true;
            this.btnRecuperar.Click += new System.EventHandler(this.btnRecuperar_Click);
            // 
            // btnComprar
            // 
            this.btnComprar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnComprar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComprar.Location = new System.Drawing.Point(364, 540);
            this.btnComprar.Name = "btnComprar";
            this.btnComprar.Size = new System.Drawing.Size(150, 34);
            this.btnComprar.TabIndex = 3;
            this.btnComprar.Text = "Comprar licencia";
            this.btnComprar.UseVisualStyleBackColor = true;
            this.btnComprar.Click += new System.EventHandler(this.btnComprar_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCerrar.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(77)))), ((int)(((byte)(66)))));
            this.btnCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCerrar.Location = new System.Drawing.Point(524, 540);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(100, 34);
            this.btnCerrar.TabIndex = 4;
            this.btnCerrar.Text = "Cerrar";
            this.btnCerrar.UseVisualStyleBackColor = true;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // chkNoMostrar
            // 
            this.chkNoMostrar.AutoSize = true;
            this.chkNoMostrar.Location = new System.Drawing.Point(24, 590);
            this.chkNoMostrar.Name = "chkNoMostrar";
            this.chkNoMostrar.Size = new System.Drawing.Size(278, 23);
            this.chkNoMostrar.TabIndex = 5;
            this.chkNoMostrar.Text = "No volver a mostrar este aviso al iniciar";
            this.chkNoMostrar.UseVisualStyleBackColor = true;
            // 
            // frmLicencia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCerrar;
            this.ClientSize = new System.Drawing.Size(726, 626);
            this.Controls.Add(this.chkNoMostrar);
            this.Controls.Add(this.btnCerrar);
            this.Controls.Add(this.btnComprar);
            this.Controls.Add(this.btnRecuperar);
            this.Controls.Add(this.btnCargar);
            this.Controls.Add(this.grpActivar);
            this.Controls.Add(this.lvLicencias);
            this.Controls.Add(this.lblLicencias);
            this.Controls.Add(this.lblFuenteEquipo);
            this.Controls.Add(this.btnDiagnostico);
            this.Controls.Add(this.btnCopiarEquipo);
            this.Controls.Add(this.txtEquipo);
            this.Controls.Add(this.lblEquipo);
            this.Controls.Add(this.lblDetalle);
            this.Controls.Add(this.lblEstado);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicencia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Licencia de Lego";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLicencia_FormClosing);
            this.Shown += new System.EventHandler(this.frmLicencia_Shown);
            this.grpActivar.ResumeLayout(false);
            this.grpActivar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
