using Microsoft.EntityFrameworkCore;
using NumeratoreMultiriga.Models;

namespace NumeratoreMultiriga.Data;

/// <summary>
/// The program hands in options for settings.db under PathService.GetDbPath; tests hand in their
/// own file.
/// </summary>
public class AppDbContext : DbContext
{
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
    {
    }

    public DbSet<GlobalSettings> GlobalSettings => Set<GlobalSettings>();
    public DbSet<ProductSetting> ProductSettings => Set<ProductSetting>();
}
