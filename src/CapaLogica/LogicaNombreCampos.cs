/*
 * Passes reads, renames, disabling and creation of field names for a device straight to one static
 * data adapter, which every instance shares; results come back unchanged.
 */
using System.Collections.Generic;
using Lego.CapaEntidades;
using Lego.CapaDatos;


namespace Lego.CapaLogica
{
    class LogicaNombreCampos
    {
        static DatosNombreCampos DatosNombrecampoAdapter = new DatosNombreCampos();
        public List<NombreCampos> LeerCamposBD(int Equipo)
        {
            return DatosNombrecampoAdapter.LeeCamposBD(Equipo);
        }

        public bool Renombrar(string NuevoNombre, int CampoSeleccionado, int Nro_Serie)
        {
            // Returns whatever the adapter reports for the rename; this layer adds no checks.
            return DatosNombrecampoAdapter.Renombrar(NuevoNombre, CampoSeleccionado, Nro_Serie);
        }

        public void DeshabilitarCampo(int campo, int equipo)
        {
            DatosNombrecampoAdapter.DeshabilitaCampo(campo, equipo);
        }

        public bool CrearNombre(string nombre, int nro_serie)
        {
            return DatosNombrecampoAdapter.CrearCampo(nombre, nro_serie);
        }
    }
}
