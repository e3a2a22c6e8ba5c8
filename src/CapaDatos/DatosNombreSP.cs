/*
 * Appends a new named SP entry to a device, numbering it one past the device's current count and
 * capping it at 16 entries. For example, with 4 entries the new Nro_SP is 5. At the cap nothing is
 * added, yet the method returns true. Any exception, such as a failed save, returns false.
 */
using System;
using System.Linq;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;

namespace Lego.CapaDatos
{
    public class DatosNombreSP
    {
        
        

        public bool CrearCampo(string NuevoNombre, int Nro_Serie)
        {
            try
            {
                using (ValvatroEntities db = new ValvatroEntities())
                {
                    int cantidadDeCampos = db.NombreSP
                        .Where(x => x.Nro_Serie == Nro_Serie).ToList()
                        .Count();
                   
                    if (cantidadDeCampos < 16)
                    {
                        NombreSP newCampo = new NombreSP();
                        newCampo.Nro_Serie = Nro_Serie;
                        newCampo.Nro_SP = Convert.ToInt16(cantidadDeCampos+1);
                        newCampo.Nombre = NuevoNombre;

                        db.NombreSP.Add(newCampo);
                        db.SaveChanges();


                    }

                }

                return true;


            }
            catch (Exception)
            {

              
                return false;
            }
            
        }

        
    }
}
