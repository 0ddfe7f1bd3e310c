/*
 * Records whether a grid view row is expanded, along with the row's index, and builds a
 * RowIsOrIsNotVerification of IsExpanded for that row. The index also forms the label start; for
 * example, row 3 gives "'3'" followed by "expanded".
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    public class RowIsExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set from the row's Index by Initialize; until then it is 0, so the label reads "'0'".
        /// </summary>
        private int rowIndex;

        protected override string DescriptionStart
        {
            get
            {
                return string.Format("'{0}'", this.rowIndex);
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                #region Looks == parsed element
                return "expanded";
                #endregion
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Unlike the other is/is-not quick tasks, this passes the row index to the
            // verification instead of DescriptionStart.
            return new RowIsOrIsNotVerification(this.ControlElement, this.Value, "IsExpanded", this.rowIndex, this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var row = element.CastAs<IGridViewRow>();

            bool value = row.IsExpanded;
            // Both values are read from the same row, so the expected state and the row identifier
            // always refer to one row.
            this.rowIndex = row.Index;

            this.Initialize("gridviewrow", element, value);
            return true;
        }
    }
}
