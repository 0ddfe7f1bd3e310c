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
    [DataContract(Name = "NotificationOffsetYDescriptor")]
    public class NotificationOffsetYDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected vertical offset the live widget is compared against. It stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        private int offsetYValue;
		#endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationOffsetYDescriptor(ArtOfTest.WebAii.ObjectModel.Element notification, int offsetY )
            : base( notification )
        {
           
            // Written to the field directly, so no change notification fires during construction.
            offsetYValue = offsetY;

            // Marks RadNotification as the control type this step targets.
            TargetsCustomControlTypes.Add( ControlName, typeof(RadNotification) );
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationOffsetYDescriptor()
        {

        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// "NotificationOffsetY" is shared by the serialized name, the notification name, the data
        /// store key and the binding name. Renaming the DataMember makes earlier saved steps load
        /// 0.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name="NotificationOffsetY")]
        [Description("The Notification offsetY.")]
        [Category("Behavior")]
        public int NotificationOffsetY
        {
            get
            {
                return offsetYValue;
            }

            set
            {
                offsetYValue = value;
                OnPropertyChanged("NotificationOffsetY");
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
                // Extract steps only capture the value, so no operator or expected number is
                // shown.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadNotification offsetY .";
                }
                else
                {
                    // For example, an expected offset of -20 gives "RadNotification offsetY
                    // '<CompareType>' '-20'"; negative values are allowed by the int type.
                    return string.Format("RadNotification offsetY  '{0}' '{1}'.",  CompareType, NotificationOffsetY);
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
                return string.Format("{0}: notification offsetY by operator '{1}' verification failed!", "RadNotification", CompareType);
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
                new NotificationOffsetYQuicktask()
            };
        }


        /// <summary>
        /// Implements the Extraction of data.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live page value under the key that Verify reads.
            dataStore.Add("NotificationOffsetY" , ControlElement.As<RadNotification>().OffsetY);
        }


        /// <summary>
        /// Implements the Verification logic.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int verifyingOffsetYValue = this.BindData<int>("NotificationOffsetY");        
            int actualOffsetYValue = dataStore.GetValue<int>("NotificationOffsetY");

            // Actual first, expected second; swapping them would invert one-sided operators such
            // as greater-than.
            return GenerateVerificationResult(actualOffsetYValue , verifyingOffsetYValue  );
        }


        /// <summary>
        /// Coverts the step into code.
        /// </summary>
        public override void ToCode()
        {
            // "OffsetY" must match the RadNotification property read in ExtractData, and
            // "NotificationOffsetY" this step's property, so generated code checks the same value.
            ToCode( typeof( RadNotification ), "OffsetY", "NotificationOffsetY" );
        }


        #endregion Methods
    }
}
