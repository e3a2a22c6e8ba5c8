/*
 * Assembles ticket records in the fixed-offset layout so that tests can store audit rows without a
 * device. Integers, date bytes and text fields go at set positions, and HelperModBus.ModRTU_CRC
 * seals the data at the end.
 */
using System;
using System.Text;
using Lego.CapaHelpers;

namespace Lego.Tests
{
    /// <summary>
    /// Builds a 599-byte ticket record with the layout that HelperAuditoria decodes: 597 bytes of
    /// data and their CRC.
    /// </summary>
    internal static class Ticket
    {
        public static byte[] Registro(int ticket, DateTime fecha, byte funcion, int neto, int[] ejes, params string[] campos)
        {
            byte[] r = new byte[599];
            // BitConverter writes the integers, so their byte order is the machine's. For net 100,
            // offsets 4, 12 and 16 hold 300, 100 and 600, and offsets 8 and 20 hold the constants
            // 3 and 500.
            Array.Copy(BitConverter.GetBytes(ticket), 0, r, 0, 4);
            Array.Copy(BitConverter.GetBytes(neto * 3), 0, r, 4, 4);
            Array.Copy(BitConverter.GetBytes(3), 0, r, 8, 4);
            Array.Copy(BitConverter.GetBytes(neto), 0, r, 12, 4);
            Array.Copy(BitConverter.GetBytes(neto + 500), 0, r, 16, 4);
            Array.Copy(BitConverter.GetBytes(500), 0, r, 20, 4);
            // The axle count goes at 44, followed by each axle as four bytes from 48, so the
            // second axle (i = 1) lands at 52.
            Array.Copy(BitConverter.GetBytes(ejes.Length), 0, r, 44, 4);
            for (int i = 0; i < ejes.Length; i++) Array.Copy(BitConverter.GetBytes(ejes[i]), 0, r, 48 + i * 4, 4);
            r[92] = 0x08;
            r[94] = 2;
            r[95] = funcion;
            // The date bytes are minute, hour, day, month, then year minus 2000, so only years
            // from 2000 to 2255 fit in the one byte.
            r[96] = (byte)fecha.Minute;
            r[97] = (byte)fecha.Hour;
            r[98] = (byte)fecha.Day;
            r[99] = (byte)fecha.Month;
            r[100] = (byte)(fecha.Year - 2000);
            // Text fields are ASCII at 31-byte steps from 101: field 0 starts at 101 and field 1
            // at 132. A string longer than 31 bytes runs into the next field.
            for (int i = 0; i < campos.Length; i++) Encoding.ASCII.GetBytes(campos[i]).CopyTo(r, 101 + i * 31);
            // The CRC covers bytes 0 to 596 and its two bytes go at 597 and 598, so any change to
            // the record must be made before this step.
            Array.Copy(BitConverter.GetBytes(HelperModBus.ModRTU_CRC(r, 0, 597)), 0, r, 597, 2);
            return r;
        }
    }
}
