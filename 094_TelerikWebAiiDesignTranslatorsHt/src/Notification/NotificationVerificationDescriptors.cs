using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;


namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    #region NotificationTextVerificationDescriptor
    /// <summary>
    /// Verifies notification text property by comparing its value to the expected value.
    /// </summary>
    [Serializable]
    [Sentence("Notification text", "Notification text {CompareType} {NotificationText}")]
    [DataContract(Name = "NotificationTextVerificationDescriptor")]
    public class NotificationTextVerificationDescriptor :
        StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string notificationText;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationTextVerificationDescriptor(Element notification, string value)
            : base(notification)
        {
            // Assigned to the field rather than the property, so no NotificationText change
            // notification fires while constructing.
            notificationText = value;

            // This translator only supports controls of type RadNotification
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public NotificationTextVerificationDescriptor()
        {
            // This translator only supports controls of type RadNotification
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        #region Serialized Properties
        /// <summary>
        /// Gets/Sets the NotificationText
        /// </summary>
        [CategoryAttribute("Behavior")]
        [DataMember(Name = "NotificationText")]
        [System.ComponentModel.Description("The Notification text to verify.")]
        [SentenceParam("NotificationText?", IsExtractedValue = true)]
        [DataDriven()]
        public string NotificationText
        {
            get
            {
                return this.notificationText;
            }
            set
            {
                this.notificationText = value;
                // Raised after the field is updated so listeners read the new value.
                OnPropertyChanged("NotificationText");
            }
        }
        #endregion

        #region IVerificationDescriptor Implementation
        /// <summary>
        /// This property identifies the user friendly string that describes
        /// the action that this task will perform.
        /// </summary>
        protected override string Description
        {
            get
            {
                // In an extraction step only the subject is shown; otherwise the operator and expected
                // value are added, for example "RadNotification text 'Contains' 'Saved'."
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Using friendly control type string
                    return string.Format("RadNotification text");
                }
                else
                {
                    // Using friendly control type string
                    return string.Format("{0} {1} '{2}'.",
                                         "RadNotification text",
                                          '\'' + (this.CompareType).ToString() + '\'',
                                          this.NotificationText);
                }
            }
        }

        /// <summary>
        /// This property identifies the message to log if the verification fails
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!",
                    "RadNotification", this.CompareType);
            }
        }


        /// <summary>
        /// Returns this descriptor quick task to be displayed in the quick task dialog.
        /// </summary>
        /// Implement this method only if you wish to provide a quick task for this descriptor.
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[1]
            {
                new NotificationTextQuickTask()
            };
        }

        /// <summary>
        /// Called at runtime during extraction of data for the compare page.
        /// Extracted data is stored in a name/value pair in the valueStore.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Capture the control text and store it in the value store.
            string controlText = this.ControlElement.As<RadNotification>().Text;
            // The key must match the one read back in Verify and the name passed to ToCode;
            // changing one without the others breaks the comparison.
            dataStore.Add("NotificationText", controlText);
        }

        /// <summary>
        /// Called at runtime during tests execution. Implement any tests execution code here.
        /// </summary>
        /// <returns>A VerificationResult instance identifying verification success/failure.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Resolves the expected value through data binding first, since the property is marked
            // DataDriven; the bound value may come from a data source rather than the recorded
            // one.
            string mappedValue = this.BindData<string>("NotificationText");

            // Get extracted notification Text
            string extractedValue = dataStore.GetValue<string>("NotificationText");

            // Argument order is extracted first, expected second; swapping them would reverse the
            // meaning of ordering operators in the comparer base.
            return GenerateVerificationResult(extractedValue, mappedValue);
        }


        /// <summary>
        /// Generates a C# equivalent code of this descriptor implementing IVerificationDescriptor
        /// </summary>
        public override void ToCode()
        {
            // Names the control property to read and the descriptor property holding the expected
            // value, in that order.
            ToCode(typeof(RadNotification), "Text", "NotificationText");
        }

        /// <summary>
        /// Implements the IExtendedParamEditorInfo interface to provide
        /// extended editor information to the designer.
        /// </summary>
        /// <param name="valueStore">Values returned by the extended editor</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }
        /// <summary>
        /// This method is called by the sentence when the user changes the value of a parameter.
        /// </summary>
        /// <param name="param">The parameter being modified.</param>
        /// <param name="context">The sentence that houses the param.</param>
        public void OnParameterChanged(SentenceParam param,
            Sentence context)
        {
        }

        /// <summary>
        /// This method is called by the sentence when the sentence is being loaded. The descriptor 
        /// can check the sentence and see if any parameter values are not set. This should only be called
        /// in the 'LiveDescriptor' mode, meaning the descriptor is realized and can be queried about
        /// live application element value.
        /// </summary>
        /// <param name="context">The sentence that houses the param.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Reading the live control needs a realized descriptor; without this guard the
            // As<RadNotification>() call below would query an element that is not there.
            if (context.HasLiveDescriptor) //descriptor works only in live mode
            {
                // Only fills the sentence when the expected text has not been set, so loading a
                // saved step never overwrites a value the tester chose. CompareType is copied in
                // the same branch so the sentence shows the operator alongside the freshly read
                // text.
                if (!context.Params["NotificationText"].IsSet)
                {
                    context.Params["CompareType"].Value = this.CompareType;

                    context.Params["NotificationText"].Value
                        = this.ControlElement.As<RadNotification>().Text;
                }
            }
        }
        #endregion
    }
    #endregion

    #region NotificationTitleVerificationDescriptor
    /// <summary>
    /// Verifies notification title property by comparing its value to the expected value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NotificationTitleVerificationDescriptor")]
    [Sentence("Notification title", "Notification title {CompareType} {NotificationTitle}")]
    public class NotificationTitleVerificationDescriptor :
        StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string notificationTitle;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationTitleVerificationDescriptor(Element notification,string value)
            : base(notification)
        {
            // Assigned to the field rather than the property, so no NotificationTitle change
            // notification fires while constructing.
            notificationTitle = value;

            // This translator only supports controls of type RadNotification
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public NotificationTitleVerificationDescriptor()
        {
            // This translator only supports controls of type RadNotification
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }



        #region Serialized Properties
        /// <summary>
        /// Gets/Sets the NotificationTitle
        /// </summary>
        [DataDriven()]
        [CategoryAttribute("Behavior")]
        [DataMember(Name = "NotificationTitle")]
        [SentenceParam("NotificationTitle?", IsExtractedValue = true)]
        [System.ComponentModel.Description("The Notification title to verify.")]
        public string NotificationTitle
        {
            get
            {
                return this.notificationTitle;
            }
            set
            {
                this.notificationTitle = value;
                // Raised after the field is updated so listeners read the new value.
                OnPropertyChanged("NotificationTitle");
            }
        }
        #endregion


        #region IVerificationDescriptor Implementation
        /// <summary>
        /// This property identifies the user friendly string that describes
        /// the action that this task will perform.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step shows only the subject; otherwise operator and expected title are
                // appended.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Using friendly control type string
                    return string.Format("RadNotification title");
                }
                else
                {
                    // Using friendly control type string
                    return string.Format("{0} {1} '{2}'.",
                                         "RadNotification title",
                                          '\'' + (this.CompareType).ToString() + '\'',
                                          this.NotificationTitle);
                }
            }
        }

        /// <summary>
        /// This property identifies the message to log if the verification fails
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: title by operator '{1}' verification failed!",
                    "RadNotification", this.CompareType);
            }
        }

        /// <summary>
        /// Returns this descriptor quick task to be displayed in the quick task dialog.
        /// </summary>
        /// Implement this method only if you wish to provide a quick task for this descriptor.
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[1]
            {
                new NotificationTitleQuickTask()
            };
        }

        /// <summary>
        /// Called at runtime during extraction of data for the compare page.
        /// Extracted data is stored in a name/value pair in the valueStore.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Capture the control title and store it in the value store.
            string controlText = this.ControlElement.As<RadNotification>().Title;
            // The key must match the one read back in Verify and the name passed to ToCode.
            dataStore.Add("NotificationTitle", controlText);
        }

        /// <summary>
        /// Called at runtime during tests execution. Implement any tests execution code here.
        /// </summary>
        /// <returns>A VerificationResult instance identifying verification success/failure.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Resolves the expected title through data binding, as the property is marked
            // DataDriven.
            string mappedValue = this.BindData<string>("NotificationTitle");

            // Get extracted notification title
            string extractedValue = dataStore.GetValue<string>("NotificationTitle");

            // Extracted value comes first and the expected one second, as in the text descriptor.
            return GenerateVerificationResult(extractedValue, mappedValue);
        }


        /// <summary>
        /// Generates a C# equivalent code of this descriptor implementing IVerificationDescriptor
        /// </summary>
        public override void ToCode()
        {
            // Control property "Title" is compared against the descriptor property
            // "NotificationTitle".
            ToCode(typeof(RadNotification), "Title", "NotificationTitle");
        }

        /// <summary>
        /// Implements the IExtendedParamEditorInfo interface to provide
        /// extended editor information to the designer.
        /// </summary>
        /// <param name="valueStore">Values returned by the extended editor</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// This method is called by the sentence when the user changes the value of a parameter.
        /// </summary>
        /// <param name="param">The parameter being modified.</param>
        /// <param name="contitle">The sentence that houses the param.</param>
        public void OnParameterChanged(SentenceParam param,
            Sentence contitle)
        {
        }

        /// <summary>
        /// This method is called by the sentence when the sentence is being loaded. The descriptor 
        /// can check the sentence and see if any parameter values are not set. This should only be called
        /// in the 'LiveDescriptor' mode, meaning the descriptor is realized and can be queried about
        /// live application element value.
        /// </summary>
        /// <param name="contitle">The sentence that houses the param.</param>
        public void OnSentenceLoad(Sentence contitle)
        {
            // Only a live descriptor can read the control's current title, so nothing is filled in
            // otherwise.
            if (contitle.HasLiveDescriptor) //descriptor works only in live mode
            {
                // Same rule as the text descriptor: a title already set in the sentence is kept,
                // and only an unset one is filled from the live control together with the current
                // operator.
                if (!contitle.Params["NotificationTitle"].IsSet)
                {
                    contitle.Params["CompareType"].Value = this.CompareType;

                    contitle.Params["NotificationTitle"].Value
                        = this.ControlElement.As<RadNotification>().Title;
                }
            }
        }
        #endregion
     }
    #endregion

    #region NotificationWidthDescriptor
    /// <summary>
    /// Verifies notification width property by comparing its value to the expected value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NotificationWidthDescriptor")]
    public class NotificationWidthDescriptor :
        NumberComparerVerificationDescriptor
    {
        private int widthValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationWidthDescriptor(Element notification , int width)
            : base(notification)
        {
            // The width is stored in the backing field directly, so no NotificationWidth change
            // notification is raised during construction.
            widthValue = width;

            // This translator only supports controls of type RadNotification
            TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public NotificationWidthDescriptor()
        {
        }


        #region Serialized Properties
        /// <summary>
        /// Gets/sets the Width.
        /// </summary>
        [CategoryAttribute("Behavior")]
        [DataMember(Name = "NotificationWidth")]
        [System.ComponentModel.Description("The Notification width.")]
        [SentenceParam("", IsExtractedValue = true)]
        public int NotificationWidth
        {
            get
            {
                return this.widthValue;
            }
            set
            {
                this.widthValue = value;
                // Raised after the field is updated so listeners read the new value.
                OnPropertyChanged("NotificationWidth");
            }
        }
        #endregion

        #region IVerificationDescriptor Implementation

        /// <summary>
        /// Gets a control specific task dsecription.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step shows only the subject; otherwise the operator and expected width
                // follow, as in "RadNotification width  'Equals' '300'."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("RadNotification width .");
                }
                else
                {
                    return string.Format("RadNotification width  '{0}' '{1}'.",
                        this.CompareType, this.NotificationWidth);
                }
            }
        }

        /// <summary>
        /// Gets the control specific message to log when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: notification width by operator '{1}' verification failed!",
                    "RadNotification", this.CompareType);
            }
        }

        /// <summary>
        /// Returns this descriptor quick task to be displayed in the quick task dialog.
        /// </summary>
        /// Implement this method only if you wish to provide a quick task for this descriptor.
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[1]
            {
                new NotificationWidthQuicktask()
            };
        }

        /// <summary>
        /// Called at runtime during extraction of data for the compare page.
        /// Extracted data is stored in a name/value pair in the valueStore.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Capture the control notification width and store it in the value store.
            dataStore.Add("NotificationWidth", this.ControlElement.As<RadNotification>().Width);
        }

        /// <summary>
        /// Called at runtime during tests execution. Implement any tests execution code here.
        /// </summary>
        /// <returns>A VerificationResult instance identifying verification success/failure.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            // The expected width is bound by name; the property has no DataDriven attribute,
            // unlike text and title.
            int mappedValue = this.BindData<int>("NotificationWidth");
            
            // Get extracted notification width
            int extractedValue = dataStore.GetValue<int>("NotificationWidth");

            // Extracted width first, expected width second; order matters for greater or less than
            // comparisons.
            return GenerateVerificationResult(extractedValue, mappedValue);
        }

        /// <summary>
        /// Generates a C# equivalent code of this descriptor implementing IVerificationDescriptor
        /// </summary>
        public override void ToCode()
        {
            // Control property "Width" is compared against the descriptor property
            // "NotificationWidth".
            ToCode(typeof(RadNotification), "Width", "NotificationWidth");
        }

        #endregion
    }
    #endregion
       /// <summary>
    /// Used to configure a verification descriptor used to verify that a visibleTitlebar is visible or not 
    /// </summary>
    public class NotificationVisibleTitlebarQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isVisibleTitlebar;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "control Titlebar " + (isVisibleTitlebar ? "is" : "is not") + " visible.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must run first because it sets ControlElement, which the next lines
            // read.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.isVisibleTitlebar = ctrl.VisibleTitlebar;

            // Always offered, whether the title bar is shown or hidden; the captured state decides
            // the wording and the expected value.
            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationVisibleTitlebarVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured state becomes the expected value, so the step passes only while the
            // title bar keeps that state.
            return new NotificationVisibleTitlebarVerificationDescriptor(this.ControlElement, this.isVisibleTitlebar);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a keepOnMouseOver is enabled or not 
    /// </summary>
    public class NotificationKeepOnMouseOverQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isKeepOnMouseOver;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "control keepOnMouseOver state " + (isKeepOnMouseOver ? "is" : "is not") + " enabled.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement, so it has to come before the control is read.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.isKeepOnMouseOver = ctrl.KeepOnMouseOver;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationKeepOnMouseOverVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured state becomes the expected value of the new step.
            return new NotificationKeepOnMouseOverVerificationDescriptor(this.ControlElement, this.isKeepOnMouseOver);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a pinned is set or not 
    /// </summary>
    public class NotificationPinnedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isPinned;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "control " + (isPinned ? "is" : "is not") + " pinned.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.isPinned = ctrl.Pinned;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationPinnedVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured pinned state becomes the expected value of the new step.
            return new NotificationPinnedVerificationDescriptor(this.ControlElement, this.isPinned);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a Notification is visible or not.
    /// </summary>
    public class NotificationVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isVisible;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "control " + (isVisible ? "is" : "is not") + " visible.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.isVisible = ctrl.Visible();

            // Unlike the other quick tasks, Initialize returns the visibility itself, so a hidden
            // notification yields false and a "not visible" check is never offered from here. The
            // descriptor built by GetTask is therefore always seeded with true when this task is
            // used.
            return this.isVisible;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationVisibleVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationVisibleVerificationDescriptor(this.ControlElement, this.isVisible);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a scrolling is not none or none.
    /// </summary>
    public class NotificationScrollingQuickTask : RadControlIsOrIsNotQuickTask
    {
        private NotificationScrolling notificationScrolling;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "Scrolling type is '" + this.notificationScrolling.ToString()+"'";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationScrolling = ctrl.Scrolling;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationScrollingIsOrIsNotVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured scrolling value is the expected value of the is/is not check.
            return new NotificationScrollingIsOrIsNotVerificationDescriptor(this.ControlElement, this.notificationScrolling);
        }
    }
         /// <summary>
    /// Used to configure a verification descriptor used to verify that a position is not none or none.
    /// </summary>
    public class NotificationPositionQuickTask : RadControlIsOrIsNotQuickTask
    {
        private NotificationPosition notificationPosition;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "Position type is '" + this.notificationPosition.ToString() + "'";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationPosition = ctrl.Position;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationPositionIsOrIsNotVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured position is the expected value of the is/is not check.
            return new NotificationPositionIsOrIsNotVerificationDescriptor(this.ControlElement, this.notificationPosition);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a load type is  none or Element .
    /// </summary>
    public class NotificationLoadTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private NotificationLoadType notificationLoadType;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "LoadType type is '" + this.notificationLoadType.ToString() + "'";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationLoadType = ctrl.LoadType;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationLoadTypeIsOrIsNotVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured load type is the expected value of the is/is not check.
            return new NotificationLoadTypeIsOrIsNotVerificationDescriptor(this.ControlElement, this.notificationLoadType);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify the autoCloseDelay is 123 milliseconds.
    /// </summary>
    public class NotificationAutoCloseDelayQuicktask : RadControlQuickTask
    {
        private int autoCloseDelayValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string
                    .Format("RadNotification  autoCloseDelay is '{0}' milliseconds.", autoCloseDelayValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.autoCloseDelayValue = ctrl.AutoCloseDelay;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationAutoCloseDelayDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The delay read from the control, in milliseconds per the message, becomes the
            // expected value.
            return new NotificationAutoCloseDelayDescriptor(this.ControlElement, this.autoCloseDelayValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify the opacityValue is 50 
    /// </summary>
    public class NotificationOpacityQuicktask : RadControlQuickTask
    {
        private int opacityValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string
                    .Format("RadNotification  opacity is '{0}' %.", this.opacityValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.opacityValue = ctrl.Opacity;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationOpacityDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The opacity read from the control, shown as a percentage, becomes the expected
            // value.
            return new NotificationOpacityDescriptor(this.ControlElement, this.opacityValue);
        }
    }
    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification offsetY is 50
    /// </summary>
    public class NotificationOffsetYQuicktask : RadControlQuickTask
    {
        private int offsetYValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadNotification  offsetY is '{0}' pixels.", this.offsetYValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.offsetYValue = ctrl.OffsetY;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationOffsetYDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationOffsetYDescriptor(this.ControlElement, this.offsetYValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification offsetX is 50
    /// </summary>
    public class NotificationOffsetXQuicktask : RadControlQuickTask
    {
        private int offsetXValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                 return string.Format("RadNotification  offsetX is '{0}' pixels.", this.offsetXValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.offsetXValue = ctrl.OffsetX;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationOffsetXDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationOffsetXDescriptor(this.ControlElement, this.offsetXValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification top is 250
    /// </summary>
    public class NotificationTopQuicktask : RadControlQuickTask
    {
        private int  topValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadNotification  top is '{0}' pixels.", this.topValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.topValue = ctrl.Top;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationTopDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationTopDescriptor(this.ControlElement, this.topValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification left is 250
    /// </summary>
    public class NotificationLeftQuicktask : RadControlQuickTask
    {
        private int leftValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadNotification  left is '{0}' pixels.", this.leftValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.leftValue = ctrl.Left;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationLeftDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationLeftDescriptor(this.ControlElement, this.leftValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification height is 50 
    /// </summary>
    public class NotificationHeightQuicktask : RadControlQuickTask
    {
        private int heightValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadNotification  height is '{0}' pixels.", this.heightValue);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.heightValue = ctrl.Height;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationHeightDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationHeightDescriptor(this.ControlElement, this.heightValue);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that a notification animationDuration is 123 milliseconds.
    /// </summary>
    public class NotificationAnimationDurationQuicktask : RadControlQuickTask
    {
        private int animationDuration;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string
                    .Format("RadNotification  animation duration is '{0}' milliseconds.", animationDuration);
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.animationDuration = ctrl.AnimationDuration;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationAnimationDurationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new NotificationAnimationDurationDescriptor(this.ControlElement, this.animationDuration);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify the notification animation type.
    /// </summary>
    public class NotificationAnimationQuickTask : RadControlIsOrIsNotQuickTask
    {
        private NotificationAnimation notificationAnimation;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return "Animation type is '" + this.notificationAnimation.ToString() + "'";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationAnimation = ctrl.Animation;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationAnimationIsOrIsNotVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured animation type is the expected value of the is/is not check.
            return new NotificationAnimationIsOrIsNotVerificationDescriptor(this.ControlElement, this.notificationAnimation);
        }
    }

    /// <summary>
    /// Used to configure a verification descriptor used to verify that the notification has an ID.
    /// </summary>
    public class NotificationIDQuickTask : RadControlQuickTask
    {
        private string notificationId;

        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty IDs both produce the "no ID" message.
                if (!string.IsNullOrEmpty(this.notificationId))
                    return "Client ID is '" + notificationId + "'.";
                else
                    return "there is no ID.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationId = ctrl.ClientId;

            return true;
        }

        /// <summary>
        /// Returns a configured verification descriptor of type NotificationIdVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // A null or empty ID is still passed on as the expected value.
            return new NotificationIdVerificationDescriptor(this.ControlElement, this.notificationId);
        }
    }
    /// <summary>
    /// Used to configure a verification  descriptor used to verify that the notification has Text.
    /// </summary>
    public class NotificationTextQuickTask : RadControlQuickTask
    {
        private string notificationText;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty text both produce the "no Text" message.
                if (!string.IsNullOrEmpty(notificationText))
                    return " Text is '" + notificationText + "'.";
                else
                    return "there is no Text.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationText = ctrl.Text;

            return true;
        }
        /// <summary>
        /// Returns a configured verification descriptor of type NotificationTextVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The text read in Initialize is the expected value, even when empty or null.
            return new NotificationTextVerificationDescriptor(this.ControlElement, this.notificationText);
        }

    }
    /// <summary>
    /// Used to configure a verification  descriptor used to verify that the notification has Title.
    /// </summary>
    public class NotificationTitleQuickTask : RadControlQuickTask
    {
        private string notificationTitle;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty titles both produce the "no Title" message.
                if (!string.IsNullOrEmpty(this.notificationTitle))
                    return " Title is '" + notificationTitle + "'.";
                else
                    return "there is no Title.";
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.notificationTitle = ctrl.Title;

            return true;
        }
        /// <summary>
        /// Returns a configured verification descriptor of type NotificationTitleVerificationDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The title read in Initialize is the expected value, even when empty or null.
            return new NotificationTitleVerificationDescriptor(this.ControlElement, this.notificationTitle);
        }
    }
    /// <summary>
    /// Used to configure a verification descriptor used to verify the notification width is 123 
    /// </summary>
    public class NotificationWidthQuicktask : RadControlQuickTask
    {
        private int widthValue;
        /// <summary>
        /// Gets the message to display in the quick task dialog.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return  string.Format("RadNotification  width is '{0}' pixels.", this.widthValue); 
            }
        }

        /// <summary>
        /// Initializes the quick task. 
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read below.
            base.Initialize(currentElement);

            // Grab the control value
            RadNotification ctrl = this.ControlElement.As<RadNotification>();
            this.widthValue = ctrl.Width;

            return true;
        }

        /// <summary>
        /// Create an instance of NotificationWidthDescriptor.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The width read from the control, shown in pixels, becomes the expected value of the
            // width descriptor.
            return new NotificationWidthDescriptor(this.ControlElement, this.widthValue);
        }
    }
}
