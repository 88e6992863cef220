/*
 * Settings dialog that writes most choices straight into AppSettings.Current and applies them at
 * once. It also holds the vault actions: backup export and restore, password change, recovery code
 * creation, wiping and exit. Radio groups carry their values in their Tag strings. The constructor
 * checks the current options while _loading is true, so the change handlers ignore those initial
 * events. The window reports wiping, exit and a restored backup to its owner through three public
 * flags. Hotkey changes are saved and registered again through the owning MainWindow right away,
 * and every other setting is saved when the window closes.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace TrezorHesel;

public partial class SettingsWindow : ChromeWindow
{
    private readonly VaultStore _store;
    /// <summary>
    /// Starts true so the Checked events raised by the constructor's Select calls do not write
    /// values back or re-apply the theme and language.
    /// </summary>
    private bool _loading = true;

    /// <summary>Ze zálohy se vše přepsalo.</summary>
    public bool VaultReplaced { get; private set; }

    /// <summary>Trezor byl smazán — aplikace se má zamknout.</summary>
    public bool RequestLock { get; private set; }

    /// <summary>Uživatel chce aplikaci ukončit.</summary>
    public bool RequestExit { get; private set; }

    public SettingsWindow(VaultStore store)
    {
        InitializeComponent();
        _store = store;

        Select(AutoLockPanel, AppSettings.Current.AutoLockSeconds.ToString());
        Select(ClipboardPanel, AppSettings.Current.ClipboardSeconds.ToString());
        Select(ThemePanel, AppSettings.Current.Theme.ToString());
        Select(LanguagePanel, AppSettings.Current.Language.ToString());
        HotkeysBox.IsChecked = AppSettings.Current.GlobalHotkeys;
        TrayBox.IsChecked = AppSettings.Current.TrayOnClose;
        AutoStartBox.IsChecked = AutoStart.IsEnabled;

        RefreshHotkeyButtons();
        UpdateInfo();
        _loading = false;
    }

    private void RefreshHotkeyButtons()
    {
        // An empty or whitespace value means no hotkey is set and shows the "none" label. Any
        // other value is parsed and formatted again.
        string Text(string value) => string.IsNullOrWhiteSpace(value) ? L.T("Set.Hotkey.None") : HotkeyDef.Parse(value).ToString();
        HotkeySearchBtn.Content = Text(AppSettings.Current.HotkeySearch);
        HotkeyAddBtn.Content = Text(AppSettings.Current.HotkeyAdd);
        HotkeyGrid.IsEnabled = HotkeysBox.IsChecked == true;
        // The hotkey grid stays visible but is dimmed to 0.45 opacity when global hotkeys are off.
        HotkeyGrid.Opacity = HotkeyGrid.IsEnabled ? 1 : 0.45;
    }

    private void Hotkeys_Toggled(object sender, RoutedEventArgs e)
    {
        AppSettings.Current.GlobalHotkeys = HotkeysBox.IsChecked == true;
        RefreshHotkeyButtons();
        ReapplyHotkeys();
    }

    private void Tray_Toggled(object sender, RoutedEventArgs e)
        => AppSettings.Current.TrayOnClose = TrayBox.IsChecked == true;

    private void AutoStart_Toggled(object sender, RoutedEventArgs e)
    {
        var enabled = AutoStartBox.IsChecked == true;
        // If the change cannot be written, the checkbox is put back to its previous state so it
        // still matches the real auto-start setting.
        if (!AutoStart.Set(enabled))
        {
            AutoStartBox.IsChecked = !enabled;
            MessageWindow.Info(this, L.T("Err.Failed"), L.T("Err.Registry"));
        }
    }

    private void CaptureSearch_Click(object sender, RoutedEventArgs e) => Capture(HotkeySearchBtn, forSearch: true);
    private void CaptureAdd_Click(object sender, RoutedEventArgs e) => Capture(HotkeyAddBtn, forSearch: false);

    /// <summary>Esc vrátí původní popis, Backspace/Delete zkratku smažou, ztráta fokusu chytání zruší.</summary>
    private void Capture(Button button, bool forSearch)
    {
        var original = button.Content;
        button.Content = L.T("Set.Hotkey.Press");
        button.Focus();

        // Declared first and assigned later so that Remove and each handler can refer to both
        // delegates when unsubscribing.
        KeyEventHandler keyHandler = null!;
        KeyboardFocusChangedEventHandler lostHandler = null!;
        void Remove()
        {
            button.PreviewKeyDown -= keyHandler;
            button.LostKeyboardFocus -= lostHandler;
        }

        keyHandler = (s, args) =>
        {
            args.Handled = true;
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
            var key = args.Key == Key.System ? args.SystemKey : args.Key;

            // A modifier pressed on its own is ignored and capture keeps waiting, so the user can
            // hold Ctrl, Alt, Shift or Win before the main key.
            if (key is Key.LeftAlt or Key.RightAlt or Key.LeftCtrl or Key.RightCtrl
                   or Key.LeftShift or Key.RightShift or Key.LWin or Key.RWin) return;

            // Unsubscribes before acting. A message box opened below takes the focus, and without
            // this the focus-loss handler would then reset the button text.
            Remove();
            if (key == Key.Escape) { button.Content = original; return; }

            if (key is Key.Back or Key.Delete)
            {
                Store(forSearch, "");
                RefreshHotkeyButtons();
                ReapplyHotkeys();
                return;
            }

            // Keyboard.Modifiers gives the modifiers held at the moment of this key press.
            var combo = new HotkeyDef(Keyboard.Modifiers, key);
            // A combination rejected by HotkeyDef.IsValid is not stored, and the old label comes
            // back.
            if (!combo.IsValid)
            {
                button.Content = original;
                MessageWindow.Info(this, L.T("Set.Hotkey.NeedMod.Title"), L.T("Set.Hotkey.NeedMod.Body"));
                return;
            }

            Store(forSearch, combo.ToString());
            RefreshHotkeyButtons();
            ReapplyHotkeys();
        };

        lostHandler = (s, args) =>
        {
            // Leaving the button cancels capture and keeps the previous hotkey.
            Remove();
            button.Content = original;
        };

        button.PreviewKeyDown += keyHandler;
        button.LostKeyboardFocus += lostHandler;
    }

    private static void Store(bool forSearch, string value)
    {
        if (forSearch) AppSettings.Current.HotkeySearch = value;
        else AppSettings.Current.HotkeyAdd = value;
    }

    /// <summary>Změna zkratek platí ihned, bez tlačítka Použít.</summary>
    private void ReapplyHotkeys()
    {
        // Saves first so the new hotkeys are persisted even when the owner is not a MainWindow and
        // nothing is registered again.
        AppSettings.Current.Save();
        if (Owner is not MainWindow main) return;
        var taken = main.ApplyHotkeys();
        // ApplyHotkeys returns the hotkeys it could not register, and a non-empty list is shown to
        // the user joined with " + ".
        if (taken.Count > 0)
            MessageWindow.Info(this, L.T("Set.Hotkey.Taken.Title"),
                L.F("Set.Hotkey.Taken.Body", string.Join(" + ", taken)));
    }

    // === Volby nastavení ===================================================

    private static void Select(Panel panel, string tag)
    {
        foreach (var radio in panel.Children.OfType<RadioButton>())
            radio.IsChecked = (string)radio.Tag == tag;
    }

    private static string? TagOf(object sender) => (sender as RadioButton)?.Tag as string;

    private void UpdateInfo()
    {
        // Counts only files matching vault-*.tzr in the backup folder. A missing folder counts as
        // zero.
        var backups = Directory.Exists(VaultStore.BackupDir)
            ? Directory.GetFiles(VaultStore.BackupDir, "vault-*.tzr").Length : 0;
        // Shown in kilobytes with one decimal, for example 2560 bytes becomes "2.5". A missing
        // vault file shows 0.0.
        var size = File.Exists(VaultStore.VaultPath) ? new FileInfo(VaultStore.VaultPath).Length : 0L;
        InfoText.Text = L.F("Set.Info", VaultStore.VaultPath,
            (size / 1024.0).ToString("0.0"), _store.Data.Entries.Count, backups, 600_000.ToString("N0"));

        // The button and note switch between create and renew wording depending on whether a
        // recovery code exists.
        RecoveryButton.Content = _store.HasRecoveryCode ? L.T("Set.Recovery.New") : L.T("Set.Recovery.Create");
        RecoveryNote.Text = _store.HasRecoveryCode ? L.T("Set.Recovery.Has") : L.T("Set.Recovery.None");
    }

    private void AutoLock_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        // A Tag that does not parse as an integer is ignored and the setting stays unchanged.
        if (int.TryParse(TagOf(sender), out var seconds)) AppSettings.Current.AutoLockSeconds = seconds;
    }

    private void Clipboard_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        if (int.TryParse(TagOf(sender), out var seconds)) AppSettings.Current.ClipboardSeconds = seconds;
    }

    private void Theme_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        if (Enum.TryParse<ThemeMode>(TagOf(sender), out var mode))
        {
            AppSettings.Current.Theme = mode;
            // The theme is applied immediately, not only when the window closes.
            Theme.Apply(mode);
        }
    }

    private void Language_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        if (!Enum.TryParse<Language>(TagOf(sender), out var language)) return;

        AppSettings.Current.Language = language;
        // Saved at once, unlike the other radio groups, which are saved on close.
        AppSettings.Current.Save();
        L.Apply(language);
        // The info text and hotkey labels are built in code, so they are rebuilt here to pick up
        // the new language.
        UpdateInfo();
        RefreshHotkeyButtons();
    }

    private void Export_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new SaveFileDialog
        {
            Title = L.T("Backup.Save.Title"), FileName = $"trezor-zaloha-{DateTime.Now:yyyy-MM-dd}.tzr",
            Filter = L.T("Backup.SaveFilter"), DefaultExt = ".tzr"
        };
        if (dialog.ShowDialog(this) != true) return;

        try
        {
            _store.ExportTo(dialog.FileName);
            MessageWindow.Info(this, L.T("Backup.Saved.Title"), L.F("Backup.Saved.Body", dialog.FileName));
        }
        catch (Exception ex)
        {
            MessageWindow.Info(this, L.T("Backup.Export.Failed"), ex.Message);
        }
    }

    private void Import_Click(object sender, RoutedEventArgs e)
    {
        if (!MessageWindow.Confirm(this, L.T("Backup.Restore.Title"), L.T("Backup.Restore.Body"),
                L.T("Backup.Restore.Pick"))) return;

        var dialog = new OpenFileDialog
        {
            Title = L.T("Backup.Pick"), Filter = L.T("Backup.Filter"),
            InitialDirectory = Directory.Exists(VaultStore.BackupDir) ? VaultStore.BackupDir : VaultStore.BaseDir
        };
        // The file is picked only after the user confirms the restore. The backup's own password
        // is then asked for, which may differ from the current one.
        if (dialog.ShowDialog(this) != true) return;

        var password = PasswordPromptWindow.Ask(this, L.T("Backup.Ask.Title"), L.T("Backup.Ask.Body"));
        if (password is null) return;

        try
        {
            _store.ImportBackup(dialog.FileName, password);
            // Set only after ImportBackup returns without throwing, so the owner reloads its view
            // only when the data really changed.
            VaultReplaced = true;
            UpdateInfo();
            MessageWindow.Info(this, L.T("Backup.Restored.Title"), L.F("Backup.Restored.Body", _store.Data.Entries.Count));
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            MessageWindow.Info(this, L.T("Backup.Bad.Title"), L.T("Backup.Bad.Password"));
        }
        catch (Exception ex)
        {
            MessageWindow.Info(this, L.T("Backup.Bad.Title"), L.F("Backup.Bad.File", ex.Message));
        }
    }

    private void OpenFolder_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Creates the folder first so the shell always has an existing folder to open.
            Directory.CreateDirectory(VaultStore.BaseDir);
            // UseShellExecute lets the folder path be opened by the shell instead of being started
            // as an executable.
            Process.Start(new ProcessStartInfo(VaultStore.BaseDir) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            MessageWindow.Info(this, L.T("About.NoFolder"), ex.Message);
        }
    }

    private void ChangePassword_Click(object sender, RoutedEventArgs e)
    {
        var current = PasswordPromptWindow.Ask(this, L.T("Pass.Change.Title"), L.T("Pass.Change.Body"), L.T("Pass.Current"));
        if (current is null) return;
        // The current password must be verified before a new one is asked for.
        if (!_store.VerifyPassword(current))
        {
            MessageWindow.Info(this, L.T("Pass.Wrong.Title"), L.T("Pass.Wrong.Body"));
            return;
        }

        var password = PasswordPromptWindow.Ask(this, L.T("Pass.New.Title"), L.T("Pass.New.Body"), L.T("Pass.New"), requireConfirm: true, 8);
        if (password is null) return;

        try
        {
            _store.ChangeMasterPassword(password);
            MessageWindow.Info(this, L.T("Pass.Changed.Title"), L.T("Pass.Changed.Body"));
        }
        catch (Exception ex) { MessageWindow.Info(this, L.T("Err.Failed"), ex.Message); }
    }

    private void Recovery_Click(object sender, RoutedEventArgs e)
    {
        var firstTime = !_store.HasRecoveryCode;
        var password = PasswordPromptWindow.Ask(this,
            firstTime ? L.T("Set.Recovery.Create") : L.T("Set.Recovery.New"),
            firstTime ? L.T("Rec.Ask.Create") : L.T("Rec.Ask.Reset"),
            L.T("Lock.Password"));
        if (password is null) return;

        if (!_store.VerifyPassword(password))
        {
            MessageWindow.Info(this, L.T("Pass.Wrong.Title"), L.T("Pass.Wrong.Body"));
            return;
        }

        try
        {
            // A vault in the legacy format gets recovery enabled with the verified password. Any
            // other vault gets a fresh recovery code.
            var code = _store.IsLegacyFormat ? _store.EnableRecovery(password) : _store.ResetRecoveryCode();
            // The code is shown to the user only here, right after it is made.
            RecoveryCodeWindow.Show(this, code, firstTime ? L.T("Rec.Code.ForVault") : L.T("Rec.Code.New"));
            UpdateInfo();
        }
        catch (Exception ex)
        {
            MessageWindow.Info(this, L.T("Err.Failed"), ex.Message);
        }
    }

    private void Wipe_Click(object sender, RoutedEventArgs e)
    {
        // Two separate confirmations are needed before anything is deleted.
        if (!MessageWindow.Confirm(this, L.T("Wipe.Title"), L.T("Wipe.Body"), L.T("Wipe.Ok"), danger: true)) return;
        if (!MessageWindow.Confirm(this, L.T("Wipe.Sure.Title"), L.T("Wipe.Sure.Body"), L.T("Wipe.Sure.Ok"), danger: true)) return;

        try
        {
            // The store is locked before the vault file and the whole backup folder are deleted.
            _store.Lock();
            if (File.Exists(VaultStore.VaultPath)) File.Delete(VaultStore.VaultPath);
            if (Directory.Exists(VaultStore.BackupDir)) Directory.Delete(VaultStore.BackupDir, recursive: true);
        }
        catch (Exception ex)
        {
            // On failure the window stays open and RequestLock remains false.
            MessageWindow.Info(this, L.T("Wipe.Failed"), ex.Message);
            return;
        }

        RequestLock = true;
        Close();
    }

    private void Exit_Click(object sender, RoutedEventArgs e)
    {
        if (!MessageWindow.Confirm(this, L.T("Set.Exit.Title"), L.T("Set.Exit.Body"), L.T("Set.Exit"), danger: false)) return;
        // Only sets the flag and closes. The owner decides how the application exits.
        RequestExit = true;
        Close();
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();

    protected override void OnClosed(EventArgs e)
    {
        // Persists the settings changed without an immediate save, such as auto-lock, clipboard
        // timeout, theme and tray behaviour.
        AppSettings.Current.Save();
        base.OnClosed(e);
    }
}
