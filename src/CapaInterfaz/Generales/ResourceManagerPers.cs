using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Lego.CapaInterfaz.Generales
{
    /// <summary>
    /// The program's texts, always read in the culture it was built with.
    /// </summary>
    public class ResourceManagerPers : ResourceManager
    {
        private readonly CultureInfo cultura;

        public ResourceManagerPers(string baseName, Assembly assembly, CultureInfo cultura) : base(baseName, assembly)
        {
            this.cultura = cultura;
        }

        public override string GetString(string name)
        {
            return GetString(name, cultura);
        }
    }
}
