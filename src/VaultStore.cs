using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TrezorHesel;

/// <summary>
/// Šifrovaný sef s hesly.
///
/// Ve formátu 2 (aktuálním) stojí vedle hlavního hesla druhý přístup – záchranný
/// kód. Klíč šifrující trezor je jeden a náhodný; k němu se dá dostat hlavním
/// heslem i záchranným kódem. Proto může záchranný kód pomoct i kdyby se hlavní
/// heslo ztratilo.
///
/// Ve formátu 1 (starý) existuje jen hlavní heslo a klíč je z něj odvozený. Starý
/// formát lze převést na 2 přes <see cref="EnableRecovery"/>.
/// </summary>
public class VaultStore
{
    /// <summary>
    /// Only this many of the newest vault-*.tzr copies stay in zalohy. MakeBackup deletes the rest
    /// on every backed-up save.
    /// </summary>
    private const int KeepBackups = 20;

    // Kde je trezor: %APPDATA%\PasswordVault, případně starší %APPDATA%\TrezorHesel.
    // Proměnná TREZOR_HOME cestu přepíše – hlavně pro testy, aby běžely nad
    // čerstvou prázdnou složkou místo reálného sefu.
    public static string BaseDir { get; set; } = ResolveBaseDir();

    /// <summary>
    /// The order matters: TREZOR_HOME wins, then the legacy folder, then the new default. A
    /// non-empty TREZOR_HOME is returned unchecked, even if the folder does not exist.
    /// </summary>
    private static string ResolveBaseDir()
    {
        // TREZOR_HOME má přednost před výchozím umístěním.
        var envHome = Environment.GetEnvironmentVariable("TREZOR_HOME");
        if (!string.IsNullOrEmpty(envHome))
        {
            return envHome;
        }
        var roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        var home = Path.Combine(roaming, "PasswordVault");
        // Staré umístění AppData\Roaming\TrezorHesel se použije jen tehdy, když nové
        // ještě neexistuje a ve starém už je vault.tzr.
        var legacy = Path.Combine(roaming, "TrezorHesel");
        // As soon as PasswordVault exists, the legacy folder is ignored, even if it still holds a
        // vault.
        if (!Directory.Exists(home) && File.Exists(Path.Combine(legacy, "vault.tzr")))
        {
            return legacy;
        }
        return home;
    }

    public static string VaultPath => Path.Combine(BaseDir, "vault.tzr");
    public static string BackupDir => Path.Combine(BaseDir, "zalohy");

    public VaultData Data { get; private set; } = new();

