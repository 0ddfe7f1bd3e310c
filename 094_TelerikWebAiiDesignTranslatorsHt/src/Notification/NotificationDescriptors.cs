using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    /// <summary>
    /// Every DataMember name in this file is persisted with recorded steps. Renaming one makes
    /// saved tests load without their expected value.
    /// </summary>
    [DataContract(Name="NotificationOffsetXDescriptor")]
    [Serializable]
    public class NotificationOffsetXDescriptor : NumberComparerVerificationDescriptor
    {
        #region Constructors

        /// <summary>
        /// Stores the expected offset that was captured when the step was recorded. It also
        /// registers RadNotification under ControlName so the step targets that control type.
        /// </summary>
        public NotificationOffsetXDescriptor(Element notification, int offsetX)
            : base(notification)
        {
            // Assigns the field directly so no property-changed notification fires during
            // construction.
            this.offsetXValue = offsetX;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Used when a saved step is deserialized. The field values come from the DataMember
        /// properties instead.
        /// </summary>
        public NotificationOffsetXDescriptor()
        {                        
        }
        #endregion 

        #region Properties

        int offsetXValue;
        /// <summary>
        /// IsExtractedValue marks this property as the expected value shown and edited in the step
        /// sentence.
        /// </summary>
        [Description("The Notification offsetX."),
        Category("Behavior"),
        SentenceParam(IsExtractedValue=true),
        DataMember(Name="NotificationOffsetX")]
        public int NotificationOffsetX
        {
            get { return offsetXValue;}
            set
            {
                offsetXValue = value;
                // The name passed here must match the property name, or bound editors will not
                // refresh.
                OnPropertyChanged("NotificationOffsetX");
            }
        }

        /// <summary>
        /// Uverify steps show only the label because their expected value is not fixed in the
        /// sentence.
        /// </summary>
        protected override string Description { get 
        {
            if (this.StepType == AutomationDescriptorType.Extraction)
                return "RadNotification offsetX .";
            return string.Format("RadNotification offsetX  '{0}' '{1}'.",
                CompareType, 
                NotificationOffsetX);
        } }

        /// <summary>
        /// Reports only the operator and omits both values.
        /// </summary>
        protected override string FailureMessage { get 
        {
            return string.Format("{0}: notification offsetX by operator '{1}' verification failed!",
                "RadNotification",
                CompareType);            
        } }
        #endregion 
        #region Overridden Methods

        /// <summary>
        /// NotificationOffsetXDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // Each descriptor offers exactly one quick task, for its own property.
            IQuickTask[] tasks = 
            {
                new NotificationOffsetXQuicktask()
            };

            return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "NotificationOffsetX" must match the key read back in Verify. The value is
            // the control's live OffsetX at the time of extraction.
            dataStore.Add("NotificationOffsetX", ControlElement.As<RadNotification>().OffsetX);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is bound by the property's name, so this string must stay equal
            // to NotificationOffsetX.
            int expectedValue = BindData<int>("NotificationOffsetX");
            int actualValue = dataStore.GetValue<int>("NotificationOffsetX");

            // Actual comes first and expected second, the order that GenerateVerificationResult
            // receives in the numeric descriptors.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            // Maps the RadNotification member "OffsetX" to this descriptor's NotificationOffsetX
            // property in the generated code.
            ToCode(typeof(RadNotification), "OffsetX", "NotificationOffsetX");
        }

        #endregion
    }

    /// <summary>
    /// Same pattern as the offset descriptor, applied to the control's Top.
    /// </summary>
    [DataContract(Name = "NotificationTopDescriptor")]
    [Serializable]
    public class NotificationTopDescriptor : NumberComparerVerificationDescriptor
    {
        #region Constructors

        public NotificationTopDescriptor(Element notification, int top)
            : base(notification)
        {
            this.topValue = top;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        public NotificationTopDescriptor()
        {
        }
        #endregion

        #region Properties

        int topValue;

        [Description("The Notification top."), 
        Category("Behavior"),
        DataMember(Name = "NotificationTop"),
        SentenceParam(IsExtractedValue = true)]
        public int NotificationTop
        {
            get { return topValue; }
            set
            {
                topValue = value;
                OnPropertyChanged("NotificationTop");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification top .";
                return string.Format("RadNotification top  '{0}' '{1}'.",
                    CompareType, 
                    NotificationTop);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: notification top by operator '{1}' verification failed!",
                    "RadNotification",
                    CompareType);
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// NotificationTopDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
            {
                new NotificationTopQuicktask()
            };

            return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one read in Verify.
            dataStore.Add("NotificationTop", ControlElement.As<RadNotification>().Top);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The binding name must equal the NotificationTop property name.
            int expectedValue = BindData<int>("NotificationTop");
            int actualValue = dataStore.GetValue<int>("NotificationTop");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads RadNotification.Top and compares it with NotificationTop.
            ToCode(typeof(RadNotification), "Top", "NotificationTop");
        }

        #endregion
    }

    /// <summary>
    /// Same pattern, applied to the control's Left.
    /// </summary>
    [DataContract(Name = "NotificationLeftDescriptor")]
    [Serializable]
    public class NotificationLeftDescriptor : NumberComparerVerificationDescriptor
    {
        #region Constructors

        public NotificationLeftDescriptor(Element notification, int left)
            : base(notification)
        {
            this.leftValue = left;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        public NotificationLeftDescriptor()
        {
        }
        #endregion 

        #region Properties

        int leftValue;
        [Description("The Notification left."),
        DataMember(Name = "NotificationLeft"), 
        Category("Behavior"),
        SentenceParam(IsExtractedValue = true)]
        public int NotificationLeft
        {
            get { return leftValue;}
            set
            {
                leftValue = value;
                OnPropertyChanged("NotificationLeft");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification left .";
                return string.Format("RadNotification left  '{0}' '{1}'.",
                    CompareType, 
                    NotificationLeft);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: notification left by operator '{1}' verification failed!",
                    "RadNotification",
                   CompareType);
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// NotificationLeftDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
            {
                new NotificationLeftQuicktask()
            };

            return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one read in Verify.
            dataStore.Add("NotificationLeft", ControlElement.As<RadNotification>().Left);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The binding name must equal the NotificationLeft property name.
            int expectedValue = BindData<int>("NotificationLeft");
            int actualValue = dataStore.GetValue<int>("NotificationLeft");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(RadNotification), "Left", "NotificationLeft");
        }

        #endregion
    }

    /// <summary>
    /// Same pattern, applied to the control's Height.
    /// </summary>
    [DataContract(Name = "NotificationHeightDescriptor")]
    [Serializable]
    public class NotificationHeightDescriptor : NumberComparerVerificationDescriptor
    {
        #region Constructors

        public NotificationHeightDescriptor(Element notification, int height)
            : base(notification)
        {
            this.heightValue = height;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        public NotificationHeightDescriptor()
        {
        }
        #endregion

        #region Properties

        int heightValue;
        [Description("The Notification height."), 
        Category("Behavior"),
        SentenceParam(IsExtractedValue = true),
        DataMember(Name = "NotificationHeight")]
        public int NotificationHeight
        {
            get { return heightValue; }
            set
            {
                heightValue = value;
                OnPropertyChanged("NotificationHeight");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification height .";
                return string.Format("RadNotification height  '{0}' '{1}'.",
                    CompareType, 
                    NotificationHeight);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: notification height by operator '{1}' verification failed!",
                    "RadNotification",
                    CompareType);
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// NotificationHeightDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
            {
                new NotificationHeightQuicktask()
            };

            return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key must match the one read in Verify.
            dataStore.Add("NotificationHeight", ControlElement.As<RadNotification>().Height);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The binding name must equal the NotificationHeight property name.
            int expectedValue = BindData<int>("NotificationHeight");
            int actualValue = dataStore.GetValue<int>("NotificationHeight");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(RadNotification), "Height", "NotificationHeight");
        }

        #endregion
    }

    //animation
    [DataContract(Name = "NotificationAnimationVerificationDescriptor")]
    [Serializable]
    [Sentence("Notification animation", "Notification animation {CompareType} {NotificationAnimation}")]
    public class NotificationAnimationVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors

        /// <summary>
        /// Verifies the animation type. The enum is compared through a string comparer by its
        /// member name.
        /// </summary>
        public NotificationAnimationVerificationDescriptor(Element notification, NotificationAnimation value)
            : base(notification)
        {
            this.notificationAnimation = value;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        public NotificationAnimationVerificationDescriptor()
        {
        }
        #endregion Constructors

        #region Properties

        NotificationAnimation notificationAnimation;
        /// <summary>
        /// DataDriven allows the expected animation to come from a data source when the test runs.
        /// </summary>
        [Description("The Notification animation to verify."),
        Category("Behavior"),
        DataDriven, 
        DataMember(Name = "NotificationAnimation"), 
        SentenceParam("NotificationAnimation?", IsExtractedValue = true)]
        public NotificationAnimation NotificationAnimation
        {
            get { return notificationAnimation; }
            set
            {
                notificationAnimation = value;
                OnPropertyChanged("NotificationAnimation");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification animation";
                // CompareType is wrapped in quotes by hand, so the text reads, for example,
                // animation 'Equals' 'Fade'.
                return string.Format("RadNotification animation {0} '{1}'.", '\'' + CompareType.ToString() + '\'', NotificationAnimation.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: animation by operator '{1}' verification failed!", "RadNotification", CompareType);
            }
        }
        #endregion Properties

        #region Overridden Methods

        /// <summary>
        /// NotificationAnimationVerificationDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
			{ 
                new NotificationAnimationQuickTask(), 
			};
            return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadNotification notification = ControlElement.As<RadNotification>();

            // The enum value is stored as is. Verify reads it back under the same key and type.
            dataStore.Add("NotificationAnimation", notification.Animation);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object 
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            NotificationAnimation actualValue = dataStore.GetValue<NotificationAnimation>("NotificationAnimation");
            NotificationAnimation expectedValue = BindData<NotificationAnimation>("NotificationAnimation");

            // Both enums are converted with ToString, so the comparison is between member names,
            // not numeric values.
            return GenerateVerificationResult(actualValue.ToString(), expectedValue.ToString());
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(RadNotification), "Animation", "NotificationAnimation");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Fills the sentence from the live control only while a live descriptor exists. The fill
        /// is skipped once the user has set the animation, so a chosen value is never overwritten.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor && (!context.Params["NotificationAnimation"].IsSet))
            {
                // The operator is copied together with the value so the sentence starts in a
                // consistent state.
                context.Params["CompareType"].Value = CompareType;
                context.Params["NotificationAnimation"].Value = ControlElement.As<RadNotification>().Animation;
            }
        }

        #endregion
    }

    // animation duration
    [DataContract(Name = "NotificationAnimationDurationDescriptor")]
    [Serializable]
    public class NotificationAnimationDurationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Constructors

        /// <summary>
        /// Verifies the animation duration with numeric comparison operators.
        /// </summary>
        public NotificationAnimationDurationDescriptor(Element notification, int duration)
            : base(notification)
        {
            this.animationDuration = duration;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        public NotificationAnimationDurationDescriptor()
        {
        }
        #endregion

        #region Properties

        private int animationDuration;
        [Description("The Notification animation.")]
        [Category("Behavior")]
        [DataMember(Name = "AnimationDuration")]
        [SentenceParam(IsExtractedValue = true)]
        public int AnimationDuration
        {
            get { return animationDuration; }
            set
            {
                animationDuration = value;
                OnPropertyChanged("AnimationDuration");
            }
        }

        /// <summary>
        /// Extraction steps show only the label. Other step types include the operator and the
        /// expected duration.
        /// </summary>
        protected override string Description { get { if (this.StepType == AutomationDescriptorType.Extraction) return "RadNotification animation duration."; return string.Format("RadNotification animation duration '{0}' '{1}'.", CompareType, AnimationDuration); } }

        protected override string FailureMessage { get { return string.Format("{0}: notification duration by operator '{1}' verification failed!", "RadNotification", CompareType); } }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// NotificationAnimationDurationDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
			    {
                    new NotificationAnimationDurationQuicktask()
			    };
            return tasks;
        }
        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification. 
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "AnimationDuration" matches both the DataMember name and the key read in
            // Verify.
            dataStore.Add("AnimationDuration", ControlElement.As<RadNotification>().AnimationDuration);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object 
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The binding name must equal the AnimationDuration property name.
            int expectedValue = BindData<int>("AnimationDuration");
            int actualValue = dataStore.GetValue<int>("AnimationDuration");
            return GenerateVerificationResult(actualValue, expectedValue);
        }


        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            // The control member and the descriptor property share the name AnimationDuration.
            ToCode(typeof(RadNotification), "AnimationDuration", "AnimationDuration");
        }

        #endregion
    }

    //id


    [DataContract(Name = "NotificationIdVerificationDescriptor")]
    [Serializable]
    [Sentence("Notification client ID", "Notification client ID {CompareType} {NotificationID}")]
    public class NotificationIdVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors

        /// <summary>
        /// Verifies the client ID as a string, using the string comparer's operators.
        /// </summary>
        public NotificationIdVerificationDescriptor(Element notification, string id)
            : base(notification)
        {
            this.notificationId = id;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Unlike the other parameterless constructors in this file, this one also registers
        /// RadNotification as the target type.
        /// </summary>
        public NotificationIdVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }
        #endregion Constructors

        #region Properties

        string notificationId;

        /// <summary>
        /// DataDriven allows the expected ID to come from a data source when the test runs.
        /// </summary>
        [Description("The RadNotification client ID to verify."),
        Category("Behavior"),
        DataDriven,
        DataMember(Name = "NotificationID"), 
        SentenceParam("NotificationID?", IsExtractedValue = true)]
        public string NotificationID
        {
            get { return notificationId; }
            set
            {
                notificationId = value;
                OnPropertyChanged("NotificationID");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "RadNotification ID";
                // Produces text such as ID 'Equals' 'abc'. The expected ID may be null, which
                // formats as empty.
                return string.Format("RadNotification ID {0} '{1}'.", '\'' + CompareType.ToString() + '\'', NotificationID);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: id by operator '{1}' verification failed!", "RadNotification", CompareType);
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// NotificationIdVerificationDescriptor Specific Tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = 
			{ 
                new NotificationIDQuickTask(), 
			}; return tasks;
        }

        /// <summary>
        /// Extracts all necessary data from the target element into the data store in
        /// preparation for post-execution verification.
        /// </summary>
        /// <param name="dataStore">Data store used for storing all verification related values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the ClientId live. A null ID is stored as null and compared as such.
            string notificationId = ControlElement.As<RadNotification>().ClientId;
            dataStore.Add("NotificationID", notificationId);
        }

        /// <summary>
        /// Performs all necessary verification logic on the extracted values returning a VerificationResult object 
        /// that defines the final outcome of the verification.
        /// </summary>
        /// <param name="dataStore">Store containing all extracted serialized values for the given verification behavior.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The binding name must equal the NotificationID property name.
            string expectedValue = BindData<string>("NotificationID");
            string actualValue = dataStore.GetValue<string>("NotificationID");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Describes how to map the items in this descriptor into a code step
        /// string.
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads RadNotification.ClientId and compares it with NotificationID.
            ToCode(typeof(RadNotification), "ClientId", "NotificationID");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Pre-fills the sentence only when a live descriptor exists and the user has not yet
            // set the ID.
            if (context.HasLiveDescriptor && (!context.Params["NotificationID"].IsSet))
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["NotificationID"].Value = ControlElement.As<RadNotification>().ClientId;
            }
        }

        #endregion
    }
}
