using System.Security.Cryptography;
using System.Text;

namespace TrezorHesel;

/// <summary>Záchranný kód: 30 znaků ve skupinách po pěti; velikost písmen a pomlčky nehrají roli.</summary>
public static class RecoveryCode
{
    public const int Length = 30;
    // Bez záměnných znaků 0/O a 1/I/L.
    private const string Alphabet = "ABCDEFGHJKMNPQRSTUVWXYZ23456789";

    public static string Generate()
    {
        var chars = new char[Length];
        for (int i = 0; i < Length; i++)
        {
            chars[i] = Alphabet[RandomNumberGenerator.GetInt32(Alphabet.Length)];
        }
        return Format(new string(chars));
    }

    public static string Normalize(string code)
        => new(code.ToUpperInvariant().Where(char.IsLetterOrDigit).ToArray());

    /// <summary>Skupiny po pěti oddělené pomlčkou; kratší poslední skupina zůstane, jak je.</summary>
    public static string Format(string code)
    {
        var clean = Normalize(code);
        var sb = new StringBuilder();
        for (int i = 0; i < clean.Length; i += 5)
        {
            if (i > 0) sb.Append('-');
            sb.Append(clean, i, Math.Min(5, clean.Length - i));
        }
        return sb.ToString();
    }

    public static bool IsComplete(string code) => Normalize(code).Length == Length;
}