    private static readonly JsonSerializerOptions Json = new()
    {
        WriteIndented = true,
        // Čeština a znaky v heslech se neescapují na \uXXXX.
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    // Klíč trezoru; null znamená, že je trezor zamčený.
    private byte[] _masterKey;
    // Klíč trezoru zabalený pod hlavní heslo a pod záchranný kód (formát 2).
    // Zůstávají v paměti, dokud je trezor odemčen, aby Save dokázal znovu zapsat,
    // aniž by si pamatoval hesla. Ve formátu 1 je _passwordWrap null.
    private KeyWrap _passwordWrap;
    private KeyWrap _recoveryWrap;
    /// <summary>
    /// These two are read only in format 1 (_passwordWrap null). In format 2 they are ignored.
    /// </summary>
    private byte[] _legacySalt = Array.Empty<byte>();
    private int _legacyIterations = 600000;

    public bool IsUnlocked => _masterKey != null;
    public static bool Exists => File.Exists(VaultPath);

    /// <summary>Jestli je to starý sef ve verzi 1. Ten má jen hlavní heslo a nemá
    /// záchranný kód; lze ho převést na formát 2.</summary>
    public bool IsLegacyFormat => IsUnlocked && _passwordWrap == null;
    /// <summary>Jestli má odemčený trezor i záchranný kód, který pomůže, kdyby se
    /// hlavní heslo ztratilo.</summary>
    public bool HasRecoveryCode => _recoveryWrap != null;

    /// <summary>Jestli daný sef má záchranný kód, aniž by se nejdřív musel odemknout.</summary>
    public static bool FileHasRecoveryCode(string path = null)
    {
        // Any read or parse failure reports false, so a missing or corrupt file counts as having
        // no recovery code. An empty Data string also counts as none.
        try
        {
            var raw = JsonSerializer.Deserialize<VaultFile>(File.ReadAllText(path ?? VaultPath), Json);
            return raw?.RecoveryWrap?.Data?.Length > 0;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>Vytvoří čerstvý prázdný sef se zadaným heslem a vrátí záchranný kód.</summary>
    public string Create(string masterPassword)
    {
        // Recovery codes are wrapped in normalized form because UnlockWithRecoveryCode normalizes
        // its input too. Wrapping the raw code would make typed variants fail.
        _masterKey = RandomNumberGenerator.GetBytes(32);
        _passwordWrap = Wrap(_masterKey, masterPassword, 600000);
        var recovery = RecoveryCode.Generate();
        _recoveryWrap = Wrap(_masterKey, RecoveryCode.Normalize(recovery), 200000);
        Data = new VaultData { Created = DateTime.Now };
        Save(backup: false);
        return recovery;
    }

    // Zabalí klíč trezoru pod daný tajný údaj (hlavní heslo nebo záchranný kód).
    private static KeyWrap Wrap(byte[] masterKey, string secret, int iterations)
    {
        // Each wrap gets a fresh salt, so re-wrapping the same key under the same secret still
        // yields different stored values.
        var salt = Crypto.NewSalt();
        var key = Crypto.DeriveKey(secret, salt, iterations);
        (byte[] nonce, byte[] data) = Crypto.Encrypt(key, masterKey);
        Crypto.Wipe(key);
        return new KeyWrap
        {
            Salt = Convert.ToBase64String(salt),
            Iterations = iterations,
            Nonce = Convert.ToBase64String(nonce),
            Data = Convert.ToBase64String(data),
        };
    }

    /// <summary>
    /// Iterations come from the wrap itself, so the 600000 password wrap and the 200000 recovery
    /// wrap each unwrap with their own count. The derived key is wiped even when decryption throws.
    /// </summary>
    private static byte[] Unwrap(KeyWrap wrap, string secret)
    {
        var key = Crypto.DeriveKey(secret, Convert.FromBase64String(wrap.Salt), wrap.Iterations);
        try
        {
            return Crypto.Decrypt(key, Convert.FromBase64String(wrap.Nonce), Convert.FromBase64String(wrap.Data));
        }
        finally
        {
            Crypto.Wipe(key);
        }
    }

    /// <summary>
    /// Odemkne hlavním heslem. Při špatném hesle nebo nečitelném souboru vyhodí výjimku.
    /// </summary>
    public void Unlock(string masterPassword)
    {
        LoadFrom(VaultPath, masterPassword, recovery: false, adopt: true);
    }

    /// <summary>
    /// Odemkne pomocí záchranného kódu – když se hlavní heslo ztratilo.
    /// </summary>
    public void UnlockWithRecoveryCode(string code)
    {
        LoadFrom(VaultPath, RecoveryCode.Normalize(code), recovery: true, adopt: true);
    }

    /// <summary>Načte zálohu (formát 1 i 2) hlavním heslem a uloží ji jako
    /// aktuální trezor.</summary>
    public void ImportBackup(string path, string masterPassword)
    {
        LoadFrom(path, masterPassword, recovery: false, adopt: true);
        Save(backup: true);
    }

    /// <summary>
    /// Nothing in the instance is changed until decryption and parsing succeed, so a failed unlock
    /// leaves the current state intact. With adopt false the key is wiped and nothing is kept.
    /// </summary>
    private void LoadFrom(string path, string secret, bool recovery, bool adopt)
    {
        var text = File.ReadAllText(path);
        var file = JsonSerializer.Deserialize<VaultFile>(text, Json)
            ?? throw new InvalidDataException("Soubor trezoru nelze přečíst.");
        if (string.IsNullOrEmpty(file.Data))
        {
            throw new InvalidDataException("Soubor není platný trezor.");
        }

        byte[] key;
        KeyWrap pw = null, rc = null;
        byte[] legacySalt = Array.Empty<byte>();
        int legacyIterations = 600000;

        // The format is decided by whether PasswordWrap is present, not by the Version field.
        if (file.PasswordWrap != null)
        {
            var wrap = recovery ? file.RecoveryWrap : file.PasswordWrap;
            if (wrap == null)
            {
                throw new InvalidOperationException("K tomuhle trezoru není záchranný kód.");
            }
            key = Unwrap(wrap, secret);
            pw = file.PasswordWrap;
            rc = file.RecoveryWrap;
        }
        else
        {
            if (recovery)
            {
                throw new InvalidOperationException("Tenhle trezor byl založený dřív, než existoval záchranný kód.");
            }
            if (string.IsNullOrEmpty(file.Salt))
            {
                throw new InvalidDataException("Soubor není platný trezor.");
            }
            legacySalt = Convert.FromBase64String(file.Salt);
            // A missing or zero Iterations value falls back to 600000.
            legacyIterations = file.Iterations > 0 ? file.Iterations : 600000;
            key = Crypto.DeriveKey(secret, legacySalt, legacyIterations);
        }

        VaultData data;
        try
        {
            // In format 1 any password derives some key, so a wrong password shows up only when
            // this decryption fails.
            var plain = Crypto.Decrypt(
                key,
                Convert.FromBase64String(file.Nonce),
                Convert.FromBase64String(file.Data));
            data = JsonSerializer.Deserialize<VaultData>(Encoding.UTF8.GetString(plain), Json)
                ?? new VaultData();
            Crypto.Wipe(plain);
        }
        catch
        {
            // On any failure the derived key is wiped before rethrowing, so a rejected secret
            // leaves no key behind.
            Crypto.Wipe(key);
            throw;
        }

        if (!adopt)
        {
            Crypto.Wipe(key);
            return;
        }

        Crypto.Wipe(_masterKey);
        _masterKey = key;
        _passwordWrap = pw;
        _recoveryWrap = rc;
        _legacySalt = legacySalt;
        _legacyIterations = legacyIterations;
        Data = data;
    }

    /// <summary>Ověří heslo, aniž by změnilo odemknutý trezor.</summary>
    public bool VerifyPassword(string password)
    {
        try
        {
            // This checks against the file on disk, not the in-memory state. Only crypto and
            // Base64 errors mean "wrong". Other errors, such as a missing file or
            // InvalidDataException, propagate to the caller.
            LoadFrom(VaultPath, password, recovery: false, adopt: false);
            return true;
        }
        catch (CryptographicException) { return false; }
        catch (FormatException) { return false; }
    }

    /// <summary>Přepne sef na formát 2 a vrátí nový záchranný kód.
    /// Klíč trezoru se vygeneruje nový a zabalí se pod zadané heslo i pod záchranný kód.
    /// </summary>
    public string EnableRecovery(string currentPassword)
    {
        Require();
        var recovery = RecoveryCode.Generate();
        // Znovu se generuje i klíč trezoru: starý je ve formátu 1 odvozený z hesla,
        // takže ho nestačí jen přebalit.
        var newMaster = RandomNumberGenerator.GetBytes(32);
        // The password given here is used as-is for the new wrap. A new master key means every
        // entry is re-encrypted on the following Save.
        _passwordWrap = Wrap(newMaster, currentPassword, 600000);
        _recoveryWrap = Wrap(newMaster, RecoveryCode.Normalize(recovery), 200000);
        Crypto.Wipe(_masterKey);
        _masterKey = newMaster;
        // _legacySalt is cleared because a non-null _passwordWrap now makes SerializeEncrypted
        // write format 2.
        _legacySalt = Array.Empty<byte>();
        Save(backup: true);
        return recovery;
    }

    /// <summary>Vytvoří nový záchranný kód (jen formát 2), např. když mohl starý uniknout.</summary>
    public string ResetRecoveryCode()
    {
        Require();
        if (_passwordWrap == null)
        {
            throw new InvalidOperationException("Trezor je ve starém formátu.");
        }
        var recovery = RecoveryCode.Generate();
        // Only the recovery wrap changes. The master key and the password wrap stay as they are,
        // so the main password keeps working.
        _recoveryWrap = Wrap(_masterKey, RecoveryCode.Normalize(recovery), 200000);
        Save(backup: true);
        return recovery;
    }

    /// <summary>Uloží odemčený trezor pod jiným heslem. Ve formátu 2 se klíč
    /// trezoru nemění, jen se přebalí; ve formátu 1 se odvodí z nového hesla.</summary>
    public void ChangeMasterPassword(string newPassword)
    {
        Require();
        // In format 2 only the password wrap is replaced, so the existing recovery code stays
        // valid. In format 1 a new salt and key replace the old ones.
        if (_passwordWrap != null)
        {
            _passwordWrap = Wrap(_masterKey, newPassword, 600000);
        }
        else
        {
            var salt = Crypto.NewSalt();
            var key = Crypto.DeriveKey(newPassword, salt, 600000);
            Crypto.Wipe(_masterKey);
            _masterKey = key;
            _legacySalt = salt;
            _legacyIterations = 600000;
        }
        Save(backup: true);
    }

    /// <summary>
    /// Uloží se atomicky. Zápis proběhne do dočasného souboru a pak se zaměňuje,
    /// takže nikdy nezůstane napůl zapsaný vault.tzr.
    /// </summary>
    public void Save(bool backup = true)
    {
        // The backup is taken before writing, so the copy holds the previous state.
        // CreateDirectory must come first for the very first save.
        Require();
        Directory.CreateDirectory(BaseDir);
        if (backup && File.Exists(VaultPath))
        {
            MakeBackup();
        }

        var json = SerializeEncrypted();

        // The temp file sits next to vault.tzr. File.Replace needs an existing destination, hence
        // the Move branch for a first save.
        var tmp = VaultPath + ".tmp";
        File.WriteAllText(tmp, json, Encoding.UTF8);
        if (File.Exists(VaultPath))
        {
            File.Replace(tmp, VaultPath, destinationBackupFileName: null);
        }
        else
        {
            File.Move(tmp, VaultPath);
        }
    }

    /// <summary>Exportuje šifrovaný sef na cílové místo, bez čitelného textu.</summary>
    public void ExportTo(string path)
    {
        // This writes directly to the target without the temp-file swap or a backup. The content
        // is the same encrypted format as vault.tzr.
        File.WriteAllText(path, SerializeEncrypted(), Encoding.UTF8);
    }

    private string SerializeEncrypted()
    {
        Require();
        var plain = JsonSerializer.SerializeToUtf8Bytes(Data, Json);
        (byte[] nonce, byte[] cipher) = Crypto.Encrypt(_masterKey, plain);
        Crypto.Wipe(plain);

        var file = new VaultFile
        {
            Nonce = Convert.ToBase64String(nonce),
            Data = Convert.ToBase64String(cipher),
            Updated = DateTime.Now,
        };
        if (_passwordWrap != null)
        {
            file.Version = 2;
            file.PasswordWrap = _passwordWrap;
            file.RecoveryWrap = _recoveryWrap;
            // Salt is written empty in format 2. LoadFrom never reads it there, because
            // PasswordWrap takes precedence.
            file.Salt = "";
        }
        else
        {
            file.Version = 1;
            file.Salt = Convert.ToBase64String(_legacySalt);
            file.Iterations = _legacyIterations;
        }

        return JsonSerializer.Serialize(file, Json);
    }

    /// <summary>
    /// Names have sub-millisecond resolution, so two saves within the same second keep two backups.
    /// yyyyMMdd-HHmmss-fffffff is fixed-width, which makes name order equal time order for the pruning
    /// below. Every failure is swallowed.
    /// </summary>
    private static void MakeBackup()
    {
        try
        {
            Directory.CreateDirectory(BackupDir);
            // Záloha se pojmenuje podle času uložení.
            var name = $"vault-{DateTime.Now:yyyyMMdd-HHmmss-fffffff}.tzr";
            File.Copy(VaultPath, Path.Combine(BackupDir, name), overwrite: true);

            // Nechá se jen KeepBackups nejnovějších záloh, starší se smažou.
            foreach (var old in new DirectoryInfo(BackupDir).GetFiles("vault-*.tzr")
                .OrderByDescending(f => f.Name)
                .Skip(KeepBackups))
            {
                old.Delete();
            }
        }
        catch
        {
            // Selhání zálohy nesmí zastavit ukládání.
        }
    }

    /// <summary>
    /// Data is replaced so entries are no longer reachable from a locked store.
    /// </summary>
    public void Lock()
    {
        Crypto.Wipe(_masterKey);
        _masterKey = null;
        _passwordWrap = null;
        _recoveryWrap = null;
        _legacySalt = Array.Empty<byte>();
        Data = new VaultData();
    }

    /// <summary>
    /// Every operation that reads or writes the key calls this first.
    /// </summary>
    private void Require()
    {
        if (_masterKey == null)
        {
            throw new InvalidOperationException("Trezor je zamčený.");
        }
    }
}
