using log4net;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// Called back with a line that tells how a long task is going.
    /// </summary>
    public delegate void ProgressCallback(string mensaje);

    public static class HelperLog
    {
        public static ILog GetLog()
        {
            return LogManager.GetLogger("Lego");
        }
    }
}
