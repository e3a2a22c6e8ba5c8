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
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            picIcono.Size = new Size(32, 32);
            picIcono.Location = new Point(12, 12);
            lblMensaje.AutoSize = true;
            lblMensaje.MaximumSize = new Size(420, 0);
            lblMensaje.Location = new Point(56, 12);
            lblMensaje.Font = new Font("Microsoft Sans Serif", 9F);
            pnlBotones.FlowDirection = FlowDirection.RightToLeft;
            pnlBotones.AutoSize = true;
            pnlBotones.Dock = DockStyle.Bottom;
            Controls.Add(picIcono);
            Controls.Add(lblMensaje);
            Controls.Add(pnlBotones);
            Load += MessageBoxControl_Load;
        }

        private void MessageBoxControl_Load(object sender, EventArgs e)
        {
            Text = Properties.Title;
            lblMensaje.Text = Properties.Message;
            picIcono.Image = Icono(Properties.Icon);
            picIcono.Visible = picIcono.Image != null;
            if (!picIcono.Visible) lblMensaje.Left = 12;
            List<DialogResult> resultados = Resultados(Properties.Buttons);
            for (int i = resultados.Count - 1; i >= 0; i--)
            {
                Button boton = new Button { Text = Texto(resultados[i]), DialogResult = resultados[i], Width = 90, FlatStyle = FlatStyle.Flat };
                pnlBotones.Controls.Add(boton);
                if (i == (int)Properties.DefaultButton / 0x100) AcceptButton = boton;
                if (resultados[i] == DialogResult.Cancel || resultados.Count == 1) CancelButton = boton;
            }
            pnlBotones.Top = Math.Max(lblMensaje.Bottom, picIcono.Bottom) + 12;
        }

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

        private static List<DialogResult> Resultados(MessageBoxButtons botones)
        {
            switch (botones)
            {
                case MessageBoxButtons.OKCancel: return new List<DialogResult> { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new List<DialogResult> { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new List<DialogResult> { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new List<DialogResult> { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new List<DialogResult> { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new List<DialogResult> { DialogResult.OK };
            }
        }

        private static string Texto(DialogResult resultado)
        {
            switch (resultado)
            {
                case DialogResult.Cancel: return "Cancelar";
                case DialogResult.Yes: return "Sí";
                case DialogResult.No: return "No";
                case DialogResult.Retry: return "Reintentar";
                case DialogResult.Abort: return "Anular";
                case DialogResult.Ignore: return "Omitir";
                default: return "Aceptar";
            }
        }
    }

    /// <summary>
    /// Shows the program's message dialog and returns the button the user chose.
    /// </summary>
    public static class ValvatroMessageBox
    {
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
