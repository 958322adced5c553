/*
 * Token kinds for splitting well-known text into words, numbers, symbols and breaks.
 */
namespace SharpMap.Converters.WellKnownText
{
    internal enum TokenType
    {
        Word,
        Number,
        Eol,
        Eof,
        Whitespace,
        Symbol
    }
}
