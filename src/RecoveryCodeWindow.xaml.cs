/*
 * Shows a recovery code in a modal dialog and offers three ways to keep it: the clipboard, a text
 * file, or a prepared message in the default mail client. After copying, or after a successful
 * save or mail launch, Confirmed ticks the confirmation box and enables Done. The user may also
 * tick the box by hand, and Confirm_Changed enables Done only while it is ticked. Show centres the
 * dialog on screen when the owner is missing, not loaded or hidden.
 */
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Windows;
using Microsoft.Win32;

namespace TrezorHesel;

/// <summary>
/// Ukáže záchranný kód a nabídne ho zkopírovat, uložit do souboru nebo
/// poslat e-mailem. Tlačítko Hotovo se povolí až po potvrzení, že je kód
/// uschovaný.
/// </summary>
public partial class RecoveryCodeWindow : ChromeWindow
{
    /// <summary>
    /// Copy, save and mail all use this value, not whatever CodeBox currently shows.
    /// </summary>
    private readonly string _code;

    private RecoveryCodeWindow(string code, string header)
    {
        InitializeComponent();
        _code = code;
        HeaderText.Text = header;
        CodeBox.Text = code;
        Explain1.Text = L.T("Rec.Code.Explain1") + " ";
        Explain2.Text = L.T("Rec.Code.Explain2") + " ";
        Explain3.Text = L.T("Rec.Code.Explain3");

        // Vybere celý kód, ať jde hned zkopírovat.
        Loaded += (_, _) =>
        {
            CodeBox.Focus();
            CodeBox.SelectAll();
        };
    }

    /// <summary>
    /// The '=' line is as long as the header, so a 10-character header gets 10 '=' signs. The text
    /// is rebuilt on every read, so the creation time is the moment of saving or mailing.
    /// </summary>
    private string FileContents => L.T("Rec.File.Header") + "\n" + new string('=', L.T("Rec.File.Header").Length)
        + "\n\n" + _code + "\n\n" + L.T("Rec.File.Body")
        + "\n\n" + L.F("Rec.File.Created", DateTime.Now.ToString("d. M. yyyy H:mm"))
        + "\n" + L.F("Rec.File.Vault", VaultStore.VaultPath) + "\n";

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // SetText can throw while another process holds the clipboard.
            Clipboard.SetText(_code);
            Confirmed(L.T("Rec.Code.Copied"));
        }
        catch
        {
            Confirmed(L.T("Rec.Code.NoClipboard"));
        }
    }

    private void SaveFile_Click(object sender, RoutedEventArgs e)
    {
        // The suggested file name carries today's date in year-month-day form.
        var dlg = new SaveFileDialog
        {
            Title = L.T("Rec.Code.SaveTitle"),
            FileName = $"trezor-zachranny-kod-{DateTime.Now:yyyy-MM-dd}.txt",
            Filter = "TXT|*.txt",
            DefaultExt = ".txt"
        };
        // Cancelling the dialog returns here and leaves the confirmation state unchanged.
        if (dlg.ShowDialog(this) != true)
        {
            return;
        }
        try
        {
            // Encoding.UTF8 writes a byte-order mark at the start of the file. An existing file is
            // overwritten.
            File.WriteAllText(dlg.FileName, FileContents, Encoding.UTF8);
            Confirmed(L.F("Rec.Code.SavedTo", dlg.FileName));
        }
        catch (Exception ex)
        {
            // A failed save does not call Confirmed, so Done stays as it was.
            MessageWindow.Info(this, L.T("Rec.Code.SaveFailed"), ex.Message);
        }
    }

    private void Mail_Click(object sender, RoutedEventArgs e)
    {
        if (!MessageWindow.Confirm(this, L.T("Rec.Code.Mail.Title"), L.T("Rec.Code.Mail.Body"), L.T("Rec.Code.Mail.Ok")))
        {
            return;
        }
        try
        {
            // Percent-encoding keeps spaces, newlines and '&' in the texts from breaking the
            // mailto query; a space becomes %20.
            string subject = Uri.EscapeDataString(L.T("Rec.Code.Mail.Subject"));
            string body = Uri.EscapeDataString(FileContents);
            // UseShellExecute hands the mailto link to the system's default mail handler. Success
            // only means that handler was started.
            Process.Start(new ProcessStartInfo($"mailto:?subject={subject}&body={body}") { UseShellExecute = true });
            Confirmed(L.T("Rec.Code.Mail.Opened"));
        }
        catch
        {
            MessageWindow.Info(this, L.T("Err.Failed"), L.T("Rec.Code.Mail.Failed"));
        }
    }

    private void Confirmed(string message)
    {
        SavedHint.Text = message;
        SavedHint.Visibility = Visibility.Visible;
        ConfirmBox.IsChecked = true;
        DoneButton.IsEnabled = true;
    }

    /// <summary>
    /// Unticking the box disables Done again.
    /// </summary>
    private void Confirm_Changed(object sender, RoutedEventArgs e)
        => DoneButton.IsEnabled = ConfirmBox.IsChecked == true;

    private void Done_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>Bez načteného a viditelného vlastníka se okno vystředí na obrazovce.</summary>
    public static void Show(Window? owner, string code, string? header = null)
    {
        var win = new RecoveryCodeWindow(code, header ?? L.T("Rec.Code.Title"));
        // This check is stricter than the one in MessageWindow because it also requires the owner
        // to be visible.
        if (owner != null && owner.IsLoaded && owner.IsVisible)
        {
            win.Owner = owner;
        }
        else
        {
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        win.ShowDialog();
    }
}
