/*
 * Passes a list of field audit records straight to DatosAuditoriasCampos to be saved, with no
 * checks of its own.
 */
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;

namespace Lego.CapaLogica
{
    public class LogicaAuditoriasCampos
    {
        DatosAuditoriasCampos AuditoriasCamposAdapter = new DatosAuditoriasCampos();

        public void GuardarAuditoriaCampos(List<AuditoriaCampos> campos)
        {
            AuditoriasCamposAdapter.GuardarAuditoriaCampos(campos);
        }
    }
}
