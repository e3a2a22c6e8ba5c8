/*
 * Lists the serial ports whose names end in a number, ordered by that number, and returns the one
 * picked through public fields rather than through the form's DialogResult.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Picks one of the PC's serial ports; puertoSeleccionado is its number (3 for COM3).
    /// </summary>
    public class FrmPuerto : Form
    {
        private readonly ListBox lsbPuertos = new ListBox();
        private readonly Button btnAceptar = new Button();
        private readonly Button btnCancelar = new Button();

        /// <summary>
        /// Stays Cancel unless Elegir runs, so closing with Cancel, Esc or the title bar reports
        /// Cancel.
        /// </summary>
        public DialogResult resultado = DialogResult.Cancel;
        public int puertoSeleccionado;

        public FrmPuerto()
        {
            Text = "Puerto serie";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 240);
            lsbPuertos.SetBounds(12, 12, 236, 176);
            btnAceptar.SetBounds(72, 200, 84, 28);
            btnCancelar.SetBounds(164, 200, 84, 28);
            btnAceptar.Text = "Aceptar";
            btnCancelar.Text = "Cancelar";
            btnAceptar.Click += (s, e) => Elegir();
            lsbPuertos.DoubleClick += (s, e) => Elegir();
            btnCancelar.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lsbPuertos, btnAceptar, btnCancelar });
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            // Sorting by the number puts COM10 after COM9, not after COM1 as text order would;
            // ports without a trailing number are left out.
            lsbPuertos.Items.AddRange(SerialPort.GetPortNames().Where(p => Numero(p) >= 0).OrderBy(Numero).Cast<object>().ToArray());
            if (lsbPuertos.Items.Count > 0) lsbPuertos.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the trailing digits: "COM12" gives 12, and a name with no trailing digits gives
        /// -1.
        /// </summary>
        private static int Numero(string puerto)
        {
            Match numero = Regex.Match(puerto, @"(\d+)$");
            return numero.Success ? int.Parse(numero.Groups[1].Value) : -1;
        }

        private void Elegir()
        {
            // With an empty list nothing is selected, so Accept and double-click do nothing and
            // the form stays open.
            if (lsbPuertos.SelectedItem == null) return;
            puertoSeleccionado = Numero((string)lsbPuertos.SelectedItem);
            resultado = DialogResult.OK;
            Close();
        }
    }
}
