/*
 * Supplies the ZBase32 alphabet of lowercase letters and digits through one shared IBase32Mapping
 * instance, with '=' as padding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ValleLor.Encoding;

internal sealed class ZBase32Mapping : IBase32Mapping
{
    internal static IBase32Mapping Instance;
    private static char[] Chars
    = new char[]
        {
            'y', 'b', 'n', 'd', 'r', 'f', 'g', '8', 'e', 'j', 'k', 'm', 'c', 'p', 'q', 'x',
            'o', 't', '1', 'u', 'w', 'i', 's', 'z', 'a', '3', '4', '5', 'h', '7', '6', '9',
        };
    private static Dictionary<char, int> CharValues;
    private static char PaddingChar = '=';
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ZBase32Mapping()
    {
        // Maps each character back to its index, e.g. 'y' → 0 and '9' → 31. The characters must
        // stay distinct, or ToDictionary throws.
        CharValues = Chars
                        .Select((c, i) => (c, i))
                        .ToDictionary(
                            record => record.c,
                            record => record.i
                        );
        // Must come after CharValues is built, because the instance initializers copy the static
        // fields when this runs.
        Instance = new ZBase32Mapping();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ZBase32Mapping() { }
    char[] IBase32Mapping.Chars { [MethodImpl(MethodImplOptions.NoInlining)] get; } = Chars;
    Dictionary<char, int> IBase32Mapping.CharValues { [MethodImpl(MethodImplOptions.NoInlining)] get; } = CharValues;

    char IBase32Mapping.PaddingChar { [MethodImpl(MethodImplOptions.NoInlining)] get; } = PaddingChar;
}
