/*
 * Wraps a ProductSetting so the settings screen can bind to it. Every property reads and writes
 * the wrapped model directly, so the caller saves edits by passing Model to the product service.
 * Each colour is exposed twice, as hex text and as an Avalonia Color; setting either one updates
 * the model and raises change notifications for both. Font families are stored as plain names and
 * rebuilt as FontFamily objects on each read.
 */
using System.Linq;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using NumeratoreMultiriga.Models;
using UI.Shared.ViewModel;

namespace NumeratoreMultiriga.ViewModels;

public partial class ProductSettingViewModel : ViewModelBase
{

    /// <summary>
    /// The same instance held by the caller, not a copy; changes made here appear on it before any
    /// save.
    /// </summary>
    public ProductSetting Model { get; }

    public ProductSettingViewModel(ProductSetting model)
    {
        Model = model;
    }

    public int Id => Model.Id;

    public string Product
    {
        get => Model.Product;
        // This SetProperty overload writes through the callback into the model instead of a
        // backing field, and raises the change notification only when the value differs.
        set => SetProperty(Model.Product, value, Model, (m, v) => m.Product = v);
    }

    public int Sequence
    {
        get => Model.Sequence;
        set => SetProperty(Model.Sequence, value, Model, (m, v) => m.Sequence = v);
    }

    public string ColourHex
    {
        get => Model.ColourHex;
        set
        {
            // Only when SetProperty reports a real change is the Color view announced, so picker
            // bindings refresh from the new text.
            if (SetProperty(Model.ColourHex, value, Model, (m, v) => m.ColourHex = v))
            {
                OnPropertyChanged(nameof(Colour));
            }
        }
    }

    public Color Colour
    {
        // Parses on every read, so the stored text must be a colour string that Color.Parse
        // accepts, or the read throws.
        get => Color.Parse(Model.ColourHex);
        set
        {
            // The colour is stored in the text form that Color.ToString produces, and
            // notifications fire only when that text differs from what is stored.
            string hexString = value.ToString();
            if (Model.ColourHex != hexString)
            {
                Model.ColourHex = hexString;
                OnPropertyChanged(nameof(ColourHex));
                OnPropertyChanged(nameof(Colour));
            }
        }
    }

    public FontFamily ProductFontFamily
    {
        get => new FontFamily(Model.ProductFontFamily);
        set
        {
            // A null family, or one with no names, is stored as "Arial"; otherwise only the first
            // family name is kept.
            var fontString = value?.FamilyNames?.FirstOrDefault() ?? "Arial";
            if (Model.ProductFontFamily != fontString)
            {
                Model.ProductFontFamily = fontString;
                // Raises a notification for this property only; no other property depends on the
                // font name.
                OnPropertyChanged();
            }
        }
    }

    public double ProductFontSize
    {
        get => Model.ProductFontSize;
        set => SetProperty(Model.ProductFontSize, value, Model, (m, v) => m.ProductFontSize = v);
    }

    public string ProductColourHex
    {
        get => Model.ProductColourHex;
        set
        {
            if (SetProperty(Model.ProductColourHex, value, Model, (m, v) => m.ProductColourHex = v))
            {
                OnPropertyChanged(nameof(ProductColour));
            }
        }
    }

    public Color ProductColour
    {
        get => Color.Parse(Model.ProductColourHex);
        set
        {
            string hexString = value.ToString();
            if (Model.ProductColourHex != hexString)
            {
                Model.ProductColourHex = hexString;
                OnPropertyChanged(nameof(ProductColourHex));
                OnPropertyChanged(nameof(ProductColour));
            }
        }
    }

    public FontFamily SequenceFontFamily
    {
        get => new FontFamily(Model.SequenceFontFamily);
        set
        {
            var fontString = value?.FamilyNames?.FirstOrDefault() ?? "Arial";
            if (Model.SequenceFontFamily != fontString)
            {
                Model.SequenceFontFamily = fontString;
                OnPropertyChanged();
            }
        }
    }

    public double SequenceFontSize
    {
        get => Model.SequenceFontSize;
        set => SetProperty(Model.SequenceFontSize, value, Model, (m, v) => m.SequenceFontSize = v);
    }

    public string SequenceColourHex
    {
        get => Model.SequenceColourHex;
        set
        {
            if (SetProperty(Model.SequenceColourHex, value, Model, (m, v) => m.SequenceColourHex = v))
            {
                OnPropertyChanged(nameof(SequenceColour));
            }
        }
    }

    public Color SequenceColour
    {
        get => Color.Parse(Model.SequenceColourHex);
        set
        {
            string hexString = value.ToString();
            if (Model.SequenceColourHex != hexString)
            {
                Model.SequenceColourHex = hexString;
                OnPropertyChanged(nameof(SequenceColourHex));
                OnPropertyChanged(nameof(SequenceColour));
            }
        }
    }

    // The highlight toggle stays decoupled from the model (UI-only state)
    [ObservableProperty]
    private bool isHighlighted;
}
