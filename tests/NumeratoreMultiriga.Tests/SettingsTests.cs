/*
 * Drives SettingsViewModel through adding, editing and saving a line, then saving the display
 * settings, then deleting the line. Each time, the database is checked through a fresh context.
 */
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using NumeratoreMultiriga.Services;
using NumeratoreMultiriga.ViewModels;

namespace NumeratoreMultiriga.Tests;

public class SettingsTests
{
    [AvaloniaFact]
    public async Task A_line_and_the_display_settings_are_saved_and_a_deleted_line_is_gone()
    {
        using var testDb = new TestDb();
        var db = testDb.NewContext();
        var vm = new SettingsViewModel(new ProductService(db), new GlobalSettingService(db));
        await vm.LoadGlobalSettingsCommand.ExecuteAsync(null);

        // AddProduct creates a line and selects it, so the edits below go through SelectedProduct.
        await vm.AddProductCommand.ExecuteAsync(null);
        var line = vm.SelectedProduct!;
        line.Product = "Formaggi";
        line.Sequence = 7;
        line.Colour = Color.FromRgb(0x12, 0x34, 0x56);
        line.ProductFontFamily = new FontFamily("DejaVu Serif");
        line.ProductFontSize = 40;
        line.SequenceColour = Color.FromRgb(0xAB, 0xCD, 0xEF);
        await vm.SaveProductCommand.ExecuteAsync(null);
        vm.Settings.Header = "Benvenuti";
        vm.Settings.VoiceAnnouncement = true;
        await vm.SaveGlobalSettingsCommand.ExecuteAsync(null);

        using (var check = testDb.NewContext())
        {
            var saved = check.ProductSettings.Single();
            // Colours are stored as lowercase hex with alpha. For example, FromRgb(0x12, 0x34,
            // 0x56) has full alpha and becomes "#ff123456". The font is stored by family name and
            // the size as a double.
            Assert.Equal(("Formaggi", 7, "#ff123456", "DejaVu Serif", 40d, "#ffabcdef"),
                (saved.Product, saved.Sequence, saved.ColourHex, saved.ProductFontFamily, saved.ProductFontSize, saved.SequenceColourHex));
            var settings = check.GlobalSettings.Single();
            Assert.Equal(("Benvenuti", true), (settings.Header, settings.VoiceAnnouncement));
        }

        // The delete acts on SelectedProduct, which is still the line added above.
        await vm.DeleteProductCommand.ExecuteAsync(null);

        // A new context checks the file itself, while vm.Products checks the view model's list.
        using var afterDelete = testDb.NewContext();
        Assert.Empty(afterDelete.ProductSettings);
        Assert.Empty(vm.Products);
    }
}
