/*
 * Holds the byte layout of one ticket record and the device's register addresses. It also checks
 * text and converts between the PC's ISO-8859-1 characters and the device's codes for Ç, ç, ñ and
 * Ñ. The layout offsets are running sums of the field lengths, and HelperModBus uses the register
 * constants to place command, path and transfer data.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Lego.CapaHelpers
{
    class HelperValvatro
    {


        /// <summary>
        /// Field lengths in bytes for one ticket record, in the order the PosicInicio offsets add
        /// them up.
        /// </summary>
        public const int LongCRC = 2;
        public const int LongTicket = 4;
        public const int LongPesoTotal = 4;
        public const int LongCantidadTotal = 4;
        public const int LongNetoPeso = 4;
        public const int LongBrutoPeso = 4;
        public const int LongTaraPeso = 4;
        public const int LongNetoPesoUnidad = 4;
        public const int LongBrutoPesoUnidad = 4;
        public const int LongTaraPesoUnidad = 4;
        public const int LongCantidadPiezas = 4;
        public const int LongPesoPromedioPieza = 4;
        public const int LongCantidadEjes = 4;
        public const int LongEjes = 40;
        public const int LongTotalEjes = 4;
        public const int LongEstado = 4;
        public const int LongHora = 2;
        public const int LongFecha = 3;
        public const int LongCodigos = 496;
        public const int LongCodigoIndividual = 31;
        public const int LongPuntoDecimal = 1;
        public const int LongFuncion = 1;

        /// <summary>
        /// Each offset is the sum of the lengths before it: PosicInicioNetoPeso is 4 + 4 + 4 = 12,
        /// PosicInicioEjes is 48 and PosicInicioTotalEjes is 88.
        /// </summary>
        public const int PosicInicioTicket = 0;
        public const int PosicInicioPesoTotal = LongTicket;
        public const int PosicInicioCantidadTotal = (LongTicket ) + LongPesoTotal;
        public const int PosicInicioNetoPeso = (LongTicket  + LongPesoTotal) + LongCantidadTotal;
        public const int PosicInicioBrutoPeso = ( LongTicket + LongPesoTotal + LongCantidadTotal) + LongNetoPeso;
        public const int PosicInicioTaraPeso = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso) + LongBrutoPeso;
        public const int PosicInicioNetoPesoUnidad = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso) + LongTaraPeso;
        public const int PosicInicioBrutoPesoUnidad = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso) + LongNetoPesoUnidad;
        public const int PosicInicioTaraPesoUnidad = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad) + LongBrutoPesoUnidad;
        public const int PosicInicioCantidadPiezas = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad) + LongTaraPesoUnidad;
        public const int PosicInicioPesoPromedioPieza = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad) + LongCantidadPiezas;
        public const int PosicInicioCantidadEjes = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas) + LongPesoPromedioPieza;
        public const int PosicInicioEjes = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza) + LongCantidadEjes;
        public const int PosicInicioTotalEjes = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes) + LongEjes;
        public const int PosicInicioEstado = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes) + LongTotalEjes;
        public const int PosicInicioPuntoDecimal = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes + LongTotalEjes) + LongHora;
        public const int PosicInicioFuncion = ((LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes + LongTotalEjes) + LongHora) + LongPuntoDecimal;
        public const int PosicInicioHora = (LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes + LongTotalEjes) + LongEstado;
        public const int PosicInicioFecha = ((LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes + LongTotalEjes) + LongEstado) + LongHora;
        /// <summary>
        /// Codes start at byte 101, and 101 + 496 = 597 = LongBloqueSinCRC; 496 is 16 times
        /// LongCodigoIndividual.
        /// </summary>
        public const int PosicInicioCodigos = (((LongTicket + LongPesoTotal + LongCantidadTotal + LongNetoPeso + LongBrutoPeso + LongTaraPeso + LongNetoPesoUnidad + LongBrutoPesoUnidad + LongTaraPesoUnidad + LongCantidadPiezas + LongPesoPromedioPieza + LongCantidadEjes + LongEjes + LongTotalEjes) + LongEstado) + LongHora) + LongFecha;

        /// <summary>
        /// A record is 597 bytes followed by a 2-byte CRC, 599 bytes in all, which is the split
        /// CompararCRC checks.
        /// </summary>
        public const int LongBloqueConCRC = 599;
        public const int LongBloqueSinCRC = 597;

        /// <summary>
        /// 599 bytes round up to 300 words; the last word holds one byte plus padding.
        /// </summary>
        public const int TamanoPesadasRamEnWords = 300;  // 599/2 


        public const ushort TamanoPesadaSDEnBytes = LongBloqueConCRC;
        public const ushort MaxTransferViaSerie = 120;         // en worrds
        /// <summary>
        /// 125 is the most registers one Modbus function-3 read may return, and HelperModBus also
        /// splits its writes by this size.
        /// </summary>
        public const int MaxTransferMb = 125;         // en worrds
        public const ushort PosicMemoriaTransferencia = 0x200;// 512
        /// <summary>
        /// Start of the command and status block. Commands are written here, an 8-word read here
        /// gives the status words the helpers poll, word 6 sits at 138, and the path starts at 144.
        /// </summary>
        public const ushort PosicModbusFileComando = 132;
        public const Int16 PosicEstadoComando = (PosicModbusFileComando + 6);      // 138
        public const ushort PosicRuta = (PosicModbusFileComando + 12);       
        public const ushort PosicUltimoTicketMB = 10;




        /// <summary>
        /// Returns false for null or empty. Each character is taken as its ISO-8859-1 byte, with Ç,
        /// ç, ñ and Ñ turned into the device's codes; one beyond ISO-8859-1 becomes 0 and fails.
        /// </summary>
        public static bool IsValvatroValid(String cadena)
        {
            if (cadena == "" || cadena == null)
                return false;
            bool esValida = true;

            // Characters above 255 become byte 0, which is below 32 and fails the check; every
            // other character keeps its code as a byte.
            byte[] byteArray = cadena.Select(c => c > 255 ? (byte)0 : (byte)c).ToArray();
            HelperModBus.arrayPCtoValvatro(ref byteArray, 0, byteArray.Length);
            foreach (byte b in byteArray)
            {
                if (!IsCharValvatroValid(b))
                {
                    esValida = false;
                    break;
                }

            }
            return esValida;
        }

        /// <summary>
        /// Accepts space through 'z' (32 to 122) and the codes 128, 135 and 165; every other byte
        /// fails.
        /// </summary>
        private static bool IsCharValvatroValid(byte c)
        {            
            if (((c >= 32 &&  c <= 122 ))||
                (c == 128 ) ||  //:Ç
                (c == 135 ) ||  //:ç
                (c == 165 ) ) //:Ñ
                return true;
            else
                return false;
            
        }

      

		/// <summary>
		/// A valid character comes back unchanged. An invalid one becomes its plain vowel for the
		/// listed accented codes, and '\0' otherwise.
		/// </summary>
		public static char BorrarInvalido( char caracter )
		{
			// The cast keeps only the low byte, so the check sees the character code modulo 256,
			// while the switch below uses the full code.
			if ( !IsCharValvatroValid((byte)caracter)){
				int car = (int)caracter;
                // Example: (char)160 is invalid and returns 'a'; '{' (123) is invalid and not
                // listed, so it returns '\0'.
                switch (car)
                {
                    case 160: return 'a';

                    case 161: return 'i';

                    case 162: return 'o';

                    case 163: return 'u';

                    case 130: return 'e';

                    default:
                        return '\0'; // \0= NULL

		        }
			}
            return caracter;
		}

		/// <summary>
		/// Replaces every Ç, ç, ñ and Ñ with the characters shown and stores the result in destino;
		/// origen stays unchanged because string.Replace returns a new string. StringOnixtoPC
		/// applies the reverse mapping.
		/// </summary>
		public static void StringPCtoValvatro( string origen, ref string destino )
		{
			string tmp = origen;
			tmp = tmp.Replace ( 'Ç' ,'€');//:
			tmp = tmp.Replace ( 'ç' ,'‡' );//:
			tmp = tmp.Replace ( 'ñ' , '¤');//:
			tmp = tmp.Replace ( 'Ñ' ,'¥' );//:
			destino=tmp;
		}

		public static void StringOnixtoPC( string origen, ref string destino )
		{
			string tmp = origen;
			tmp = tmp.Replace ( '€',  'Ç');//:
            tmp = tmp.Replace ('‡',  'ç');//:
            tmp = tmp.Replace('¤',  'ñ');//:
            tmp = tmp.Replace('¥',  'Ñ');//:
			destino=tmp;
		}

        /// <summary>
        /// Applies the same in-place byte mapping as HelperModBus.arrayPCtoValvatro over [from,
        /// to), so 209 (Ñ) becomes 165. A to past the end stops at the last byte, and a negative
        /// from throws.
        /// </summary>
        public static void ArrayPCtoValvatro(ref byte[] arr, int from, int to)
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
        /// Undoes ArrayPCtoValvatro, so 165 becomes 209 again and a round trip restores the four
        /// characters.
        /// </summary>
        public static void ArrayOnixtoPC(ref byte[] arr, int from, int to)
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
        /// Reads the whole file as raw bytes. The encoding given to BinaryReader affects only
        /// character reads, so ReadBytes returns the bytes unchanged.
        /// </summary>
        public static byte[] LeeArchivoCompleto(String nombre)
        {
            // Read the file into a byte array
            FileStream fs = new FileStream(nombre, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs, System.Text.Encoding.GetEncoding("ISO-8859-1"));// para que convierta bien los acentos y ñ 
            int tamano = Convert.ToInt32(br.BaseStream.Length);
            byte[] newdata = br.ReadBytes(tamano);
            br.Close();
            fs.Close();
            return newdata;

        }


    }
}
