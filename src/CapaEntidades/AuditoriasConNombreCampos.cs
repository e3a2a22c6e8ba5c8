namespace Lego.CapaEntidades
{
    /// <summary>
    /// A ticket's field code beside the field's name; not a table.
    /// </summary>
    public class AuditoriasConNombreCampos
    {
        public int Nro_Serie { get; set; }
        public int Ticket { get; set; }
        public short Nro_Campo { get; set; }
        public string Nombre { get; set; }
        public string Codigo { get; set; }
    }
}
