/*
 * Turns fixed-layout binary audit records from a device into ticket, field and axle entities,
 * stores them through data-layer adapters, and exports stored tickets to an Excel sheet or a CSV
 * file. IngresarAuditoriaEnBytes handles one raw record. It runs the converters over the same byte
 * array, then saves axles (only when the count at offset 44 is nonzero), then tickets, then
 * fields. The next ticket to read is the last stored ticket plus one, and GeneraRuta builds the
 * path of a numbered file under the device's serial folder. The adapters and lists are static
 * fields that each method replaces with fresh instances rather than passing them between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using OfficeOpenXml;
using System.Drawing;
using System.Data.SqlTypes;
using System.Reflection;
using log4net;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// Static helper with no instance state. Every member works through the static fields below,
    /// which hold whatever the most recent call assigned.
    /// </summary>
    class HelperAuditoria
    {
    /// <summary>
    /// The logger is named after the declaring type, found by reflection, so log lines carry this
    /// class's full name.
    /// </summary>
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            /// <summary>
            /// Each method that uses this field assigns a new adapter before using it, so no method
            /// depends on an adapter left by another.
            /// </summary>
            static DatosAuditorias AuditoriaAdapter;
            static DatosAuditoriasCampos AuditoriasCamposAdapter;
            static List<AuditoriaEjes> ListaAuditoriaEjes;
            static List<AuditoriaCampos> ListaAuditoriaCampos;
            static List<Auditoria> ListaAuditoria;

        public enum estados_carga
        {
            no_sincronizado = 0,
            intento_conexion = 1,
            cargando = 2,
            oyendo = 3
        };

        // Funciones generales
        public static string GeneraRuta(int ArchivoNro, Equipo equipo)
        {
            // Count() is the LINQ extension over the string's characters, so it gives the digit
            // count, including a minus sign for negative numbers.
            string NroArchivo = ArchivoNro.ToString();
            int NroArchivoCantidad = NroArchivo.Count();
            string NroSerie = equipo.Nro_Serie.ToString();
            int NroSerieCantidad = NroSerie.Count();

            // Longer strings are kept whole, not cut to eight. Example: ArchivoNro 42 and
            // Nro_Serie 1234 give 0:/Selnobex/00001234/Pesadas/00000042.bin, and -5 becomes
            // 000000-5.
            while (NroArchivoCantidad < 8)  // formateo para agregar 0 y que los nombres del archivo queden correctos
            {
                NroArchivo = "0" + NroArchivo;
                NroArchivoCantidad++;
            }
            while (NroSerieCantidad < 8)  // formateo para agregar 0 y que los nombres del archivo queden correctos
            {
                NroSerie = "0" + NroSerie;
                NroSerieCantidad++;
            }

            return
             "0:/Selnobex/" + NroSerie + "/Pesadas/" + NroArchivo + ".bin";
        }

        // Bajar datos y guardarlos en BD
        public static bool BajarPrimerAuditoriaBD(Equipo Equi, out int ticketALeer)
        {
            // Finds the newest stored ticket for this serial. When one exists the out value is its
            // number plus one and the result is true. With none stored, reading starts at ticket 1
            // and the result is false.
            AuditoriaAdapter = new DatosAuditorias();
            Auditoria AuditVarios = AuditoriaAdapter.LeerUltima(Equi.Nro_Serie);
            if (AuditVarios != null)
            {
                ticketALeer = (AuditVarios.Ticket + 1);
                return true;
            }
            else
            {
                ticketALeer = 1;
                return false;
            }
        }

        public static bool buscar_ultimoTicket_bdLocal(Equipo equipo, out int ticketALeer)
        {
            // Same lookup and result as BajarPrimerAuditoriaBD: last stored ticket plus one and
            // true, or 1 and false when nothing is stored.
            AuditoriaAdapter = new DatosAuditorias();
            Auditoria AuditVarios = AuditoriaAdapter.LeerUltima(equipo.Nro_Serie);
            if (AuditVarios != null)
            {
                ticketALeer = (AuditVarios.Ticket + 1);
                return true;
            }
            else
            {
                ticketALeer = 1;
                return false;
            }
        }

        /// <summary>
        /// Returns false on any exception, which it logs; because the saves run one after
        /// another, a failure after the axle or ticket save can leave those rows stored without the
        /// field rows.
        /// </summary>
        public static bool IngresarAuditoriaEnBytes(Byte[] registro, int nroSerie)
        {
            // These lists are replaced on every call, and the method's own results travel in local
            // variables instead.
            ListaAuditoriaEjes = new List<AuditoriaEjes>();
            ListaAuditoriaCampos = new List<AuditoriaCampos>();
            ListaAuditoria = new List<Auditoria>();
            try
            {
                // Both converters read the same record. Each stamps its rows with the ticket
                // number from bytes 0 to 3, so tickets and fields link up by ticket and serial.
                List<Auditoria> DatosAGuardar = HelperAuditoria.ConvertirAuditoriasTicketDesdeBytes(registro, nroSerie);
                List<AuditoriaCampos> DatosCamposAGuardar = HelperAuditoria.ConvertirCamposTicketDesdeBytes(registro, nroSerie);
                // Offset 44 holds the axle count. When it is zero, no axle conversion or save
                // happens. A nonzero count with a function code other than 7 or 15 still saves an
                // empty axle list.
                if (BitConverter.ToInt32(registro, 44) != 0)
                {
                    List<AuditoriaEjes> DatosEjesAGuardar = HelperAuditoria.ConvertirEjesTicketDesdeBytes(registro, nroSerie);
                    DatosAuditoriasEjes AuditEjesAdapter = new DatosAuditoriasEjes();
                    AuditEjesAdapter.GuardaAuditEjes(DatosEjesAGuardar);
                }
                // The ticket row is saved before its field rows. An exception in either save jumps
                // to the catch and skips the later saves.
                AuditoriaAdapter = new DatosAuditorias();
                AuditoriaAdapter.GuardarAuditoria(DatosAGuardar);
                AuditoriasCamposAdapter = new DatosAuditoriasCampos();
                AuditoriasCamposAdapter.GuardarAuditoriaCampos(DatosCamposAGuardar);

                ListaAuditoria.Clear();
                ListaAuditoriaCampos.Clear();
                ListaAuditoriaEjes.Clear();
                return true;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace, and the caller sees
                // just false.
                log.Error(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Decodes 16 text fields of 31 bytes each, starting at offset 101. Field 16 starts at 101
        /// + 15 × 31 = 566 and ends at 596, so the record needs at least 597 bytes, or BlockCopy
        /// throws.
        /// </summary>
        public static List<AuditoriaCampos> ConvertirCamposTicketDesdeBytes(byte[] segmentoBytes, int nroSerie)
        {
            var item = new List<AuditoriaCampos>();

            char blanco = '\0';

            //Campos
            for (short i = 1; i <= 16; i++)
            {
                string cadena = "";
                byte[] BytesAux = new byte[31];
                // Only the 31-byte copy is handed by ref to HelperValvatro.ArrayOnixtoPC, so
                // segmentoBytes itself is not passed to it.
                Buffer.BlockCopy(segmentoBytes, 101 + ((i - 1) * 31), BytesAux, 0, 31);
                HelperValvatro.ArrayOnixtoPC(ref BytesAux, 0, 31);
                // Each byte becomes the char with the same code value. Decoding stops at the first
                // zero byte, so a leading zero gives an empty code and a field with no zero keeps
                // all 31 characters.
                foreach (byte b in BytesAux)
                {
                    char c = (char)b;
                    if (c.Equals(blanco))
                    {
                        break;
                    }
                    else
                    {
                        cadena = cadena + Convert.ToString(c);
                    }
                }
                // Exactly 16 rows are produced per record, numbered 1 to 16, including rows whose
                // code is empty.
                item.Add(new AuditoriaCampos
                {
                    Ticket = BitConverter.ToInt32(segmentoBytes, 0),
                    Nro_Serie = nroSerie,
                    Nro_Campo = i,
                    Codigo = cadena
                });
            }

            return item;
        }

        public static List<Auditoria> ConvertirAuditoriasTicketDesdeBytes(byte[] segmentoBytes, int nroSerie)
        {
            var item = new List<Auditoria>();                          

            // Byte 92 is a flag byte: bit 0x08 sets NetoEstado and bit 0x20 sets TaraManualEstado.
            // The other bits are ignored here.
            byte Registro = segmentoBytes[92];

            bool NetoEstado;
            if ((Registro & 0x08) == 0)
            {
                NetoEstado = false;
            }
            else
            {
                NetoEstado = true;
            }

            bool TaraManualEstado;
            if ((Registro & 0x20) == 0)
            {
                TaraManualEstado = false;
            }
            else
            {
                TaraManualEstado = true;
            }

            // Bytes 96 to 100 hold minute, hour, day, month and a two-digit year, each as a single
            // byte from 0 to 255.
            byte Minuto = segmentoBytes[96];
            byte Hora = segmentoBytes[97];
            byte Dia = segmentoBytes[98];
            byte Mes = segmentoBytes[99];
            byte Ano = segmentoBytes[100];
            DateTime FechaFinal;

            // Tema de corrupción de registros, cuando cualquiera de las variables de tiempo están corruptas.
            try
            {
                // The DateTime constructor throws on impossible values, such as month 0, month 13
                // or day 31 in April. The catch then logs the ticket and raw bytes at debug level
                // and stores 2000-01-01, so a damaged date does not stop the import.
                FechaFinal = new DateTime(2000 + Ano, Mes, Dia);   // Se le suma 2000, para que el año sea el actual
            }
            catch (Exception ex)
            {
                int ticket = BitConverter.ToInt32(segmentoBytes, 0);
                log.Debug("Falla en fecha, nro ticket: " + ticket.ToString() + ", fecha corrupta: " + Dia.ToString() + "/" + Mes.ToString() + "/" + Ano.ToString());
                FechaFinal = new DateTime(2000, 01, 01);
            }
                        
            // Out-of-range hours or minutes do not throw here; they carry over. Hour 10 with
            // minute 75 gives 11:15, and hour 25 gives a day plus one hour, which formats as 01
            // because only Hours and Minutes are printed.
            TimeSpan HoraFinal = new TimeSpan(Hora, Minuto, 00);
            string HoraFinalParseada = string.Format("{0:00}:{1:00}", HoraFinal.Hours, HoraFinal.Minutes);

            // Byte 94 is the number of decimal places for the integer weights. A raw 12345 with
            // puntoDecimal 2 becomes 123.45, and every scaled value is then rounded to three
            // decimals.
            int puntoDecimal = segmentoBytes[94];
            short Funcion = segmentoBytes[95];
            
            AuditoriasCamposAdapter = new DatosAuditoriasCampos();

            // Always returns a one-element list. Weights at offsets 4, 12 to 32 and 88 are scaled,
            // while counts at 8, 36 and 44 and the float average at 40 are stored as read.
            // BitConverter reads in the machine's byte order.
            item.Add(new Auditoria
            {
                Ticket = BitConverter.ToInt32(segmentoBytes, 0),
                Nro_Serie = nroSerie,
                PesoTotal = Math.Round((BitConverter.ToInt32(segmentoBytes, 4) / Math.Pow(10, puntoDecimal)), 3),
                CantidadTotal = BitConverter.ToInt32(segmentoBytes, 8),
                NetoPeso = Math.Round((BitConverter.ToInt32(segmentoBytes, 12) / Math.Pow(10, puntoDecimal)), 3),
                BrutoPeso = Math.Round((BitConverter.ToInt32(segmentoBytes, 16) / Math.Pow(10, puntoDecimal)), 3),
                TaraPeso = Math.Round((BitConverter.ToInt32(segmentoBytes, 20) / Math.Pow(10, puntoDecimal)), 3),
                NetoPesoUnidad = Math.Round((BitConverter.ToInt32(segmentoBytes, 24) / Math.Pow(10, puntoDecimal)), 3),
                BrutoPesoUnidad = Math.Round((BitConverter.ToInt32(segmentoBytes, 28) / Math.Pow(10, puntoDecimal)), 3),
                TaraPesoUnidad = Math.Round((BitConverter.ToInt32(segmentoBytes, 32) / Math.Pow(10, puntoDecimal)), 3),
                PesoPromedioPieza = BitConverter.ToSingle(segmentoBytes, 40),
                CantidadPiezas = BitConverter.ToInt32(segmentoBytes, 36),
                CantidadEjes = BitConverter.ToInt32(segmentoBytes, 44),
                PesoTotalEjes = Math.Round((BitConverter.ToInt32(segmentoBytes, 88) / Math.Pow(10, puntoDecimal)),3),
                Fecha = FechaFinal,
                Hora = HoraFinalParseada,
                NetoEstado = NetoEstado,
                TaraManualEstado = TaraManualEstado,
                Funcion = Funcion,
                PuntoDecimal = (short)puntoDecimal
            });
            
            
            return item;
        }

        public static List<AuditoriaEjes> ConvertirEjesTicketDesdeBytes(byte[] segmentoBytes, int nroSerie)
        {
            var item = new List<AuditoriaEjes>();

            // The function code at byte 95 decides the axle count. Code 7 takes the count from
            // offset 44, code 15 always uses 6, and any other code leaves 0, so the list is empty.
            short Funcion = segmentoBytes[95];
            int CantidadEjes = 0;

            switch (Funcion)
            {
                case 7:
                    CantidadEjes = BitConverter.ToInt32(segmentoBytes, 44);
                    break;
                case 15:
                    CantidadEjes = 6;
                    break;
            }

            int puntoDecimal = segmentoBytes[94];
            
            // Axle i is read from offset 48 + 4i. Ten axles fill offsets 48 to 87, just before the
            // axle total at 88. Each value is scaled by the same decimal count as the ticket
            // weights.
            for (int i = 0; i < CantidadEjes; i++)
            {
                item.Add(new AuditoriaEjes
                {
                    Ticket = BitConverter.ToInt32(segmentoBytes, 0),
                    Nro_Serie = nroSerie,
                    NumeroCampo = i + 1,
                    Valor = Math.Round((BitConverter.ToInt32(segmentoBytes, 48 + (i * 4)) / Math.Pow(10, puntoDecimal)),3)
                });
            }
            return item;
        }

        public static int CantidadRegistros(Equipo equipo)
        {
            // Counting is left to the data layer, which receives the whole Equipo rather than just
            // its serial.
            AuditoriaAdapter = new DatosAuditorias();
            return AuditoriaAdapter.CantidadTickets(equipo);
        }

        /// <summary>
        /// Writes stored tickets with their 16 field codes to a single-sheet workbook. It returns
        /// true when saved and false on any exception, without logging it.
        /// </summary>
        public static bool GuardaExcel(Equipo equipo, string NombreArchivo, BackgroundWorker bw, int? inicio, int? fin, DateTime? inicio_fecha, DateTime? fin_fecha, int tipo_filtro)
        {
            // Row 1 holds the headers, so data starts at row 2. Registro is the 1-based record
            // number used for progress messages.
            int row = 2;
            int Registro = 1;
            bool resultado = true;
            try
            {
                // The old file is deleted first, because ExcelPackage opens an existing file's
                // contents; the export therefore always starts from an empty workbook.
                if (File.Exists(NombreArchivo))
                {
                    File.Delete(NombreArchivo);
                }
                FileInfo file = new FileInfo(NombreArchivo);
                using (ExcelPackage package = new ExcelPackage(file))
                {
                    //Create the worksheet
                    ExcelWorksheet ws;
                    ws = package.Workbook.Worksheets.Add("Auditoría");

                    //Add the headers
                    using (ExcelRange range = ws.Cells[1, 1, 1, 26])
                    {
                        range.Style.Font.Bold = true;
                        range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        range.Style.Fill.BackgroundColor.SetColor(Color.DarkBlue);
                        range.Style.Font.Color.SetColor(Color.White);
                    }

                    ws.Calculate();

                    List<NombreCampos> nombreCampos = new List<NombreCampos>();
                    DatosNombreCampos NombreCamposAdapter = new DatosNombreCampos();
                    // Field names are configured per serial number and become the headers of
                    // columns 11 to 26.
                    nombreCampos = NombreCamposAdapter.LeeCamposBD(equipo.Nro_Serie);

                    ws.DefaultColWidth = 30;
                    AuditoriasCamposAdapter = new DatosAuditoriasCampos();

                    List<AuditoriasAExportar> ListadoExcel = new List<AuditoriasAExportar>();

                    // tipo_filtro 0 filters by ticket range and 1 by date range. Any other value
                    // reuses the ticket query with null bounds to export everything.
                    if (tipo_filtro == 0) //filtro por número de ticket.
                    {
                        ListadoExcel = AuditoriasCamposAdapter.AuditYCamposFiltroNroTicket(equipo.Nro_Serie, inicio, fin);
                    }
                    else if (tipo_filtro == 1) //filtra por fecha.
                    {
                        ListadoExcel = AuditoriasCamposAdapter.AuditYCamposFiltroFecha(equipo.Nro_Serie, inicio_fecha, fin_fecha);
                    }
                    else //sin filtro.
                    {
                        ListadoExcel = AuditoriasCamposAdapter.AuditYCamposFiltroNroTicket(equipo.Nro_Serie, null, null);
                    }

                    ws.Cells[1, 1].Value = "Ticket";
                    ws.Cells[1, 2].Value = "Fecha";
                    ws.Cells[1, 3].Value = "Hora";
                    ws.Cells[1, 4].Value = "Bruto";
                    ws.Cells[1, 5].Value = "Tara";
                    ws.Cells[1, 6].Value = "Neto";
                    ws.Cells[1, 7].Value = "Estado Neto";
                    ws.Cells[1, 8].Value = "Estado Tara Manual";
                    ws.Cells[1, 9].Value = "Peso Total";
                    ws.Cells[1, 10].Value = "Cantidad Total";
                    // Takes the first name configured for field 1. When none exists,
                    // FirstOrDefault yields null and the header cell stays blank. The lines below
                    // repeat this for fields 2 to 16.
                    ws.Cells[1, 11].Value = nombreCampos.Where(x => x.Nro_Campo == 1).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 12].Value = nombreCampos.Where(x => x.Nro_Campo == 2).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 13].Value = nombreCampos.Where(x => x.Nro_Campo == 3).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 14].Value = nombreCampos.Where(x => x.Nro_Campo == 4).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 15].Value = nombreCampos.Where(x => x.Nro_Campo == 5).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 16].Value = nombreCampos.Where(x => x.Nro_Campo == 6).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 17].Value = nombreCampos.Where(x => x.Nro_Campo == 7).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 18].Value = nombreCampos.Where(x => x.Nro_Campo == 8).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 19].Value = nombreCampos.Where(x => x.Nro_Campo == 9).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 20].Value = nombreCampos.Where(x => x.Nro_Campo == 10).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 21].Value = nombreCampos.Where(x => x.Nro_Campo == 11).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 22].Value = nombreCampos.Where(x => x.Nro_Campo == 12).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 23].Value = nombreCampos.Where(x => x.Nro_Campo == 13).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 24].Value = nombreCampos.Where(x => x.Nro_Campo == 14).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 25].Value = nombreCampos.Where(x => x.Nro_Campo == 15).Select(e => e.Nombre).FirstOrDefault();
                    ws.Cells[1, 26].Value = nombreCampos.Where(x => x.Nro_Campo == 16).Select(e => e.Nombre).FirstOrDefault();

                    foreach (var x in ListadoExcel)
                    {
                        // The record number, not a percentage, goes in as the progress value.
                        // ReportProgress throws InvalidOperationException when the worker does not
                        // report progress, which ends the export with false.
                        bw.ReportProgress(Registro, "Exportando registros: " + Registro + " de " + ListadoExcel.Count);
                        ws.Cells[row, 1].Value = x.Ticket;
                        // ToShortDateString follows the current culture, so the date text in the
                        // sheet depends on the machine's regional settings.
                        ws.Cells[row, 2].Value = x.Fecha.ToShortDateString(); //Fecha.
                        ws.Cells[row, 3].Value = x.Hora.ToString(); // Hora.
                        ws.Cells[row, 4].Value = x.BrutoPeso; //Bruto.
                        ws.Cells[row, 5].Value = x.TaraPeso; //Tara.
                        ws.Cells[row, 6].Value = x.NetoPeso; //Neto.
                        ws.Cells[row, 7].Value = x.NetoEstado; //Estado Neto.
                        ws.Cells[row, 8].Value = x.TaraManualEstado; //Estado Tara Manual.
                        ws.Cells[row, 9].Value = x.PesoTotal; //Peso Total.
                        ws.Cells[row, 10].Value = x.CantidadTotal; //Cantidad Total.
                        ws.Cells[row, 11].Value = x.Campo1; //1
                        ws.Cells[row, 12].Value = x.Campo2; //2
                        ws.Cells[row, 13].Value = x.Campo3; //3
                        ws.Cells[row, 14].Value = x.Campo4; //4
                        ws.Cells[row, 15].Value = x.Campo5; //5
                        ws.Cells[row, 16].Value = x.Campo6; //6
                        ws.Cells[row, 17].Value = x.Campo7; //7
                        ws.Cells[row, 18].Value = x.Campo8; //8
                        ws.Cells[row, 19].Value = x.Campo9; //9
                        ws.Cells[row, 20].Value = x.Campo10; //10
                        ws.Cells[row, 21].Value = x.Campo11; //11
                        ws.Cells[row, 22].Value = x.Campo12; //12
                        ws.Cells[row, 23].Value = x.Campo13; //13
                        ws.Cells[row, 24].Value = x.Campo14; //14
                        ws.Cells[row, 25].Value = x.Campo15; //15
                        ws.Cells[row, 26].Value = x.Campo16; //16
                        row++;
                        Registro++;

                    }
                    package.SaveAs(file);
                    row = 2;
                }
            }
            catch (Exception)
            {
                // Any failure lands here, including file locks, data-layer errors and a null
                // worker, and it is not logged.
                resultado = false;
            }
            return resultado;
        }

        /// <summary>
        /// Returns exactly two values, a starting ticket and the last ticket, for the given serial
        /// number. With no stored records both are 0.
        /// </summary>
        public static List<int> RangoTickets(int equipo)
        {
            List<int> RangoTickets = new List<int>();
            int UltimoTicket;
            AuditoriaAdapter = new DatosAuditorias();
            // LeerAuditoria is queried again on each use below. The last element is taken as the
            // highest ticket and the first as the lowest, so the order the data layer returns
            // decides both ends of the range.
            int CantidadRegistros = AuditoriaAdapter.LeerAuditoria(equipo).Count;
            if (AuditoriaAdapter.LeerAuditoria(equipo).Count != 0)
                UltimoTicket = AuditoriaAdapter.LeerAuditoria(equipo).LastOrDefault().Ticket;
            else
                UltimoTicket = 0;

            // With more than 100 stored records the range starts at the first stored ticket from
            // 100 below the last one on, so a gap in the numbering is passed over.
            if (CantidadRegistros > 100)
            {
                // Example: 250 stored records with last ticket 500 give a start of the smallest
                // stored ticket of at least 400. If 400 to 410 are missing, the start is 411.
                if (AuditoriaAdapter.LeerAuditoria(equipo).Count != 0)
                    RangoTickets.Add(AuditoriaAdapter.LeerAuditoria(equipo).Where(r => r.Ticket >= (UltimoTicket - 100)).Min(r => r.Ticket));
                else
                    RangoTickets.Add(UltimoTicket);
                RangoTickets.Add(UltimoTicket);
            }
            else
            {
                // With 100 or fewer records the range covers everything stored, from the first
                // record's ticket to the last.
                if (AuditoriaAdapter.LeerAuditoria(equipo).Count != 0)
                    RangoTickets.Add(AuditoriaAdapter.LeerAuditoria(equipo).FirstOrDefault().Ticket);
                else
                    RangoTickets.Add(UltimoTicket);
                RangoTickets.Add(UltimoTicket);
            }

            return RangoTickets;
        }

        public static void exportarAuditoriasxCSV(List<Auditoria> listado, char separador, string ruta)
        {
            // Each ticket becomes one row of 19 text values, and the column order here is the
            // column order of the file.
            string[,] valoresCSV = new string[listado.Count, 19];
            string header;

            for (int i = 0; i < listado.Count; i++)
            {
                valoresCSV[i, 0] = listado.ElementAt(i).Ticket.ToString();
                string ano = listado.ElementAt(i).Fecha.Year.ToString();
                string mes = listado.ElementAt(i).Fecha.Month.ToString();
                string dia = listado.ElementAt(i).Fecha.Day.ToString();
                // Day and month are not zero-padded: day 5 and month 3 give "5/3/" followed by the
                // year, whatever the separator argument is.
                valoresCSV[i, 1] = string.Format("{0}/{1}/{2}", dia, mes, ano);
                // The time is written as stored ("HH:mm").
                valoresCSV[i, 2] = listado.ElementAt(i).Hora;
                // Numbers are converted with the default ToString, so decimal separators follow
                // the current culture.
                valoresCSV[i, 3] = listado.ElementAt(i).BrutoPeso.ToString();
                valoresCSV[i, 4] = listado.ElementAt(i).TaraPeso.ToString();
                valoresCSV[i, 5] = listado.ElementAt(i).NetoPeso.ToString();
                valoresCSV[i, 6] = listado.ElementAt(i).NetoPesoUnidad.ToString();
                valoresCSV[i, 7] = listado.ElementAt(i).BrutoPesoUnidad.ToString();
                valoresCSV[i, 8] = listado.ElementAt(i).TaraPesoUnidad.ToString();
                valoresCSV[i, 9] = listado.ElementAt(i).PesoPromedioPieza.ToString();
                valoresCSV[i, 10] = listado.ElementAt(i).CantidadPiezas.ToString();
                valoresCSV[i, 11] = listado.ElementAt(i).CantidadEjes.ToString();
                valoresCSV[i, 12] = listado.ElementAt(i).PesoTotalEjes.ToString();
                valoresCSV[i, 13] = listado.ElementAt(i).NetoEstado.ToString();
                valoresCSV[i, 14] = listado.ElementAt(i).TaraManualEstado.ToString();
                valoresCSV[i, 15] = listado.ElementAt(i).PesoTotal.ToString();
                valoresCSV[i, 16] = listado.ElementAt(i).CantidadTotal.ToString();
                valoresCSV[i, 17] = listado.ElementAt(i).Funcion.ToString();
                valoresCSV[i, 18] = listado.ElementAt(i).PuntoDecimal.ToString();
            }

            // HelperCSV.CrearCSV receives the grid, its size and the separator, and returns the
            // single string that is written to the file.
            header = HelperCSV.CrearCSV(valoresCSV, separador, listado.Count, 19);

            // The file is deleted first because AppendText would otherwise add to old content.
            // After deleting, AppendText creates a fresh file.
            if (File.Exists(ruta))
            {
                File.Delete(ruta);
            }
            StreamWriter SW_CSV;
            SW_CSV = File.AppendText(ruta);
            SW_CSV.Write(header);
            // Close flushes the buffered text to disk. Without it the file could be left
            // incomplete.
            SW_CSV.Close();
        }


    }
}
