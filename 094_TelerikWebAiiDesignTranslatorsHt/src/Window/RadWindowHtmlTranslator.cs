/*
 * Turns recorded browser clicks and drag-drops on a RadWindow into replayable WindowAction steps.
 * It also declares which verification steps the recorder may offer for that control.
 * WindowTranslatorGroup supplies the icon and the type mapping, and registers one WindowTranslator
 * through LoadLocators. WindowTranslator finds the window's root div through Locators;
 * TranslateCommand then picks an action from the element type and CSS class of the element that
 * was actually clicked or dragged. WindowStateVerificationDescriptor checks one boolean window
 * state in two phases: ExtractData stores a flag read from the live control under "State", and
 * Verify later compares that flag with the Is/IsNot choice.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;

using Telerik.WebAii.Controls.Html;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Xml.Serialization;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    public class WindowTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Built by TypeMappings on first access and then returned as the same instance on later
        /// calls, so the single entry is added only once.
        /// </summary>
        private Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.Window;
            }
        }

        /// <summary>
        /// Holds one pair: the literal "Telerik.Web.UI.Translators.RadWindow.RadWindowHtmlControl"
        /// as key and the Telerik.WebAii.Controls.Html.RadWindow type name as value.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (this.mappings == null)
                {
                    this.mappings = new Dictionary<string, string>();
                    this.mappings.Add("Telerik.Web.UI.Translators.RadWindow.RadWindowHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadWindow");
                }
                return this.mappings;
            }
        }

        public override void LoadLocators()
        {
            this.Translators.Add(new WindowTranslator());
        }
    }

    public class WindowTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Filled on the first Locators call and reused afterwards; the array holds exactly one
        /// expression.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches by the class attribute, and the tagname condition limits the match
                    // to div elements.
                    HtmlFindExpression findExp1 =
                        new HtmlFindExpression(@"class=~RadWindow RadWindow_", "tagname=div");

                    findExpressions = new HtmlFindExpression[1] { findExp1 };

                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadWindow); }
        }

        /// <summary>
        /// Returns true only when it produced a WindowAction; in every other case it returns false
        /// with recordedDescriptor still null.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Assigned first because it is an out parameter and the false return paths must leave
            // it set.
            recordedDescriptor = null;

            RadWindow radWindowControl;

            // command.Element is the inner element the user acted on, while
            // translatorLocatorElement is the window root that becomes the target of every
            // recorded action.
            Element element = (Element)command.Element;
            ElementType elementType = element.ElementType;
            // Contains and Equals are called on this value directly, so it must be non-null
            // whenever a Click or DragDrop reaches those checks.
            string css = element.CssClassAttributeValue;

            // A Click that matches none of the button classes falls through to return false; it
            // never reaches the DragDrop branch because of the else-if.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Only the pin button is matched with Contains, so a class like "rwPinButton on"
                // still qualifies; the other buttons need the whole class to equal the name, e.g.
                // "rwCloseButton extra" records nothing.
                if (elementType == ElementType.Input && css.Contains("rwPinButton"))
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.TogglePin);
                    return true;
                }
                else if (elementType == ElementType.Input && css.Equals("rwReloadButton"))
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Reload);
                    return true;
                }
                else if (elementType == ElementType.Input && css.Equals("rwMaximizeButton"))
                {
                    // The recorded action depends on the window state read during translation: an
                    // already maximized window records Restore, otherwise Maximize, so the same
                    // button can yield opposite steps.
                    radWindowControl = translatorLocatorElement.As<RadWindow>();
                    if (radWindowControl.IsMaximized)
                    {
                        recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Restore);
                    }
                    else
                    {
                        recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Maximize);
                    }
                    return true;
                }
                else if (elementType == ElementType.Input && css.Equals("rwMinimizeButton"))
                {
                    // Same toggle as maximize: IsMinimized true records Restore, false records
                    // Minimize.
                    radWindowControl = translatorLocatorElement.As<RadWindow>();
                    if (radWindowControl.IsMinimized)
                    {
                        recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Restore);
                    }
                    else
                    {
                        recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Minimize);
                    }
                    return true;
                }
                else if (elementType == ElementType.Input && css.Equals("rwCloseButton"))
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement, WindowActionType.Close);
                    return true;
                }
            }
            else if (command.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                // Every drag-drop on the window records an action; the grabbed element only
                // decides between Resize and MoveTo, and the stored numbers are Width/Height or
                // Left/Top as read from the control at translation time.
                radWindowControl = translatorLocatorElement.As<RadWindow>();
                // Resize is chosen for the top resize div, corner cells whose class contains
                // "rwCorner rw", the footer center cell, or the status bar div;
                // IsStatusBarResizeDiv runs only if the cheaper checks before it fail, thanks to
                // short-circuit evaluation.
                if ((elementType == ElementType.Div && css.Equals("rwTopResize")) ||
                   //Resize via the bottom-left or bottom-right - statusBar
                   (elementType == ElementType.TableCell && (css.Contains("rwCorner rw") || css.Equals("rwFooterCenter"))) ||
                    IsStatusBarResizeDiv(element, translatorLocatorElement))
                {
                    recordedDescriptor = new WindowAction(translatorLocatorElement,
                        WindowActionType.Resize,
                        radWindowControl.Width,
                        radWindowControl.Height);
                }
                else
                {
                    // Any other dragged element is treated as a move and stores the window's
                    // current Left then Top.
                    recordedDescriptor = new WindowAction(translatorLocatorElement,
                       WindowActionType.MoveTo,
                       radWindowControl.Left,
                       radWindowControl.Top);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Names the six descriptor types offered for a RadWindow; a new array is built on each
        /// call.
        /// </summary>
        public Type[] GetVerifications()
        {
            List<Type> verificationTypes = new List<Type>();

            verificationTypes.Add(typeof(WindowStateVerificationDescriptor));
            verificationTypes.Add(typeof(WindowOffsetVerificationDescriptor));
            verificationTypes.Add(typeof(StatusVerificationDescriptor));
            verificationTypes.Add(typeof(TitleVerificationDescriptor));
            verificationTypes.Add(typeof(TitleStringCompareVerificationDescriptor));
            verificationTypes.Add(typeof(StatusStringCompareVerificationDescriptor));

            return verificationTypes.ToArray();
        }

        /// <summary>
        /// WindowAction is the only action type declared, and it is also the only descriptor
        /// TranslateCommand creates.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get { return new Type[] { typeof(WindowAction) }; }
        }

        /// <summary>
        /// Workaround to address Elements not being able to determine TagName for Div's
        /// after one window was shown which redefied id="RWTopResize".
        /// </summary>
        /// <param name="element"></param>
        /// <param name="translatorElement"></param>
        /// <returns></returns>
        private static bool IsStatusBarResizeDiv(Element element, Element translatorElement)
        {
            // Non-div elements are rejected before the DOM search below.
            if (element.ElementType != ElementType.Div)
            {
                return false;
            }

            // Searches inside the window root for the table cell with class rwStatusbar; when the
            // search returns null the method returns false.
            HtmlTableCell stBar = translatorElement.As<HtmlDiv>().Find.ByAttributes<HtmlTableCell>("class=rwStatusbar");

            if (stBar != null)
            {
                // Walks a fixed child index path from the status bar cell and compares tag-name
                // indexes, so the div is recognised by position, not by id or class; any change in
                // the status bar markup shifts this path.
                ArtOfTest.WebAii.ObjectModel.Element tableContainer = stBar.Find.ByNodeIndexPath("0/0/0/1/0");
                return ((tableContainer.TagNameIndex == element.TagNameIndex));
            }

            return false;
        }
    }
    #region WindowStateVerificationDescriptor
    /// <summary>
    /// The DataContract name and namespace define the serialized form, so changing them stops
    /// previously stored steps from matching this type.
    /// </summary>
    [Serializable]
    [DataContract(Name = "WindowStateVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadWindow")]
    [Sentence("Window State", "Verify Window{IsOrIsNot}{State}")]
    public class WindowStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Selects which flag ExtractData reads; the parameterless constructor leaves it at the
        /// enum default until State is set.
        /// </summary>
        WindowState state;

        /// <summary>
        ///  Needed for any serialization of actions to work
        ///  Serialization uses this constructor and the Deserialization
        ///  constructor to do its work.
        /// </summary>
        public WindowStateVerificationDescriptor() : base()
        {
            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        /// isState true expects the flag to be set (Is), false expects it clear (IsNot).
        /// </summary>
        public WindowStateVerificationDescriptor(Element window, WindowState state,
            bool isState)
            : base(window)
        {
            this.state = state;
            this.IsOrIsNot = isState ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        /// OnParameterChanged tests for the name "State", so renaming this property changes that
        /// behaviour as well.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        [SentenceParam("state?", IsExtractedValue = true)]
        [Description("The window state.")]
        public WindowState State
        {
            get { return this.state; }
            set
            {
                this.state = value;
                this.OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Example: Is with State Maximized gives "is 'Maximized'."; an extraction step returns
        /// only "state".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "state";
                }
                return string.Format("{0} '{1}'.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    this.State);
            }
        }

        /// <summary>
        /// Example: for State Pinned the message reads "RadWindow: 'Pinned' verification failed".
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: '{1}' verification failed",
                "RadWindow", this.State); }
        }


        /// <summary>
        /// Reduces the chosen state to one bool from the live control and stores it under "State",
        /// the key Verify reads; a State outside the five cases stores false.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            RadWindow radWindowControl = this.ControlElement.As<RadWindow>();
            bool isState = false;
            switch (this.State)
            {
                case WindowState.Closed:
                    isState = radWindowControl.IsClosed;
                    break;
                case WindowState.Maximized:
                    isState = radWindowControl.IsMaximized;
                    break;
                case WindowState.Minimized:
                    isState = radWindowControl.IsMinimized;
                    break;
                case WindowState.Modal:
                    isState = radWindowControl.IsModal;
                    break;
                case WindowState.Pinned:
                    isState = radWindowControl.IsPinned;
                    break;
            }
            dataStore.Add("State", isState);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Passes when the stored flag equals the expectation; e.g. State Minimized with IsNot
            // passes only if IsMinimized was false at extraction.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("State");

            return new VerificationResult(actual == expected, this.FailureMessage);
        }

        /// <summary>
        /// One quick task per state, in the same order as the switch cases.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new IsClosedQuickTask(),
                new IsMaximizedQuickTask(),
                new IsMinimizedQuickTask(),
                new IsModalQuickTask(),
                new IsPinnedQuickTask()
            };
        }

        /// <summary>
        /// The generated call targets the property named "Is" plus the state, e.g. State Modal
        /// gives IsModal, the same properties ExtractData reads.
        /// </summary>
        public override void ToCode()
        {
            this.ToCode(typeof(RadWindow), "Is" + this.State);
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        /// <summary>
        /// When a State is picked in a live sentence, pre-fills IsOrIsNot from the window's current
        /// value of that flag so the new step matches the page; changes to other parameters are
        /// ignored.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "State")
            {
                RadWindow rWin = this.ControlElement.As<RadWindow>();
                switch ((WindowState)param.Value)
                {
                    case WindowState.Closed:
                        context.Params["IsOrIsNot"].Value = rWin.IsClosed ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case WindowState.Maximized:
                        context.Params["IsOrIsNot"].Value = rWin.IsMaximized ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case WindowState.Minimized:
                        context.Params["IsOrIsNot"].Value = rWin.IsMinimized ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; ;
                        break;
                    case WindowState.Modal:
                        context.Params["IsOrIsNot"].Value = rWin.IsModal ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case WindowState.Pinned:
                        context.Params["IsOrIsNot"].Value = rWin.IsPinned ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {

        }
    }
    #endregion // WindowStateVerificationDescriptor
}
