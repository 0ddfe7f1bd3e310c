/*
 * Records and replays a click on a Kendo menu option, the KendoMenuOption counterpart of the menu
 * item click. The option text is kept for display only. Execute left-clicks the element resolved
 * from ControlElement, and ToCode invokes Select on a KendoMenuOption.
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
    [DataContract(Name = "KendoMenuOptionClick")]
    [Serializable]
    public class KendoMenuOptionClick : KendoUIAction
    {
        /// <summary>
        /// The option text shown in the description; it plays no part in finding the element.
        /// </summary>
        private string text;
        public KendoMenuOptionClick(Element menuElement, string menuText)
            : base("KendoMenu", menuElement)
        {
            this.text = menuText;
            // Registers KendoMenuOption as the control type under this step's control name.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuOption));
        }
        /// <summary>
        /// Ctor
        /// </summary>
        public KendoMenuOptionClick()
            : base()
        {
        }

        #region Properties (1)

        /// <summary>
        /// Gets or sets the text of the menu item
        /// </summary>
        [DataMember(Name = "MenuOption")]
        [Category("Behavior")]
        [Description("The text of the menu item: available for vizualization only")]
        [DataDriven]
        public string MenuOptionText
        {
            get { return text; }
            set
            {
                text = value;
                // The notification uses the property name MenuOptionText, while serialization uses
                // the data member name MenuOption. Renaming one does not rename the other.
                OnPropertyChanged("MenuOptionText");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description for this action
        /// </summary>
        protected override string Description
        {
            // With the text Save the step reads "Option 'Save' action: Click".
            get { return string.Format("Option '{0}' action: Click", MenuOptionText); }
        }
        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            KendoMenuOption menuItem = ControlElement.As<KendoMenuOption>();
            // The click type is given explicitly as a left click, as for menu items.
            menuItem.MouseClick(MouseClickType.LeftClick);
        }
        /// <summary>
        /// Generate code
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Generated code calls Select on a KendoMenuOption, after the base class has added its
            // part.
            InvokeMethod("KendoMenu", typeof(KendoMenuOption), true, "Select");
        }
    }
}
