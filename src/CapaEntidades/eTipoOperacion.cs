namespace Lego.CapaEntidades
{
    /// <summary>
    /// Kind of weighing, as the ticket's function byte numbers it.
    /// </summary>
    public enum eTipoOperacion
    {
        Pesada = 1,
        Conteo,
        Animal,
        PesAnimal,
        MultiĺR,
        MultiĺK,
        VehEjes,
        VerifPeso,
        VerifComp,
        VerifIntPeso,
        VerifIntComp
    }
}
