/*
 * Logic-layer access to PLU codes, which are kept per field (campo) and per device, every call
 * forwarded to one static DatosPLU shared by all instances. Codes can be read by serial number or
 * by device, filtered by code text or by either description, disabled for a field, deleted, edited
 * and saved; saving reports success as a bool.
 */
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    public class LogicaPLU
    {
        static DatosPLU PLUAdapter = new DatosPLU();

        public List<PLU> LeerCodigosDB(int campo, int nroSerie)
        {
            return PLUAdapter.LeeCodigosDB(campo, nroSerie);
        }

        public List<PLU> CamCods(Equipo equipo)
        {
            return PLUAdapter.CamCods(equipo);
        }

        public List<PLU> CodigosPorCampo(int campo, Equipo equipo)
        {
            return PLUAdapter.CodigosPorCampo(campo, equipo);
        }

        /// <summary>
        /// Here the device is an int, not the Equipo object most other methods take.
        /// </summary>
        public void DeshabilitarCodigos(int campo, int equipo)
        {
            PLUAdapter.DeshabilitarCodigos(campo, equipo);
        }

        public void EliminarPLU(string codigo, int campo, Equipo equipo)
        {
            PLUAdapter.EliminarPLU(codigo, campo, equipo);
        }

        public List<PLU> FiltrarCodigo(Equipo equipo, int campo, string texto)
        {
            return PLUAdapter.FiltraCodigo(equipo, campo, texto);
        }

        public List<PLU> FiltrarDescripcion1(Equipo equipo, int campo, string texto)
        {
            return PLUAdapter.FiltraDescripcion1(equipo, campo, texto);
        }

        public List<PLU> FiltrarDescripcion2(Equipo equipo, int campo, string texto)
        {
            return PLUAdapter.FiltraDescripcion2(equipo, campo, texto);
        }

        public bool GuardarCodigo(List<PLU> plus)
        {
            return PLUAdapter.GuardarCodigo(plus);
        }

        /// <summary>
        /// A single code is wrapped in a one-item list so it is saved by the same batch call as
        /// GuardarCodigo(List&lt;PLU&gt;), and that call's result is returned.
        /// </summary>
        public bool GuardarCodigo(PLU plu)
        {
            return PLUAdapter.GuardarCodigo(new List<PLU> { plu });
        }

        public void ModificarCodigo(int nroSerie, int campo, string codigo, string descripcion1, string descripcion2)
        {
            PLUAdapter.ModificarCodigo(nroSerie, campo, codigo, descripcion1, descripcion2);
        }

        public bool ExisteCodigo(string codigo, int campo, Equipo equipo)
        {
            return PLUAdapter.ExisteCodigo(codigo, campo, equipo);
        }
    }
}
