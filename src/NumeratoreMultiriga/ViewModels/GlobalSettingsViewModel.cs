/*
 * Wraps a GlobalSettings model for binding. Each property reads straight from the model and writes
 * back to it, and raises change notifications only when the stored value differs. The model keeps
 * fonts and colours as text, so the font and Color properties convert on every read and write.
 * Each colour is exposed twice, as hex text and as a Color, and a change through either one
 * notifies both.
 */
using Avalonia.Media;
using NumeratoreMultiriga.Models;
using System.Linq;
using UI.Shared.ViewModel;

namespace NumeratoreMultiriga.ViewModels;

public class GlobalSettingsViewModel : ViewModelBase
{

    /// <summary>
    /// Every property reads and writes this one instance, so edits made here land directly in the
    /// model the caller passed in.
    /// </summary>
    public GlobalSettings Model { get; }
    public GlobalSettingsViewModel(GlobalSettings model)
    {
        Model = model;
    }

    // Id
    public int Id => Model.Id;

    // ShowHeader
    public bool ShowHeader
    {
        get => Model.ShowHeader;
        set
        {
            // SetProperty compares the current model value with the new one. Only if they differ
            // does it run the callback to store the value on the model and raise the change for
            // this property.
            SetProperty(Model.ShowHeader,
                        value,
                        Model,
                        (m, v) => m.ShowHeader = v);
        }
    }

    // Header
    public string Header
    {
        get => Model.Header;
        set
        {
            SetProperty(Model.Header,
                        value,
                        Model,
                        (m, v) => m.Header = v);
        }
    }

    // HeaderFontFamily
    public FontFamily HeaderFontFamily
    {
        // A new FontFamily is built from the stored name on every read.
        get => new FontFamily(Model.HeaderFontFamily);
        set
        {
            // Only the first family name is stored, and a null FontFamily or one without names
            // falls back to Arial.
            string name = value?.FamilyNames?.FirstOrDefault() ?? "Arial";

            if (Model.HeaderFontFamily != name)
            {
                Model.HeaderFontFamily = name;
                // Raised by hand because the model holds a string while this property is a
                // FontFamily, so the model-callback SetProperty form is not used.
                OnPropertyChanged();
            }
        }
    }


    // HeaderFontSize
    public double HeaderFontSize
    {
        get => Model.HeaderFontSize;
        set
        {
            SetProperty(Model.HeaderFontSize,
                        value,
                        Model,
                        (m, v) => m.HeaderFontSize = v);
        }
    }

    // HeaderColourHex
    public string HeaderColourHex
    {
        get => Model.HeaderColourHex;
        set
        {
            if (SetProperty(Model.HeaderColourHex,
                            value,
                            Model,
                            (m, v) => m.HeaderColourHex = v))
            {
                // HeaderColour reads the same hex field, so it is notified as well whenever the
                // text changes.
                OnPropertyChanged(nameof(HeaderColour));
            }
        }
    }

    public Color HeaderColour
    {
        // The stored text must be something Color.Parse accepts, or reading this property throws.
        get => Color.Parse(Model.HeaderColourHex);
        set
        {
            var hex = value.ToString();

            // The check compares text. If the stored hex is written differently from what ToString
            // produces, the same colour still counts as a change and is rewritten.
            if (Model.HeaderColourHex == hex)
                return;

            Model.HeaderColourHex = hex;
            OnPropertyChanged(nameof(HeaderColourHex));
            OnPropertyChanged(nameof(HeaderColour));
        }
    }


    // ShowClock
    public bool ShowClock
    {
        get => Model.ShowClock;
        set
        {
            SetProperty(Model.ShowClock,
                        value,
                        Model,
                        (m, v) => m.ShowClock = v);
        }
    }

    // ClockFontFamily
    public FontFamily ClockFontFamily
    {
        get => new FontFamily(Model.ClockFontFamily);
        set
        {
            string name = value?.FamilyNames?.FirstOrDefault() ?? "Arial";

            if (Model.ClockFontFamily != name)
            {
                Model.ClockFontFamily = name;
                OnPropertyChanged();
            }
        }
    }


    // ClockFontSize
    public double ClockFontSize
    {
        get => Model.ClockFontSize;
        set
        {
            SetProperty(Model.ClockFontSize,
                        value,
                        Model,
                        (m, v) => m.ClockFontSize = v);
        }
    }

    // ClockColourHex
    public string ClockColourHex
    {
        get => Model.ClockColourHex;
        set
        {
            if (SetProperty(Model.ClockColourHex,
                            value,
                            Model,
                            (m, v) => m.ClockColourHex = v))
            {
                // Same pairing as the header colour: ClockColour is derived from this text.
                OnPropertyChanged(nameof(ClockColour));
            }
        }
    }


    public Color ClockColour
    {
        get => Color.Parse(Model.ClockColourHex);
        set
        {
            var hex = value.ToString();

            if (Model.ClockColourHex == hex)
                return;

            Model.ClockColourHex = hex;
            OnPropertyChanged(nameof(ClockColourHex));
            OnPropertyChanged(nameof(ClockColour));
        }
    }

    // VoiceAnnouncement
    public bool VoiceAnnouncement
    {
        get => Model.VoiceAnnouncement;
        set
        {
            // NumbersViewModel checks this flag on its GlobalSettings before speaking a changed
            // number.
            SetProperty(Model.VoiceAnnouncement,
                        value,
                        Model,
                        (m, v) => m.VoiceAnnouncement = v);
        }
    }
}
