/*
 * Encodes a byte list as Base32 text in one of four alphabets, building the string once in the
 * constructor so that ToString only returns it. The constructor picks the shared mapping for the
 * format and splits the bytes into 5-byte groups. It turns each group into eight characters, keeps
 * only the characters that the group's real bytes need, and pads the final block. Serialization
 * keeps only the bytes and the format, and loading runs the public constructor again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using ValleLor.Immutable;

namespace ValleLor.Encoding;
[Serializable]
[KnownType(typeof(ImmutableCollection<byte>))]
[KnownType(typeof(Base32Format))]
public sealed class Base32 : ISerializable
{
    /// <summary>
    /// Kept for serialization; the text depends only on these bytes and on Format.
    /// </summary>
    private readonly ImmutableCollection<byte> Bytes;
    private readonly string Value;
    public readonly Base32Format Format;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Base32(IList<byte> bytes, string value, Base32Format format)
    {
        Bytes = new(bytes);
        Value = value;
        Format = format;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Base32(IList<byte> bytes, Base32Format format = Base32Format.RFC4648)
    {
        Bytes = new(bytes);
        // An undefined enum value, such as a cast integer, throws before any encoding work is
        // done.
        var mapping = format switch
        {
            Base32Format.RFC4648 => Base32RFC4648Mapping.Instance,
            Base32Format.ZBase32 => ZBase32Mapping.Instance,
            Base32Format.Crockfords => CrockfordsMapping.Instance,
            Base32Format.Base32Hex => Base32HexMapping.Instance,
            _ => throw new ArgumentOutOfRangeException(nameof(format))
        };

        // Each group keeps ceil(bytes × 1.6) of its eight characters: 1→2, 2→4, 3→5, 4→7, 5→8.
        var chars =
                Bytes
                    .Select((b, index) => (b, index))
                    .GroupBy(record => record.index / 5, record => record.b)
                    .Select(group => group.ToList())
                    .Select(chunk =>
                        {
                            // Builds a big-endian 40-bit value, from the first byte times 2^32
                            // down to the fifth byte times 1. Bytes missing from a short final
                            // group count as zero, and decimal holds the full value exactly.
                            decimal value =
                                Enumerable
                                .Range(0, 5)
                                .Sum(i =>
                                {
                                    if (chunk.Count <= i) return 0;
                                    return chunk[i] * (decimal)Math.Pow(2, 32 - (i * 8));
                                });
                            var chars = new char[8];
                            // Takes the low 5 bits on each pass and fills the array right to left,
                            // so chars[0] ends up holding the top 5 bits.
                            for (var i = 0; i < 8; ++i)
                            {
                                var rem = value % 32;
                                value = (value - rem) / 32;
                                chars[7 - i] = mapping.Chars[(int)rem];
                            }
                            return new
                            {
                                bytesUsed = chunk.Count,
                                chars,
                            };
                        })
                    .ToArray()
                    .SelectMany(record => record.chars.Take((int)Math.Ceiling(record.bytesUsed * 1.6m)))
                    .ToArray();
        // The length rounds up to whole 8-character blocks. One byte 0x66 in RFC4648 gives 'MY'
        // plus six padding characters, 'MY======', and no bytes gives an empty string.
        var output = new char[((Bytes.Count + 4) / 5) * 8];
        Array.Copy(chars, output, chars.Length);
        for (var i = chars.Length; i < output.Length; ++i) output[i] = mapping.PaddingChar;
        Value = new(output);
        Format = format;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() => Value;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The bytes and the alphabet are stored; the text is recomputed on load.
        info.AddValue(nameof(Bytes), Bytes);
        info.AddValue(nameof(Format), Format);
    }
    /// <summary>
    /// Deserialization re-encodes the bytes with the Format the stored value had.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Base32(SerializationInfo info, StreamingContext context)
    :this(((ImmutableCollection<byte>)info.GetValue(nameof(Bytes), typeof(ImmutableCollection<byte>))!).Mutable(false), (Base32Format)info.GetValue(nameof(Format), typeof(Base32Format))!)
    {
    }
}
