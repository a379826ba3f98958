using System;
using System.Text;
using ValleLor.Encoding;

// Prints the text given on the command line in each of the four Base32 alphabets.
var bytes = Encoding.UTF8.GetBytes(string.Join(" ", args));
foreach (Base32Format format in Enum.GetValues<Base32Format>())
{
    Console.WriteLine($"{format,-10} {new Base32(bytes, format)}");
}
