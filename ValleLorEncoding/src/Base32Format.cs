/*
 * Selects which 32-character alphabet the Base32 encoder uses.
 */
namespace ValleLor.Encoding;

public enum Base32Format
{
    RFC4648,
    ZBase32,
    Crockfords,
    Base32Hex,
}
