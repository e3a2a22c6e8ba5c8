/*
 * Creates a new device record or edits an existing one, in one of three communication modes:
 * pendrive, serial or ethernet. The stored Puerto string decides the mode: empty means pendrive,
 * text with a dot is an IP address, and anything else is a COM port. For ethernet, BaudRate holds
 * the TCP port. The constructor fills the baud list and copies an existing device into the fields.
 * Load then takes the ResourceManager from the MDI parent, localizes the texts and selects a mode,
 * which fires the combo handler that enables the matching fields. IngresaEquipo validates, checks
 * for duplicates through LogicaEquipos, saves, writes the name file and closes the form; it
 * depends on res_man, which is set only in Load.
 */
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using Lego.CapaLogica;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Resources;

namespace Lego.CapaInterfaz
{
    public partial class FrmIngresaEquipo : FrmHeredableSoloFuncion {

        /// <summary>
        /// Replaced with a fresh instance at each save attempt in IngresaEquipo.
        /// </summary>
        LogicaEquipos EquiposAdapter;
        /// <summary>
        /// Null means create mode; otherwise the form edits this device, and its serial number is
        /// locked.
        /// </summary>
        Equipo equipo_mod;
        /// <summary>
        /// Receives the saved serial number in nro_serie_busqueda after a successful create or
        /// edit.
        /// </summary>
        FrmEquipos form;
        /// <summary>
        /// Set just before escribirArchivo, which reads it, so it must be assigned first.
        /// </summary>
        string ruta_formularios;
        /// <summary>
        /// Null until Load runs; every message, item text and mode comparison goes through it.
        /// </summary>
        ResourceManager res_man;


