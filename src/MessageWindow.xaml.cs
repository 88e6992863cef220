/*
 * Shows a modal message or yes/no question in the app's window style. Info and Confirm build the
 * window through the private constructor, attach it to the owner only when the owner has loaded
 * (otherwise they centre it on screen), then block on ShowDialog. The OK and Cancel handlers set
 * DialogResult, which closes the dialog and becomes Confirm's return value.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TrezorHesel;

/// <summary>
/// Jednoduchá hláška nebo dotaz ve vzhledu aplikace. Nebezpečné akce
/// (mazání) dostanou červenou ikonu i tlačítko.
/// </summary>
public partial class MessageWindow : ChromeWindow
{
    private MessageWindow(string title, string body, string okText, string? cancelText, bool danger)
    {
        InitializeComponent();
        TitleText.Text = title;
        BodyText.Text = body;
        OkBtn.Content = okText;

        // A null cancelText hides Cancel, which gives Info its single-button dialog; an empty
        // string would still show an empty button.
        if (cancelText == null)
        {
            CancelBtn.Visibility = Visibility.Collapsed;
        }
        else
        {
            CancelBtn.Content = cancelText;
        }

        if (danger)
        {
            // Resource references rather than fixed brushes, so the red follows any later change
            // to DangerBrush.
            IconPath.SetResourceReference(Shape.StrokeProperty, "DangerBrush");
            IconPath.Data = (Geometry?)Application.Current.Resources["IcoTrash"];
            // A fixed brush, so unlike the other danger colours it does not follow DangerBrush.
            IconBox.Background = new SolidColorBrush(Color.FromArgb(38, 248, 113, 113));
            OkBtn.SetResourceReference(System.Windows.Controls.Control.BackgroundProperty, "DangerBrush");
            OkBtn.SetResourceReference(System.Windows.Controls.Control.BorderBrushProperty, "DangerBrush");
        }
    }

    /// <summary>
    /// Setting DialogResult on a window opened with ShowDialog also closes it.
    /// </summary>
    private void Ok_Click(object sender, RoutedEventArgs e) => DialogResult = true;

    private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;

    public static void Info(Window? owner, string title, string body)
    {
        var win = new MessageWindow(title, body, "OK", null, false);
        // WPF refuses an Owner window that has never been shown.
        if (owner != null && owner.IsLoaded)
        {
            win.Owner = owner;
        }
        else
        {
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        win.ShowDialog();
    }

    public static bool Confirm(Window? owner, string title, string body, string? okText = null, bool danger = false)
    {
        var win = new MessageWindow(title, body, okText ?? L.T("Btn.Continue"), L.T("Btn.Cancel"), danger);
        if (owner != null && owner.IsLoaded)
        {
            win.Owner = owner;
        }
        else
        {
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        // Closing through the title bar leaves the result false, so only the OK button returns
        // true.
        return win.ShowDialog() == true;
    }
}
