/*
 * Runs a file-transfer exchange with a device over Modbus through the shared
 * ModBusValvatro.modbusValvatro object, passing SerialNumber with every call. Commands are written
 * as word blocks at register 132 with function 16. The device copies a file segment into transfer
 * memory at register 512, and polling the status block at 132 shows when it has finished and
 * whether it failed. The ticket path runs in this order: write the file path, request a segment,
 * wait for the copy, read the words back, and decode the ticket from their first four bytes. Reads
 * and writes move at most 125 words per request and retry a few times before returning false.
 */
using System;
using System.Linq;
using System.Threading;
using Lego.CapaEntidades;
using log4net;
using System.Reflection;

namespace Lego.CapaHelpers
{
    class HelperModBus
    {

        /// <summary>
        /// Passed to every ModBusValvatro call; OpenConexion and ComprobarNuevaRuta set it.
        /// </summary>
        private int serialNumber = 0;

        public int SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }


        public HelperModBus()
        {
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// These locks are static, so PideLecturaMB calls from all instances run one at a time.
        /// leerDeRam_ticket_indicador locks thisLock_ instead, so the two read paths do not block
        /// each other.
        /// </summary>
        private static object thisLock = new object();
        private static object thisLock_ = new object();


        public enum comandos_modbus
        {
            sin_comando,
            crear_archivo,
            borrar_archivo,
            agregar_a_archivo,
            escribir_en_archivo,
            leer_tamano,
            leer_archivo,
            listar_archivos
        }

        public enum respuestas_valvatro
        {
            respuesta_ok,
            respuesta_error
        }

        /// <summary>
        /// Returns every byte of the file. The ISO-8859-1 encoding given to the reader affects only
        /// character reads, not ReadBytes. A file longer than int.MaxValue bytes makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public static byte[] LeeArchivoCompleto(String nombre)
        {//ok
            System.IO.FileStream fs = new System.IO.FileStream(nombre, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader br = new System.IO.BinaryReader(fs, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            Int32 tamano = Convert.ToInt32(br.BaseStream.Length);
            byte[] newdata = br.ReadBytes(tamano);
            br.Close();
            fs.Close();
            return newdata;
        }



        /// <summary>
        /// Computes the CRC over LongitudSinCRC bytes from Index and compares it with the
        /// little-endian word stored at byte LongitudSinCRC. With Index 0 and a 599-byte block,
        /// bytes 0 to 596 are checked against bytes 597 and 598.
        /// </summary>
        public static bool CompararCRC(byte[] segmentoBytes, int Index, int LongitudSinCRC)
        {
            ushort crcCalculado = ModRTU_CRC(segmentoBytes, Index, LongitudSinCRC);
            ushort crcRecibido = System.BitConverter.ToUInt16(segmentoBytes, LongitudSinCRC);
            if (crcCalculado == crcRecibido)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Rewrites bytes in [from, to) in place, turning the ISO-8859-1 codes for Ç, ç, ñ and Ñ
        /// into the device's codes, and stops at the end of the array when to is past it. No output
        /// value equals a later input, so each byte changes at most once.
        /// </summary>
        public static void arrayPCtoValvatro(ref byte[] arr, int from, int to)
        {
            for (int i = from; i < to; i++)
            {
               if (i >= arr.Length)
                  break;
                if (arr[i] == 199) arr[i] = 128;//: Ç
                if (arr[i] == 231) arr[i] = 135;//: ç
                if (arr[i] == 241) arr[i] = 164;//: ñ
                if (arr[i] == 209) arr[i] = 165;//: Ñ
            }
        }

        /// <summary>
        /// Undoes arrayPCtoValvatro over [from, to), turning the device's four codes back into
        /// ISO-8859-1 bytes.
        /// </summary>
        public static void arrayOnixtoPC(ref byte[] arr, int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                if (i >= arr.Length)
                    break;
                if (arr[i] == 128) arr[i] = 199;//: Ç
                if (arr[i] == 135) arr[i] = 231;//: ç
                if (arr[i] == 164) arr[i] = 241;//: ñ
                if (arr[i] == 165) arr[i] = 209;//: Ñ
            }
        }

        /// <summary>
        /// Writes the three-word command block [5, 4, 0] at register 132. The device's answer is
        /// picked up later by polling, as pidoTamanoArchivo does.
        /// </summary>
        public Boolean PideTamano(short Slave)
        {//ok
            ushort[] b = new ushort[3];
            b[0] = 5;          // Comando: pedir tamaño
            b[1] = 4;
            b[2] = 0;
            return PideEscrituraMb(b, HelperValvatro.PosicModbusFileComando, Slave);
        }

        /// <summary>
        /// Writes in chunks of at most MaxTransferMb words, each to its own place from DirEscritura
        /// on, retrying each chunk up to 4 times.
        /// </summary>
        public Boolean PideEscrituraMb(ushort[] arr16, ushort DirEscritura, short Slave)
        {
            // This runs before the try, so an array longer than 32767 words throws out of the
            // method instead of returning false.
            short longi = Convert.ToInt16(arr16.Length);

            try
            {
                ushort longitudTransferir = 0;
                // The chunk count is the ceiling of longi / 125, so 300 words give chunks of 125,
                // 125 and 50. An empty array gives no chunks, and the method returns true without
                // sending anything.
                for (short i = 0; i < (longi + HelperValvatro.MaxTransferMb - 1) / HelperValvatro.MaxTransferMb; i++)
                {
                    if (i * HelperValvatro.MaxTransferMb + HelperValvatro.MaxTransferMb > longi)
                        longitudTransferir = Convert.ToUInt16(longi % HelperValvatro.MaxTransferMb);
                    else
                        longitudTransferir = Convert.ToUInt16(HelperValvatro.MaxTransferMb);
                    ushort[] parte = new ushort[longitudTransferir];
                    Array.Copy(arr16, i * HelperValvatro.MaxTransferMb, parte, 0, longitudTransferir);
                    ushort intentos=0;
                    // Each chunk goes to DirEscritura plus its word offset. The loop sends with
                    // intentos at 0, 1, 2 and 3, which gives four tries with no pause between
                    // them. A failure ends the whole write, and the chunks already sent stay
                    // written.
                    while (!ModBusValvatro.modbusValvatro.SendFc16((byte)Slave, Convert.ToUInt16(DirEscritura + i * HelperValvatro.MaxTransferMb), longitudTransferir, parte, SerialNumber))
                    {
                        if (intentos== 3)
                            return false;
                       intentos++;
                    }
                }


                return true;// OK
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes command 6 with the length and offset each split into low and high words; offset
        /// 70000 becomes 4464 and 1. It then polls CompruebaMbLibre up to 10 times, and each poll
        /// sleeps 200 ms and may retry its read. An idle device with result code 1 makes this fail.
        /// </summary>
        public bool pideLecturaSegmentoArchivo(int Slave, int largo, int offset)
        {
            ushort ComandoPedirArchivo = 6; //PedirLecturaSegmentoArchivo
            ushort largoBaja = Convert.ToUInt16(largo & 0xFFFF);
            ushort largoAlta = Convert.ToUInt16((largo >> 16) & 0xFFFF);
            ushort offsetBaja = Convert.ToUInt16(offset & 0xFFFF);
            ushort offsetAlta = Convert.ToUInt16((offset >> 16) & 0xFFFF);

            ushort[] buffer = new ushort[5];
            buffer[0] = ComandoPedirArchivo;
            buffer[1] = largoBaja;
            buffer[2] = largoAlta;
            buffer[3] = offsetBaja;
            buffer[4] = offsetAlta;
            ushort respuesta = 0;
            if (!PideEscrituraMb(buffer, HelperValvatro.PosicModbusFileComando, (short)Slave))
                return false;
            int intentos =0;
            while (!CompruebaMbLibre((short)Slave, ref respuesta))
            {
                intentos ++;
                if (intentos >= 10)
                {
                    log.Error("Se espera que el valvatro copie la pesada durante 40 * 200 ms. sin exito");
                    return false;
                }
            }
            if (respuesta == 1)//respuesta Error (archivo inexistente)
            {
                log.Error("Sale por error en respuestaMB.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Issues the size command and polls until the device is idle, at most 10 times. It then
        /// reads the 32-bit size at register 512.
        /// </summary>
        public bool pidoTamanoArchivo (ref int tamano,short Slave)
        {
            ushort respuesta = 0;
            if (!PideTamano(Slave))
                return false;
            int intentos = 0;
            while (!CompruebaMbLibre(Slave, ref respuesta))
            {
                // The tenth failed poll brings ++intentos to 10, so the device gets ten polls
                // before this gives up.
                if (++intentos >= 10)
                    return false;
            }
            if (respuesta == 1)//respuesta Error (archivo inexistente)
                    return false;
            if (!LeeTamano(ref tamano, HelperValvatro.PosicMemoriaTransferencia, Slave))
                return false;
            return true;
        }

        /// <summary>
        /// Reads LongitudTotal words starting at DireccionRamMBCero in 125-word chunks, trying each
        /// chunk up to 4 times. ArregloTotal must hold at least LongitudTotal words.
        /// </summary>
        public bool PideLecturaMB(ref ushort[] ArregloTotal, ushort DireccionRamMBCero, ushort LongitudTotal, short Slave)
        {//ok
            lock (thisLock)
            {
                int posic;
                // One 125-word buffer is reused for every chunk. Only its first longitudTransferir
                // words are copied out, so leftovers from an earlier, longer chunk never reach
                // ArregloTotal.
                ushort[] unaTransf = new ushort[HelperValvatro.MaxTransferMb];
                ushort i = 0;
                ushort longitudTransferir = 0;
                int intentos = 0;
                // Example: 300 words gives 3 cycles of 125, 125 and 50 words.
                int ciclos = (LongitudTotal + HelperValvatro.MaxTransferMb - 1) / HelperValvatro.MaxTransferMb;
                bool todoBien = false;
                while (i < ciclos)
                {
                    
                     posic = i * HelperValvatro.MaxTransferMb;
                     if (posic + HelperValvatro.MaxTransferMb <= LongitudTotal)
                         longitudTransferir = Convert.ToUInt16(HelperValvatro.MaxTransferMb);
                     else
                         longitudTransferir = Convert.ToUInt16(LongitudTotal % HelperValvatro.MaxTransferMb);

                    intentos = 0;
                   
                    do
                    {
                        ushort posicionRamMB = Convert.ToUInt16(DireccionRamMBCero + HelperValvatro.MaxTransferMb * i);
                        todoBien = ModBusValvatro.modbusValvatro.SendFc3(Convert.ToByte(Slave), posicionRamMB, longitudTransferir, ref unaTransf, SerialNumber);

                        intentos++;
                        // Each chunk gets four tries with no pause. A chunk that fails returns
                        // false, and ArregloTotal keeps only the chunks already read.
                        if (!todoBien && intentos == 4)
                            return false;
                    } while (!todoBien);

                    Array.Copy(unaTransf, 0, ArregloTotal, posic, longitudTransferir);

                    i++;
                }
                return true;// OK
            }
        }

        /// <summary>
        /// The serial number is stored before opening, so later calls pass it even if Open fails;
        /// any exception becomes false.
        /// </summary>
        public bool OpenConexion(String Puerto, int BaudRate, int serialNumber)
        {
            SerialNumber = serialNumber;
            try
            {
                return ModBusValvatro.modbusValvatro.Open(Puerto, BaudRate, serialNumber);
            }
            catch (Exception ex)
            {
                return false;

            }

        }

        /// <summary>
        /// Closes by the stored SerialNumber; any exception becomes false.
        /// </summary>
        public bool Closeconexion()
        {
            try
            {
                return ModBusValvatro.modbusValvatro.Close(SerialNumber);

            }
            catch (Exception ex)
            {
                return false;

            }

        }

        public bool IsConnected
        {
            get { return ModBusValvatro.modbusValvatro.connected(SerialNumber); }
        }


        /// <summary>
        /// Joins the two words low first: [600, 0] gives 600 and [0, 1] gives 65536. A high word of
        /// 0x8000 or more gives a negative int.
        /// </summary>
        private bool LeeTamano(ref int TamanoArchivo, ushort PosicionLecturaTamano, short Slave)
        {//ok
            ushort longi = 2;
            ushort[] size;
            size = new ushort[longi];


            if (!PideLecturaMB(ref size, PosicionLecturaTamano, longi, Slave))
                return false;
            TamanoArchivo = Convert.ToInt32((size[1]<<16) |size[0]);

            return true;
        }

        /// <summary>
        /// Sleeps 200 ms before each read of the 8-word status block at 132 and gives up after 4
        /// failed reads. It returns true only when word 0 and word 6 are both zero. After any
        /// successful read, word 7 is handed back through respuesta, whether the device is idle or
        /// busy.
        /// </summary>
        private bool CompruebaMbLibre(short Slave,ref ushort respuesta)
        {
            ushort respExec = 0;
            ushort longi = 8;
            ushort[] respuestaMb = new ushort[longi];
            int intentos = 0;
            do
            {
                Thread.Sleep(200);
                if (PideLecturaMB(ref respuestaMb, HelperValvatro.PosicModbusFileComando, longi, Slave))
                    break;
                else
                {
                    intentos++;
                    log.Error("Valvatro no copia pesada de SD a Ram.");
                }
            }
                while (intentos != 4);
            if (intentos == 4)
                return false;

            respExec = respuestaMb[0];
            ushort comandoEjecutado = respuestaMb[6];
            respuesta = respuestaMb[7];
            if ((comandoEjecutado == 0) && (respExec == 0)) // ya termino respuesta Ok
                return true;
           return false;

        }

        /// <summary>
        /// Packs the path two characters per word, low byte first, and writes it at PosicRuta.
        /// ruta16 is set even when the write fails.
        /// </summary>
        public bool IngresarRutaAValvatro(short esclavo, string ruta, out ushort [] ruta16)
        {
            ruta16 = HelperConvert.stringToArr16(ruta);
            return PideEscrituraMb(ruta16, HelperValvatro.PosicRuta, esclavo);//ok

        }

        /// <summary>
        /// Pads the file number and the device serial number with leading zeros to 8 digits, so 42
        /// becomes 00000042; longer numbers stay as they are. With 8-digit parts the path is 41
        /// characters, which pack into 21 words sent in one function-16 write. Each of the 5 tries
        /// waits 300 ms first.
        /// </summary>
        public bool enviar_ruta_indicador(int archivoNro_int, Equipo equipo)
        {
            String archivoNro_str = archivoNro_int.ToString();
            for (int i = (archivoNro_str.Count()); i < 8; i++)
                archivoNro_str = "0" + archivoNro_str;

            String EquiSN_str = equipo.Nro_Serie.ToString();
            for (int i = (EquiSN_str.Count()); i < 8; i++)
                EquiSN_str = "0" + EquiSN_str;

            String ruta = "0:/Selnobex/" + EquiSN_str + "/Pesadas/" + archivoNro_str + ".bin";
            log.Info("# (3) - ruta = " + ruta);

            bool todoBien = false;
            ushort [] ruta16=null;
            ushort intentos = 0;
            ruta16= HelperConvert.stringToArr16(ruta);
                    ushort EscrituraComando = System.Convert.ToUInt16(ruta16.Length);

            do
            {
              System.Threading.Thread.Sleep(300);
                 todoBien = ModBusValvatro.modbusValvatro.SendFc16(Convert.ToByte(equipo.Esclavo), HelperValvatro.PosicRuta, EscrituraComando, ruta16,SerialNumber);

                intentos++;
                if (!todoBien && intentos >= 5)
                  return false; // osea es "false" q copio bien
            } while (!todoBien);

            return true;
        }

        /// <summary>
        /// Modbus RTU CRC-16: starts at 0xFFFF and works each byte of buf[dir, dir+len) in bit by
        /// bit, lowest bit first.
        /// </summary>
        public static ushort ModRTU_CRC(Byte[] buf, int dir, int len)
        {
            ushort crc = 0xFFFF;

            for (int pos = dir; pos < (dir + len); pos++)
            {
                crc ^= (ushort)buf[pos];          // XOR byte into least sig. byte of crc  
                for (int i = 8; i != 0; i--)    // Loop over each bit  
                {
                    if ((crc & 0x0001) != 0)      // If the LSB is set  
                    {
                        crc >>= 1;                    // Shift right and XOR 0xA001  
                        crc ^= 0xA001;          //0xA001  
                    }
                    else                            // Else LSB is not set  
                        crc >>= 1;                    // Just shift right  
                }
            }
            // Note, this number has low and high bytes swapped, so use it accordingly (or swap bytes)  
            return (ushort)(((crc & 0xFF00) >> 8) | ((crc & 0xFF) << 8));
        }

        /// <summary>
        /// Reads the two words at register 10 through PideLecturaMB (four tries, no pause) and
        /// joins them low word first, so [5, 1] gives 65541.
        /// </summary>
        public bool LeeUltTicket(ref uint Ticket, short Slave)
        {
            ushort longi = 2;
            ushort[] TicketArr;
            TicketArr = new ushort[longi];
            if (!PideLecturaMB(ref TicketArr, HelperValvatro.PosicUltimoTicketMB, longi, Slave))
                return false;

            Ticket = HelperConvert.ShortToUInt(TicketArr);
            return true;
        }


        /// <summary>
        /// Reads the 2-word last-ticket counter at register 10, trying up to 5 times 300 ms apart.
        /// </summary>
        public bool buscar_ultimoTicket_indicador(ref uint ultimoTicket_indicador, short Slave)
        {
            ushort EscrituraComando = 2;
            ushort[] UltTicketArr;
            UltTicketArr = new ushort[EscrituraComando];
            bool todoBien = false;
            ushort intentos = 0;

            do
            {
                System.Threading.Thread.Sleep(300);
                todoBien = ModBusValvatro.modbusValvatro.SendFc3(Convert.ToByte(Slave), HelperValvatro.PosicUltimoTicketMB, EscrituraComando, ref UltTicketArr,SerialNumber);

                intentos++;
                if (!todoBien && intentos >= 5)
                    return false; // osea es "false" q copio bien
            } while (!todoBien);

            ultimoTicket_indicador = HelperConvert.ShortToUInt(UltTicketArr);
            return true;
        }


        /// <summary>
        /// The file number is the ticket number divided by 1000, so ticket 12345 maps to file 12.
        /// Only when that number is past ArchivoNro does the method move on: it resets Offset to 6
        /// bytes (LongCRC plus LongTicket) and writes the new path. It returns false both when no
        /// change is needed and when the path write fails.
        /// </summary>
        public bool ComprobarNuevaRuta(Equipo Equi, int ticketALeer, ref string ruta, ref int Offset, ref int ArchivoNro, ref ushort[] ruta16)
        {
            if ((ticketALeer / 1000) > ArchivoNro)
            {
                ArchivoNro = ticketALeer / 1000;
                Offset = HelperValvatro.LongCRC + HelperValvatro.LongTicket;
                ruta = HelperAuditoria.GeneraRuta(ArchivoNro, Equi);
               
                // This call and every later one on this instance use the device's own serial
                // number.
                SerialNumber = Equi.Nro_Serie;
                return IngresarRutaAValvatro(Equi.Esclavo, ruta, out ruta16);
            }
            return false;
        }


        /// <summary>
        /// Requests a 599-byte segment at Offset, then reads the 300 words at 512 even if the
        /// request failed. It decodes the ticket from the first four bytes as a little-endian int
        /// and returns false if either step failed. Auditoria16bits must hold at least 300 words.
        /// </summary>
        public bool GetTicketMBDirectoFromArchivo(short esclavo, ref ushort[] Auditoria16bits, int Offset, ref int TickLeido)
        {
            bool resp = true;


            if (!pideLecturaSegmentoArchivo(esclavo, HelperValvatro.LongBloqueConCRC, Offset))
            {
                resp = false;
            }
            if (!PideLecturaMB(ref Auditoria16bits, HelperValvatro.PosicMemoriaTransferencia, HelperValvatro.TamanoPesadasRamEnWords, esclavo))//lee lo que copio a memoria ram
            {
                resp = false;
            }
            byte[] datosBytes = HelperConvert.SplitBytes(Auditoria16bits);// convierte en arreglo de bytes => ok
            TickLeido = BitConverter.ToInt32(datosBytes, 0);
            log.Info(string.Format("Ticket leido: {0}", TickLeido));

            return resp;
        }



        /// <summary>
        /// Sends the same command-6 block as pideLecturaSegmentoArchivo, with the length fixed at
        /// 599 and a high length word of 0. It makes one write with up to 5 tries, 300 ms apart,
        /// and does not wait for the copy.
        /// </summary>
        public bool pedidoDeCopiaARam_ticket_indicador( short esclavo, int offset)
        {
            ushort ComandoPedirArchivo = 6; //PedirLecturaSegmentoArchivo

            ushort OffsetBaja = Convert.ToUInt16(offset & 0xFFFF);
            ushort OffsetAlta = Convert.ToUInt16((offset >> 16) & 0xFFFF);

            ushort[] buffer = new ushort[5];
            buffer[0] = ComandoPedirArchivo;
            buffer[1] = HelperValvatro.LongBloqueConCRC;
            buffer[2] = 0;
            buffer[3] = OffsetBaja;
            buffer[4] = OffsetAlta;

            bool todoBien = false;
            ushort intentos = 0;
            ushort longi = Convert.ToUInt16(buffer.Length);
            do
            {
                System.Threading.Thread.Sleep(300);
                todoBien = ModBusValvatro.modbusValvatro.SendFc16(Convert.ToByte(esclavo), HelperValvatro.PosicModbusFileComando, longi, buffer, SerialNumber);

                intentos++;
                if (!todoBien && intentos >= 5)
                    return false; // osea es "false" q copio bien
            } while (!todoBien);

            return true;
        }

        /// <summary>
        /// Polls the status block until it is idle, up to 5 tries. A nonzero result code while idle
        /// means a file error, reported through fileError.
        /// </summary>
        public bool esperoCopiaARam_ticket_indicador(short esclavo, out bool fileError)
        {
            fileError = false;
            ushort length = 8;
            ushort[] respuestaMb = new ushort[length];
            ushort respExec = 0;
            ushort ComandEjectuado = 0;
            bool todoBien = false;
            ushort intentos = 0;
            do
            {
                System.Threading.Thread.Sleep(300);
                todoBien = ModBusValvatro.modbusValvatro.SendFc3(Convert.ToByte(esclavo), HelperValvatro.PosicModbusFileComando, length, ref respuestaMb, SerialNumber); // Esperamos q copie archivo en ram
                if (todoBien)
                {
                    respExec = respuestaMb[0];
                    ushort comandoEjecutado = respuestaMb[6];
                    // Word 7 holds the result code. A nonzero code is treated as a file error only
                    // when the device is idle; a busy device counts as a failed try.
                    ComandEjectuado = respuestaMb[7];
                    if ((comandoEjecutado == 0) && (respExec == 0) )// ya termino respuesta Ok
                    {
                        if (ComandEjectuado != 0)
                        {
                            fileError = true;
                            return false;
                        }
                    }
                    else
                        todoBien = false;

                }
                intentos++;
                if (!todoBien && intentos >= 5)
                    return false; // osea es "false" q copio bien
            } while (!todoBien);

            return true;
        }

        /// <summary>
        /// Reads the 300 words at 512 under its own lock, sleeping 300 ms before each try and
        /// allowing 5 tries per chunk. It then decodes the ticket from the first four bytes.
        /// Auditoria16bits must hold at least 300 words.
        /// </summary>
        public bool leerDeRam_ticket_indicador(short esclavo, ref ushort[] Auditoria16bits, ref int ticketLeido)
        {
            byte[] datosBytes;
            lock (thisLock_)
            {
                int posic;
                ushort[] unaTransf = new ushort[HelperValvatro.MaxTransferMb];
                ushort i = 0;
                // 300 / 125 + 1 gives 3 cycles. The last one covers words 250 to 299, which is why
                // its length is 50.
                int ciclos = HelperValvatro.TamanoPesadasRamEnWords / HelperValvatro.MaxTransferMb + 1; ////ok
                ushort longitudTransferir = 0;
                int intentos=0;
                bool todoBien= false;

                while (i < ciclos)
                {
                 
                    posic = i * HelperValvatro.MaxTransferMb;
                    if (posic + HelperValvatro.MaxTransferMb <= HelperValvatro.TamanoPesadasRamEnWords)
                        longitudTransferir = Convert.ToUInt16(HelperValvatro.MaxTransferMb);
                    else
                        longitudTransferir = Convert.ToUInt16(50);
                  
                    intentos = 0;

                    do
                    {
                        System.Threading.Thread.Sleep(300);
                        ushort posicionRamMB = Convert.ToUInt16(HelperValvatro.PosicMemoriaTransferencia + HelperValvatro.MaxTransferMb * i);

                        todoBien = ModBusValvatro.modbusValvatro.SendFc3(Convert.ToByte(esclavo), posicionRamMB, longitudTransferir, ref unaTransf,SerialNumber);
                       
                        intentos++;
                        if (!todoBien && intentos == 5)
                        {
                            return false;
                        }
                    } while (!todoBien);

                 
                    Array.Copy(unaTransf, 0, Auditoria16bits, posic, longitudTransferir);

                    i++;


                }
            }
            datosBytes = HelperConvert.SplitBytes(Auditoria16bits);// convierte en arreglo de bytes => ok
            ticketLeido = BitConverter.ToInt32(datosBytes, 0);

            return true;// OK
        }

        /// <summary>
        /// Asks for the file size only when the device's last ticket has moved past the stored one.
        /// The stored value is updated before the request, so going from 10 to 12 stores 12 even if
        /// pidoTamanoArchivo then fails.
        /// </summary>
        bool ComprobarCambioTamanoArchivo(short esclavo, uint UltimoTicketEquipo, ref uint UltimoTicketEquipoAnterior, ref int TamanoArchivo)
	{
        bool todoBien = true;
		if (UltimoTicketEquipo > UltimoTicketEquipoAnterior)
		{
			UltimoTicketEquipoAnterior = UltimoTicketEquipo;
            if (!pidoTamanoArchivo(ref TamanoArchivo, esclavo))
                todoBien = false;
	    
        }
		return todoBien;
	}

    }
}
