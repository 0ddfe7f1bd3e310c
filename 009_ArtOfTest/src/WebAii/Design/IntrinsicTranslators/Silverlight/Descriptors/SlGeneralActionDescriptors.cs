using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xaml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
#if !STRICTLY_VS2010
#endif
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class GenericSetTextActionDescriptor : XamlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        #region Member Data

        private String _typedText;
        private int _betweenKeypresses = 10;
        private int _keyHold = 100;

        #endregion
        public GenericSetTextActionDescriptor(FrameworkElement target, String typedText)
            : base("target", target)
        {
            _typedText = typedText;
        }

        #region Properties

        #region Action Properties


        /// <summary>
        /// Gets or sets the Typed Text of the Type action
        /// </summary>
        [DataDriven]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Typed Text")]
        [System.ComponentModel.Description("Text that will be played back when SimulateRealTyping is true")]
        [DataMember(Name = "TypedText")]
        [PrimaryProperty]
        public String TypedText
        {
            get { return _typedText; }
            set
            {
                if (_typedText != value)
                {
                    _typedText = value;
                    OnPropertyChanged("TypedText");
                }
            }
        }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.Description("The pause between keypresses to use when SimulateRealUser is set. (msec)")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(10)]
        public int TimeBetweenKeypresses
        {
            get { return _betweenKeypresses; }
            set
            {
                _betweenKeypresses = value;
                OnPropertyChanged("TimeBetweenKeypresses");
            }
        }

        [DataMember(
            Name = "KeyHoldTime",
            IsRequired = false)]
        [System.ComponentModel.Description("The length of time to hold each key down for when SimulateRealUser is set. (msec)")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(100)]
        public int KeyHoldTime
        {
            get { return _keyHold; }
            set
            {
                if (_keyHold != value)
                {
                    _keyHold = value;
                    OnPropertyChanged("KeyHoldTime");
                }
            }
        }

        #endregion
        #endregion

        #region Methods
        #region Overrides


        public override String PrimaryTargetKey
        {
            get { return "target"; }
        }

        [System.ComponentModel.Browsable(false)]
        public override Boolean SimulateRealUser
        {
            get { return true; }
            // we ignore the property of the base control as we always set SimulateRealUser to True at design time
            set { }
        }

        /// <summary>
        /// Gets a friendly descriptive text that describes the action
        /// </summary>
        public override String FriendlyDescription
        {
            get { return string.Format("Type '{0}' into {1}", _typedText, ElementDescriptors["target"].FindExpressionInfo.FriendlyName); }
        }

        public override void Execute(IApplication autoHost)
        {
            var target = (ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement)Targets["target"];
            string typeText = this.BindData<String>("TypedText");

            target.SetFocus();
            target.User.TypeText(typeText, TimeBetweenKeypresses, KeyHoldTime, false, true);
        }


        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression targetRef = CreateElementReference("target");
            InvokeMethod(targetRef,true, "SetFocus", GetProjectLanguage());

            InvokeMethod(
                targetRef,
                true,
                "User.TypeText",
                GetProjectLanguage(),
                BindDataCode("TypedText"),
                TimeBetweenKeypresses,
                KeyHoldTime,
                false);
        }

        #endregion
        #endregion

        #region IInterceptTranslation Members

       public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;
            GenericSetTextActionDescriptor existingTypeAction
                = existingDescriptor as GenericSetTextActionDescriptor;

            if ((existingTypeAction != null)
                && AutomationDescriptor.AreSameIncludingElements(existingDescriptor, this))
            {
                // this is same typed action as another one;  we should combine the
                // into a single type action.
                existingTypeAction.TypedText
                    = AutomationDescriptor.ConsolidateText(
                        existingTypeAction.TypedText,
                        this.TypedText);
                stopTranslation = true;
            }
        }

        #endregion
    }


    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class RichTextAreaSetTextDescriptor : XamlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        #region Member Data

        private String _typedText;
        private int _betweenKeypresses = 10;
        private int _keyHold = 100;


        #endregion

        #region CTOR
        public RichTextAreaSetTextDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextAreaSetTextDescriptor"/> class.
        /// </summary>
        public RichTextAreaSetTextDescriptor(FrameworkElement target, string typedText, string fullContent)
            : base(target)
        {
            _typedText = typedText;
        }
        #endregion

        #region Serialization Callbacks
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            _betweenKeypresses = -1;
            _keyHold = -1;
        }
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            if (_betweenKeypresses == -1)
            {
                _betweenKeypresses = 10;
            }
            if (_keyHold == -1)
            {
                _keyHold = 100;
            }
        }
        #endregion

        #region Properties

        #region Action Properties


        /// <summary>
        /// Gets or sets the Typed Text of the Type action
        /// </summary>
        [DataDriven]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Typed Text")]
        [System.ComponentModel.Description("Text to type into the text area")]
        [DataMember(Name="TypedText")]
        public String TypedText
        {
            get { return _typedText; }
            set
            {
                if (_typedText != value)
                {
                    _typedText = value;
                    OnPropertyChanged("TypedText");
                }
            }
        }

        [DataMember(IsRequired = false)]
        [System.ComponentModel.Description("The pause between keypresses (msec)")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(10)]
        public int TimeBetweenKeypresses
        {
            get { return _betweenKeypresses; }
            set
            {
                _betweenKeypresses = value;
                OnPropertyChanged("TimeBetweenKeypresses");
            }
        }

        [DataMember(
            Name="KeyHoldTime",
            IsRequired = false)]
        [System.ComponentModel.Description("The length of time to hold each key down for (msec)")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(100)]
        public int KeyHoldTime
        {
            get { return _keyHold; }
            set
            {
                if (_keyHold != value)
                {
                    _keyHold = value;
                    OnPropertyChanged("KeyHoldTime");
                }
            }
        }

        #endregion
        #endregion

        #region Methods
        #region Overrides


        /// <summary>
        /// Gets a friendly descriptive text that describes the action
        /// </summary>
        public override String FriendlyDescription
        {
            get { return string.Format("Type '{0}' into {1}", _typedText, PrimaryTarget.FindExpressionInfo.FriendlyName); }
        }

        public override void Execute(IApplication hostApp)
        {
            FrameworkElement target = (FrameworkElement)Targets[PrimaryTargetKey];
            string typeText = this.BindData<String>("TypedText");

            target.User.TypeText(typeText, TimeBetweenKeypresses, KeyHoldTime, true, true);
        }


        public override void ToCode()
        {
            CodeExpression targetRef = CreateElementReference(PrimaryTargetKey);
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression typedTextArgument;
            if (IsDataBound("TypedText"))
            {
                typedTextArgument = ((DataBound)BindDataCode("TypedText")).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                typedTextArgument = new CodePrimitiveExpression(_typedText);
            }

            TestMethod.Statements.Add(
              new CodeMethodInvokeExpression(
                  new CodePropertyReferenceExpression(targetRef, "User"),
                  "TypeText",
                  typedTextArgument,
                  new CodePrimitiveExpression(TimeBetweenKeypresses),
                  new CodePrimitiveExpression(KeyHoldTime),
                  new CodePrimitiveExpression(true)));
        }

        #endregion
        #endregion

        #region IInterceptTranslation Members

        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;
            RichTextAreaSetTextDescriptor existingTypeAction
                = existingDescriptor as RichTextAreaSetTextDescriptor;

            if ((existingTypeAction != null)
                && AutomationDescriptor.AreSameIncludingElements(existingDescriptor, this))
            {
                // this is same typed action as another one;  we should combine the
                // into a single type action.
                existingTypeAction.TypedText
                    = AutomationDescriptor.ConsolidateText(
                        existingTypeAction.TypedText,
                        this.TypedText);
                stopTranslation = true;
            }
        }
        #endregion
    }
}
