/*
 * Checks that a grid table's page size does, or does not, equal a stored number. The size is a
 * data-driven, serializable property. Verify reads PageSize from the live table view wrapper and
 * throws a VerificationException when the result contradicts the Is or IsNot setting. ToCode emits
 * the same comparison, and GetQuickTasks offers the page size quick task.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name="PageSizeVerificationDescriptor")]
    public class PageSizeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int _size;

        public PageSizeVerificationDescriptor(Element gridTable, int pageSize)
            : base("RadGridTable", gridTable)
        {
            _size = pageSize;
            // Makes the RadGridTable target resolve as a table view wrapper, which Verify and the
            // generated code both use.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridTableViewHtmlControl));
        }

        public PageSizeVerificationDescriptor() { }

        #region Properties

        [Category("Behavior")]
        [Description("The page size of the table.")]
        [DataMember(Name="PageSize")]
        [DataDrivenAttribute]
        public int PageSize
        {
            get { return _size; }
            // Raises a change notification so an edited or data-bound size reaches bound views.
            set { _size = value; this.OnPropertyChanged("PageSize"); }
        }

        protected override string Description
        {
            // With IsNot and size 10, this reads "page size is not '10'.".
            get { return string.Format("page size {0} '{1}'.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", PageSize); }
        }

        #endregion

        #region Verify

        public override void Verify(Browser targetBrowser)
        {
            RadGridTableViewHtmlControl t = ControlElement.As<RadGridTableViewHtmlControl>();

            int actualSize = t.PageSize;

            // Fails for Is with stored 10 and actual 20, and for IsNot with stored 10 and actual
            // 10.
            if (this.IsOrIsNot == SimpleBooleanLogic.Is && !(PageSize == actualSize) ||
                    this.IsOrIsNot == SimpleBooleanLogic.IsNot && !(PageSize != actualSize))
            {
                string errMessage = string.Format("RadGridTable: page size verification failed");
                // For IsNot with 10 stored, the reported expected value is "not 10".
                string expectedString = this.IsOrIsNot == SimpleBooleanLogic.Is ? PageSize.ToString() :
                    "not " + PageSize;


                throw new VerificationException(targetBrowser, this, errMessage,
                    expectedString,
                    actualSize.ToString());
            }
        }

        #endregion

        #region GetQuickTasks

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new PageSizeQuickTask (),
            };
        }
        #endregion

        public override void ToCode()
        {
            base.ToCode();

            string errMessage = string.Format("RadGridTable: page size verification failed");

            // The final bool makes the generated code check equality for Is and inequality for
            // IsNot.
            ToCode(errMessage, typeof(RadGridTableViewHtmlControl), "PageSize", 
                this.PageSize, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
