using Lego.CapaDatos;
using Lego.CapaInterfaz;
using Lego.CapaLogica;
using Lego.Nornenia;
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Lego
{
    internal static class Program
    {
        /// <summary>
        /// Runs in the program's folder and in the culture the CULTURE setting names, since dates
        /// are written and read back in it; chooses the database from the TipoBD setting, checks
        /// it, and opens the main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            FormularioMDI principal = Iniciar();
            if (principal != null)
            {
                Application.Run(principal);
            }
        }

        /// <summary>
        /// The start's steps up to the main window; null when the program must end instead.
        /// </summary>
        internal static FormularioMDI Iniciar()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            CultureInfo cultura = new CultureInfo(ConfigurationManager.AppSettings["CULTURE"]);
            Thread.CurrentThread.CurrentCulture = cultura;
            Thread.CurrentThread.CurrentUICulture = cultura;
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LoginInfo.ProductName = Application.ProductName;
            LoginInfo.version = Application.ProductVersion;
            LoginInfo.DisckNro = LlaveSoft.GetSerialNumber();

            ConfigBD configBD = new ConfigBD();
            configBD.SetTipoBD(Convert.ToInt32(ConfigurationManager.AppSettings["TipoBD"]));
            if (!configBD.IsConnected())
            {
                MessageBox.Show("No se pudo conectar con la base de datos.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            FormularioMDI principal = new FormularioMDI();
            // The main window sets itself up only once the terms are accepted; declining them
            // ends the program here.
            return principal.Res_man == null ? null : principal;
        }
    }
}
