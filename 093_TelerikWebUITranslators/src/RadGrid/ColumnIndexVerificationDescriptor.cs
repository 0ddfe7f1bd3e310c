/*
 * Checks that a grid header cell's column index does, or does not, equal a stored number. The
 * index is a data-driven, serializable property, so it can be edited or supplied per data row.
 * Verify reads ColumnIndex from the live header cell wrapper and throws a VerificationException
 * when the result contradicts Is or IsNot. ToCode emits the same comparison, and GetQuickTasks
 * offers the column index quick task.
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
    [DataContract(Name="ColumnIndexVerificationDescriptor")]
    public class ColumnIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int _index;

        public ColumnIndexVerificationDescriptor(Element headerCell, int index)
            : base("RadGridColumn", headerCell)
        {
            _index = index;
            // Makes the RadGridColumn target resolve as a header cell wrapper, which Verify and
            // ToCode both depend on.
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        public ColumnIndexVerificationDescriptor() { }

        #region Properties

        [Category("Behavior")]
        [DataMember(Name="ColumnIndex")]
        [Description("The column index.")]
        [DataDrivenAttribute]
        public int ColumnIndex
        {
            get { return _index; }
            // Raises a change notification so an edited or data-bound index is seen by anything
            // bound to the property.
            set { _index = value; this.OnPropertyChanged("ColumnIndex"); }
        }

        protected override string Description
        {
            // With Is and index 2, this reads "column index is '2'.".
            get { return string.Format("column index {0} '{1}'.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ColumnIndex); }
        }

        #endregion

        #region GetQuickTasks

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new ColumnIndexQuickTask()
            };
        }
        #endregion GetQuickTasks

        #region Verify & ToCode

        public override void Verify(Browser targetBrowser)
        {
            RadGridHeaderCellHtmlControl t = ControlElement.As<RadGridHeaderCellHtmlControl>();

            int actual = t.ColumnIndex;
            // Fails for Is with stored 2 and actual 3, and also for IsNot with stored 2 and actual
            // 2; any other combination passes.
            if (this.IsOrIsNot == SimpleBooleanLogic.Is && !(ColumnIndex == actual) ||
                    this.IsOrIsNot == SimpleBooleanLogic.IsNot && !(ColumnIndex != actual))
            {
                string errMessage = string.Format("RadGridColumn: column index verification failed");
                // For IsNot with 2 stored, the reported expected value is "not 2", which makes the
                // failure readable.
                string expectedString = this.IsOrIsNot == SimpleBooleanLogic.Is ? ColumnIndex.ToString() :
                    "not " + ColumnIndex;
                throw new VerificationException(targetBrowser, this, errMessage,
                    expectedString,
                    actual.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string errMessage = string.Format("RadGridColumn: column index verification failed");
            
            // The final bool makes the generated code assert equality for Is and inequality for
            // IsNot.
            ToCode(errMessage, typeof(RadGridHeaderCellHtmlControl), "ColumnIndex", 
                this.ColumnIndex, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
