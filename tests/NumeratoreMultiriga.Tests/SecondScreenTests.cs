/*
 * Two tests of the second screen. The first drives SecondaryScreenService through open,
 * toggle-close, toggle-open and a close of the window itself. The second checks that
 * DisplayViewModel picks up a saved sequence and follows a HighlightMessage.
 */
using Avalonia.Headless.XUnit;
using CommunityToolkit.Mvvm.Messaging;
using NumeratoreMultiriga.Messages;
using NumeratoreMultiriga.Models;
using NumeratoreMultiriga.Services;
using NumeratoreMultiriga.ViewModels;
using UI.Shared.Services;

namespace NumeratoreMultiriga.Tests;

public class SecondScreenTests
{
    [AvaloniaFact]
    public async Task The_display_opens_toggles_and_follows_a_hand_close()
    {
        using var testDb = new TestDb();
        var db = testDb.NewContext();
        var displayViewModel = new DisplayViewModel(new ProductService(db), new GlobalSettingService(db));
        DisplayView? display = null;
        // The factory stores each window it creates in display. After the reopen, display
        // therefore refers to the new window, not the closed one.
        var service = new SecondaryScreenService(() => display = new DisplayView(displayViewModel));
        var changes = 0;
        service.StateChanged += () => changes++;

        await service.OpenAsync();
        Assert.True(service.IsOpen && display!.IsVisible);

        await service.ToggleAsync();
        Assert.False(service.IsOpen || display.IsVisible);

        await service.ToggleAsync();
        Assert.True(service.IsOpen);

        // The window is closed directly rather than through the service. The Closed handler must
        // still clear the service's window, so IsOpen becomes false.
        display.Close();
        Assert.False(service.IsOpen);
        // The expected 4 events trace to four steps, each raising StateChanged once: the first
        // open, the toggle-close, the toggle-open and the direct close.
        Assert.Equal(4, changes);
    }

    [Fact]
    public async Task The_display_shows_a_saved_number_and_highlights_the_named_line()
    {
        using var testDb = new TestDb();
        var db = testDb.NewContext();
        var productService = new ProductService(db);
        await productService.AddAsync(new ProductSetting { Product = "Pane", Sequence = 1 });
        var other = new ProductSetting { Product = "Salumi" };
        await productService.AddAsync(other);
        var vm = new DisplayViewModel(productService, new GlobalSettingService(db));
        // The view model is initialised before the update, so the test checks that it follows
        // later changes.
        await vm.InitializeAsync();

        other.Sequence = 9;
        await productService.UpdateAsync(other);
        // The message goes through the default WeakReferenceMessenger and carries the Salumi
        // line's Id.
        WeakReferenceMessenger.Default.Send(new HighlightMessage(other.Id));

        // No reload is called between UpdateAsync and this assertion, so the view model must have
        // taken in the change itself.
        Assert.Equal(9, vm.Products.Single(p => p.Id == other.Id).Sequence);
        Assert.Equal(other.Id, vm.Products.Single(p => p.IsHighlighted).Id);
    }
}
