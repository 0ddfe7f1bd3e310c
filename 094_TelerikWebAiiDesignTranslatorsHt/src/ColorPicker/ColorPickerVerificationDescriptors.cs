using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ColorPicker
{
    // The columns, enabled and icon palette descriptors that the quick tasks of
    // RadColorPickerVerificationQuickTasks.cs create, written after their siblings in
    // RadColorPickerVerificationDescriptors.cs on this part's design API.

    #region class ColorPickerColumnsVerificationDescriptor

    /// <summary>
    /// Verification of the "Columns" count of RadColorPicker.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    public class ColorPickerColumnsVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int columns;

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerColumnsVerificationDescriptor()
        {
        }

        public ColorPickerColumnsVerificationDescriptor(Element radColorPicker, int columns)
            : base(radColorPicker)
        {
            this.columns = columns;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPicker));
        }

        [DataMember(Name = "Columns"), Description("The number of the ColorPicker columns."), Category("Behavior"), DataDriven]
        [SentenceParam("columns?", IsExtractedValue = true)]
        public int Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                OnPropertyChanged("Columns");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "columns";
                }
                return String.Format("columns '{0}' '{1}'.", CompareType, Columns);
            }
        }

        protected override String FailureMessage
        {
            get { return "RadColorPicker: Columns verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Columns", ControlElement.As<RadColorPicker>().Columns);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("Columns"), BindData<int>("Columns"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerColumnsQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadColorPicker), "Columns");
        }
    }

    #endregion

    #region class ColorPickerEnabledVerificationDescriptor

    /// <summary>
    /// Verification of "Enabled" state of RadColorPicker.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    public class ColorPickerEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerEnabledVerificationDescriptor()
        {
        }

        public ColorPickerEnabledVerificationDescriptor(Element radColorPicker, bool enabled)
            : base(radColorPicker)
        {
            IsOrIsNot = (enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPicker));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "enabled state";
                }
                return String.Format("{0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override String FailureMessage
        {
            get { return "RadColorPicker Enabled verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Enabled", ControlElement.As<RadColorPicker>().Enabled);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>("Enabled"), expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerEnabledQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadColorPicker), "Enabled");
        }
    }

    #endregion

    #region class ColorPickerIconPaletteDisplayedVerificationDescriptor

    /// <summary>
    /// Verification of "PaletteDisplayed" state of a RadColorPicker's icon.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadColorPicker")]
    [Serializable]
    public class ColorPickerIconPaletteDisplayedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ColorPickerIconPaletteDisplayedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Targets the icon sub-element, named "ColorPickerIcon" as its quick task names it.
        /// </summary>
        public ColorPickerIconPaletteDisplayedVerificationDescriptor(Element icon, bool expected)
            : base("ColorPickerIcon", icon)
        {
            IsOrIsNot = (expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            base.TargetsCustomControlTypes.Add(ControlName, typeof(ColorPickerIcon));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "palette displayed state";
                }
                return String.Format("palette {0} displayed.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override String FailureMessage
        {
            get { return "RadColorPickerIcon PaletteDisplayed verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("PaletteDisplayed", ControlElement.As<ColorPickerIcon>().PaletteDisplayed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>("PaletteDisplayed"), expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColorPickerIconPaletteDisplayedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(ColorPickerIcon), "PaletteDisplayed");
        }
    }

    #endregion
}
