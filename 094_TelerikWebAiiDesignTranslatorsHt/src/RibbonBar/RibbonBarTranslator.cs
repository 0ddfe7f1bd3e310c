/*
 * Defines design-time verification steps and quick tasks for a ribbon bar, its contextual tab
 * groups, its quick access toolbar and the toolbar's menu items. Each quick task's Initialize
 * reads a live value from the wrapped element into a field. GetTask then turns that captured value
 * into a verification step, so Initialize must run before GetTask or DisplayMessage. Each
 * descriptor's ExtractData reads a wrapper property from the page into a DescriptorValueStore
 * under a fixed key. Verify reads that same key back and compares it with the expected Is/IsNot
 * flag or bound number. GetQuickTasks links each descriptor back to its quick task, and ToCode
 * names the wrapper type and property for generated code.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    #region RibbonBar
    #region Verifications Descriptors

    #region ContextualTabGroup Descriptors

    /// <summary>
    /// Checks whether one contextual tab group is active. The step reads the group element it was
    /// built on. Index only labels the step and failure text and is not used to find the group.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "ContextualTabGroupActiveVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class ContextualTabGroupActiveVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backing field of Index, which is serialized under the name GroupIndex.
        /// </summary>
        private int index;

        public ContextualTabGroupActiveVerificationDescriptor() { }

        /// <summary>
        /// Builds a step from a captured state. A value of true becomes Is and false becomes IsNot,
        /// so passing false makes Verify expect IsActive to be false.
        /// </summary>
        public ContextualTabGroupActiveVerificationDescriptor(Element group, bool value, int index)
            : base("RibbonBarContextTabGroup", group)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.index = index;

            // Registers the group wrapper type under this step's control name. ExtractData
            // converts ControlElement to that same wrapper type.
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup));
        }

        /// <summary>
        /// DataMember stores this value as GroupIndex. Renaming the property leaves stored data
        /// readable, but changing the Name string does not.
        /// </summary>
        [Description("Get or set the context group index to validate."), DataMember(Name = "GroupIndex")]
        [Category("Behavior"), DataDriven]
        public int Index
        {
            get { return this.index; }
            // Raises the change notice with the property's own name, so this string must follow
            // any rename of the property.
            set { this.index = value; OnPropertyChanged("Index"); }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only read the state, so their text has no is/is not.
                // Verification text states the expected outcome: index 2 with IsNot gives "context
                // group'2' is not active".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("context group '{0}' avtive state", this.Index);
                }
                else
                {
                    return string.Format("context group'{0}' {1} active", this.Index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("ContextTabGroup '{0}' active verification failed", this.Index); }
        }

        /// <summary>
        /// Reads IsActive from the live group through its wrapper and stores it under the key
        /// Active. Verify reads the same key, so the two strings must stay equal.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup group =
                ControlElement.As< Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup>();

            dataStore.Add("Active", group.IsActive);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects true and IsNot expects false. The extracted flag is then compared with
            // this value.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("Active");

            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Returns the quick task that creates this kind of step.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextGroupActiveQuickTask() };
        }

        /// <summary>
        /// Generated code reads IsActive from the contextual group wrapper, the same property
        /// ExtractData reads.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup), "IsActive");
        }
    }

    #region Quick task

    /// <summary>
    /// Captures a contextual group's active state and index from the selected element, then builds
    /// a ContextualTabGroupActiveVerificationDescriptor from them.
    /// </summary>
    public class ContextGroupActiveQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isActive;
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("contextual tab group '{0}' is {1}", this.index, this.isActive ? "active" : "not active"); }
        }

        /// <summary>
        /// Both values come from fields set in Initialize, so this relies on Initialize having run
        /// first.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new ContextualTabGroupActiveVerificationDescriptor(this.ControlElement, this.isActive, this.index);
        }

        /// <summary>
        /// Always returns true, unlike the tab-count task below, whose result follows the ribbon's
        /// ContextualTabsEnabled flag.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Uses the control name RibbonBarContextTabGroup, the same name the descriptor passes
            // to its base constructor.
            base.Initialize(currentElement, "RibbonBarContextTabGroup");

            var group = ControlElement.As< Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup>();

            this.isActive = group.IsActive;
            this.index = group.Index;
            
            return true;
        }
    }

    #endregion
    #endregion

    #region ContextualGroupTabCount

    /// <summary>
    /// Checks a contextual group's tab count against a stored number. CompareType, from the base
    /// class, appears in the step text and failure message. This DataContract sets no Namespace, so
    /// the serializer's default namespace, built from the CLR namespace, applies.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "ContextualGroupTabCountVerificationDescriptor")]
    public class ContextualGroupTabCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// count backs TabCount, the expected number. index only labels the step and is serialized
        /// as GroupIndex.
        /// </summary>
        private int count;
        private int index;

        public ContextualGroupTabCountVerificationDescriptor() { }

        /// <summary>
        /// Targets the group element and registers its wrapper type, in the same way as the
        /// active-state step.
        /// </summary>
        public ContextualGroupTabCountVerificationDescriptor(Element group, int count, int index)
            : base("RibbonBarContextTabGroup", group)
        {
            this.count = count;
            this.index = index;

            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup));
        }

        /// <summary>
        /// SentenceParam marks TabCount as the extracted value named count. Verify takes the
        /// expected number through BindData by this property's name, so that string must follow any
        /// rename.
        /// </summary>
        [SentenceParam("count", IsExtractedValue = true), DataDriven]
        [DataMember(Name = "TabCount")]
        [Description("The RibbonBarContextualGroup tab count."), Category("Behavior")]
        public int TabCount
        {
            get { return this.count; }
            set { this.count = value; OnPropertyChanged("TabCount"); }
        }

        /// <summary>
        /// Serialized as GroupIndex, as in the active-state step. It is used only in the quick
        /// task's message path and is not used to locate the group.
        /// </summary>
        [Description("Get or set the context group index to validate."), DataMember(Name = "GroupIndex")]
        [Category("Behavior"), DataDriven]
        public int Index
        {
            get { return this.index; }
            set { this.index = value; OnPropertyChanged("Index"); }
        }

        /// <summary>
        /// Extraction text is fixed. Verification text shows CompareType and then TabCount, each in
        /// quotes.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "ContextualTabGroup count";
                }
                else
                {
                    return string.Format("tab count '{0}' '{1}'.", this.CompareType, this.TabCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRibbonBar: ContextualTabGroup tab count '{0}' verification failed", this.CompareType); }
        }

        /// <summary>
        /// Reads TabCount from the group wrapper and stores it under the key TabCount, which Verify
        /// reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            int actual = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup>().TabCount;
            dataStore.Add("TabCount", actual);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("TabCount");
            // The expected number is taken through BindData under the property name TabCount,
            // rather than read straight from the count field.
            int expected = BindData<int>("TabCount");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContextTabGroupTabCountQuickTask() };
        }

        /// <summary>
        /// Generated code reads TabCount from the contextual group wrapper, as ExtractData does.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup), "TabCount", "TabCount");
        }
    }

    #region Quick task

    /// <summary>
    /// Captures a contextual group's tab count and index, then builds a
    /// ContextualGroupTabCountVerificationDescriptor from them.
    /// </summary>
    public class ContextTabGroupTabCountQuickTask : RadControlQuickTask
    {
        private int count;
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("contextual tab group '{0}' tab count is '{1}'.", this.index, this.count); }
        }

        /// <summary>
        /// base.Initialize gets no control name here, unlike the active-state and text tasks.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var group = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup>();
            
            this.count = group.TabCount;
            this.index = group.Index;

            // Returns the ContextualTabsEnabled flag of the parent RadRibbonBar rather than true.
            // count and index are read before that check, whatever its outcome.
            return group.Parent<Telerik.WebAii.Controls.Html.RadRibbonBar>().ContextualTabsEnabled;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextualGroupTabCountVerificationDescriptor(this.ControlElement, this.count, this.index);
        }
    }

    #endregion
    #endregion

    #region ctx tabs enabled

    /// <summary>
    /// Captures the ribbon's ContextualTabsEnabled flag and passes it with the ribbon element to a
    /// ContextualTabsEnabled step.
    /// </summary>
    public class ContextTabsEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get { return string.Format("context tabs are {0}", this.isEnabled ? "enabled" : "not enabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextualTabsEnabled(this.ControlElement, this.isEnabled);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // typeof(RadRibbonBar).Name is "RadRibbonBar", the same literal the ribbon-level
            // descriptors pass to their base constructors.
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar).Name);

            Telerik.WebAii.Controls.Html.RadRibbonBar ribbon = this.ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            // The flag is read once here, so the created step carries the value seen at Initialize
            // time.
            this.isEnabled = ribbon.ContextualTabsEnabled;

            return true;
        }
    }
    #endregion

    #region All contextual tab groups count

    /// <summary>
    /// Counts all contextual tab groups on the ribbon and builds a group-count step tagged
    /// ContextGroupType.All.
    /// </summary>
    public class AllContextualTabGroupCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("all contextual tab group count is '{0}'.", this.count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var ribbon = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            // The count is taken when Initialize runs. Later changes on the page do not alter the
            // step built from it.
            this.count = ribbon.AllContextualTabGroups.Count;

            // The result follows ContextualTabsEnabled and is returned after count has been read.
            return ribbon.ContextualTabsEnabled;
        }

        /// <summary>
        /// Pairs ContextGroupType.All with the AllContextualTabGroups count. The active-groups task
        /// pairs Active with ActiveContextualTabGroups.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarContextualTabGroupsCount(ControlElement, this.count, ContextGroupType.All);
        }
    }

    #endregion

    #region Cointaxtual tab group text

    /// <summary>
    /// Captures a contextual group's text and index, then builds a text verification step from
    /// them.
    /// </summary>
    public class ContextualTabGroupTextQuickTask : RadControlQuickTask
    {
        private string text;
        private int index;

        protected override string DisplayMessage
        {
            // The message starts with the bare index: index 1 and text Tools give "1 text is
            // 'Tools'".
            get { return string.Format("{0} text is '{1}'", this.index, this.text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextualTabGroupTextVerificationDescriptor(ControlElement, this.index, this.text);
        }

        /// <summary>
        /// Always returns true, with the same control name as the active-state task.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarContextTabGroup");

            var group = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBarContextualTabGroup>();

            this.text = group.Text;
            this.index = group.Index;
            
            return true;
        }
    }

    #endregion

    #region Active contextual tab groups count

    /// <summary>
    /// Works like the all-groups count task, but counts ActiveContextualTabGroups and tags the step
    /// ContextGroupType.Active.
    /// </summary>
    public class ActiveContextualTabGroupCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("active contextual tab group count is '{0}'.", this.count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var ribbon = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            // Reads the active collection, not the full one. The same ribbon can give a smaller
            // number here than in the all-groups task.
            this.count = ribbon.ActiveContextualTabGroups.Count;

            return ribbon.ContextualTabsEnabled;
        }

        /// <summary>
        /// Active must stay paired with the ActiveContextualTabGroups count read in Initialize.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarContextualTabGroupsCount(ControlElement, this.count, ContextGroupType.Active);
        }
    }

    #endregion

    #region QAT MenuOpened

    /// <summary>
    /// Checks whether the ribbon's Customize Quick Access Toolbar menu is open by reading
    /// QATMenuOpened from the ribbon wrapper.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "CustomizeQATMenuOpenedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class CustomizeQATMenuOpenedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public CustomizeQATMenuOpenedVerificationDescriptor() { }

        /// <summary>
        /// Targets the ribbon element itself. A value of true maps to Is and false to IsNot.
        /// </summary>
        public CustomizeQATMenuOpenedVerificationDescriptor(Element ribbon, bool value)
            : base("RadRibbonBar", ribbon)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName,
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar));
        }

        /// <summary>
        /// Extraction text names only the opened state. Verification text gives "menu is opened" or
        /// "menu is not opened".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'Customize Quick Access Toolbar' opened state");
                }
                else
                {
                    return string.Format("'Customize Quick Access Toolbar' menu {0} opened", IsOrIsNot == SimpleBooleanLogic.Is ? "is"
                        : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("'Customize Quick Access Toolbar' opened verification failed"); }
        }

        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            Telerik.WebAii.Controls.Html.RadRibbonBar ribbon =
                ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();

            // Stores QATMenuOpened under the key QATMenuOpened, the key Verify reads.
            dataStore.Add("QATMenuOpened", ribbon.QATMenuOpened);
        }

        /// <summary>
        /// Expected is true for Is and false for IsNot. It is compared with the flag extracted from
        /// the ribbon.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("QATMenuOpened");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new QATMenuOpenedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBar), "QATMenuOpened");
        }
    }

    #region Quick task

    /// <summary>
    /// Captures whether the customize menu is open and builds a
    /// CustomizeQATMenuOpenedVerificationDescriptor from that state.
    /// </summary>
    public class QATMenuOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isOpened;

        protected override string DisplayMessage
        {
            get { return string.Format("'Customize Quick Access Toolbar' is {0}", this.isOpened ? "opened" : "not opened"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CustomizeQATMenuOpenedVerificationDescriptor(this.ControlElement, this.isOpened);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar).Name);

            Telerik.WebAii.Controls.Html.RadRibbonBar ribbon =
                ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            this.isOpened = ribbon.QATMenuOpened;

            // Returns QATEnabled. isOpened is read before this, whether the toolbar is enabled or
            // not.
            return ribbon.QATEnabled;
        }
    }

    #endregion
    #endregion

    #region QAT item active

    /// <summary>
    /// Checks whether one quick access toolbar menu item is active. The item text is carried only
    /// for the step's text.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "QATItemActive", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class QATItemActive : IsOrIsNotVerificationDescriptor
    {
        private string text;

        public QATItemActive() { }

        /// <summary>
        /// The base gets the control name RibbonBarQATMenuItem and the item element. The registered
        /// wrapper is RadRibbonBarQATMenuItem, the type ExtractData converts to.
        /// </summary>
        public QATItemActive(Element item, bool value, string text)
            : base("RibbonBarQATMenuItem", item)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.text = text;

            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBarQATMenuItem));
        }

        /// <summary>
        /// ReadOnly(true) shows ItemText as read-only in a property grid. It is serialized as
        /// ItemText and appears only in Description.
        /// </summary>
        [Description("The text of the item."), DataMember(Name = "ItemText")]
        [Category("Behavior"), DataDriven, ReadOnly(true)]
        public string ItemText
        {
            get { return this.text; }
            set { this.text = value; OnPropertyChanged("ItemText"); }
        }

        /// <summary>
        /// Verification text quotes the item text: text Save with Is gives "quick access toolbar
        /// item 'Save' is active".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("quick access toolbar item active state");
                }
                else
                {
                    return string.Format("quick access toolbar item '{0}' {1} active", ItemText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRibbonBarQATItem active verification failed"); }
        }

        /// <summary>
        /// Stores the item's Active flag under QATMenuItemActive, the key Verify reads.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            dataStore.Add("QATMenuItemActive", ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBarQATMenuItem>().Active);
        }

        /// <summary>
        /// Expected is true for Is and false for IsNot, and it is compared with the stored Active
        /// flag.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("QATMenuItemActive");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new QATMenuItemActiveQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBarQATMenuItem), "Active");
        }
    }

    #region Quick task

    /// <summary>
    /// Captures a toolbar menu item's active state and text, then builds a QATItemActive step from
    /// them.
    /// </summary>
    public class QATMenuItemActiveQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isActive;
        private string text;

        protected override string DisplayMessage
        {
            get { return string.Format("quick access toolbar item '{0}' is {1}", this.text, this.isActive ? "active" : "not active"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new QATItemActive(ControlElement, this.isActive, this.text);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar).Name);

            Telerik.WebAii.Controls.Html.RadRibbonBarQATMenuItem item =
                ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBarQATMenuItem>();

            // Both values are read from the item wrapper once. Initialize then returns true
            // whatever their values are.
            this.isActive = item.Active;
            this.text = item.Text;

            return true;
        }
    }

    #endregion
    #endregion

    #region QAT

    /// <summary>
    /// Checks whether the ribbon's quick access toolbar is enabled through the wrapper's QATEnabled
    /// property.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RibbonBarEnabledQATVerificationDescriptor", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarEnabledQATVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public RibbonBarEnabledQATVerificationDescriptor() { }

        public RibbonBarEnabledQATVerificationDescriptor(Element ribbonBar,
            bool value)
            : base("RadRibbonBar", ribbonBar)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar));
        }

        /// <summary>
        /// Verification text puts is or is not in quotes, so IsNot gives "QuickAccessToolBar 'is
        /// not' enabled".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("QuickAccessToolBar enabled state");
                }
                else
                {
                    return string.Format("QuickAccessToolBar '{0}' enabled",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RibbonBar QuickAccessToolBar verification failed");}
        }

        /// <summary>
        /// Stores QATEnabled under the key of the same name, which Verify reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            Telerik.WebAii.Controls.Html.RadRibbonBar ribbonBar =
                ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();

            dataStore.Add("QATEnabled", ribbonBar.QATEnabled);
        }

        /// <summary>
        /// Expected is true for Is and false for IsNot.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("QATEnabled");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new QATEnabledQuickTask()};
        }

        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBar), "QATEnabled");
        }
    }

    #region Quick Task

    /// <summary>
    /// Captures QATEnabled and builds the enabled-state step. Initialize returns true even when the
    /// flag is false, so a disabled toolbar still yields an IsNot step.
    /// </summary>
    public class QATEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get { return string.Format("quick access toolbar is {0}", this.isEnabled ? "enabled" : "not enabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarEnabledQATVerificationDescriptor(this.ControlElement, this.isEnabled);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar).Name);

            Telerik.WebAii.Controls.Html.RadRibbonBar ribbon = this.ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            this.isEnabled = ribbon.QATEnabled;
            return true;
        }
    }

    #endregion
    #endregion

    #region QAT button count

    /// <summary>
    /// Compares the quick access toolbar's button count with a stored number. The step's property
    /// is QuickAccessButtonCount, and the wrapper property it reads is QATButtonCount.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RibbonBarQuickAccessButtonCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarQuickAccessButtonCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        public RibbonBarQuickAccessButtonCountVerificationDescriptor() { }

        public RibbonBarQuickAccessButtonCountVerificationDescriptor(Element ribbonBar, int count)
            : base("RadRibbonBar", ribbonBar)
        {
            this.count = count;

            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar));
        }

        /// <summary>
        /// Serialized and bound as QuickAccessButtonCount. Verify's BindData call and the ToCode
        /// call use that same name.
        /// </summary>
        [Description("The RibbonBar quick access button count."), DataMember(Name="QuickAccessButtonCount")]
        [SentenceParam("count", IsExtractedValue = true), Category("Behavior"), DataDriven]
        public int QuickAccessButtonCount
        {
            get { return this.count; }
            set { this.count = value; OnPropertyChanged("QuickAccessButtonCount"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "quick access button count";
                }
                else
                {
                    // Verification text shows CompareType and the expected count, each in quotes.
                    return string.Format("quick access button count '{0}' '{1}'.", this.CompareType, this.QuickAccessButtonCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadRibbonBar: quick access button count '{0}' verification failed", this.CompareType); }
        }

        /// <summary>
        /// Reads QATButtonCount from the ribbon and stores it under QuickAccessButtonCount, the key
        /// Verify reads.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            int actual = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>().QATButtonCount;
            dataStore.Add("QuickAccessButtonCount", actual);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("QuickAccessButtonCount");
            // The expected number comes through BindData by the property name, not straight from
            // the count field.
            int expected = BindData<int>("QuickAccessButtonCount");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonBarQuickAccessButtonCountQuickTask() };
        }

        /// <summary>
        /// Generated code uses the property name QATButtonCount, the one ExtractData reads, with the
        /// bound name QuickAccessButtonCount. The extra true flag is passed only here, among the calls shown.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBar), "QATButtonCount", "QuickAccessButtonCount",
                true);
        }
    }

    #region Quick task

    /// <summary>
    /// Captures the toolbar button count and builds a
    /// RibbonBarQuickAccessButtonCountVerificationDescriptor from it.
    /// </summary>
    public class RibbonBarQuickAccessButtonCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("quick access button count is '{0}'.", this.count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var ribbon = ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            this.count = ribbon.QATButtonCount;

            // Returns QATEnabled after the count has been read, so the result follows the
            // toolbar's enabled flag.
            return ribbon.QATEnabled;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarQuickAccessButtonCountVerificationDescriptor(this.ControlElement, this.count);
        }
    }

    #endregion

    #endregion

    #region RibbonBarMinimized

    /// <summary>
    /// Checks whether the ribbon is minimized through the wrapper's Minimized property.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RibbonBarMinimizedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarMinimizedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public RibbonBarMinimizedVerificationDescriptor() { }

        /// <summary>
        /// Targets the ribbon element. A value of true maps to Is and false to IsNot.
        /// </summary>
        public RibbonBarMinimizedVerificationDescriptor(Element ribbonBar,
            bool value)
            : base("RadRibbonBar", ribbonBar)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(Telerik.WebAii.Controls.Html.RadRibbonBar));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("RibbonBar minimized state");
                }
                else
                {
                    return string.Format("RibbonBar '{0}' minimized",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RibbonBar minimized verification failed"); }
        }

        /// <summary>
        /// Stores Minimized under the key Minimized, which Verify reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            Telerik.WebAii.Controls.Html.RadRibbonBar ribbonBar =
                ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();

            dataStore.Add("Minimized", ribbonBar.Minimized);
        }

        /// <summary>
        /// Expected is true for Is and false for IsNot.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("Minimized");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MinimizedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBar), "Minimized");
        }
    }

    #region Quick task

    /// <summary>
    /// Captures the ribbon's Minimized flag and builds a RibbonBarMinimizedVerificationDescriptor
    /// from it.
    /// </summary>
    public class MinimizedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isMinimized;

        protected override string DisplayMessage
        {
            // A false flag reads "is maximized". The descriptor's own text for the same case says
            // "'is not' minimized".
            get { return string.Format("is {0}", isMinimized ? "minimized" : "maximized"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarMinimizedVerificationDescriptor(ControlElement, this.isMinimized);
        }

        /// <summary>
        /// Always returns true, with no enabled-flag check, unlike the count tasks.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadRibbonBar).Name);

            Telerik.WebAii.Controls.Html.RadRibbonBar ribbon = this.ControlElement.As<Telerik.WebAii.Controls.Html.RadRibbonBar>();
            this.isMinimized = ribbon.Minimized;

            return true;
        }
    }

    #endregion
    #endregion

    #endregion
    #endregion
}
