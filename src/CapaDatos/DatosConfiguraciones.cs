/*
 * Exposes Configuraciones rows through the generic Datos base by returning its _items query
 * without filtering.
 */
using System.Data.Entity.Infrastructure;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;



namespace Lego.CapaDatos
{
   public class DatosConfiguraciones : Datos<DatosConfiguraciones, Configuraciones>
    {

        public override DbQuery<Configuraciones> Recuperar()
        {
            return _items;
        }


    }



  

}
