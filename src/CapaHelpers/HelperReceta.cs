/*
 * Imports and exports a device's recipes and set-point names as binary files. Escribir writes each
 * 31-byte text field and Texto reads it back, and every record ends with a 2-byte CRC from
 * HelperModBus. Imports build the whole list and check every CRC before they touch the database,
 * so a file that fails a check leaves the stored rows alone. The length of an SP.bin record
 * depends on how many set points it holds, so the reader must be given the count the writer used,
 * which is the number of names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Lego.CapaDatos;
using Lego.CapaEntidades;
using static Lego.CapaDatos.ContextClass;

namespace Lego.CapaHelpers
{
    /// <summary>
    /// The device's recipe files, in the layout of the PLU files: NOMBRESP.BIN holds a 6-byte
    /// header (4-byte count and its CRC) and one 33-byte record per set-point name (31-byte name
    /// and CRC); SP.bin holds one record per recipe: code and name (31 bytes each), one 31-byte
    /// value per set point, and the record's CRC.
    /// </summary>
    class HelperReceta
    {
        /// <summary>
        /// Every text field (code, name, set-point name or value) takes this many bytes, and
        /// Escribir fills at most 30 of them.
        /// </summary>
        private const int LongTexto = 31;
        /// <summary>
        /// Each record ends with this many CRC bytes, so a NOMBRESP record is 31 + 2 = 33 bytes.
        /// </summary>
        private const int LongCRC = 2;
        /// <summary>
        /// A single-byte encoding, so one character is one byte and 30 characters fill exactly 30
        /// bytes of a field.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// Replaces the device's set-point names with those of the file. Returns their count, or -1
        /// when the file is missing or cannot be read (a record that fails its CRC): then nothing
        /// is replaced.
        /// </summary>
        public static int LeeArchivoNOMBRESP(string nombre, int nroSerie, BackgroundWorker bw)
        {
            // A missing file gives -1 before the database is touched.
            if (!File.Exists(nombre)) return -1;
            try
            {
                bw.ReportProgress(0, "Importando nombres de set points");
                byte[] datos = File.ReadAllBytes(nombre);
                // The header must hold the 4-byte count and its 2-byte CRC; a shorter file or a
                // bad header CRC gives -1.
                if (datos.Length < 6 || !HelperModBus.CompararCRC(datos, 0, 4)) return -1;
                int cantidad = BitConverter.ToInt32(datos, 0);
                var nombres = new List<string>();
                // Record i starts at byte 6 + 33·i, so the third name (i = 2) is read from byte
                // 72. A count larger than the file holds makes BlockCopy throw, and the catch
                // turns that into -1.
                for (int i = 0; i < cantidad; i++)
                {
                    byte[] registro = new byte[LongTexto + LongCRC];
                    Buffer.BlockCopy(datos, 6 + i * registro.Length, registro, 0, registro.Length);
                    if (!HelperModBus.CompararCRC(registro, 0, LongTexto)) return -1;
                    // Texto stops at the first zero byte, so the padding never reaches the stored
                    // name.
                    nombres.Add(Texto(registro, 0));
                }
                using (ValvatroEntities context = new ValvatroEntities())
                {
                    // All of the device's names are deleted first, and the new ones are then added
                    // in file order. That is set-point order when EscribeArchivoNOMBRESP wrote the
                    // file.
                    context.NombreSP.RemoveRange(context.NombreSP.Where(n => n.Nro_Serie == nroSerie));
                    context.SaveChanges();
                }
                DatosNombreSP datosNombres = new DatosNombreSP();
                foreach (string texto in nombres)
                {
                    datosNombres.CrearCampo(texto, nroSerie);
                }
                return cantidad;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Replaces the device's recipes with those of the files, whose records carry
        /// cantidadCampos set-point values. A record that fails its CRC stops the import, with the
        /// stored recipes left as they were.
        /// </summary>
        public static bool LeeArchivoReceta(string[] archivos, int cantidadCampos, int nroSerie, BackgroundWorker bw)
        {
            try
            {
                // A record holds the code, the name and one field per set point, plus the CRC:
                // with 16 set points it is 31 × 18 + 2 = 560 bytes.
                int largo = LongTexto * (2 + cantidadCampos) + LongCRC;
                var recetas = new List<Receta>();
                foreach (string archivo in archivos)
                {
                    if (!File.Exists(archivo)) return false;
                    byte[] datos = File.ReadAllBytes(archivo);
                    // Only whole records are read; trailing bytes shorter than largo are ignored,
                    // and an empty file adds no recipes.
                    for (int posicion = 0; posicion + largo <= datos.Length; posicion += largo)
                    {
                        byte[] registro = new byte[largo];
                        Buffer.BlockCopy(datos, posicion, registro, 0, largo);
                        // The CRC covers everything but the last two bytes; a single failure
                        // returns false before the database changes.
                        if (!HelperModBus.CompararCRC(registro, 0, largo - LongCRC)) return false;
                        // Copia stays 0, so every imported recipe is stored as the recipe itself
                        // rather than as its copy.
                        var receta = new Receta { Nro_Serie = nroSerie, Codigo = Texto(registro, 0), Nombre = Texto(registro, LongTexto) };
                        for (int sp = 1; sp <= cantidadCampos; sp++)
                        {
                            // Set point sp sits at byte 31 × (1 + sp), so SP1 starts at byte 62,
                            // right after the code and name. A count above 16 finds no property,
                            // and the exception that follows returns false.
                            typeof(Receta).GetProperty("SP" + sp).SetValue(receta, Texto(registro, LongTexto * (1 + sp)));
                        }
                        recetas.Add(receta);
                    }
                }
                using (ValvatroEntities context = new ValvatroEntities())
                {
                    // The deletion and the additions go through one SaveChanges, so a failure,
                    // such as two records with the same code, leaves the stored recipes as they
                    // were. With no files given, every recipe of the device is deleted and none is
                    // added.
                    context.receta.RemoveRange(context.receta.Where(r => r.Nro_Serie == nroSerie));
                    context.receta.AddRange(recetas);
                    context.SaveChanges();
                }
                bw.ReportProgress(100, "Recetas importadas");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes NOMBRESP.BIN in the layout LeeArchivoNOMBRESP reads; it returns true when written
        /// and false on any exception.
        /// </summary>
        public static bool EscribeArchivoNOMBRESP(string Direccion, int nroSerie, List<NombreSP> nombres)
        {
            try
            {
                // FileMode.Create replaces any earlier file. Direccion is prefixed as it is, so it
                // must already end with a path separator.
                using (var stream = new FileStream(Direccion + "NOMBRESP.BIN", FileMode.Create, FileAccess.Write))
                {
                    byte[] cabecera = new byte[4 + LongCRC];
                    // The count goes in bytes 0–3 and its CRC in bytes 4–5, which is the header
                    // the reader checks.
                    Buffer.BlockCopy(BitConverter.GetBytes(nombres.Count), 0, cabecera, 0, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(cabecera, 0, 4)), 0, cabecera, 4, LongCRC);
                    stream.Write(cabecera, 0, cabecera.Length);
                    // The names are written in set-point order, the same order in which the reader
                    // adds them back.
                    foreach (NombreSP nombre in nombres.OrderBy(n => n.Nro_SP))
                    {
                        // A new array is all zeros, so a name shorter than 31 bytes is followed by
                        // the zero byte that Texto stops at.
                        byte[] registro = new byte[LongTexto + LongCRC];
                        Escribir(registro, 0, nombre.Nombre);
                        Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(registro, 0, LongTexto)), 0, registro, LongTexto, LongCRC);
                        stream.Write(registro, 0, registro.Length);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes SP.bin with one record per recipe, in list order; it returns true when written
        /// and false on any exception.
        /// </summary>
        public static bool EscribeArchivoReceta(string Direccion, int nroSerie, List<NombreSP> nombres, List<Receta> recetas)
        {
            try
            {
                // The record length follows the number of names, so reading this file back needs
                // that same count as cantidadCampos.
                int cantidadCampos = nombres.Count;
                int largo = LongTexto * (2 + cantidadCampos) + LongCRC;
                using (var stream = new FileStream(Direccion + "SP.bin", FileMode.Create, FileAccess.Write))
                {
                    foreach (Receta receta in recetas)
                    {
                        byte[] registro = new byte[largo];
                        Escribir(registro, 0, receta.Codigo);
                        Escribir(registro, LongTexto, receta.Nombre);
                        for (int sp = 1; sp <= cantidadCampos; sp++)
                        {
                            // These are the reader's offsets: set point sp at byte 31 × (1 + sp).
                            Escribir(registro, LongTexto * (1 + sp), (string)typeof(Receta).GetProperty("SP" + sp).GetValue(receta));
                        }
                        // The CRC of the first largo − 2 bytes goes in the last two bytes.
                        Buffer.BlockCopy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(registro, 0, largo - LongCRC)), 0, registro, largo - LongCRC, LongCRC);
                        stream.Write(registro, 0, registro.Length);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// At most 30 characters, so the last byte of the field stays free for the terminator.
        /// </summary>
        private static void Escribir(byte[] registro, int posicion, string texto)
        {
            // Null becomes empty and leaves the field all zeros. A 40-character text keeps its
            // first 30 characters, so byte 30 of the field stays zero.
            byte[] bytes = Latin1.GetBytes((texto ?? "").Substring(0, Math.Min(LongTexto - 1, (texto ?? "").Length)));
            HelperModBus.arrayPCtoValvatro(ref bytes, 0, bytes.Length);
            Buffer.BlockCopy(bytes, 0, registro, posicion, bytes.Length);
        }

        /// <summary>
        /// The reverse of Escribir: it reads the 31-byte field that starts at posicion.
        /// </summary>
        private static string Texto(byte[] registro, int posicion)
        {
            byte[] bytes = new byte[LongTexto];
            Buffer.BlockCopy(registro, posicion, bytes, 0, LongTexto);
            HelperModBus.arrayOnixtoPC(ref bytes, 0, LongTexto);
            // With no zero byte, all 31 bytes are taken; with a zero at index 5, the text is bytes
            // 0 to 4.
            int fin = Array.IndexOf(bytes, (byte)0);
            return Latin1.GetString(bytes, 0, fin < 0 ? LongTexto : fin);
        }
    }
}
