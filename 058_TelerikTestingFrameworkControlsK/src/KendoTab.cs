using System;
using System.Web;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// Page object for one tab of a tab strip.
    /// </summary>
    public class KendoTab : KendoUIControlBase
    {
        HtmlContainerControl innerElement;

        public KendoTab() : base()
        {
        }

        public KendoTab(Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Gets whether the Tab is selected or not
        /// </summary>
        public bool Selected
        {
            get
            {
                // A tab counts as selected when its class contains k-state-active.
                return CssClass.Contains("k-state-active");
            }
        }

        /// <summary>
        /// Gets the Title of the Tab
        /// </summary>
        public string TabTitle
        {
            get
            {
                // Throws if the element failed validation, because the link is then never found.
                return innerElement.InnerText.Trim();
            }
        }

        /// <summary>
        /// Gets the index of the Tab
        /// </summary>
        public int TabIndex
        {
            get
            {
                // Position among sibling elements with the same tag.
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Selects the Tab
        /// </summary>
        public void Select()
        {
            // Selects by clicking the tab itself and calls no widget script.
            this.Click();
        }

        /// <summary>
        /// Get whether the control is disabled or not
        /// </summary>
        /// <returns>True if disabled and false otherwise</returns>
        public bool Disabled()
        {
            return this.CssClass.Contains("k-state-disabled");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The link lookup runs only on a valid element; otherwise it stays null.
            if (ValidateControl())
            {
                innerElement = this.Find.ByAttributes("class=~k-link").As<HtmlContainerControl>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression exp = new HtmlFindExpression(
                String.Format("class=~{0}", "k-item"),
                    "TagName=li"
                    );


            // The -1 offset lets the k-tabstrip ul be any ancestor.
            HierarchyConstraint hc = new HierarchyConstraint(
                new HtmlFindExpression("tagname=ul", "class=~k-tabstrip"), new int[] { -1 });

            exp.AddHierarchyConstraint(hc);

            matchExpression = exp;
        }
    }
}
