/*
 * Collects password-generator options from the window's controls into the shared settings object,
 * builds a password or passphrase, and shows its strength as a label and a proportionally sized
 * bar. Every option change goes through Regenerate, which first copies the control state into the
 * options. The _loading flag suppresses this while controls are filled in code. In pick mode the
 * caller reads Result after a true DialogResult. On close the options are saved with the custom
 * key blanked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TrezorHesel;

public partial class GeneratorWindow : ChromeWindow
{
    public string? Result { get; private set; }

    /// <summary>
    /// This is the same object as AppSettings.Current.Generator, so ReadOptions writes straight
    /// into the settings that OnClosed saves.
    /// </summary>
    private readonly GeneratorOptions _options = AppSettings.Current.Generator;
    /// <summary>
    /// Stays true until the constructor has filled the controls, and is set again during
    /// ToggleKey_Click. While it is set, Regenerate returns at once, so change handlers raised by
    /// these assignments do nothing.
    /// </summary>
    private bool _loading = true;
    /// <summary>
    /// When true the key shows as plain text in KeyBox; when false it is masked in KeyPwd. Only one
    /// of the two is visible, and the hidden one keeps a stale copy.
    /// </summary>
    private bool _keyVisible;

    public GeneratorWindow(bool pickMode = false)
    {
        InitializeComponent();

        // Převezme uložené nastavení.
        LengthSlider.Value = _options.Length;
        LowerBox.IsChecked = _options.Lower;
        UpperBox.IsChecked = _options.Upper;
        DigitBox.IsChecked = _options.Digits;
        SymbolBox.IsChecked = _options.Symbols;
        AmbiguousBox.IsChecked = _options.AvoidAmbiguous;
        KeyEnabledBox.IsChecked = _options.UseCustomKey;
        KeyPwd.Password = _options.CustomKey;
        KeyPanel.Visibility = _options.UseCustomKey ? Visibility.Visible : Visibility.Collapsed;

        // V režimu výběru je hlavní akcí tlačítko Použít.
        UseButton.Visibility = pickMode ? Visibility.Visible : Visibility.Collapsed;
        if (pickMode)
            CloseButton.Content = L.T("Btn.Cancel");
        else
        {
            CopyButton.Style = (Style)FindResource("BtnPrimary");
            CopyButton.IsDefault = true;
        }

        _loading = false;
        Regenerate();
        Loaded += (_, _) => OutputBox.Focus();
    }

    /// <summary>
    /// Reads whichever key box is currently visible, because ToggleKey_Click syncs the two only
    /// when switching.
    /// </summary>
    private string CurrentKey => _keyVisible ? KeyBox.Text : KeyPwd.Password;

    private void ReadOptions()
    {
        _options.Length = (int)LengthSlider.Value;
        _options.Lower = LowerBox.IsChecked == true;
        _options.Upper = UpperBox.IsChecked == true;
        _options.Digits = DigitBox.IsChecked == true;
        _options.Symbols = SymbolBox.IsChecked == true;
        _options.AvoidAmbiguous = AmbiguousBox.IsChecked == true;
        _options.UseCustomKey = KeyEnabledBox.IsChecked == true;
        _options.CustomKey = CurrentKey;
        LengthText.Text = L.F("Gen.Length.Value", _options.Length);
    }

    private void Regenerate()
    {
        if (_loading) return;
        ReadOptions();

        // A key shorter than six characters blanks the output and zeroes the bar instead of
        // generating; with the key option off, the key is not checked.
        if (_options.UseCustomKey && _options.CustomKey.Length < 6)
        {
            OutputBox.Text = "";
            StrengthText.Text = L.F("Gen.Key.TooShort", 6);
            StrengthText.SetResourceReference(ForegroundProperty, "WarnBrush");
            StrengthFill.Width = 0;
            return;
        }
        // Restores the normal text colour that an earlier too-short warning may have replaced.
        StrengthText.SetResourceReference(ForegroundProperty, "MutedBrush");

        OutputBox.Text = PasswordGenerator.Generate(_options);
        UpdateStrength();
    }

    private void UpdateStrength()
    {
        var (label, frac, brushKey) = PasswordGenerator.Strength(OutputBox.Text);
        StrengthText.Text = label;
        StrengthFill.SetResourceReference(Border.BackgroundProperty, brushKey);

        // Before layout the track's ActualWidth is 0, as in the constructor's first Regenerate, so
        // 400 is used; a frac of 0.5 then gives a fill 200 wide.
        var width = StrengthTrack.ActualWidth > 0 ? StrengthTrack.ActualWidth : 400;
        StrengthFill.Width = width * frac;
    }

    private void Option_Changed(object sender, RoutedEventArgs e) => Regenerate();
    private void Length_Changed(object sender, RoutedPropertyChangedEventArgs<double> e) => Regenerate();

    private void KeyEnabled_Changed(object sender, RoutedEventArgs e)
    {
        KeyPanel.Visibility = KeyEnabledBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        Regenerate();
        // Focuses whichever key box is showing, after Regenerate and after the panel has been made
        // visible.
        if (KeyEnabledBox.IsChecked == true) (_keyVisible ? (UIElement)KeyBox : KeyPwd).Focus();
    }

    private void ToggleKey_Click(object sender, RoutedEventArgs e)
    {
        // Set around the copy between the boxes so that text changes made here do not trigger
        // regeneration.
        _loading = true;
        if (_keyVisible)
        {
            KeyPwd.Password = KeyBox.Text;
            KeyBox.Visibility = Visibility.Collapsed;
            KeyPwd.Visibility = Visibility.Visible;
            KeyPwd.Focus();
        }
        else
        {
            KeyBox.Text = KeyPwd.Password;
            KeyPwd.Visibility = Visibility.Collapsed;
            KeyBox.Visibility = Visibility.Visible;
            KeyBox.Focus();
            // Puts the caret after the copied text rather than at its start.
            KeyBox.CaretIndex = KeyBox.Text.Length;
        }
        _keyVisible = !_keyVisible;
        _loading = false;
    }

    private void Regenerate_Click(object sender, RoutedEventArgs e)
    {
        Regenerate();

        // Adds a from-key note to the strength label after a normal regeneration; it is skipped
        // when a too-short key left the output empty.
        if (_options.UseCustomKey && OutputBox.Text.Length > 0)
            StrengthText.Text = PasswordGenerator.Strength(OutputBox.Text).label + "  ·  " + L.T("Gen.FromKey");
    }

    private void Passphrase_Click(object sender, RoutedEventArgs e)
    {
        // Ignores the stored options and always asks for four words; nothing here is written to
        // _options.
        OutputBox.Text = PasswordGenerator.GeneratePassphrase(4, true);
        UpdateStrength();
    }

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        if (string.IsNullOrEmpty(OutputBox.Text)) return;
        try
        {
            Clipboard.SetText(OutputBox.Text);
            CopyButton.Content = L.T("Btn.Copied");
            // One-shot timer that stops itself on its first tick, 1.6 seconds later, and restores
            // the Copy label. If setting the clipboard throws, the label is left unchanged.
            var t = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1.6) };
            t.Tick += (_, _) =>
            {
                t.Stop();
                CopyButton.Content = L.T("Btn.Copy");
            };
            t.Start();
        }
        catch { }
    }

    private void Use_Click(object sender, RoutedEventArgs e)
    {
        if (string.IsNullOrEmpty(OutputBox.Text)) return;
        // Result is set before DialogResult because setting DialogResult closes the dialog; empty
        // output leaves the window open.
        Result = OutputBox.Text;
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }

    protected override void OnClosed(EventArgs e)
    {
        // Reads the controls first, since calling ReadOptions after the blanking would copy the
        // key back into the options before saving.
        ReadOptions();
        _options.CustomKey = "";           // klíč se do souboru s nastavením neukládá
        AppSettings.Current.Save();
        base.OnClosed(e);
    }
}
