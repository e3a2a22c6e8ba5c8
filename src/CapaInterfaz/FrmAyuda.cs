/*
 * Builds the help window in code: a label with the product name, the running version and a summary
 * of each screen, and a button that opens the terms-and-conditions form as a modal dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Lego.CapaInterfaz.TerminosCondiciones;
using Lego.Nornenia;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// Help: what the program is, its version, and the contract accepted at installation.
    /// </summary>
    public class FrmAyuda : FrmHeredableSoloFuncion
    {
        public FrmAyuda()
        {
            Text = "Ayuda";
            BackColor = Color.FromArgb(240, 240, 240);
            var texto = new Label
            {
                Location = new Point(24, 24),
                Size = new Size(640, 220),
                Font = new Font("Microsoft Sans Serif", 11.25F),
                Text = LoginInfo.ProductName + " " + Application.ProductVersion + "\n\n"
                    + "Administración de indicadores de pesaje:\n"
                    + "• Equipos: alta, modificación e importación de los indicadores.\n"
                    + "• PLU: campos y códigos válidos de cada equipo.\n"
                    + "• Receta: nombres de set points y recetas.\n"
                    + "• Auditorías: tickets de pesaje, filtros, exportación e informes.\n"
                    + "• Formularios: archivos de formularios del equipo.\n"
                    + "• Descargas: descarga automática de tickets por Modbus."
            };
            var btnContrato = new Button { Location = new Point(24, 260), Size = new Size(200, 32), Text = "Términos y condiciones" };
            btnContrato.Click += (s, e) =>
            {
                // Forms shown with ShowDialog are not disposed when they close, so the using block
                // disposes this one once the dialog returns.
                using (var contrato = new frmTermCondition("AcercaDe"))
                {
                    // Read-only view: closing it, whichever way, must not end the program.
                    contrato.IsAceptar = true;
                    contrato.ShowDialog(this);
                }
            };
            // The fixed client size fits the 640 by 220 label and the button placed beneath it.
            ClientSize = new Size(700, 320);
            Controls.Add(texto);
            Controls.Add(btnContrato);
        }
    }
}
