/*
 * Moves files to and from a Modbus slave by writing a path and a command number into fixed holding
 * registers, then polling until the device reports the command done. Each file operation writes
 * the packed path at register 144 first. It then writes any size and offset words to 133–136 and
 * any content to 512, and writes the command code to 132 last. EsperaMbLibre then polls registers
 * 132–139 until the command and status words are both zero, and passes back the device's reply
 * word. Downloads, size queries and listings read their result from 512, while uploads push
 * 1024-byte pieces. All register traffic goes through EscribirEnMemoriaMB and LeerEnMemoriaMB,
 * which split requests into blocks of at most 120 registers, retry each block, and use the serial
 * number stored by openmb.
 */
using System;
using System.Text;
using System.Threading;

namespace ArchivosModBus

{
    public class TransferenciaArchivosModbus
    {
        /// <summary>
        /// Set by openmb and passed to Close and to every SendFc3 and SendFc16 call.
        /// </summary>
        int serialNumber;
        /// <summary>
        /// Reply word that callers treat as failure; any other reply counts as success.
        /// LeeEnMemoriaMBUnBloque also returns this value when an FC3 read fails.
        /// </summary>
        private const int RESPUESTA_ERROR = 1;
        private const int BloqueLectura = 300;
        /// <summary>
        /// Largest number of registers moved in one Modbus request; longer transfers are split into
        /// blocks of this size.
        /// </summary>
        private const UInt16 MaxTransfer = 120;
        /// <summary>
        /// Start of the data area: upload content is written here, and file sizes, file segments
        /// and listings are read back from here.
        /// </summary>
        private const UInt16 PosicLecturaMb = 512;
        /// <summary>
        /// Command register; parameter words follow at 133–136. CompruebaMbLibre reads eight
        /// registers from here, so registers 138 and 139 land at indexes 6 and 7.
        /// </summary>
        private const UInt16 PosicComandoMb = 132;
        private const UInt16 PosicRespuestaMb = 138;
        /// <summary>
        /// Register where ingresarRuta writes the packed path before every file operation.
        /// </summary>
        private const UInt16 PosicRuta = 144;
        private const UInt16 PosicUltimoTicket = 10;
        /// <summary>
        /// Poll limit for EsperaMbLibre; at 200 ms between polls this is about 10 s of waiting.
        /// </summary>
        private const int EsperasMbLibre = 50;

