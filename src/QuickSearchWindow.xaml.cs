using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TrezorHesel;

/// <summary>
/// Rychlé hledání v duchu Spotlightu a Raycastu.
///
/// Napíšeš pár písmen, šipkami se přesuneš na záznam a Enterem se okamžitě
/// zkopíruje jeho heslo.
///
/// Když je sejf zamčený, okno je zároveň jeho odemykací plocha: stejný
/// keyboard-first princip, žádné hledání rozbaleného okna za prohlížečem.
/// </summary>
public partial class QuickSearchWindow
{
    private readonly MainWindow _main;
    private readonly VaultStore _store;
    private readonly ObservableCollection<PasswordEntry> _results = [];
    /// <summary>
    /// Set once closing has begun, so the Deactivated handler does not call Close on a window that
    /// is already closing or closed.
    /// </summary>
    private bool _closing;

    public QuickSearchWindow(MainWindow main, VaultStore store)
    {
        InitializeComponent();
        _main = main;
        _store = store;
        Results.ItemsSource = _results;

        if (_store.IsUnlocked)
        {
            EnterSearchMode();
        }
        else
        {
            EnterUnlockMode();
        }

        // Umístění na střed aktivní obrazovky, patřičně nadnesené jako u
        // Spotlightu / PowerToys Run.
        SourceInitialized += (_, _) => PositionOnActiveScreen();

        // Jakmile okno ztratí fokus, zavře se — pokud se už nezavírá samo.
        Deactivated += (_, _) =>
        {
            if (!_closing)
            {
                Close();
            }
        };
    }

    // --- Režimy -------------------------------------------------------------

    private void EnterUnlockMode()
    {
        ModeIcon.Data = (Geometry?)Application.Current.Resources["IcoLock"];
        SearchBox.Visibility = Visibility.Collapsed;
        Placeholder.Visibility = Visibility.Collapsed;
        UnlockBox.Visibility = Visibility.Visible;
        Results.Visibility = Visibility.Collapsed;
        Divider.Visibility = Visibility.Collapsed;
        HintText.Text = L.T("Quick.Locked");
        // Runs only from the constructor, before the window is shown, so focus has to wait for
        // Loaded.
        Loaded += (_, _) => UnlockBox.Focus();
    }

    private void EnterSearchMode()
    {
        ModeIcon.Data = (Geometry?)Application.Current.Resources["IcoSearch"];
        UnlockBox.Visibility = Visibility.Collapsed;
        SearchBox.Visibility = Visibility.Visible;
        Placeholder.Visibility = Visibility.Visible;
        Results.Visibility = Visibility.Visible;
        Divider.Visibility = Visibility.Visible;
        HintText.Text = L.T("Quick.Hint");
        Refresh();
        // After an unlock the window is already shown and SearchBox was collapsed until now. Focus
        // is deferred until the visibility change has been applied.
        Dispatcher.BeginInvoke(() => SearchBox.Focus(),
            System.Windows.Threading.DispatcherPriority.Input);
    }

    private void PositionOnActiveScreen()
    {
        // Okno se má otevřít na obrazovce, kde je zrovna kurzor, ne na
        // hlavním monitoru. WinForms mají na rozdíl od WPF API, co zmapuje
        // bod na obrazovku; pracuje v pixelech, kdežto WPF v DIP, proto ten
        // přepočet.
        var screen = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);
        var area = screen.WorkingArea;
        var dpi = VisualTreeHelper.GetDpi(this);

        // WorkingArea is in physical pixels and Left/Top are in DIPs. For example, 2560 px at
        // DpiScaleX 1.5 is about 1707 DIP.
        double workWidth = area.Width / dpi.DpiScaleX;
        double workLeft = area.Left / dpi.DpiScaleX;
        double workTop = area.Top / dpi.DpiScaleY;
        double workHeight = area.Height / dpi.DpiScaleY;

