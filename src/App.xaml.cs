using System.Windows;
using System.Windows.Threading;

namespace TrezorHesel;

public partial class App : Application
{
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        L.Apply(AppSettings.Current.Language);
        Theme.Apply(AppSettings.Current.Theme);

        var main = new MainWindow();
        MainWindow = main;
        main.ApplyHotkeys();
        // Při spuštění s Windows zůstane jen ikona v oznamovací oblasti.
        if (!e.Args.Contains(AutoStart.BackgroundArg))
        {
            main.Show();
        }
    }

    private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        MessageWindow.Info(MainWindow, L.T("Err.Title"), L.F("Err.Body", e.Exception.Message));
        e.Handled = true;
    }
}
