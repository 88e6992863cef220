/*
 * Base window for the app's dialogs that replaces the system frame with a WindowChrome. It
 * provides a 40-pixel caption band, a 6-pixel resize border, and a background, text brush and font
 * looked up from resources by key. Once the native handle exists, OnSourceInitialized asks DWM for
 * rounded corners and ignores any failure. Derived windows hook DragMove to their own title area,
 * where a double-click toggles maximize.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shell;

namespace TrezorHesel;

/// <summary>
/// Okno bez systémového rámu: vlastní titulek ve stejném stylu jako hlavní okno.
/// </summary>
public class ChromeWindow : Window
{
    public ChromeWindow()
    {
        WindowStyle = WindowStyle.None;
        ResizeMode = ResizeMode.CanResize;
        SnapsToDevicePixels = true;
        TextOptions.SetTextFormattingMode(this, TextFormattingMode.Ideal);
        // SetResourceReference works like a DynamicResource, so replacing BgBrush, TextBrush or
        // AppFont in resources restyles windows that are already open.
        SetResourceReference(BackgroundProperty, "BgBrush");
        SetResourceReference(ForegroundProperty, "TextBrush");
        SetResourceReference(FontFamilyProperty, "AppFont");
        WindowChrome.SetWindowChrome(this, new WindowChrome
        {
            CaptionHeight = 40,
            ResizeBorderThickness = new Thickness(6),
            CornerRadius = new CornerRadius(0),
            GlassFrameThickness = new Thickness(0),
            // Systémová tlačítka titulku se nekreslí, okno má vlastní.
            UseAeroCaptionButtons = false,
        });
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        // The window handle is only available from this point on; called earlier,
        // WindowInteropHelper would return a zero handle.
        TryRoundCorners();
    }

    // Oblé rohy okna na Windows 11; jde jen o vzhled.
    [DllImport("dwmapi.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int value, int size);

    private void TryRoundCorners()
    {
        try
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            const int DWMWA_WINDOW_CORNER_PREFERENCE = 33;
            const int DWMWCP_ROUND = 2;
            int pref = DWMWCP_ROUND;
            DwmSetWindowAttribute(hwnd, DWMWA_WINDOW_CORNER_PREFERENCE, ref pref, sizeof(int));
        }
        catch
        {
            // bez oblých rohů okno funguje dál
        }
    }

    protected void DragMove(object sender, MouseButtonEventArgs e)
    {
        // Double-click maximizes or restores only windows that are allowed to resize, so
        // fixed-size dialogs just drag.
        if (e.ClickCount == 2 && ResizeMode == ResizeMode.CanResize)
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }
        else if (e.ButtonState == MouseButtonState.Pressed)
        {
            // Window.DragMove throws unless the left button is down, which is why the pressed
            // check guards this call.
            DragMove();
        }
    }
}
