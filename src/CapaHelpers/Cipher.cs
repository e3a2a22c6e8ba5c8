namespace Lego.CapaHelpers
{
    /// <summary>
    /// Gives the EF context its connection string.
    /// </summary>
    public static class Cipher
    {
        /// <summary>
        /// Returns the reference to the connection string of that name in the program's
        /// configuration; the key is not used, since those strings are stored in plain text.
        /// </summary>
        public static string GetConnStr(string name, string key)
        {
            return "name=" + name;
        }
    }
}
