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
    [DataContract(Name = "NotificationOpacityDescriptor")]
    public class NotificationOpacityDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected opacity the live widget is compared against. It stays 0 when the parameterless
        /// constructor is used.
        /// </summary>
        private int opacityValue;
		#endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationOpacityDescriptor(ArtOfTest.WebAii.ObjectModel.Element notification, int opacity )
            : base( notification )
        {
           
            // Set through the field, so constructing the step raises no property change
            // notification.
            opacityValue = opacity;

            // Marks RadNotification as the control type this step targets.
            TargetsCustomControlTypes.Add( ControlName, typeof(RadNotification) );
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationOpacityDescriptor()
        {

        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// The same string serves as the serialized name, the notification name, the data store key
        /// and the binding name. Changing the DataMember name means steps saved earlier load 0
        /// here.
        /// </summary>
        [DataMember(Name="NotificationOpacity")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The Notification opacity.")]
        [Category("Behavior")]
        public int NotificationOpacity
        {
            get
            {
                return opacityValue;
            }

            set
            {
                opacityValue = value;
                OnPropertyChanged("NotificationOpacity");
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
                // Extract steps record the value without comparing it, so there is no operator or
                // expected number to show.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadNotification opacity .";
                }
                else
                {
                    // For example, an expected opacity of 80 gives "RadNotification opacity
                    // '<CompareType>' '80'."
                    return string.Format("RadNotification opacity  '{0}' '{1}'.",  CompareType, NotificationOpacity);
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
                return string.Format("{0}: notification opacity by operator '{1}' verification failed!", "RadNotification", CompareType);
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
                new NotificationOpacityQuicktask()
            };
        }


        /// <summary>
        /// Implements the Extraction of data.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live page value under the key that Verify reads.
            dataStore.Add("NotificationOpacity" , ControlElement.As<RadNotification>().Opacity);
        }


        /// <summary>
        /// Implements the Verification logic.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int verifyingOpacityValue = this.BindData<int>("NotificationOpacity");        
            int actualOpacityValue = dataStore.GetValue<int>("NotificationOpacity");

            // Actual first, expected second; reversing them would flip one-sided operators such as
            // less-than.
            return GenerateVerificationResult(actualOpacityValue , verifyingOpacityValue  );
        }


        /// <summary>
        /// Coverts the step into code.
        /// </summary>
        public override void ToCode()
        {
            // "Opacity" must match the RadNotification property read in ExtractData, and
            // "NotificationOpacity" this step's property, so generated code checks the same value.
            ToCode( typeof( RadNotification ), "Opacity", "NotificationOpacity" );
        }


        #endregion Methods
    }
}
