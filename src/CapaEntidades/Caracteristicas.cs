namespace Lego.CapaEntidades
{
    /// <summary>
    /// What a device's recipes allow: barcode sides, traceability and the barcode lengths.
    /// </summary>
    public class Caracteristicas
    {
        public bool ManejaLados { get; set; }
        public bool TieneTrazabilidad { get; set; }
        public bool CodBarraLongFija { get; set; }
        public bool CodANPLongFija { get; set; }
        public int CodigoBarraMaxDigitos { get; set; }
        public int CodigoBarraMinDigitos { get; set; }
        public int CodigoANPMaxDigitos { get; set; }
        public int CodigoANPMinDigitos { get; set; }
    }
}
