using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lego.CapaInterfaz
{
    /// <summary>
    /// ComboBox that draws a border of its own color and style.
    /// </summary>
    public class ComboBoxConBordes : ComboBox
    {
        private Color borderColor = Color.Gray;
        private ButtonBorderStyle borderStyle = ButtonBorderStyle.Solid;

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public ButtonBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        /// <summary>
        /// Mono's drop-down draws no text in items no taller than the font, so they get room for it.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ItemHeight = Math.Max(ItemHeight, Font.Height + 2);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_PAINT = 0xF;
            if (m.Msg == WM_PAINT && borderStyle != ButtonBorderStyle.None)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    ControlPaint.DrawBorder(g, ClientRectangle, borderColor, borderStyle);
                }
            }
        }
    }
}
