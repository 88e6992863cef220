/*
 * Exercises the encrypted vault end to end in a scratch directory: creating it with a master
 * password returns a recovery code, and each test reopens the file with fresh VaultStore instances
 * to see what still unlocks it. Covered are password change and recovery code reset, reading and
 * converting a format 1 file, export and import, rotating backups and password verification.
 */
using System.Security.Cryptography;
using System.Text.Json;
using TrezorHesel;
using Xunit;

namespace TrezorHesel.Tests;

[Collection("BaseDir")]
public class VaultStoreTests : TempBaseDir
{
    /// <summary>
    /// Creates a vault, adds one entry and saves it; the recovery code returned by Create is passed
    /// out for the tests that need it.
    /// </summary>
    private static VaultStore CreateWithEntry(string password, out string code)
    {
        var store = new VaultStore();
        code = store.Create(password);
        store.Data.Entries.Add(new PasswordEntry { Title = "Mail", Username = "jan", Password = "tajne" });
        store.Save();
        return store;
    }

    [Fact]
    public void CreateThenUnlockGivesEntries_WrongPasswordStaysLocked()
    {
        CreateWithEntry("heslo1234", out _);

        var wrong = new VaultStore();
        // A wrong password surfaces as a CryptographicException and leaves the instance locked.
        Assert.ThrowsAny<CryptographicException>(() => wrong.Unlock("jine-heslo"));
        Assert.False(wrong.IsUnlocked);

        var store = new VaultStore();
        store.Unlock("heslo1234");
        Assert.True(store.IsUnlocked);
        var entry = Assert.Single(store.Data.Entries);
        Assert.Equal(("Mail", "jan", "tajne"), (entry.Title, entry.Username, entry.Password));
    }

    [Fact]
    public void RecoveryCodeOpensInAnyCaseWithoutDashes()
    {
        CreateWithEntry("heslo1234", out var code);

        // A freshly generated code that does not belong to this vault fails the same way as a
        // wrong password.
        Assert.ThrowsAny<CryptographicException>(() => new VaultStore().UnlockWithRecoveryCode(RecoveryCode.Generate()));

        var store = new VaultStore();
        store.UnlockWithRecoveryCode(code.Replace("-", "").ToLowerInvariant());
        Assert.Single(store.Data.Entries);
    }

    [Fact]
    public void ChangePasswordKeepsRecoveryCode_ResetReplacesIt()
    {
        var store = CreateWithEntry("heslo1234", out var code);
        // After the change the old password fails, but the recovery code from Create still opens
        // the vault.
        store.ChangeMasterPassword("nove-heslo");

        Assert.ThrowsAny<CryptographicException>(() => new VaultStore().Unlock("heslo1234"));
        new VaultStore().Unlock("nove-heslo");
        new VaultStore().UnlockWithRecoveryCode(code);

        // Resetting issues a new code and the old one stops working, while the entries stay
        // readable with the new one.
        var newCode = store.ResetRecoveryCode();
        Assert.ThrowsAny<CryptographicException>(() => new VaultStore().UnlockWithRecoveryCode(code));
        var reopened = new VaultStore();
        reopened.UnlockWithRecoveryCode(newCode);
        Assert.Single(reopened.Data.Entries);
    }

    [Fact]
    public void LegacyFormatUnlocks_AndEnableRecoveryConvertsIt()
    {
        // Format 1: the key comes straight from the password, no wraps.
        Directory.CreateDirectory(Dir);
        var salt = Crypto.NewSalt();
        var key = Crypto.DeriveKey("stare-heslo", salt, 1000);
        var data = new VaultData { Entries = [new PasswordEntry { Title = "Banka" }] };
        var (nonce, cipher) = Crypto.Encrypt(key, JsonSerializer.SerializeToUtf8Bytes(data));
        File.WriteAllText(VaultStore.VaultPath, JsonSerializer.Serialize(new VaultFile
        {
            Version = 1,
            Salt = Convert.ToBase64String(salt),
            Iterations = 1000,
            Nonce = Convert.ToBase64String(nonce),
            Data = Convert.ToBase64String(cipher),
        }));
        // With no recovery data in the file, FileHasRecoveryCode reports false.
        Assert.False(VaultStore.FileHasRecoveryCode());

        var store = new VaultStore();
        store.Unlock("stare-heslo");
        Assert.True(store.IsLegacyFormat);
        Assert.Equal("Banka", Assert.Single(store.Data.Entries).Title);
        // On a format 1 file a recovery code attempt throws InvalidOperationException, not a
        // decryption error.
        Assert.Throws<InvalidOperationException>(() => new VaultStore().UnlockWithRecoveryCode(RecoveryCode.Generate()));

        // EnableRecovery takes the current password, rewrites the file so it is no longer in the
        // legacy format, and returns a code that opens it.
        var code = store.EnableRecovery("stare-heslo");
        Assert.True(VaultStore.FileHasRecoveryCode());
        var converted = new VaultStore();
        converted.UnlockWithRecoveryCode(code);
        Assert.False(converted.IsLegacyFormat);
        Assert.Equal("Banka", Assert.Single(converted.Data.Entries).Title);
    }

    [Fact]
    public void ExportThenImportBringsEntriesBack()
    {
        var store = CreateWithEntry("heslo1234", out _);
        var export = Path.Combine(Dir, "export.tzr");
        store.ExportTo(export);

        // Emptying and saving first shows that the entry really comes back from the export, and
        // the reopened store proves the import was written to disk.
        store.Data.Entries.Clear();
        store.Save();
        store.ImportBackup(export, "heslo1234");
        Assert.Single(store.Data.Entries);

        var reopened = new VaultStore();
        reopened.Unlock("heslo1234");
        Assert.Single(reopened.Data.Entries);
    }

    [Fact]
    public void EverySaveKeepsABackup_OnlyTheNewest20Stay()
    {
        var store = CreateWithEntry("heslo1234", out _);
        store.Save();
        // The helper's save plus this one leave two backup copies.
        Assert.Equal(2, Directory.GetFiles(VaultStore.BackupDir, "vault-*.tzr").Length);

        for (int i = 0; i < 25; i++)
        {
            store.Data.Entries[0].Notes = i.ToString();
            store.Save();
        }
        var left = Directory.GetFiles(VaultStore.BackupDir, "vault-*.tzr");
        Assert.Equal(20, left.Length);
        // The newest copy holds the state before the last save.
        File.Copy(left.Max()!, VaultStore.VaultPath, overwrite: true);
        // Max picks the greatest file name, so backup names must sort in save order; the last loop
        // save (i = 24) backed up the file written with notes 23.
        var previous = new VaultStore();
        previous.Unlock("heslo1234");
        Assert.Equal("23", previous.Data.Entries[0].Notes);
    }

    [Fact]
    public void FileHasRecoveryCodeAndVerifyPassword()
    {
        Assert.False(VaultStore.FileHasRecoveryCode());
        var store = CreateWithEntry("heslo1234", out _);
        Assert.True(VaultStore.FileHasRecoveryCode());

        Assert.True(store.VerifyPassword("heslo1234"));
        Assert.False(store.VerifyPassword("spatne"));
        // VerifyPassword checks without locking the store or touching its entries.
        Assert.True(store.IsUnlocked);
        Assert.Single(store.Data.Entries);
    }
}
