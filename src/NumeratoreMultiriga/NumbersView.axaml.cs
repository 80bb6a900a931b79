/*
 * Avalonia user control whose layout comes from its paired XAML markup.
 */
using Avalonia.Controls;

namespace NumeratoreMultiriga;

public partial class NumbersView : UserControl
{
    public NumbersView()
    {
        // Loads the markup; controls declared there exist only after this call.
        InitializeComponent();
    }
}
