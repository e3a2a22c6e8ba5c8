using System;

namespace Lego.CapaHelpers
{
    public class HelperCSV
    {
        /// <summary>
        /// Crea un String con todos los datos de la matriz separados por el separador especificado
        /// </summary>
        /// <param name="datos">Matriz de datos a guardar</param>
        /// <param name="separador">Separador de campos</param>
        public static string CrearCSV(string[,] datos, char separador, int filas, int columnas)
        {
            string cadena = "";
            for (int i = 0; i < filas; i++)
            {
                for (int j = 0; j < columnas; j++)
                {
                    cadena += datos[i, j];
                    if (j < columnas - 1)
                        cadena += separador.ToString();
                    else
                        cadena += "\n";  // fin de la fila
                }
            }
            return cadena;
        }
        /// <summary>
        /// Devuelve una matriz de datos a partir de un string
        /// </summary>
        /// <param name="cadenaDatos">String con todos los datos separados por un caracter</param>
        /// <param name="separador">Caracter separador</param>
        public static string[,] RecuperarCSV(string cadenaDatos, char separador)
        {
            // A trailing '\n' from CrearCSV yields one extra empty row at the end.
            string[] filas = cadenaDatos.Split('\n');
            int cantidadFilas = filas.Length;
            // The column count comes from the first row. Longer rows are truncated, and shorter
            // rows leave null cells.
            int cantidadCampos = filas[0].Split(separador).Length;
            string[,] matriz = new string[cantidadFilas, cantidadCampos];
            for (int i = 0; i < cantidadFilas; i++)
            {
                string[] datosFila = filas[i].Split(separador);
                for (int j = 0; j < cantidadCampos && j < datosFila.Length; j++)
                {
                    matriz[i, j] = datosFila[j];
                }
            }
            return matriz;
        }
    }
}
