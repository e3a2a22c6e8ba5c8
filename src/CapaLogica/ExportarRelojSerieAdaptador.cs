/*
 * Sends a device's operator and operator-group data, and optionally the PC clock, to a scale over
 * a serial port. Operators for the device serial number and all departments are read, rendered by
 * two creator classes into one text block, and encoded as ISO-8859-1. The block is written through
 * a ComunicacionSerie connection opened on the caller's port name and baud rate. Progress and
 * errors go to an optional callback and to the log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;

using log4net;

using Lego.CapaEntidades;
using Lego.CapaHelpers;

namespace Lego.CapaLogica
{
    public class ExportarRelojSerieAdaptador
    {
        /// <summary>
        /// Line break used only in the exception's debug log entry; each export call sets it first.
        /// </summary>
        private string NEW_LINE;
        private ILog log = HelperLog.GetLog();

        public ExportarRelojSerieAdaptador() { }

        /// <summary>
        /// Returns true only when the operator block was sent and, if enviarHora is set, the date
        /// and time as well. Only PortName and BaudRate are read from _com. The send goes through a
        /// separate ComunicacionSerie connection, which is closed, and _com disposed, in finally on
        /// every path.
        /// </summary>
        public bool InformacionExportarRelojSerie(SerialPort _com, Equipo _equipo, ProgressCallback _callback,bool enviarHora)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                NEW_LINE = "\n";
            else
                NEW_LINE = Environment.NewLine;

            ComunicacionSerie cs = null;
            try
            {
                Logica_Operador logicaOperador = new Logica_Operador();
                Logica_Departamento logicaDepartamento = new Logica_Departamento();
                List<Operador> listOperador = logicaOperador.LeeOperadorBD(_equipo.Nro_Serie);
                List<Departamentos> listDepartamento = logicaDepartamento.LeeDepartamentoBD(); 
                byte[] informacionArchivoReloj = ArmarStringRelojParaBalanza(listOperador, listDepartamento, _equipo.MaximoOperador, _equipo.MaximoGrupoOperador);
                string aux;
                if (_callback != null) _callback.Invoke("Exportando operadores");
                cs = new ComunicacionSerie();
                cs.AbrirCom(_com.PortName, _com.BaudRate);
                System.Threading.Thread.Sleep(10);
                // Ver_numerooperador is off while the operator block is sent, and on for the
                // date/time send and after it.
                cs.Ver_numerooperador = false;
                if (cs.EnviarStringRelojComAscii(informacionArchivoReloj) == false)
                {
                    log.Error("Se produjo un error al actualizar el operador, verificar puerto seleccionado.");
                    // Returning here still runs finally, which closes cs and disposes _com.
                    return false;
                }
                else
                {
                    // This success text goes to the callback only after the optional time send has
                    // also succeeded.
                    aux = "La exportación fue realizada correctamente el operador fue cargado  reinicie la balanza para guardar los cambios";
                    log.Info(aux);
                }

                if (enviarHora)
                {
                    // The scale receives the PC's local time, read just before the send.
                    DateTime currentTime = DateTime.Now;
                    cs.Ver_numerooperador = true;
                    if (cs.EnviarFechaHoraComAscii(currentTime) == false)
                    {
                        if (_callback != null) _callback.Invoke("Error al actualizar la fecha y hora en el equipo: " + _equipo.Nombre);
                        log.Error("Se produjo un error al actualizar la fecha y hora en el equipo: " + _equipo.Nombre);
                        return false;
                    }
                    else
                    {
                        log.Info("Fecha y hora de la PC actualizada correctamente en el equipo: " + _equipo.Nombre);
                    }
                }
                cs.Ver_numerooperador = true;
                cs.CerrarCom();
                if (_callback != null) _callback.Invoke(aux);
                log.Info(aux);
                return true;
            }
            catch (Exception ex)
            {
                string aux = "Se produjo un error al exportar operadores en el equipo: " + _equipo.Nro_Serie;
                if (_callback != null) _callback.Invoke(aux);
                log.Error(aux);
                log.Debug("Message: " + ex.Message + NEW_LINE + "StackTrace: " + ex.StackTrace);
            }
            finally
            {
                if (cs != null) cs.CerrarCom();
                // _com is disposed even though it was never opened here, so the caller must not
                // reuse it afterwards.
                _com.Dispose();
            }
            // Reached only when an exception was caught; the exception is logged and reported, not
            // rethrown.
            return false;
        }

        /// <summary>
        /// Concatenates the operator text and the group text, each followed by AppendLine's
        /// Environment.NewLine rather than the NEW_LINE field. The result is encoded as ISO-8859-1,
        /// one byte per character, so accented Spanish letters keep a single byte each.
        /// </summary>
        public byte[] ArmarStringRelojParaBalanza(List<Operador> listOperador, List<Departamentos> listDepartamento, int maxOperador, int maxGrupoOperador)
        {
            CreadorArchivoOperador creadorOperador = new CreadorArchivoOperador();
            CreadorArchivoGrupoOperador creadorGrupoOperador = new CreadorArchivoGrupoOperador();

            string archivoOperador = creadorOperador.ArmarStringOperador(listOperador, listDepartamento, maxOperador);
            string archivoGrupoOperador = creadorGrupoOperador.ArmarStringGrupoOperador(listDepartamento, maxGrupoOperador);



            StringBuilder sb = new StringBuilder();

            sb.AppendLine(archivoOperador);
            sb.AppendLine(archivoGrupoOperador);

            return System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(sb.ToString());
        }
    }
}
