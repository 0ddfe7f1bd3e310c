using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
	#region ToolTipStateVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip state (Visible, Modal)
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipStateVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [SentenceAttribute("Tooltip state", "Verify tooltip {IsOrIsNot} {StateType}.")]
    public class ToolTipStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
	{
		#region Fields
		/// <summary>
		/// Only Visible and Modal are read in ExtractData; any other state reads as false.
		/// </summary>
		private ToolTipStateType stateType;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipStateVerificationDescriptor()
			: base()
		{
			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}

        /// <summary>
        /// Constructor that accepts toolTip as param
        /// </summary>
        /// <param name="toolTip"></param>
        /// <param name="stateType"></param>
        /// <param name="expected"></param>
        public ToolTipStateVerificationDescriptor(Element toolTip, ToolTipStateType stateType, bool expected)
			: base(toolTip)
		{
			this.stateType = stateType;
			// The expected state is kept only in IsOrIsNot: true maps to Is and false to IsNot,
			// and there is no separate field for it.
			this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}
		#endregion Constructors

		#region Public Properties

        /// <summary>
        /// The ToolTip state.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("The ToolTip state.")]
        [DataDriven]
        [SentenceParamAttribute("type?", IsExtractedValue = true)]
        public ToolTipStateType StateType
		{
			get { return this.stateType; }
			set
			{
				this.stateType = value;

				this.OnPropertyChanged("StateType");
			}
		}
		#endregion Public Properties

		#region Protected Properties
		/// <summary>
		/// Gets the verification Description.
		/// </summary>
		protected override string Description
		{
			get
			{
				if (this.StepType == AutomationDescriptorType.Extraction)
				{
					return "state";
				}

				return String.Format(@"{0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", StateType);                
            }
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
			get { return String.Format(@"{0}: '{1}' verification failed.", "RadToolTip", StateType); }
		}
		#endregion Protected Properties

		#region Public Methods
		/// <summary>
		/// ExtractData
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            RadToolTip toolTip = this.ControlElement.As<RadToolTip>();

            // Read the actual RadToolTip state fom the actual 'RadToolTip' object based on StateType
            //
			bool actualState = false;

			switch (StateType)
			{
				case ToolTipStateType.Visible :
                    actualState = toolTip.Visible;
					break;
				case ToolTipStateType.Modal :
                    actualState = toolTip.Modal;
					break;
			}

            // The key "State" must match the one Verify reads.
            dataStore.Add("State", actualState);
		}

		/// <summary>
		/// Verify state (Visible, Modal) by reading RadToolTip state from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // State verification uses the same structure as User Controls
            // so that a common component can render the Is/IsNot part.
            //
			bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            // Here, unlike the sibling steps, IsOrIsNot is the expected value itself: with Is the
            // step passes when the state is true, and with IsNot when it is false.
            bool actualState = dataStore.GetValue<bool>("State");

			return new VerificationResult(actualState == expected, FailureMessage);
		}

		/// <summary>
		/// Descriptor Quick Tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[] { new ToolTipVisibleQuickTask(), new ToolTipModalQuickTask() };
		}

		/// <summary>
		/// Method that generates descriptor C# code.
		/// </summary>
		public override void ToCode()
		{
            // No expected value is passed, since it is carried by IsOrIsNot.
            ToCode(typeof(RadToolTip), StateType.ToString());
		}

        /// <summary>
        /// Extended Editor Info
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Do nothing
        }

        /// <summary>
        /// Parameter Changed event handler
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Check if the Designer engine is using this descriptor in the Designer UI.
            //
            if (!context.HasLiveDescriptor)
                return;

            // This fires every time a parameter on any descriptor gets changed in the Sentence
            //
            if (param.Property.Name == "StateType")
            {
                RadToolTip toolTip = this.ControlElement.As<RadToolTip>();

                // Update the IsNot to indicate the correct existing state for the user.
                switch ((ToolTipStateType)param.Value)
                {
                    case ToolTipStateType.Modal:                        
                        context.Params["IsOrIsNot"].Value = toolTip.Modal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case ToolTipStateType.Visible:
                        context.Params["IsOrIsNot"].Value = toolTip.Visible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        /// <summary>
        /// Called when Sentence is loaded from AutomationSBuilder
        /// </summary>
        /// <param name="context"></param>
        public void OnSentenceLoad(Sentence context)
        {
            // Do nothing
        }
		#endregion Public Methods	
	}
	#endregion ToolTipStateVerificationDescriptor
}
