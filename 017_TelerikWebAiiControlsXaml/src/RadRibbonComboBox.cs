/*
 * Exposes a ribbon combo box's template parts to tests: its items, its editable text, and the
 * color, opacity and visibility of the toggle-button chrome and of the editable text box's
 * visual-state borders. Each getter looks elements up in the live visual tree by their template
 * names on every read, so values track the current visual state. Color getters return null
 * whenever the brush they read is not a SolidColorBrush. Text-box getters look up
 * PART_EditableTextBox first, then a named Border inside it.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Handles automation requests for RadRibbonComboBox objects.
    /// </summary>
    public class RadRibbonComboBox : RadComboBox, IRadRibbonComboBox
    {
        IList<IRadRibbonComboBoxItem> comboboxitems;

        /// <summary>
        /// Constructor
        /// </summary>
        public RadRibbonComboBox() : base() { }

        /// <summary>
        /// Returns a collection of IRadRibbonComboBoxItem objects.
        /// </summary>
        public IList<IRadRibbonComboBoxItem> RadRibbonComboBoxItems
        {
            // A new descendant search runs on every read, so the list holds the items present at
            // that moment.
            get
            {
                return Find.AllByType<IRadRibbonComboBoxItem>();
            }
        }

        /// <summary>
        /// Returns the MinHeight property.  Use WaitForReady() to ensure reliability
        /// </summary>
        public double MinHeight { get { return base.MinHeight; } }

        /// <summary>
        /// Returns the Text property.  Use WaitForReady() to ensure reliability
        /// </summary>
        public string Text
        {
            get
            {
                // The editable part is located by its template name, PART_EditableTextBox.
                var EditableTextBox = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox");
                // A null lookup result yields an empty string, so a caller cannot tell a missing
                // text box from empty text.
                if (EditableTextBox == null)
                    return string.Empty;
                else
                    return EditableTextBox.Text;
            }
        }

        /// <summary>
        /// Returns the ToggleButtonBackgroundColor
        /// </summary>
        public IColor ToggleButtonBackgroundColor
        {
            // Reads the Background of the Border named Chrome. The as cast gives null when that
            // brush is null or of another brush type, and that null is returned in place of a
            // color.
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Chrome").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the ToggleButtonBackgroundOpacity
        /// </summary>
        public double ToggleButtonBackgroundOpacity
        {
            // Chrome is looked up again here rather than reusing the color getter's result, so
            // each read sees the current opacity.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Chrome").Opacity; }
        }

        /// <summary>
        /// Returns the ToggleButtonBackgroundVisibility
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility ToggleButtonBackgroundVisibility
        {
            // Visibility of the same Chrome border, fetched with its own lookup.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Chrome").Visibility; }
        }


        /// <summary>
        /// Returns the ToggleButtonCheckedColor
        /// </summary>
        public IColor ToggleButtonCheckedColor
        {
            // Same pattern as the Chrome color getter, but against the Border named ChromeCheck,
            // which all three Checked properties read.
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ChromeCheck").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the ToggleButtonCheckedOpacity
        /// </summary>
        public double ToggleButtonCheckedOpacity
        {
            // Opacity of ChromeCheck, looked up anew on each read.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ChromeCheck").Opacity; }
        }

        /// <summary>
        /// Returns the ToggleButtonCheckedVisibility
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility ToggleButtonCheckedVisibility
        {
            // Visibility of ChromeCheck.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ChromeCheck").Visibility; }
        }



        /// <summary>
        /// Returns the PART_EditableTextBoxDisabledVisualElementColor property
        /// </summary>
        public IColor TextBoxPartDisabledVisualElementColor
        {
            // Two-step lookup: first PART_EditableTextBox inside the combo box, then the Border
            // named DisabledVisualElement inside that text box. Its Background supplies the color.
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("DisabledVisualElement").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxDisabledVisualElementOpacity property
        /// </summary>
        public double TextBoxPartDisabledVisualElementOpacity
        {
            // Repeats the same nested lookup to read the disabled element's opacity.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("DisabledVisualElement").Opacity; }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxDisabledVisualElementVisibility property
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility TextBoxPartDisabledVisualElementVisibility
        {
            // Repeats the nested lookup to read the disabled element's visibility.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("DisabledVisualElement").Visibility; }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxFocusVisualElementColor property
        /// </summary>
        public IColor TextBoxPartFocusVisualElementColor
        {
            // Unlike the disabled element, the focus element's color is taken from its BorderBrush
            // rather than its Background.
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("FocusVisualElement").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxFocusVisualElementOpacity property
        /// </summary>
        public double TextBoxPartFocusVisualElementOpacity
        {
            // Opacity of FocusVisualElement, found through the same text-box-then-border lookup.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("FocusVisualElement").Opacity; }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxFocusVisualElementVisibility property
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility TextBoxPartFocusVisualElementVisibility
        {
            // Visibility of FocusVisualElement.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("FocusVisualElement").Visibility; }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxValidationErrorElementColor property
        /// </summary>
        public IColor TextBoxPartValidationErrorElementColor
        {
            // Like the focus element, this reads BorderBrush, here of ValidationErrorElement; a
            // non-solid brush gives null.
            get
            {
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ValidationErrorElement").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxValidationErrorElementOpacity property
        /// </summary>
        public double TextBoxPartValidationErrorElementOpacity
        {
            // Opacity comes from the same nested lookup as the color getter, repeated on each
            // read.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ValidationErrorElement").Opacity; }
        }

        /// <summary>
        /// Returns the PART_EditableTextBoxValidationErrorElementVisibility property
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility TextBoxPartValidationErrorElementVisibility
        {
            // Visibility of ValidationErrorElement, which lets a test see whether the validation
            // error visual is currently shown.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBox>("PART_EditableTextBox").Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("ValidationErrorElement").Visibility; }
        }
    }
}
