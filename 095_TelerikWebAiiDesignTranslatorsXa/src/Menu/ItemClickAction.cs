/*
 * Records and replays a click on a menu item. The constructor stores a text description of the
 * item. It also decides once, by looking for an IPopup ancestor, whether the item sits inside a
 * popup. That flag then picks the click path in both Execute and ToCode, so replay and generated
 * code take the same path. Both values are data members and are kept when the step is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    [Serializable]
    [DataContract(Name = "RadMenuItemClickAction")]
    public class ItemClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Text shown in the step description; it may be null or empty.
        /// </summary>
        private string itemDescription;
        /// <summary>
        /// True when an IPopup ancestor was found at construction time. It chooses the click path
        /// in Execute and ToCode.
        /// </summary>
        private bool isInPopup;

        /// <summary>
        /// Leaves ItemDescription null and IsInPopup false until the data members are assigned.
        /// </summary>
        public ItemClickAction()
        {
        }

        public ItemClickAction(FrameworkElement target, string itemDescription)
            : base("radmenuitem", typeof(IRadMenuItem), target)
        {
            this.itemDescription = itemDescription;

            // A null result means the item has no popup ancestor, so the item is treated as a
            // regular menu item.
            IPopup menuPopup = ControlElement.Parent<IPopup>();
            this.isInPopup = menuPopup == null ? false : true;
        }

        [Category("Execution")]
        [Description("The description of the item to click.")]
        [DataMember(Name = "ItemDescription")]
        [ReadOnly(true)]
        public string ItemDescription
        {
            get { return itemDescription; }
            set { itemDescription = value; }
        }

        [Category("Execution")]
        [DataMember(Name = "IsInPopup")]
        [Description("Determines whether the item is in popup (ContextMenu).")]
        public bool IsInPopup
        {
            get { return isInPopup; }
            set 
            {
                // Raises the change notification so bound editors see the new value;
                // ItemDescription's setter raises none.
                isInPopup = value;
                this.OnPropertyChanged("IsInPopup");
            }
        }

        protected override string Description
        {
            get
            {
                // A description of Open gives "'Open' click action.", while null or empty gives
                // "click action.".
                string itemDescr = string.IsNullOrEmpty(ItemDescription) ? string.Empty : string.Format("'{0}' ", ItemDescription);
                return string.Format("{0}click action.", itemDescr);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // Items outside a popup are clicked through the IRadMenuItem wrapper. Popup items get
            // a user-level click on the element.
            if (isInPopup == false)
            {
                ControlElement.CastAs<IRadMenuItem>().Click();
            }
            else
            {
                // We should use User.Click for context menus because the context menu has OwnerObject property set as a frameworkelement.
                ControlElement.User.Click();
            }
        }

        public override void ToCode()
        {
            // Uses the same split as Execute: code that invokes Click on the target, or a plain
            // target click for popup items.
            if (isInPopup == false)
            {
                base.ToCodeTargetInvokeMethod("Click");
            }
            else
            {
                // We should use User.Click for context menus because the context menu has OwnerObject property set as a frameworkelement
                base.ToCodeTargetClick();
            }
        }
    }
}
