using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// Specifies different action types for RadMenuItem.
    /// </summary>
    public enum MenuItemActionType
    {
        /// <summary>
        /// Open a menu item.
        /// </summary>
        Open,
        /// <summary>
        /// Close a menu item.
        /// </summary>
        Close,
        /// <summary>
        /// Set focus on a menu item.
        /// </summary>
        Focus,
        /// <summary>
        /// Performs a click on the current menu item.
        /// </summary>
        Click
    }

    /// <summary>
    /// MenuItemAction implements <see cref="ControlAction"/> that deals with
    /// RadMenuItemHtmlControll.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuItemActionDescriptor")]
    public class MenuItemActionDescriptor : RadControlAction
    {
        private string text;
        private MenuItemActionType actionType;

        /// <summary>
        /// Represents a RadMenuItem action Descriptor, descriptor.
        /// </summary>
        /// <param name="testMenuItem">
        /// The menu item element.
        /// </param>
        /// <param name="actionType">
        /// The menu item action type.
        /// </param>
        /// <param name="itemText">
        /// The menu item text.
        /// </param>
        public MenuItemActionDescriptor(Element testMenuItem, MenuItemActionType actionType, string itemText)
            : base("RadMenuItem", testMenuItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            // The map key is the control name passed to the base constructor, so the recorded
            // element is resolved as a RadMenuItemHtmlControl when the step runs.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItemHtmlControl));
        }        

        /// <summary>
        /// Represents a RadMenuItem action Descriptor, descriptor.
        /// </summary>
        public MenuItemActionDescriptor()
        {
        }

        #region Descriptor Properties

        /// <summary>
        /// The menu item action type.
        /// </summary>
        [Category("Behavior")]
        [Description("The menu item action type.")]
        [DataMember()]
        public MenuItemActionType ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                this.actionType = value;
                // Raising the change notice lets the designer refresh the step description and
                // save the new action type.
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// The menu item text.
        /// </summary>
        [Category("Behavior")]
        [Description("The menu item text.")]
        [DataMember(Name = "Text")]
        [DataDriven]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                this.OnPropertyChanged("Text");
            }
        }

        #endregion

        # region Implementation of ControlAction

        /// <summary>
        /// Gets the action description.
        /// </summary>
        protected override string Description
        {
            // For example, an item "File" with Open gives "item 'File' action -> 'Open'".
            get { return string.Format("item '{0}' action -> '{1}'", Text, this.ActionType); }
        }


        /// <summary>
        /// Executes the action
        /// </summary>
        public override void Execute(Browser browser)
        {
            // Wraps the stored element as a menu item control on every run, so the action acts on
            // the element as it stands at replay time.
            RadMenuItemHtmlControl menuItem = this.ControlElement.As<RadMenuItemHtmlControl>();

            // Each action type maps to one control method; a new enum value not added here runs no
            // action and raises no error.
            switch (this.ActionType)
            {
                case MenuItemActionType.Open:
                    menuItem.Open();
                    break;
                case MenuItemActionType.Close:
                    menuItem.Close();
                    break;
                case MenuItemActionType.Focus:
                    menuItem.Focus();
                    break;
                case MenuItemActionType.Click:
                    menuItem.Click();
                    break;
            }
        }

        /// <summary>
        /// Generates Automation Code for this descriptor
        /// </summary>
        public override void ToCode()
        {
            // The base call must come first so that the generated call to the menu item method
            // follows the code it writes.
            base.ToCode();

            // This switch must stay in step with the one in Execute, so that the generated code
            // does the same thing as the replayed step.
            switch (this.ActionType)
            {
                case MenuItemActionType.Open:
                    InvokeMethod("RadMenuItem", typeof(RadMenuItemHtmlControl), true, "Open");
                    break;
                case MenuItemActionType.Close:
                    InvokeMethod("RadMenuItem", typeof(RadMenuItemHtmlControl), true, "Close");
                    break;
                case MenuItemActionType.Focus:
                    InvokeMethod("RadMenuItem", typeof(RadMenuItemHtmlControl), true, "Focus");
                    break;
                case MenuItemActionType.Click:
                    InvokeMethod("RadMenuItem", typeof(RadMenuItemHtmlControl), true, "Click");
                    break;
            }
        }

        #endregion
    }
}
