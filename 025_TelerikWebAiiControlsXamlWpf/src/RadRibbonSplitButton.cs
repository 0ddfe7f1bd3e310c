/*
 * Wraps a ribbon split button of an application under test and exposes its state to test code.
 * Values come from two sources. Automation properties are read or written through GetProperty and
 * SetProperty, using static descriptors that pair a property name with a type. Template parts are
 * found by name in the visual tree, and their brush color, opacity or visibility is read. For the
 * two halves of the button, lookups first find the inner part ("ButtonPart" or "DropDownPart") and
 * then a named Border inside it. The getters cache nothing, so every read queries the application
 * again.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

// Do not remove or modify the following reference
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Builds on the RadSplitButton wrapper and adds the ribbon-specific members. Most getters
    /// dereference their template lookups without a check, so they expect the control's template to
    /// contain the named parts.
    /// </summary>
    public class RadRibbonSplitButton : RadSplitButton, IRadRibbonViewSplitButton
    {
        #region Ctor

        public RadRibbonSplitButton() : base() { }

        #endregion

        #region Properties

        /// <summary>
        /// Static descriptor pairing the automation property name with the type it is read as. One
        /// instance is shared by every wrapper and passed to GetProperty.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty currentSizeProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("CurrentSize", typeof(String));
        public String CurrentSize
        {
            get
            {
                // Returns the string form of whatever GetProperty yields. The value must be
                // non-null for ToString to run.
                return GetProperty(currentSizeProperty).ToString();
            }
        }

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty splitTextProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("SplitText", typeof(Boolean));
        public bool SplitText
        {
            get
            {
                // The cast unboxes the result, so the property has to come back as a Boolean. The
                // string-typed properties in this class use ToString instead.
                return (bool)GetProperty(splitTextProperty);
            }
        }

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty isAutoSizeProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsAutoSize", typeof(Boolean));
        /// <summary>
        /// Read-write. The setter pushes the value through SetProperty under the same descriptor
        /// the getter reads, so a later get reads the application's value, not a local copy.
        /// </summary>
        public bool IsAutoSize
        {
            get
            {
                return (bool)GetProperty(isAutoSizeProperty);
            }
            set
            {
                SetProperty(isAutoSizeProperty, value);
            }
        }

        /// <summary>
        /// Same read-write pattern as IsAutoSize, for a separate Boolean automation property.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty isTextInMiddleButtonProperty =
            new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsTextInMiddleButton", typeof(Boolean));
        public bool IsTextInMiddleButton
        {
            get
            {
                return (bool)GetProperty(isTextInMiddleButtonProperty);
            }
            set
            {
                SetProperty(isTextInMiddleButtonProperty, value);
            }
        }

        public string Text1
        {
            get
            {
                // Looks up the template part named textRow1. If the lookup yields null, the getter
                // returns an empty string rather than null.
                var textBlock = this.Find.ByName<TextBlock>("textRow1");
                if (textBlock == null)
                {
                    return string.Empty;
                }
                else
                {
                    return textBlock.Text;
                }
            }
        }

        public string Text2
        {
            get
            {
                // Same pattern as Text1, for the part named textRow2.
                var textBlock = this.Find.ByName<TextBlock>("textRow2");
                if (textBlock == null)
                {
                    return string.Empty;
                }
                else
                {
                    return textBlock.Text;
                }
            }
        }

        public IColor BackgroundDecoratorColor
        {
            get
            {
                // The brush is cast with as, so a gradient or any other non-solid Background gives
                // null, and the getter then returns null. The Border itself is used without a
                // check, so backgroundDecorator must be present.
                var color = this.Find.ByName<Border>("backgroundDecorator").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double BackgroundDecoratorOpacity
        {
            get
            {
                // Reads the same backgroundDecorator Border as the color getter, but returns its
                // Opacity.
                return this.Find.ByName<Border>("backgroundDecorator").Opacity;
            }
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name. Code holding this object
        /// through a base-class reference gets the base member instead.
        /// </summary>
        public new ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundDecoratorVisibility
        {
            get
            {
                return this.Find.ByName<Border>("backgroundDecorator").Visibility;
            }
        }

        public IColor CheckedDecoratorColor
        {
            get
            {
                // Reads BorderBrush, not Background as the background decorator does, so the color
                // reported is the border stroke.
                var color = this.Find.ByName<Border>("checkedDecorator").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double CheckedDecoratorOpacity
        {
            get
            {
                return this.Find.ByName<Border>("checkedDecorator").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility CheckedDecoratorVisibility
        {
            get
            {
                return this.Find.ByName<Border>("checkedDecorator").Visibility;
            }
        }

        public IColor DisabledDecoratorColor
        {
            get
            {
                // The disabled decorator is a Rectangle rather than a Border, so its color comes
                // from Fill.
                var color = this.Find.ByName<Rectangle>("disabledDecorator").Fill as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public string DropDownButtonPosition
        {
            get
            {
                // Re-exposes the base class's DropDownButtonPosition as a string produced by
                // ToString.
                return base.DropDownButtonPosition.ToString();
            }
        }

        public double DisabledDecoratorOpacity
        {
            get
            {
                return this.Find.ByName<Rectangle>("disabledDecorator").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility DisabledDecoratorVisibility
        {
            get
            {
                return this.Find.ByName<Rectangle>("disabledDecorator").Visibility;
            }
        }

        /// <summary>
        /// Hides the inherited HorizontalAlignment with a string version built by ToString on the
        /// base value.
        /// </summary>
        public new string HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment.ToString();
            }
        }

        public IColor RadButtonOuterBorderColor
        {
            get
            {
                // Two-step lookup: first the RadButton named ButtonPart, then its Border named
                // OuterBorder. Each getter repeats the full search, so reading this border's
                // color, opacity and visibility performs three separate searches.
                var color = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadButtonOuterBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadButtonOuterBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder").Visibility;
            }
        }

        public IColor RadButtonOuterMouseOverBorderColor
        {
            get
            {
                // The mouse-over and pressed borders report Background, while OuterBorder and
                // FocusVisual report BorderBrush. For these states the color checked is the fill.
                var color = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadButtonOuterMouseOverBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadButtonOuterMouseOverBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder").Visibility;
            }
        }

        public IColor RadButtonOuterPressedBorderColor
        {
            get
            {
                var color = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadButtonOuterPressedBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadButtonOuterPressedBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder").Visibility;
            }
        }

        public IColor RadButtonFocusVisualBorderColor
        {
            get
            {
                // The focus visual is read through BorderBrush, so its color is the outline drawn
                // around the focused half.
                var color = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadButtonFocusVisualBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadButtonFocusVisualBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual").Visibility;
            }
        }

        public IColor RadToggleButtonOuterBorderColor
        {
            get
            {
                // The drop-down half is the RadToggleButton named DropDownPart. Its getters mirror
                // the ButtonPart ones border by border, with the same choice of Background or
                // BorderBrush.
                var color = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadToggleButtonOuterBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadToggleButtonOuterBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder").Visibility;
            }
        }

        public IColor RadToggleButtonOuterMouseOverBorderColor
        {
            get
            {
                var color = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadToggleButtonOuterMouseOverBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadToggleButtonOuterMouseOverBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder").Visibility;
            }
        }

        public IColor RadToggleButtonOuterPressedBorderColor
        {
            get
            {
                var color = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadToggleButtonOuterPressedBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadToggleButtonOuterPressedBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder").Visibility;
            }
        }

        public IColor RadToggleButtonFocusVisualBorderColor
        {
            get
            {
                var color = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual").BorderBrush as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadToggleButtonFocusVisualBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual").Opacity;
            }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadToggleButtonFocusVisualBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual").Visibility;
            }
        }

        public IColor RadToggleButtonCheckedVisualBorderColor
        {
            get
            {
                // CheckedVisual is looked up only on the toggle part, and its color comes from
                // Background.
                var color = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual").Background as SolidColorBrush;
                if (color != null)
                {
                    return color.Color;
                }
                else
                {
                    return null;
                }
            }
        }

        public double RadToggleButtonCheckedVisualBorderOpacity
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual").Opacity;
            }
        }

        /// <summary>
        /// Read-only re-exposure of the base MinHeight. This member offers no setter.
        /// </summary>
        public double MinHeight
        {
            get { return base.MinHeight; }
        }

        /// <summary>
        /// Read-only re-exposure of the base MinWidth, like MinHeight.
        /// </summary>
        public double MinWidth
        {
            get { return base.MinWidth; }
        }

        public ArtOfTest.WebAii.Silverlight.UI.Visibility RadToggleButtonCheckedVisualBorderVisibility
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual").Visibility;
            }
        }

        public IPopup DropDownPopup
        {
            get
            {
                // Returns the Popup template part named DropDownPopup as an IPopup. This getter
                // does not check whether the popup is open.
                return this.Find.ByName<Popup>("DropDownPopup");
            }
        }

        /// <summary>
        /// Serves as the type given to the two collapse descriptors below. Nothing in this class
        /// compares values against its members.
        /// </summary>
        public enum CollapseThreshold
        {
            Never,
            WhenGroupIsMedium,
            WhenGroupIsSmall
        }

        public String CollapseToMedium
        {
            get
            {
                // Builds a new descriptor on each call instead of using a static field. The result
                // goes through ToString, so if it arrives as a CollapseThreshold, callers get a
                // name such as WhenGroupIsSmall.
                return GetProperty(
                    new ArtOfTest.WebAii.Silverlight.AutomationProperty("CollapseToMedium", typeof(CollapseThreshold))).ToString();
            }
        }

        public String CollapseToSmall
        {
            get
            {
                // Same as CollapseToMedium, for the threshold at which the button collapses to
                // small size.
                return GetProperty(
                    new ArtOfTest.WebAii.Silverlight.AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString();
            }
        }

        #endregion
    }
}
