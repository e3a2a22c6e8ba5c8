/*
 * Builds a custom message dialog: ValvatroMessageBox creates the form, fills its Properties with
 * text, title, buttons, icon and default button, and shows it modally. Only when the form loads
 * are those properties turned into controls and the size worked out, so they must be set before
 * ShowDialog. The chosen button's DialogResult closes the form and is what Show returns.
 */
namespace Lego
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The program's message dialog: the text of its Properties with their icon and buttons.
    /// </summary>
    public class MessageBoxControl : Form
    {
        private readonly Label lblMensaje = new Label();
        private readonly PictureBox picIcono = new PictureBox();
        private readonly FlowLayoutPanel pnlBotones = new FlowLayoutPanel();

        public MessageBoxProperties Properties { get; private set; }

        public MessageBoxControl()
        {
            Properties = new MessageBoxProperties(this);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            BackColor = Color.White;

            picIcono.Size = new Size(32, 32);
            picIcono.Location = new Point(12, 12);
            lblMensaje.Location = new Point(56, 12);
            lblMensaje.Font = new Font("Microsoft Sans Serif", 9F);
            pnlBotones.FlowDirection = FlowDirection.RightToLeft;
            pnlBotones.Height = 36;
            pnlBotones.Padding = new Padding(6);
            pnlBotones.Dock = DockStyle.Bottom;
            Controls.Add(picIcono);
            Controls.Add(lblMensaje);
            Controls.Add(pnlBotones);
            // Layout waits for Load because the caller fills Properties after the constructor
            // returns.
            Load += MessageBoxControl_Load;
        }

        /// <summary>
        /// Sizes the box from its text, icon and buttons (Mono does not honour a form's AutoSize).
        /// </summary>
        private void MessageBoxControl_Load(object sender, EventArgs e)
        {
            Text = Properties.Title;
            lblMensaje.Text = Properties.Message;
            picIcono.Image = Icono(Properties.Icon);
            picIcono.Visible = picIcono.Image != null;
            if (!picIcono.Visible) lblMensaje.Left = 12;
            // Wraps the text at 420 pixels; the zero height lets it grow to as many lines as
            // needed, and the label takes exactly that size.
            lblMensaje.Size = TextRenderer.MeasureText(lblMensaje.Text, lblMensaje.Font, new Size(420, 0), TextFormatFlags.WordBreak);
            List<DialogResult> resultados = Properties.Buttons == MessageBoxButtons.YesNo
                ? new List<DialogResult> { DialogResult.Yes, DialogResult.No }
                : new List<DialogResult> { DialogResult.OK };
            // The panel flows right to left, so adding the last result first puts Yes on the left
            // and No on the right.
            for (int i = resultados.Count - 1; i >= 0; i--)
            {
                Button boton = new Button { Text = Texto(resultados[i]), DialogResult = resultados[i], Width = 90, FlatStyle = FlatStyle.Flat };
                pnlBotones.Controls.Add(boton);
                // Button1, Button2 and Button3 are 0, 0x100 and 0x200, so dividing gives the
                // button's index: Button2 gives 1, making No the Enter button.
                if (i == (int)Properties.DefaultButton / 0x100) AcceptButton = boton;
                // Only a lone OK button answers Escape; a Yes/No box has no cancel button.
                if (resultados.Count == 1) CancelButton = boton;
            }
            int alto = Math.Max(lblMensaje.Bottom, picIcono.Visible ? picIcono.Bottom : 0) + 12;
            // Width is the larger of the text's right edge plus 12 and 96 pixels per button (width
            // 90 plus margins) plus 12, so two buttons give at least 204.
            ClientSize = new Size(Math.Max(lblMensaje.Right + 12, resultados.Count * 96 + 12), alto + pnlBotones.Height);
        }

        /// <summary>
        /// Only the four mapped icons are drawn; any other value gives null, which hides the
        /// picture.
        /// </summary>
        private static Image Icono(MessageBoxIcon icono)
        {
            switch (icono)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }

        /// <summary>
        /// Every result but Yes and No is labelled Aceptar.
        /// </summary>
        private static string Texto(DialogResult resultado)
        {
            switch (resultado)
            {
                case DialogResult.Yes: return "Sí";
                case DialogResult.No: return "No";
                default: return "Aceptar";
            }
        }
    }

    /// <summary>
    /// Shows the program's message dialog and returns the button the user chose.
    /// </summary>
    public static class ValvatroMessageBox
    {
        /// <summary>
        /// The first button is always the default, and the form is disposed once the user's choice
        /// has been returned.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            using (MessageBoxControl dialogo = new MessageBoxControl())
            {
                dialogo.Properties.Message = text;
                dialogo.Properties.Title = caption;
                dialogo.Properties.Buttons = buttons;
                dialogo.Properties.Icon = icon;
                dialogo.Properties.DefaultButton = MessageBoxDefaultButton.Button1;
                return dialogo.ShowDialog(owner);
            }
        }
    }
}
