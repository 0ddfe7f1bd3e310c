/*
 * Recognises items inside a Kendo list view during recording and turns clicks on them into
 * replayable steps. The item translator matches elements tied to a data-role=listview parent and
 * names the list view translator as its parent. Each click becomes a KendoListViewItemClick that
 * carries the item's index. On replay that action clicks the resolved item, and in code it emits a
 * matching MouseClick call. Items offer one verification, the selected-state check.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System.Runtime.Serialization;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    public class KendoUIListViewItemTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {

        /// <summary>
        /// Built on the first read of Locators and then reused, so each translator instance creates
        /// its find expressions once.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression element = new HtmlFindExpression(new string[] { "class=~" });
                    HtmlFindExpression parent = new HtmlFindExpression(new string[] { "data-role=listview" });
                    // Ties the item expression to the data-role=listview parent expression, so a
                    // match depends on that relation as well as on the item's own attributes.
                    HierarchyConstraint constraint = new HierarchyConstraint(parent, -1);
                    element.AddHierarchyConstraint(constraint);

                    findExpressions = new HtmlFindExpression[] { element };
                }
                return findExpressions;
            }
        }
        public override Type ControlType
        {
            get { return typeof(KendoListViewItem); }
        }
        public override Type[] ParentLocators
        {
            // Places this translator under the list view translator registered in the same group.
            get { return new Type[] { typeof(KendoUIListViewTranslator)}; }
        }
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] 
                {
                };
            }
        }
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element el = command.Element as Element;
            string classValue = el.CssClassAttributeValue;
            // Only clicks are translated. Any other command leaves recordedDescriptor null and
            // returns false, so this translator records nothing for it.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The index is read from the located item element (translatorLocatorElement), not
                // from command.Element, which can be a different element.
                KendoListViewItem candidateControl = translatorLocatorElement.As<KendoListViewItem>();
                recordedDescriptor = new KendoListViewItemClick(translatorLocatorElement, candidateControl.ListviewItemIndex);
                return true;
            }
            return false;
        }
        public Type[] GetVerifications()
        {
            // The selected-state check is the only verification offered for a located item.
            return new Type[] { typeof(KendoUIListviewItemSelectedVerificationDescriptor)};
        }
    }
}
namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    [DataContract(Name = "KendoListViewItemClick")]
    [Serializable]
    public class KendoListViewItemClick : KendoUIAction
    {
        /// <summary>
        /// The item's position, used in the step text. Execute does not use it to find the item; it
        /// clicks whatever ControlElement resolves to.
        /// </summary>
        private int index = 0;

        /// <summary>
        /// Record action
        /// </summary>
        public KendoListViewItemClick(Element itemElement, int index) : base("ListViewItem", itemElement)
        {
            this.index = index; 
            // Registers KendoListViewItem as the control type under this step's control name.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoListViewItem));
        }
        /// <summary>
        /// Ctor
        /// </summary>
        public KendoListViewItemClick()
            : base()
        { 
        }

        #region Properties (1)

        /// <summary>
        /// Gets or sets the index of the item
        /// </summary>
        [DataMember(Name = "Index")]
        [Category("Behavior")]
        [Description("The text of the panel: available for vizualization only")]
        [DataDriven]
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                // The notification uses the property's own name, so the two must be renamed
                // together.
                OnPropertyChanged("Index");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description for this action
        /// </summary>
        protected override string Description
        {
            // For index 2 the step reads " Click on ListViewItem with index '2'".
            get { return string.Format(" Click on ListViewItem with index '{0}'",Index); }
        }
        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {

            KendoListViewItem panelBarItem = ControlElement.As<KendoListViewItem>();

            panelBarItem.MouseClick();

        }
        /// <summary>
        /// Generate code
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Generated code calls MouseClick on a KendoListViewItem, matching what Execute does.
            InvokeMethod("ListViewItem", typeof(KendoListViewItem), true, "MouseClick");
        }
    }
}
