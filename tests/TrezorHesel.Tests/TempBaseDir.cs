using TrezorHesel;

namespace TrezorHesel.Tests;

/// <summary>
/// Points VaultStore.BaseDir at a fresh temporary folder for each test. BaseDir is static, so the
/// classes built on this share the collection "BaseDir" and run one after another.
/// </summary>
public abstract class TempBaseDir : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "trezor-" + Guid.NewGuid().ToString("N"));

    protected TempBaseDir() => VaultStore.BaseDir = Dir;

    public void Dispose()
    {
        if (Directory.Exists(Dir)) Directory.Delete(Dir, recursive: true);
    }
}
