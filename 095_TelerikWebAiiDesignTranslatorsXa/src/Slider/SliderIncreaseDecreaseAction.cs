/*
 * Records and replays clicks on a slider's increase or decrease buttons. The action binds to the
 * "radslider" tag and the IRadSlider type. ActionType picks whether Execute calls Increase or
 * Decrease and which method name ToCode emits, and both pass NumberOfClicks as the argument.
 * Orientation comes from the button that was clicked and only appears in the description.
 * SliderTranslator creates these actions with a click count of 1.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    [Serializable]
    [DataContract(Name = "RadSliderIncreaseDecreaseAction")]
    public class SliderIncreaseDecreaseAction : RadControlActionDescriptor
    { 
        #region Fields 

        /// <summary>
        /// Read only by Description.
        /// </summary>
        private Orientation orientation;
        private IncreaseDecreaseActionType actionType;
        /// <summary>
        /// A stored 0 is read back as 1 through NumberOfClicks.
        /// </summary>
        private int numberOfClicks;

        #endregion

        #region Constructors

        public SliderIncreaseDecreaseAction()
            : base()
        { }

        public SliderIncreaseDecreaseAction(FrameworkElement target, IncreaseDecreaseActionType actionType, Orientation orientation, int numberOfClicks)
            : base("radslider", typeof(IRadSlider), target)
        {
            this.orientation = orientation;
            this.actionType = actionType; 
            this.numberOfClicks = numberOfClicks;
        }

        #endregion

        #region Public Properties

        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "Orientation")]
        [Description("The slider orientation value.")]
        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "ActionType")]
        [Description("The increase/decrease action type.")]
        public IncreaseDecreaseActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        [Description("The number of clicks for this action exposed for easier customization.")]
        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "NumberOfClicks")]
        public int NumberOfClicks
        {
            get
            {
                // A stored 0, including the default left by the parameterless constructor, is
                // rewritten to 1 on first read, and this rewrite raises no change notification.
                if (numberOfClicks == 0)
                    numberOfClicks = 1;
                return numberOfClicks;
            }
            set
            {
                // Stores the value exactly as given; only a later read turns 0 into 1.
                this.numberOfClicks = value;
                OnPropertyChanged("NumberOfClicks");
            }
        }

        #endregion

        #region Protected Properties

        protected override string Description
        {
            get
            {
                // Example: Vertical, Decrease and 3 clicks give "Vertical 'Decrease' action by '3'
                // clicks.".
                return string.Format("{0} '{1}' action by '{2}' clicks.", Orientation.ToString(), ActionType.ToString(), NumberOfClicks);
            }
        }

        #endregion

        #region Methods

        public override void Execute(IApplication appHost)
        {
            IRadSlider radSliderControl = ControlElement.CastAs<IRadSlider>();
            // Values other than Increase and Decrease match no case, and nothing is clicked.
            switch (ActionType)
            {
                case IncreaseDecreaseActionType.Increase:
                    radSliderControl.Increase(NumberOfClicks);
                    break;
                case IncreaseDecreaseActionType.Decrease:
                    radSliderControl.Decrease(NumberOfClicks);
                    break;
            }
        }

        public override void ToCode()
        {
            // Set by the same cases as Execute, so the emitted method name matches the replayed
            // call.
            string increaseDecreaseValue = null;
            switch (ActionType)
            {
                case IncreaseDecreaseActionType.Increase:
                    increaseDecreaseValue = "Increase";
                    break;
                case IncreaseDecreaseActionType.Decrease:
                    increaseDecreaseValue = "Decrease";
                    break;
            }
            // Reads the property, so a stored 0 is emitted as 1, the same count Execute uses.
            ToCodeTargetInvokeMethod(increaseDecreaseValue, NumberOfClicks);
        }
        #endregion
    } 
}
