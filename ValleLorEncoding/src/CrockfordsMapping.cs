/*
 * Supplies the Crockfords alphabet, digits then letters without I, L, O and U, through one shared
 * IBase32Mapping instance, with '=' as padding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace ValleLor.Encoding;
internal sealed class CrockfordsMapping : IBase32Mapping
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
            'J',
            'K',
            'M',
            'N',
            'P',
            'Q',

            'R',
            'S',
            'T',
            'V',
            'W',
            'X',
            'Y',
            'Z',
        };
    private static Dictionary<char, int> CharValues;
    private static readonly char PaddingChar = '=';
    [MethodImpl(MethodImplOptions.NoInlining)]
    static CrockfordsMapping()
    {
        // Maps each character back to its 5-bit value, e.g. 'J' → 18. ToDictionary throws on a
        // repeated character, so the 32 entries must stay distinct.
        CharValues = Chars
                        .Select((c, i) => (c, i))
                        .ToDictionary(
                            record => record.c,
                            record => record.i
                        );
        // Must come after the CharValues assignment. The instance initializers below copy the
        // static fields at this moment, so creating the instance any earlier would capture a null
        // CharValues.
        Instance = new CrockfordsMapping();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal CrockfordsMapping() { }
    /// <summary>
    /// The simple name Chars here means the static field, so the property returns that same array.
    /// </summary>
    char[] IBase32Mapping.Chars { [MethodImpl(MethodImplOptions.NoInlining)] get; } = Chars;
    Dictionary<char, int> IBase32Mapping.CharValues { [MethodImpl(MethodImplOptions.NoInlining)] get; } = CharValues;

    char IBase32Mapping.PaddingChar { [MethodImpl(MethodImplOptions.NoInlining)] get; } = PaddingChar;
}
