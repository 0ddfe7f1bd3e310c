/*
 * Quick tasks that take a snapshot of one property of a color picker, its palette or its icon when
 * Initialize runs. DisplayMessage shows that snapshot, and GetTask turns it into the matching
 * verification descriptor. Initialize has to run before DisplayMessage or GetTask, because both
 * read the field it fills; before that, they see the field's default value. Every Initialize here
 * returns true. The icon and palette tasks pass an explicit control name to base.Initialize before
 * reading the element as that type.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ColorPicker
{
    #region class ColorPickerColumnsQuickTask

    /// <summary>
    /// Derives from RadControlQuickTask rather than the IsOrIsNot variant, because it captures a
    /// number and not a yes/no state.
    /// </summary>
    public class ColorPickerColumnsQuickTask : RadControlQuickTask
    {
        int columns;

        protected override string DisplayMessage
        {
            get { return string.Format("columns are '{0}'", columns); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var cp = ControlElement.As<RadColorPicker>();
            // Captures the current column count, so the descriptor GetTask builds verifies against
            // the value seen at initialization.
            columns = cp.Columns;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerColumnsVerificationDescriptor(ControlElement, columns);
        }
    }
    #endregion

    #region class ColorPickerEnabledQuickTask

    /// <summary>
    /// Captures the picker's Enabled state; that flag is passed to the descriptor as the expected
    /// state.
    /// </summary>
    public class ColorPickerEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool colorPickerEnabled;

        protected override string DisplayMessage
        {
            get { return String.Format("{0} enabled.", colorPickerEnabled ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var cp = ControlElement.As<RadColorPicker>();
            colorPickerEnabled = cp.Enabled;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerEnabledVerificationDescriptor(ControlElement, colorPickerEnabled);
        }
    }
    #endregion

    #region class ColorPickerIconPaletteDisplayedQuickTask

    public class ColorPickerIconPaletteDisplayedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isPaletteDisplayed;

        protected override string DisplayMessage
        {
            get { return String.Format("palette {0} displayed.", isPaletteDisplayed ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initializes with the control name "ColorPickerIcon" and then reads the element as a
            // ColorPickerIcon, not as the whole picker.
            base.Initialize(currentElement, "ColorPickerIcon");
            var cpi = ControlElement.As<ColorPickerIcon>();
            isPaletteDisplayed = cpi.PaletteDisplayed;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerIconPaletteDisplayedVerificationDescriptor(ControlElement, isPaletteDisplayed);
        }
    }
    #endregion

    #region class ColorPickerPaletteDisplayedQuickTask

    /// <summary>
    /// QuickTask explaining RadColorPicker PaletteDisplayed state.
    /// </summary>
    public class ColorPickerPaletteDisplayedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isPaletteDisplayed;

        protected override string DisplayMessage
        {
            get { return String.Format("pallete {0} displayed.", isPaletteDisplayed ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Uses the base's default control name, then reads PaletteDisplayed from the whole
            // RadColorPicker.
            base.Initialize(currentElement);
            var cp = ControlElement.As<RadColorPicker>();
            isPaletteDisplayed = cp.PaletteDisplayed;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerPaletteDisplayedVerificationDescriptor(ControlElement, isPaletteDisplayed);
        }
    }
    #endregion

    #region class PaletteSelectedColorQuickTask

    /// <summary>
    /// QuickTask explaining ColorPickerPalette SelectedColor.
    /// </summary>
    public class PaletteSelectedColorQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Color captured by Initialize; if it is null or empty, DisplayMessage reports that there
        /// is no selected color.
        /// </summary>
        string selectedColor;

        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(selectedColor))
                {
                    return String.Format("selected color is '{0}'.", selectedColor);
                }
                return "there is no selected color.";
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // "ColorPickerPalette" is the same control name
            // PaletteSelectedColorVerificationDescriptor passes to its base.
            base.Initialize(currentElement, "ColorPickerPalette");
            var cp = ControlElement.As<ColorPickerPalette>();
            selectedColor = cp.SelectedColor;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured color becomes the descriptor's expected SelectedColor, and Verify
            // compares it with exact string equality.
            return new PaletteSelectedColorVerificationDescriptor(ControlElement, selectedColor);
        }
    }
    #endregion

    #region class ColorPickerSelectedColorQuickTask

    /// <summary>
    /// QuickTask explaining RadColorPicker SelectedColor.
    /// </summary>
    public class ColorPickerSelectedColorQuickTask : RadControlQuickTask
    {
        string selectedColor;

        protected override string DisplayMessage
        {
            get
            {
                if (!string.IsNullOrEmpty(selectedColor))
                {
                    return String.Format("selected color is '{0}'.", selectedColor);
                }
                return "there is no selected color.";
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Uses the base's default control name, then reads SelectedColor from the whole
            // RadColorPicker.
            base.Initialize(currentElement);
            var cp = ControlElement.As<RadColorPicker>();
            selectedColor = cp.SelectedColor;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerSelectedColorVerificationDescriptor(ControlElement, selectedColor);
        }
    }
    #endregion

    #region class ColorPickerShowIconQuickTask

    /// <summary>
    /// QuickTask explaining RadColorPicker ShowIcon state.
    /// </summary>
    public class ColorPickerShowIconQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool shown;

        protected override string DisplayMessage
        {
            get { return String.Format("icon {0} shown.", shown ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var cp = ControlElement.As<RadColorPicker>();
            // The captured ShowIcon value becomes the descriptor's expected state through its
            // shown argument.
            shown = cp.ShowIcon;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerShowIconVerificationDescriptor(ControlElement, shown);
        }
    }
    #endregion
}
