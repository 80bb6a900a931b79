/*
 * Provides list, add, update and delete for product rows over the database context. Each write is
 * saved at once, and only then is DataChanged raised with the affected item and whether it was
 * created, updated or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using NumeratoreMultiriga.Data;
using NumeratoreMultiriga.Models;

namespace NumeratoreMultiriga.Services;

public class ProductService
{
    private readonly AppDbContext _db;

    public event Action<ProductSetting, DataChangeType>? DataChanged;

    public ProductService(AppDbContext db)
    {
        _db = db;
    }

    public async Task<List<ProductSetting>> GetAllAsync()
    {
        return await _db.ProductSettings.ToListAsync();
    }

    /// <summary>
    /// Entity Framework normally fills a generated integer Id during the save, so the item carries
    /// its database Id by the time listeners receive it.
    /// </summary>
    public async Task AddAsync(ProductSetting item)
    {
        _db.ProductSettings.Add(item);
        await _db.SaveChangesAsync();
        DataChanged?.Invoke(item, DataChangeType.Created);
    }

    public async Task UpdateAsync(ProductSetting item)
    {
        _db.ProductSettings.Update(item);
        await _db.SaveChangesAsync();
        DataChanged?.Invoke(item, DataChangeType.Updated);
    }

    public async Task DeleteAsync(ProductSetting item)
    {
        _db.ProductSettings.Remove(item);
        await _db.SaveChangesAsync();
        // An exception from the save skips the event, so subscribers only hear about changes that
        // reached the database.
        DataChanged?.Invoke(item, DataChangeType.Deleted);
    }
}
