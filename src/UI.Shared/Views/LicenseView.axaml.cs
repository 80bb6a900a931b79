/*
 * Window code-behind whose product constructor creates a LicenseViewModel for that product, makes
 * it the DataContext, and closes the window when activation succeeds.
 */
using Avalonia.Controls;
using UI.Shared.ViewModels;

namespace UI.Shared.Views;

public partial class LicenseView : Window
{
    public LicenseView()
    {
        InitializeComponent();
    }

    public LicenseView(Core.Enums.Softwares product) : this()
    {
        var vm = new LicenseViewModel
        {
            Product = product
        };
        vm.ActivationSucceeded += (_, _) => Close();
        DataContext = vm;
    }
}
