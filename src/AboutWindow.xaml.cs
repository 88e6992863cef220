/*
 * Shows a modal about dialog filled from AppInfo values, copies AppInfo.Diagnostics to the
 * clipboard on request, and opens the vault's base folder in the shell. Show attaches the dialog
 * to an owner only when that window is loaded and visible, and otherwise centers it on screen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace TrezorHesel;

public partial class AboutWindow : ChromeWindow
{
    public AboutWindow()
    {
        InitializeComponent();
        NameText.Text = AppInfo.Name;
        VersionText.Text = "verze " + AppInfo.Version;
        AuthorText.Text = AppInfo.Author;
        BuildText.Text = AppInfo.BuildDate.ToString("d. M. yyyy");
        RuntimeText.Text = ".NET " + AppInfo.Runtime;
        CopyrightText.Text = AppInfo.Copyright;
    }

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Clipboard access can throw while another process holds it, so a failure only changes
            // the button text.
            Clipboard.SetText(AppInfo.Diagnostics);
            CopyButton.Content = "Zkopírováno";
        }
        catch
        {
            CopyButton.Content = "Schránka nejde";
        }
    }

    private void OpenFolder_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The folder is created first so the shell has a real path to open even before any
            // vault has been saved.
            Directory.CreateDirectory(VaultStore.BaseDir);
            Process.Start(new ProcessStartInfo(VaultStore.BaseDir) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            MessageWindow.Info(this, "Nelze otevřít složku", ex.Message);
        }
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();

    public static void Show(Window owner)
    {
        var w = new AboutWindow();
        if (owner != null && owner.IsLoaded && owner.IsVisible)
        {
            w.Owner = owner;
        }
        else
        {
            w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        w.ShowDialog();
    }
}
