using System.IO;
using System.Reflection;

namespace TrezorHesel;

/// <summary>Údaje o aplikaci pro okno O aplikaci a diagnostiku.</summary>
public static class AppInfo
{
    private static readonly Assembly Assembly = typeof(AppInfo).Assembly;

    public static string Name => L.T("App.Name");

    public static string Version => Assembly.GetName().Version?.ToString(3) ?? "";

    public static string Author => Assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "";

    public static string Copyright => Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "";

    /// <summary>Čas zápisu sestaveného souboru.</summary>
    public static DateTime BuildDate => File.GetLastWriteTime(Assembly.Location);

    public static string Runtime => Environment.Version.ToString();

    public static string Diagnostics =>
        $"{Name} {Version}\n"
        + $"{L.T("About.Build")}: {BuildDate:yyyy-MM-dd HH:mm}\n"
        + $"{L.T("About.Runtime")}: .NET {Runtime}\n"
        + $"OS: {Environment.OSVersion}\n"
        + $"{L.T("About.DataFolder")}: {VaultStore.BaseDir}";
}
