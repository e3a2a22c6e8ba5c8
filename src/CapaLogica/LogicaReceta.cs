/*
 * Hands recipe queries and writes straight to a DatosReceta; these methods add no logic of their
 * own.
 */
using System;
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    partial class LogicaReceta
    {
        /// <summary>
        /// Static, so every LogicaReceta instance shares this one adapter.
        /// </summary>
        static DatosReceta RecetaAdapter = new DatosReceta();

        #region Metodos

        public long LastIdSp()
        {
            return RecetaAdapter.LastIdSp();
        }

        /// <summary>
        /// An int argument selects the LeerRecetaBD(int) overload, which reads through AccesoReceta
        /// rather than through this adapter.
        /// </summary>
        public List<Receta> LeerRecetaBD(long nro_serie)
        {
            return RecetaAdapter.LeerRecetaBD(nro_serie);
        }

        public List<Receta> FiltraPorCodigo(Equipo equipo, string Texto)
        {
            return RecetaAdapter.FiltraPorCodigo(equipo, Texto);
        }

        public List<Receta> FiltraNombreReceta(Equipo equipo, string Texto)
        {
            return RecetaAdapter.FiltraNombreReceta(equipo, Texto);
        }
        public List<Receta> FiltraReceta(int nro_serie,string Texto)
        {
            return RecetaAdapter.FiltraReceta(nro_serie, Texto);
        }

        public string CrearReceta(Receta receta)
        {
            return RecetaAdapter.CrearReceta(receta);
        }

        public string ModificarReceta(Receta receta)
        {
            return RecetaAdapter.ModificarReceta(receta);
        }

        public Receta BuscarPOrNroSerieCodigo(Int32 Nro_serie, string Codigo)
        {
            return RecetaAdapter.BuscarPOrNroSerieCodigo(Nro_serie, Codigo);
        }

        #endregion Metodos

    }
}
