/*
 * Records and replays a change of a RadSlider's selected range. The translator builds it with the
 * start and end it reads from the slider. Execute pushes both values back through
 * RadSlider.ChangeSelectedRegion, and ToCode emits that same call. StartValue and EndValue are
 * serializable and data-driven. ActionType only records which gesture made the change and feeds
 * the description.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using ArtOfTest.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    [DataContract(Name = "ChangeRegionAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    [Serializable()]
    public class ChangeSelectedRegionAction : RadControlAction
    {
        private ChangeValueType actionType;
        private decimal start,end;

        /// <summary>
        /// Passes "RadSlider" to the base as the control name and maps that name to the RadSlider
        /// type.
        /// </summary>
        public ChangeSelectedRegionAction(Element sliderDiv, ChangeValueType actionType, decimal start, decimal end) : base("RadSlider", sliderDiv)
        {
            this.actionType = actionType;
            this.start = start;
            this.end = end;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        /// <summary>
        /// Leaves start, end and action type at their defaults and adds no control type mapping.
        /// </summary>
        public ChangeSelectedRegionAction() : base() { }

        [DataMember]
        [Description("The Slider start value.")]
        [Category("Behavior")]
        [DataDriven]
        public decimal StartValue
        {
            get { return this.start; }
            set
            {
                this.start = value;
                OnPropertyChanged("StartValue");
            }
        }

        [DataMember]
        [Description("The Slider end value.")]
        [DataDriven]
        [Category("Behavior")]
        public decimal EndValue
        {
            get { return this.end; }
            set
            {
                this.end = value;
                OnPropertyChanged("EndValue");
            }
        }

        /// <summary>
        /// Read-only in the property grid and not data-driven, unlike the two values.
        /// </summary>
        [DataMember]
        [Description("The type of the action, that changes the slider value.")]
        [ReadOnly(true)]
        [Category("Behavior")]
        public ChangeValueType ActionType
        {
            get { return this.actionType; }
            set
            {
                this.actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // For example, TrackClick with start 10 and end 40 reads "'TrackClick' to change
                // selection to [10,40].".
                return String.Format("'{0}' to change selection to [{1}," +
                    "{2}].", ActionType.ToString(), StartValue, EndValue);
            }
        }
      
        /// <summary>
        /// Replay does not use ActionType: whatever gesture was recorded, the region is set
        /// directly to StartValue and EndValue.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadSlider slider = ControlElement.As<RadSlider>();
            slider.ChangeSelectedRegion(StartValue, EndValue);
        }

        public override void ToCode()
        {
            // The base code generation runs first. The emitted ChangeSelectedRegion call then
            // receives the current start and end, so data-driven values carry into the code.
            base.ToCode();

            this.InvokeMethod(this.ControlName, typeof(RadSlider), true, "ChangeSelectedRegion", StartValue, EndValue);
        }
    }
}
