/*
 * Checks the Base32 type: the same six ASCII bytes encoded in each of the four alphabets, padding
 * of partial blocks, and a DataContractSerializer round trip that must keep the chosen alphabet.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using ValleLor.Encoding;
using Xunit;

public class Base32Tests
{
    static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s);

    [Theory]
    [InlineData(Base32Format.RFC4648, "MZXW6YTBOI======")]
    [InlineData(Base32Format.Base32Hex, "CPNMUOJ1E8======")]
    [InlineData(Base32Format.ZBase32, "c3zs6aubqe======")]
    [InlineData(Base32Format.Crockfords, "CSQPYRK1E8======")]
    public void EncodesInEachAlphabet(Base32Format format, string expected)
    {
        Assert.Equal(expected, new Base32(Ascii("foobar"), format).ToString());
        // Empty input encodes to an empty string in every alphabet, with no padding block.
        Assert.Equal("", new Base32(new byte[0], format).ToString());
    }

    /// <summary>
    /// Five bytes fill one 8-character block exactly. One byte is 8 bits, so 2 characters carry it
    /// and six '=' fill the block. Twelve bytes make 20 characters, padded to 24.
    /// </summary>
    [Theory]
    [InlineData("f", "MY======")]
    [InlineData("fo", "MZXQ====")]
    [InlineData("foo", "MZXW6===")]
    [InlineData("foob", "MZXW6YQ=")]
    [InlineData("fooba", "MZXW6YTB")]
    [InlineData("foobarfoobar", "MZXW6YTBOJTG633CMFZA====")]
    public void PadsTheLastBlockToEightCharacters(string text, string expected)
    {
        Assert.Equal(expected, new Base32(Ascii(text)).ToString());
    }

    [Fact]
    public void ReadsBackInTheFormatItWasWritten()
    {
        var serializer = new DataContractSerializer(typeof(Base32));
        var stream = new MemoryStream();
        serializer.WriteObject(stream, new Base32(Ascii("foobar"), Base32Format.ZBase32));
        stream.Position = 0;

        var read = (Base32)serializer.ReadObject(stream);

        // The format is read back from the stream, so the read object encodes in z-base-32 rather
        // than the alphabet the one-argument constructor gives.
        Assert.Equal(Base32Format.ZBase32, read.Format);
        Assert.Equal("c3zs6aubqe======", read.ToString());
    }
}
