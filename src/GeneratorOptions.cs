namespace TrezorHesel;

/// <summary>Poslední nastavení generátoru; ukládá se v AppSettings.</summary>
public class GeneratorOptions
{
    public int Length { get; set; } = 20;
    public bool Lower { get; set; } = true;
    public bool Upper { get; set; } = true;
    public bool Digits { get; set; } = true;
    public bool Symbols { get; set; } = true;
    public bool AvoidAmbiguous { get; set; }
    public bool UseCustomKey { get; set; }
    public string CustomKey { get; set; } = "";
}
