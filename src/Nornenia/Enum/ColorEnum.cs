/*
 * Names the palette colours that Colors maps to RGB values.
 */
namespace Lego.Nornenia.Enum
{
    public enum ColorEnum
    {
        Blue,
        DarkGrey
    }
}
