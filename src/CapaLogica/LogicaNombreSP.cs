/*
 * Passes SP name lookups by serial number and last-Id requests to one static data adapter that
 * every instance shares, returning its results unchanged.
 */
using Lego.CapaDatos;
using Lego.CapaEntidades;
using System.Collections.Generic;

namespace Lego.CapaLogica
{
    public class LogicaNombreSP
    {
        static DatosSp NombreSPAdapter = new DatosSp();

        public long LastIdSp()
        {
            return NombreSPAdapter.LastIdSp();
        }

        public List<NombreSP> LeerNombreSPBD(long nro_serie)
        {
            return NombreSPAdapter.LeerNombreSPBD(nro_serie);
        }
    }
}
