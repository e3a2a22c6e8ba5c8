/*
 * Stores recipes of a device together with their sides, which are barcode entries looked up by
 * Cod_Etiq, Nro_Cod and device serial. GuardarRecetaBD writes the recipe row and then has
 * actualizarClaveLado check the sides through ControlLados. That method inserts new sides, moves
 * barcodes held by another recipe after asking the user, and deletes sides the replaced version
 * had but the new one lacks. Both validation failures and confirmations are shown in message
 * boxes, so a save can pause for the user.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using Lego.CapaHelpers;
using System.Windows.Forms;

namespace Lego.CapaLogica
{
    public partial class LogicaReceta
    {
        public List<Receta> LeerRecetaBD(int _Nro_Equipo)
        {
            return AccesoReceta.LeerRecetasSqlXIdEquipo(_Nro_Equipo);
        }

        /// <summary>
        /// Returns true only when a new recipe was inserted with its sides. An existing recipe is
        /// updated only when its Copia is 0, and the method returns false whether or not it
        /// updated.
        /// </summary>
        public bool GuardarRecetaBD(Receta _Receta, Equipo _Equipo)
        {

            // The lookup includes Copia, so a found row is this exact copy of the key.
            Receta recetaBD = AccesoReceta.LeerRecetaXNroSerieXClaveXCopy(_Equipo.Nro_Serie, _Receta.Clave, _Receta.Copia);

            if (recetaBD != null)
            {
                // An existing row with Copia other than 0 is left unchanged.
                if (_Receta.Copia == 0)
                {
                    /*actualizo una receta existente*/
                    AccesoReceta.ActualizarRecetaSql(_Receta, _Equipo.Nro_Serie);
                    actualizarClaveLado(_Receta, _Equipo, recetaBD);
                }
                return false;
            }
            else
            {
                /*Insercion de una receta nueva*/
                AccesoReceta.InsertaRecetaSql(_Receta, _Equipo.Nro_Serie);
                // False only when the user declined a barcode move; actualizarClaveLado has then
                // deleted the row just inserted, so no copy is added.
                if (!actualizarClaveLado(_Receta, _Equipo, null))
                    return false;
                // Each new recipe is stored twice, the second row as a clone with Copia 1; its
                // sides are not processed again.
                Receta copia = (Receta)_Receta.Clone();
                copia.Copia = 1;
                AccesoReceta.InsertaRecetaSql(copia, _Equipo.Nro_Serie);
                return true;
            }
        }

        /// <summary>
        /// Does nothing unless the device uses sides. A null _RecetaEliminar means the recipe was
        /// just inserted; otherwise it holds the stored version being replaced. The sides are the
        /// recipe's own, or the stored ones when it carries none. Returns false when the user
        /// declines moving a barcode and the recipe is not kept.
        /// </summary>
        private bool actualizarClaveLado(Receta _Receta, Equipo _Equipo, Receta _RecetaEliminar)
        {
            if (_Equipo.Caracteristicas.ManejaLados)
            {
                List<Lado> ListaLadosNuevo = _Receta.Lados != null ? _Receta.Lados : AccesoLado.LeerLados(_Receta.Clave, _Equipo.Nro_Serie);
                // ControlLados returns null when any side fails its length checks. Nothing about
                // sides is written then and the method still returns true, so the recipe row stays
                // saved.
                ListaLadosNuevo = ControlLados(ListaLadosNuevo, _Equipo);
                if (ListaLadosNuevo != null && ListaLadosNuevo.Count > 0)
                {
                    Lado ladoBaseDatos;
                    foreach (Lado itLadoNuevo in ListaLadosNuevo)
                    {
                        // A stored side with the same Clave_Rec already belongs to this recipe and
                        // is left as is; a different Clave_Rec means another recipe owns the
                        // barcode.
                        ladoBaseDatos = AccesoLado.LeerLado(itLadoNuevo.Cod_Etiq, itLadoNuevo.Nro_Cod, _Equipo.Nro_Serie);
                        if (ladoBaseDatos == null)
                        {
                            AccesoLado.InsertarLado(itLadoNuevo, _Equipo.Nro_Serie);
                        }
                        else if (ladoBaseDatos.Clave_Rec != itLadoNuevo.Clave_Rec)
                        {
                            if (MessageBox.Show("El código de barras ya existe en la Receta " + ladoBaseDatos.Nom_Rec + ".\n" + "¿Desea actualizarlo en la Receta " + _Receta.Nombre + "?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // If the user declines a move, the method returns at once and the
                                // remaining sides are not processed. The just-inserted recipe is
                                // deleted, or the stored recipe is written back.
                                Receta recetaEliminar = _RecetaEliminar == null ? _Receta : _RecetaEliminar;
                                // The hint to remove the code in the other recipe first is added
                                // only when the dropped recipe carries its own Lados list.
                                string quitarLado = recetaEliminar.Lados != null ? "No se insertó el código, primero elimínelo en la Receta " + ladoBaseDatos.Nom_Rec + ".\n" : "";
                                MessageBox.Show(quitarLado + "No se guardó la Receta " + _Receta.Nombre + ".", "Receta Invalida", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (_RecetaEliminar == null)
                                    AccesoReceta.EliminarRecetaXClaveCopySql(recetaEliminar.Clave, _Equipo.Nro_Serie, recetaEliminar.Copia);
                                else
                                    AccesoReceta.ActualizarRecetaSql(_RecetaEliminar, _Equipo.Nro_Serie);
                                return false;
                            }
                            // On Yes the side is re-keyed to this recipe; sides moved earlier in
                            // the loop stay moved even if a later one is declined.
                            AccesoLado.ActualizarClaveLado(itLadoNuevo, _Equipo.Nro_Serie);
                        }
                    }
                    if (_RecetaEliminar != null)
                    {
                        List<Lado> ladosEliminar = _RecetaEliminar.Lados != null ? _RecetaEliminar.Lados : AccesoLado.LeerLados(_RecetaEliminar.Clave, _Equipo.Nro_Serie);
                        if (ladosEliminar != null && ladosEliminar.Count > 0)
                        {
                            // Old sides not matched by ComparadorLado in the new list are deleted;
                            // for example, old {A, B} and new {B, C} delete A.
                            List<Lado> ladosSobrantes = ladosEliminar.Except(ListaLadosNuevo, new ComparadorLado()).ToList();
                            if (ladosSobrantes.Count > 0)
                            {
                                foreach (Lado itLado in ladosSobrantes)
                                {
                                    AccesoLado.EliminarLado(itLado.Cod_Etiq, itLado.Nro_Cod, _Equipo.Nro_Serie);
                                }
                            }
                        }
                    }
                    // The stored version is deleted only where it is another row than the one
                    // just updated.
                    if (_RecetaEliminar != null && (_RecetaEliminar.Clave != _Receta.Clave || _RecetaEliminar.Copia != _Receta.Copia))
                        AccesoReceta.EliminarRecetaXClaveCopySql(_RecetaEliminar.Clave, _Equipo.Nro_Serie, _RecetaEliminar.Copia);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the barcode length of each side and the combined barcode and traceability length,
        /// and returns the sides that pass. The first failing side shows a warning and makes the
        /// method return null, so one bad side rejects the whole list; an empty input gives an
        /// empty list.
        /// </summary>
        public List<Lado> ControlLados(List<Lado> _listaLados, Equipo _equipo)
        {
            bool AuxControl = false;
            List<Lado> ladosFiltrados = new List<Lado>();
            foreach (Lado lado in _listaLados)
                {
                int Cod_Ancho = lado.Cod_Etiq.Length;
                int Cod_ANP; 

                if (_equipo.Caracteristicas.TieneTrazabilidad)
                {
                    // With traceability, a 6-digit Cod_Etiq and a 4-character Valor_Trazab give
                    // Cod_ANP 10; without it, Cod_ANP equals the barcode length.
                    Cod_ANP = Cod_Ancho + lado.Valor_Trazab.Length;
                }
                else
                {
                    Cod_ANP = Cod_Ancho;
                }

                // Fixed-length devices need exactly CodigoBarraMaxDigitos digits; others accept
                // the inclusive range, so a minimum of 4 and a maximum of 13 reject 3 or 14
                // digits.
                if (_equipo.Caracteristicas.CodBarraLongFija)
                {
                    AuxControl = _equipo.Caracteristicas.CodigoBarraMaxDigitos == Cod_Ancho;
                }
                else
                {
                    AuxControl = Cod_Ancho <= _equipo.Caracteristicas.CodigoBarraMaxDigitos && Cod_Ancho >= _equipo.Caracteristicas.CodigoBarraMinDigitos;
                }
                if (!AuxControl)
                {
                    MessageBox.Show("El código de barras P -> " + lado.Cod_Etiq + " Tiene más d¡gitos que los permitidos por la balanza." + "\n" + "Número de dígitos permitidos:  " + _equipo.Caracteristicas.CodigoBarraMaxDigitos + ".", "Código de barras inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                // The same fixed or ranged rule is applied to Cod_ANP against the ANP limits.
                if (_equipo.Caracteristicas.CodANPLongFija)
                {
                    AuxControl = _equipo.Caracteristicas.CodigoANPMaxDigitos == Cod_ANP;
                }
                else
                {
                    AuxControl = Cod_ANP <= _equipo.Caracteristicas.CodigoANPMaxDigitos && Cod_ANP >= _equipo.Caracteristicas.CodigoANPMinDigitos;
                }
                if (!AuxControl)
                {
                    MessageBox.Show("El código de barras DPP -> " + lado.Cod_Etiq + " Tiene más d¡gitos que los permitidos por la balanza." + "\n" + "Número de dígitos permitidos:  " + _equipo.Caracteristicas.CodigoANPMaxDigitos + ".", "Código de barras inválido", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                else
                {
                    // A side is kept only after passing both checks.
                    ladosFiltrados.Add(lado);
                }
            }
            return ladosFiltrados;
        }
       
    }
}
