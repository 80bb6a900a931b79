/*
 * Reads and writes the single global-settings row through the shared database context, and raises
 * DataChanged after each saved update.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using NumeratoreMultiriga.Data;
using NumeratoreMultiriga.Models;

namespace NumeratoreMultiriga.Services;

public class GlobalSettingService
{
    private readonly AppDbContext _db;

    public event Action? DataChanged;

    public GlobalSettingService(AppDbContext db)
    {
        _db = db;
    }

    public async Task<GlobalSettings> GetAsync()
    {
        // The settings are a single row keyed 1; on first use, when the table has none, a default
        // row is created and saved before it is returned.
        var settings = await _db.GlobalSettings.FirstOrDefaultAsync(x => x.Id == 1);

        if (settings is null)
        {
            settings = new GlobalSettings { Id = 1 };
            _db.GlobalSettings.Add(settings);
            await _db.SaveChangesAsync();
        }

        return settings;
    }

    public async Task UpdateAsync(GlobalSettings item)
    {
        _db.GlobalSettings.Update(item);
        await _db.SaveChangesAsync();
        // Fires only after the save completes, so if SaveChangesAsync throws, listeners are not
        // told.
        DataChanged?.Invoke();
    }
}
