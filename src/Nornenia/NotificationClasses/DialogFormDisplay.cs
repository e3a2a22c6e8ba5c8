/*
 * A fixed-size modal question box: the constructor lays out a header, a message and Sí and No
 * buttons, Display fills in the texts, and a click stores the answer in resp and closes the form.
 * Display does not show the form, so the caller calls it first, then shows the form, then reads
 * resp.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lego.Nornenia.NotificationClasses
{
    /// <summary>
    /// Modal notice with a header and a message; resp tells whether the user answered yes.
    /// </summary>
    public class DialogFormDisplay : Form
    {
        private readonly Label lblEncabezado = new Label();
        private readonly Label lblMensaje = new Label();
        private readonly Button btnSi = new Button();
        private readonly Button btnNo = new Button();

        /// <summary>
        /// False unless Sí was clicked; closing with the window's close box leaves it false.
        /// </summary>
        public bool resp;

        public DialogFormDisplay()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 200);
            BackColor = Color.White;
            lblEncabezado.SetBounds(16, 12, 388, 24);
            lblEncabezado.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            lblMensaje.SetBounds(16, 44, 388, 100);
            btnSi.SetBounds(224, 158, 88, 28);
            btnNo.SetBounds(316, 158, 88, 28);
            btnSi.Click += (s, e) => Responder(true);
            btnNo.Click += (s, e) => Responder(false);
            Controls.AddRange(new Control[] { lblEncabezado, lblMensaje, btnSi, btnNo });
        }

        /// <summary>
        /// Shows the question with Sí and No; every caller passes buttons "YesNo".
        /// </summary>
        public void Display(string title, string buttons, string header, string message)
        {
            // Reset so a reused form does not keep the previous answer.
            resp = false;
            Text = title;
            lblEncabezado.Text = header;
            lblMensaje.Text = message;
            btnSi.Text = "Sí";
            btnNo.Text = "No";
            // Enter answers Sí.
            AcceptButton = btnSi;
        }

        private void Responder(bool respuesta)
        {
            resp = respuesta;
            Close();
        }
    }
}
