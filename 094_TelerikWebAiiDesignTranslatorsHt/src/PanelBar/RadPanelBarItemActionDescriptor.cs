/*
 * Describes one recorded action on a panel bar item, and replays it or generates code for it.
 * PanelBarItemTranslator chooses the constructor: the plain one for Expand, Collapse, Select or
 * Focus, the URL one for Navigate, and the boolean one for expand handle clicks. Execute gets the
 * live RadPanelBarItem and either clicks its expand handle or performs the action named by
 * ActionType. ToCode writes the base code and then calls the method named after the action.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    [Serializable]
    [DataContract(Name = "RadPanelBarItemActionDescriptor", Namespace =
      "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    public class RadPanelBarItemActionDescriptor : RadControlAction
    {
        /// <summary>
        /// All three constructors pass "RadPanelBarItem" to the base and map that name to
        /// RadPanelBarItem.
        /// </summary>
        public RadPanelBarItemActionDescriptor(Element panelBarItem, PanelBarItemActionType actionType, string itemText)
            : base("RadPanelBarItem", panelBarItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        /// <summary>
        /// navigateUrl feeds only the Navigate description; Execute calls Navigate() without it.
        /// </summary>
        public RadPanelBarItemActionDescriptor(Element panelBarItem, PanelBarItemActionType actionType, string itemText, string navigateUrl)
            : base("RadPanelBarItem", panelBarItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            this.navigateUrl = navigateUrl;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        /// <summary>
        /// With isClickOnExpandHandler true, Execute clicks the expand handle whatever ActionType
        /// holds.
        /// </summary>
        public RadPanelBarItemActionDescriptor(Element panelBarItem, PanelBarItemActionType actionType, string itemText, bool isClickOnExpandHandler)
            : base("RadPanelBarItem", panelBarItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            this.handler = isClickOnExpandHandler;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        private string text;
        private string navigateUrl;
        private bool handler;

        private PanelBarItemActionType actionType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadPanelBarItemActionDescriptor() 
            : base()
        {
        }

        /// <summary>
        /// Takes precedence in Execute: when true, ActionType is ignored and only ClickHandler
        /// runs.
        /// </summary>
        [Category("Behavior")]
        [Description("When set, will simulate click on the expand handler")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [DataMember]
        public bool IsClickOnExpandHandler
        {
            get { return handler; }
            set
            {
                handler = value;
                OnPropertyChanged("IsClickOnExpandHandler");
            }
        }

        /// <summary>
        /// Picks the replayed behaviour in Execute and the method emitted by ToCode.
        /// </summary>
        [Category("Behavior")]
        [Description("The action type of the panelbar item.")]
        [PrimaryProperty]
        [DataMember(Name = "ActionType")]
        public PanelBarItemActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        [Category("Behavior")]
        [Description("The text of the panelbar item: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }

        [Category("Behavior")]
        [Description("Navigate url of the panelbar item: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "NavigateUrl")]
        public string NavigateUrl
        {
            get { return navigateUrl; }
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }

        /// <summary>
        /// Only Navigate adds the target, e.g. "'Home' action -&gt; 'Navigate' to
        /// '&lt;NavigateUrl&gt;'"; every other action shows just the item text and action name.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (ActionType == PanelBarItemActionType.Navigate)
                {
                    return string.Format("'{0}' action -> '{1}' to '{2}'",
                        ItemText, ActionType.ToString(), NavigateUrl);
                }

                return string.Format("'{0}' action -> '{1}'",
                    ItemText, ActionType.ToString());
            }
        }

        /// <summary>
        /// Override this method to inject custom execution logic based on the settings of this action descriptor.
        /// </summary>
        /// <param name="browser">Current browser instance.</param>
        public override void Execute(Browser browser)
        {
            RadPanelBarItem panelBarItem = ControlElement.As<RadPanelBarItem>();

            if (IsClickOnExpandHandler)
            {
                panelBarItem.ClickHandler();
                return;
            }

            // Expand, Collapse and Select all replay as a plain Click, so the item's current state
            // decides the outcome; Focus and Navigate call their own methods.
            switch (ActionType)
            {
                case PanelBarItemActionType.Expand:
                    panelBarItem.Click();
                    break;
                case PanelBarItemActionType.Collapse:
                    panelBarItem.Click();
                    break;
                case PanelBarItemActionType.Select:
                    panelBarItem.Click();
                    break;
                case PanelBarItemActionType.Focus:
                    panelBarItem.Focus();
                    break;
                case PanelBarItemActionType.Navigate:
                    panelBarItem.Navigate();
                    break;
            }
        }
        /// <summary>
        /// Unlike Execute, the generated code calls a method named after the action, such as Expand
        /// or Collapse, rather than a click.
        /// </summary>
        public override void ToCode()
        {
            // The base output comes first; the action's method call is then added after it.
            base.ToCode();

            switch (ActionType)
            {
                case PanelBarItemActionType.Expand:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItem), true, "Expand");
                    break;

                case PanelBarItemActionType.Collapse:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItem), true, "Collapse");
                    break;

                case PanelBarItemActionType.Select:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItem), true, "Select");
                    break;
                case PanelBarItemActionType.Focus:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItem), true, "Focus");
                    break;
                case PanelBarItemActionType.Navigate:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItem), true, "Navigate");
                    break;
            }
        }
    }
}
