using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.WebAii.Controls.Html
{
    #region [ TreeListEditForm class ]

    /// <summary>
    /// This class allows you to automate the HTML container of the Telerik Edit Form.
    /// </summary>
    public class TreeListEditForm : HtmlDiv
    {
        #region [ Fields ]

        HtmlFindExpression editFormLocator;
        Element firstChild;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default contstructor.
        /// </summary>
        public TreeListEditForm()
        {
            InitializeEditFormLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the TreeListEditForm.</param>
        public TreeListEditForm(Element element)
            : base(element)
        {
            InitializeEditFormLocator();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Retrieves the HTML expression used to search for this control using Find class.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return editFormLocator;
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    // Takes the first child only when validation passes. An element with no
                    // children throws here, and AssignFailed reports it.
                    firstChild = BaseElement.Children[0];
                }
            }
            catch (Exception ex)
            {
                // Assign failled
                AssignFailed(ex);
                // Rethrow
                throw;
            }
        }
        #endregion

        #region [ Public Methods ]
        /// <summary>
        /// Performs 'insert' action on the Edit Form.
        /// </summary>
        public void Insert()
        {
            EditFormAction(TreeListEditFormActionType.Insert);
        }

        /// <summary>
        /// Performs 'update' action on the Edit Form.
        /// </summary>
        public void Update()
        {
            EditFormAction(TreeListEditFormActionType.Update);
        }

        /// <summary>
        /// Performs 'cancel' action on the Edit Form.
        /// </summary>
        public void Cancel()
        {
            EditFormAction(TreeListEditFormActionType.Cancel);
        }
        #endregion

        #region [ Utility Methods ]

        /// <summary>
        /// Performs the corresponding action on the Edit Form.
        /// </summary>
        /// <param name="action">The action that must be invoked.</param>
        private void EditFormAction(TreeListEditFormActionType action)
        {
            // An unmapped action leaves btnId empty. Contains("") matches the first element
            // searched, so that element would be clicked.
            string btnId = string.Empty;
            string actionText = string.Empty;
            switch (action)
            {
                case TreeListEditFormActionType.Insert:
                    btnId = "InsertButton";
                    actionText = "insert";
                    break;
                case TreeListEditFormActionType.Update:
                    btnId = "UpdateButton";
                    actionText = "update";
                    break;
                case TreeListEditFormActionType.Cancel:
                    btnId = "CancelButton";
                    actionText = "cancel";
                    break;
                default:
                    break;
            }
            // Matches on an id substring, returning the first element under the form in document
            // order whose id contains the button name.
            Element button = Find.ByCustom(btn => btn.IdAttributeValue.Contains(btnId));
            if (button == null)
            {
                throw new InvalidOperationException(string.Format(
                    "Edit form action fails! The built-in {0} button cannot be located.", actionText));
            }
            else
            {
                // An element with no registered wrapper is clicked as a plain HtmlButton using
                // real mouse input. Otherwise the wrapper's own Click is used and the enclosing
                // table is refreshed.
                if (CommonHelper.GetControl(button) == null)
                {
                    HtmlButton menuChoice = button.As<HtmlButton>();
                    menuChoice.MouseClick();
                }
                else
                {
                    CommonHelper.GetControl(button).Click();
                    this.Parent<HtmlTable>().Refresh();
                }
            }
        }

        private void InitializeEditFormLocator()
        {
            editFormLocator = new HtmlFindExpression("class=~rtlEditForm",
                                     "tagname=div");
        }

        #endregion
    }
    #endregion
}
