using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    #region BehaviorVerificationDescriptor
    /// <summary>
    /// The contract name and namespace identify saved steps, so changing them stops existing steps
    /// from deserializing.
    /// </summary>
    [Serializable, DataContract(Name = "RotatorBehaviorVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    [Sentence("Rotator behavior", "The {BehaviorType} of Rotator {IsOrIsNot} on")]
    public class BehaviorVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        RotatorBehaviorType type;

        #region ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="BehaviorVerificationDescriptor"/> class.
        /// </summary>
        public BehaviorVerificationDescriptor()
        {
            // The parameterless constructor also registers the control type, so deserialized
            // descriptors target RadRotator as well.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BehaviorVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="rotator">The rotator.</param>
        /// <param name="type">The type.</param>
        /// <param name="pause">if set to <c>true</c> [rotator pauses on mouse over].</param>
        public BehaviorVerificationDescriptor(Element rotator, RotatorBehaviorType type, bool pause)
            : base(rotator)
        {
            this.type = type;
            // pause true means the behavior is expected to be on.
            this.IsOrIsNot = pause ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the type of the behavior.
        /// </summary>
        /// <value>The type of the behavior.</value>
        [Description("The rotator behavior type -- either 'PauseOnMouseOver' or 'WrapFrames'.")]
        [Category("Behavior"), DataDriven, DataMember(Name = "BehaviorType"), SentenceParam("behavior?", IsExtractedValue = true)]
        public RotatorBehaviorType BehaviorType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                // The string must match the property name.
                OnPropertyChanged("BehaviorType");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Extraction steps name the behavior without an expected on/off
                // state.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("'{0}' state", BehaviorType.ToString());
                }

                // Example: "'WrapFrames' is not on."
                return String.Format("'{0}' {1} on.", BehaviorType.ToString(), IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                // Example: "RadRotator: 'PauseOnMouseOver' behavior verification failed".
                return String.Format("{0}: '{1}' behavior verification failed", "RadRotator", BehaviorType);
            }
        }


        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            RadRotator rotator = ControlElement.As<RadRotator>();
            bool value = false;
            // An unlisted behavior type stores false.
            switch (BehaviorType)
            {
                case RotatorBehaviorType.PauseOnMouseOver:
                    value = rotator.PauseOnMouseOver;
                    break;
                case RotatorBehaviorType.WrapFrames:
                    value = rotator.WrapFrames;
                    break;
                default:
                    break;
            }
            // The key must match the one Verify reads.
            dataStore.Add("BehaviorValue", value);
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Passes when the live flag equals the expected on/off state.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("BehaviorValue");
            return new VerificationResult(actual == expected, FailureMessage);
        }

        /// <summary>
        /// Gets the quick task.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task per behavior type.
            return new IQuickTask[] { new PauseOnMouseOverQuickTask(), new WrapFramesQuickTask() };
        }

        /// <summary>
        /// Generates the code.
        /// </summary>
        public override void ToCode()
        {
            // The behavior type's name is passed as text, so renaming an enum member changes the
            // generated code.
            base.ToCode(typeof(RadRotator), type.ToString());
        }

        /// <summary>
        /// Gets the extended editor info.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            valueStore.Add("BehaviorType", BehaviorType);
        }

        /// <summary>
        /// Called when [parameter changed].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="context">The context.</param>
        public void OnParameterChanged(SentenceParam parameter, Sentence context)
        {
            // With a live rotator, choosing a behavior resets IsOrIsNot to that behavior's current
            // state.
            if (context.HasLiveDescriptor && parameter.Property.Name == "BehaviorType")
            {
                RadRotator rotator = ControlElement.As<RadRotator>();
                // Any value other than PauseOnMouseOver is treated as WrapFrames.
                if ((RotatorBehaviorType)parameter.Value == RotatorBehaviorType.PauseOnMouseOver)
                {
                    context.Params["IsOrIsNot"].Value = (rotator.PauseOnMouseOver == true) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
                else
                {
                    context.Params["IsOrIsNot"].Value = (rotator.WrapFrames == true) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
            }
        }

        /// <summary>
        /// Inits the param.
        /// </summary>
        /// <param name="context">The context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Only unset parameters get defaults, so values already chosen survive a reload.
                if (!context.Params["BehaviorType"].IsSet)
                {
                    context.Params["BehaviorType"].Value = RotatorBehaviorType.PauseOnMouseOver;
                }

                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    // Seeds the sentence from the descriptor, for example from the constructor's
                    // pause flag.
                    context.Params["IsOrIsNot"].Value = IsOrIsNot;
                }
            }
        }
    }
    #endregion
}
