/*
 * Gives typed access to the program's embedded bitmaps: each image property looks up its own name
 * through one shared ResourceManager, which is created on first use, with the Culture property as
 * the lookup culture.
 */
namespace Lego.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's images, read from Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first read only, and later reads reuse the same
                // instance.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Lego.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// While this stays null, ResourceManager looks resources up in the calling thread's
        /// current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static Bitmap Imagen(string nombre)
        {
            // A name missing from the resources gives null, which the cast lets through. A
            // resource that is not a Bitmap makes the cast throw InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(nombre, Culture);
        }

        /// <summary>
        /// The string passed must match the resource key exactly, since the manager compares names
        /// with case.
        /// </summary>
        internal static Bitmap Logo { get { return Imagen("Logo"); } }
        internal static Bitmap key { get { return Imagen("key"); } }
        internal static Bitmap Minimize { get { return Imagen("Minimize"); } }
        internal static Bitmap Close { get { return Imagen("Close"); } }
        internal static Bitmap Restore { get { return Imagen("Restore"); } }
        internal static Bitmap importar_26 { get { return Imagen("importar_26"); } }
        internal static Bitmap exportar_26 { get { return Imagen("exportar_26"); } }
        internal static Bitmap Folder { get { return Imagen("Folder"); } }
        internal static Bitmap Eliminar { get { return Imagen("Eliminar"); } }
        internal static Bitmap Agregar { get { return Imagen("Agregar"); } }
        internal static Bitmap eliminar_26 { get { return Imagen("eliminar_26"); } }
        internal static Bitmap agregar_26 { get { return Imagen("agregar_26"); } }
        internal static Bitmap editar_26 { get { return Imagen("editar_26"); } }
        internal static Bitmap imprimir_26 { get { return Imagen("imprimir_26"); } }
        internal static Bitmap excell_26 { get { return Imagen("excell_26"); } }
        internal static Bitmap Search { get { return Imagen("Search"); } }
        internal static Bitmap Editar { get { return Imagen("Editar"); } }
    }
}
