/*
 * Handles the equipos table, meaning devices keyed by serial number with a name and serial-link
 * settings (port, baud rate, slave address). Each method opens and disposes its own context. The
 * NuevoEquipo overloads insert a device only if its serial number is new, then call
 * DatosNombreCampos to give it fields 1 "Producto" and 2 "Lote". Because those are two separate
 * saves, the device can be stored without its fields if the second save fails.
 */
using System.Collections.Generic;
using System.Linq;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;



namespace Lego.CapaDatos
{
    public class DatosEquipos
    {
        public List<Equipo> LeerEquiposBD()
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                return context.equipos
                      .Select(e => e)
                      .ToList();


            }
        }

        /// <summary>
        /// Loads the stored row by serial number, then copies the name, baud rate, slave and port
        /// onto it. Marking it Modified writes every column. With no matching serial number, Equ is
        /// null and the first assignment throws.
        /// </summary>
        public void Renombrar(Equipo equipo)
        {
            using (ValvatroEntities db = new ValvatroEntities())
            {

                Equipo Equ = db.equipos.FirstOrDefault(c => c.Nro_Serie == equipo.Nro_Serie);
                Equ.Nombre = equipo.Nombre;
                Equ.BaudRate = equipo.BaudRate;
                Equ.Esclavo = equipo.Esclavo;
                Equ.Puerto = equipo.Puerto;
                db.equipos.Attach(Equ);
                db.Entry(Equ).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

            }
        }

        public void GuardaEquipo(Equipo equipo)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {
                context.equipos.Add(equipo);
                context.SaveChanges();
            }
        }

        public List<Equipo> BuscarEquipoCOM(string puertoCOM)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                return context.equipos
                      .Where(x => x.Puerto == puertoCOM)
                      .ToList();


            }
        }

        /// <summary>
        /// Checks whether the serial number already exists. NuevoEquipo relies on this to avoid a
        /// duplicate insert.
        /// </summary>
        public bool BuscarEquipo(int NSerie)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                return context.equipos.Any(x => x.Nro_Serie == NSerie);



            }
        }

        /// <summary>
        /// Reports whether any device already uses this slave address on this port, whatever its
        /// serial number.
        /// </summary>
        public bool BuscaEquipo(short esclavo, string puerto)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                return context.equipos.Any(x => x.Esclavo == esclavo && x.Puerto == puerto);


            }


        }

        /// <summary>
        /// Also requires the serial number, so it reports whether this exact device has that port
        /// and slave address.
        /// </summary>
        public bool BuscaEquipo(int equipo, short esclavo, string puerto)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                return context.equipos.Any(x => x.Esclavo == esclavo && x.Nro_Serie == equipo && x.Puerto==puerto);



            }
        }


        public void Eliminar(int Equipo)
        {
            using (ValvatroEntities db = new ValvatroEntities())
            {

                // Deletes the first device with the given serial number.
                var indicador = db.equipos.Where(ind => ind.Nro_Serie == Equipo);
                db.equipos.Remove(indicador.FirstOrDefault());
                db.SaveChanges();

            }
        }
        public List<Equipo> FiltroNombre(string Texto)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                // Substring match on the name, so an empty Texto matches every device.
                return context.equipos
                      .Where(x => x.Nombre.Contains(Texto))
                      .ToList();


            }



        }


        public List<Equipo> FiltroSerie(string Texto)
        {

            using (ValvatroEntities context = new ValvatroEntities())
            {

                // Prefix match on the decimal text of the serial number. For example, "12" matches
                // 12, 120 and 1234.
                return context.equipos.AsQueryable()
                       .Where(x => x.Nro_Serie.ToString().StartsWith(Texto))
                       .ToList();


            }
        }

        public void NuevoEquipo(int Nro_Serie, string Nombre, int BaudRate, short Esclavo, string Puerto)
        {
            if (BuscarEquipo(Nro_Serie) == false)
            {
                Equipo equipo = new Equipo
                {
                    Nro_Serie = Nro_Serie,
                    Nombre = Nombre,
                    BaudRate = BaudRate,
                    Esclavo = Esclavo,
                    Puerto = Puerto
                };
                GuardaEquipo(equipo);

                DatosNombreCampos guarda = new DatosNombreCampos();
                guarda.CreaCampos(equipo.Nro_Serie);
            }

        }


        public List<Equipo> ConsultaEquipos()
        {

            return LeerEquiposBD();

        }




        /// <summary>
        /// Registers a device without link settings. It stores an empty port and -1 for the baud
        /// rate and the slave address.
        /// </summary>
        public void NuevoEquipo(int Nro_Serie, string Nombre)
        {
            if (BuscarEquipo(Nro_Serie) == false)
            {
                Equipo equipo = new Equipo
                {
                    Nro_Serie = Nro_Serie,
                    Nombre = Nombre,
                    Puerto = "",
                    BaudRate = -1,
                    Esclavo = -1
                };
                GuardaEquipo(equipo);
                DatosNombreCampos guarda = new DatosNombreCampos();
                guarda.CreaCampos(equipo.Nro_Serie);
            }
        }




        /// <summary>
        /// Builds a detached Equipo from the arguments and hands it to Renombrar, which updates the
        /// stored row with the same serial number.
        /// </summary>
        public void ModificarDatos(int EqAModificar, string Nombre, int baudrate, short esclavo, string puerto)
        {
            Equipo equipo = new Equipo
            {

                Nro_Serie = EqAModificar,
                Nombre = Nombre,
                BaudRate = baudrate,
                Esclavo = esclavo,
                Puerto = puerto
            };
            Renombrar(equipo);

        }

    }
}
