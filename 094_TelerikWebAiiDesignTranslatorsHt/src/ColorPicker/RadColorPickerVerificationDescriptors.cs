/*
 * Defines four verification descriptors for a color picker control and its palette: whether the
 * palette is displayed, the picker's selected color, the palette's selected color, and whether the
 * icon is shown. Each descriptor's ExtractData reads one property from the live element into a
 * DescriptorValueStore under a fixed key. Verify later reads that same key back and compares it
 * with the expected value the descriptor holds, and IsOrIsNot decides whether a match or a
 * mismatch passes. The element-taking constructors register the control type under ControlName in
 * TargetsCustomControlTypes. GetQuickTasks returns the quick task that builds the same kind of
 * descriptor from the element's current state.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ColorPicker
{
    #region class ColorPickerPaletteDisplayedVerificationDescriptor

    /// <summary>
    /// Verification of "PaletteDisplayed" state of RadColorPicker.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    public class ColorPickerPaletteDisplayedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerPaletteDisplayedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Binds the descriptor to the given element and turns expected into IsOrIsNot. Passing
        /// true makes Verify pass only when the palette is displayed, and passing false makes it
        /// pass only when the palette is not displayed.
        /// </summary>
        public ColorPickerPaletteDisplayedVerificationDescriptor(Element radColorPicker, bool expected)
            : base(radColorPicker)
        {
            IsOrIsNot = (expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            // Only the element-taking constructor registers the control type; the parameterless
            // constructor skips this step.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPicker));
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only capture the value and make no comparison, so their
                // description names the value and not an expected state.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "palette displayed state";
                }
                return String.Format("palette {0} displayed.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override String FailureMessage
        {
            get { return "RadColorPicker PaletteDisplayed verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "PaletteDisplayed" must be the same key that Verify reads back from the
            // store.
            dataStore.Add("PaletteDisplayed", ControlElement.As<RadColorPicker>().PaletteDisplayed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Worked example: with IsOrIsNot set to IsNot and a stored value of false, expected is
            // false and actual is false, so the result passes.
            var expected = IsOrIsNot == SimpleBooleanLogic.Is;
            var actual = dataStore.GetValue<bool>("PaletteDisplayed");
            return new VerificationResult(actual == expected, FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerPaletteDisplayedQuickTask() };
        }

        public override void ToCode()
        {
            // Only the control type and property name are passed here; unlike the selected-color
            // descriptors, no expected value goes to ToCode.
            ToCode(typeof(RadColorPicker), "PaletteDisplayed");
        }
    }

    #endregion

    #region class PaletteSelectedColorVerificationDescriptor

    /// <summary>
    /// Verification of "SelectedColor" of ColorPickerPalette.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    [Sentence("ColorPicker selected color", "The ColorPicker selected color {IsOrIsNot} {SelectedColor}")]
    public class PaletteSelectedColorVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Backing field for SelectedColor; the serialized data member for it is named "Color".
        /// </summary>
        string color;

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public PaletteSelectedColorVerificationDescriptor()
        {
        }

        /// <summary>
        /// This constructor passes "ColorPickerPalette" to the base as the control name, which is
        /// the same name PaletteSelectedColorQuickTask uses. It does not set IsOrIsNot, so
        /// IsOrIsNot keeps the base class's value.
        /// </summary>
        public PaletteSelectedColorVerificationDescriptor(Element palette, string color)
            : base("ColorPickerPalette",palette)
        {
            this.color = color;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(ColorPickerPalette));
        }

        /// <summary>
        /// The property is serialized under the data member name "Color", is data driven, and is
        /// the sentence parameter marked as an extracted value.
        /// </summary>
        [DataMember(Name = "Color"), Description("Current selected color of the ColorPicker."), Category("Behavior"), DataDriven]
        [SentenceParam("selected color?", IsExtractedValue = true)]
        public string SelectedColor
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                // Raises a change notification so that editors bound to this descriptor see the
                // new expected color.
                OnPropertyChanged("SelectedColor");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected color";
                }
                // A null or empty expected color gives "there is no selected color." whatever
                // IsOrIsNot is set to.
                if (!String.IsNullOrEmpty(SelectedColor))
                {
                    return String.Format("selectedd color {0} {1}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", SelectedColor);
                }
                return "there is no selected color.";
            }
        }

        protected override String FailureMessage
        {
            get { return "ColorPickerPalette: selected color verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the palette's current SelectedColor under "SelectedColor", which is the key
            // Verify reads.
            dataStore.Add("SelectedColor", ControlElement.As<ColorPickerPalette>().SelectedColor);
        }

        /// <summary>
        /// This compares with ordinary string equality, so case and format must match exactly. Null
        /// expected only matches null extracted. IsNot inverts the result of the comparison.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = SelectedColor;
            var actual = dataStore.GetValue<string>("SelectedColor");
            // Worked example: with expected "#00FF00", stored "#00FF00" and IsNot, the left side
            // is true and the right side is false, so the result fails.
            return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PaletteSelectedColorQuickTask() };
        }

        public override void ToCode()
        {
            // Unlike the boolean descriptors, this passes the expected color along with the type
            // and the property name.
            ToCode(typeof(ColorPickerPalette), "SelectedColor", SelectedColor);
        }

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Empty; nothing happens when a sentence parameter changes.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Empty; no extra editor information is added to the store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Runs only when the sentence has a live descriptor, and fills only the parameters that
        /// are not set yet, so values the user already chose are kept. The color it fills in comes
        /// from the live palette, not from the stored color field.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    context.Params["IsOrIsNot"].Value = IsOrIsNot;
                }
                if (!context.Params["SelectedColor"].IsSet)
                {
                    context.Params["SelectedColor"].Value = ControlElement.As<ColorPickerPalette>().SelectedColor;
                }
            }
        }

        #endregion

    }

    #endregion

    #region class ColorPickerSelectedColorVerificationDescriptor

    /// <summary>
    /// Verification of "SelectedColor" of RadColorPicker.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    [Sentence("ColorPicker selected color", "The ColorPicker selected color {IsOrIsNot} {SelectedColor}")]
    public class ColorPickerSelectedColorVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Backing field for SelectedColor; the serialized data member for it is named "Color".
        /// </summary>
        string color;

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerSelectedColorVerificationDescriptor()
        {
        }

        /// <summary>
        /// Unlike the palette descriptor, this constructor calls base(element) without an explicit
        /// control name.
        /// </summary>
        public ColorPickerSelectedColorVerificationDescriptor(Element radColorPicker, string color)
            : base(radColorPicker)
        {
            this.color = color;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPicker));
        }

        [DataMember(Name = "Color"), Description("Current selected color of the ColorPicker."), Category("Behavior"), DataDriven]
        [SentenceParam("selected color?", IsExtractedValue = true)]
        public string SelectedColor
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                OnPropertyChanged("SelectedColor");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected color";
                }
                if (!String.IsNullOrEmpty(SelectedColor))
                {
                    return String.Format("selected color {0} {1}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", SelectedColor);
                }
                return "there is no selected color.";
            }
        }

        protected override String FailureMessage
        {
            get { return "RadColorPicker selected color verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the picker's current SelectedColor under "SelectedColor", which is the key
            // Verify reads.
            dataStore.Add("SelectedColor", ControlElement.As<RadColorPicker>().SelectedColor);
        }

        /// <summary>
        /// This uses ordinary string equality, inverted for IsNot. For example, "#FF0000" and
        /// "#ff0000" do not match.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = SelectedColor;
            var actual = dataStore.GetValue<string>("SelectedColor");
            // Worked example: with expected null, stored null and Is, both sides are true, so the
            // result passes.
            return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerSelectedColorQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadColorPicker), "SelectedColor", SelectedColor);
        }

        #region IExtendedParamEditorInfo Members

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Runs only when the sentence has a live descriptor, and fills only unset parameters. The
        /// color comes from the live RadColorPicker, not from the stored field.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    context.Params["IsOrIsNot"].Value = IsOrIsNot;
                }
                if (!context.Params["SelectedColor"].IsSet)
                {
                    context.Params["SelectedColor"].Value = ControlElement.As<RadColorPicker>().SelectedColor;
                }
            }
        }

        #endregion

    }

    #endregion

    #region class ColorPickerShowIconVerificationDescriptor

    /// <summary>
    /// Verification of "ShowIcon" state of RadColorPicker.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    public class ColorPickerShowIconVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerShowIconVerificationDescriptor()
        {
        }

        /// <summary>
        /// shown becomes IsOrIsNot: true means Verify passes only when the icon is shown, and false
        /// means it passes only when the icon is not shown.
        /// </summary>
        public ColorPickerShowIconVerificationDescriptor(Element radColorPicker, bool shown)
            : base(radColorPicker)
        {
            IsOrIsNot = (shown ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPicker));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "icon shown state";
                }
                return String.Format("icon {0} shown.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadColorPicker ShowIcon verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "ShowIcon" must match the key that Verify reads back from the store.
            dataStore.Add("ShowIcon", ControlElement.As<RadColorPicker>().ShowIcon);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = IsOrIsNot == SimpleBooleanLogic.Is;
            var actual = dataStore.GetValue<bool>("ShowIcon");
            // Worked example: with IsOrIsNot set to Is and a stored value of false, expected true
            // does not equal actual false, so the result fails with FailureMessage.
            return new VerificationResult(actual == expected, FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerShowIconQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadColorPicker), "ShowIcon");
        }
    }
    #endregion
}
