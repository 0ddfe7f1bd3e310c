using System;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Descriptor to send keyboard input to a UI Element
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(true)]
    internal class DesktopKeyboardActionDescriptor : HtmlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// Only decides whether the element's Focus call runs. The content window is focused and
        /// the element scrolled into view in every case.
        /// </summary>
        private bool _focus;
        private string _keyCombination;
        private KeyBoardActionType _actionType;

        // Hold for time
        private int _holdFor = 150;

        // Repeat times
        private int _repeatCount = 1;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DesktopKeyboardActionDescriptor() { }

        /// <summary>
        /// Initialize a new instance of <see cref="DesktopKeyboardActionDescriptor"/>
        /// </summary>
        public DesktopKeyboardActionDescriptor(Element target, bool focus
                    , string keyCombination, KeyBoardActionType commandType)
            : base("target", target)
        {
            _focus = focus;
            _actionType = commandType;
            _keyCombination = keyCombination;
            // Sets the HoldFor and RepeatCount read-only flags so they match the initial action
            // type.
            InitReadOnlyProperties();

        }

        /// <summary>
        /// Focus Action type
        /// </summary>
        [DataMember(Name = "focus")]
        [Description("Whether to place the target in focus first.")]
        [Category("Behavior")]
        [PrimaryPropertyAttribute]
        public bool Focus
        {
            get { return _focus; }
            set
            {
                _focus = value;
                OnPropertyChanged("Focus");
            }
        }
        /// <summary>
        /// Key combination
        /// </summary>
        [DataMember(Name = "KeyPress")]
        [Description("The key to send.")]
        [Category("Behavior")]
        [PrimaryPropertyAttribute]
        public string Key
        {
            get { return _keyCombination; }
            set
            {
                _keyCombination = value;
                OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// Holding for time
        /// </summary>
        [DataMember(Name = "HoldFor")]
        [Description("The time in msec. to hold the key for if (Action=KeyPress).")]
        [Category("Behavior")]
        [PrimaryPropertyAttribute]
        public int HoldFor
        {
            get { return _holdFor; }
            set
            {
                // A change is raised only when the value differs, so setting the same value again
                // does not mark the step as changed.
                if (_holdFor != value)
                {
                    _holdFor = value;
                    OnPropertyChanged("HoldFor");
                }
            }
        }

        /// <summary>
        /// Action type
        /// </summary>
        [DataMember(Name = "Action")]
        [Description("Keyboard action type. up/down or press)")]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [PrimaryPropertyAttribute]
        public KeyBoardActionType Action
        {
            get { return _actionType; }
            set
            {
                if (_actionType != value)
                {
                    _actionType = value;
                    OnPropertyChanged("Action");
                    // KeyDown and KeyUp ignore HoldFor and RepeatCount, so changing the action
                    // toggles whether the grid lets those fields be edited. RefreshProperties.All
                    // makes the grid redraw to show it.
                    InitReadOnlyProperties();
                }
            }
        }

        /// <summary>
        /// Repeat times
        /// </summary>
        [DataMember(Name = "RepeatCount")]
        [Description("The number of times to repeat the key press if (Action=KeyPress).")]
        [Category("Behavior")]
        [PrimaryPropertyAttribute]
        public int RepeatCount
        {
            get { return _repeatCount; }

            set
            {
                if (_repeatCount != value)
                {
                    _repeatCount = value;
                    OnPropertyChanged("RepeatCount");
                }
            }
        }

        private void InitReadOnlyProperties()
        {
            // Both KeyDown and KeyUp lock the press-only fields. Any other action type unlocks
            // them.
            if (_actionType == KeyBoardActionType.KeyDown || _actionType == KeyBoardActionType.KeyUp)
            {
                DynamicReadOnlyProperties["HoldFor"] = true;
                DynamicReadOnlyProperties["RepeatCount"] = true;
            }
            else
            {
                DynamicReadOnlyProperties["HoldFor"] = false;
                DynamicReadOnlyProperties["RepeatCount"] = false;
            }
        }

        /// <summary>
        /// The technology this action applies to.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Desktop; }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="browser">The Browser under test</param>
        public override void Execute(Browser browser)
        {
            Desktop desktop = browser.Manager.Desktop;

            Element target = (Element)Targets["target"];

            // The browser window gets OS focus first, because desktop keystrokes go to whichever
            // window is active.
            browser.ContentWindow.SetFocus();

            // Runs whether or not Focus is set, so the target is always scrolled into view before
            // keys are sent.
            browser.Actions.ScrollToVisible(target);

            if (_focus)
            {
                target.Focus();
            }

            // The key text is parsed on every run, so text that KeysFromString cannot parse fails
            // at execution time, not when the step is edited.
            Keys keys = KeyBoard.KeysFromString(_keyCombination);

            // HoldFor and RepeatCount are used only by KeyPress. KeyDown and KeyUp send a single
            // transition.
            switch (_actionType)
            {
                case KeyBoardActionType.KeyPress:
                    desktop.KeyBoard.KeyPress(keys, _holdFor, _repeatCount);
                    break;
                case KeyBoardActionType.KeyDown:
                    desktop.KeyBoard.KeyDown(keys);
                    break;
                case KeyBoardActionType.KeyUp:
                    desktop.KeyBoard.KeyUp(keys);
                    break;
            }

            // Waiting after the keys lets any page reaction finish before the next step starts.
            browser.WaitUntilReady();
        }

        /// <summary>
        /// Execute the action on IAutomationHost
        /// <param name="autoHost">The test component to execute the action on. This object implements the IAutomationHost interface which
        /// abstracts the automation object model. Default implementation of this object is <see cref="Browser"/> which implements support
        /// for WebAii object model.</param>
        /// </summary>
        public override void Execute(IAutomationHost autoHost)
        {
            // Assumes the host is a Browser. Any other host makes the cast throw
            // InvalidCastException.
            Execute((Browser)autoHost);
        }

        /// <summary>
        /// [Optional] Lists all the assemblies that generated code is dependent on. All dependent assemblies are
        /// by default loaded when the <see cref="AutomationDescriptor"/> is loaded. Only entries that do not already
        /// exist on the <see cref="AutomationProject"/> will be added. Only one entry per assembly reference is allow.
        /// Format: <i>AssemblyName.dll</i>
        /// </summary>
        public override string[] RequiredAssemblyReferences
        {
            get
            {
                // Generated code uses the Keys type from Windows Forms, so the test project needs
                // this assembly.
                return new string[] { "System.Windows.Forms.dll" };
            }
        }

        /// <summary>
        /// Outputs code for the action into <see cref="Action.TestMethod" />
        /// </summary>
        public override void ToCode()
        {
            CodeExpression target = CreateElementReference(PrimaryTargetKey);

            // The emitted calls mirror Execute's order: focus the window, scroll, optionally focus
            // the element, then send the keys and wait.
            InvokeMethod("ActiveBrowser.ContentWindow", "SetFocus");

            // Scroll target into view
            InvokeMethod(target, true, "ScrollToVisible", GetProjectLanguage());

            if (_focus)
            {
                InvokeMethod(target, true, "Focus");
            }

            // The key string is emitted as a literal and parsed when the generated test runs.
            CodeExpression keys = InvokeMethod("ArtOfTest.WebAii.Win32.KeyBoard", false, "KeysFromString", _keyCombination);

            switch (_actionType)
            {
                case KeyBoardActionType.KeyPress:
                    InvokeMethod("ActiveBrowser.Manager.Desktop.KeyBoard", "KeyPress", GetProjectLanguage(), keys, _holdFor, _repeatCount);
                    break;
                case KeyBoardActionType.KeyDown:
                    InvokeMethod("ActiveBrowser.Manager.Desktop.KeyBoard", "KeyDown", GetProjectLanguage(), keys);
                    break;
                case KeyBoardActionType.KeyUp:
                    InvokeMethod("ActiveBrowser.Manager.Desktop.KeyBoard", "KeyUp", GetProjectLanguage(), keys);
                    break;
            }

            InvokeMethod("ActiveBrowser", "WaitUntilReady", GetProjectLanguage());
        }

        /// <summary>
        /// Primary Target key used to reference primary target element on the Action.
        /// This determines the setting of Action.PrimaryTarget
        /// </summary>
        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        /// <summary>
        /// The friendly description of this action
        /// </summary>
        public override string FriendlyDescription
        {
            get 
            {
                // The repeat count is shown only for KeyPress, for example "Keyboard (KeyPress) -
                // Enter (3 times) on 'x'".
                return string.Format("Keyboard ({0}) - {1} {2} on '{3}'", _actionType.ToString(), _keyCombination
                    , _actionType == KeyBoardActionType.KeyPress ? string.Format("({0} times)", _repeatCount) : string.Empty
                    , ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName); 
            }
        }

        /// <summary>
        /// Participates in the visual translation process, by giving a
        /// descriptor the authority to drop the new instance and keep the
        /// existing instance in tact instead.
        /// </summary>
        /// <param name="existingDescriptor">The existing descriptor that the
        /// current new descriptor is in the process of translating creation
        /// of.</param>
        /// <param name="stopTranslation">True if the entire translation process should stop, false
        /// to continue.</param>
        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            // By default the new descriptor is kept and translation goes on.
            stopTranslation = false;
            DesktopKeyboardActionDescriptor desc = existingDescriptor as DesktopKeyboardActionDescriptor;

            // Condense the multiple key presses in one that happens x number of times
            if (desc != null && AreSameIncludingElements(existingDescriptor, this))
            {
                // Key text is compared ignoring case, so "enter" and "Enter" count as the same
                // press.
                if (desc.Key.Equals(_keyCombination, StringComparison.OrdinalIgnoreCase))
                {
                    // The press is merged into the existing step by raising its count, and the new
                    // descriptor is dropped by stopping translation.
                    desc.RepeatCount++;
                    stopTranslation = true;
                }
            }
        }
    }
}
