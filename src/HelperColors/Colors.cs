/*
 * Holds the program's palette: one shared instance mapping each ColorEnum value to an RGB colour.
 */
using System.Collections.Generic;
using System.Drawing;
using Lego.Nornenia.Enum;

namespace Lego.HelperColors
{
    /// <summary>
    /// The program's palette.
    /// </summary>
    public sealed class Colors
    {
        /// <summary>
        /// Created once when the class is first used; GetInstance always returns this object.
        /// </summary>
        private static readonly Colors instancia = new Colors();

        private readonly Dictionary<ColorEnum, Color> colores = new Dictionary<ColorEnum, Color>
        {
            { ColorEnum.Blue, Color.FromArgb(0, 111, 193) },
            { ColorEnum.DarkGrey, Color.FromArgb(100, 100, 100) }
        };

        public static Colors GetInstance()
        {
            return instancia;
        }

        public Color GetColor(ColorEnum color)
        {
            // A ColorEnum value missing from the dictionary throws KeyNotFoundException here.
            return colores[color];
        }
    }
}
