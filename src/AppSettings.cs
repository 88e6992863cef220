using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TrezorHesel;

/// <summary>Nastavení aplikace v settings.json vedle trezoru.</summary>
public class AppSettings
{
    private static readonly JsonSerializerOptions Json = new()
    {
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() },
    };

    private static AppSettings? _current;

    /// <summary>Načte se jednou, při prvním použití.</summary>
    public static AppSettings Current => _current ??= Load();

    private static string FilePath => Path.Combine(VaultStore.BaseDir, "settings.json");

    public GeneratorOptions Generator { get; set; } = new();
    /// <summary>0 = nikdy.</summary>
    public int AutoLockSeconds { get; set; } = 300;
    public int ClipboardSeconds { get; set; } = 30;
    public ThemeMode Theme { get; set; } = ThemeMode.System;
    public Language Language { get; set; } = Language.Czech;
    public bool GlobalHotkeys { get; set; } = true;
    public bool TrayOnClose { get; set; } = true;
    /// <summary>Text HotkeyDef; prázdný = bez zkratky.</summary>
    public string HotkeySearch { get; set; } = "Ctrl+Shift+Space";
    public string HotkeyAdd { get; set; } = "Ctrl+Alt+N";

    /// <summary>Chybějící nebo nečitelný soubor dá výchozí nastavení.</summary>
    public static AppSettings Load()
    {
        try
        {
            return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath), Json) ?? new();
        }
        catch
        {
            return new();
        }
    }

    public void Save()
    {
        Directory.CreateDirectory(VaultStore.BaseDir);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this, Json));
    }
}
