/*
 * Manages the named data fields of each device, numbered from 1 and capped at 16 per device.
 * CreaCampos seeds fields 1 and 2, CrearCampo appends the next number, and DeshabilitaCampo
 * removes only the last one. Together these keep the numbering contiguous. Renombrar, CrearCampo
 * and DeshabilitaCampo report failure as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;

namespace Lego.CapaDatos
{
    public class DatosNombreCampos
    {
        public void CreaCampos(int nro_serie)
        {
            using (ValvatroEntities context = new ValvatroEntities())
            {

                // Both default fields are added to the context and written in one SaveChanges
                // call.
                NombreCampos camProducto = new NombreCampos { Nro_Campo = 1, Nombre = "Producto", Nro_Serie = nro_serie };
                NombreCampos camLote = new NombreCampos { Nro_Campo = 2, Nombre = "Lote", Nro_Serie = nro_serie };
                context.nombrecampos.Add(camProducto);
                context.nombrecampos.Add(camLote);

                context.SaveChanges();
            }
        }
        public List<NombreCampos> LeeCamposBD(int Equipo)
        {
            List<NombreCampos> nombreCampos = new List<NombreCampos>();
            using (ValvatroEntities context = new ValvatroEntities())
            {

                nombreCampos = context.nombrecampos.Where(c => c.Nro_Serie == Equipo).ToList();
            }

            return nombreCampos;


        }
        

        public bool Renombrar(string NuevoNombre, int CampoSeleccionado, int Nro_Serie)
        {
            try
            {
                using (ValvatroEntities db = new ValvatroEntities())
                {
                    // First throws when the field does not exist, and the catch turns that into
                    // false.
                    NombreCampos campo = db.nombrecampos.First(ca => ca.Nro_Campo == CampoSeleccionado && ca.Nro_Serie == Nro_Serie);

                    campo.Nombre = NuevoNombre;
                    db.Entry(campo).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }

        public bool CrearCampo(string NuevoNombre, int Nro_Serie)
        {
            try
            {
                using (ValvatroEntities db = new ValvatroEntities())
                {
                    // Loads every device with its fields into memory before picking the one with
                    // this serial number. A missing device makes First throw, so the method
                    // returns false.
                    int cantidadDeCampos = db.equipos
                        .Include("NombreCampos")
                        .ToList()
                        .First(e => e.Nro_Serie == Nro_Serie)
                        .NombreCampos.Count;
                   
                    // The new field gets count + 1. For example, with fields 1 and 2 it becomes
                    // field 3. At 16 fields nothing is inserted, yet the method still returns
                    // true.
                    if (cantidadDeCampos < 16)
                    {
                        NombreCampos newCampo = new NombreCampos();
                        newCampo.Nro_Serie = Nro_Serie;
                        newCampo.Nro_Campo = Convert.ToInt16(cantidadDeCampos+1);
                        newCampo.Nombre = NuevoNombre;

                        db.nombrecampos.Add(newCampo);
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

        public bool DeshabilitaCampo(int campo, int equipo)
        {
            try
            {
                using (ValvatroEntities db = new ValvatroEntities())
                {
                    // Only the field whose number equals the device's field count, the last one
                    // when numbering is contiguous, is removed. For example, with 3 fields, campo
                    // 3 is deleted and campo 2 is ignored, but both calls return true.
                    if (db.equipos.First(e => e.Nro_Serie == equipo).NombreCampos.Count == campo)
                    {
                        db.nombrecampos.Remove(db.nombrecampos.First(c=>c.Nro_Campo==campo && c.Nro_Serie == equipo));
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
