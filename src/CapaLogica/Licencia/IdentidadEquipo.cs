/*
 * Derives an identity for this PC from the disk serial number that LlaveSoft.GetSerialNumber
 * returns, falling back to the MachineGuid value in the registry. An empty or unreadable source
 * counts as null. Fuente names the source in use, Codigo hashes that source into a short code, and
 * Diagnostico reports both. Nothing is cached, so each call reads the sources again; Fuente and
 * Codigo agree because both try the disk first.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Lego.CapaLogica.Licencia
{
    /// <summary>
    /// Identifies this PC by its fixed disk's serial number or, failing that, by Windows' machine
    /// id.
    /// </summary>
    public static class IdentidadEquipo
    {
        private static string SerieDisco()
        {
            string serie = LlaveSoft.GetSerialNumber();
            // Turning an empty serial into null is what lets the ?? in Codigo fall back to the
            // registry.
            return string.IsNullOrEmpty(serie) ? null : serie;
        }

        private static string IdWindows()
        {
            try
            {
                using (RegistryKey clave = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    // OpenSubKey returns null when the key is absent, so that case is handled here
                    // rather than by the catch.
                    string id = clave == null ? null : clave.GetValue("MachineGuid") as string;
                    return string.IsNullOrEmpty(id) ? null : id;
                }
            }
            catch (Exception)
            {
                // Any failure reading the registry is treated the same as having no identifier.
                return null;
            }
        }

        public static string Fuente()
        {
            // This order must stay the same as the one in Codigo, or the reported source would not
            // match the code.
            if (SerieDisco() != null) return "disco";
            if (IdWindows() != null) return "Windows";
            return null;
        }

        /// <summary>
        /// Four groups of four hexadecimal digits taken from the SHA-256 of the source, or null.
        /// </summary>
        public static string Codigo()
        {
            string origen = SerieDisco() ?? IdWindows();
            if (origen == null) return null;
            using (SHA256 sha = SHA256.Create())
            {
                // BitConverter gives uppercase pairs joined by dashes; removing the dashes leaves
                // 64 hex digits.
                string hex = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(origen))).Replace("-", "");
                // Only the first 16 digits are used, that is 8 of the 32 bytes, for example
                // "1A2B-3C4D-5E6F-7081".
                return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
            }
        }

        /// <summary>
        /// What support needs to know about how this PC is identified.
        /// </summary>
        public static string Diagnostico(string producto)
        {
            var texto = new StringBuilder();
            texto.AppendLine("Producto: " + producto + " " + Application.ProductVersion);
            texto.AppendLine("Sistema: " + Environment.OSVersion);
            texto.AppendLine("Equipo: " + Environment.MachineName);
            // Only whether each source was found is reported, never its value.
            texto.AppendLine("Disco: " + (SerieDisco() != null ? "identificado" : "sin número de serie"));
            texto.AppendLine("Windows: " + (IdWindows() != null ? "identificado" : "sin identificador"));
            texto.AppendLine("Código de equipo: " + (Codigo() ?? "(sin identificar)"));
            return texto.ToString();
        }
    }
}
