using Lego.CapaDatos;
using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Lego
{
    internal static class Program
    {
        /// <summary>
        /// Runs in the culture the CULTURE setting names, since dates are written and read back
        /// in it; then chooses the database from the TipoBD setting and checks it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            CultureInfo cultura = new CultureInfo(ConfigurationManager.AppSettings["CULTURE"]);
            Thread.CurrentThread.CurrentCulture = cultura;
            Thread.CurrentThread.CurrentUICulture = cultura;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ConfigBD configBD = new ConfigBD();
            configBD.SetTipoBD(Convert.ToInt32(ConfigurationManager.AppSettings["TipoBD"]));
            if (!configBD.IsConnected())
            {
                MessageBox.Show("No se pudo conectar con la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
    }
}
