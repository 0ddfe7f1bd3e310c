/*
 * Represents one item in the ribbon bar's quick access toolbar menu, an li whose class contains
 * rrbMenuItem, switched on and off through a checkbox. Assignment keeps the first input inside the
 * item and the item's first child node. Text reads that node, and Activate and DeActivate set the
 * checkbox. Active is read from the item's own class rather than from the checkbox.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarQATMenuItem : HtmlContainerControl
    {
        HtmlFindExpression expressionList;
        HtmlInputCheckBox checkBoxElement;
        Element labelElement;

        #region Constructors
        public RadRibbonBarQATMenuItem(Element element)
            : base(element)
        {
            InitializeRibbonBarQATMenuItemLocator();
        }

        public RadRibbonBarQATMenuItem()
        {
            InitializeRibbonBarQATMenuItemLocator();
        }
        #endregion

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        #region Client side API
        /// <summary>
        /// Gets the text of the menu item.
        /// </summary>
        public string Text
        {
            get
            {
                return this.labelElement.TextContent;
            }
        }

        /// <summary>
        /// Gets the value specifying the menu item's state.
        /// </summary>
        public bool Active
        {
            get
            {
                // Looks for rrbMenuItemCheckboxChecked in the li's class on each call.
                return this.CssClass.Contains("rrbMenuItemCheckboxChecked");
            }
        }
        #endregion

        #region Basic Overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Indexing with [0] requires at least one input inside the item; the first one is
                // taken as the checkbox.
                this.checkBoxElement = this.Find.AllByTagName<HtmlInputCheckBox>("input")[0];
                // Text is read from this first child node, so the label has to come before any
                // other node in the item.
                this.labelElement = BaseElement.ChildNodes[0];
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// To Activate RadRibbonBarQATMenuItem
        /// </summary>
        public void Activate()
        {
            // Activate and DeActivate act only on the checkbox kept during assignment, through
            // Check(true) and Check(false).
            this.checkBoxElement.Check(true);
        }

        /// <summary>
        /// To DeActivate RadRibbonBarQATMenuItem
        /// </summary>
        public void DeActivate()
        {
            this.checkBoxElement.Check(false);
        }

        #endregion

        #region Init Helpers
        private void InitializeRibbonBarQATMenuItemLocator()
        {
            expressionList = new HtmlFindExpression("class=~rrbMenuItem", "TagName=li");
        }
        #endregion
    }
}
