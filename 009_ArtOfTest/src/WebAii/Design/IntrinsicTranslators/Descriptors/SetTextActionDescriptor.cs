using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Designer step that enters text into an input element, either by setting the value at once or
    /// by simulated keystrokes. Password and encrypted text are masked in the property grid.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = DesignerInfo.NAMESPACE)]
    [SupportsImageCapture(true)]
    internal class SetTextActionDescriptor : HtmlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        #region Data Members

        private bool _typeText = false;

        /// <summary>
        /// Default pause between keystrokes when simulated typing is on.
        /// </summary>
        private int _typeDelay = 50; // milliseconds

        /// <summary>
        /// Default key hold time. The deserialization hooks use -1 as a marker for a missing value.
        /// </summary>
        private int _keyHold = 100; // milliseconds

        private bool _supportUnicode = true;

        private bool       _isPassword = false;
        private string     _text = string.Empty;
        private TextTypingInfo _typingInfo;
        private bool       _encrypt;

        /// <summary>
        /// Set only by the constructor, and only for file-upload inputs. SetReadOnlyProperties uses
        /// it to decide whether Encrypt can be edited.
        /// </summary>
        [DataMember(Order = 0)]
        private bool _canEncrypt;

        /// <summary>
        /// Once Encrypt is on, this holds the encrypted text, and _text is emptied.
        /// </summary>
        [DataMember(Order = 1)]
        private byte[] _cipher;

        private ScrollToVisibleType _scrollToVisibleType;

        #endregion // Data Members

        #region Constructors

        /// <summary>
        /// Default constructor used by deserialization
        /// </summary>
        public SetTextActionDescriptor() 
        { }

        /// <summary>
        /// Constructs a new Text translation object based 
        /// on the given Input element and text as arguments
        /// </summary>
        /// <param name="target"></param>
        /// <param name="text"></param>
        public SetTextActionDescriptor(Element target, string text)
            : base(KEYACTIONTARGET , target)
        {
            _text = text;
            // Encrypt stays read-only for every input type except file upload.
            _canEncrypt = target.InputElementType == InputElementType.File;
            SetReadOnlyProperties();
        }

        #endregion // Constructors

        #region Serialization Methods

        /// <summary>
        /// Data contract deserialization skips field initializers. Setting -1 here lets
        /// OnDeserialized tell an absent KeyHoldTime apart from a stored one.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            _keyHold = -1;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            // The stream had no KeyHoldTime member, so the sentinel survived. Restore the normal
            // default.
            if (_keyHold == -1)
            {
                _keyHold = 100; // Set to intended default value;
            }
            // Read-only flags are not serialized, so they are rebuilt from the restored fields.
            SetReadOnlyProperties();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Executes the current action.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            // Tells Actions the value is a password for the duration of this call. The finally
            // block always resets it to false.
            if (_isPassword)
            {
                browser.Actions.IsPassword = true;
            }
            // _isPassword is cleared for the call so that the Text getter and BindData("Text")
            // return the real text, not the "*****" mask.
            bool isPass = _isPassword;
            // The finally block restores the saved flag even if typing throws.
            _isPassword = false;

            try
            {
                // if the text is encrypted always decrypt it first
                // cause the actual text is hidden under the ****
                string text = (_encrypt) ? Encryptor.Decrypt(_cipher): BindData<string>("Text");
                
                ArtOfTest.WebAii.ObjectModel.Element element = (ArtOfTest.WebAii.ObjectModel.Element)Targets[KEYACTIONTARGET];
                // Simulated typing order: clear the field, scroll it into view, focus the window,
                // focus the control, click it, then type. Keystrokes go to whatever has desktop
                // focus, so the focus and click steps must come before typing.
                if (_typeText)
                {
                    // Clear the text in the textbox first...
                    browser.Actions.SetText(element, "");
                    HtmlControl htmlControl = element.As<HtmlControl>();
                    htmlControl.ScrollToVisible(this.ScrollToVisibleType);
                    // Make sure parent window is focused.
                    browser.Window.SetFocus();
                    // Now focus ...
                    htmlControl.Focus();
                    // Click to make the control the actual active one
                    htmlControl.MouseClick();
                    // Type here.
                    browser.Manager.Desktop.KeyBoard.TypeText(text, _typeDelay, _keyHold, _supportUnicode);
                }
                else
                {
                    browser.Actions.SetText(element, text);
                }

            }
            finally
            {
                _isPassword = isPass;
                browser.Actions.IsPassword = false;
            }
        }

        /// <summary>
        /// Generates the same steps as Execute. The password mask is lifted so the generated code
        /// binds the real text.
        /// </summary>
        public override void ToCode()
        {
            // The step description is added before the password flag is cleared, so a password
            // step's comment shows the mask.
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            bool isPass = _isPassword;
            _isPassword = false;

            CodeExpression varRef = CreateElementReference(KEYACTIONTARGET);

            if (_typeText)
            {
                // Clear the text in the textbox first...
                InvokeMethod("Actions", "SetText", GetProjectLanguage(), new object[] { varRef, string.Empty });
                InvokeMethod(varRef, true, "ScrollToVisible", GetProjectLanguage(), ScrollToVisibleType);
                // Make sure parent window is focused.
                InvokeMethod("ActiveBrowser.Window", "SetFocus", GetProjectLanguage(), new object[] { });
                // Now focus ...
                InvokeMethod(varRef, true, "Focus", GetProjectLanguage(), new object[] { });
                // Click to make the control the actual active one
                InvokeMethod(varRef, true, "MouseClick", GetProjectLanguage(), new object[] { });
                // Type here.
                InvokeMethod("Manager.Desktop.KeyBoard", "TypeText", GetProjectLanguage(), new object[] { BindDataCode("Text"), _typeDelay, _keyHold, _supportUnicode });
            }
            else
            {
                // Elements inside a frame need SetText issued through the frame's OwnerBrowser,
                // not the top-level Actions.
                var d = _elementDescriptors[KEYACTIONTARGET];
                if(d.Frame != null)
                {
                    // set-text needs to be executed in the frame. so adding OwnerBrowser to that ref
                    CodeExpression frameRef = GetParentsReference(d);
                    InvokeMethod(frameRef, true, "OwnerBrowser.Actions.SetText", GetProjectLanguage(), new object[] { varRef, BindDataCode("Text") });
                }
                else
                {
                    InvokeMethod("Actions", "SetText", GetProjectLanguage(), new object[] { varRef, BindDataCode("Text") });
                }
                
            }

            // No try/finally here: if code generation throws, _isPassword stays false.
            _isPassword = isPass;
        }

        #endregion // Methods

        #region Properties

        public override string PrimaryTargetKey
        {
            get { return KEYACTIONTARGET; }
        }

        /// <summary>
        /// The text that will be entered in the input control
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [Description("Text entered into the Input Control.")]
        public string Text
        {
            get 
            { 
                // Masked text is shown while the password flag is set, so FriendlyDescription and
                // the grid never reveal it.
                if(_isPassword)
                    return "*****";
                return _text;
            }
            
            set 
            { 
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// The serializable form. So we serialize unecrypted and non-masked value of _text field
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public string RawText
        {
            // Serializes the unmasked text regardless of IsPassword. After Encrypt this is empty
            // and the text lives in _cipher.
            get { return _text; }
            set { Text = value; }
        }

        /// <summary>
        /// Whether to type the text with an algorithm to
        /// simulate real typing within the input control.
        /// </summary>
        [Category("Behavior")]
        [Description("When set, will simulate real text typing one character at a time with a speed set by TypingSpeed.")]
        [DataMember]
        [DefaultValue(false)]
        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        public bool SimulateRealTyping
        {
            get { return _typeText; }
            set 
            { 
                _typeText = value;
                SetReadOnlyProperties();
                OnPropertyChanged("SimulateRealTyping");
            }
        }

        /// <summary>
        /// How fast to type when SimulateRealTyping is set... in msec
        /// </summary>
        [Category("Behavior")]
        [Description("The pause between keypresses to use when SimulateRealTyping is set. (msec)")]
        [DataMember(Name  = "TypingSpeed")]
        [DisplayName("Typing Delay")]
        [DefaultValue(50)]
        public int TypingDelay
        {
            get { return _typeDelay; }
            set
            {
                _typeDelay = value;
                OnPropertyChanged("TypingDelay");
            }
        }

        /// <summary>
        /// How fast to type when SimulateRealTyping is set... in msec
        /// </summary>
        [Category("Behavior")]
        [Description("The length of time to hold each key down for when SimulateRealTyping is set. (msec)")]
        [DefaultValue(100)]
        [DataMember(Name="KeyHoldTime",IsRequired=false)]
        public int KeyHoldTime
        {
            get { return _keyHold; }
            set 
            {
                // Raises a change notification only when the value actually changes.
                if (_keyHold != value)
                {
                    _keyHold = value;
                    OnPropertyChanged("KeyHoldTime");
                }
            }
        }


        /// <summary>
        /// Whether the text is an actual password
        /// If true, the text will never be shown. using masks like ******
        /// </summary>
        [Category("Behavior")]
        [Description("Whether the text field is a password or not")]
        [DataMember]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool IsPassword
        {
            get { return _isPassword; }
            set
            {
                _isPassword = value;
                OnPropertyChanged("IsPassword");
                SetReadOnlyProperties();
            }
        }

        /// <summary>
        /// Typing details captured during recording. InterceptTranslation reads it without a null
        /// check, so a recorded step must set it first.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public TextTypingInfo TypingInfo
        {
            get
            {
                return _typingInfo;
            }
            set
            {
                _typingInfo = value;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                return string.Format("Enter text '{1}' in '{0}'", ElementDescriptors[KEYACTIONTARGET].FindExpressionInfo.FriendlyName, Text);
            }
        }

        /// <summary>
        /// Whether the text shoud be encrypted or not
        /// Once true, it cannot be changed to false
        /// </summary>
        [Category("Behavior")]
        [Description("When set, will encrypt text typed into Input Control. Once set to true 'Encrypt' property cannot be changed to false, 'Text' property cannot be modified and current step cannot be converted to code.")]
        [DataMember]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool Encrypt
        {
            // One-way switch: setting false only stores the flag and leaves the cipher, text and
            // read-only state alone.
            get { return _encrypt; }
            set
            {
                _encrypt = value;
                if (_encrypt)
                {
                    // encrypt text
                    _cipher = Encryptor.Encrypt(_text);
                    // Plain text is dropped once encrypted, and the step becomes a password so the
                    // value is masked.
                    _text = string.Empty;
                    _isPassword = true;
                    if (_typingInfo != null)
                    {
                        // Text is masked at this point, so the typing info keeps "*****" instead
                        // of the real text.
                        _typingInfo = new TextTypingInfo(Text, Text, _typingInfo.CaretPosition, _typingInfo.IsTextArea);
                    }
                    SetReadOnlyProperties();
                }

                OnPropertyChanged("Encrypt");
            }
        }

        [Category("Behavior")]
        [Description("When Unicode support is enabled, KeyDown and KeyUp events are not fired by target controls. If KeyDown and KeyUp events are required, you must set UnicodeSupport to false.")]
        [DataMember(Name = "SupportUnicode")]
        [DefaultValue(true)]
        [DisplayName("Unicode Support")]
        public bool SupportUnicode
        {
            get { return _supportUnicode; }
            set
            {
                if (_supportUnicode != value)
                {
                    _supportUnicode = value;
                    OnPropertyChanged("SupportUnicode");
                }
            }
        }

        /// <summary>
        /// An encrypted password can be only executed, not converted to code.
        /// </summary>
        public override bool SupportsConvertToCode { get { return _encrypt == false; } }

        /// <summary>
        /// Scroll ny Up, Left, Right or Down
        /// This option only works if 'SimulateRealTyping' is 'true'
        /// </summary>
        [Category("Behavior")]
        [Description("When 'SimulateRealTyping' is set to 'True' you can specify the scroll direction in order to get the target element into view.")]
        [DataMember(IsRequired = false)]
        public ScrollToVisibleType ScrollToVisibleType {
            get { return _scrollToVisibleType; }
            set
            {
                _scrollToVisibleType = value;
                OnPropertyChanged("ScrollToVisibleType");
            }
        }

        #endregion // Properties

        # region IInterceptTransation methods
        
        /// <summary>
        /// See interface method declaration for documentation.
        /// </summary>
        /// <param name="existingDescriptor"></param>
        /// <param name="stopTranslation"></param>
        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;

            // When the previous recorded step set text on the same element, this keystroke is
            // merged into it and no new step is created.
            SetTextActionDescriptor st = existingDescriptor as SetTextActionDescriptor;

            if (st != null && AreSameIncludingElements(existingDescriptor, this))
            {
                // It's ok to "merge" for this type
                st.RawText = ConsolidateText(st.RawText, RawText, TypingInfo);
                stopTranslation = true;
            }
            else
            {
                // We can't merge ... so just set this instances typed text
                // to this current action.
                //
                if (TypingInfo.IsTextArea || string.IsNullOrEmpty(TypingInfo.ElementText))
                {
                    _text = TypingInfo.TypedText;
                }
                else
                {
                    _text = TypingInfo.ElementText;
                }

                // Strips DEL characters (0x7F) that may appear at either end of the captured text.
                _text = _text.Trim('\x7f');
                          
            }
        }

        #endregion // IInterceptTransation methods

        #region Private Methods

        /// <summary>
        /// Sets the readonly status from properties based on other evaluations
        /// </summary>
        private void SetReadOnlyProperties()
        {
            // Unicode support and typing delay can be edited only when simulated typing is on.
            DynamicReadOnlyProperties["SupportUnicode"] = !_typeText;
            DynamicReadOnlyProperties["TypingSpeed"] = !_typeText;
            DynamicReadOnlyProperties["Text"] = _isPassword;
            DynamicReadOnlyProperties["Encrypt"] = !_canEncrypt;

            // Encryption locks both Encrypt and IsPassword, overriding the _canEncrypt rule above.
            if (_encrypt)
            {
                // once encrypted the property cannot be changed
                DynamicReadOnlyProperties["Encrypt"] = true; 
                DynamicReadOnlyProperties["IsPassword"] = true; 
            }
        }

        #endregion // Methods

        #region Web extensibility methods
        
        public override void InspectWebSettings(UserSettings settings)
        {
            if (settings.SimulateRealTypingByDefault)
            {
                SimulateRealTyping = true;
            }
        }


        #endregion // Web extensibility methods
    }
}
