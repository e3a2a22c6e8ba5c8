/*
 * Passes the request for the last stored SP Id straight to one data adapter shared by all
 * instances.
 */
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    class LogicSP
    {
        static DatosSp DatosSpAdapter = new DatosSp();

        #region Métodos

        public long LastIdSp()
        {
            return DatosSpAdapter.LastIdSp();
        }

        #endregion
    }
}
