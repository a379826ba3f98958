/*
 * Supplies the RFC4648 alphabet, A–Z then 2–7, through one shared IBase32Mapping instance, with
 * '=' as padding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace ValleLor.Encoding;
internal sealed class Base32RFC4648Mapping : IBase32Mapping
{
    internal static IBase32Mapping Instance;
    private static char[] Chars
    = new char[]
        {
            'A',
            'B',
            'C',
            'D',
            'E',
            'F',
            'G',
            'H',

            'I',
            'J',
            'K',
            'L',
            'M',
            'N',
            'O',
            'P',

            'Q',
            'R',
            'S',
            'T',
            'U',
            'V',
            'W',
            'X',

            'Y',
            'Z',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',
        };
    private static Dictionary<char, int> CharValues;
    private static char PaddingChar = '=';
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Base32RFC4648Mapping()
    {
        // Maps each character back to its 5-bit value, e.g. 'C' → 2 and '2' → 26. ToDictionary
        // throws on a repeated character, so the entries must stay distinct.
        CharValues = Chars
                        .Select((c, i) => (c, i))
                        .ToDictionary(
                            record => record.c,
                            record => record.i
                        );
        // Must come after the CharValues assignment. The instance initializers below copy the
        // static fields at this moment, so creating the instance any earlier would capture a null
        // CharValues.
        Instance = new Base32RFC4648Mapping();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal Base32RFC4648Mapping() { }
    /// <summary>
    /// The simple name Chars here means the static field, so the property shares that array with
    /// the class.
    /// </summary>
    char[] IBase32Mapping.Chars { [MethodImpl(MethodImplOptions.NoInlining)] get; } = Chars;
    Dictionary<char, int> IBase32Mapping.CharValues { [MethodImpl(MethodImplOptions.NoInlining)] get; } = CharValues;

    char IBase32Mapping.PaddingChar { [MethodImpl(MethodImplOptions.NoInlining)] get; } = PaddingChar;
}
