using System;

using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents QuickTask for TreeList column width
    /// </summary>
    public class TreeListColumnWidthQuickTask : RadControlQuickTask
    {
        #region Fields

        /// <summary>
        /// Width and name are captured once in Initialize and reused for both the message and the
        /// descriptor.
        /// </summary>
        private int width;
        private string name;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("column '{0}' width is '{1}' px.", name, width);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListColumnWidthQuickTask
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {                        
            base.Initialize(currentElement, "TreeListColumn");
          
            TreeListHeaderCell column = ControlElement.As<TreeListHeaderCell>();
            width = column.ColumnWidth;
            // The header text may contain the "&nbsp;" entity, which is turned into a plain space
            // so the message reads normally.
            name = column.InnerText.Replace("&nbsp;", " ");              
            return true;
        }

        /// <summary>
        /// Creates TreeListColumnWidthVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // Only the width goes to the descriptor; the captured name is used just for the
            // display message.
            return new TreeListColumnWidthVerificationDescriptor(ControlElement, width);
        }
        #endregion   
    }
}
