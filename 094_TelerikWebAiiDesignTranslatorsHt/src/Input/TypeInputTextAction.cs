using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.ProjectModel;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html.Design;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Descriptor class for RadInput text typing actions.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TypeInputTextAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class TypeInputTextAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// Typing step for RadInput or input-manager textboxes. It replays either as simulated
        /// keystrokes or as one client API value set.
        /// </summary>
        private string inputValue;
        private bool isInputManager;
        private bool clearBeforeTyping;
        private bool resetCursorOnFocus;
        /// <summary>
        /// Both timings default to 50, matching their DefaultValue attributes. Change both together
        /// or the property grid treats 50 as non-default.
        /// </summary>
        private int keyPressTime = 50;
        private int keyHoldTime = 50;
        private bool useClientApi = false;
        private bool blurAfterTyping = false;

        #region Constructors
        /// <summary>
        /// Creates the class will input text.
        /// </summary>
        /// <param name="input">The RadInput element to apply on.</param>
        /// <param name="value">The input value.</param>
        /// <param name="isInputManager">Wheter the textbox is extended by RadInputManager.</param>
        public TypeInputTextAction(Element input, string value, bool isInputManager)
            : base(input)
        {
            // This constructor takes no masked flag, so ResetCursorOnFocus stays false.
            inputValue = value;
            this.isInputManager = isInputManager;

            // Input-manager textboxes are registered as RadInputManagerTextBox, all others as
            // RadInput.
            if (IsInputManager)
            {
                this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputManagerTextBox));
            }
            else
            {
                this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
            }
        }

        /// <summary>
        /// Creates the class will input text.
        /// </summary>
        /// <param name="input">The RadInput element to apply on.</param>
        /// <param name="value">The input value.</param>
        /// <param name="isInputManager">Wheter the textbox is extended by RadInputManager.</param>
        /// <param name="isMaskedTextBox">Wheter the target input is RadMaskedTextBox.</param>
        public TypeInputTextAction(Element input, string value, bool isInputManager,
            bool isMaskedTextBox)
            : base(input)
        {
            inputValue = value;
            this.isInputManager = isInputManager;

            // Masked text boxes are recorded with the cursor reset to the start before typing.
            if (isMaskedTextBox)
            {
                resetCursorOnFocus = true;
            }

            // This constructor always registers RadInput, whatever isInputManager is.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public TypeInputTextAction()
            : base()
        {
            if (IsInputManager)
            {
                this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputManagerTextBox));
            }
            else
            {
                this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
            }
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets or sets input value.
        /// </summary>
        [Description("Get or set the value of the input.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        public string InputValue
        {
            get
            {
                return inputValue;
            }
            set
            {
                inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Gets or sets whether the action is taken on a RadInput control extended by RadInputManager.
        /// </summary>
        [Browsable(false)]
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("Whether the texbox is extended by RadInputManager.")]
        [DataMember]
        public bool IsInputManager
        {
            get
            {
                return isInputManager;
            }
            set
            {
                isInputManager = value;
                OnPropertyChanged("IsInputManager");
            }
        }

        /// <summary>
        /// Gets or sets whether to clear the value before typing.
        /// </summary>
        [PrimaryProperty]
        [Description("When set, will clear the value before typing in the input.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public bool ClearBeforeTyping
        {
            get
            {
                return clearBeforeTyping;
            }
            set
            {
                clearBeforeTyping = value;
                OnPropertyChanged("ClearBeforeTyping");
            }
        }

        /// <summary>
        /// Gets or sets whether to set the cursor position in the beginning before typing.
        /// </summary>
        [PrimaryProperty]
        [Description("When set, will set the cursor position in the beginning before typing in the input.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public bool ResetCursorOnFocus
        {
            get
            {
                return resetCursorOnFocus;
            }
            set
            {
                resetCursorOnFocus = value;
                OnPropertyChanged("ResetCursorOnFocus");
            }
        }

        /// <summary>
        /// Gets or sets the key press time.
        /// </summary>
        [PrimaryProperty]
        [DefaultValue(50)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines the key press time for each key stroke.")]
        [Category("Behavior")]
        [DataMember]
        public int KeyPressTime
        {
            get
            {
                return keyPressTime;
            }
            set
            {
                keyPressTime = value;
                OnPropertyChanged("KeyPressTime");
            }
        }

        /// <summary>
        /// Gets or sets the hold time.
        /// </summary>
        [PrimaryProperty]
        [DefaultValue(50)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines the key hold time for each key stroke.")]
        [Category("Behavior")]
        [DataMember]
        public int KeyHoldTime
        {
            get
            {
                return keyHoldTime;
            }
            set
            {
                keyHoldTime = value;
                OnPropertyChanged("KeyHoldTime");
            }
        }

        /// <summary>
        /// Gets or sets use client-api to set the value directly.
        /// </summary>
        [PrimaryProperty]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Enables the use of the client-side set_value() method instead of simulating typing.")]
        [Category("Behavior")]
        [DataMember]
        public bool UseClientApi
        {
            get
            {
                return useClientApi;
            }
            set
            {
                useClientApi = value;
                OnPropertyChanged("UseClientApi");
            }
        }

        /// <summary>
        /// Gets or sets whether to blur after type.
        /// </summary>
        [PrimaryProperty]
        [Description("When set, will blur the input after typing.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public bool BlurAfterTyping
        {
            get
            {
                return blurAfterTyping;
            }
            set
            {
                blurAfterTyping = value;
                OnPropertyChanged("BlurAfterTyping");
            }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("value '{0}' entered.", InputValue);
            }
        }

        /// <summary>
        /// This is the code that actually execute the behavior of this action
        /// </summary>
        /// <param name="browser">The Browser object</param>
        public override void Execute(Browser browser)
        {
            RadInput input = ControlElement.As<RadInput>();

            // The client API path sets the value in one assignment. Clearing, key timings, cursor
            // reset and blur do not apply.
            if (UseClientApi)
            {
                input.InputValue = BindData<string>("InputValue");
            }
            else
            {
                if (ClearBeforeTyping)
                {
                    // Clearing first makes the typed text replace the old value instead of being
                    // added to it.
                    input.Clear();
                }

                // InputValue must be bound before calling typetext.                
                input.TypeText(BindData<string>("InputValue"), KeyPressTime, KeyHoldTime, 
                    ResetCursorOnFocus, blurAfterTyping);
            }
        }

        /// <summary>
        /// Gets the code needed to execute the this action. This method is called by the generic translation engine.
        /// You can override this method if you want to customize the way the code is being generated. For example,
        /// you can genereate multiple statements.
        /// </summary>
        public override void ToCode()
        {
            // Base code is emitted first, then the control-specific statements.
            base.ToCode();
            if (UseClientApi)
            {
                // Like Execute, this path emits only a value set and ignores ClearBeforeTyping and
                // the typing options.
                SetProperty(ControlName, typeof(RadInput), BindDataCode("InputValue"));
            }
            else if (!IsInputManager)
            {
                if (ClearBeforeTyping)
                {
                    InvokeMethod(ControlName, typeof(RadInput), true, "Clear");
                }

                // InputValue IS bound before calling typetext.                
                InvokeMethod(ControlName, typeof(RadInput), true, "TypeText",
                BindDataCode("InputValue"),
                KeyPressTime,
                KeyHoldTime,
                ResetCursorOnFocus,
                blurAfterTyping);
            }
            else
            {
                if (ClearBeforeTyping)
                {
                    InvokeMethod(ControlName, typeof(RadInputManagerTextBox), true, "Clear");
                }

                // InputValue IS bound before calling typetext.
                InvokeMethod(ControlName, typeof(RadInputManagerTextBox), true, "TypeText",
                                BindDataCode("InputValue"),
                                KeyPressTime,
                                KeyHoldTime,
                                ResetCursorOnFocus,
                                blurAfterTyping);
            }
        }

        /// <summary>
        /// Called when a new descriptor is recorded. Typing repeated on the same element is merged
        /// into the last step instead of adding a step.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor,
                out bool stopTranslation)
        {
            var selectedStep = steps.Count > 0 ? steps[steps.Count - 1] : null;

            // With no step yet there is nothing to merge into, and translation proceeds
            // normally.
            if (selectedStep != null)
            {
                var lastAction = selectedStep.AutoStep;
                // Merging happens only when the last step matches the new descriptor,
                // including its element.
                if (AutomationDescriptor.AreSameIncludingElements(lastAction, currentDescriptor))
                {
                    //intercept the translation request (ignore new descriptor), increase the last implemeneted 
                    //action type step nd return it to the user
                    var action = lastAction as TypeInputTextAction;
                    // The existing step takes the text consolidated from both values. The new
                    // descriptor is dropped.
                    action.InputValue = AutomationDescriptor.ConsolidateText(action.InputValue, ((TypeInputTextAction)currentDescriptor).InputValue);
                    // True tells the caller not to add the new descriptor as a separate step.
                    stopTranslation = true;
                    return;
                }
            }            

            //ok, do nothing, proceed with the normal translation
            stopTranslation = false;
        }

        #endregion //Methods
    }
}
