/*
 * Extends the automated toggle button with ribbon-specific readings: its current size, the two
 * text rows of its label, its collapse thresholds, and the color, opacity and visibility of each
 * visual-state decorator in its template. Every value is read from the live element on access,
 * either through automation properties or by finding a named Border or Rectangle in the template.
 * The decorator getters come in sets of three per named part, so supporting another state means
 * three more lookups of that part's name.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
using Shape = ArtOfTest.WebAii.Controls.Xaml.Wpf.Shape;
using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonToggleButton : RadToggleButton, IRadRibbonViewToggleButton
    {
        private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof (string));

        public RadRibbonToggleButton() : base() { }
        
        public string CurrentSize
        {
            get
            {
                // The descriptor declares the value as string, and the result is returned through
                // ToString.
                return this.GetProperty(CurrentSizeProperty).ToString();
            }
        }

        public string Text1
        {
            get
            {
                // A missing textRow1 part yields an empty string instead of null or an exception;
                // Text2 applies the same rule to textRow2.
                var textBlock = Find.ByName<TextBlock>("textRow1");
                if (textBlock == null)
                {
                    return string.Empty;
                }
                return textBlock.Text;
            }
        }

        public string Text2
        {
            get
            {
                var textBlock = Find.ByName<TextBlock>("textRow2");
                if (textBlock == null)
                {
                    return string.Empty;
                }
                return textBlock.Text;
            }
        }

        #region IRadRibbonViewToggleButton Members

        public IColor BackgroundDecoratorColor
        {
            // If the background brush is not a SolidColorBrush, the as-cast gives null and the ?.
            // operator turns that into a null color rather than an exception; the other color
            // getters follow the same pattern.
            get { return (Find.ByName<Border>("NormalVisual").Background as SolidColorBrush)?.Color; }
        }

        public double BackgroundDecoratorOpacity
        {
            get { return Find.ByName<Border>("NormalVisual").Opacity; }
        }

        public Visibility BackgroundDecoratorVisibility
        {
            get { return Find.ByName<Border>("NormalVisual").Visibility; }
        }

        public IColor BackgroundPressedColor
        {
            get { return (Find.ByName<Border>("PressedVisual").Background as SolidColorBrush)?.Color; }
        }

        public double BackgroundPressedOpacity
        {
            get { return Find.ByName<Border>("PressedVisual").Opacity; }
        }

        public Visibility BackgroundPressedVisibility
        {
            get { return Find.ByName<Border>("PressedVisual").Visibility; }
        }

        public IColor BackgroundCheckedColor
        {
            get { return (Find.ByName<Border>("CheckedVisual").Background as SolidColorBrush)?.Color; }
        }

        public double BackgroundCheckedOpacity
        {
            get { return Find.ByName<Border>("CheckedVisual").Opacity; }
        }

        public Visibility BackgroundCheckedVisibility
        {
            get { return Find.ByName<Border>("CheckedVisual").Visibility; }
        }

        public IColor BackgroundHoverColor
        {
            get { return (Find.ByName<Border>("MouseOverVisual").Background as SolidColorBrush)?.Color; }
        }

        public double BackgroundHoverOpacity
        {
            get { return Find.ByName<Border>("MouseOverVisual").Opacity; }
        }

        public Visibility BackgroundHoverVisibility
        {
            get { return Find.ByName<Border>("MouseOverVisual").Visibility; }
        }

        public IColor DisabledDecoratorColor
        {
            // The disabled decorator is a Rectangle named Background_Disabled, so its color comes
            // from Fill rather than Background.
            get { return (Find.ByName<Rectangle>("Background_Disabled").Fill as SolidColorBrush)?.Color; }
        }

        public double DisabledDecoratorOpacity
        {
            get { return Find.ByName<Rectangle>("Background_Disabled").Opacity; }
        }

        public Visibility DisabledDecoratorVisibility
        {
            get { return Find.ByName<Rectangle>("Background_Disabled").Visibility; }
        }

        #endregion

        #region IRadRibbonViewToggleButton Members


        public double MinHeight
        {
            // Returns the inherited value unchanged; MinWidth below does the same.
            get { return base.MinHeight; }
        }

        public double MinWidth
        {
            get { return base.MinWidth; }
        }

        public String CollapseToMedium
        {
            // The descriptor names CollapseThreshold as the value type, and the result is passed
            // through ToString, so callers get text rather than the enum. A new descriptor is
            // built on every read. CollapseToSmall works the same way.
            get { return GetProperty(new AutomationProperty("CollapseToMedium", typeof(CollapseThreshold))).ToString(); }
        }

        public String CollapseToSmall
        {
            get { return GetProperty(new AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString(); }
        }
        #endregion

        /// <summary>
        /// Value type given to the CollapseToMedium and CollapseToSmall descriptors; its members
        /// keep the explicit values 0, 1 and 2.
        /// </summary>
        public enum CollapseThreshold
        {
            Never = 0,
            WhenGroupIsMedium = 1,
            WhenGroupIsSmall = 2
        }
    }
}
