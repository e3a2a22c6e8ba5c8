/*
 * Converts between strings, bytes and 16-bit register words, with the low byte or low word first
 * throughout. For text of even length whose characters are all 255 or below, SplitBytes undoes
 * stringToArr16, and IntToShort and ShortToUInt use the same [low, high] word order.
 */
using System;

namespace Lego.CapaHelpers
{
    class HelperConvert
    {

        public static byte[] SplitBytes(ushort[] bytes)
        {
            byte[] sktbytes = new byte[bytes.Length * 2];        
            for (int i = 0, j = 0; i < bytes.Length; i++, j+=2)
            {
                sktbytes[j] = Convert.ToByte((bytes[i] & 255));
                sktbytes[j + 1] = Convert.ToByte((bytes[i] >> 8) & 255);
            }
            return sktbytes;
        }

        public static ushort[] stringToArr16(string ruta)
        {
            int tam;
            if (ruta.Length % 2 == 0)
                tam = ruta.Length / 2;
            else
                tam = ruta.Length / 2 + 1;
        
            char[] tmp = new char[tam * 2];
            ushort[] ruta16 =new ushort[tam];
            for (int n = 0; n < ruta.Length; n++)
                tmp[n] = ruta[n];

            for (int m = 0, n = 0; m < tam; m++)
            {
                // Example: "abc" gives tam 2 and tmp 'a', 'b', 'c', '\0', so the words are 0x6261
                // and 0x0063, and the odd last character shares its word with a zero high byte.
                ruta16[m] = (ushort)(tmp[n] + (tmp[n + 1] << 8));
                n += 2;
            }
            return ruta16;// ok
        }

        public static short[] IntToShort(int NumeroAConvertir)
        {
            return new short[] { (short)((NumeroAConvertir) & 0xFFFF), (short)((NumeroAConvertir >> 16) & 0xFFFF) };
        }

        public static uint ShortToUInt(ushort[] arreglo)
        {
            ushort parteAlta = arreglo[1];
            ushort parteBaja = arreglo[0];
            return (((uint)parteAlta) << 16) | parteBaja;
            
        }

    }
}
