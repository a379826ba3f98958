/*
 * Describes an alphabet. Chars is indexed by a 5-bit value from 0 to 31, so it needs 32 entries;
 * CharValues inverts it, and PaddingChar fills short blocks.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ValleLor.Encoding;

internal interface IBase32Mapping
{
    char[] Chars { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    Dictionary<char, int> CharValues { [MethodImpl(MethodImplOptions.NoInlining)] get; }

    char PaddingChar { [MethodImpl(MethodImplOptions.NoInlining)] get; }
}
