/*
 * Device operations for the logic layer, each forwarded to one DatosEquipos shared by every
 * instance: listing, creating with or without serial settings, looking up by serial number or by
 * port and slave address, and changing a device's data, which alone adds a rule of its own.
 */
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    public class LogicaEquipos
    {
        /// <summary>
        /// Static, so all LogicaEquipos objects share this single adapter.
        /// </summary>
        static DatosEquipos EquiposAdapter = new DatosEquipos();

        public List<Equipo> ConsultarEquipos()
        {
            return EquiposAdapter.ConsultaEquipos();
        }

        public void CrearEquipo(int Nro_Serie, string Nombre)
        {
            EquiposAdapter.NuevoEquipo(Nro_Serie, Nombre);
        }

        public void CrearEquipo(int Nro_Serie, string Nombre, int BaudRate, short Esclavo, string Puerto)
        {
            EquiposAdapter.NuevoEquipo(Nro_Serie, Nombre, BaudRate, Esclavo, Puerto);
        }

        public List<Equipo> BuscaEquipoCOM(string puerto)
        {
            return EquiposAdapter.BuscarEquipoCOM(puerto);
        }

        public bool BuscaEquipo(int NSerie)
        {
            return EquiposAdapter.BuscarEquipo(NSerie);
        }

        public bool BuscaEquipo(string puerto, short esclavo)
        {
            // The adapter takes the slave address before the port, the reverse of this method's
            // parameters.
            return EquiposAdapter.BuscaEquipo(esclavo, puerto);
        }

        /// <summary>
        /// Returns false, and changes nothing, when another device already uses that slave
        /// address on that port.
        /// </summary>
        public bool ModificarDatos(int Nro_Serie, string Nombre, int BaudRate, short Esclavo, string Puerto)
        {
            // Refused only when the port and slave lookup finds a device and the lookup that also
            // takes this serial number does not; otherwise the update runs and true is returned.
            if (EquiposAdapter.BuscaEquipo(Esclavo, Puerto) && !EquiposAdapter.BuscaEquipo(Nro_Serie, Esclavo, Puerto))
            {
                return false;
            }
            EquiposAdapter.ModificarDatos(Nro_Serie, Nombre, BaudRate, Esclavo, Puerto);
            return true;
        }
    }
}
