/*
 * Moves field names and PLU article records between the database entities and the fixed-layout
 * binary files a device reads, and also exchanges PLUs as CSV text. NOMCOD.BIN holds a 6-byte
 * header (4-byte count plus 2-byte CRC) followed by 33-byte name records. Each PLUnn.BIN file is a
 * flat run of 103-byte records. Every header and record ends in a ModRTU CRC over the bytes before
 * it, and HelperModBus supplies file reading, the CRC and the text byte conversion between device
 * and PC. Readers fill the database per device serial number; writers rebuild the files from
 * database lists and zero the PLU counters. The static fields Segmento, nuevoplu, cant and stream
 * are shared by every call.
 */
using Lego.CapaDatos;
using static Lego.CapaDatos.ContextClass;
using Lego.CapaEntidades;
using System;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace Lego.CapaHelpers
{
#pragma warning disable CS1591 // Comentarios XML que faltan
    class HelperPlu            // Comentarios XML que faltan
    {
        private static DatosNombreCampos NombreCamposAdapter;
        private static char ByteNulo = '\0';
        /// <summary>
        /// A text field holds at most 30 characters plus a terminating zero byte, because the
        /// writer truncates to 30 and the reader stops after 30.
        /// </summary>
        private const int LongCodigo = 31;
        private const int LongD1 = 31;
        private const int LongD2 = 31;
        private const int LongBytesBasura = 0;
        private const int LongPesadas = 4;
        private const int LongKilos = 4;
        /// <summary>
        /// EscribeArchivoPLU pads with empty files up to this count, so padding names run up to
        /// PLU15.
        /// </summary>
        private const int CantTotalCampos = 16;
        private const int LongCRC = 2;
        private const int PosicInicioCodigo = 0;
        private const int PosicInicioD1 = LongCodigo;
        private const int PosicInicioD2 = LongD1 + LongCodigo;   // 31+31
        private const int PosicInicioPesadas = LongD2 + LongD1 + LongCodigo;   // 31+31+31 = 93;
        private const int PosicInicioKilos = LongPesadas + LongD1 + LongD2 + LongCodigo;   // 31+31+31+4 = 97;
        /// <summary>
        /// Record layout: code at 0, description 1 at 31, description 2 at 62, weighings count at
        /// 93, kilos at 97, CRC at 101, 103 bytes in all.
        /// </summary>
        private const int LongRegistroSinCRC = LongKilos + LongPesadas + LongD1 + LongD2 + LongCodigo;      // 31+31+31+4+4 = 101;
        private const int LongRegistroConCRC = LongCRC + LongKilos + LongPesadas + LongD1 + LongD2 + LongCodigo;// 101+2 = 103    
        /// <summary>
        /// One buffer reused for every record LeeArchivoPLU reads; each BlockCopy overwrites it.
        /// </summary>
        private static byte[] Segmento = new byte[LongRegistroConCRC];
        private static ICollection<PLU> nuevoplu;
        private static int cant;
        /// <summary>
        /// EscribeArchivoPLU keeps one file open in this field across all records of a field
        /// number.
        /// </summary>
        private static FileStream stream;
        private static int TotalCodigosAExportar;

        /// <summary>
        /// Returns -1 when the file does not exist, 0 when a record fails its CRC or any exception
        /// occurs, and otherwise the count from the header. Existing names for the serial are
        /// deleted and saved before any record is checked, so that deletion stands even when a
        /// later record fails.
        /// </summary>
        public static int LeeArchivoNOMCOD(string nombre, int Num_Serie_Equipo, BackgroundWorker bw) //nombre del archivo a leer
        {
            char c;
            string s = "";
            int canReg;
            int Longitud = LongD1;
            // Each name record is 31 text bytes plus 2 CRC bytes, 33 in total.
            int totalRegistro = Longitud + LongCRC;

            try
            {
                if (!File.Exists(nombre))
                {
                    return (-1);
                }
                bw.ReportProgress(0, "Importando nombre de códigos");

                using (ValvatroEntities context = new ValvatroEntities())
                {
                    byte[] datos = HelperModBus.LeeArchivoCompleto(nombre);
                    byte[] cantArticulos = new byte[6];
                    System.Buffer.BlockCopy(datos, 0, cantArticulos, 0, 6);	//copiamos los 6 primeros bytes de la respuesta del modbus
                    // The header is a 4-byte record count followed by its 2-byte CRC. A bad header
                    // CRC gives a count of zero, so no names are read but the old names are still
                    // deleted.
                    if (!HelperModBus.CompararCRC(cantArticulos, 0, 4))
                    {
                        canReg = 0;
                    }
                    else
                    {
                        canReg = BitConverter.ToInt32(cantArticulos, 0);
                    }
                    //Borramos los registros de la tabla NOMCOD
                    context.nombrecampos.RemoveRange(context.nombrecampos.Where(nom => nom.Nro_Serie == Num_Serie_Equipo));
                    context.SaveChanges(); //guardamos


                    byte[] Datos = new byte[datos.Length - 6];
                    byte[] registro = new byte[totalRegistro];


                    int reg = ((datos.Length - 6) / totalRegistro);
                    System.Buffer.BlockCopy(datos, 6, Datos, 0, datos.Length - 6);

                    // The loop trusts the header count, not the file length. If the count exceeds
                    // the records present, BlockCopy throws and the catch returns 0. Record i
                    // starts at 33*(i-1) in Datos; for example, i=3 starts at 66, which is byte 72
                    // of the file.
                    for (int i = 1; i <= canReg; i++)
                    {
                        //Guardamos cada registro en un array formateado para pasar a la funcion.
                        System.Buffer.BlockCopy(Datos, totalRegistro * i - totalRegistro, registro, 0, totalRegistro);
                        // One bad record ends the whole import with 0.
                        if (!HelperModBus.CompararCRC(registro, 0, Longitud))
                        {
                            return (0);
                        }
                        HelperModBus.arrayOnixtoPC(ref registro, 0, LongD1); //pregunta si hay que transformarlo o no en base al primer dato de S.O
                        // Reads up to the first zero byte or all 31 bytes, and each byte becomes
                        // the char with the same code.
                        for (int j = 0; j < LongD1; j++)
                        {
                            c = (char)registro[j];
                            if (c.Equals(ByteNulo))
                            {
                                break;
                            }
                            s = s + Convert.ToString(c);
                        }
                        // CrearCampo stores the name through its own adapter, not through context.
                        // s is cleared afterwards so the next name starts empty.
                        NombreCamposAdapter = new DatosNombreCampos();
                        NombreCamposAdapter.CrearCampo(s, Num_Serie_Equipo);
                        s = "";
                    }
                    context.SaveChanges();
                }
                return canReg;
            }
            catch (Exception)
            {
                return 0;
            }
        }

#pragma warning disable RCS1213 // Quitar declaración de método no usado.
        /// <summary>
        /// Imports PLUnn.BIN files for device Equipo after sorting the names array in place.
        /// Returns false as soon as a file is missing or a save fails, and files saved before that
        /// stay. Records with a bad CRC are logged and skipped instead of stopping the import.
        /// </summary>
        public static bool LeeArchivoPLU(string[] nombre, int CantidadArchivos, int Equipo, BackgroundWorker bw)//array con nombres de los archivos a leer
        {
            int cantPesadas = 0;
            string codigo = "";
            string descripcion1 = "";
            string descripcion2 = "";
            Array.Sort(nombre, 0, nombre.Count());
            string s = "";
            char c;
            int cantD = 0;
            int CRCnoIgual = 0;
            short Campo = -1;
            try
            {

                for (int j = 0; j < nombre.Length; j++)
                {
                    if (!File.Exists(nombre[j]))
                    {
                        return false;
                    }

                    string nombreArchivo = nombre[j];
                    int largoNombre = nombreArchivo.Length;

                    byte[] FilePLU = HelperModBus.LeeArchivoCompleto(nombre[j]);
                    // Integer division drops trailing bytes that don't fill a record; for example,
                    // 310 bytes gives 3 records and 1 leftover byte.
                    cant = (FilePLU.Length / (LongRegistroConCRC)); //comparar el modulo de los registros con longitud asignada
                    // The field number is the two characters before the last four of the path:
                    // "PLU03.BIN" gives "03", stored below as Nro_Campo 4, which inverts the
                    // naming in EscribeArchivoPLU. Convert.ToInt16 throws on non-digits, so the
                    // import returns false.
                    Campo = Convert.ToInt16(nombreArchivo.Substring(largoNombre - 6, 2));
                    using (ValvatroEntities contextfor = new ValvatroEntities())
                    {
                        nuevoplu = new List<PLU>();
                        for (int i = 1; i <= cant; i++)
                        {
                            //Guardamos cada registro en un array formateado para pasar a la funcion.
                            System.Buffer.BlockCopy(FilePLU, (LongRegistroConCRC) * i - ((LongRegistroConCRC)), Segmento, 0, (LongRegistroConCRC));
                            if (!HelperModBus.CompararCRC(Segmento, 0, LongRegistroSinCRC))
                            {
                                CRCnoIgual += 1;
                                s = "";
                                // The raw bytes are appended as characters to fallaCRC.txt, a
                                // relative path resolved against the current working directory.
                                // The bound includes index 101, the first CRC byte.
                                for (int k = 0; k <= (LongRegistroSinCRC); k++)
                                {
                                    c = (char)Segmento[k];
                                    s = s + Convert.ToString(c);
                                }
                                StreamWriter sw = File.AppendText("fallaCRC.txt");
                                sw.WriteLine(s);
                                sw.Close();
                                s = "";
                            }
                            else
                            {
                                HelperModBus.arrayOnixtoPC(ref Segmento, 0, LongD1);
                                // Reads at most 30 characters, stopping early at a zero byte,
                                // which matches the 30-character truncation in EscribeArchivoPLU.
                                for (int k = 0; k < (LongD1 - 1); k++)
                                {
                                    c = (char)Segmento[k];
                                    if (c.Equals(ByteNulo))
                                    {
                                        break;
                                    }
                                    codigo = codigo + Convert.ToString(c);
                                }
                                // Description 1 is read the same way from bytes 31 to 60, and
                                // description 2 below from bytes 62 to 91.
                                HelperModBus.arrayOnixtoPC(ref Segmento, LongD1, PosicInicioD2);
                                for (int k = LongD1; k < (LongD1 + LongD2 - 1); k++)
                                {
                                    c = (char)Segmento[k];
                                    if (c.Equals(ByteNulo))
                                    {
                                        break;
                                    }
                                    descripcion1 = descripcion1 + Convert.ToString(c);
                                }
                                HelperModBus.arrayOnixtoPC(ref Segmento, PosicInicioD2, PosicInicioPesadas);
                                for (int k = PosicInicioD2; k < (PosicInicioD2 + LongD2 - 1); k++)
                                {
                                    c = (char)Segmento[k];
                                    if (c.Equals(ByteNulo))
                                    {
                                        break;
                                    }
                                    descripcion2 = descripcion2 + Convert.ToString(c);
                                }
                                // The counters are 4-byte integers in the machine's byte order,
                                // the same order BitConverter.GetBytes uses when writing them.
                                cantPesadas = BitConverter.ToInt32(Segmento, PosicInicioPesadas);
                                cantD = (BitConverter.ToInt32(Segmento, PosicInicioKilos));
                                Campo = Convert.ToInt16(nombreArchivo.Substring(largoNombre - 6, 2));
                                // Any exception here is swallowed, so that record is dropped
                                // without being logged.
                                try
                                {
                                    nuevoplu.Add(new PLU { Codigo = codigo, Nro_Campo = (Int16)(Campo + 1), Nro_Serie = Equipo, Descripcion1 = descripcion1, Descripcion2 = descripcion2, CantidadPesadas = cantPesadas, PesoTotal = Convert.ToInt32(cantD) });

                                }
                                catch (Exception)
                                {
                                }
                                // These accumulators live outside the loops and are appended to,
                                // so they must be emptied before the next record.
                                codigo = "";
                                descripcion1 = "";
                                descripcion2 = "";
                                cantPesadas = 0;
                                cantD = 0;
                            }
                        }
                        try
                        {
                            // Each file is saved in its own context. If one file's save fails, the
                            // import stops and reports it; files already saved stay in the
                            // database.
                            contextfor.plu.AddRange(nuevoplu);
                            contextfor.SaveChanges();
                            nuevoplu = new List<PLU>();
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }

                }
                return true;
            }


            catch (Exception)
            {
                return false;
            }
        }
#pragma warning restore RCS1213 // Quitar declaración de método no usado.

        /// <summary>
        /// Writes NOMCOD.BIN as a header plus one 33-byte record per enabled field. Direccion is
        /// joined directly, so it must end in a path separator, unlike EscribeArchivoPLU, which
        /// adds one. Returns false on a null name or any exception, and whatever was written so far
        /// stays on disk.
        /// </summary>
        public static bool EscribeArchivoNOMCOD(string Direccion, int Equipo, List<NombreCampos> CamposHabilitados)
        {
            try
            {
                int Cantidad = CamposHabilitados.Count;
                byte[] registro = new byte[2 + 4];
                System.Buffer.BlockCopy(BitConverter.GetBytes(Cantidad), 0, registro, 0, 4);
                // The CRC covers the 4 count bytes and is stored at bytes 4 and 5, which is what
                // LeeArchivoNOMCOD checks.
                System.Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(registro, 0, 4)), 0, registro, 4, 2);
                string Archivo = Direccion + @"NOMCOD.BIN";
                // FileMode.Create truncates an earlier file; each record then reopens it in Append
                // mode.
                stream = new FileStream(Archivo, FileMode.Create, FileAccess.Write);
                stream.Write(registro, 0, registro.Length);
                stream.Close();
                foreach (NombreCampos CadaCampo in CamposHabilitados)
                {
                    if (CadaCampo.Nombre == null)
                    {
                        return false;
                    }
                    byte[] Nombre = new byte[31 + LongCRC]; //LongD1
                    byte[] NameCampo = Encoding.GetEncoding("ISO-8859-1").GetBytes(CadaCampo.Nombre);
                    HelperModBus.arrayPCtoValvatro(ref NameCampo, 0, NameCampo.Length);
                    // Bytes after the name stay zero, which gives the terminator the reader stops
                    // at. A name encoding to more than 33 bytes makes BlockCopy throw, so the
                    // method returns false.
                    System.Buffer.BlockCopy(NameCampo, 0, Nombre, 0, NameCampo.Length);
                    // The CRC covers all 31 text bytes, zero padding included.
                    System.Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(Nombre, 0, 31)), 0, Nombre, 31, LongCRC);

                    stream = new FileStream(Archivo, FileMode.Append, FileAccess.Write);
                    stream.Write(Nombre, 0, Nombre.Length);
                    stream.Close();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


        //Función que escribe el archivo de Lego
        public static bool EscribeArchivoPLU(string Direccion, int Equipo, List<NombreCampos> TodosCampos, List<PLU> TodosPlu)
#pragma warning disable RCS1037 // Quitar espacios en blanco sobrantes
		{
            // Writes one PLU file per field and resets each exported PLU's weighing counters in
            // the database. Returns false on any exception, keeping the resets and files written
            // before it.
            bool Exp = true;
            try
            {
                foreach (NombreCampos CadaCampo in TodosCampos)    //Tantos archivos como campos
                {
                    // Filters only by field number; the serial is matched in the lookup below.
                    List<PLU> NPlu = TodosPlu.Where(plu => plu.Nro_Campo == CadaCampo.Nro_Campo).ToList(); //A cada campo le asigno sus articulos
                    int contador = 0;
                    TotalCodigosAExportar = NPlu.Count();
                    if (TotalCodigosAExportar != 0)
                    {
                        foreach (PLU Registro in NPlu)
                        {
                            using (ValvatroEntities PluReport = new ValvatroEntities())
                            {
                                // Single throws when no row, or more than one row, matches code,
                                // field and Equipo. The catch then closes the stream and returns
                                // false.
                                PLU x = PluReport.plu.Where(m => m.Nro_Campo == CadaCampo.Nro_Campo && m.Nro_Serie == Equipo).Single(m => m.Codigo == Registro.Codigo); //Verificar Codigo
                                // Counters are zeroed and saved before the record is written, with
                                // one context and one save per PLU.
                                x.CantidadPesadas = 0;
                                x.PesoTotal = 0;
                                PluReport.SaveChanges();
                            }
                            //Preparo el vector con los datos de cada PLU a Escribir
                            byte[] PresetArrayLego = new byte[LongRegistroConCRC];
                            // ISO-8859-1 uses one byte per character, so truncating to 30
                            // characters leaves byte 30 of each field zero as the terminator.
                            byte[] Codigo = Encoding.GetEncoding("ISO-8859-1").GetBytes(Registro.Codigo.Substring(0, Math.Min(30, Registro.Codigo.Length)));
                            byte[] Descrip1 = Encoding.GetEncoding("ISO-8859-1").GetBytes(Registro.Descripcion1.Substring(0, Math.Min(30, Registro.Descripcion1.Length)));
                            byte[] Descrip2 = Encoding.GetEncoding("ISO-8859-1").GetBytes(Registro.Descripcion2.Substring(0, Math.Min(30, Registro.Descripcion2.Length)));
                            HelperModBus.arrayPCtoValvatro(ref Codigo, 0, Codigo.Length);
                            HelperModBus.arrayPCtoValvatro(ref Descrip1, 0, Descrip1.Length);
                            HelperModBus.arrayPCtoValvatro(ref Descrip2, 0, Descrip2.Length);
                            // Weighings and kilos are always written as zero, matching the reset
                            // above.
                            uint CantidadPesadas = 0;
                            int Kilos = 0;
                            System.Buffer.BlockCopy(Codigo, 0, PresetArrayLego, 0, Codigo.Length);
                            System.Buffer.BlockCopy(Descrip1, 0, PresetArrayLego, LongD1, Descrip1.Length);
                            System.Buffer.BlockCopy(Descrip2, 0, PresetArrayLego, PosicInicioD2, Descrip2.Length);
                            System.Buffer.BlockCopy(BitConverter.GetBytes(CantidadPesadas), 0, PresetArrayLego, PosicInicioPesadas, (BitConverter.GetBytes(CantidadPesadas)).Length);
                            System.Buffer.BlockCopy(BitConverter.GetBytes(Kilos), 0, PresetArrayLego, PosicInicioKilos, (BitConverter.GetBytes(CantidadPesadas)).Length);
                            // The CRC over the first 101 bytes is stored at bytes 101 and 102.
                            System.Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(PresetArrayLego, 0, LongRegistroSinCRC)), 0, PresetArrayLego, LongRegistroSinCRC, 2);
                            string Archivo;
                            // Field number n maps to file n-1 with two digits: 4 gives PLU03, 10
                            // gives PLU09, 11 gives PLU10.
                            if (CadaCampo.Nro_Campo <= 10)
                            {
                                Archivo = ("PLU0") + (CadaCampo.Nro_Campo - 1);
                            }
                            else
                            {
                                Archivo = ("PLU") + (CadaCampo.Nro_Campo - 1);
                            }
                            string ArchivoLego = Direccion + @"\" + Archivo + ".BIN";
                            // The first record of each field creates or truncates the file. Later
                            // records of that field reuse the stream held in the static field.
                            if ((!File.Exists(ArchivoLego)) || (contador == 0))
                                stream = new FileStream(ArchivoLego, FileMode.Create, FileAccess.Write);
                            stream.Write(PresetArrayLego, 0, LongRegistroConCRC);
                            contador++;
                        }
                        // Closed once, after every record of the field is written.
                        stream.Close();
                    }
                    else
                    {
                        string Archivo;

                        if (CadaCampo.Nro_Campo <= 10)
                        {
                            Archivo = ("PLU0") + (CadaCampo.Nro_Campo - 1);
                        }
                        else
                        {
                            Archivo = ("PLU") + (CadaCampo.Nro_Campo - 1);
                        }

                        string ArchivoLego = Direccion + @"\" + Archivo + ".BIN";
                        // A field with no PLUs still gets an empty file.
                        stream = new FileStream(ArchivoLego, FileMode.Create, FileAccess.Write);
                        stream.Close();
                    }
                }
                for (int i = TodosCampos.Count; i < CantTotalCampos; i++) //archivos vacios
                {
                    string Archivo;

                    if (i < 10)
                    {
                        Archivo = ("PLU0") + i;
                    }
                    else
                    {
                        Archivo = ("PLU") + i;
                    }

                    string ArchivoLego = Direccion + @"\" + Archivo + ".BIN";
                    stream = new FileStream(ArchivoLego, FileMode.Create, FileAccess.Write);
                    stream.Close();
                }
                return Exp;
            }
            catch (Exception)
            {
                // Closes a stream left open by a failed write. Closing an already closed
                // FileStream does nothing.
                stream?.Close();
                Exp = false;
                return Exp;
            }
        }
