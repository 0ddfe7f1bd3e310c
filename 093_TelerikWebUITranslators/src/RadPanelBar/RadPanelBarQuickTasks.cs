/*
 * Three RadPanelBar quick tasks, each of which snapshots one value in Initialize and hands it to a
 * verification descriptor in GetTask. PanelBarAllItemsCountQuickTask counts every item of the
 * whole panel bar. ItemIndexQuickTask and ItemEnabledQuickTask bind to a single "RadPanelBarItem"
 * and record its index or its enabled state together with its text. DisplayMessage shows the
 * stored values, so Initialize must run before it.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class PanelBarAllItemsCountQuickTask : RadControlQuickTask
    {
        private Int32 count;

        protected override string DisplayMessage
        {
            get { return string.Format("all items count is '{0}'", count); }
        }

        public override bool Initialize(Element currentElement)
        {
            // Unlike the item tasks below, this base call passes no control type name; the
            // resulting ControlElement is then treated as a RadPanelBarHtmlControl.
            base.Initialize(currentElement);

            // Obtain the target RadPanelBar control
            var panelBarControl = ControlElement.As<RadPanelBarHtmlControl>();

            // Obtain the current value
            count = panelBarControl.AllItems.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Return a verification descriptor
            return new PanelBarItemsCountVerificationDescriptor(ControlElement, count, PanelItemType.All);
        }
    }
    
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        private string itemText;
        private Int32 itemIndex;

        protected override string DisplayMessage
        {
            // An item "Mail" at index 2 gives "'Mail' index is '2'".
            get { return string.Format("'{0}' index is '{1}'", itemText, itemIndex); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Return a verification descriptor
            return new PanelBarItemIndexVerificationDescriptor(ControlElement, itemIndex, itemText);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPanelBarItem");
            RadPanelBarItemHtmlControl items = currentElement.As<RadPanelBarItemHtmlControl>();
            // Index and text come from the element passed in, not from ControlElement.
            itemIndex = items.Index;
            itemText = items.Text;
            return true;
        }
    }

    public class ItemEnabledQuickTask : RadControlQuickTask
    {
        private string itemText;
        private Boolean isEnabled;

        protected override string DisplayMessage
        {
            // A disabled item reads "'Mail' is disabled" rather than using a "not" form.
            get { return string.Format("'{0}' is {1}", itemText, isEnabled ? "enabled" : "disabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Return a verification descriptor
            return new PanelBarItemStateVerificationDescriptor(
                ControlElement, PanelBarItemState.Enabled, isEnabled, itemText);            
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadPanelBarItem");
            RadPanelBarItemHtmlControl items = currentElement.As<RadPanelBarItemHtmlControl>();
            isEnabled = items.Enabled;
            itemText = items.Text;
            return true;
        }
    }    
}
