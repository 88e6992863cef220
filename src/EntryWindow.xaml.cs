/*
 * Modal editor for one PasswordEntry. Passing null starts an empty form and creates the entry on
 * save; otherwise the form is prefilled and the given object is edited in place. Save and Delete
 * close with DialogResult true and leave the outcome in Entry and ActionMessage for the caller.
 * Nothing is written to disk here, and the only change made to the store is removing an entry from
 * its in-memory list.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TrezorHesel;

public partial class EntryWindow : ChromeWindow
{
    private readonly VaultStore _store;
    private readonly bool _isNew;
    public PasswordEntry Entry { get; private set; }
    public string ActionMessage { get; private set; }

    public EntryWindow(PasswordEntry entry, VaultStore store)
    {
        InitializeComponent();
        _store = store;
        _isNew = entry == null;
        Entry = entry;

        if (entry != null)
        {
            HeaderText.Text = L.T("Entry.Edit");
            TitleBox.Text = entry.Title;
            UserBox.Text = entry.Username;
            PassBox.Text = entry.Password;
            UrlBox.Text = entry.Url;
            NotesBox.Text = entry.Notes;
            FavBox.IsChecked = entry.Favorite;
            ArchiveBox.IsChecked = entry.Archived;
            DeleteButton.Visibility = Visibility.Visible;
            // Delete archives a live entry first, and only an entry that is already archived can
            // be removed for good, so the label follows that state.
            DeleteText.Text = entry.Archived ? L.T("Entry.Btn.DeleteForever") : L.T("Entry.Btn.Archive");
            MetaText.Text = L.F("Entry.Meta",
                entry.Created.ToString("d. M. yyyy H:mm"),
                entry.Updated.ToString("d. M. yyyy H:mm"));
        }

        // Work is deferred to Loaded so StrengthTrack has its measured width, and the caret is
        // placed at the end of the title so typing continues there.
        Loaded += (_, _) =>
        {
            UpdateStrength();
            TitleBox.Focus();
            TitleBox.CaretIndex = TitleBox.Text.Length;
        };
    }

    private void Pass_Changed(object sender, TextChangedEventArgs e) => UpdateStrength();

    private void UpdateStrength()
    {
        (string label, double fill, string brushKey) = PasswordGenerator.Strength(PassBox.Text);
        StrengthText.Text = label;
        StrengthFill.SetResourceReference(BackgroundProperty, brushKey);

        // Šířka výplně je v pixelech, nelze ji nastavit stylem, takže se počítá ručně.
        double width = StrengthTrack.ActualWidth > 0 ? StrengthTrack.ActualWidth : 380;
        // fill is a fraction of the track, so 0.5 on the fallback width of 380 gives 190 pixels;
        // the fallback is used while the track has not been measured.
        StrengthFill.Width = width * fill;
    }

    private void Dice_Click(object sender, RoutedEventArgs e)
    {
        // Použije se poslední nastavení z generátoru.
        PassBox.Text = PasswordGenerator.Generate(AppSettings.Current.Generator);
    }

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        if (string.IsNullOrEmpty(PassBox.Text))
        {
            return;
        }
        try
        {
            Clipboard.SetText(PassBox.Text);
        }
        catch
        {
            // schránku může zrovna držet jiný program; nevadí
        }
    }

    private void Generator_Click(object sender, RoutedEventArgs e)
    {
        var w = new GeneratorWindow(true) { Owner = this };
        if (w.ShowDialog() == true && w.Result != null)
        {
            PassBox.Text = w.Result;
        }
    }

    private void Save_Click(object sender, RoutedEventArgs e)
    {
        string title = TitleBox.Text.Trim();
        if (title.Length == 0)
        {
            MessageWindow.Info(this, L.T("Entry.NoTitle.Title"), L.T("Entry.NoTitle.Body"));
            TitleBox.Focus();
            return;
        }

        // A new entry is created only after the title check passes.
        Entry ??= new PasswordEntry();
        Entry.Title = title;
        Entry.Username = UserBox.Text.Trim();
        Entry.Password = PassBox.Text;
        Entry.Url = UrlBox.Text.Trim();
        Entry.Notes = NotesBox.Text;
        Entry.Favorite = FavBox.IsChecked == true;
        Entry.Archived = ArchiveBox.IsChecked == true;
        Entry.Updated = DateTime.Now;
        DialogResult = true;
    }

    private void Delete_Click(object sender, RoutedEventArgs e)
    {
        if (Entry == null)
        {
            return;
        }

        // The first press on a live entry archives it without confirmation; edits typed in the
        // form are not copied into Entry on this path.
        if (!Entry.Archived)
        {
            Entry.Archived = true;
            Entry.Updated = DateTime.Now;
            ActionMessage = L.T("Toast.Archived");
            DialogResult = true;
            return;
        }

        if (!MessageWindow.Confirm(this, L.T("Entry.Delete.Title"),
            L.F("Entry.Delete.Body", Entry.Title),
            L.T("Btn.Delete"), danger: true))
        {
            return;
        }
        // Removal is by reference from the in-memory list only.
        _store.Data.Entries.Remove(Entry);
        ActionMessage = L.T("Toast.Deleted");
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
