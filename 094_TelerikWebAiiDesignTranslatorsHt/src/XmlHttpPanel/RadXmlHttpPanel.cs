/*
 * Adds RadXmlHttpPanel support to the recorder and the verification dialogs.
 * XmlHttpPanelTranslatorsGroup registers RadXmlHttpPanelTranslator, which locates the panel as a
 * div by class, turns any recorded click on it into an XmlHttpPanelClickAction that clicks the
 * panel on playback, and lists the verification descriptors offered for it. The three
 * string-comparison descriptors in this file share one flow: ExtractData stores the panel's Html,
 * DomElementStyle or DomElementClass under a key equal to the property name; Verify compares that
 * stored value with the expected one; ToCode emits the same comparison as code; and OnSentenceLoad
 * prefills the sentence from the live page when no value has been entered yet.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    #region XmlHttpPanelClickAction
    /// <summary>
    /// Describes an action that has been recoreded by a translator
    /// </summary>
    [Serializable()]
    [DataContract(Name = "XmlHttpPanelClickAction")]
    internal class XmlHttpPanelClickAction : Common.RadControlAction
    {
        /// <summary>
        /// Create a new instance of this descriptor
        /// </summary>
        /// <param name="xmlHttpPanel">The xmlHttpPanel element</param>
        public XmlHttpPanelClickAction(Element xmlHttpPanel)
            : base(xmlHttpPanel)
        {
            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public XmlHttpPanelClickAction() { }


        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            // Fixed label that names neither the panel instance nor the clicked spot, so every
            // recorded click step reads the same in the dialog.
            get { return "RadXmlHttpPanel click"; }
        }

        /// <summary>
        /// This method is called at runtime to execute this descriptor, you need locate the correct control
        /// and apply this Descriptor to it.
        /// </summary>
        /// <param name="browser">The browser in which to look for the control.</param>
        public override void Execute(Browser browser)
        {
            // Get the RadXmlHttpPanel Control
            RadXmlHttpPanel xmlHttpPanel = ControlElement.As<RadXmlHttpPanel>();
            ((HtmlControl)xmlHttpPanel).Click();
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // Call the base since it implements this for us already
            base.ToCode();
        }
    }
    #endregion

    #region RadXmlHttpPanelTranslator

    /// <summary>
    /// Implements an actual translator for RadXmlHttpPanel.
    /// </summary>
    public class RadXmlHttpPanelTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields
        /// <summary>
        /// Cache for Locators. It is null until the getter first runs, after which the same array
        /// is returned on every read.
        /// </summary>
        IFindExpression[] findExpressions;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the find expression(s) the identify the RadXmlHttpPanel control
        /// </summary>
        public override IFindExpression[] Locators
        {
            // Both clauses must match: the class attribute must contain RadXmlHttpPanel as a
            // partial match, and the tag must be div. So a div with class "RadXmlHttpPanel other"
            // is found, while a span carrying that class is not.
            get
            {
                // Nothing to do if already initialized
                if (findExpressions == null)
                {
                    // Define the find expression
                    HtmlFindExpression mainExp = new HtmlFindExpression(
                        "class=~RadXmlHttpPanel",
                        "TagName=div");

                    // Set the Locators property
                    findExpressions = new HtmlFindExpression[] { mainExp };
                }

                // Returns the cached array itself rather than a copy, so any change a caller makes
                // to it would show up in later reads.
                return findExpressions;
            }
        }

        /// <summary>
        /// Defines the control type(s) that this translator supports, this will be included in the generated code.
        /// </summary>
        public override Type ControlType
        {
            // Tells the framework which wrapper type the located element is cast to in generated
            // code.
            get { return typeof(RadXmlHttpPanel); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This method is called when a user performs an action on the panel or its children,
        /// The Translator gets the element that it originally identified, and the HtmlCommand object that describes
        /// what the user did (Mouse Click for example). The translator can then send back a Recorded descriptor
        /// that describes the action to be played back later.
        /// </summary>
        /// <param name="translatorLocatorElement">The top level element identified by the translator</param>
        /// <param name="command">The recorded browser command</param>
        /// <param name="recordedDescriptor">The created descriptor that matches this user action, the ActionRecorder
        /// records this automatically of you return true, it also attaches it to the correct Element and sets the
        /// ElementIdentificationResult.ElementUpdated flagged to true(this makes OM know that the element has been
        /// updated in the recorder, and needs to be saved back.</param>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path; it stays null whenever the command
            // is not a click.
            recordedDescriptor = null;

            // Here we check if the command was a mouse click, so we can use our action descriptor.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The action is built from translatorLocatorElement, the top-level panel element,
                // not from whichever child was actually clicked. Every click inside the panel
                // therefore records the same action.
                recordedDescriptor = new XmlHttpPanelClickAction(translatorLocatorElement);
                // True tells the recorder that a descriptor was produced and should be recorded.
                return true;
            }
            // Any non-click command returns false with a null descriptor, so this translator
            // records nothing for it.
            return false;
        }

        /// <summary>
        /// This is a required method that you have to implement, if your translator returns actions, what verifications
        /// does it expect to deal with? for Example in this case we return a list of custom Verification Descriptors that
        /// our translator produces.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Return the verification descriptors to associate with this Translator, these will show up in the Dialog/Right click menu
            // in the OM when a user right clicks on an element on this translator type.
            return new Type[]
            {
                typeof(XmlHttpPanelVisibleVerificationDescriptor),
                typeof(XmlHttpPanelValueVerificationDescriptor), 
                typeof(XmlHttpPanelIdVerificationDescriptor),
                typeof(XmlHttpPanelClassVerificationDescriptor),
                typeof(XmlHttpPanelStyleVerificationDescriptor),
                typeof(XmlHttpPanelHtmlVerificationDescriptor)
            };
   
        }

        /// <summary>
        /// Used by IActionTranslator, these are the ActionDescriptor-derived classes that we can produce from this Translator,
        /// Note that this strictly must return all the actions that we might possibly produce.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // Must list every type TranslateCommand can return; XmlHttpPanelClickAction is the
                // only one it builds.
                return new Type[] { 
                    typeof(XmlHttpPanelClickAction)
                    };
            } 
        }
        #endregion
    }
    #endregion

    #region XmlHttpPanelTranslatorsGroup
    /// <summary>
    /// Just registers the translator at runtime, this allows us to have multiple translators per control type.
    /// </summary>
    public class XmlHttpPanelTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// A visual icon that represents this translator group.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                // The icon comes from the assembly's strongly typed resources.
                return Properties.Resources.XmlHttpPanel;
            }
        }

        /// <summary>
        /// Loads the RadXmlHttpPanel translator.
        /// </summary>
        public override void LoadLocators()
        {
            // Each call adds a new RadXmlHttpPanelTranslator instance to Translators; this group
            // registers only that one translator.
            Translators.Add(new RadXmlHttpPanelTranslator());
        }
    }
    #endregion

    #region XmlHttpPanelHtmlVerificationDescriptor
    /// <summary>
    /// Defines the verification descriptor
    /// </summary>
    [Serializable()]
    [DataContract(Name = "XmlHttpPanelHtmlVerificationDescriptor")]
    [Sentence("XmlHttpPanel html", "XmlHttpPanel html {CompareType} {XmlHttpPanelHtml}")]

    public class XmlHttpPanelHtmlVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected html, as typed by the user or prefilled by OnSentenceLoad. Verify does not read
        /// this field directly; it obtains the expected value through BindData by property name.
        /// </summary>
        private string xmlHttpPanelHtml;

        /// <summary>
        /// Creates the verification descriptor with a RadXmlHttpPanel element.
        /// </summary>
        /// <param name="xmlHttpPanel">The automation element that identifies your RadXmlHttpPanel element.</param>
        /// <param name="html">The html string to compare with.</param>
        public XmlHttpPanelHtmlVerificationDescriptor(Element xmlHttpPanel, string html)
            : base(xmlHttpPanel)
        {
            // Stores the html to compare with before registering the control type, so a descriptor
            // made by this constructor has both set.
            xmlHttpPanelHtml = html;

            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public XmlHttpPanelHtmlVerificationDescriptor() { }

        /// <summary>
        ///  Internal Property that stores the expected value for html.
        /// </summary>
        [Description("The XmlHttpPanel html to verify.")]
        [Category("Behavior")]
        [SentenceParam("XmlHttpPanelHtml?", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "XmlHttpPanelHtml")] 
        public string XmlHttpPanelHtml
        {
            get
            {
                // Returns the raw field, which is null for an instance made with the parameterless
                // constructor until something sets it.
                return xmlHttpPanelHtml;
            }
            set
            {
                xmlHttpPanelHtml = value;
                // The name passed here matches the property, the sentence parameter and the data
                // store key.
                OnPropertyChanged("XmlHttpPanelHtml");
            }
        }

        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step has no comparison to state, so only the subject is shown.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "XmlHttpPanel html";
                }
                else
                {
                    // For example, a CompareType of Contains and html "<b>Done</b>" gives
                    // "XmlHttpPanel html 'Contains' '<b>Done</b>'.". A null html leaves the second
                    // quotes empty, because null formats as an empty string.
                    return string.Format("XmlHttpPanel html {0} '{1}'.",
                     "'" + CompareType.ToString() + "'", XmlHttpPanelHtml);
                }
            }
        }

        /// <summary>
        /// Provides information about the verification if it failed
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // For example, "XmlHttpPanel: html by operator 'Contains' verification failed!".
                // The message names the operator but includes neither html string.
                return string.Format("{0}: html by operator '{1}' verification failed!",
                "XmlHttpPanel", CompareType);
            }
        }

        /// <summary>
        /// This returns a list of available QuickTasks for this Descriptor. QuickTasks are simply quick shortcuts
        /// to accomplish common tasks, Like programatically setting values on Descriptors.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Creates a new quick task on every call rather than sharing one instance.
            return new IQuickTask[] { new XmlHttpPanelHtmlQuickTask() };
        }

        /// <summary>
        /// Extracts the actual (real-time) attribute value of XmlHttpPanel
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Get the RadXmlHttpPanel control
            string xmlHttpPanelHtml = ControlElement.As<RadXmlHttpPanel>().Html;

            // The key "XmlHttpPanelHtml" has to match the key Verify reads and the name ToCode
            // passes, or the stored value cannot be found.
            dataStore.Add("XmlHttpPanelHtml", xmlHttpPanelHtml);
        }

        /// <summary>
        /// Verifies the extracted results, this is what gets executed at runtime and produces the StepResult.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the value specified by the user.
            string expectedScriptValue = BindData<string>("XmlHttpPanelHtml");

            // Get the actuall value extracted during last playback.
            string actualValue = dataStore.GetValue<string>("XmlHttpPanelHtml");

            // Passes the actual value first and the expected value second. The CompareType chosen
            // in the sentence is not read in this method.
            return GenerateVerificationResult(actualValue, expectedScriptValue);
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // We will generate the following code:
            //
            // bool htmlIs = radXmlHttpPanel.As<RadXmlHttpPanel>().Html == xmlHttpPanelHtml;
            //
            // OR:
            //
            // bool htmlIs = radxmlHttpPanel.As<RadXmlHttpPanel>().Html == xyz.XmlHttpPanelHtml;

            ToCode(typeof(RadXmlHttpPanel), "Html", "XmlHttpPanelHtml");
        }


        /// <summary>
        /// Present to satisfy IExtendedParamEditorInfo; it adds nothing to the value store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        /// <summary>
        /// Parameter edits cause no extra work in this descriptor.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {

        }

        /// <summary>
        /// Prefills the editing sentence from the page when it is opened against a live descriptor.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Runs only when a live descriptor exists and the html parameter is still unset, so a
            // value the user already entered is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["XmlHttpPanelHtml"].IsSet)
            {
                // Copies the descriptor's current operator into the sentence so it appears
                // alongside the prefilled html.
                context.Params["CompareType"].Value = CompareType;
                // Reads the panel's current Html from the page at load time. This is the same
                // property ExtractData reads during playback.
                context.Params["XmlHttpPanelHtml"].Value = ControlElement.As<RadXmlHttpPanel>().Html;
            }
        }
    }
    #endregion

    #region XmlHttpPanelStyleVerificationDescriptor
    /// <summary>
    /// Defines the verification descriptor
    /// </summary>
    [Serializable()]
    [DataContract(Name = "XmlHttpPanelStyleVerificationDescriptor")]
    [Sentence("XmlHttpPanel style", "XmlHttpPanel style {CompareType} {XmlHttpPanelStyle}")]

    public class XmlHttpPanelStyleVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected inline style text. Verify reads it back through BindData using the property
        /// name, not from this field.
        /// </summary>
        private string xmlHttpPanelStyle;

        /// <summary>
        /// Creates the verification descriptor with a RadXmlHttpPanel element.
        /// </summary>
        /// <param name="xmlHttpPanel">The automation element that identifies your RadXmlHttpPanel element.</param>
        /// <param name="style">The style string to compare with.</param>
        public XmlHttpPanelStyleVerificationDescriptor(Element xmlHttpPanel, string style)
            : base(xmlHttpPanel)
        {
            // Sets the expected style first, then registers RadXmlHttpPanel so the dialog knows
            // which type to cast to.
            xmlHttpPanelStyle = style;

            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public XmlHttpPanelStyleVerificationDescriptor() { }

        /// <summary>
        ///  Internal Property that stores the expected value for style.
        /// </summary>
        [Description("The XmlHttpPanelStyle style to verify.")]
        [Category("Behavior")]
        [SentenceParam("XmlHttpPanelStyle?", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "XmlHttpPanelStyle")] 
        public string XmlHttpPanelStyle
        {
            get
            {
                // May be null when the parameterless constructor was used and nothing has set the
                // value.
                return xmlHttpPanelStyle;
            }
            set
            {
                xmlHttpPanelStyle = value;
                // The notification name matches the property, the data store key and the sentence
                // parameter.
                OnPropertyChanged("XmlHttpPanelStyle");
            }
        }

        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only "XmlHttpPanel style", with no operator or value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "XmlHttpPanel style";
                }
                else
                {
                    // For example, Exact with a style of "width:200px" gives "XmlHttpPanel style
                    // 'Exact' 'width:200px'.".
                    return string.Format("XmlHttpPanel style {0} '{1}'.",
                     "'" + CompareType.ToString() + "'", XmlHttpPanelStyle); 
                }
            }
        }

        /// <summary>
        /// Provides information about the verification if it failed
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Names the operator but not the style values, for example "XmlHttpPanel: style by
                // operator 'StartsWith' verification failed!".
                return string.Format("{0}: style by operator '{1}' verification failed!",
                "XmlHttpPanel", CompareType);
            }
        }

        /// <summary>
        /// This returns a list of available QuickTasks for this Descriptor. QuickTasks are simply quick shortcuts
        /// to accomplish common tasks, Like programatically setting values on Descriptors.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Returns one new XmlHttpPanelStyleQuickTask on each call.
            return new IQuickTask[] { new XmlHttpPanelStyleQuickTask() };
        }

        /// <summary>
        /// Extracts the actual (real-time) attribute value of XmlHttpPanel
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Get the RadXmlHttpPanel control
            string xmlHttpPanelStyle = ControlElement.As<RadXmlHttpPanel>().DomElementStyle;

            // Stores DomElementStyle, not a computed style, under the key that Verify reads back.
            dataStore.Add("XmlHttpPanelStyle", xmlHttpPanelStyle);
        }

        /// <summary>
        /// Verifies the extracted results, this is what gets executed at runtime and produces the StepResult.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the value specified by the user.
            string expectedValue = BindData<string>("XmlHttpPanelStyle");

            // Get the actuall value extracted during last playback.
            string actualValue = dataStore.GetValue<string>("XmlHttpPanelStyle");

            // The actual value comes from the last extraction and the expected value from
            // BindData, in that order.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // We will generate the following code:
            //
            // bool styleIs = radXmlHttpPanel.As<RadXmlHttpPanel>().DomElementStyle == xmlHttpPanelStyle;
            //
            // OR:
            //
            // bool styleIs = radxmlHttpPanel.As<RadXmlHttpPanel>().DomElementStyle == xyz.XmlHttpPanelStyle;
            ToCode(typeof(RadXmlHttpPanel), "DomElementStyle", "XmlHttpPanelStyle");
        }

        /// <summary>
        /// Required by the interface; nothing is added to the store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        /// <summary>
        /// No reaction to parameter changes.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {

        }

        /// <summary>
        /// Same prefill rule as the html descriptor, applied to the style parameter.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Skips the prefill once XmlHttpPanelStyle has a value, which keeps user edits intact.
            if (context.HasLiveDescriptor && !context.Params["XmlHttpPanelStyle"].IsSet)
            {
                // Copies the current operator into the sentence along with the prefilled style.
                context.Params["CompareType"].Value = CompareType;
                // Reads the live DomElementStyle, matching what ExtractData captures at playback.
                context.Params["XmlHttpPanelStyle"].Value = ControlElement.As<RadXmlHttpPanel>().DomElementStyle;
            }
        }
    }
    #endregion

    #region XmlHttpPanelClassVerificationDescriptor
    /// <summary>
    /// Defines the verification descriptor
    /// </summary>
    [Serializable()]
    [DataContract(Name = "XmlHttpPanelClassVerificationDescriptor")]
    [Sentence("XmlHttpPanel class", "XmlHttpPanel class {CompareType} {XmlHttpPanelClass}")]

    public class XmlHttpPanelClassVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected class attribute text; Verify obtains it through BindData under the property's
        /// name.
        /// </summary>
        private string xmlHttpPanelClass;

        /// <summary>
        /// Creates the verification descriptor with a RadXmlHttpPanel element.
        /// </summary>
        /// <param name="xmlHttpPanel">The automation element that identifies your RadXmlHttpPanel element.</param>
        /// <param name="panelClass">The class string to compare with.</param>
        public XmlHttpPanelClassVerificationDescriptor(Element xmlHttpPanel, string panelClass)
            : base(xmlHttpPanel)
        {
            // The class to compare with is stored before the control type is registered.
            xmlHttpPanelClass = panelClass;

            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public XmlHttpPanelClassVerificationDescriptor() { }

        /// <summary>
        ///  Internal Property that stores the expected value for class.
        /// </summary>
        [Description("The XmlHttpPanelClass class to verify.")]
        [Category("Behavior")]
        [SentenceParam("XmlHttpPanelClass?", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "XmlHttpPanelClass")] 
        public string XmlHttpPanelClass
        {
            get
            {
                // Returns whatever was last assigned, including null for an instance made with the
                // parameterless constructor.
                return xmlHttpPanelClass;
            }
            set
            {
                xmlHttpPanelClass = value;
                // Fired after assignment, using the same name that serves as the data store key.
                OnPropertyChanged("XmlHttpPanelClass");
            }
        }

        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            get
            {
                // In an extraction step only the subject "XmlHttpPanel class" is shown.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "XmlHttpPanel class";
                }
                else
                {
                    // For example, Contains with "RadXmlHttpPanel" gives "XmlHttpPanel class
                    // 'Contains' 'RadXmlHttpPanel'.".
                    return string.Format("XmlHttpPanel class {0} '{1}'.",
                     "'" + CompareType.ToString() + "'", XmlHttpPanelClass);
                }
            }
        }

        /// <summary>
        /// Provides information about the verification if it failed
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Reports only the operator, for example "XmlHttpPanel: class by operator 'Exact'
                // verification failed!".
                return string.Format("{0}: class by operator '{1}' verification failed!",
                "XmlHttpPanel", CompareType);
            }
        }

        /// <summary>
        /// This returns a list of available QuickTasks for this Descriptor. QuickTasks are simply quick shortcuts
        /// to accomplish common tasks, Like programatically setting values on Descriptors.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // A new class quick task is returned each time this is called.
            return new IQuickTask[] { new XmlHttpPanelClassQuickTask() };
        }

        /// <summary>
        /// Extracts the actual (real-time) attribute value of XmlHttpPanel
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Get the RadXmlHttpPanel control
            string xmlHttpPanelClass = ControlElement.As<RadXmlHttpPanel>().DomElementClass;

            // Stores DomElementClass under "XmlHttpPanelClass", the key that Verify and ToCode
            // rely on.
            dataStore.Add("XmlHttpPanelClass", xmlHttpPanelClass);
        }

        /// <summary>
        /// Verifies the extracted results, this is what gets executed at runtime and produces the StepResult.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the value specified by the user.
            string expectedValue = BindData<string>("XmlHttpPanelClass");

            // Get the actuall value extracted during last playback.
            string actualValue = dataStore.GetValue<string>("XmlHttpPanelClass");

            // Actual then expected, as in the other two descriptors.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // We will generate the following code:
            //
            // bool classIs = radXmlHttpPanel.As<RadXmlHttpPanel>().DomElementClass == xmlHttpPanelClass;
            //
            // OR:
            //
            // bool classIs = radxmlHttpPanel.As<RadXmlHttpPanel>().DomElementClass == xyz.XmlHttpPanelClass;

            ToCode(typeof(RadXmlHttpPanel), "DomElementClass", "XmlHttpPanelClass");
        }

        /// <summary>
        /// Empty interface member; the value store is left as it is.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        /// <summary>
        /// Parameter changes are ignored.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {

        }

        /// <summary>
        /// Fills in the operator and the live class when the sentence opens against a live
        /// descriptor.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Only an unset class parameter is prefilled, so nothing the user typed is replaced.
            if (context.HasLiveDescriptor && !context.Params["XmlHttpPanelClass"].IsSet)
            {
                // Keeps the sentence's operator in line with the descriptor's CompareType.
                context.Params["CompareType"].Value = CompareType;
                // Takes the class attribute from the page as it is at the moment the sentence
                // loads.
                context.Params["XmlHttpPanelClass"].Value = ControlElement.As<RadXmlHttpPanel>().DomElementClass;
            }
        }
    }
    #endregion
}
