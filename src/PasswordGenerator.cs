using System.Security.Cryptography;
using System.Text;

namespace TrezorHesel;

/// <summary>Náhodná hesla, hesla odvozená z klíče, slovní fráze a odhad síly hesla.</summary>
public static class PasswordGenerator
{
    private const string LowerChars = "abcdefghijklmnopqrstuvwxyz";
    private const string UpperChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private const string DigitChars = "0123456789";
    private const string SymbolChars = "!@#$%*+-";
    private const string Ambiguous = "0O1lI";

    private static readonly string[] Words =
    [
        "able", "acid", "acre", "aged", "aim", "air", "alarm", "album", "amber", "angle",
        "ankle", "apple", "apron", "arch", "arena", "arm", "army", "art", "ash", "aunt",
        "awake", "axe", "baby", "bacon", "badge", "bag", "baker", "ball", "band", "bank",
        "barn", "basin", "beach", "bean", "bear", "bed", "bee", "bell", "belt", "bench",
        "berry", "bike", "bird", "black", "blade", "blue", "boat", "bone", "book", "boot",
        "bowl", "box", "brave", "bread", "brick", "brush", "bus", "cabin", "cake", "calm",
        "camel", "candy", "cane", "cap", "car", "card", "cargo", "cat", "cave", "chair",
        "chalk", "cheek", "chef", "chess", "chin", "city", "clay", "cliff", "clock", "cloud",
        "coat", "coin", "cold", "comet", "cook", "coral", "corn", "cow", "crab", "crane",
        "crown", "cup", "daisy", "dance", "dawn", "deer", "desk", "dice", "dish", "dog",
        "door", "dove", "dream", "dress", "drum", "duck", "dust", "eagle", "earth", "echo",
        "egg", "elbow", "elm", "ember", "fair", "farm", "fern", "field", "fig", "fish",
        "flag", "flame", "flute", "fog", "font", "fork", "fox", "frog", "frost", "fruit",
        "game", "gate", "gift", "glass", "glove", "goat", "gold", "grape", "grass", "gull",
        "hair", "hall", "hand", "harp", "hat", "hawk", "heart", "hill", "honey", "hook",
        "horse", "house", "ice", "ink", "iron", "island", "ivy", "jam", "jar", "jazz",
        "jelly", "jet", "joke", "juice", "kayak", "kettle", "key", "kite", "knee", "knife",
        "lake", "lamp", "leaf", "lemon", "lily", "lime", "lion", "lock", "loft", "lunar",
        "maple", "map", "mask", "meadow", "melon", "milk", "mint", "moon", "moss", "mouse",
        "mud", "nail", "nest", "net", "night", "noble", "north", "nose", "nut", "oak",
        "oar", "ocean", "olive", "onion", "orbit", "otter", "owl", "paint", "palm", "pan",
        "paper", "park", "pearl", "pen", "piano", "pig", "pilot", "pine", "plum", "pond",
        "pony", "pot", "quiet", "quilt", "rabbit", "rain", "raven", "reed", "rice", "ring",
        "river", "road", "robin", "rock", "roof", "rose", "rope", "sail", "salt", "sand",
        "scarf", "sea", "seed", "shell", "ship", "shoe", "silk", "sky", "snow", "sock",
        "sofa", "spoon", "star", "stone", "storm", "sugar", "sun", "swan", "table", "tea",
        "tent", "tiger", "toast", "tower", "train", "tree", "tulip", "vase", "wave", "whale",
        "wind", "wolf", "wood", "yarn", "zebra", "zinc",
    ];

    private static string Pool(GeneratorOptions options)
    {
        var pool = (options.Lower ? LowerChars : "") + (options.Upper ? UpperChars : "")
            + (options.Digits ? DigitChars : "") + (options.Symbols ? SymbolChars : "");
        // Bez zaškrtnuté sady se heslo složí z malých písmen.
        if (pool.Length == 0) pool = LowerChars;
        return options.AvoidAmbiguous ? new string(pool.Where(c => !Ambiguous.Contains(c)).ToArray()) : pool;
    }

    /// <summary>
    /// S vlastním klíčem (aspoň 6 znaků) dá stejný klíč a stejné nastavení vždy stejné heslo;
    /// bez klíče se losuje.
    /// </summary>
    public static string Generate(GeneratorOptions options)
    {
        var pool = Pool(options);
        var length = options.Length;
        var chars = new char[length];
        if (options.UseCustomKey && options.CustomKey.Length >= 6)
        {
            // Nastavení slouží jako sůl, takže jiné nastavení dá jiné heslo.
            var salt = Encoding.UTF8.GetBytes($"{length}|{pool}");
            var bytes = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(options.CustomKey), salt,
                100_000, HashAlgorithmName.SHA256, length * 4);
            for (int i = 0; i < length; i++)
            {
                chars[i] = pool[(int)(BitConverter.ToUInt32(bytes, i * 4) % (uint)pool.Length)];
            }
            Crypto.Wipe(bytes);
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                chars[i] = pool[RandomNumberGenerator.GetInt32(pool.Length)];
            }
        }
        return new string(chars);
    }

    /// <summary>Náhodná slova spojená pomlčkou.</summary>
    public static string GeneratePassphrase(int words, bool capitalize)
    {
        var picked = new string[words];
        for (int i = 0; i < words; i++)
        {
            var word = Words[RandomNumberGenerator.GetInt32(Words.Length)];
            picked[i] = capitalize ? char.ToUpperInvariant(word[0]) + word[1..] : word;
        }
        return string.Join("-", picked);
    }

    /// <summary>Odhad entropie: délka × log2 velikosti použitých sad znaků.</summary>
    public static (string label, double fill, string brushKey) Strength(string password)
    {
        if (string.IsNullOrEmpty(password))
        {
            return (L.T("Strength.None"), 0, "MutedBrush");
        }

        int pool = (password.Any(char.IsAsciiLetterLower) ? 26 : 0)
            + (password.Any(char.IsAsciiLetterUpper) ? 26 : 0)
            + (password.Any(char.IsAsciiDigit) ? 10 : 0)
            + (password.Any(c => !char.IsAsciiLetterOrDigit(c)) ? 33 : 0);
        int bits = (int)(password.Length * Math.Log2(pool));
        double fill = Math.Min(1.0, bits / 100.0);

        return bits switch
        {
            < 40 => (L.F("Strength.Weak", bits), fill, "DangerBrush"),
            < 60 => (L.F("Strength.Fair", bits), fill, "WarnBrush"),
            < 80 => (L.F("Strength.Strong", bits), fill, "OkBrush"),
            _ => (L.F("Strength.VeryStrong", bits), fill, "OkBrush"),
        };
    }
}