        // At SourceInitialized no layout has run and ActualWidth is 0, so the declared Width of
        // 640 is used.
        double width = ActualWidth > 0 ? ActualWidth : Width;
        Left = workLeft + (workWidth - width) / 2;
        Top = workTop + workHeight * 0.22; // Spotlight a PowerToys Run sedí nahoře
    }

    // --- Vyhledávání --------------------------------------------------------

    private void Search_Changed(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        Placeholder.Text = L.T("Quick.Search");
        Placeholder.Visibility = SearchBox.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
        Refresh();
    }

    private void Refresh()
    {
        // Search_Changed also fires while locked, with the search box hidden, and the store has no
        // entries to read then.
        if (!_store.IsUnlocked)
        {
            return;
        }

        string query = SearchBox.Text.Trim();
        // Archived entries are skipped, favourites come first, then titles in culture order
        // ignoring case, at most 20 of them.
        var matches = _store.Data.Entries.Where(x => !x.Archived && x.Matches(query))
            .OrderByDescending(x => x.Favorite)
            .ThenBy(x => x.Title, StringComparer.CurrentCultureIgnoreCase)
            .Take(20)
            .ToList();

        _results.Clear();
        foreach (var entry in matches)
        {
            _results.Add(entry);
        }

        if (_results.Count > 0)
        {
            // Preselecting the first hit lets Enter copy it without touching the arrow keys.
            Results.SelectedIndex = 0;
        }
        Results.Visibility = _results.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        Divider.Visibility = Results.Visibility;

        // Prázdný seznam pro výsledky vynechám — stačí jedna nenápadná
        // hláška pod polem.
        if (_results.Count == 0 && query.Length > 0)
        {
            HintText.Text = L.F("Quick.Nothing", query);
        }
        else if (_results.Count > 0)
        {
            HintText.Text = L.T("Quick.Hint");
        }
    }

    /// <summary>
    /// The Preview event catches Up, Down and Enter before the focused TextBox handles them. Escape
    /// closes in both modes.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        base.OnPreviewKeyDown(e);

        if (e.Key == Key.Escape)
        {
            Close();
            e.Handled = true;
            return;
        }

        // In unlock mode only Enter is taken, and every other key reaches the PasswordBox.
        if (UnlockBox.IsVisible)
        {
            if (e.Key == Key.Enter)
            {
                TryUnlock();
                e.Handled = true;
            }
            return;
        }

        switch (e.Key)
        {
            case Key.Up:
                Move(-1);
                e.Handled = true;
                break;
            case Key.Down:
                Move(1);
                e.Handled = true;
                break;
            case Key.Enter:
                // Enter zkopíruje heslo, Shift+Enter uživatelské jméno
                // a Ctrl+Enter otevře záznam v hlavním okně.
                var modifiers = Keyboard.Modifiers;

                // Modifiers are compared exactly, so Ctrl+Shift+Enter falls through to copying the
                // password.
                if (modifiers == ModifierKeys.Control)
                {
                    OpenInApp();
                }
                else if (modifiers == ModifierKeys.Shift)
                {
                    Copy(username: true);
                }
                else
                {
                    Copy(username: false);
                }

                e.Handled = true;
                break;
        }
    }

    private void Move(int delta)
    {
        if (_results.Count == 0)
        {
            return;
        }
        // There is no wrap-around: Up on the first item stays at 0, and Down with no selection
        // (-1) goes to 0.
        Results.SelectedIndex = Math.Clamp(Results.SelectedIndex + delta, 0, _results.Count - 1);
        Results.ScrollIntoView(Results.SelectedItem);
    }

    // --- Odemčení -----------------------------------------------------------

    private void TryUnlock()
    {
        var pwd = UnlockBox.Password;
        // An empty password is ignored without any message.
        if (pwd.Length == 0)
        {
            return;
        }

        // Odvození klíče chvíli trvá, proto čekací kurzor.
        Mouse.OverrideCursor = Cursors.Wait;
        try
        {
            _store.Unlock(pwd);
        }
        catch (CryptographicException)
        {
            UnlockBox.Clear();
            HintText.Text = L.T("Quick.WrongPass");
            return;
        }
        catch (Exception ex)
        {
            HintText.Text = L.F("Lock.Err.Open", ex.Message);
            return;
        }
        finally
        {
            Mouse.OverrideCursor = null;
        }

        // Search mode comes last because Refresh returns early unless the store is already
        // unlocked.
        UnlockBox.Clear();
        _main.OnUnlockedFromQuickSearch();
        EnterSearchMode();
    }

    // --- Akce v seznamu -----------------------------------------------------

    private void Results_DoubleClick(object sender, MouseButtonEventArgs e) => Copy(false);

    private void Copy(bool username)
    {
        if (Results.SelectedItem is not PasswordEntry entry)
        {
            return;
        }

        string value = username ? entry.Username : entry.Password;
        string message = username ? L.T("Toast.CopiedUser") : L.T("Toast.CopiedPass");

        // A missing value only changes the hint, and the window stays open.
        if (string.IsNullOrEmpty(value))
        {
            HintText.Text = username ? L.T("Toast.NoUser") : L.T("Toast.NoPass");
            return;
        }

        _main.CopyToClipboard(value, message, persist: true);
        FlashAndClose(message);
    }

    /// <summary>
    /// Zavře hledání a otevře vybraný záznam k úpravě v hlavním okně.
    /// </summary>
    private void OpenInApp()
    {
        if (Results.SelectedItem is not PasswordEntry entry)
        {
            return;
        }

        // The flag goes up before Close so the deactivation that Close causes does not trigger a
        // second Close.
        _closing = true;
        Close();
        _main.ShowAndEdit(entry);
    }

    private void FlashAndClose(string message)
    {
        // With the flag set, losing focus during the 650 ms confirmation no longer closes the
        // window. The timer does that.
        _closing = true;
        // Krátké potvrzení, po chvilce se okno samo zavře.
        StatusText.Text = message + " ✓";
        // Disabled so typing during the flash cannot re-run the search.
        SearchBox.IsEnabled = false;

        var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(650) };
        timer.Tick += (_, _) =>
        {
            // Stopped first so the tick fires only once.
            timer.Stop();
            Close();
        };
        timer.Start();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Covers every path to closing, including Escape and Alt+F4. Closing runs before the
        // deactivation that closing causes, so that Deactivated never calls Close again.
        _closing = true;
        base.OnClosing(e);
    }
}
