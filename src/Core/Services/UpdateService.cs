/*
 * Checks a per-product, per-runtime update feed with Velopack, downloads a newer release while
 * raising progress events, then applies it and restarts the application. StartPeriodicCheck
 * returns at once unless the app is a Velopack install; otherwise it runs one check immediately
 * and then one every 30 minutes on a background task until Dispose cancels it. An error during a
 * check is appended to a local log file, and later checks still run.
 */
using System.IO;
using System.Runtime.InteropServices;
using Core.Enums;
using Velopack;
using Velopack.Sources;

namespace Core.Services;

public class UpdateService : IDisposable
{
    private const string BaseUrl = "https://updates.samplevendor.example";
    private readonly UpdateManager _manager;
    private readonly PeriodicTimer _timer;
    private CancellationTokenSource? _cts;

    public event Action? UpdateDownloading;
    public event Action<int>? DownloadProgressChanged;
    public event Action? RestartRequired;

    public UpdateService(Softwares software)
    {
        var runtime = GetRuntime();
        // E.g. Cassa on 64-bit Windows reads packages from the base URL plus /Cassa/win-x64.
        var packagesUrl = $"{BaseUrl}/{software}/{runtime}";

        _manager = new UpdateManager(
            new SimpleWebSource(packagesUrl)
        );

        _timer = new PeriodicTimer(TimeSpan.FromMinutes(30));
    }

    public bool IsInstalled => _manager.IsInstalled;

    /// <summary>
    /// Controllo immediato + ripetizione ogni 30 minuti.
    /// </summary>
    public void StartPeriodicCheck()
    {
        if (!IsInstalled) return;
        _cts = new CancellationTokenSource();
        // The task is not awaited; the loop runs in the background and ends only through
        // cancellation or timer disposal.
        _ = RunPeriodicCheckAsync(_cts.Token);
    }

    private async Task RunPeriodicCheckAsync(CancellationToken ct)
    {
        // Primo controllo immediato
        await CheckAndApplyAsync();

        // Poi ogni 30 minuti
        try
        {
            // Cancelling the token makes WaitForNextTickAsync throw OperationCanceledException,
            // caught below to end the loop quietly; disposing the timer makes it return false
            // instead.
            while (await _timer.WaitForNextTickAsync(ct))
            {
                await CheckAndApplyAsync();
            }
        }
        catch (OperationCanceledException) { }
    }

    private async Task CheckAndApplyAsync()
    {
        try
        {
            var update = await _manager.CheckForUpdatesAsync();
            // A null result means no newer release is available.
            if (update is null) return;

            UpdateDownloading?.Invoke();

            await _manager.DownloadUpdatesAsync(update, progress =>
            {
                DownloadProgressChanged?.Invoke(progress);
            });

            RestartRequired?.Invoke();

            // Breve pausa per permettere al messaggio di apparire
            await Task.Delay(500);

            // Applica e riavvia
            _manager.ApplyUpdatesAndRestart(update);
        }
        catch (Exception ex)
        {
            // Log per debug
            var logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NumeratoreMultiriga");
            Directory.CreateDirectory(logFolder);
            // Each entry records only the time of day and the exception message.
            File.AppendAllText(
                Path.Combine(logFolder, "update.log"),
                $"{DateTime.Now:HH:mm:ss} {ex.Message}{Environment.NewLine}");
        }
    }

    public void Dispose()
    {
        _cts?.Cancel();
        _cts?.Dispose();
        _timer.Dispose();
    }

    private static string GetRuntime()
    {
        if (OperatingSystem.IsWindows())
            return RuntimeInformation.OSArchitecture == Architecture.X86 ? "win-x86" : "win-x64";
        if (OperatingSystem.IsLinux())
            return "linux-x64";
        if (OperatingSystem.IsMacOS())
            return RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "osx-arm64" : "osx-x64";

        // Reached from the constructor, so creating the service throws on any other platform.
        throw new PlatformNotSupportedException($"Piattaforma non supportata: {RuntimeInformation.OSDescription}");
    }
}
