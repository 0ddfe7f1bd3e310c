/*
 * Wraps two ribbon controls, a split button and a toggle button, for automated UI tests of a XAML
 * (Silverlight) application. Each property either reads a named automation property of the live
 * control through GetProperty or searches the control's template for a named element with
 * Find.ByName and reports that element's text, brush color, opacity or visibility. Nothing is
 * cached: every getter queries the application again, so a value reflects the control's state at
 * the moment it is read. The two classes follow the same pattern but look up different template
 * part names.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Test-side proxy for a ribbon split button; it extends the base split-button wrapper with
    /// ribbon-specific state and the visual parts of its button half and drop-down half.
    /// </summary>
    public class RadRibbonSplitButton : RadSplitButton, IRadRibbonViewSplitButton
    {
        public RadRibbonSplitButton()
        {            
        }

        /// <summary>
        /// Declares the three collapse levels used as the declared type of the CollapseToMedium and
        /// CollapseToSmall lookups; this enum is separate from the one declared in
        /// RadRibbonToggleButton, even though the members are the same.
        /// </summary>
        public enum CollapseThreshold
        {
            Never,
            WhenGroupIsMedium,
            WhenGroupIsSmall
        }

        /// <summary>
        /// Static, so one descriptor naming the "CurrentSize" property is shared by every instance
        /// and used for each read.
        /// </summary>
        private static AutomationProperty currentSizeProperty = new AutomationProperty("CurrentSize", typeof(string));

        public string CurrentSize
        {
            get
            {
                // Reads the property from the application and turns whatever value comes back into
                // text with ToString.
                return GetProperty(currentSizeProperty).ToString();
            }
        }

        /// <summary>
        /// Declared with type bool; the getter below unboxes the returned value with a cast, so it
        /// expects a boolean.
        /// </summary>
        private static AutomationProperty splitTextProperty = new AutomationProperty("SplitText", typeof(bool));

        public bool SplitText
        {
            get
            {
                // Unboxing cast: the object that GetProperty returns must be a bool for this to
                // succeed.
                return (bool)GetProperty(splitTextProperty);
            }
        }

        /// <summary>
        /// Unlike CurrentSize and SplitText, this property can be both read and written.
        /// </summary>
        private static AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));

        public bool IsAutoSize
        {
            get
            {
                return (bool)GetProperty(isAutoSizeProperty);
            }
            set
            {
                // Sends the new value to the control in the application under test rather than
                // storing it in this wrapper.
                SetProperty(isAutoSizeProperty, value);
            }
        }

        private static AutomationProperty isTextInMiddleButtonProperty = new AutomationProperty("IsTextInMiddleButton", typeof(bool));

        /// <summary>
        /// Read and written through the shared static descriptor, following the same pattern as
        /// IsAutoSize.
        /// </summary>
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

        /// <summary>
        /// Returns the text of the template element named "textRow1", or an empty string when no
        /// such element is found, so callers never get null.
        /// </summary>
        public string Text1
        {
            get
            {
                var element = this.Find.ByName<TextBlock>("textRow1");
                return element == null ? string.Empty : element.Text;
            }
        }

        public string Text2
        {
            get
            {
                // Same lookup as Text1 but for the second text row, "textRow2", with the same
                // empty-string result when the element is absent.
                var element = this.Find.ByName<TextBlock>("textRow2");
                return element == null ? string.Empty : element.Text;
            }
        }

        /// <summary>
        /// Reports the color of the "backgroundDecorator" border's Background. The brush is cast
        /// with "as", so any brush that is not a SolidColorBrush gives null instead of a color.
        /// </summary>
        public IColor BackgroundDecoratorColor
        {
            get
            {
                var element = this.Find.ByName<Border>("backgroundDecorator").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double BackgroundDecoratorOpacity
        {
            get
            {
                // Opacity and visibility are read from the same "backgroundDecorator" border as
                // the color getter above, with a new search on each call.
                var element = this.Find.ByName<Border>("backgroundDecorator");
                return element.Opacity;
            }
        }

        public Visibility BackgroundDecoratorVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("backgroundDecorator");
                return element.Visibility;
            }
        }

        /// <summary>
        /// For the checked decorator the color is taken from BorderBrush, not Background, so it
        /// reports the border's stroke color.
        /// </summary>
        public IColor CheckedDecoratorColor
        {
            get
            {
                var element = this.Find.ByName<Border>("checkedDecorator").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double CheckedDecoratorOpacity
        {
            get
            {
                var element = this.Find.ByName<Border>("checkedDecorator");
                return element.Opacity;
            }
        }

        public Visibility CheckedDecoratorVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("checkedDecorator");
                return element.Visibility;
            }
        }

        public IColor DisabledDecoratorColor
        {
            get
            {
                // The disabled decorator is a Rectangle, so its color comes from Fill. Like the
                // other color getters, it gives null when the fill is not a solid brush.
                var element = this.Find.ByName<Rectangle>("disabledDecorator").Fill as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double DisabledDecoratorOpacity
        {
            get
            {
                var element = this.Find.ByName<Rectangle>("disabledDecorator");
                return element.Opacity;
            }
        }

        public Visibility DisabledDecoratorVisibility
        {
            get
            {
                var element = this.Find.ByName<Rectangle>("disabledDecorator");
                return element.Visibility;
            }
        }

        /// <summary>
        /// Two-step lookup: first the RadButton named "ButtonPart", then the "OuterBorder" inside
        /// it. Names such as "OuterBorder" and "FocusVisual" are searched in both "ButtonPart" and
        /// "DropDownPart", so searching inside the named part first picks the border of the right
        /// half.
        /// </summary>
        public IColor RadButtonOuterBorderColor
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadButtonOuterBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder");
                return element.Opacity;
            }
        }

        public Visibility RadButtonOuterBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterBorder");
                return element.Visibility;
            }
        }

        public IColor RadButtonOuterMouseOverBorderColor
        {
            get
            {
                // The mouse-over border's color is read from Background, not BorderBrush, unlike
                // OuterBorder above.
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadButtonOuterMouseOverBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder");
                return element.Opacity;
            }
        }

        public Visibility RadButtonOuterMouseOverBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterMouseOverBorder");
                return element.Visibility;
            }
        }

        public IColor RadButtonOuterPressedBorderColor
        {
            get
            {
                // The pressed border is read the same way as the mouse-over border, through its
                // Background brush.
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadButtonOuterPressedBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder");
                return element.Opacity;
            }
        }

        public Visibility RadButtonOuterPressedBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("OuterPressedBorder");
                return element.Visibility;
            }
        }

        public IColor RadButtonFocusVisualBorderColor
        {
            get
            {
                // The focus visual's color comes from BorderBrush, because that border is looked
                // up for its outline.
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadButtonFocusVisualBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual");
                return element.Opacity;
            }
        }

        public Visibility RadButtonFocusVisualBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadButton>("ButtonPart").Find.ByName<Border>("FocusVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// This group mirrors the ButtonPart getters but searches inside the RadToggleButton named
        /// "DropDownPart", so it reports the drop-down half of the split button.
        /// </summary>
        public IColor RadToggleButtonOuterBorderColor
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadToggleButtonOuterBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder");
                return element.Opacity;
            }
        }

        public Visibility RadToggleButtonOuterBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterBorder");
                return element.Visibility;
            }
        }

        public IColor RadToggleButtonOuterMouseOverBorderColor
        {
            get
            {
                // As with the button half, the mouse-over and pressed borders are read through
                // Background, while OuterBorder and FocusVisual are read through BorderBrush.
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadToggleButtonOuterMouseOverBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder");
                return element.Opacity;
            }
        }

        public Visibility RadToggleButtonOuterMouseOverBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterMouseOverBorder");
                return element.Visibility;
            }
        }

        public IColor RadToggleButtonOuterPressedBorderColor
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadToggleButtonOuterPressedBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder");
                return element.Opacity;
            }
        }

        public Visibility RadToggleButtonOuterPressedBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("OuterPressedBorder");
                return element.Visibility;
            }
        }

        public IColor RadToggleButtonFocusVisualBorderColor
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadToggleButtonFocusVisualBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual");
                return element.Opacity;
            }
        }

        public Visibility RadToggleButtonFocusVisualBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("FocusVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// Only the drop-down half has a "CheckedVisual" group here; its color is read from
        /// Background.
        /// </summary>
        public IColor RadToggleButtonCheckedVisualBorderColor
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double RadToggleButtonCheckedVisualBorderOpacity
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual");
                return element.Opacity;
            }
        }

        public Visibility RadToggleButtonCheckedVisualBorderVisibility
        {
            get
            {
                var element = this.Find.ByName<RadToggleButton>("DropDownPart").Find.ByName<Border>("CheckedVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// Returns the template Popup named "DropDownPopup" through the IPopup interface, so
        /// callers can inspect the drop-down content.
        /// </summary>
        public IPopup DropDownPopup
        {
            get { return Find.ByName<Popup>("DropDownPopup"); }
        }

        /// <summary>
        /// Has the same name as a member of the base class and hides it, returning the inherited
        /// value as text (its ToString result). Code that uses the base type still sees the
        /// original member.
        /// </summary>
        public string DropDownButtonPosition
        {
            get { return base.DropDownButtonPosition.ToString(); }
        }

        public string HorizontalAlignment
        {
            // Gives the inherited alignment as a string through ToString, just as
            // DropDownButtonPosition does.
            get { return base.HorizontalAlignment.ToString(); }
        }

        /// <summary>
        /// Hides the inherited member and returns the base value unchanged, so this class also
        /// offers it directly.
        /// </summary>
        public double MinHeight
        {
            get { return base.MinHeight; }
        }

        public double MinWidth
        {
            get { return base.MinWidth; }
        }

        /// <summary>
        /// Creates a new descriptor on every call instead of using a static field, and returns the
        /// value as text through ToString; when the value is one of the enum's members, that text
        /// is its name, for example "WhenGroupIsMedium".
        /// </summary>
        public string CollapseToMedium
        {
            get { return GetProperty(new AutomationProperty("CollapseToMedium", typeof(CollapseThreshold))).ToString(); }
        }

        public string CollapseToSmall
        {
            // Same pattern as CollapseToMedium, using the "CollapseToSmall" automation property.
            get { return GetProperty(new AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString(); }
        }
    }

    /// <summary>
    /// Test-side proxy for a ribbon toggle button; it exposes the same kinds of values as the split
    /// button, but its state visuals are separate named borders rather than button and drop-down
    /// parts.
    /// </summary>
    public class RadRibbonToggleButton : RadToggleButton, IRadRibbonViewToggleButton
    {
        public RadRibbonToggleButton()
        {
        }

        /// <summary>
        /// A separate nested enum from RadRibbonSplitButton.CollapseThreshold; it has the same
        /// three members but is a different type.
        /// </summary>
        public enum CollapseThreshold
        {
            Never,
            WhenGroupIsMedium,
            WhenGroupIsSmall
        }
        /// <summary>
        /// Static descriptor for "CurrentSize", shared by all toggle-button instances; the getter
        /// converts the returned value to text.
        /// </summary>
        private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof(string));

        public string CurrentSize
        {
            get
            {
                return GetProperty(CurrentSizeProperty).ToString();
            }
        }

        /// <summary>
        /// As in the split button, a missing "textRow1" element gives an empty string instead of
        /// null.
        /// </summary>
        public string Text1
        {
            get
            {
                var element = this.Find.ByName<TextBlock>("textRow1");
                return element == null ? string.Empty : element.Text;
            }
        }

        public string Text2
        {
            get
            {
                var element = this.Find.ByName<TextBlock>("textRow2");
                return element == null ? string.Empty : element.Text;
            }
        }

        /// <summary>
        /// The "BackgroundDecorator" values of this class come from the border named
        /// "NormalVisual", so the property names do not match the template names here.
        /// </summary>
        public IColor BackgroundDecoratorColor
        {
            get
            {
                var element = this.Find.ByName<Border>("NormalVisual").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double BackgroundDecoratorOpacity
        {
            get
            {
                var element = this.Find.ByName<Border>("NormalVisual");
                return element.Opacity;
            }
        }

        public Visibility BackgroundDecoratorVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("NormalVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// The pressed state is read from the "PressedVisual" border's Background; a brush that is
        /// not solid gives null.
        /// </summary>
        public IColor BackgroundPressedColor
        {
            get
            {
                var element = this.Find.ByName<Border>("PressedVisual").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double BackgroundPressedOpacity
        {
            get
            {
                var element = this.Find.ByName<Border>("PressedVisual");
                return element.Opacity;
            }
        }

        public Visibility BackgroundPressedVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("PressedVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// The checked state uses the "CheckedVisual" border directly under this control, with its
        /// color read from Background.
        /// </summary>
        public IColor BackgroundCheckedColor
        {
            get
            {
                var element = this.Find.ByName<Border>("CheckedVisual").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double BackgroundCheckedOpacity
        {
            get
            {
                var element = this.Find.ByName<Border>("CheckedVisual");
                return element.Opacity;
            }
        }

        public Visibility BackgroundCheckedVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("CheckedVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// Hover values come from the border named "MouseOverVisual"; each getter in this group
        /// searches for it again.
        /// </summary>
        public IColor BackgroundHoverColor
        {
            get
            {
                var element = this.Find.ByName<Border>("MouseOverVisual").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double BackgroundHoverOpacity
        {
            get
            {
                var element = this.Find.ByName<Border>("MouseOverVisual");
                return element.Opacity;
            }
        }

        public Visibility BackgroundHoverVisibility
        {
            get
            {
                var element = this.Find.ByName<Border>("MouseOverVisual");
                return element.Visibility;
            }
        }

        /// <summary>
        /// The disabled layer is the Rectangle "Background_Disabled", so its color comes from Fill,
        /// as with the split button's "disabledDecorator".
        /// </summary>
        public IColor DisabledDecoratorColor
        {
            get
            {
                var element = this.Find.ByName<Rectangle>("Background_Disabled").Fill as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (element != null)
                    return element.Color;
                return null;
            }
        }

        public double DisabledDecoratorOpacity
        {
            get
            {
                var element = this.Find.ByName<Rectangle>("Background_Disabled");
                return element.Opacity;
            }
        }

        public Visibility DisabledDecoratorVisibility
        {
            get
            {
                var element = this.Find.ByName<Rectangle>("Background_Disabled");
                return element.Visibility;
            }
        }

        /// <summary>
        /// Hides the inherited MinHeight and MinWidth and returns the base values unchanged.
        /// </summary>
        public double MinHeight
        {
            get { return base.MinHeight; }
        }

        public double MinWidth
        {
            get { return base.MinWidth; }
        }

        /// <summary>
        /// Each call builds a new descriptor typed with this class's own CollapseThreshold and
        /// returns the value as text.
        /// </summary>
        public string CollapseToMedium
        {
            get { return GetProperty(new AutomationProperty("CollapseToMedium", typeof(CollapseThreshold))).ToString(); }
        }

        public string CollapseToSmall
        {
            // Same as CollapseToMedium but for the small-group threshold; the result is text, not
            // the enum type.
            get { return GetProperty(new AutomationProperty("CollapseToSmall", typeof(CollapseThreshold))).ToString(); }
        }
    }
}
