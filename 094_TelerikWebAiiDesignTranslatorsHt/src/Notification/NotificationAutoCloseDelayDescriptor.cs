using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    /// <summary>
    /// A basic radNotification VerificationDescriptor. This class uses Reflection to generate the code for the verification step. It compares the RadNotification's step.
    /// </summary>  
    [Serializable]
    [DataContract(Name = "NotificationAutoCloseDelayDescriptor")]
    public class NotificationAutoCloseDelayDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected value the live widget is compared against. It stays 0 when the parameterless
        /// constructor is used.
        /// </summary>
        private int autoCloseDelayValue;
		#endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationAutoCloseDelayDescriptor(ArtOfTest.WebAii.ObjectModel.Element notification, int autoCloseDelay )
            : base( notification )
        {
           
            // Assigned to the field directly, so no property change notification is raised while
            // the step is being built.
            autoCloseDelayValue = autoCloseDelay;

            // Registers RadNotification as the control type this step targets, under this step's
            // control name.
            TargetsCustomControlTypes.Add( ControlName, typeof(RadNotification) );
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationAutoCloseDelayDescriptor()
        {

        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// "NotificationAutoCloseDelay" is used as the serialized name, the change notification
        /// name, the data store key and the binding name, so all five must stay identical. Renaming
        /// the DataMember leaves previously saved steps loading 0.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name="NotificationAutoCloseDelay")]
        [Description("The Notification autoCloseDelay.")]
        [Category("Behavior")]
        public int NotificationAutoCloseDelay
        {
            get
            {
                return autoCloseDelayValue;
            }

            set
            {
                autoCloseDelayValue = value;
                OnPropertyChanged("NotificationAutoCloseDelay");
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Generates the description for the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extract steps only read the value, so their text carries no operator and no
                // expected number.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadNotification autoCloseDelay .";
                }
                else
                {
                    // For example, an expected value of 3000 gives "RadNotification autoCloseDelay
                    // '<CompareType>' '3000'."
                    return string.Format("RadNotification autoCloseDelay  '{0}' '{1}'.",  CompareType, NotificationAutoCloseDelay);
                }

            }
        }
       
        /// <summary>
        /// Returns the failure message in case verification failed.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: notification autoCloseDelay by operator '{1}' verification failed!", "RadNotification", CompareType);
            }
        }
       
        /// <summary>
        /// Defines quik tasks assciated with this step.
        /// </summary>
        /// <returns>A quick task array.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            { 
                new NotificationAutoCloseDelayQuicktask()
            };
        }


        /// <summary>
        /// Implements the Extraction of data.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live page value under the same key that Verify reads back.
            dataStore.Add("NotificationAutoCloseDelay" , ControlElement.As<RadNotification>().AutoCloseDelay);
        }


        /// <summary>
        /// Implements the Verification logic.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int verifyingAutoCloseDelayValue = this.BindData<int>("NotificationAutoCloseDelay");        
            int actualAutoCloseDelayValue = dataStore.GetValue<int>("NotificationAutoCloseDelay");

            // Actual goes first and expected second; swapping them would reverse the outcome of
            // one-sided operators such as greater-than.
            return GenerateVerificationResult(actualAutoCloseDelayValue , verifyingAutoCloseDelayValue  );
        }


        /// <summary>
        /// Coverts the step into code.
        /// </summary>
        public override void ToCode()
        {
            // "AutoCloseDelay" must name the RadNotification property read in ExtractData, and
            // "NotificationAutoCloseDelay" this step's property, so the generated code checks the
            // same value.
            ToCode( typeof( RadNotification ), "AutoCloseDelay", "NotificationAutoCloseDelay" );
        }


        #endregion Methods
    }
}
