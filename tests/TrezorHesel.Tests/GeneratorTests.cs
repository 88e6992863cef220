using TrezorHesel;
using Xunit;

namespace TrezorHesel.Tests;

public class GeneratorTests
{
    [Fact]
    public void GenerateKeepsLengthAndTickedSets()
    {
        var digits = PasswordGenerator.Generate(new GeneratorOptions { Length = 64, Lower = false, Upper = false, Symbols = false });
        Assert.Equal(64, digits.Length);
        Assert.All(digits, c => Assert.True(char.IsAsciiDigit(c)));

        var clear = PasswordGenerator.Generate(new GeneratorOptions { Length = 64, AvoidAmbiguous = true });
        Assert.DoesNotContain(clear, c => "0O1lI".Contains(c));
        Assert.All(clear, c => Assert.True(char.IsAsciiLetterOrDigit(c) || "!@#$%*+-".Contains(c)));

        var none = PasswordGenerator.Generate(new GeneratorOptions { Lower = false, Upper = false, Digits = false, Symbols = false });
        Assert.All(none, c => Assert.True(char.IsAsciiLetterLower(c)));
    }

    [Fact]
    public void CustomKeyIsRepeatable_EmptyKeyIsRandom()
    {
        var options = new GeneratorOptions { UseCustomKey = true, CustomKey = "muj-klic" };
        var first = PasswordGenerator.Generate(options);
        Assert.Equal(first, PasswordGenerator.Generate(options));
        Assert.NotEqual(first, PasswordGenerator.Generate(new GeneratorOptions { UseCustomKey = true, CustomKey = "jiny-klic" }));
        Assert.NotEqual(first, PasswordGenerator.Generate(new GeneratorOptions { UseCustomKey = true, CustomKey = "muj-klic", Length = 21 })[..20]);

        var random = new GeneratorOptions { UseCustomKey = true, CustomKey = "" };
        Assert.NotEqual(PasswordGenerator.Generate(random), PasswordGenerator.Generate(random));
    }

    [Fact]
    public void PassphraseHasAskedWords()
    {
        var words = PasswordGenerator.GeneratePassphrase(4, true).Split('-');
        Assert.Equal(4, words.Length);
        Assert.All(words, w => Assert.True(char.IsUpper(w[0])));
    }

    [Fact]
    public void StrengthRanksPasswords()
    {
        var none = PasswordGenerator.Strength("");
        Assert.Equal(L.T("Strength.None"), none.label);
        Assert.Equal(0, none.fill);

        var weak = PasswordGenerator.Strength("abcdef");
        var strong = PasswordGenerator.Strength("Tr0ub4dor&3-horse-Battery");
        Assert.True(weak.fill < strong.fill);
        Assert.Equal(L.F("Strength.Weak", 28), weak.label);
        Assert.NotEqual(weak.brushKey, strong.brushKey);
    }
}