#pragma warning restore RCS1037 // Quitar espacios en blanco sobrantes

        /// <summary>
        /// Writes five columns: code, description 1, description 2, weighings and total weight.
        /// Field and serial are not written, so the importer takes them as parameters. An existing
        /// file is deleted first, so AppendText starts from an empty file.
        /// </summary>
        public static void exportarPLUxCSV(List<PLU> listado, Char separador, string ruta)
        {
            string[,] datos = new string[listado.Count, 5];

            for (int i = 0; i < listado.Count; i++)
            {

                datos[i, 0] = listado.ElementAt(i).Codigo.ToString();
                datos[i, 1] = listado.ElementAt(i).Descripcion1;
                datos[i, 2] = listado.ElementAt(i).Descripcion2;
                datos[i, 3] = listado.ElementAt(i).CantidadPesadas.ToString();
                datos[i, 4] = listado.ElementAt(i).PesoTotal.ToString();
            }

            string csv = HelperCSV.CrearCSV(datos, separador, listado.Count, 5);

            if (File.Exists(ruta))
                File.Delete(ruta);

            StreamWriter sw = File.AppendText(ruta);
            sw.Write(csv);
            sw.Close();
        }

        public static List<PLU> importarPLUxCSV(Char separador, string ruta, Int32 nro_serie, Int16 nro_campo)
        {
            // Removing carriage returns lets both CRLF and LF text split on '\n'. Empty lines,
            // including a trailing one, are then dropped.
            string archivo = new string((File.ReadAllText(ruta)).Where(car => car != '\r').ToArray());
            string[] registros = archivo.Split('\n');
            registros = (registros.Where(cad => cad != "")).ToArray();

            List<PLU> nuevosPlus = new List<PLU>();

            for (int i = 0; i < registros.Length; i++)
            {

                PLU plu = new PLU();
                // A plain split with no quote handling. A line with fewer than five parts throws
                // IndexOutOfRangeException, and Int32.Parse throws on non-numeric counts. Nothing
                // here catches either, so the caller gets the exception. Every PLU gets the serial
                // and field number passed in.
                string[] datos = registros[i].Split(separador);
                plu.Nro_Serie = nro_serie;
                plu.Nro_Campo = nro_campo;
                plu.Codigo = datos[0];
                plu.Descripcion1 = datos[1];
                plu.Descripcion2 = datos[2];
                plu.CantidadPesadas = Int32.Parse(datos[3]);
                plu.PesoTotal = Int32.Parse(datos[4]);

                nuevosPlus.Add(plu);
            }

            return nuevosPlus;
        }
    }
#pragma warning restore CS1591 // Comentarios XML que faltan
}
#pragma warning restore RCS1037 // Quitar espacios en blanco sobrantes
