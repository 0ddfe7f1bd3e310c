/*
 * Records and replays entering text into a Silverlight text box in one of two modes chosen by
 * SimulateRealUser. In the simulated mode it types TypedText key by key with the given pause and
 * hold times; otherwise it sets RecordedTextContent directly. Execute picks the string for the
 * current mode and passes it to SetText with the timing and key-event options, and ToCode emits
 * the same six-argument SetText call. SetReadOnlyProperties keeps the properties of the inactive
 * mode read-only in the designer. Consecutive text steps on the same element merge through
 * InterceptTranslation, which keeps the latest full content and consolidates the typed text.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class TextBoxSetTextActionDescriptor : 
        ArtOfTest.WebAii.Design.Extensibility.XamlActionDescriptor,
            ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// Keystrokes to play back when simulating a real user.
        /// </summary>
        private string _typedText;
        /// <summary>
        /// Full text box content, applied directly when not simulating.
        /// </summary>
        private string _textContent;
        private bool _fireKeyEvents = false;
        /// <summary>
        /// The defaults are 10 and 100 ms; OnDeserialized restores them when the serialized data
        /// leaves a value unset.
        /// </summary>
        private int _betweenKeypresses = 10;
        private int _keyHold = 100;
        /// <summary>
        /// Whether to clear the box before typing; read-only when not simulating.
        /// </summary>
        private bool _clearCurrentText = true;

        public TextBoxSetTextActionDescriptor() 
        {
            // Applies the read-only flags for the inherited SimulateRealUser value at
            // construction.
            SetReadOnlyProperties(SimulateRealUser);
        }

        public TextBoxSetTextActionDescriptor(FrameworkElement target, string typedText, string fullContent)
            : base("target", target)
        {
            _typedText = typedText;
            _textContent = fullContent;

            SetReadOnlyProperties(SimulateRealUser);
        }

        // With the kt work, we added a little bit of a hack in which we set the values of these properties to
        // -1 if we don't want the defaults to be sent to the server.  Then on OnDeserialized, we set them back
        // to the way they're supposed to be -- this makes it so we don't break when they get to the server
        // side, and will be upgraded appropriately

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // The serializer runs no constructors or field initializers, so these would otherwise
            // stay 0. Setting -1 marks them as not supplied until OnDeserialized runs after the
            // members are read.
            _betweenKeypresses = -1;
            _keyHold = -1;
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            // Example: data with KeyHoldTime 250 but no TimeBetweenKeypresses leaves 250 and -1,
            // which become 250 and 10. A stored -1 is likewise treated as missing.
            if (_betweenKeypresses == -1)
            {
                _betweenKeypresses = 10;
            }

            if (_keyHold == -1)
            {
                _keyHold = 100;
            }
        }

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        [PrimaryProperty]
        public override bool SimulateRealUser
        {
            get
            {
                return base.SimulateRealUser;
            }
            set
            {
                // The read-only flags are updated before the base value changes, so they track the
                // mode in use.
                SetReadOnlyProperties(value);
                base.SimulateRealUser = value;
            }
        }

        

        [DataDriven]
        [Category("Behavior")]
        [DisplayName("Typed Text")]
        [Description("Text that will be played back when SimulateRealTyping is true")]
        [DataMember(Name = "TypedText")]
        [PrimaryProperty]
        public string TypedText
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

        [DataDriven]
        [Category("Behavior")]
        [DisplayName("Recorded Text Content")]
        [Description("Text to use when SimulateRealTyping is false")]
        [DataMember(Name="RecordedTextContent")]
        public string RecordedTextContent
        {
            get { return _textContent; }
            set
            {
                if (_textContent != value)
                {
                    _textContent = value; 
                    OnPropertyChanged("RecordedTextContent");
                }
            }
        }
    
        [DataMember(IsRequired = false)]
        [Description("The pause between keypresses to use when SimulateRealUser is set. (msec)")]
        [Category("Behavior")]
        [DefaultValue(10)]
        public int TimeBetweenKeypresses
        {
            get
            {
                return _betweenKeypresses;
            }
            set
            {
                // Unlike the other setters, this one raises OnPropertyChanged even when the value
                // is unchanged.
                _betweenKeypresses = value;
                OnPropertyChanged("TimeBetweenKeypresses");
            }
        }

        [DataMember(Name = "KeyHoldTime", IsRequired=false)]
        [Description("The length of time to hold each key down for when SimulateRealUser is set. (msec)")]
        [Category("Behavior")]
        [DefaultValue(100)]
        public int KeyHoldTime
        {
            get
            {
                return _keyHold;
            }
            set
            {
                if (_keyHold != value)
                {
                    _keyHold = value;
                    OnPropertyChanged("KeyHoldTime");
                }
            }
        }

        /// <summary>
        /// If this value is true, 'SetText' will activate the element, and fire KeyDown/KeyUp
        /// events for each character it presses.
        /// This is much slower so it causes the operation to take longer, and this might
        /// upset some elements.
        /// You should only set this to true if you need this level of fidelity (KeyDown/KeyUp 
        /// need to be faked for 100% accuracy, since the Silverlight browser plugin intercept
        /// silverlight input at the native level.  FireKeyEvents will take care of it)
        /// </summary>
        [DataMember(Name = "FireKeyEvents", IsRequired = false)]
        [Description("Whether to fire KeyDown and KeyUp events during simulated typing. Not compatible with Unicode text input.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool FireKeyEvents
        {
            get
            {
                return _fireKeyEvents;
            }
            set
            {
                if (_fireKeyEvents != value)
                {
                    _fireKeyEvents = value;
                    OnPropertyChanged("FireKeyEvents");
                }
            }
        }

        [DataMember(Name = "ClearCurrentText", IsRequired = false)]
        [Description("Whether to clear text before simulated typing.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ClearCurrentText
        {
            get
            {
                return _clearCurrentText;
            }
            set
            {
                if (_clearCurrentText != value)
                {
                    _clearCurrentText = value;
                    OnPropertyChanged("ClearCurrentText");
                }
            }
        }


        public override string FriendlyDescription
        {
            get 
            {
                // The text shown follows the mode: typed text when simulating, recorded content
                // otherwise. The second format places the element as {1} ahead of the text {0}.
                if (SimulateRealUser)
                {
                return string.Format("Type '{0}' into {1}",
                    _typedText,
                    base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName);
                }
                else
                {
                    return string.Format("Set text contents of {1} to '{0}'",
                        _textContent,
                        base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName);
                }
            }
        }

        private void SetReadOnlyProperties(bool simulateRealUser)
        {
            // When simulating, RecordedTextContent is locked while TypedText and ClearCurrentText
            // stay editable; when not simulating, the reverse holds.
            DynamicReadOnlyProperties["RecordedTextContent"] = simulateRealUser;
            DynamicReadOnlyProperties["TypedText"] = !simulateRealUser;
            DynamicReadOnlyProperties["ClearCurrentText"] = !simulateRealUser;
        }

        public override void Execute(IApplication hostApp)
        {
            ITextBox text = ((IFrameworkElement)Targets["target"]).CastAs<ITextBox>();
            // BindData resolves the mode's text property, which may be data-driven; the timing and
            // key-event properties are passed as stored.
            string stringToUse = SimulateRealUser ? 
                BindData<string>("TypedText") : BindData<string>("RecordedTextContent");

            // The arguments are, in order: the mode flag, the text, the pause between keys, the
            // key hold time, key events and the clear flag. ToCode emits the same order.
            text.SetText(SimulateRealUser, stringToUse, TimeBetweenKeypresses, KeyHoldTime, FireKeyEvents, ClearCurrentText);
        }

        public override void ToCode()
        {
            CodeMethodReferenceExpression textboxMethod =
                new CodeMethodReferenceExpression(CreateElementReference("target"),
                "SetText");

            //determine string
            CodeExpression stringToUse = null;
            // The mode chooses which property supplies the text. Within it, a bound property emits
            // the binding's data statement and an unbound one emits its stored string as a
            // literal.
            if (SimulateRealUser)
            {
                if (IsDataBound("TypedText"))
                {
                    //use bound data for this value
                    stringToUse = ((DataBound)BindDataCode("TypedText"))
                        .GetDataStatement(CodeGenMode, this.GetProjectLanguage());
                }
                else
                {
                    //use value from _typedText
                    stringToUse = new CodePrimitiveExpression(_typedText);
                }
            }
            else
            {
                if (IsDataBound("RecordedTextContent"))
                {
                    //use bound data for this value
                    stringToUse = ((DataBound)BindDataCode("RecordedTextContent"))
                        .GetDataStatement(CodeGenMode, this.GetProjectLanguage());
                }
                else
                {
                    //use value from _textContent
                    stringToUse = new CodePrimitiveExpression(_textContent);
                }
            }

            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // Only the text can come from a data binding; the mode, timings and flags are written
            // as literals from the current property values, e.g. SetText(true, "abc", 10, 100,
            // false, true).
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(textboxMethod,
                new CodePrimitiveExpression(SimulateRealUser),
                stringToUse,
                new CodePrimitiveExpression(TimeBetweenKeypresses),
                new CodePrimitiveExpression(KeyHoldTime),
                new CodePrimitiveExpression(FireKeyEvents),
                new CodePrimitiveExpression(ClearCurrentText)));
        }


        #region IInterceptTranslation Members

        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;

            TextBoxSetTextActionDescriptor typedDesc =
                existingDescriptor as TextBoxSetTextActionDescriptor;

            // When the existing step is a text step on the same element, it absorbs this one, and
            // stopTranslation is set so translation of the new step ends there.
            if (typedDesc != null &&
                AreSameIncludingElements(existingDescriptor, this))
            {
                // The content is replaced by the newest snapshot, while the typed text goes
                // through ConsolidateText with the earlier text first and the new text second.
                typedDesc.RecordedTextContent = this.RecordedTextContent;
                typedDesc.TypedText = ConsolidateText(typedDesc.TypedText, TypedText);
                stopTranslation = true;
            }
        }

        #endregion
    }
}
