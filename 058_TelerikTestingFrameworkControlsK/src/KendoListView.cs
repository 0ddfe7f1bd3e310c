/*
 * Wraps a Kendo list view found by data-role=listview. AssignElement records an inner
 * k-listview-content child when there is one, and item searches run under it, otherwise under the
 * list view itself. Counts, selection and options are read through the widget that
 * ClientSideLocator finds on the page. Selected items are found by checking each item wrapper's
 * own class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// This class encapsulates the logic for defining and manipulating
    /// ListView Text Boxes
    /// </summary>
    /// 
    public class KendoListView : KendoUIContainerControlBase
    {
        /// <summary>
        /// Holds the result of the last selection query; each read of the selection properties
        /// overwrites it.
        /// </summary>
        private IList<KendoListViewItem> selectedItems;
        private HtmlControl containerControl;

        /*****************************************
         * Constructor
         ****************************************/
        public KendoListView()
            : base()
        {

        }

        public KendoListView(Element element)
            : base(element)
        {

        }

        /*****************************************
         * Facade
         ****************************************/

        private HtmlControl ItemContainer
        { 
            // Falls back to the list view itself when AssignElement found no content child or has
            // not run.
            get { return this.containerControl ?? this; }
        }

        public IList<KendoListViewItem> FindItems(Predicate<KendoListViewItem> predicate)
        {
            // Copies the search result into a new list, so the caller can change it without
            // affecting later searches.
            return new List<KendoListViewItem>(ItemContainer.Find.AllByCustom<KendoListViewItem>(predicate));
        }

        public IList<KendoListViewItem> SelectedItemsList
        {
            get 
            {
                selectedItems = FindItems(item => item.Selected);
                return selectedItems;
            }
        }

        public int SelectedItemsCount
        {
            get
            {
                selectedItems = FindItems(item => item.Selected);
                return selectedItems.Count;
            }
        }

        public int ItemsCount
        {
            get
            {
                // The size arrives as a string; a null result converts to 0 and non-numeric text
                // throws FormatException.
                return Convert.ToInt32(CallMethod<string>("content.children().size()"));
            }
        }

        public int TotalItemCount
        {
            get
            {
                try
                {
                    // Counts data source records rather than rendered children, and reports -1
                    // when the call throws.
                    return CallMethod<int>("dataSource.data().length");
                }
                catch
                {
                    return -1;
                }
            }
        }

        public string Selectable
        {
            get 
            {
                string result = CallMethod<string>("options.selectable");
                // An empty answer becomes "not available", which SelectByIndex does not treat as
                // disabled.
                if (result == "")
                {
                    result = "not available";
                }
                return result;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Uses the id when there is one, else the tag name and tag index, such as
                // $("div:eq(0)").data("kendoListView").
                if (ID != string.Empty)
                {
                    return string.Format("$('#{0}').data('kendoListView')", ID);
                }
                else
                {
                    return string.Format("$(\"{0}:eq({1})\").data(\"kendoListView\")", BaseElement.TagName, BaseElement.TagNameIndex);
                }
            }
        }

        public void SelectByIndex(int index)
        {
            // Only the exact string "false" blocks selection.
            if (Selectable == "false")
            {
                throw new InvalidOperationException("Selection is disabled.");
            }

            // {0} is the locator and {1} the index, so index 2 selects content.children()[2]; the
            // doubled braces come out as single braces.
            var selectionScript = 
                string.Format(@"(function(listView) {{
    listView.select(listView.content.children()[{1}]);
}})({0})", ClientSideLocator, index);

            OwnerBrowser.Actions.InvokeScript(selectionScript);
        }

        public void ClearSelection()
        {
            CallMethod("clearSelection()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl() == true)
            {
                // see if the "ListView" content is wrapped in its own "content" container
                var childDivContainer = ChildNodes?.FirstOrDefault(el => el.CssClassAttributeValue.Contains("k-listview-content"));
                // if there is a container, all invocation-related methods should use it instead of the ListView container itself
                containerControl = childDivContainer?.As<HtmlControl>();
            }
        }

        /*****************************************
         * Initialize
         ****************************************/

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=listview");
        }
    }
}
