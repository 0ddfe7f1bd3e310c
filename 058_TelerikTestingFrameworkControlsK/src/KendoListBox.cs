/*
 * Wraps a Kendo list box found by its role and class. Items come from the base class. Selecting
 * means clicking an item and then refreshing the control. Selected items are recognized by a CSS
 * class whose name depends on the components version.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoListBox : KendoUIHtmlUnorderedListBase
    {
        //<div class="k-widget k-listbox" role="listbox" tabindex="0">
        //<ul>
        //    <li role="option">Seat 3312</li>
        //    <li role="option">Seat 3313</li>
        //</ul>

        public KendoListBox()
            : base()
        {

        }

        public KendoListBox(Element element)
            : base(element)
        {

        }

        public void SelectItem(int index)
        {
            HtmlListItem[] availableItems = Items;
            // Only the upper bound is checked; with 2 items, index 2 throws with a message
            // reporting 2 items.
            if (availableItems.Length <= index)
            {
                throw new ArgumentException(string.Format("Invalid index {0}! The index is zero-based and the list box contains {1} items.", index, availableItems.Length));
            }

            // Items is read again here rather than reusing the array checked above.
            Items[index].Click();
            Refresh();
        }

        public void SelectItem(string text)
        {
            // Matches the whole inner text with ordinal, case-sensitive equality; when several
            // items share the text, the first one is clicked.
            var seat = Items.FirstOrDefault(item => item.InnerText == text);
            if (seat == null)
            {
                throw new ArgumentException(string.Format("Item with text {0} is not available to select.", text));
            }

            seat.Click();
            Refresh();
        }

        public int ItemCount
        {
            get { return Items.Count(); }
        }

        public HtmlListItem[] SelectedItems
        {
            get {

                if (TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    // Versions below R22022 look for k-selected and later ones for
                    // k-state-selected; Contains is a substring test on the class string.
                    return Items.Where(item => item.CssClass.Contains(KendoListBoxConstants.CssSelected)).ToArray();
                }
                else
                {
                    return Items.Where(item => item.CssClass.Contains(KendoListBoxConstants.R12022CssSelected)).ToArray();
                }

            }
        }

        public int SelectedItemCount
        {
            get 
			{ 
				if (TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    // Same class choice as SelectedItems, counted without building an array.
                    return Items.Count(item => item.CssClass.Contains(KendoListBoxConstants.CssSelected));
                }
                else
                {
                    return Items.Count(item => item.CssClass.Contains(KendoListBoxConstants.R12022CssSelected));
                }
			}
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(KendoListBoxConstants.FindClauses);
        }
    }

    public static class KendoListBoxConstants
    {
        public const string Name = "KendoListBox";
        public const string ContainerConstraintFindClause = "tagname=!kendo-list";
        public const string CssSelected = "k-selected";
        public const string R12022CssSelected = "k-state-selected";

        /// <summary>
        /// The k-list test is a substring match that k-listview also satisfies, so list views are
        /// excluded by the last clause.
        /// </summary>
        public static readonly string[] FindClauses = new string[]
            {
                "class=~k-list",
                
                // has role with "listbox" value
                "role=listbox",

                // explicitly exclude ...
                "class=!k-listview"
            };
    }
}
