/*
 * Describes a recorded click on an HTML element and either performs it in a browser or writes
 * equivalent test code. Execute and ToCode each have three paths: a real mouse click with modifier
 * keys held on the desktop keyboard, a plain DOM click when no modifier is set, and a synthesized
 * click event carrying the modifier flags. SimulateRealClick selects the mouse path, and file
 * inputs on FireFox and Chrome go there too. When the click closes its browser, Execute hands
 * focus to the browser just before it in the manager's list. The element is always stored under
 * the key "target".
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Javascript;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Extensions;
using Keys = System.Windows.Forms.Keys;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(true)]
    class ClickActionDescriptor : HtmlActionDescriptor
    {
        bool _simulateRealClick;
        bool _shiftKey;
        bool _ctrlKey;
        bool _altKey;
        /// <summary>
        /// Where the element is placed when scrolled into view before a real mouse click; Execute
        /// and the generated mouse path pass it through as set.
        /// </summary>
        private ScrollToVisibleType _scrollToVisibleType;

        public ClickActionDescriptor() { }

        public ClickActionDescriptor(Element target)
            : base("target", target) { }

        /// <summary>
        /// Turns a Windows Forms key mask into the three flags by testing each modifier bit on its
        /// own. For example, Keys.Control | Keys.Shift sets the control and shift flags and leaves
        /// alt off; non-modifier key bits are ignored.
        /// </summary>
        public ClickActionDescriptor(Element target, Keys modifierKeys)
            : this(target)
        {
            if ((modifierKeys & Keys.Alt) != Keys.None)
                _altKey = true;

            if ((modifierKeys & Keys.Control) != Keys.None)
                _ctrlKey = true;

            if ((modifierKeys & Keys.Shift) != Keys.None)
                _shiftKey = true;
        }

        #region HtmlActionDescriptor Members

        /// <summary>
        /// Picks the mouse, plain or event path, then moves focus to the preceding browser if the
        /// click closed this one.
        /// </summary>
        public override void Execute(Browser browser)
        {
            var element = ((Element)Targets["target"]).As<HtmlControl>();

            // Taken before the click, while this browser is still in the manager's list; -1 means
            // no focus handoff happens.
            var currentBrowserIndex = -1;

            if (ClosesBrowser)
                currentBrowserIndex = browser.Manager.Browsers.IndexOf(browser);

            // File inputs on FireFox and Chrome always take the real-mouse path, even when
            // SimulateRealClick is off.
            if ((_simulateRealClick ||
                (element.TagName == "input" && element.Attributes.Any(attr => attr.Name == "type" && attr.Value == "file") && (browser.BrowserType == BrowserType.FireFox || browser.BrowserType == BrowserType.Chrome))))
            {
                // Focus and scrolling come before any key press and the mouse click, with
                // ScrollToVisibleType deciding where the element lands.
                browser.Window.SetFocus();
                element.ScrollToVisible(ScrollToVisibleType);
                // Keys go down in the order Alt, Control, Shift and are released in reverse after
                // the click, so every key pressed here is released again.
                if (AltKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Alt);

                if (ControlKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Control);

                if (ShiftKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Shift);
                
                element.MouseClick();

                if (ShiftKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Shift);

                if (ControlKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Control);

                if (AltKey)
                    element.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Alt);
            }
            else if (!AltKey && !ControlKey && !ShiftKey)
            {
                // With no modifier set, the element's own Click is used, with ClosesBrowser passed
                // through.
                element.Click(ClosesBrowser);
            }
            else
            {
                // With modifiers set and no real click, a synthetic click event carries the flags
                // OR-ed together; for example, Shift and Alt give ModifierKeys.Shift |
                // ModifierKeys.Alt.
                var eventOptions = new MouseEvent("click");
                if (ShiftKey)
                    eventOptions.ModifierKeys |= ModifierKeys.Shift;
                if (ControlKey)
                    eventOptions.ModifierKeys |= ModifierKeys.Control;
                if (AltKey)
                    eventOptions.ModifierKeys |= ModifierKeys.Alt;

                element.InvokeEvent(eventOptions, ClosesBrowser);
            }

            // Index 0 has no browser before it, so focus moves only when the closed browser was
            // not first. For example, clicking in the browser at index 2 activates the one at
            // index 1.
            if (ClosesBrowser && currentBrowserIndex > 0)
            {
                var currentBrowser = browser.Manager.Browsers[currentBrowserIndex - 1];
                currentBrowser.Window.SetFocus();
                browser.Manager.SetActiveBrowser(currentBrowser);
            }
        }

        #endregion HtmlActionDescriptor Members

        #region ToCode
        /// <summary>
        /// Writes test code that mirrors Execute: the description as a comment, then the mouse path
        /// when SimulateRealClick is on, otherwise a file-input branch or a plain or event click.
        /// Here the mouse path is chosen from the recorded setting alone, and the browser check for
        /// file inputs is left to the generated code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new System.CodeDom.CodeCommentStatement(CustomOrFriendlyDescription));
            if (_simulateRealClick)
            {
                CodeExpression targetExpression = CreateElementReference("target");
                // Builds ActiveBrowser.Manager.Desktop.KeyBoard once and reuses it for every
                // KeyDown and KeyUp line, which are emitted in the same order Execute presses and
                // releases the keys.
                var keyboardExpression = new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("ActiveBrowser"), "Manager"), "Desktop"), "KeyBoard");
                var keysType = new CodeTypeReferenceExpression(typeof(Keys));
                base.InvokeMethod("ActiveBrowser.Window", "SetFocus", GetProjectLanguage());
                base.InvokeMethod(targetExpression, true, "ScrollToVisible", GetProjectLanguage(), new object[] { ScrollToVisibleType });
                if (AltKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyDown", new CodeFieldReferenceExpression(keysType, "Alt")));

                if (ControlKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyDown", new CodeFieldReferenceExpression(keysType, "Control") ));

                if (ShiftKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyDown", new CodeFieldReferenceExpression(keysType, "Shift")));

                base.InvokeMethod(targetExpression, true, "MouseClick", GetProjectLanguage());

                if (ShiftKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyUp", new CodeFieldReferenceExpression(keysType, "Shift")));

                if (ControlKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyUp", new CodeFieldReferenceExpression(keysType, "Control")));

                if (AltKey)
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(keyboardExpression, "KeyUp", new CodeFieldReferenceExpression(keysType, "Alt")));
            }
            else
            {
                // The generated file-input branch takes the mouse path for FireFox and Chrome
                // at run time, as Execute does.
                if (ElementDescriptors["target"].HtmlControlType == typeof(HtmlInputFile))
                {
                    
                    CodeExpression targetExpression = CreateElementReference("target");
                    // FireFox or Chrome get focus, scroll and MouseClick in the generated
                    // condition; any other browser gets Click with ClosesBrowser as a literal.
                    // Modifier flags are not written into this branch.
                    var ifStatement = new CodeConditionStatement();
                    var browserVariable = new CodeVariableReferenceExpression("ActiveBrowser");
                    var compareExpression = new CodeBinaryOperatorExpression(
                        new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(browserVariable, "BrowserType"), CodeBinaryOperatorType.ValueEquality, new CodeSnippetExpression("BrowserType.FireFox")),
                        CodeBinaryOperatorType.BooleanOr,
                        new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(browserVariable, "BrowserType"), CodeBinaryOperatorType.ValueEquality, new CodeSnippetExpression("BrowserType.Chrome")));
                    ifStatement.Condition = compareExpression;
                    var setWindowStatement = new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(browserVariable, "Window"), "SetFocus");
                    ifStatement.TrueStatements.Add(setWindowStatement);

                    // Only two scroll values are written into the snippet: ElementTopAtWindowTop
                    // stays as it is, and any other value becomes ElementBottomAtWindowBottom.
                    var scrollTo = ScrollToVisibleType == ScrollToVisibleType.ElementTopAtWindowTop ? "ScrollToVisibleType.ElementTopAtWindowTop" : "ScrollToVisibleType.ElementBottomAtWindowBottom";

                    var scrollToStatement = new CodeMethodInvokeExpression(targetExpression, "ScrollToVisible", new CodeSnippetExpression(scrollTo));
                    ifStatement.TrueStatements.Add(scrollToStatement);
                    var clickStatement = new CodeMethodInvokeExpression(targetExpression, "MouseClick");
                    ifStatement.TrueStatements.Add(clickStatement);
                    var falseStatement = new CodeMethodInvokeExpression(targetExpression, "Click", new CodePrimitiveExpression(ClosesBrowser));
                    ifStatement.FalseStatements.Add(falseStatement);

                    TestMethod.Statements.Add(ifStatement);
                }
                else 
                {
                    // No modifier set: a single Click call on the target with ClosesBrowser as its
                    // argument.
                    if (!AltKey && !ControlKey && !ShiftKey)
                    {
                        base.InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "Click", GetProjectLanguage(), ClosesBrowser);
                    }
                    else
                    {
                        CodeExpression targetExpression = CreateElementReference("target");
                        CodeObjectCreateExpression objectCreate = new CodeObjectCreateExpression(typeof(MouseEvent), new CodePrimitiveExpression("click"));
                        string variableName = GetNumberedVariableName("evt");
                        TestMethod.Statements.Add(new CodeVariableDeclarationStatement(typeof(MouseEvent), variableName, objectCreate));

                        // Builds an OR chain in the order Alt, Control, Shift, starting from the
                        // first flag that is set; for example, Control and Shift give
                        // ModifierKeys.Control | ModifierKeys.Shift. This branch is reached only
                        // when at least one flag is set, so the expression is never left null.
                        CodeExpression modifiersExpression = null;
                        var modifierKeysType = new CodeTypeReferenceExpression(typeof (ModifierKeys));
                        if (AltKey)
                            modifiersExpression = new CodeFieldReferenceExpression(modifierKeysType, "Alt"); 
                        if (ControlKey)
                            if (modifiersExpression == null)
                                modifiersExpression = new CodeFieldReferenceExpression(modifierKeysType, "Control");
                            else
                                modifiersExpression = new CodeBinaryOperatorExpression(modifiersExpression, CodeBinaryOperatorType.BitwiseOr, new CodeFieldReferenceExpression(modifierKeysType, "Control"));
                        if (ShiftKey)
                            if (modifiersExpression == null)
                                modifiersExpression = new CodeFieldReferenceExpression(modifierKeysType, "Shift");
                            else
                                modifiersExpression = new CodeBinaryOperatorExpression(modifiersExpression, CodeBinaryOperatorType.BitwiseOr, new CodeFieldReferenceExpression(modifierKeysType, "Shift"));

                        // Assigns the combined flags to the event variable before it is passed to
                        // InvokeEvent.
                        TestMethod.Statements.Add(new CodeAssignStatement(
                                                                    new CodePropertyReferenceExpression(
                                                                        new CodeVariableReferenceExpression(variableName),
                                                                        "ModifierKeys"), modifiersExpression
                                                                    ));

                        // This will be the line we create '_dynamicElement.InvokeEvent(evt, false);'
                        CodeMethodInvokeExpression methodCall = new CodeMethodInvokeExpression(targetExpression,
                                                                                               "InvokeEvent",
                                                                                               new CodeVariableReferenceExpression(variableName),
                                                                                               new CodePrimitiveExpression(ClosesBrowser));

                        TestMethod.Statements.Add(methodCall);
                    }
                }

            }
        }
        #endregion ToCode

        #region AutomationDescriptor Members

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        #endregion AutomationDescriptor Members

        #region FriendlyDescription

        /// <summary>
        /// Modifier text comes in the order Shift, Control, Alt; for example, shift and alt give
        /// "Shift + Alt + Click 'Submit'". A descriptor with no target entry or no find expression
        /// reads "Click (target not specified yet)".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                string modifiers = string.Empty;
                if (ShiftKey)
                    modifiers += "Shift + ";

                if (ControlKey)
                    modifiers += "Control + ";

                if (AltKey)
                    modifiers += "Alt + ";

                string elementDesc;
                ElementDescriptor ed;
                if (ElementDescriptors.TryGetValue("target", out ed) && ed.FindExpressionInfo != null)
                {
                    elementDesc = "'{0}'".FormatWith(ed.FindExpressionInfo.FriendlyName);
                }
                else
                {
                    elementDesc = "(target not specified yet)";
                }

                return string.Format("{0}Click {1}", modifiers, elementDesc);
            }
        }

        #endregion FriendlyDescription
        /// <summary>
        /// True to perform the click action by simulating a real mouse click, false to perform the click on the 
        /// element directly.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("When set, the click is performed using the mouse rather than directly invoking a click on the DOM element.")]
        [PrimaryProperty()]
        [DataMember(Name="SimulateRealClick")]
        public bool SimulateRealClick
        {
            get { return _simulateRealClick; }
            set
            {
                // Unlike the modifier setters, this setter raises change notification even when
                // the value is unchanged.
                _simulateRealClick = value;
                OnPropertyChanged("SimulateRealClick");
            }
        }

        /// <summary>
        /// EmitDefaultValue false leaves a false flag out of serialized data, and IsRequired false
        /// lets it be absent on load, where it reads as false; the other two modifier flags use the
        /// same settings.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Whether to hold the shift key while clicking")]
        [DataMember(Name = "ShiftKey", IsRequired = false, EmitDefaultValue = false)]
        public bool ShiftKey
        {
            get { return _shiftKey; }
            set
            {
                if (_shiftKey != value)
                {
                    _shiftKey = value;
                    OnPropertyChanged("ShiftKey");
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Whether to hold the control key while clicking")]
        [DataMember(Name = "ControlKey", IsRequired = false, EmitDefaultValue = false)]
        public bool ControlKey
        {
            get { return _ctrlKey; }
            set
            {
                if (_ctrlKey != value)
                {
                    _ctrlKey = value;
                    OnPropertyChanged("ControlKey");
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Whether to hold the alt key while clicking")]
        [DataMember(Name = "AltKey", IsRequired = false, EmitDefaultValue = false)]
        public bool AltKey
        {
            get { return _altKey; }
            set
            {
                if (_altKey != value)
                {
                    _altKey = value;
                    OnPropertyChanged("AltKey");
                }
            }
        }

        [Category("Behavior")]
        [Description("When 'SimulateRealClick' is set to 'True' you can specify the scroll direction in order to get the target element into view.")]
        [DataMember(IsRequired = false)]
        public ScrollToVisibleType ScrollToVisibleType
        {
            get { return _scrollToVisibleType; }
            set
            {
                _scrollToVisibleType = value;
                OnPropertyChanged("ScrollToVisibleType");
            }
        }

        /// <summary>
        /// A user setting can turn real clicks on for this descriptor but never turns them off. The
        /// field is set directly, so no change notification is raised.
        /// </summary>
        public override void InspectWebSettings(UserSettings settings)
        {
            if (settings.SimulateRealClickByDefault)
                this._simulateRealClick = true;
        }
    }
}
