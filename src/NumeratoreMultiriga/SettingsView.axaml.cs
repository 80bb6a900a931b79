/*
 * Code-behind that only loads the settings page's XAML layout.
 */
using Avalonia.Controls;

namespace NumeratoreMultiriga;

public partial class SettingsView : UserControl
{
    public SettingsView()
    {
        InitializeComponent();
    }
}
