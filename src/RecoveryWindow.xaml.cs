/*
 * Dialog that unlocks the vault with a typed recovery code and then requires a new master
 * password. While the user types, the text is cleaned, cut to the code length, reformatted and
 * reported as progress, and the unlock button is enabled only once the code is complete. A
 * successful unlock leads straight into choosing a new master password. If that prompt is
 * cancelled or saving fails, the store is locked again, so the dialog returns true only when both
 * steps succeed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TrezorHesel;

/// <summary>
/// Obnovení trezoru ze 30 znaků obnovovacího kódu, které napsal uživatel.
/// </summary>
public partial class RecoveryWindow : ChromeWindow
{
    private readonly VaultStore _store;
    private bool _formatting;

    public RecoveryWindow(VaultStore store)
    {
        InitializeComponent();
        _store = store;
        Loaded += (_, _) => CodeBox.Focus();
    }

    private void Code_Changed(object sender, TextChangedEventArgs e)
    {
        // Setting CodeBox.Text below raises this handler again, and the flag makes that nested
        // call return at once.
        if (_formatting) return;

        var clean = RecoveryCode.Normalize(CodeBox.Text);
        // Extra characters beyond the code length are dropped, so a pasted text that is too long
        // is cut instead of rejected.
        if (clean.Length > RecoveryCode.Length)
            clean = clean[..RecoveryCode.Length];

        _formatting = true;
        CodeBox.Text = RecoveryCode.Format(clean);
        // Replacing the text moves the caret, so it is put back at the end for continued typing.
        CodeBox.CaretIndex = CodeBox.Text.Length;
        _formatting = false;

        // For example, 12 clean characters of a 30-character code leave 18 remaining.
        var remaining = RecoveryCode.Length - clean.Length;
        ProgressHint.Text = remaining > 0
            ? L.F("Rec.Use.Remaining", remaining, RecoveryCode.Length)
            : L.T("Rec.Use.Complete");
        UnlockButton.IsEnabled = remaining == 0;
    }

    private void Unlock_Click(object sender, RoutedEventArgs e)
    {
        ErrorText.Text = "";
        // Guards against a click on a code that is not yet complete, even though the button is
        // normally disabled then.
        if (!RecoveryCode.IsComplete(CodeBox.Text)) return;

        UnlockButton.IsEnabled = false;
        UnlockButton.Content = L.T("Rec.Use.Checking");
        Mouse.OverrideCursor = Cursors.Wait;

        try
        {
            _store.UnlockWithRecoveryCode(CodeBox.Text);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            ErrorText.Text = L.T("Rec.Use.Wrong");
            return;
        }
        catch (Exception ex)
        {
            ErrorText.Text = ex.Message;
            return;
        }
        finally
        {
            // Runs on every path, including the early returns in the catch blocks, so the cursor
            // and button are always restored.
            Mouse.OverrideCursor = null;
            UnlockButton.IsEnabled = true;
            UnlockButton.Content = L.T("Rec.Use.Unlock");
        }

        var password = PasswordPromptWindow.Ask(this, L.T("Pass.New.Title"),
            L.T("Rec.Use.NewPass"), L.T("Pass.New"), requireConfirm: true, 8);
        // Cancelling the new password locks the store again, so the vault does not stay open
        // without a new password being set.
        if (password is null)
        {
            _store.Lock();
            ErrorText.Text = L.T("Rec.Use.NoPass");
            return;
        }

        try
        {
            _store.ChangeMasterPassword(password);
        }
        catch (Exception ex)
        {
            _store.Lock();
            MessageWindow.Info(this, L.T("Err.Failed"), L.F("Rec.Use.SaveFailed", ex.Message));
            return;
        }

        // Reached only after both the unlock and the password change have succeeded.
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
