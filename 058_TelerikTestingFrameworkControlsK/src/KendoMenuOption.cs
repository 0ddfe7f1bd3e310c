/*
 * Wraps one option of a Kendo menu popup. AssignElement binds the element and, when
 * ValidateControl passes, caches the option's k-link child and its enclosing KendoMenuItem.
 * MenuOptionTitle and Select read the cached link and MenuItem returns the cached parent, so all
 * three depend on AssignElement having run with a valid element. The locator is an li carrying
 * k-item, tied through hierarchy constraints to a popup ul and a k-link element.
 */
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
    public class KendoMenuOption : KendoUIHtmlListItemBase
    {
        HtmlSpan arrowSpan;
        HtmlContainerControl linkElement;
        KendoMenuItem parentMenuItem;

        public KendoMenuOption() : base()
        {
        }

        public KendoMenuOption(Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Gets the Title of the Menu Option.
        /// </summary>
        public string MenuOptionTitle
        {
            get
            {
                return linkElement.InnerText.Trim();
            }
        }

        /// <summary>
        /// Gets the index of the Menu Option.
        /// </summary>
        public int MenuOptionIndex
        {
            get
            {
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the MenuItem element of this menu option.
        /// </summary>
        public KendoMenuItem MenuItem
        {
            get
            {
                return parentMenuItem;
            }
        }

        /// <summary>
        /// Gets whether the Menu Option is Disabled or not.
        /// </summary>
        public bool Disabled
        {
            get
            {
                // This is a substring test on the class attribute, so any class string containing
                // k-state-disabled counts.
                return CssClass.Contains("k-state-disabled");
            }
        }

        /// <summary>
        /// Selects the menu option. Use when the menu item is open.
        /// </summary>
        public void Select()
        {
            // Clicks the cached link element, not the li itself.
            this.linkElement.MouseClick();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // If validation fails the fields are not touched and keep whatever earlier values they
            // had.
            if (ValidateControl())
            {
                linkElement = this.Find.ByAttributes("class=~k-link").As<HtmlContainerControl>();
                arrowSpan = this.Find.ByAttributes<HtmlSpan>(String.Format("class=~{0}", "k-i-arrow"));
                parentMenuItem = this.Parent<KendoMenuItem>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression exp = new HtmlFindExpression(String.Format("class=~{0}", "k-item"), "TagName=li");

            // Offset -1 ties the match to a ul with data-role=popup, and the second constraint at
            // offset 1 ties it to an element whose class contains k-link.
            HierarchyConstraint hc = new HierarchyConstraint(
                    new HtmlFindExpression("tagname=ul", "data-role=popup"), new int[] { -1 });

            exp.AddHierarchyConstraint(hc);

            HierarchyConstraint hc2 = new HierarchyConstraint(
                    new HtmlFindExpression("class=~k-link"), new int[] { 1 });

            exp.AddHierarchyConstraint(hc2);

            matchExpression = exp;
        }

    }
}
