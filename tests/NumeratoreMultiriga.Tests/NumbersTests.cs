/*
 * Tests the NumbersViewModel counter commands. The database is seeded with two lines, then the
 * test checks the change events, which line is highlighted, and the sequences actually saved.
 */
using Core.Services;
using NumeratoreMultiriga.Models;
using NumeratoreMultiriga.Services;
using NumeratoreMultiriga.ViewModels;

namespace NumeratoreMultiriga.Tests;

public class NumbersTests
{
    [Fact]
    public async Task Increment_saves_and_highlights_the_line_and_decrement_at_zero_changes_nothing()
    {
        using var testDb = new TestDb();
        // The seed context is disposed before the view model's context loads, so the data must
        // come from the file.
        using (var seed = testDb.NewContext())
        {
            seed.ProductSettings.AddRange(new ProductSetting { Product = "Pane", Sequence = 2 },
                                          new ProductSetting { Product = "Salumi", Sequence = 0 });
            seed.SaveChanges();
        }
        var db = testDb.NewContext();
        var productService = new ProductService(db);
        var changes = new List<DataChangeType>();
        // Every DataChanged type is recorded, to count how many saves each command caused.
        productService.DataChanged += (_, type) => changes.Add(type);
        var vm = new NumbersViewModel(productService, new SpeechService(), new GlobalSettingService(db));
        await vm.LoadProductsAsync();

        // Pane goes from 2 to 3. This should give exactly one Updated change and make Pane the
        // only highlighted line.
        await vm.IncrementCommand.ExecuteAsync(vm.Products.Single(p => p.Product == "Pane"));

        Assert.Equal([DataChangeType.Updated], changes);
        Assert.Equal("Pane", vm.Products.Single(p => p.IsHighlighted).Product);

        // Salumi is already at 0. Decrementing must leave it at 0, and Single checks that no
        // second change was raised.
        await vm.DecrementCommand.ExecuteAsync(vm.Products.Single(p => p.Product == "Salumi"));

        Assert.Single(changes);
        // A fresh context reads what is in the file, not the entities tracked by db.
        using var check = testDb.NewContext();
        Assert.Equal(3, check.ProductSettings.Single(p => p.Product == "Pane").Sequence);
        Assert.Equal(0, check.ProductSettings.Single(p => p.Product == "Salumi").Sequence);
    }
}
