/*
 * Records and replays a click on a top-level Kendo menu item. The step keeps the item's text for
 * display, left-clicks the element resolved from ControlElement when executed, and in generated
 * code invokes Select on a KendoMenuItem. Serialized steps are matched by the data contract name
 * KendoMenuToggleState, not by the class name.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using Telerik.TestingFramework.Controls.KendoUI;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Menu;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    /// <summary>
    /// Descriptor that defines a Kendo Menu action
    /// </summary>
    [DataContract(Name = "KendoMenuToggleState")]
    [Serializable]
    public class KendoMenuItemClick : KendoUIAction
    {
        /// <summary>
        /// The menu item text used in the description; Execute does not use it to locate the item.
        /// </summary>
        private string text;
        public KendoMenuItemClick(Element menuElement, string menuText)
            : base("KendoMenu", menuElement)
        {
            this.text = menuText;
            // Registers KendoMenuItem as the control type under this step's control name.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuItem));
        }
        /// <summary>
        /// Ctor
        /// </summary>
        public KendoMenuItemClick() : base()
        {
        }

        #region Properties (1)

        /// <summary>
        /// Gets or sets the text of the menu item
        /// </summary>
        [DataMember(Name = "MenuItemText")]
        [Category("Behavior")]
        [Description("The text of the menu item: available for vizualization only")]
        [DataDriven]
        public string MenuItemText
        {
            get { return text; }
            set
            {
                text = value;
                // The notification name matches the property and DataMember name MenuItemText.
                OnPropertyChanged("MenuItemText");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description for this action
        /// </summary>
        protected override string Description
        {
            // With the text File the step reads " 'Root option File' action: Click".
            get { return string.Format(" 'Root option {0}' action: Click", MenuItemText); }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            KendoMenuItem menuItem = ControlElement.As<KendoMenuItem>();
            // The click type is given explicitly as a left click.
            menuItem.MouseClick(MouseClickType.LeftClick);
        }
        /// <summary>
        /// Generate code
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Generated code calls Select on a KendoMenuItem, after the base class has added its
            // part.
            InvokeMethod("KendoMenu", typeof(KendoMenuItem), true, "Select");
        }
    }
}
