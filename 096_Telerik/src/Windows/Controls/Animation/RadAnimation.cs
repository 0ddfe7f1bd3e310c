using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Telerik.Windows.Controls.Animation
{
    /// <summary>
    /// Whether an animation shows (In) or hides (Out) its target.
    /// </summary>
    public enum AnimationDirection
    {
        In,
        Out
    }

    /// <summary>
    /// An animation the suite's controls play on their elements when they show or hide them.
    /// </summary>
    public abstract class RadAnimation
    {
        protected RadAnimation()
        {
            this.SpeedRatio = 1.0;
        }

        /// <summary>
        /// How much faster than its normal pace the animation runs.
        /// </summary>
        public double SpeedRatio { get; set; }

        /// <summary>
        /// The storyboard that plays the animation on the target.
        /// </summary>
        public abstract Storyboard CreateAnimation(FrameworkElement target);
    }

    /// <summary>
    /// Fades the target in (from MinOpacity to MaxOpacity) or out (back to MinOpacity).
    /// </summary>
    public class FadeAnimation : RadAnimation
    {
        public FadeAnimation()
        {
            this.MinOpacity = 0.0;
            this.MaxOpacity = 1.0;
        }

        public AnimationDirection Direction { get; set; }

        public double MinOpacity { get; set; }

        public double MaxOpacity { get; set; }

        public override Storyboard CreateAnimation(FrameworkElement target)
        {
            bool fadeIn = this.Direction == AnimationDirection.In;
            DoubleAnimation fade = new DoubleAnimation
            {
                From = fadeIn ? this.MinOpacity : target.Opacity,
                To = fadeIn ? this.MaxOpacity : this.MinOpacity,
                Duration = TimeSpan.FromMilliseconds(300)
            };
            Storyboard.SetTarget(fade, target);
            Storyboard.SetTargetProperty(fade, new PropertyPath(UIElement.OpacityProperty));

            Storyboard storyboard = new Storyboard { SpeedRatio = this.SpeedRatio };
            storyboard.Children.Add(fade);
            return storyboard;
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Turns the suite's animations on or off, for the whole application or for one element.
    /// </summary>
    public static class AnimationManager
    {
        public static readonly DependencyProperty IsAnimationEnabledProperty =
            DependencyProperty.RegisterAttached("IsAnimationEnabled", typeof(bool), typeof(AnimationManager), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        static AnimationManager()
        {
            IsAnimationEnabled = true;
        }

        /// <summary>
        /// Whether any animation plays in the application.
        /// </summary>
        public static bool IsAnimationEnabled { get; set; }

        public static bool GetIsAnimationEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsAnimationEnabledProperty);
        }

        public static void SetIsAnimationEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsAnimationEnabledProperty, value);
        }
    }
}
