/*
 * Supplies the Base32Hex alphabet, digits 0–9 then A–V, through one shared IBase32Mapping
 * instance, with '=' as padding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace ValleLor.Encoding;
internal sealed class Base32HexMapping : IBase32Mapping
{
    internal static IBase32Mapping Instance;
    private static readonly char[] Chars
    = new char[]
        {
            '0',
            '1',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',

            '8',
            '9',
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
        };
    private static Dictionary<char, int> CharValues;
    private static readonly char PaddingChar = '=';
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Base32HexMapping()
    {
        // Maps each character back to its 5-bit value, e.g. 'C' → 12. ToDictionary throws on a
        // repeated character, so the 32 entries must stay distinct.
        CharValues = Chars
                        .Select((c, i) => (c, i))
                        .ToDictionary(
                            record => record.c,
                            record => record.i
                        );
        // Must come after the CharValues assignment. The instance initializers below read the
        // static fields when this runs, so creating the instance any earlier would capture a null
        // CharValues.
        Instance = new Base32HexMapping();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal Base32HexMapping() { }
    /// <summary>
    /// Inside the class, the simple name Chars resolves to the static field, so this property
    /// returns that same array rather than a copy.
    /// </summary>
    char[] IBase32Mapping.Chars { [MethodImpl(MethodImplOptions.NoInlining)] get; } = Chars;
    Dictionary<char, int> IBase32Mapping.CharValues { [MethodImpl(MethodImplOptions.NoInlining)] get; } = CharValues;

    char IBase32Mapping.PaddingChar { [MethodImpl(MethodImplOptions.NoInlining)] get; } = PaddingChar;
}
