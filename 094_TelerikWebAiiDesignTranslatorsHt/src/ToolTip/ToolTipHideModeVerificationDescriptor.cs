using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.ToolTip;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    #region ToolTipHideModeVerificationDescriptor
    /// <summary>
    /// Verification descriptor for ToolTip HideMode
    /// </summary>
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipHideModeVerification",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipHideModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// Compared by equality alone against the live HideMode; IsOrIsNot only affects the
        /// description text.
        /// </summary>
        private ToolTipHideMode mode;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ToolTipHideModeVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Constructor that accepts toolTip as param
        /// </summary>
        /// <param name="toolTip"></param>
        /// <param name="mode"></param>
        public ToolTipHideModeVerificationDescriptor(Element toolTip, ToolTipHideMode mode)
            : base(toolTip)
        {
            this.mode = mode;

            // This descriptor targets custom (client) controls of type RadToolTip
            //
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The 'Hide' mode of the ToolTip.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("The 'Hide' mode of the ToolTip.")]
        [DataDriven]
        public ToolTipHideMode HideMode
        {
            get { return this.mode; }
            set
            {
                this.mode = value;
                this.OnPropertyChanged("HideMode");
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
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "hide mode";
                }

                return String.Format(@"hide mode {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", HideMode.ToString());
            }
        }

        /// <summary>
        /// Gets the description of the failed verification action
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format(@"RadToolTip HideMode verification failed."); }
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
            // The key "HideMode" must match the one Verify reads; the value is boxed and then read
            // back as ToolTipHideMode.
            dataStore.Add("HideMode", toolTip.HideMode);
        }

        /// <summary>
        /// Verify HideMode by reading ToolTip HideMode value from Datastore and compare.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            ToolTipHideMode expected = this.mode;
            ToolTipHideMode actual = dataStore.GetValue<ToolTipHideMode>("HideMode");

            // IsOrIsNot decides whether equal or different modes pass.
            return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), this.FailureMessage);
        }

        /// <summary>
        /// Descriptor Quick Tasks
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolTipHideModeQuickTask() };
        }

        /// <summary>
        /// Method that generates descriptor C# code.
        /// </summary>
        public override void ToCode()
        {
            // Passes the enum type alongside the value so the generated code can name the enum
            // member.
            base.ToCode(typeof(RadToolTip), "HideMode", typeof(ToolTipHideMode), this.HideMode);
        }
        #endregion Public Methods	
    }
    #endregion ToolTipHideModeVerificationDescriptor
}
