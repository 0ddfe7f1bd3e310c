/*
 * Wraps one clock item and reports its state: IsSelected from an automation property,
 * HasSelectedStyle from the brush type of its OuterBorder, and IsFocused from the visibility of
 * its FocusVisual border.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;
using LinearGradientBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.LinearGradientBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadClockItem : ContentControl, IRadClockItem
    {
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        public RadClockItem()
            : base()
        { }

        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }
        }

        public bool HasSelectedStyle
        {
            get
            {
                // Compares exact runtime types, so a brush derived from LinearGradientBrush, or
                // any other brush, reads as not having the selected style.
                Type background = Find.ByName<Border>("OuterBorder").Background.GetType();
                return (typeof(LinearGradientBrush) == background);
            }
        }

        public bool IsFocused
        {
            get
            {
                // Only Visible counts as focused; Hidden or Collapsed return false, while a
                // missing FocusVisual border throws ArgumentException instead of returning false.
                Border focusBorder = Find.ByName<Border>("FocusVisual");
                if (focusBorder != null)
                {
                    return focusBorder.Visibility == Visibility.Visible;
                }

                throw new ArgumentException("Can not find the \"FocusVisual\" border in the button template");
            }
        }
    }
}
