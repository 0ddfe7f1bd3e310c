/*
 * Records and replays a value change on a slider, and offers slider verifications as rule editors.
 * The recording constructor snapshots whether selection range is enabled and stores either a
 * single value or a start/end pair. Execute replays through the slider control, and ToCode emits a
 * ChangeValue call on the named control. Both choose their branch from the stored range flag, not
 * from how many values were recorded.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    #region ChangeValueAction
    [Serializable]
    [DataContract(Name = "ChangeValueAction")]
    [RuleEditor("RadSlider", typeof(SliderOrientationVerificationDescriptor))]
    [RuleEditor("RadSlider", typeof(SliderSelectionEndVerificationDescriptor))]
    [RuleEditor("RadSlider", typeof(SliderSelectionStartVerificationDescriptor))]
    [RuleEditor("RadSlider", typeof(SliderValueVerificationDescriptor))]
    public class ChangeValueAction : RadControlAction
    {
        /// <summary>
        /// Only one of newValue or the selectionStart/selectionEnd pair is filled by the recording
        /// constructor; the other keeps its default of 0.
        /// </summary>
        ChangeValueType changeValueType;
        int selectionStart;
        int selectionEnd;
        int newValue;

        bool isSelectionRangeEnabled;

        /// <summary>
        /// A one-element array sets Value. Any other length reads indexes 0 and 1 as start and end.
        /// For example, {2, 8} gives start 2 and end 8, and extra elements are ignored. An empty
        /// array throws on values[1].
        /// </summary>
        public ChangeValueAction(Element sliderDiv, ChangeValueType changeValueType, int[] values)
            : base(sliderDiv)
        {
            RadSliderHtmlControl slider = sliderDiv.As<RadSliderHtmlControl>();
            // Captured at recording time. It later picks the replay form, so a range slider
            // recorded with one value replays as start 0, end 0.
            isSelectionRangeEnabled = slider.IsSelectionRangeEnabled;
            this.changeValueType = changeValueType;

            if (values.Length == 1)
            {
                newValue = values[0];
            }
            else
            {
                selectionEnd = values[1];
                selectionStart = values[0];
            }

            // Registers the slider control type under this action's control name.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSliderHtmlControl));
        }
 
        /// <summary>
        /// Leaves every field at its default, including the range flag (false).
        /// </summary>
        public ChangeValueAction()
            : base()
        {
        }

        [Description("Check whether the selection range is enabled.")]
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public bool IsSelectionRangeEnabled
        {
            get { return isSelectionRangeEnabled; }
            set 
            {
                isSelectionRangeEnabled = value;
                OnPropertyChanged("IsSelectionRangeEnabled");

            }
        }

        [Description("Slider value.")]
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public int Value
        {
            get { return newValue; }
            set 
            {
                newValue = value;
                OnPropertyChanged("Value");
            }
        }

        [Description("Slider selection start.")]
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public int SelectionStart
        {
            get { return selectionStart; }
            set 
            {
                selectionStart = value;
                OnPropertyChanged("SelectionStart");
            }
        }

        [Description("Slider selection end.")]
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public int SelectionEnd
        {
            get { return selectionEnd; }
            set 
            {
                selectionEnd = value;
                OnPropertyChanged("SelectionEnd");
            }
        }

        [Description("The type of the action, that changes the slider value.")]
        [Category("Behavior")]
        [DataMember]
        public ChangeValueType ActionType
        {
            get { return changeValueType; }
            set 
            { 
                changeValueType = value;
                OnPropertyChanged("ChangeValueType");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("ChangeValue -> '{0}'", ActionType.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            RadSliderHtmlControl slider = this.ControlElement.As<RadSliderHtmlControl>();
            // With the range disabled, one value is sent. Otherwise the start/end pair is sent in
            // that order.
            if (!isSelectionRangeEnabled)
            {
                slider.ChangeValue(new int[] { newValue });
            }
            else
            {
                slider.ChangeValue(new int[] { selectionStart, selectionEnd });
            }
        }

        public override void ToCode()
        {
            // Base code generation runs first, then the ChangeValue call is appended with the same
            // argument shape as Execute.
            base.ToCode();

            if (!isSelectionRangeEnabled)
            {
                InvokeMethod(ControlName, typeof(RadSliderHtmlControl), true, "ChangeValue", newValue);
            }
            else
            {
                InvokeMethod(ControlName, typeof(RadSliderHtmlControl), true, "ChangeValue", selectionStart, selectionEnd);
            }
        }
    }
    #endregion
}
