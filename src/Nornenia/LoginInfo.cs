/*
 * Holds process-wide mutable login and license state as static fields that any code can read or
 * overwrite.
 */
namespace Lego.Nornenia
{
    public static class LoginInfo
    {
        public static string activationCode = string.Empty;
        public static string businessname = string.Empty;
        public static string ProductName = string.Empty;
        public static string DisckNro = string.Empty;
        /// <summary>
        /// Takes the current time when the type is first initialized and keeps it until some code
        /// assigns it.
        /// </summary>
        public static System.DateTime installdateactual = System.DateTime.Now;
        public static System.DateTime? activatedate = null;
        public static int stateSoft = 1;
        public static string SOS = null;
        public static string version = string.Empty;
        public static int typeLicense = 1;
        public static string Message = string.Empty;
        public static int state = 1;
    }
}
