namespace Lego.CapaEntidades
{
    /// <summary>
    /// A form file, on the PC or on the device, as the forms grid shows it.
    /// </summary>
    public class Archivo
    {
        public string Nombre { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
    }
}