        /// <summary>
        /// Stores the serial number for later reads, writes and closemb before opening the port.
        /// </summary>
        public bool openmb(string portName, int baudRate,int serialNumber)
        {
            this.serialNumber = serialNumber;
            return ModBusValvatro.modbusValvatro.Open(portName, baudRate, serialNumber);
        }
        public bool closemb()
        {
            return ModBusValvatro.modbusValvatro.Close(serialNumber);
        }
        /// <summary>
        /// Issues command 8 and returns as soon as the command register is written; unlike the file
        /// operations, it neither waits for the device nor checks its reply.
        /// </summary>
        public bool recargarCodigosValvatro(int Slave)
        {
            return cmd8_reiniciarCodigos((short)Slave);

        }
        /// <summary>
        /// Writes the path, issues command 2 and waits; returns true only when every step succeeds
        /// and the reply word is not RESPUESTA_ERROR.
        /// </summary>
        public bool borrarArchivo(string ruta, int Slave)
        {
            UInt16 respuesta = 0;
            if (ingresarRuta(ruta, (short)Slave))
            {
                if (cmd2_borrar_archivo((short)Slave))
                {
                    if (!EsperaMbLibre((short)Slave, ref respuesta))
                        return false;
                    if (respuesta == RESPUESTA_ERROR)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Returns the file contents, or a zero-length array when any step fails; an empty file
        /// also yields a zero-length array, so length alone does not tell the two apart.
        /// </summary>
        public byte[] descargarArchivo(string ruta, int Slave)
        {
            byte[] bufferfinal;
            // 5120 words hold 10240 bytes, exactly the largest segment requested per pass, so one
            // segment always fits.
            UInt16[] bufferRead = new UInt16[5 * 1024];

            int tamanoArchivo = 0;

            int posicionBuffer = 0;

            int tamanoACopiar = 0;

            UInt16 cantidadARevisar = 0;

            // The size is read as a signed 32-bit value; a high word of 0x8000 or more makes it
            // negative, and that is handled as a failure here.
            if (!ingresarRuta(ruta, (short)Slave) || !pidoTamanoArchivo(ref tamanoArchivo, (short)Slave) || tamanoArchivo < 0)
            {
                bufferfinal = new byte[0];
                return bufferfinal;
            }
            bufferfinal = new byte[tamanoArchivo];
            // Segments are at most 10240 bytes: a 25000-byte file is fetched as 10240, 10240 and
            // 4520 bytes.
            if (tamanoArchivo < 10 * 1024)
            {
                tamanoACopiar = tamanoArchivo;
            }
            else
            {
                tamanoACopiar = 10 * 1024;
            }

            while (posicionBuffer < tamanoArchivo)
            {

                // Command 6 asks for tamanoACopiar bytes at offset posicionBuffer;
                // pideLecturaSegmentoArchivo waits for the device before the data area is read
                // below.
                if (!pideLecturaSegmentoArchivo(Slave, tamanoACopiar, posicionBuffer))
                {
                    return new byte[0];
                }
                // Bytes are packed two per register, so an odd count rounds up: 4521 bytes need
                // 2261 registers, and the last high byte is not copied.
                if (tamanoACopiar % 2 == 0)
                {
                    cantidadARevisar = (UInt16)(tamanoACopiar / 2);
                }
                else
                {
                    cantidadARevisar = (UInt16)((tamanoACopiar / 2) + 1);
                }
                if (!LeerEnMemoriaMB(ref bufferRead, PosicLecturaMb, cantidadARevisar, (short)Slave))
                {
                    return new byte[0];
                }

                // SplitBytes converts the whole 5120-word buffer on every pass, but only the first
                // tamanoACopiar bytes are copied, so leftovers from a longer earlier segment are
                // ignored.
                Array.Copy(SplitBytes(bufferRead), 0, bufferfinal, posicionBuffer, tamanoACopiar);
                posicionBuffer += tamanoACopiar;

                if ((tamanoArchivo - posicionBuffer) < 10 * 1024)
                {
                    tamanoACopiar = tamanoArchivo - posicionBuffer;
                }
                else
                {
                    tamanoACopiar = 10 * 1024;
                }

            }
            return bufferfinal;

        }
        /// <summary>
        /// Returns the device's listing for the path, decoded as UTF-8; res separates a failure
        /// from an empty listing, since both return "".
        /// </summary>
        public string listarArchivo(string ruta, int Slave, ref bool res)
        {
            byte[] bufferfinal;
            UInt16[] bufferRead = new UInt16[5 * 1024];

            int tamanoArchivo = 0;

            int posicionBuffer = 0;

            int tamanoACopiar = 0;

            UInt16 cantidadARevisar = 0;
            UInt16 respuesta = 0;
            res = ingresarRuta(ruta, (short)Slave);
            if (!res)
            {
                return "";
            }
            res = cmd7_listar_archivo((short)Slave);
            if (!res)
            {
                return "";
            }
            // Waits for command 7 to finish before the listing size and text are read.
            res = EsperaMbLibre((short)Slave, ref respuesta);
            if (!res || respuesta == RESPUESTA_ERROR)
            {
                return "";
            }
            // The size comes from a single register, so a listing is at most 65535 bytes.
            res = pedirTamanoDeListaArchivos(Slave, ref tamanoArchivo);
            if (!res)
            {
                return "";
            }
            bufferfinal = new byte[tamanoArchivo];
            if (tamanoArchivo < 10 * 1024)
            {
                tamanoACopiar = tamanoArchivo;
            }
            else
            {
                tamanoACopiar = 10 * 1024;
            }

            // Each pass reads ceil(n/2) registers starting at 512 and appends n bytes to
            // bufferfinal.
            while (posicionBuffer < tamanoArchivo)
            {

                if (tamanoACopiar % 2 == 0)
                {
                    cantidadARevisar = (UInt16)(tamanoACopiar / 2);
                }
                else
                {
                    cantidadARevisar = (UInt16)((tamanoACopiar / 2) + 1);
                }
                if (!LeerEnMemoriaMB(ref bufferRead, PosicLecturaMb, cantidadARevisar, (short)Slave))
                {
                    res = false;
                    return "";
                }
                Array.Copy(SplitBytes(bufferRead), 0, bufferfinal, posicionBuffer, tamanoACopiar);
                posicionBuffer += tamanoACopiar;

                if ((tamanoArchivo - posicionBuffer) < 10 * 1024)
                {
                    tamanoACopiar = tamanoArchivo - posicionBuffer;
                }
                else
                {
                    tamanoACopiar = 10 * 1024;
                }

            }
            return Encoding.UTF8.GetString(bufferfinal);

        }

        /// <summary>
        /// Creates the file with command 1, then appends bufferOrigen with command 3 in pieces of
        /// at most 1024 bytes, waiting for each piece before sending the next. An empty array
        /// creates the file and returns true; a null array throws at Length.
        /// </summary>
        public bool subirArchivo(string ruta, int Slave, byte[] bufferOrigen)
        {
            byte[] buffer;
            UInt16[] buffer16;

            int tamanoArchivo = bufferOrigen.Length;

            int posicionBuffer = 0;

            int tamanoACopiar = 0;

            UInt16 respuesta = 0;
            if (!ingresarRuta(ruta, (short)Slave))
            {
                return false;
            }
            respuesta = 0;
            if (!cmd1_crear_archivo((short)Slave))
            {
                return false;
            }
            if (!EsperaMbLibre((short)Slave, ref respuesta))
                return false;
            if (respuesta == RESPUESTA_ERROR)
            {
                return false;
            }

            // 2500 bytes are sent as pieces of 1024, 1024 and 452.
            if (tamanoArchivo < 1024)
            {
                tamanoACopiar = tamanoArchivo;
            }
            else
            {
                tamanoACopiar = 1024;
            }

            while (posicionBuffer < tamanoArchivo)
            {
                buffer = new byte[tamanoACopiar];
                Array.Copy(bufferOrigen, posicionBuffer, buffer, 0, tamanoACopiar);
                // Packs the piece low byte first; an odd-length final piece gets a zero high byte
                // in its last register, while the size parameter still carries the true byte
                // count.
                buffer16 = arrBytesToArr16(buffer);

                respuesta = 0;
                // A 1024-byte piece is 512 registers, which EscribirEnMemoriaMB sends as four
                // blocks of 120 and one of 32.
                if (!cmd3_agregar_a_archivo((short)Slave, tamanoACopiar, buffer16))
                {
                    return false;
                }
                if (!EsperaMbLibre((short)Slave, ref respuesta))
                    return false;
                if (respuesta == RESPUESTA_ERROR)
                {
                    return false;
                }
                posicionBuffer += tamanoACopiar;

                if ((tamanoArchivo - posicionBuffer) < 1024)
                {
                    tamanoACopiar = tamanoArchivo - posicionBuffer;
                }
                else
                {
                    tamanoACopiar = 1024;
                }

            }
            return true;
        }


        //aqui comienza el protocolo de archivos

        private bool cmd1_crear_archivo(short slave)
        {
            return ingresar_comando(slave, 1, null, null, null, null, null);
        }

        private bool cmd2_borrar_archivo(short slave)
        {
            return ingresar_comando(slave, 2, null, null, null, null, null);
        }

        private bool cmd3_agregar_a_archivo(short slave, int tamano, UInt16[] contenido)
        {
            // The byte count goes out as low and high words into registers 133 and 134; 1024
            // becomes 1024 and 0.
            short[] tamanoref = new short[2];
            tamanoref[0] = (short)tamano;
            tamanoref[1] = (short)(tamano >> 16);

            return ingresar_comando(slave, 3, tamanoref[0], tamanoref[1], null, null, contenido);


        }

        private bool cmd4_escribir_en_archivo(short slave, int tamano, int offset, UInt16[] contenido)
        {
            // Size and offset are each split into low and high words, filling registers 133–136,
            // with the content written at 512.
            short[] tamanoref = new short[2];
            tamanoref[0] = (short)tamano;
            tamanoref[1] = (short)(tamano >> 16);
            short[] offsetref = new short[2];
            offsetref[0] = (short)offset;
            offsetref[1] = (short)(offset >> 16);

            return ingresar_comando(slave, 4, tamanoref[0], tamanoref[1], offsetref[0], offsetref[1], contenido);


        }

        private bool cmd5_leer_tamano(short slave)
        {
            return ingresar_comando(slave, 5, null, null, null, null, null);


        }

        private bool cmd6_leer_archivo(short slave, int tamano, int offset)
        {
            // A 4520-byte read at offset 20480 sends 4520, 0, 20480, 0 to registers 133–136.
            short[] tamanoref = new short[2];
            tamanoref[0] = (short)tamano;
            tamanoref[1] = (short)(tamano >> 16);
            short[] offsetref = new short[2];
            offsetref[0] = (short)offset;
            offsetref[1] = (short)(offset >> 16);

            return ingresar_comando(slave, 6, tamanoref[0], tamanoref[1], offsetref[0], offsetref[1], null);


        }
        private bool cmd7_listar_archivo(short slave)
        {
            return ingresar_comando(slave, 7, null, null, null, null, null);
        }

        private bool cmd8_reiniciarCodigos(short slave)
        {
            return ingresar_comando(slave, 8, null, null, null, null, null);
        }


        /// <summary>
        /// Each supplied parameter is written to its own register, 133 to 136 in order, then the
        /// content to 512, and the command number to 132 last. A failed write returns false before
        /// the command register is touched, so no command number is written with partial inputs.
        /// </summary>
        private bool ingresar_comando(short slave, int nro_comando, Nullable<short> parametro0, Nullable<short> parametro1, Nullable<short> parametro2, Nullable<short> parametro3, UInt16[] contenido)
        {
            UInt16[] pTamano;

            if (parametro0.HasValue)
            {
                pTamano = shortToArray((UInt16)parametro0.Value);
                if (!EscribirEnMemoriaMB(pTamano, 133, slave))
                    return false;
            }

            if (parametro1.HasValue)
            {
                pTamano = shortToArray((UInt16)parametro1.Value);
                if (!EscribirEnMemoriaMB(pTamano, 134, slave))
                    return false;
            }

            if (parametro2.HasValue)
            {
                pTamano = shortToArray((UInt16)parametro2.Value);
                if (!EscribirEnMemoriaMB(pTamano, 135, slave))
                    return false;
            }

            if (parametro3.HasValue)
            {
                pTamano = shortToArray((UInt16)parametro3.Value);
                if (!EscribirEnMemoriaMB(pTamano, 136, slave))
                    return false;
            }

            if (contenido != null)
            {
                if (!EscribirEnMemoriaMB(contenido, PosicLecturaMb, slave))
                    return false;
            }
            // Written last, after every parameter and the content are in place.
            UInt16[] pComando = shortToArray((UInt16)nro_comando);
            if (!EscribirEnMemoriaMB(pComando, PosicComandoMb, slave))
                return false;
            return true;

        }

        //aqui termina el protocolo de archivos




        private byte[] SplitBytes(UInt16[] words)
        {
            // Each word yields its low byte, then its high byte, so 0x1234 becomes 0x34, 0x12; the
            // output is twice the input length.
            byte[] bytes = new byte[words.Length * 2];
            int i = 0;
            int j = 0;
            while (i < words.Length)
            {
                bytes[j] = Convert.ToByte(words[i] & 0XFF);
                bytes[j + 1] = Convert.ToByte((words[i] >> 8) & 0xFF);
                i++;
                j = j + 2;
            }
            return bytes;
        }


        private UInt16[] stringToArr16(string ruta)
        {
            // Packs two chars per register with the first in the low byte; an odd length gets a
            // zero pad, so "abc" gives two registers, the second with a zero high byte. An empty
            // path gives no registers, and a null path throws.
            int largoArreglos;

            if (ruta.Length % 2 == 0)
            {
                largoArreglos = ruta.Length / 2;
            }
            else
            {
                largoArreglos = (ruta.Length / 2) + 1;
            }
            char[] rutachar = new char[largoArreglos * 2];
            UInt16[] listaUshorts = new UInt16[largoArreglos];
            int i;
            for (i = 0; i < ruta.Length; i++)
            {
                rutachar[i] = ruta[i];
            }
            i = 0;
            int j = 0;
            while (i < largoArreglos)
            {
                listaUshorts[i] = (UInt16)(rutachar[j] + (rutachar[j + 1] << 8));
                i++;
                j = j + 2;
            }
            return listaUshorts;
        }

        private UInt16[] arrBytesToArr16(byte[] buff)
        {
            // Same low-byte-first packing as stringToArr16 and the inverse of SplitBytes; an odd
            // length gets a zero high byte in the last register.
            int largoArreglos;

            if (buff.Length % 2 == 0)
            {
                largoArreglos = buff.Length / 2;
            }
            else
            {
                largoArreglos = (buff.Length / 2) + 1;
            }
            byte[] bufferToCalc = new byte[largoArreglos * 2];
            UInt16[] listaUshorts = new UInt16[largoArreglos];
            int i;
            for (i = 0; i < buff.Length; i++)
            {
                bufferToCalc[i] = buff[i];
            }
            i = 0;
            int j = 0;
            while (i < largoArreglos)
            {
                listaUshorts[i] = (UInt16)(bufferToCalc[j] + (bufferToCalc[j + 1] << 8));
                i++;
                j = j + 2;
            }
            return listaUshorts;
        }

        private short[] IntToShort(int NumeroAConvertir)
        {
            // Splits an int into low and high 16-bit halves, the same layout the cmd methods build
            // inline.
            short[] arrayConvertior = new short[2];
            arrayConvertior[0] = (short)(NumeroAConvertir & 0XFFFF);
            arrayConvertior[1] = (short)((NumeroAConvertir >> 16) & 0XFFFF);
            return arrayConvertior;
        }

        private static UInt16[] shortToArray(UInt16 parametro)
        {
            // Wraps one value in a one-element array so a single register can go through
            // EscribirEnMemoriaMB.
            UInt16[] arreglo = new UInt16[1];

            arreglo[0] = parametro;
            return arreglo;

        }


        private bool ingresarRuta(string ruta, short slave)
        {
            // Writes the packed path at register 144; an empty path writes nothing and still
            // returns true.
            UInt16[] arrRuta = stringToArr16(ruta);
            return EscribirEnMemoriaMB(arrRuta, PosicRuta, slave);
        }

        private bool CompruebaMbLibre(short Slave, ref UInt16 respuesta)
        {
            // Reads registers 132–139 with up to four attempts, each itself retried by
            // LeerEnMemoriaMB. Returns true only when registers 132 and 138 are both zero, and
            // copies register 139 into respuesta whenever a read succeeds. A failed read and a
            // busy device both give false.
            UInt16 respExec = 0;
            UInt16 cantidadDatosRead = 8;

            UInt16[] bufferRead = new UInt16[cantidadDatosRead];
            int contador = 0;
            do
            {
                if (LeerEnMemoriaMB(ref bufferRead, PosicComandoMb, cantidadDatosRead, Slave))
                {
                    break;
                }
                else
                {
                    contador++;
                }
            } while (contador != 4);
            // All four attempts failed; respuesta is left unchanged.
            if (contador == 4)
            {
                return false;
            }

            respExec = bufferRead[0];
            UInt16 comandoEjecutado = bufferRead[6];
            respuesta = bufferRead[7];
            if ((comandoEjecutado == 0) && (respExec == 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Polls until the device has run the command, 200 ms apart and at most EsperasMbLibre
        /// times; false when it stays busy or stops answering.
        /// </summary>
        private bool EsperaMbLibre(short Slave, ref UInt16 respuesta)
        {
            // With EsperasMbLibre at 50, the loop sleeps up to 50 times, roughly 10 s, and runs
            // the check once more than that before returning false.
            for (int espera = 0; !CompruebaMbLibre(Slave, ref respuesta); espera++)
            {
                if (espera == EsperasMbLibre) return false;
                Thread.Sleep(200);
            }
            return true;
        }


        private Int16 LeeEnMemoriaMBUnBloque(ref UInt16[] ArregloLecturas, UInt16 Direccion, UInt16 Longitud, Int16 Slave)
        {
            // Returns 0 on success, 10 when more than MaxTransfer registers are requested, and
            // RESPUESTA_ERROR when the FC3 read fails; callers treat any non-zero code as a failed
            // attempt.
            if (!(Direccion <= 65535)) return 9;
            if (!(Longitud <= MaxTransfer)) return 10;
            if (!ModBusValvatro.modbusValvatro.SendFc3(Convert.ToByte(Slave), Direccion, Longitud, ref ArregloLecturas, serialNumber)) return RESPUESTA_ERROR;
            return 0;
        }

        private bool EscribirEnMemoriaMB(UInt16[] arr16, UInt16 DirEscritura, Int16 Slave)
        {


            // Writes arr16 from DirEscritura onward in FC16 blocks of up to 120 registers: 250
            // registers go as 120 at DirEscritura, 120 at +120 and 10 at +240. Blocks already sent
            // stay written if a later block fails. Any exception, such as Convert.ToInt16
            // overflowing past 32767 registers, returns false.
            Int16 TotalMuestras = Convert.ToInt16(arr16.Length);
            try
            {
                UInt16 TotalLeidas = 0;
                UInt16 MuestrasLeidas = 0;
                Int16 i = 0;
                Int16 NroBloques = Convert.ToInt16((TotalMuestras + MaxTransfer - 1) / MaxTransfer);
                UInt16 DirInterna = DirEscritura;
                while (i < NroBloques)
                {
                    if ((i * MaxTransfer + MaxTransfer) <= TotalMuestras)
                    {
                        MuestrasLeidas = MaxTransfer;
                    }
                    else
                    {
                        MuestrasLeidas = Convert.ToUInt16((TotalMuestras) % MaxTransfer);
                    }
                    UInt16[] arreglotemporal = new UInt16[MuestrasLeidas];
                    Array.Copy(arr16, TotalLeidas, arreglotemporal, 0, MuestrasLeidas);
                    Int16 contador = 0;
                    while (!ModBusValvatro.modbusValvatro.SendFc16((Byte)Slave, DirInterna, MuestrasLeidas, arreglotemporal, serialNumber))
                    {
                        // The fourth failed attempt on a block ends the whole write.
                        if (contador == 3) return false;
                        contador++;
                    }
                    i++;
                    DirInterna += MuestrasLeidas;
                    TotalLeidas += MuestrasLeidas;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }







        //funciones de uso propio:
        private bool LeeTamano(ref int TamanoArchivo, UInt16 PosicionLecturaTamano, Int16 Slave)
        {
            // Reads two registers with the low word first: 4000 and 1 give 65536 + 4000 = 69536.
            UInt16 TamanoTamano = 2;
            UInt16[] ArregloTemporal = new UInt16[TamanoTamano];
            if (!LeerEnMemoriaMB(ref ArregloTemporal, PosicionLecturaTamano, TamanoTamano, Slave)) return false;
            TamanoArchivo = (Convert.ToInt32((ArregloTemporal[1] << 16))) | (ArregloTemporal[0] & 0xFFFF);
            return true;
        }
        private bool PideTamano(Int16 Slave)
        {
            // Only issues command 5, without the wait and size read that pidoTamanoArchivo adds.
            return cmd5_leer_tamano(Slave);


        }
        //funciones para funciones directas del modbus
        private bool LeerEnMemoriaMB(ref UInt16[] ArregloBloque, UInt16 Direccion, UInt16 Longitud, Int16 Slave)
        {
            // Reads Longitud registers from Direccion into ArregloBloque in blocks of up to 120,
            // trying each block up to four times; ArregloBloque must have room for Longitud
            // entries. A 2261-register read takes 19 blocks: 18 of 120 and one of 101. Longitud
            // zero reads nothing and returns true.
            Int16 i;
            int PosLector;
            UInt16[] LectorMemoria = new UInt16[MaxTransfer];
            UInt16 j = 0;
            UInt16 LargoLectura = 0;
            int contador = 0;
            Int16 NroBloques = Convert.ToInt16((Longitud + MaxTransfer - 1) / MaxTransfer);
            for (j = 0; j < NroBloques; j++)
            {
                PosLector = j * MaxTransfer;
                if ((PosLector + MaxTransfer) <= Longitud)
                {
                    LargoLectura = MaxTransfer;
                }
                else
                {
                    LargoLectura = Convert.ToUInt16(Longitud % MaxTransfer);
                }
                contador = 0;
                do
                {
                    // Each block starts at Direccion + 120 * j; an address past 65535 makes
                    // Convert.ToUInt16 throw rather than return false.
                    UInt16 DirInterna = Convert.ToUInt16(Direccion + MaxTransfer * j);
                    i = LeeEnMemoriaMBUnBloque(ref LectorMemoria, DirInterna, LargoLectura, Slave);
                    contador++;
                    if (i != 0 && contador == 4)
                    {
                        return false;
                    }
                }
                while (i != 0);
                Array.Copy(LectorMemoria, 0, ArregloBloque, PosLector, LargoLectura);
            }
            return true;
        }

        private bool pedirTamanoDeListaArchivos(int Slave, ref int tamano)
        {
            // The listing length is a single 16-bit register at 140.
            UInt16[] tamanoDeLista = new UInt16[1];
            if (!LeerEnMemoriaMB(ref tamanoDeLista, 140, 1, (short)Slave))
            {
                return false;
            }
            tamano = tamanoDeLista[0];

            return true;
        }
        private bool pideLecturaSegmentoArchivo(int Slave, int largo, int offset)
        {
            // Issues command 6 and waits; true only when the device finished and its reply is not
            // RESPUESTA_ERROR, after which the segment's bytes sit at 512.
            UInt16 respuesta = 0;

            if (!cmd6_leer_archivo((short)Slave, largo, offset))
            {
                return false;
            }
            if (!EsperaMbLibre((short)Slave, ref respuesta))
                return false;
            if (respuesta == RESPUESTA_ERROR)
            {
                return false;
            }
            return true;
        }

        private bool pidoTamanoArchivo(ref int tamano, short Slave)
        {
            // Runs command 5 and waits, then reads the 32-bit size from the data area at 512, the
            // same registers later used for file content.
            UInt16 respuesta = 0;

            if (!cmd5_leer_tamano(Slave))
            {
                return false;
            }
            if (!EsperaMbLibre(Slave, ref respuesta))
                return false;
            if (respuesta == RESPUESTA_ERROR)
            {
                return false;
            }
            if (!LeeTamano(ref tamano, PosicLecturaMb, Slave))
            {
                return false;
            }
            return true;
        }
    }
}
