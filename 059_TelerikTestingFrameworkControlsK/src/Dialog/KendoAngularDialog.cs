/*
 * Wraps a kendo-dialog element for tests. It reads the dialog's title and content text and closes
 * it by running small scripts against the element in the browser. Each read or click goes to the
 * live page, so the values reflect the dialog's current state.
 */
using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Dialog
{
    #region Control Class

    public class KendoAngularDialog : KendoAngularContainerControlBase
    {
        public KendoAngularDialog()
            : base()
        {
        }

        public KendoAngularDialog(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Returns the inner text of the content area of the dialog.
        /// </summary>
        public string ContentText
        {
            get
            {
                // GetValue runs the expression on the dialog element. Only the first element with
                // the content class is read, and surrounding whitespace is trimmed.
                return GetValue<string>("getElementsByClassName('k-dialog-content')[0].innerText").Trim();
            }
        }

        /// <summary>
        /// Returns the title of the dialog.
        /// </summary>
        public string Title
        {
            get
            {
                return GetValue<string>("getElementsByClassName('k-dialog-title')[0].innerText").Trim();
            }
        }

        /// <summary>
        /// Close the dialog.
        /// </summary>
        public void Close()
        {
            // The click runs as script on the first element with the close class inside the
            // dialog.
            CallMethod("getElementsByClassName('k-dialog-close')[0].click()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("tagname=kendo-dialog");
        }
    }
    #endregion
}
