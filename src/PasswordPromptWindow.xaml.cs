using System.Windows;

namespace TrezorHesel;

/// <summary>
/// Dotaz na heslo — při odemčení i při vytvoření nového (s potvrzením a ukazatelem síly).
/// Jedno místo pro všechny, ať vzhled sedí vždy stejně.
/// </summary>
public partial class PasswordPromptWindow : ChromeWindow
{
    private readonly bool _confirm;
    private readonly int _minLength;

    public string Password { get; private set; } = "";

    private PasswordPromptWindow(string title, string hint, string label, bool confirm, int minLength)
    {
        InitializeComponent();
        _confirm = confirm;
        _minLength = minLength;

        TitleText.Text = title;
        HintText.Text = hint;
        // An empty hint is collapsed so it leaves no gap above the field.
        HintText.Visibility = string.IsNullOrEmpty(hint) ? Visibility.Collapsed : Visibility.Visible;
        Label1.Text = label ?? L.T("Pass.Label");

        if (confirm)
        {
            ConfirmPanel.Visibility = Visibility.Visible;
            StrengthPanel.Visibility = Visibility.Visible;
            // The strength bar only updates in confirm mode and stays empty until the first
            // keystroke.
            Pwd1.PasswordChanged += (_, _) => UpdateStrength();
        }

        Loaded += (_, _) => Pwd1.Focus();
    }

    private void UpdateStrength()
    {
        var (label, fill, brushKey) = PasswordGenerator.Strength(Pwd1.Password);
        StrengthText.Text = label;
        StrengthFill.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, brushKey);
        // Before layout ActualWidth is 0, so 360 is used instead: fill = 0.5 then gives a 180-wide
        // bar. Math.Max keeps a negative fill from giving a negative Width.
        StrengthFill.Width = Math.Max(0, (StrengthPanel.ActualWidth > 0 ? StrengthPanel.ActualWidth : 360) * fill);
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        var p = Pwd1.Password;
        if (p.Length < _minLength)
        {
            // With the default minLength of 1 this only rejects an empty password, so the message
            // reads "empty" rather than "too short".
            ErrorText.Text = _minLength > 1 ? L.F("Pass.Ask.Short", _minLength) : L.T("Pass.Ask.Empty");
            return;
        }
        if (_confirm && p != Pwd2.Password)
        {
            ErrorText.Text = L.T("Lock.Err.Mismatch");
            return;
        }
        Password = p;
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;

    public static string? Ask(Window? owner, string title, string hint = "", string? label = null, bool requireConfirm = false, int minLength = 1)
    {
        var win = new PasswordPromptWindow(title, hint, label, requireConfirm, minLength) { Owner = owner };
        // Null means cancelled. An empty string can only come back when minLength is 0.
        return win.ShowDialog() == true ? win.Password : null;
    }
}