        /// <summary>
        /// Runs InitializeComponent first, because the combo and text boxes must exist before items
        /// are added or values copied.
        /// </summary>
        public FrmIngresaEquipo(Equipo _equipo_mod, FrmEquipos _form)
        {
            this.form = _form;
            this.InitializeComponent();
            EquiposAdapter = new LogicaEquipos();
            cmbBaudRate.Items.Add("1200");
            cmbBaudRate.Items.Add("2400");
            cmbBaudRate.Items.Add("4800");
            cmbBaudRate.Items.Add("9600");
            cmbBaudRate.Items.Add("19200");
            cmbBaudRate.Items.Add("38400");
            cmbBaudRate.Items.Add("57600");
            cmbBaudRate.Items.Add("115200");
            cmbBaudRate.Items.Add("230400");
            // Default rate for new devices, and for edited ones whose stored rate is not in this
            // list.
            cmbBaudRate.SelectedItem = "115200";
            if (_equipo_mod != null)
            {
                this.equipo_mod = _equipo_mod;
                txtNumeroSerie.Text = equipo_mod.Nro_Serie.ToString();
                txtNombre.Text = equipo_mod.Nombre;
                
                // A dot marks an IP address, so this branch loads a serial device.
                if(equipo_mod.Puerto != "" && !equipo_mod.Puerto.Contains("."))
                {
                    txtEsclavo.Text = equipo_mod.Esclavo.ToString();
                    // Shows only the port number, so "COM3" becomes "3"; the save adds "COM" back.
                    txtPuerto.Text = equipo_mod.Puerto.ToString().Replace("COM", "");
                    if (cmbBaudRate.Items.Contains(equipo_mod.BaudRate.ToString()))
                    {
                        cmbBaudRate.SelectedItem = equipo_mod.BaudRate.ToString();
                    }
                    habilitarBotonesSerie(true);
                    txtEsclavo.Enabled = true;
                }else if(equipo_mod.Puerto != "" && equipo_mod.Puerto.Contains("."))
                {
                    txtEsclavo.Text = equipo_mod.Esclavo.ToString();
                    txtIP.Text = equipo_mod.Puerto.ToString();
                    // For ethernet devices the TCP port is kept in BaudRate.
                    txtPuertoEthernet.Text = equipo_mod.BaudRate.ToString();
                    habilitarBotonesEthernet(true);
                    txtEsclavo.Enabled = true;
                }
                // The serial number identifies the record being modified, so it cannot be changed
                // in edit mode.
                txtNumeroSerie.Enabled = false;
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure shows one message and returns with the form
        /// still open. A pendrive device needs only a valid name.
        /// </summary>
        public void IngresaEquipo() {
            if (!HelperValvatro.IsValvatroValid(txtNombre.Text))
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_nombre"), res_man.GetString("error"));
                return;
            }
            if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_serie") && txtEsclavo.Text == "")
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_esclavo"), res_man.GetString("error"));
                return;
            }
            if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_serie") && txtPuerto.Text == "")
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_puerto"), res_man.GetString("error"));
                return;
            }
            if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_ethernet") && txtIP.Text == "")
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_ip"), res_man.GetString("error"));
                return;
            }
            if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_ethernet") && txtPuertoEthernet.Text == "")
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_puerto"), res_man.GetString("error"));
                return;
            }
            if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_ethernet") && txtEsclavo.Text == "")
            {
                ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_esclavo"), res_man.GetString("error"));
                return;
            }


            // guardado becomes false only for an existing serial number or an exception. Either
            // case also shows the database error message below.
            bool guardado = true;
            try
            {
                // An empty or out-of-range serial number throws here, and the outer catch turns
                // that into the database error message.
                int nro_serie = int.Parse(txtNumeroSerie.Text);
                string nombre = txtNombre.Text.Trim();
                int baudrate;
                short esclavo;
                string puerto;

                if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_serie"))
                {
                    // The combo is a DropDownList holding only the listed rates, so this parse
                    // succeeds whenever an item is selected.
                    baudrate = int.Parse(cmbBaudRate.SelectedItem.ToString());
                    esclavo = short.Parse(txtEsclavo.Text);
                    // Stores the full port name, so "3" becomes "COM3".
                    puerto = "COM" + txtPuerto.Text;

                    // The slave number must be at least 1. short.Parse has already thrown for text
                    // outside the short range, which lands in the outer catch.
                    if(esclavo < 1)
                    {
                        ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_esclavo_cero"), res_man.GetString("error"));
                        return;
                    }

                }else if(cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_ethernet"))
                {
                    baudrate = int.Parse(txtPuertoEthernet.Text);
                    esclavo = short.Parse(txtEsclavo.Text);
                    puerto = txtIP.Text;
                    string incorrecto = @"^" + "([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\\."
                                         + "([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\\."
                                         + "([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\\."
                                         + "([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])" + "$";
                    bool correcto = Regex.IsMatch(puerto, incorrecto);
                    if (!correcto)
                    {
                        ValvatroMessageBox.Show(this, res_man.GetString("error_ip"), res_man.GetString("error"));
                        return;
                    }
                    // The TCP port must fall in 1 to 65535 (0xFFFF).
                    if(baudrate < 1 || baudrate > Convert.ToInt64(0xFFFF))
                    {
                        ValvatroMessageBox.Show(this, res_man.GetString("error_puerto"), res_man.GetString("error"));
                        return;
                    }
                    if (esclavo < 1)
                    {
                        ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_esclavo_cero"), res_man.GetString("error"));
                        return;
                    }
                }
                else { 
                    // A pendrive has no port or slave, so these values are saved in their place.
                    baudrate = -1;
                    esclavo = -1;
                    puerto = "";
                }

                
                EquiposAdapter = new LogicaEquipos();

                if (equipo_mod == null)
                {
                    // Only non-IP ports get this check, and that includes the empty pendrive port.
                    // Finding two or more devices on the port stops the save, and a failing lookup
                    // is ignored so the save goes on.
                    if (!puerto.Contains("."))
                    {
                        try
                        {
                            if (EquiposAdapter.BuscaEquipoCOM(puerto).Count() > 1)
                            {
                                ValvatroMessageBox.Show(this, res_man.GetString("error_baudrate"), res_man.GetString("error"));
                                return;
                            }
                        }
                        catch { }
                    }
                    // The serial number must be new. A matching port and slave pair blocks
                    // creation only for serial and network devices: a USB stick has no port or
                    // slave, so it always matches another stick.
                    if (!EquiposAdapter.BuscaEquipo(nro_serie))
                    {
                        if (EquiposAdapter.BuscaEquipo(puerto, esclavo) && cmbComunicacion.SelectedItem.ToString() != res_man.GetString("item_pendrive"))
                        {
                            // Picks the conflict message by kind: COM port with slave, or IP with
                            // slave.
                            if (!puerto.Contains("."))
                            {
                                ValvatroMessageBox.Show(this, res_man.GetString("error_puerto_esclavo_existente"), res_man.GetString("error"));
                                return;
                            }
                            else
                            {
                                ValvatroMessageBox.Show(this, res_man.GetString("error_ip_esclavo_existente"), res_man.GetString("error"));
                                return;
                            }
                        }
                        // After the create, the parent form is given the serial number and the
                        // device name is written to its own file.
                        EquiposAdapter.CrearEquipo(nro_serie, nombre, baudrate, esclavo, puerto);
                        form.nro_serie_busqueda = nro_serie;
                        // Pads the folder name to eight digits, so serial 42 becomes "00000042".
                        ruta_formularios = Application.StartupPath + @"\Datos\Formularios\" + nro_serie.ToString("D8") + @"\NOMEQUI.txt";
                        escribirArchivo(nombre);
                    }
                    else
                    {
                        ValvatroMessageBox.Show(this, res_man.GetString("error_equipo_existente"), res_man.GetString("error"));
                        guardado = false;
                    }

                }
                else
                {
                    if (!puerto.Contains("."))
                    {
                        try
                        {
                            if (EquiposAdapter.BuscaEquipoCOM(puerto).Count() > 1)
                            {
                                ValvatroMessageBox.Show(this, res_man.GetString("error_baudrate"), res_man.GetString("error"));
                                return;
                            }
                        }
                        catch { }
                    }
                    // ModificarDatos returning false counts as a port or slave conflict. For a
                    // pendrive device no message is shown and guardado stays true, so the form
                    // still closes without writing the name file.
                    if (!EquiposAdapter.ModificarDatos(nro_serie, nombre, baudrate, esclavo, puerto))
                    {
                        if (cmbComunicacion.SelectedItem.ToString() != res_man.GetString("item_pendrive"))
                        {
                            if (!puerto.Contains("."))
                                ValvatroMessageBox.Show(this, res_man.GetString("error_puerto_esclavo_existente"), res_man.GetString("error"));
                            else
                                ValvatroMessageBox.Show(this, res_man.GetString("error_ip_esclavo_existente"), res_man.GetString("error"));
                            return;
                        }
                    }
                    else
                    {
                        form.nro_serie_busqueda = nro_serie;
                        ruta_formularios = Application.StartupPath + @"\Datos\Formularios\" + nro_serie.ToString("D8") + @"\NOMEQUI.txt";
                        escribirArchivo(nombre);
                    }
                }

            }
            catch (Exception) { guardado = false; }

            // Reached only when no check returned early.
            if (guardado)
            {
                this.Close();
                this.Dispose();
            }
            else
            {
                // The message is shown with the MDI parent as its owner, and this form stays open.
                ValvatroMessageBox.Show(MdiParent, res_man.GetString("error_base_datos"), res_man.GetString("error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Creates the folder first, then writes the name, replacing any existing file.
        /// </summary>
        private void escribirArchivo(string nombre)
        {
            inicializarDirectorio();
            File.WriteAllText(ruta_formularios, nombre);
        }

        private void BtnGuardarCambiosEquipo_Click_1(object sender, EventArgs e)
        {
            IngresaEquipo();
        }

        /// <summary>
        /// Creates the whole folder path taken from ruta_formularios when it does not exist.
        /// </summary>
        private void inicializarDirectorio()
        {
            if (!Directory.Exists(Path.GetDirectoryName(ruta_formularios)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ruta_formularios));
            }
        }


        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void BtnCancelarTreeView_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
        /// <summary>
        /// Blocks letters, symbols, whitespace and punctuation. Digits and control keys such as
        /// Backspace still get through.
        /// </summary>
        private void SoloNumeros(KeyPressEventArgs e)
        {
            if (char.IsLetter(e.KeyChar) || char.IsSymbol(e.KeyChar) || char.IsWhiteSpace(e.KeyChar) || char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
        }

        private void txtSolonumerosKeyUp(object sender, KeyPressEventArgs e)
        {
            SoloNumeros(e);
        }

        /// <summary>
        /// Enter in any field that has this handler submits the form, the same as the Ingresar
        /// button.
        /// </summary>
        private void txtNumeroSerie_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                IngresaEquipo();
            }
        }

        /// <summary>
        /// Opens the port picker as a modal dialog and copies its selection into the field only
        /// when the picker reports OK.
        /// </summary>
        private void btnPickPuerto_Click(object sender, EventArgs e)
        {
            FrmPuerto frmPuerto = new FrmPuerto();
            frmPuerto.ShowDialog();
            if (frmPuerto.resultado == DialogResult.OK)
            {
                txtPuerto.Text = frmPuerto.puertoSeleccionado.ToString();
            }
            frmPuerto.Dispose();

        }

        /// <summary>
        /// The slave box is enabled here too, so the ethernet and pendrive branches of the mode
        /// handler set it again after calling this.
        /// </summary>
        private void habilitarBotonesSerie(bool bandera)
        {
            txtPuerto.Enabled = bandera;
            txtEsclavo.Enabled = bandera;
            cmbBaudRate.Enabled = bandera;
            btnPickPuerto.Enabled = bandera;
        }

        private void habilitarBotonesEthernet(bool bandera)
        {
            txtIP.Enabled = bandera;
            txtPuertoEthernet.Enabled = bandera;
        }

        /// <summary>
        /// Fills the mode combo here, not in the constructor, because the item texts come from the
        /// MDI parent's resources.
        /// </summary>
        private void FrmIngresaEquipo_Load(object sender, EventArgs e)
        {
            res_man = ((FormularioMDI)MdiParent).Res_man;

            lblBaudRate.Text = res_man.GetString("equipos_baudrate");
            lblEsclavo.Text = res_man.GetString("equipos_esclavo");
            lblNombre.Text = res_man.GetString("equipos_nombre");
            lblNumeroSerie.Text = res_man.GetString("equipos_nro_serie");
            lblPuerto.Text = res_man.GetString("equipos_puerto");
            lblPuertoEthernet.Text = res_man.GetString("equipos_puerto_ethernet");
            lblIP.Text = res_man.GetString("equipos_ip");
            BtnGuardarCambiosEquipo.Text = res_man.GetString("ingresar");
            BtnCancelarTreeView.Text = res_man.GetString("cancelar");
            lblComunicacion.Text = res_man.GetString("comunicacion");
            cmbComunicacion.Items.Add(res_man.GetString("item_pendrive"));
            cmbComunicacion.Items.Add(res_man.GetString("item_serie"));
            cmbComunicacion.Items.Add(res_man.GetString("item_ethernet"));
            // Uses the same Puerto rule as the constructor. Setting SelectedItem fires
            // cmbComunicacion_SelectedIndexChanged, which enables the fields for the chosen mode.
            if (equipo_mod != null)
            {
                if(equipo_mod.Puerto != "" && !equipo_mod.Puerto.Contains("."))
                {
                    cmbComunicacion.SelectedItem = res_man.GetString("item_serie");
                }else if(equipo_mod.Puerto != "" && equipo_mod.Puerto.Contains("."))
                {
                    cmbComunicacion.SelectedItem = res_man.GetString("item_ethernet");
                }else
                    cmbComunicacion.SelectedItem = res_man.GetString("item_pendrive");
            }else
                cmbComunicacion.SelectedItem = res_man.GetString("item_pendrive");
        }

        /// <summary>
        /// Enables the fields of the chosen mode and clears those of the other modes, so no stale
        /// values reach the save. The pendrive case clears the slave number as well.
        /// </summary>
        private void cmbComunicacion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(cmbComunicacion.SelectedItem.ToString() ==  res_man.GetString("item_serie"))
            {
                habilitarBotonesSerie(true);
                habilitarBotonesEthernet(false);
                txtEsclavo.Enabled = true;
                txtIP.Clear();
                txtPuertoEthernet.Clear();
            }else if (cmbComunicacion.SelectedItem.ToString() == res_man.GetString("item_ethernet"))
            {
                habilitarBotonesEthernet(true);
                habilitarBotonesSerie(false);
                txtEsclavo.Enabled = true;
                txtPuerto.Clear();
            }
            else {
                habilitarBotonesSerie(false);
                habilitarBotonesEthernet(false);
                txtEsclavo.Enabled = false;
                txtIP.Clear();
                txtPuertoEthernet.Clear();
                txtPuerto.Clear();
                txtEsclavo.Clear();
            }
        }
    }
}
