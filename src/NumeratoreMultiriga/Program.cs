using System;
using Avalonia;
using Velopack;

namespace NumeratoreMultiriga;

internal static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // Must run first: it handles installer hooks and sets the locator UpdateService needs.
        VelopackApp.Build().Run();
        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>().UsePlatformDetect().LogToTrace();
}
