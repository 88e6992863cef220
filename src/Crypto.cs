using System.Security.Cryptography;
using System.Text;

namespace TrezorHesel;

/// <summary>AES-256-GCM; klíč z hesla přes PBKDF2-SHA256.</summary>
public static class Crypto
{
    public static byte[] NewSalt() => RandomNumberGenerator.GetBytes(16);

    public static byte[] DeriveKey(string secret, byte[] salt, int iterations)
        => Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(secret), salt, iterations, HashAlgorithmName.SHA256, 32);

    /// <summary>Vrátí nový 12bajtový nonce a šifrový text s 16bajtovým tagem na konci.</summary>
    public static (byte[] nonce, byte[] data) Encrypt(byte[] key, byte[] plain)
    {
        var nonce = RandomNumberGenerator.GetBytes(12);
        var data = new byte[plain.Length + 16];
        using var aes = new AesGcm(key, 16);
        aes.Encrypt(nonce, plain, data.AsSpan(0, plain.Length), data.AsSpan(plain.Length));
        return (nonce, data);
    }

    /// <summary>Špatný klíč nebo poškozená data vyhodí CryptographicException.</summary>
    public static byte[] Decrypt(byte[] key, byte[] nonce, byte[] data)
    {
        if (data.Length < 16)
        {
            throw new CryptographicException("Data jsou příliš krátká.");
        }
        var plain = new byte[data.Length - 16];
        using var aes = new AesGcm(key, 16);
        aes.Decrypt(nonce, data.AsSpan(0, plain.Length), data.AsSpan(plain.Length), plain);
        return plain;
    }

    public static void Wipe(byte[]? bytes)
    {
        if (bytes != null)
        {
            CryptographicOperations.ZeroMemory(bytes);
        }
    }
}
