/*
 * Provides a quick task that checks a toolbar's root item count, and an action descriptor that
 * clicks or focuses a toolbar item. The quick task reads RootItems.Count from the toolbar in
 * Initialize, and GetTask passes that count with the Root type to a count verification descriptor.
 * The action descriptor keeps its action type and item index as serialized properties. Execute
 * performs the action on the item control, and ToCode emits a call to the method of the same name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadToolBar
{
    #region ToolBarRootItemsCountQuickTask
    /// <summary>
    /// A Quick Task to create a <see cref="ToolBarItemsCountVerificationDescriptor"/>
    /// from root-level items only.
    /// </summary>
    public class ToolBarRootItemsCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Root item count captured in Initialize, which must run before the message or GetTask
        /// reads it.
        /// </summary>
        private int count;

        protected override String DisplayMessage
        {
            get { return String.Format("toolbar root items count is '{0}'", count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarItemsCountVerificationDescriptor(this.ControlElement, count, 
                                                                    ToolBarItemsType.Root);
        }

        public override bool Initialize(Element currentElement)
        {
            // Uses the base Initialize overload that takes no control name.
            base.Initialize(currentElement);

            RadToolBarHtmlControl control = currentElement.As<RadToolBarHtmlControl>();
            count = control.RootItems.Count;

            // Reports success for any count, zero included.
            return true;
        }
    }
    #endregion

    #region ToolBarItemActionDescriptor
    [System.Serializable, DataContract(Name="ToolBarItemActionDescriptor")]
    public class ToolBarItemActionDescriptor : RadControlAction
    {
        int index;
        /// <summary>
        /// Decides what Execute does and which method name ToCode emits.
        /// </summary>
        ToolBarItemActionType actionType;

        public ToolBarItemActionDescriptor(Element toolBarItem, ToolBarItemActionType actionType, int index)
                : base("RadToolBarItem", toolBarItem)
        {
            this.actionType = actionType;
            this.index = index;

            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItemHtmlControl));
        }

        public ToolBarItemActionDescriptor()
                : base()
        {
        }

        [DataMember(Name="ActionType")]
        [Description("The action type of the toolbar item.")]
        [Category("Behavior")]
        public ToolBarItemActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        [DataMember(Name="ItemIndex")]
        [Description("The index of the toolbar item.")]
        [ReadOnly(true)]
        [DataDriven, Category("Behavior")]
        public int ItemIndex
        {
            // The index only appears in the description; Execute acts on ControlElement.
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override String Description
        {
            get
            {
                return string.Format("item '{0}' action -> '{1}'", 
                                        ItemIndex, ActionType.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            RadToolBarItemHtmlControl toolBarItem = ControlElement.As<RadToolBarItemHtmlControl>();

            // An action type other than Click or Focus falls through, and Execute does nothing.
            switch (ActionType)
            {
                case ToolBarItemActionType.Click:
                    ((HtmlControl)toolBarItem).Click();
                    break;

                case ToolBarItemActionType.Focus:
                    toolBarItem.Focus();
                    break;

            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Stays empty for any action type other than Click or Focus.
            string methodToInvoke = string.Empty;

            switch (ActionType)
            {
                case ToolBarItemActionType.Click:
                    methodToInvoke = "Click";
                    break;

                case ToolBarItemActionType.Focus:
                    methodToInvoke = "Focus";
                    break;
            }

            // The generated call invokes a method chosen by its name as a string, on the item
            // control type.
            InvokeMethod("RadToolBarItem", typeof(RadToolBarItemHtmlControl), true, methodToInvoke);
        }
    }
    #endregion
}
