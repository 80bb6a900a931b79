using Avalonia;
using Avalonia.Headless;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using NumeratoreMultiriga;
using NumeratoreMultiriga.Data;
using Velopack;

[assembly: AvaloniaTestApplication(typeof(NumeratoreMultiriga.Tests.TestDb))]

namespace NumeratoreMultiriga.Tests;

/// <summary>
/// A SQLite file of the test's own, with the schema created, removed on Dispose; also the headless
/// start of the real App, with Velopack set up as Program.Main does.
/// </summary>
public sealed class TestDb : IDisposable
{
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"numeratore-test-{Guid.NewGuid():N}.db");

    public TestDb()
    {
        Options = new DbContextOptionsBuilder<AppDbContext>().UseSqlite($"Data Source={_path}").Options;
        using var db = NewContext();
        db.Database.EnsureCreated();
    }

    public DbContextOptions<AppDbContext> Options { get; }

    public AppDbContext NewContext() => new(Options);

    public void Dispose()
    {
        // SQLite keeps pooled connections and the WAL files beside the database until cleared.
        SqliteConnection.ClearAllPools();
        foreach (var suffix in new[] { "", "-wal", "-shm" })
            File.Delete(_path + suffix);
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        VelopackApp.Build().Run();
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
