using System.Windows.Input;

namespace TrezorHesel;

/// <summary>Globální klávesová zkratka, v nastavení uložená jako text, např. „Ctrl+Alt+P“.</summary>
public class HotkeyDef
{
    public ModifierKeys Modifiers { get; }
    public Key Key { get; }

    public HotkeyDef(ModifierKeys modifiers, Key key)
    {
        Modifiers = modifiers;
        Key = key;
    }

    /// <summary>Aspoň jeden modifikátor a klávesa, která sama modifikátorem není.</summary>
    public bool IsValid => (Modifiers & (ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift | ModifierKeys.Windows)) != 0
        && Key is not (Key.None or Key.LeftCtrl or Key.RightCtrl or Key.LeftAlt or Key.RightAlt
            or Key.LeftShift or Key.RightShift or Key.LWin or Key.RWin or Key.System);

    public override string ToString()
    {
        var parts = new List<string>();
        if (Modifiers.HasFlag(ModifierKeys.Control)) parts.Add("Ctrl");
        if (Modifiers.HasFlag(ModifierKeys.Alt)) parts.Add("Alt");
        if (Modifiers.HasFlag(ModifierKeys.Shift)) parts.Add("Shift");
        if (Modifiers.HasFlag(ModifierKeys.Windows)) parts.Add("Win");
        parts.Add(Key.ToString());
        return string.Join("+", parts);
    }

    /// <summary>Text, který nejde přečíst, dá neplatnou zkratku místo výjimky.</summary>
    public static HotkeyDef Parse(string text)
    {
        var modifiers = ModifierKeys.None;
        var key = Key.None;
        foreach (var part in text.Split('+', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            switch (part.ToLowerInvariant())
            {
                case "ctrl": modifiers |= ModifierKeys.Control; break;
                case "alt": modifiers |= ModifierKeys.Alt; break;
                case "shift": modifiers |= ModifierKeys.Shift; break;
                case "win": modifiers |= ModifierKeys.Windows; break;
                default:
                    if (!Enum.TryParse(part, true, out key)) return new HotkeyDef(ModifierKeys.None, Key.None);
                    break;
            }
        }
        return new HotkeyDef(modifiers, key);
    }
}
