/*
 * Common base giving view models change notification through ObservableObject.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace UI.Shared.ViewModel;

public class ViewModelBase : ObservableObject
{
    
}
