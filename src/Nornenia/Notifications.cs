using System;
using System.Collections.Generic;
using System.Linq;
using Lego.CapaEntidades;

namespace Lego.Nornenia
{
    public static class Notifications
    {
        /// <summary>
        /// The state of the software that the notification service is told: 3 activated for good,
        /// 2 activated, 1 in trial, 0 in demo.
        /// </summary>
        public static int GettypeNotification(List<Configuraciones> confs)
        {
            Func<string, string> valor = campo => confs.Where(c => c.Campo == campo).Select(c => c.Valor).FirstOrDefault();
            bool verdadero;
            int dias;
            if (bool.TryParse(valor("Activado"), out verdadero) && verdadero)
            {
                return bool.TryParse(valor("Permanente"), out verdadero) && verdadero ? 3 : 2;
            }
            return int.TryParse(valor("DiasPrueba"), out dias) && dias > 0 ? 1 : 0;
        }
    }
}
