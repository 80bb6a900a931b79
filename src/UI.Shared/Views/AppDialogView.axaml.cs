using System;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Styling;

namespace UI.Shared.Views;

/// <summary>
/// Modern dialog view.
/// Plays a pulse effect on the icon when attached to the visual tree.
/// </summary>
public partial class AppDialogView : UserControl
{
    public AppDialogView()
    {
        // Loads the XAML, which creates IconBorder before any attachment animation can reference
        // it.
        InitializeComponent();
    }

    /// <summary>
    /// Triggered when the dialog view is shown. Plays a pulse animation on the icon.
    /// </summary>
    protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
    {
        base.OnAttachedToVisualTree(e);

        // Pulse the icon by scaling it up and back
        var animation = new Animation
        {
            Duration = TimeSpan.FromMilliseconds(500),
            IterationCount = new IterationCount(3),
            Children =
            {
                new KeyFrame
                {
                    // Each 500 ms run goes 1.0 → 1.18 at 200 ms → 1.08 at 400 ms → 1.0, repeated
                    // three times (1.5 s total), ending at the resting scale.
                    Cue = new Cue(0.0),
                    Setters = { new Setter(ScaleTransform.ScaleXProperty, 1.0), new Setter(ScaleTransform.ScaleYProperty, 1.0) }
                },
                new KeyFrame
                {
                    Cue = new Cue(0.4),
                    Setters = { new Setter(ScaleTransform.ScaleXProperty, 1.18), new Setter(ScaleTransform.ScaleYProperty, 1.18) }
                },
                new KeyFrame
                {
                    Cue = new Cue(0.8),
                    Setters = { new Setter(ScaleTransform.ScaleXProperty, 1.08), new Setter(ScaleTransform.ScaleYProperty, 1.08) }
                },
                new KeyFrame
                {
                    Cue = new Cue(1.0),
                    Setters = { new Setter(ScaleTransform.ScaleXProperty, 1.0), new Setter(ScaleTransform.ScaleYProperty, 1.0) }
                }
            }
        };

        // Animates the ScaleTransform declared on IconBorder in the XAML; without that
        // RenderTransform the ScaleX/ScaleY setters have nothing to act on. The returned task is
        // not awaited, so the pulse runs on its own.
        animation.RunAsync(IconBorder);
    }
}
