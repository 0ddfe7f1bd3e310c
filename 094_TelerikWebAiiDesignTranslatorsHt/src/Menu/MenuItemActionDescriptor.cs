/*
 * Describes one recorded action on a RadMenuItem and replays it. ActionType chooses the action:
 * Open, Close, Focus, Click or Navigate. Execute replays it on the live page by calling the
 * RadMenuItem method of the same name. ToCode emits a call to that same method. Text and
 * NavigateUrl feed only Description. RadMenuItemTranslator creates these descriptors while
 * recording: it uses the four-argument constructor for Navigate and the three-argument one for the
 * other actions.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "MenuItemActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Item text captured when the action was recorded. Only Description reads it; Execute does
        /// not use it.
        /// </summary>
        private string text;
        /// <summary>
        /// Stays null unless the four-argument constructor or the setter supplies it. Description
        /// shows it only for Navigate.
        /// </summary>
        private string navigateUrl;
        /// <summary>
        /// Selects both the method Execute calls and the method call ToCode generates.
        /// </summary>
        private MenuItemActionType actionType;

        #region Constructors

        /// <summary>
        /// Registers RadMenuItem as the control type under ControlName. The base class receives the
        /// name "RadMenuItem" and the element of the recorded item.
        /// </summary>
        public MenuItemActionDescriptor(Element testMenuItem, MenuItemActionType actionType, string itemText) : base(
                                                                                                                   "RadMenuItem",
                                                                                                                   testMenuItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            this.TargetsCustomControlTypes.Add(ControlName, typeof (RadMenuItem));
        }



        /// <summary>
        /// Same as the three-argument constructor, but it also keeps the item's URL so Description
        /// can show where a Navigate action goes.
        /// </summary>
        public MenuItemActionDescriptor(Element testMenuItem, MenuItemActionType actionType, string itemText, string navigateUrl) : base(
                                                                                                                   "RadMenuItem",
                                                                                                                   testMenuItem)
        {
            this.actionType = actionType;
            this.text = itemText;
            this.navigateUrl = navigateUrl;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }

        /// <summary>
        /// Leaves every field at its default: actionType is the enum's zero value and both strings
        /// are null. No control type is registered here.
        /// </summary>
        public MenuItemActionDescriptor()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Menu action.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMember]
        [Category("Behavior")]
        [Description("The menu item action type.")]
        public MenuItemActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "Text")]
        [Category("Behavior")]
        [Description("The menu item text: available for vizualization only")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets or sets the navigate url.
        /// </summary>
        /// <value>The navigate url.</value>
        [Description("Navigate url of the item: available for vizualization only")]
        [Category("Behavior")]
        [DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "NavigateUrl")]
        public string NavigateUrl
        {
            get { return navigateUrl; }
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }

        #endregion

        protected override string Description
        {
            get
            {
                // Only Navigate appends the URL part. For example, Text "Home" with Click gives
                // "item 'Home' action -> 'Click'".
                if (ActionType == MenuItemActionType.Navigate)
                {
                    return String.Format("item '{0}' action -> '{1}' to '{2}'",  this.Text, ActionType.ToString(), NavigateUrl);
                }
                return String.Format("item '{0}' action -> '{1}'",  this.Text, ActionType.ToString());
            }
        }

        /// <summary>
        /// Views the located element as a RadMenuItem and calls the method named after ActionType.
        /// A value not listed in the switch does nothing.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadMenuItem testMenuItem = ControlElement.As<RadMenuItem>();

            switch (ActionType)
            {
                case MenuItemActionType.Open:
                    testMenuItem.Open();
                    break;
                case MenuItemActionType.Close:
                    testMenuItem.Close();
                    break;
                case MenuItemActionType.Focus:
                    testMenuItem.Focus();
                    break;
                case MenuItemActionType.Click:
                    testMenuItem.Click();
                    break;
                case MenuItemActionType.Navigate:
                    testMenuItem.Navigate();
                    break;
            }
        }
        
        public override void ToCode()
        {
            // The base code is emitted first, before the method call.
            base.ToCode();
            // This switch must list the same cases as the one in Execute; otherwise replay and
            // generated code would disagree for that action.
            switch (ActionType)
            {
                case MenuItemActionType.Open:
                    this.InvokeMethod("RadMenuItem", typeof (RadMenuItem), true, "Open");
                    break;
                case MenuItemActionType.Close:
                    this.InvokeMethod("RadMenuItem", typeof(RadMenuItem), true, "Close");
                    break;
                case MenuItemActionType.Focus:
                    this.InvokeMethod("RadMenuItem", typeof(RadMenuItem), true, "Focus");
                    break;
                case MenuItemActionType.Click:
                    this.InvokeMethod("RadMenuItem", typeof(RadMenuItem), true, "Click");
                    break;
                case MenuItemActionType.Navigate:
                    this.InvokeMethod("RadMenuItem", typeof(RadMenuItem), true, "Navigate");
                    break;
            }
        }
    }
}
