using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Controls;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Recorded click on a button of the filter context menu; unlike the sibling actions, its
    /// contract has no namespace set.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "FilterContextMenuAction"        
    )]
    public class FilterContextMenuAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterContextMenuAction"/> class.
        /// </summary>
        /// <param name="targetElement">The target element.</param>
        /// <param name="actionType">Type of the action.</param>
        public FilterContextMenuAction(Element targetElement, ContextMenuFilterAction actionType)
            : base(targetElement)
        {
            this.actionType = actionType;
            // The control type is worked out from the target element, because the menu button is
            // not one fixed grid type.
            TargetsCustomControlTypes.Add(ControlName, CommonHelper.GetControlType(targetElement));
        }

        public FilterContextMenuAction() :
            base()
        {            
        }

        private ContextMenuFilterAction actionType;

        /// <summary>
        /// The filter context menu action type
        /// </summary>
        [Category("Behavior")]
        [Description("The action type.")]
        [System.Runtime.Serialization.DataMemberAttribute]
        public ContextMenuFilterAction ActionType
        {
            get { return actionType; }
            set
            {
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("filter context menu '{0}' button clicked.", this.ActionType);
            }
        }

        /// <summary>
        /// Performs the specified step on the specified browser instance.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {            
            CommonHelper.GetControl(this.ControlElement).Click();             
        }        
    }
}
