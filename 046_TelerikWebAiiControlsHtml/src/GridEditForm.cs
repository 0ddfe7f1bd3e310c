/*
 * Wraps a RadGrid edit-form div so a test can press its built-in insert, update or cancel button.
 * Each of the six public actions passes an action type to EditFormAction, which maps it to a
 * button id suffix, finds the first descendant whose id ends with that suffix, clicks it and
 * refreshes the parent table. The locator matches a div whose class contains rgEditForm, and
 * AssignElement checks the assigned element against it.
 */
namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// This class provides basic Edit Form popup functionality on a RadGrid.
    /// </summary>
    public class GridEditForm : HtmlDiv
    {
        /// <summary>
        /// Both constructors build this expression, so LocatorExpression never returns null on a
        /// constructed instance.
        /// </summary>
        private HtmlFindExpression editFormLocator;

        public GridEditForm()
        {
            this.InitializeEditFormLocator();
        }

        public GridEditForm(Element element)
            : base(element)
        {
            this.InitializeEditFormLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.editFormLocator;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // A validation exception is reported through AssignFailed and then rethrown with
                // its original stack trace.
                this.ValidateControl();
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        public void Insert()
        {
            this.EditFormAction(GridEditFormActionType.Insert);
        }

        public void Update()
        {
            this.EditFormAction(GridEditFormActionType.Update);
        }

        public void Cancel()
        {
            this.EditFormAction(GridEditFormActionType.Cancel);
        }

        public void InsertLite()
        {
            this.EditFormAction(GridEditFormActionType.InsertLite);
        }

        public void UpdateLite()
        {
            this.EditFormAction(GridEditFormActionType.UpdateLite);
        }

        public void CancelLite()
        {
            this.EditFormAction(GridEditFormActionType.CancelLite);
        }

        private void EditFormAction(GridEditFormActionType action)
        {
            string btnId = string.Empty;
            string actionlog = string.Empty;

            // The Lite actions use the same id suffixes as their plain counterparts and differ
            // only in the name shown in the error message, so InsertLite and Insert press the same
            // button.
            switch (action)
            {
                case GridEditFormActionType.Insert:
                    btnId = "_PerformInsertButton";
                    actionlog = "insert";
                    break;
                case GridEditFormActionType.Update:
                    btnId = "_UpdateButton";
                    actionlog = "update";
                    break;
                case GridEditFormActionType.Cancel:
                    btnId = "_CancelButton";
                    actionlog = "cancel";
                    break;
                case GridEditFormActionType.InsertLite:
                    btnId = "_PerformInsertButton";
                    actionlog = "insertLite";
                    break;
                case GridEditFormActionType.UpdateLite:
                    btnId = "_UpdateButton";
                    actionlog = "updateLite";
                    break;
                case GridEditFormActionType.CancelLite:
                    btnId = "_CancelButton";
                    actionlog = "cancelLite";
                    break;
            }

            // Matching is an ordinal, case-sensitive suffix test on the id. For example, Update
            // matches an id ending in "_UpdateButton", and the first such element in the form is
            // used.
            Element formAction = this.Find.ByCustom(btn => btn.IdAttributeValue.EndsWith(btnId, StringComparison.Ordinal));

            if (formAction == null)
            {
                throw new InvalidOperationException(string.Format("Edit form action fails! The built-in {0} button cannot be located.", actionlog));
            }

            // If CommonHelper returns no control wrapper for the element, it is clicked as an
            // HtmlButton with the mouse. Otherwise the wrapper's own Click is used.
            if (CommonHelper.GetControl(formAction) == null)
            {
                formAction.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(formAction).Click();
            }

            // The parent table is refreshed after the click so that later reads of the grid see
            // the DOM after the action.
            this.Parent<HtmlTable>().Refresh();
        }

        private void InitializeEditFormLocator()
        {
            this.editFormLocator = new HtmlFindExpression(
                "class=~rgEditForm",
                "tagname=div");
        }
    }
}
