/*
 * Downloads weighing tickets from a device over a HelperModBus link and stores them as audit
 * records in the local database. ImportarViaSerie runs a stage machine, selected by etapa, inside
 * a loop that ends only when the BackgroundWorker has a cancellation pending. The stages check the
 * link, take the next ticket number from the local store and read the device's last ticket number.
 * They then select a device file by ticket number and copy one block at a time to device RAM, read
 * it and check its CRC. Good tickets are decoded into three buffers held in fields, which
 * guardarBuffer_BDLocal writes through the data adapters and then empties. A failing stage goes to
 * stage 99, which saves the buffers, reopens the port and starts again at stage 0; state and
 * progress reach the caller through the worker and a HelperDescarga argument.
 */
namespace Lego
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Reflection;
    using log4net;
    using Lego.CapaInterfaz;
    using Lego.CapaEntidades;
    using Lego.CapaLogica;
    using System.Threading;
    using System.Collections.Generic;
    using System.Resources;
    using Lego.CapaHelpers;

    /// <summary>
    /// The three audit buffers are instance fields, so they carry decoded tickets across stages and
    /// loop passes, and every call on this instance shares them.
    /// </summary>
    internal class Importacion : FormHeredableConVista
    {
        #region Atributos
        /// <summary>
        /// One logger for the class, keyed by its type; the stages log the device serial number
        /// followed by the stage number in parentheses.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Audit records decoded from tickets and not yet saved. Stage 8 writes them out when the
        /// count reaches tamanoMaximoBufferAuditorias, and guardarBuffer_BDLocal replaces the list
        /// with an empty one after every save attempt.
        /// </summary>
        List<Auditoria> _bufferAuditorias;
        /// <summary>
        /// Field rows of buffered tickets. Only rows with a non-empty Codigo are added, and a save
        /// keeps only rows whose Ticket matches a buffered audit.
        /// </summary>
        List<AuditoriaCampos> _bufferAuditoriaCampos;
        /// <summary>
        /// Axis rows of buffered tickets; a save keeps only rows whose Ticket matches a buffered
        /// audit.
        /// </summary>
        List<AuditoriaEjes> _bufferAuditoriaEjes;
        LogicaAuditorias _auditoriasAdapter;
        LogicaAuditoriasCampos _auditoriasAdapterCampos;
        LogicaAuditoriasEjes _auditoriasAdapterEjes;
        ResourceManager _resourceManager;
        FormularioMDI form;
        Auditoria ultima_aud;
        /// <summary>
        /// Device link used by every hardware stage. The constructor does not create it, so Hmd
        /// must be assigned before ImportarViaSerie runs, because stage 0 reads hmd.IsConnected.
        /// </summary>
        HelperModBus hmd;

        public HelperModBus Hmd { get => hmd; set => hmd = value; }
        /// <summary>
        /// Number of buffered audit records at which stage 8 writes a batch to the local database
        /// before it reads on.
        /// </summary>
        int tamanoMaximoBufferAuditorias = 50;
        #endregion

        #region Constructor
        /// <summary>
        /// Takes the resource manager from the given MDI form and creates empty buffers and the
        /// three data adapters; the device link is supplied later through Hmd.
        /// </summary>
        public Importacion(FormularioMDI form)
        {
            #region Inicializaciones
            this.form = form;
            // Turns off, for the whole process, the Windows Forms check that throws when a control
            // is accessed from a thread other than the one that created it.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            _resourceManager = form.Res_man;
            _bufferAuditorias = new List<Auditoria>();
            _bufferAuditoriaCampos = new List<AuditoriaCampos>();
            _bufferAuditoriaEjes = new List<AuditoriaEjes>();
            _auditoriasAdapter = new LogicaAuditorias();
            _auditoriasAdapterCampos = new LogicaAuditoriasCampos();
            _auditoriasAdapterEjes = new LogicaAuditoriasEjes();
            #endregion
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Loops over the stages until the worker has a cancellation pending, then saves the
        /// buffers and returns true. It returns false as soon as a stage throws or a save fails.
        /// Each pass runs one stage, recomputes progress and reports it with args. Stage 99 is the
        /// shared failure path for the device stages.
        /// </summary>
        public bool ImportarViaSerie(BackgroundWorker worker, HelperDescarga args, Equipo equipo)
        {
            // A new audit adapter for each run; the field and axis adapters made in the
            // constructor are reused.
            _auditoriasAdapter = new LogicaAuditorias();
            int etapa = 0;
            int ticketNroNuevoALeer = 0;
            // Ticket number at which this run started, fixed in stage 1; it serves only as the
            // base of the progress percentage.
            int ticketNroNuevoALeerViejo = 0;
            int ticketNroNuevoLimiteQueTengo = 0;
            // Last ticket number the device reports. It bounds the download and is read again in
            // stages 2 and 9.
            uint ticketUltimoIndicador = 0;
            // Index of the device file being read. It is derived by integer division of a ticket
            // number by 1000 in stages 2 and 8, and moved one file on by the SD-error retries.
            int sd_file_ind = 0;
            ushort[] ticketPacketIndicador = new ushort[HelperValvatro.TamanoPesadasRamEnWords];
            // Position, inside the current file, of the block to copy to RAM. Every file change
            // and every restart set it back to 6, and each step to the next ticket adds
            // HelperValvatro.LongBloqueConCRC.
            int offset_leido = 6;
            int ticketNroLeido = 0;
            bool archivoENSD = false;
            int reintentos_crcinvalido=0;
            int reintentos_archivonrosd=0;
            int reintentos_archivonrosd_pesada = 0;
            bool nuevo_ticket = false;
            int reintentos_crcinvalido_pesada = 0;
            int totalticketindi=1;
            int progreso = 0;
            bool conexion_abierta = false;
            do
            {
                switch (etapa)
                {
                    case 0:
                        try
                        {
                            // Stage 0: with no link the run goes straight to the reconnect loop in
                            // stage 99; otherwise it marks the state as downloading and moves to
                            // stage 1.
                            if (!hmd.IsConnected)
                            {
                                args.Estado = HelperDescarga.estados_carga.desconectado;
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (0) - equipo desconectado");
                                etapa = 99;
                            }
                            else
                            {

                                args.Estado = HelperDescarga.estados_carga.descargando;
                                etapa = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message);
                            return false;
                        }
                        break;
                    case 1:
                        #region Determinación del ticket a leer (ticketNroNuevoALeer)
                        // Stage 1 reads the next ticket number twice, one second apart, and leaves
                        // only when both reads agree. If they differ, etapa stays 1 and the loop
                        // repeats the pair. A failed read counts as 1 in either call.
                        try
                        {
                            //determino cual sera el ticket a leer
                            if (!HelperAuditoria.buscar_ultimoTicket_bdLocal(equipo, out ticketNroNuevoALeer))
                            {
                                // si no pude leer el ultimo ticket que lei, comienzo por el primero
                                ticketNroNuevoALeer = 1;
                                ticketNroNuevoALeerViejo = 1;
                            }
                            Thread.Sleep(1000);
                            if (!HelperAuditoria.buscar_ultimoTicket_bdLocal(equipo, out ticketNroNuevoLimiteQueTengo))
                            {
                                // si no pude leer el ultimo ticket que lei, comienzo por el primero
                                ticketNroNuevoLimiteQueTengo = 1;
                            }
                            // Agreeing reads also fix the progress base: if both reads give 120,
                            // copiados is later measured from 120.
                            if (ticketNroNuevoALeer == ticketNroNuevoLimiteQueTengo)
                            {
                                ticketNroNuevoALeerViejo = ticketNroNuevoALeer;

                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (1) - ticketALeer = " + ticketNroNuevoALeer.ToString());
                                etapa = 2;

                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(e.Message);

                            return false;
                        }
                        #endregion
                        break;

                    case 2:
                        #region Lectura del ultimo ticket
                        try
                        {

                            // Stage 2 asks the device for its last ticket number; a failed read
                            // goes to the reconnect stage.
                            if (!hmd.buscar_ultimoTicket_indicador(ref ticketUltimoIndicador, equipo.Esclavo))
                            {

                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (2) - no se pudo leer ultimoTicket_indicador");
                                etapa = 99;
                            }
                            else
                            {
                                // Nothing new on the device yet: report completion, wait 30 s and
                                // leave etapa at 2, so the device is asked again on the next pass.
                                if (ticketUltimoIndicador < ticketNroNuevoALeer)
                                {
                                    args.Estado = HelperDescarga.estados_carga.descargaCompleta;
                                    worker.ReportProgress(0, args);
                                    Thread.Sleep(30000);
                                }
                                else
                                {
                                    // Integer division maps a ticket to its file index: ticket
                                    // 2345 gives file 2, and ticket 999 gives file 0.
                                    sd_file_ind = ticketNroNuevoALeer / 1000;
                                    etapa = 3;
                                }

                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (2) - ultimoTicket_indicador = " + ticketUltimoIndicador.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(e.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 3:
                        #region enviar_ruta_indicador
                        try
                        {
                            // Stage 3 sends the file index to the device; stage 4 follows only
                            // when the device accepts it.
                            if (!hmd.enviar_ruta_indicador(sd_file_ind, equipo))
                            {
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (3) - ruta no enviada");
                                etapa = 99;
                            }
                            else
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (3) - ruta enviada");
                                etapa = 4;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 4:
                        #region pedidoDeCopiaARam_ticket_indicador  esperoCopiaARam_ticket_indicador  leerDeRam_ticket_indicador
                        try
                        {
                            // Stage 4 copies the block at offset_leido to RAM and reads it, mainly
                            // to learn which ticket it holds; stage 5 uses that number to jump
                            // toward the wanted ticket.
                            if (!hmd.pedidoDeCopiaARam_ticket_indicador(equipo.Esclavo, offset_leido))
                            {
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - no se pudo escribir pedidoDeCopiaARam");
                                etapa = 99;
                                break;
                            }
                            else
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - pedido de copia a RAM enviado (offset = " + offset_leido.ToString() + ")");
                                // When the copy is not confirmed and archivoENSD is set, the file
                                // is sent again from stage 3, 3 s later. On the tenth failure the
                                // next file index is tried from offset 6 and the count starts
                                // over; any other failure goes to stage 99.
                                if (!hmd.esperoCopiaARam_ticket_indicador(equipo.Esclavo, out archivoENSD))
                                {
                                    if (archivoENSD)
                                    {
                                        reintentos_archivonrosd++;
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - error en la lectura del archivoNro en SD (reintento = " + reintentos_archivonrosd.ToString() + " de 10)");
                                        Thread.Sleep(3000);
                                        if (reintentos_archivonrosd >= 10)
                                        {
                                            sd_file_ind = sd_file_ind + 1;
                                            offset_leido = 6;
                                            reintentos_archivonrosd = 0;
                                        }
                                        etapa = 3;
                                        break;
                                    }
                                    else
                                    {
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - no se pudo confirmar la copia de ticket a RAM");
                                        etapa = 99;
                                        break;
                                    }
                                }
                                else
                                {
                                    log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - copia a RAM exitosa");
                                    if (!hmd.leerDeRam_ticket_indicador(equipo.Esclavo, ref ticketPacketIndicador, ref ticketNroLeido))
                                    {
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - no se pudo leer ticket de RAM");
                                        etapa = 99;
                                        break;
                                    }
                                    else
                                    {
                                        log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - lectura de RAM exitosa");
                                        // A confirmed copy and read clears the SD retry count, so
                                        // later errors get a full 10 tries again.
                                        reintentos_archivonrosd = 0;
                                        etapa = 5;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 5:
                        #region test_CRC
                        // Stage 5 turns the word packet into bytes and checks the CRC over the
                        // first HelperValvatro.LongBloqueSinCRC bytes.
                        if (HelperModBus.CompararCRC(HelperConvert.SplitBytes(ticketPacketIndicador), 0, HelperValvatro.LongBloqueSinCRC))
                        {
                            //si la pesada leida es anterior a la que necesito, desde aca hago las cuentas del offset
                            if (ticketNroLeido < ticketNroNuevoALeer)
                            {
                                // Moves the offset by one LongBloqueConCRC per ticket of
                                // difference: reading ticket 2000 at offset 6 while wanting 2003
                                // gives 6 + 3 × LongBloqueConCRC. If the read ticket is not older,
                                // the offset stays and stage 7 decides what to do.
                                offset_leido = offset_leido + ((ticketNroNuevoALeer - ticketNroLeido) * HelperValvatro.LongBloqueConCRC);
                            }
                            log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (5) - primerticketLeido= " + ticketNroLeido.ToString() + " /// ticketALeer= " + ticketNroNuevoALeer.ToString());
                            reintentos_crcinvalido = 0;
                            etapa = 6;
                        }
                        else
                        {
                            // A bad CRC reads the same block again from stage 4 after 3 s. After
                            // 10 failures the offset moves one block forward and counting starts
                            // over.
                            reintentos_crcinvalido++;
                            log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (5) - CRC invalido, vuelvo a pedir la pesada (reintento = " + reintentos_crcinvalido.ToString() + " de 10)");
                            Thread.Sleep(3000);
                            if (reintentos_crcinvalido >= 10)
                            {
                                offset_leido = offset_leido + HelperValvatro.LongBloqueConCRC;
                                reintentos_crcinvalido = 0;
                            }
                            etapa = 4;
                        }
                        #endregion
                        break;

                    case 6:
                        #region pedidoDeCopiaARam_ticket_indicador  esperoCopiaARam_ticket_indicador  leerDeRam_ticket_indicador
                        try
                        {
                            // Stage 6 copies and reads the block at the current offset; this is
                            // the block that stage 7 decodes.
                            if (!hmd.pedidoDeCopiaARam_ticket_indicador(equipo.Esclavo, offset_leido))
                            {
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (6) - no se pudo escribir pedidoDeCopiaARam");
                                etapa = 99;
                                break;
                            }
                            else
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (6) - offset = " + offset_leido.ToString());
                                if (!hmd.esperoCopiaARam_ticket_indicador(equipo.Esclavo, out archivoENSD))
                                {
                                    // Here an SD error goes to stage 10, which resends the file
                                    // index and then returns to stage 8, not through stage 3 as in
                                    // stage 4. After 10 failures the next file index is used from
                                    // offset 6.
                                    if (archivoENSD)
                                    {
                                        reintentos_archivonrosd_pesada++;
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (4) - error en la lectura del archivoNro en SD (reintento = " + reintentos_archivonrosd_pesada.ToString() + " de 10)");
                                        Thread.Sleep(3000);
                                        if (reintentos_archivonrosd_pesada >= 10)
                                        {
                                            sd_file_ind = sd_file_ind + 1;
                                            offset_leido = 6;
                                            reintentos_archivonrosd_pesada = 0;
                                        }
                                        etapa = 10;
                                        break;
                                    }
                                    else
                                    {
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (6) - no se pudo confirmar la copia de ticket a RAM");
                                        etapa = 99;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (!hmd.leerDeRam_ticket_indicador(equipo.Esclavo, ref ticketPacketIndicador, ref ticketNroLeido))
                                    {
                                        log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (6) - no se pudo leer ticket de RAM");
                                        etapa = 99;
                                        break;
                                    }
                                    //si esta todo joya
                                    reintentos_archivonrosd_pesada = 0;
                                    etapa = 7;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 7:
                        #region Deco pesada
                        // Stage 7 compares the ticket number read from RAM with the wanted one. A
                        // greater number means tickets would be skipped, so the run restarts
                        // through stage 99. An equal number is stored, and a smaller one moves one
                        // block on and reads again in stage 6.
                        byte[] packetDecodificado = HelperConvert.SplitBytes(ticketPacketIndicador);
                        bool TestCRC = HelperModBus.CompararCRC(packetDecodificado, 0, HelperValvatro.LongBloqueSinCRC);
                        nuevo_ticket = false;
                        if (TestCRC)
                        {
                            if (ticketNroLeido > ticketNroNuevoALeer)// si la pesada leida es mayor a la que tenia
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - ticketLeido: " + ticketNroLeido.ToString() + " - ticketALeer: " + ticketNroNuevoALeer.ToString() + "  ->  se perderian: " + (ticketNroLeido - ticketNroNuevoALeer).ToString());
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - No admito perdida de tickets > Reinicio la descarga");
                                etapa = 99;
                                break;
                            }
                            else if (ticketNroLeido == ticketNroNuevoALeer)
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - TicketLeido: " + ticketNroLeido.ToString());
                                nuevo_ticket = true;
                            }
                            else if (ticketNroLeido < ticketNroNuevoALeer)
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - TicketLeido: " + ticketNroLeido.ToString() + " es < a ticketALeer: " + ticketNroNuevoALeer.ToString() + " -> pido proxima pesada");
                                nuevo_ticket = false;
                            }
                        }
                        else
                        {
                            // A bad CRC rereads the same offset in stage 6 after 3 s, counting up
                            // to 10 tries.
                            reintentos_crcinvalido_pesada++;
                            log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - CRC invalido, vuelvo a pedir la pesada ( Reintento: " + reintentos_crcinvalido_pesada.ToString() + " de 10 )");
                            Thread.Sleep(3000);
                            if (reintentos_crcinvalido_pesada >= 10)
                            {
                                // The ticket is lost: stage 8 goes on with the next one, in the next
                                // file or waiting for new tickets where it was the last.
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (7) - ticketALeer: " + ticketNroNuevoALeer.ToString() + " con CRC invalido  ->  se pierde: 1");
                                offset_leido = offset_leido + HelperValvatro.LongBloqueConCRC;
                                ticketNroNuevoALeer++;
                                reintentos_crcinvalido_pesada = 0;
                                etapa = 8;
                                break;
                            }
                            etapa = 6;
                            break;
                        }
                        if (nuevo_ticket)
                        {
                            // The decoded packet yields audit, field and axis rows for this
                            // device's serial number. Fields with a null or empty Codigo are
                            // dropped before buffering.
                            List<Auditoria> _bufferAuditoria = HelperAuditoria.ConvertirAuditoriasTicketDesdeBytes(packetDecodificado, equipo.Nro_Serie);
                            List<AuditoriaCampos> _bufferAuditoriaCampos_ind = HelperAuditoria.ConvertirCamposTicketDesdeBytes(packetDecodificado, equipo.Nro_Serie).Where(cam => (cam.Codigo != null) && (cam.Codigo != "")).ToList();
                            List<AuditoriaEjes> _bufferAuditoriaEjes_indi = HelperAuditoria.ConvertirEjesTicketDesdeBytes(packetDecodificado, equipo.Nro_Serie);
                            _bufferAuditorias.AddRange(_bufferAuditoria);
                            _bufferAuditoriaCampos.AddRange(_bufferAuditoriaCampos_ind);
                            _bufferAuditoriaEjes.AddRange(_bufferAuditoriaEjes_indi);
                            // The next wanted ticket follows the stored one, so the offset always
                            // advances exactly one block: storing ticket 2003 makes 2004 the
                            // wanted ticket and adds one LongBloqueConCRC.
                            ticketNroNuevoALeer = ticketNroLeido + 1;
                            offset_leido = offset_leido + (ticketNroNuevoALeer - ticketNroLeido) * HelperValvatro.LongBloqueConCRC;
                            reintentos_crcinvalido_pesada = 0;
                            etapa = 8;
                        }
                        else
                        {
                            // The block holds an older ticket: skip one block and read again in
                            // stage 6.
                            offset_leido = offset_leido + HelperValvatro.LongBloqueConCRC;
                            etapa = 6;
                        }
                        #endregion
                        break;

                    case 8:
                        #region Guardo las pesadas en bancho, segun tamano del bacho. Evaluo si termine, si no termine pido otra pesada.
                        // Stage 8 first writes a full batch. A failed save ends the run with
                        // false, and by then guardarBuffer_BDLocal has already emptied the
                        // buffers.
                        if (_bufferAuditorias.Count == tamanoMaximoBufferAuditorias)
                        {
                            if (!guardarBuffer_BDLocal(equipo))
                            {
                                return false;
                            }
                        }
                       
                        // Past the device's last ticket: report completion, save whatever is
                        // buffered, wait 30 s and poll the device in stage 9.
                        if (ticketNroNuevoALeer > ticketUltimoIndicador)// si no hay mas devuelvo resultado al formulario que llama
                        {
                            args.Estado = HelperDescarga.estados_carga.descargaCompleta;
                            worker.ReportProgress(00, args);
                            if (!guardarBuffer_BDLocal(equipo))//guardo lo que tengo en ram local
                            {
                                return false;
                            }
                            Thread.Sleep(30000);
                            etapa = 9;
                        }
                        else
                        {
                            args.Estado = HelperDescarga.estados_carga.descargando;
                            worker.ReportProgress(progreso, args);

                            // Crossing a thousand boundary selects the next file: wanting ticket
                            // 3000 while on file 2 sets file 3 and offset 6. Stage 10 then sends
                            // the new index before stage 8 runs again.
                            if ((ticketNroNuevoALeer / 1000) > sd_file_ind)
                            {
                                sd_file_ind = ticketNroNuevoALeer / 1000;
                                offset_leido = 6;//asigno el memo que corresponde al offset
                                etapa = 10;
                            }
                            else
                            {
                                etapa = 6;
                            }
                        }
                        #endregion
                        break;

                    case 9:
                        #region buscar_ultimoTicket_indicador
                        try
                        {

                            // Stage 9 polls the device's last ticket number while the download is
                            // caught up.
                            if (!hmd.buscar_ultimoTicket_indicador(ref ticketUltimoIndicador, equipo.Esclavo))
                            {
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (9) - no se pudo leer ultimoTicket_indicador");
                                etapa = 99;
                            }
                            else
                            {
                                // New tickets on the device send control back to stage 8, which
                                // goes on reading. Otherwise etapa stays 9 and the next poll comes
                                // after 30 s.
                                if (ticketNroNuevoALeer <= ticketUltimoIndicador)
                                {
                                    etapa = 8;
                                }
                                else
                                {
                                    Thread.Sleep(30000);
                                }

                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (9) - ultimoTicket_indicador = " + ticketUltimoIndicador.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(e.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 10:
                        #region enviar_ruta_indicador
                        try
                        {
                            // Stage 10 sends the file index chosen by stage 6 or 8; a failure goes
                            // to stage 99.
                            if (!hmd.enviar_ruta_indicador(sd_file_ind, equipo))
                            {
                                log.Error("equipo: " + equipo.Nro_Serie.ToString() + " # (10) - ruta no enviada");
                                etapa = 99;
                            }
                            else
                            {
                                log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (10) - ruta enviada");
                                // Returns to stage 8 rather than 6. With the file index now
                                // matching the wanted ticket, stage 8 goes on to stage 6.
                                etapa = 8;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex.Message);
                            return false;
                        }
                        #endregion
                        break;

                    case 99:
                        #region Reiniciar TODO desde 0

                        // Ticket numbers are left as they are. The buffer is saved before
                        // reconnecting, and stage 1 takes the next ticket from the local store
                        // again after stage 0.
                        offset_leido = 6;//establezco en 6 para todos los casos
                        reintentos_crcinvalido = 0;
                        reintentos_archivonrosd = 0;
                        reintentos_archivonrosd_pesada = 0;
                        reintentos_crcinvalido_pesada = 0;
                        // A failed save here ends the run with false, without trying to reconnect.
                        if (!guardarBuffer_BDLocal(equipo))//guardo lote actual
                        {
                            return false;
                        }
                        // Keeps closing and reopening the port, 30 s apart, until it opens or the
                        // download is cancelled.
                        while (!worker.CancellationPending)
                        {
                            log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (99) - - - - - - - - - - - - - - - - -");
                            args.Estado = HelperDescarga.estados_carga.desconectado;
                            worker.ReportProgress(0, args);
                            if (hmd.Closeconexion())
                            {
                                log.Info("# (99) - Nro. Serie: " + equipo.Nro_Serie.ToString() + " - Puerto/IP: " + equipo.Puerto + " - baudrate/Puerto: " + equipo.BaudRate.ToString() + " -> CERRADO");
                            }
                            Thread.Sleep(30000);
                            // Reopens the link with the device's own port, baud rate and serial
                            // number.
                            if (hmd.OpenConexion(equipo.Puerto, equipo.BaudRate, equipo.Nro_Serie))
                            {
                                log.Info("# (99) - Nro. Serie: " + equipo.Nro_Serie.ToString() + " - Puerto/IP: " + equipo.Puerto + " - baudrate/Puerto:" + equipo.BaudRate.ToString() + " -> ABIERTO");
                                conexion_abierta = true;
                            }
                            Thread.Sleep(30000);
                            // Only a successful open leaves the wait loop and restarts at stage 0.
                            // If a cancellation arrives first, etapa stays 99 and the outer loop
                            // ends.
                            if (conexion_abierta)
                            {
                                etapa = 0;
                                conexion_abierta = false;
                                break;
                            }
                        }
                        #endregion
                        break;
                }

                //reviso si hay progreso de descarga
                if (etapa >= 6)
                {
                    // Progress counts tickets advanced since the run's start against the span up
                    // to the device's last ticket. For example, start 100, device last 300 and
                    // next 150 give 50 × 100 / 200 = 25. A zero span becomes 1, and the result is
                    // held to 0–100; stages below 6 report 0.
                    int copiados = ticketNroNuevoALeer - ticketNroNuevoALeerViejo;
                    totalticketindi = System.Convert.ToInt32(ticketUltimoIndicador) - ticketNroNuevoALeerViejo;
                    if (totalticketindi == 0) { totalticketindi = 1; }
                    progreso = (copiados * 100) / totalticketindi;
                    if (progreso > 100) { progreso = 100; }
                    if (progreso < 0) { progreso = 0; }
                }
                else
                {
                    progreso = 0;
                }
                // Reported after every stage, so the caller gets an update on each pass of the
                // loop, including waiting passes.
                worker.ReportProgress(progreso, args);
             
            } while (!worker.CancellationPending);

            // La cancelación salio afuera del do while.
            args.Estado = HelperDescarga.estados_carga.desconectado;
            // On cancellation the caller sees the disconnected state before the last save.
            worker.ReportProgress(0, args);
            log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (100) - cancelacion manual de descarga, equipo: " + equipo.Nombre);
            // The last batch is saved even on cancel; a failed save makes the method return false
            // instead of true.
            if (!guardarBuffer_BDLocal(equipo))//guardo lote actual
            {
                return false;
            }
            Thread.Sleep(3000);
            return true;
        }
        #endregion

        /// <summary>
        /// Writes the buffered audits, then the fields, then the axes, and empties all three
        /// buffers in finally, so a batch is dropped whether or not the save succeeds. With no
        /// audits nothing is written, and any buffered field or axis rows are discarded. Returns
        /// false when any write throws.
        /// </summary>
        private bool guardarBuffer_BDLocal(Equipo equipo)
        {
            // Holds the step in progress, so the error log says where a failure happened.
            string parte = "";
            try
            {
                if (_bufferAuditorias.Count > 0)
                {
                    parte = "cargando _bufferAuditoriaCampos... ";
                    // Keeps only the fields whose ticket has a buffered audit, matched by Ticket
                    // alone.
                    _bufferAuditoriaCampos = _bufferAuditoriaCampos.Where(cam => _bufferAuditorias.Any(aud => aud.Ticket == cam.Ticket)).ToList();
                    parte = "_bufferAuditoriaCampos sin errores. ";

                    parte = "cargando _bufferAuditoriaEjes... ";
                    _bufferAuditoriaEjes = _bufferAuditoriaEjes.Where(ej => _bufferAuditorias.Any(aud => aud.Ticket == ej.Ticket)).ToList();
                    parte = "_bufferAuditoriaEjes sin errores. ";

                    parte = "guardando _bufferAuditorias... ";
                    _auditoriasAdapter.GuardarAuditoria(_bufferAuditorias);
                    parte = "_bufferAuditorias guardado con exito. ";

                    parte = "guardando _bufferAuditoriaCampos... ";
                    // Fields are written only when some remain after filtering; audits and axes
                    // are written without that check.
                    if (_bufferAuditoriaCampos.Count > 0) { _auditoriasAdapterCampos.GuardarAuditoriaCampos(_bufferAuditoriaCampos); }
                    parte = "_bufferAuditoriaCampos guardado con exito. ";

                    parte = "guardando _bufferAuditoriaEjes... ";
                    _auditoriasAdapterEjes.GuardaAuditEjes(_bufferAuditoriaEjes);
                    parte = "_bufferAuditoriaEjes guardado con exito. ";

                    // Logs the ticket range as the first and last buffered audits, in the order
                    // they were added.
                    log.Info("equipo: " + equipo.Nro_Serie.ToString() + " # (98) - guardado de tickets: " + _bufferAuditorias[0].Ticket.ToString() + " a " + _bufferAuditorias[_bufferAuditorias.Count - 1].Ticket.ToString() + " en BD local");
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Error("guardarBuffer_BDLocal() - " + parte + " - Error: " + ex);
                return false;
            }
            finally
            {
                // Runs after success, failure or an exception alike, so the next batch always
                // starts empty.
                _bufferAuditorias = new List<Auditoria>();
                _bufferAuditoriaCampos = new List<AuditoriaCampos>();
                _bufferAuditoriaEjes = new List<AuditoriaEjes>();
            }
        }



    }
}
