/*
 * Formats an exception's message, source and help link (labelled Procedure) into one text and
 * shows it in a message box titled Error over the given owner window.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Lego.CapaLogica
{
    class Excepciones
    {
        public void CadenaExcepcion(IWin32Window owner, Exception ex)
        {

            StringBuilder builder = new StringBuilder();

            builder.Append("Message: " + ex.Message + "\n");
            builder.Append("Source: " + ex.Source + "\n");
            builder.Append("Procedure: " + ex.HelpLink + "\n");
            ValvatroMessageBox.Show(owner, builder.ToString(), "Error");
        }
    }
}
