/*
 * Round-trips application settings through a JSON file and checks that a corrupt file yields
 * defaults, then checks text lookup, recovery code generation and normalisation, and which entry
 * fields search looks at.
 */
using TrezorHesel;
using Xunit;

namespace TrezorHesel.Tests;

/// <summary>
/// The xUnit collection runs these tests one at a time with other classes in the same collection,
/// not in parallel.
/// </summary>
[Collection("BaseDir")]
public class SettingsAndTextTests : TempBaseDir
{
    [Fact]
    public void SettingsSurviveSaveAndLoad_CorruptFileGivesDefaults()
    {
        var settings = new AppSettings { Theme = ThemeMode.Dark, Language = Language.German, HotkeySearch = "Ctrl+Alt+K" };
        settings.Generator.Length = 33;
        settings.Save();
        // The theme is written as its enum name in quotes, not as a number.
        Assert.Contains("\"Dark\"", File.ReadAllText(Path.Combine(Dir, "settings.json")));

        var loaded = AppSettings.Load();
        Assert.Equal((ThemeMode.Dark, Language.German, "Ctrl+Alt+K", 33),
            (loaded.Theme, loaded.Language, loaded.HotkeySearch, loaded.Generator.Length));

        // Malformed JSON must not throw; Load falls back to defaults instead.
        File.WriteAllText(Path.Combine(Dir, "settings.json"), "{ nic");
        var defaults = AppSettings.Load();
        Assert.Equal((ThemeMode.System, Language.Czech, 300, 20),
            (defaults.Theme, defaults.Language, defaults.AutoLockSeconds, defaults.Generator.Length));
    }

    [Fact]
    public void TextTableFallsBackToKeyAndFillsTemplates()
    {
        // A key missing from the text table comes back unchanged.
        Assert.Equal("Nic.Takoveho", L.T("Nic.Takoveho"));
        Assert.Contains("12", L.F("Strength.Weak", 12));
        Assert.DoesNotContain("{0}", L.F("Strength.Weak", 12));
    }

    [Fact]
    public void RecoveryCodeFormatting()
    {
        var code = RecoveryCode.Generate();
        Assert.Matches("^([A-Z2-9]{5}-){5}[A-Z2-9]{5}$", code);
        Assert.DoesNotContain(code, c => "01OIL".Contains(c));
        // Format uppercases, drops spaces and dashes, and regroups by five: ab cd-efg becomes
        // ABCDEFG, then ABCDE-FG.
        Assert.Equal("ABCDE-FG", RecoveryCode.Format("ab cd-efg"));
        Assert.False(RecoveryCode.IsComplete(code[..^1]));
        // IsComplete ignores case and separators but needs every character.
        Assert.True(RecoveryCode.IsComplete(code.ToLowerInvariant().Replace("-", " ")));
    }

    [Fact]
    public void EntryMatchesTitleUserOrUrl()
    {
        var entry = new PasswordEntry { Title = "Seznam", Username = "Jana", Url = "https://posta.cz", Notes = "tajne" };
        Assert.True(entry.Matches(""));
        Assert.True(entry.Matches("SEZ"));
        Assert.True(entry.Matches("jan"));
        Assert.True(entry.Matches("posta"));
        // Notes are never searched.
        Assert.False(entry.Matches("tajne"));
    }
}
