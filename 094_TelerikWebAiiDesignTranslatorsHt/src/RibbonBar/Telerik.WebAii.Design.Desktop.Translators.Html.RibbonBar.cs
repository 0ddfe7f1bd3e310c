/*
 * Defines ribbon bar test steps for recording and playback: three serializable actions, two
 * element translators and three verification descriptors. QATMenuItemTranslator.TranslateCommand
 * turns a captured click on a quick access menu item into an action holding the item's checked
 * state before the click. The actions store the state seen at record time, not the wanted state,
 * so Execute and ToCode both call the opposite method. Each verification writes a value into the
 * DescriptorValueStore under a fixed key in ExtractData, and Verify reads it back by that same
 * key, so the two key strings must stay equal.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;



using Telerik.WebAii.Controls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;


using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    #region Actions

    [DataContract(Name = "QATMenuClickActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class QATMenuClickActionDescriptor : RadControlAction
    {
        /// <summary>
        /// The element must be the ribbon itself; its control name is mapped to the RadRibbonBar
        /// wrapper so that As&lt;RadRibbonBar&gt;() resolves on playback.
        /// </summary>
        public QATMenuClickActionDescriptor(ArtOfTest.WebAii.ObjectModel.Element itemElement) : base("RadRibbonBar", itemElement)
        {
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBar));
        }

        /// <summary>
        /// The parameterless constructor is used when the step is rebuilt from its data contract;
        /// ControlElement and the type mapping then come from the base class.
        /// </summary>
        public QATMenuClickActionDescriptor() : base() { }

        protected override string Description
        {
            get { return string.Format("Show the'Customize Quick Access ToolBar'"); }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadRibbonBar ribbon = this.ControlElement.As<RadRibbonBar>();
            // Only clicks the quick access toolbar button, so the customize menu opens; no item is
            // chosen here.
            ribbon.QATButtonClick();
        }

        public override void ToCode()
        {
            base.ToCode();
            RadRibbonBar ribbon = this.ControlElement.As<RadRibbonBar>();
            // The generated code calls the same QATButtonClick method that Execute calls, so
            // recorded and coded runs match.
            InvokeMethod("RadRibbonBar",
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar),
                true,
                "QATButtonClick");
        }
    }

    /// <summary>
    /// The data contract name differs from the class name, and stored steps are matched by the
    /// contract name, so both must stay as they are for saved tests to load.
    /// </summary>
    [DataContract(Name = "CustomizeQATMenuItemClickkActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class QATMenuItemClickkActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Holds the item's state when it was clicked during recording: true means the item was
        /// checked, so replaying the click deactivates it.
        /// </summary>
        bool active;
        string text;

        public QATMenuItemClickkActionDescriptor(ArtOfTest.WebAii.ObjectModel.Element itemElement, bool value, string text) : base("RadRibbonBar", itemElement)
        {
            this.active = value;
            this.text = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarQATMenuItem));
        }

        public QATMenuItemClickkActionDescriptor() : base() { }

        /// <summary>
        /// The item text is data driven but read-only in the property grid; it is used only in the
        /// step description, while Execute acts on ControlElement.
        /// </summary>
        [DataMember(Name = "ItemText")]
        [DataDriven]
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The text of the item.")]
        public String ItemText
        {
            get { return text; }
            set
            {
                this.text = value;
                this.OnPropertyChanged("ItemText");
            }
        }

        [DataMember]       
        [Category("Behavior")]
        [Browsable(false)]
        [Description("Get whether the item is active")]
        public bool Active
        {
            // The setter raises OnPropertyChanged so a bound editor refreshes; the getter and
            // Execute both read the field.
            get { return this.active; }
            set
            {
                this.active = value;
                this.OnPropertyChanged("Active");
            }
        }

        protected override string Description
        {
            // The verb follows the stored state: Active true gives "'Deactivate' quick access for
            // item Save."
            get { return string.Format("'{0}' quick access for item {1}.", active ? "Deactivate" : "Activate", ItemText); }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            var item = this.ControlElement.As<RadRibbonBarQATMenuItem>();

            // Inverts the recorded state: an active item is deactivated and an inactive one is
            // activated, which repeats the recorded click.
            if (this.Active)
                item.DeActivate();
            else
                item.Activate();
        }

        public override void ToCode()
        {
            base.ToCode();
            var item = this.ControlElement.As<RadRibbonBarQATMenuItem>();

            // Emits the same branch as Execute, so the coded step calls DeActivate or Activate
            // exactly as playback would.
            if (this.Active)
            {
                InvokeMethod("RibbonBarQATMenuItem",
                typeof(RadRibbonBarQATMenuItem),
                true,
                "DeActivate");
            }
            else
            {
                InvokeMethod("RibbonBarQATMenuItem",
                typeof(RadRibbonBarQATMenuItem),
                true,
                "Activate");
            }
        }
    }

    [DataContract(Name = "RibbonBarToggleActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class RibbonBarToggleActionDescriptor : RadControlAction
    {
        /// <summary>
        /// The ribbon's state before the recorded toggle; true means it was minimized, so the step
        /// maximizes it.
        /// </summary>
        bool isMinimized;

        public RibbonBarToggleActionDescriptor(ArtOfTest.WebAii.ObjectModel.Element ribbonElement, bool minimized)
            : base("RadRibbonBar", ribbonElement)
        {
            isMinimized = minimized;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBar));
        }

        public RibbonBarToggleActionDescriptor() : base() { }

        [DataMember]
        [Category("Behavior")]
        [Browsable(false)]
        [Description("Get whether the ribbon is minimized")]
        public bool Minimized
        {
            get { return this.isMinimized; }
            set
            {
                this.isMinimized = value;
                this.OnPropertyChanged("Minimized");
            }
        }

        protected override string Description
        {
            // A ribbon recorded as minimized gives the description "'maximize' action".
            get { return string.Format("'{0}' action", isMinimized ? "maximize" : "minimize"); }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadRibbonBar ribbon = this.ControlElement.As<RadRibbonBar>();
            // Toggles from the recorded state rather than reading the live one, so the step
            // assumes the ribbon is in that same state at playback.
            if (isMinimized)
                ribbon.Maximize();
            else
                ribbon.Minimize();
        }

        public override void ToCode()
        {
            base.ToCode();
            if (isMinimized)
            {
                InvokeMethod("RadRibbonBar",
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar),
                true,
                "Maximize");
            }
            else
            {
                InvokeMethod("RadRibbonBar",
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar),
                true,
                "Minimize");
            }
        }
    }

    #endregion

    #region ElementsTranslators
    /// <summary>
    /// Translator for ContextualTabGroup
    /// </summary>
    public class RibbonBarContextualTabGroupTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Filled lazily on the first Locators read and reused afterwards, so the find expressions
        /// are built only once per translator.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches li elements whose class contains rrbContextualTab, searched within a
                    // ribbon located by RibbonBarTranslator.
                    IFindExpression contextualTab = new HtmlFindExpression("class=~rrbContextualTab", "tagname=li");

                    this.findExpressions = new IFindExpression[] { contextualTab };
                }
                return this.findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            // Limits the search to elements inside a ribbon found by RibbonBarTranslator.
            get { return new Type[] { typeof(RibbonBarTranslator) }; }
        }

        public override Type ControlType
        {
            get { return typeof(RadRibbonBarContextualTabGroup); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Never records an action; this translator only locates groups so that the
            // verifications listed below can be offered for them.
            recordedDescriptor = null;

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ContextualTabGroupTextVerificationDescriptor), typeof(ContextualTabGroupActiveVerificationDescriptor), typeof(ContextualGroupTabCountVerificationDescriptor) };
        }
    }
    #endregion

    #region Translators
    /// <summary>
    /// Translator for CustomizeQATMenuItem
    /// </summary>
    public class QATMenuItemTranslator : RadControlLocator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches li elements whose class contains rrbMenuItem inside a located
                    // ribbon.
                    IFindExpression quickAccessItem = new HtmlFindExpression("class=~rrbMenuItem", "TagName=li");

                    this.findExpressions = new IFindExpression[] { quickAccessItem };
                }
                return this.findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(RibbonBarTranslator) }; }
        }

        public override Type ControlType
        {
            get { return typeof(RadRibbonBarQATMenuItem); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The captured element may be an inner part of the menu item, such as the checkbox,
            // rather than the li the locator matched.
            var capturedElement = (ArtOfTest.WebAii.ObjectModel.Element)command.Element;

            // Only clicks are turned into steps; every other command returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // A click counts when the element's parent or grandparent carries rrbMenuItem,
                // which covers clicks on the item's inner elements one or two levels down.
                if (capturedElement.Parent.CssClassAttributeValue.Contains("rrbMenuItem") || capturedElement.Parent.Parent.CssClassAttributeValue.Contains("rrbMenuItem"))
                {
                    // The item text comes from the located li element, not from the inner element
                    // that was clicked.
                    var item = ((ArtOfTest.WebAii.ObjectModel.Element)translatorLocatorElement).As<RadRibbonBarQATMenuItem>();
                    string itemText = item.Text;

                    // No checked attribute means the item was off before the click, so Active is
                    // recorded as false and playback calls Activate; with the attribute present,
                    // Active is true and playback calls DeActivate.
                    if (capturedElement.GetAttribute("checked") == null)
                    {
                        recordedDescriptor = new QATMenuItemClickkActionDescriptor(translatorLocatorElement, false, itemText);
                        return true;
                    }
                    else
                    {
                        recordedDescriptor = new QATMenuItemClickkActionDescriptor(translatorLocatorElement, true, itemText);
                        return true;
                    }
                }
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(QATItemActive) };
        }

        public override Type[] ControlActionTypes
        {
            get { return new Type[] { typeof(QATMenuItemClickkActionDescriptor) }; }
        }
    }
    #endregion

    #region Verifications


    /// <summary>
    /// Descriptor for Ribbon count verification.
    /// </summary>
    [Serializable]
    [Sentence("ContextTabGroup Count", "Verify {Type}{CompareType}{ContextualTabGroupsCount}")]
    [DataContract(Name = "RibbonBarContextualTabGroupCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarContextualTabGroupsCount : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// The expected count, compared with the extracted count by the base number comparer.
        /// </summary>
        private int count;
        /// <summary>
        /// Picks which groups are counted: All counts every contextual tab group and Active only
        /// the active ones.
        /// </summary>
        private ContextGroupType type;

        public RibbonBarContextualTabGroupsCount() : base() { }


        public RibbonBarContextualTabGroupsCount(ArtOfTest.WebAii.ObjectModel.Element ribbonBar, int count, ContextGroupType type)
            : base("RadRibbonBar", ribbonBar)
        {
            this.count = count;
            this.type = type;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBar));
        }

        /// <summary>
        /// This property name is also the value store key, the sentence parameter name and the code
        /// generation key, so all of them must stay the same.
        /// </summary>
        [DataMember(Name = "ContextualTabGroupsCount")]
        [DataDriven]
        [Category("Behavior")]
        [Description("The RibbonBar ContextualTabGroups count.")]
        [SentenceParam("count", IsExtractedValue = true)]
        public int ContextualTabGroupsCount
        {
            get { return this.count; }
            set
            {
                this.count = value;
                this.OnPropertyChanged("ContextualTabGroupsCount");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("The ContextTabGroup type.")]
        [SentenceParam("type?", IsExtractedValue = true)]
        public ContextGroupType Type
        {
            get
            { return this.type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("Type");
            }
        }

        protected override string Description
        {
            get
            {
                // In an extraction step the description names only the extracted value and leaves
                // out the type, comparison and expected number.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "ContextualTabGroups count";
                }
                return string.Format("'{0}' ContextualTabGroups count '{1}' '{2}'.", this.type, this.CompareType, this.ContextualTabGroupsCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadRibbonBar: '{0}' ContextualTabGroupsCount '{1}' verification failed", this.type, this.CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {

            var ribbonBar = this.ControlElement.As<RadRibbonBar>();

            int groupCount = 0;
            // Any Type other than All or Active leaves groupCount at 0, and 0 is then stored as
            // the actual value.
            switch (this.Type)
            {
                case ContextGroupType.All:
                    groupCount = ribbonBar.AllContextualTabGroups.Count;
                    break;
                case ContextGroupType.Active:
                    groupCount = ribbonBar.ActiveContextualTabGroups.Count;
                    break;
            }

            // The key must match the one Verify reads; a different key would leave Verify without
            // the extracted count.
            dataStore.Add("ContextualTabGroupsCount", groupCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualValue = dataStore.GetValue<int>("ContextualTabGroupsCount");

            // bind data (for data driven)
            int extCount = this.BindData<int>("ContextualTabGroupsCount");

            return this.GenerateVerificationResult(actualValue, extCount);
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AllContextualTabGroupCountQuickTask(), new ActiveContextualTabGroupCountQuickTask() };
        }

        public override void ToCode()
        {
            string selectorValue = string.Empty;
            // The selector is the property path written into the generated code; any other Type
            // leaves it empty.
            switch (this.Type)
            {
                case ContextGroupType.All:
                    selectorValue = "AllContextualTabGroups.Count";
                    break;
                case ContextGroupType.Active:
                    selectorValue = "ActiveContextualTabGroups.Count";
                    break;
            }

            ToCode(typeof(RadRibbonBar), selectorValue, "ContextualTabGroupsCount", true);
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Gives the sentence editor both counts: index 0 holds all groups and index 1 holds
            // the active groups. A ribbon with 3 groups, 1 of them active, stores [3, 1].
            var ribbonBar = this.ControlElement.As<RadRibbonBar>();

            var groups = new List<int>();
            groups.Add(ribbonBar.AllContextualTabGroups.Count);
            groups.Add(ribbonBar.ActiveContextualTabGroups.Count);

            valueStore.Add("ContextualTabGroupsCount", groups);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // This method will respond to any changes to the parameters UI by
            // modifying the internal data store or the UI to beautify the
            // descriptor.
            if (context.HasLiveDescriptor)
            {

                var ribbonBar = this.ControlElement.As<RadRibbonBar>();
                int count = 0;
                if (param.Property.Name == "Type")
                {
                    // The new value is matched by its name string, "Active" or "All"; any other
                    // value sets the expected count to 0.
                    switch (param.Value.ToString())
                    { 
                        case "Active":
                            count = ribbonBar.ActiveContextualTabGroups.Count;
                            break;
                        case "All":
                            count = ribbonBar.AllContextualTabGroups.Count;
                            break;
                    }

                    // Changing the type resets the expected count to the live count for that type
                    // and keeps the current comparison, so the sentence stays consistent.
                    context.Params["ContextualTabGroupsCount"].Value = count;
                    context.Params["CompareType"].Value = this.CompareType;
                }
            }
        }
        /// <summary>
        /// Nothing needs to be prepared when a sentence loads.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
        }
    }

    /// <summary>
    /// Descriptor for checking whether the ribbon's contextual tabs are enabled.
    /// </summary>
    [DataContract(Name = "RibbonBarContextualTabsEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class ContextualTabsEnabled : IsOrIsNotVerificationDescriptor
    {
        public ContextualTabsEnabled() : base() { }

        public ContextualTabsEnabled(ArtOfTest.WebAii.ObjectModel.Element ribbonBar, bool value)
            : base("RadRibbonBar", ribbonBar)
        {
            // A true value becomes the Is form and false becomes IsNot, so the step expects the
            // enabled state seen at creation.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBar));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("Contextual tabs enabled state");
                }
                return string.Format("Contextual tabs '{0}' enabled", IsOrIsNot == SimpleBooleanLogic.Is ? "are" : "are not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RibbonBar ContextualTabs verification failed"); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var ribbonBar = this.ControlElement.As<RadRibbonBar>();

            // The key "ContextTabsEnabled" differs from the property name read and must match the
            // key used in Verify.
            dataStore.Add("ContextTabsEnabled", ribbonBar.ContextualTabsEnabled);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is means the tabs must be enabled; the extracted flag is compared with that
            // expectation. For example, IsNot with tabs enabled compares true to false and fails.
            bool lookingFor = IsOrIsNot == SimpleBooleanLogic.Is;
            bool valueCheckedFor = dataStore.GetValue<Boolean>("ContextTabsEnabled");

            return this.GenerateVerificationResult(valueCheckedFor, lookingFor);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextTabsEnabledQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBar), "ContextualTabsEnabled");
        }
    }

    /// <summary>
    /// Descriptor for text verification of the ribbon tabs.
    /// </summary>
    [DataContract(Name = "RibbonBarContextualTabTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class ContextualTabGroupTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string text;
        private int index;

        /// <summary>
        /// The control name used here is RibbonBarContextTabGroup rather than RadRibbonBar, and it
        /// is mapped to the contextual tab group wrapper.
        /// </summary>
        public ContextualTabGroupTextVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element group, int index, string text)
            : base("RibbonBarContextTabGroup", group)
        {
            this.index = index;
            this.text = text;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarContextualTabGroup));
        }

        public ContextualTabGroupTextVerificationDescriptor() : base() { }


        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("ContextTabGroup text")]
        [SentenceParam("text", IsExtractedValue = true)]
        public String Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// The index appears only in the description; extraction reads the text from ControlElement
        /// and does not use it.
        /// </summary>
        [DataMember]
        [Description("Item index")]
        [DataDriven]
        [Category("Behavior")]
        [SentenceParam("index", IsExtractedValue = true)]
        public int Index
        {
            get { return this.index; }
            set
            {
                this.index = value;
                this.OnPropertyChanged("Index");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }
                // A group at index 1 with text Design gives " '1' text is 'Design'", with the
                // leading space kept.
                return string.Format(" '{0}' text {1} '{2}'", this.index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.text);
            }
        }

        protected override string FailureMessage
        {
            get { return "ContextualTabGroup text verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextualTabGroupTextQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the group's current text under the key "Text", which Verify reads back.
            dataStore.Add("Text", this.ControlElement.As<RadRibbonBarContextualTabGroup>().Text);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is the Text property, and the extracted text is compared with it
            // according to IsOrIsNot.
            string lookingFor = this.Text.ToString();

            string actualValue = dataStore.GetValue<String>("Text");

            return this.GenerateVerificationResult(actualValue, lookingFor);
        }

        public override void ToCode()
        {
            // BindDataCode lets the generated code take the expected text from the data source
            // when the step is data driven.
            ToCode(typeof(RadRibbonBarContextualTabGroup), "Text", BindDataCode("Text"));
        }
    }    

    #endregion
}
