using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadClockItem

    /// <summary>
    /// Represents the item of RadClock.
    /// </summary>
    public interface IRadClockItem : IContentControl
    {
        /// <summary>
        /// Gets whether the RadClockItem is selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Gets whether the RadClockItem has selected style.
        /// </summary>
        bool HasSelectedStyle { get; }

        /// <summary>
        /// Gets whether the RadClockItem is focused.
        /// </summary>
        bool IsFocused { get; }
    }
    #endregion

    /// <summary>
    /// Represents the item of RadClock.
    /// </summary>
    public class RadClockItem : ContentControl, IRadClockItem
    {
        #region Fields

        private static AutomationProperty isSelectedProperty = new AutomationProperty(
         "IsSelected",
         typeof(bool));

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// Gets whether the RadClockItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }
        }

        /// <summary>
        /// Gets whether the RadClockItem has selected style.
        /// </summary>
        public bool HasSelectedStyle
        {
            get
            {
                // A missing "OuterBorder" or a null background throws here.
                var backroundType = this.Find.ByName<Border>("OuterBorder").Background.GetType();
                // Selected styling is detected only by the background being a LinearGradientBrush.
                return typeof(LinearGradientBrush) == backroundType;
            }
        }

        /// <summary>
        /// Gets whether the RadClockItem is focused.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                var focusIndicator = this.Find.ByName<Border>("FocusVisual");
                if (focusIndicator != null)
                {
                    return focusIndicator.Visibility == Visibility.Visible;
                }
                else
                {
                    // Throws instead of returning false when the template has no "FocusVisual"
                    // border.
                    throw new System.ArgumentException("Can not find the \"FocusVisual\" border in the button template");
                }
            }
        }

        #endregion
    }
}
