/*
 * Records and replays a change of a RadSlider's single value. The translator creates it with the
 * value the slider holds after the recorded gesture. Execute calls RadSlider.ChangeValue with
 * CurrentValue, and ToCode emits the same call. Here ActionType is data-driven and editable, but
 * it only affects the description.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    [DataContract(Name = "ChangeValueAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    [Serializable()]
    public class ChangeValueAction : RadControlAction
    {
        private ChangeValueType changeValueType;
        private decimal newValue;

        /// <summary>
        /// value is the slider's CurrentValue as read by the translator, and actionType is the
        /// gesture it classified.
        /// </summary>
        public ChangeValueAction(Element sliderDiv, ChangeValueType actionType, decimal value) : base("RadSlider", sliderDiv)
        {
            newValue = value;
            changeValueType = actionType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

		/// <summary>
		/// Leaves the value and action type at their defaults and adds no control type mapping.
		/// </summary>
		public ChangeValueAction() : base() { }

        [DataMember]
        [DataDriven]
        [Description("The new Slider value.")]
        [Category("Behavior")]
		public decimal CurrentValue
		{
			get { return newValue; }
			set
			{
				newValue = value;
				OnPropertyChanged("CurrentValue");
			}
		}

        [DataMember]
        [DataDriven]
        [Description("The type of the action, that changes the slider value.")]
        [Category("Behavior")]
        public ChangeValueType ActionType
        {
            get { return this.changeValueType; }
            set
            {
                this.changeValueType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, an Increase that left the slider at 5 reads "'Increase' to change
                // value to '5'.".
                return String.Format("'{0}' to change value to '{1}'.", ActionType.ToString(), CurrentValue);
            }
        }

        /// <summary>
        /// ActionType plays no part in replay; the slider is set straight to CurrentValue.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadSlider slider = ControlElement.As<RadSlider>();
            slider.ChangeValue(CurrentValue);
        }

        public override void ToCode()
        {
            base.ToCode();

            // The base code generation runs first, then the ChangeValue call receives the current
            // CurrentValue.
            this.InvokeMethod(this.ControlName, typeof(RadSlider), true, "ChangeValue", CurrentValue);
        }
    }
}
