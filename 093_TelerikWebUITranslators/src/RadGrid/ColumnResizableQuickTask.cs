using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Column Resizable Quick Task
    /// </summary>
    public class ColumnResizableQuickTask : RadControlQuickTask
    {
        private int index;
        private bool stateValue;

        #region Override Methods

        /// <summary>
        /// Gets the quick verification message
        /// </summary>
        protected override string DisplayMessage
        {
            // For example, column 2 that is not resizable gives "column 2 is not Resizable.".
            get { return string.Format("column '{0}' is {1}{2}.", index, stateValue ? string.Empty : "not ", StateType); }
        }

        /// <summary>
        /// Gets the state type of the verification
        /// </summary>
        protected virtual GridColumnStateType StateType
        {
            get { return GridColumnStateType.Resizable;}
        }

        /// <summary>
        /// Initializes the quick task
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridColumn");

            RadGridHeaderCellHtmlControl item =
                currentElement.As<RadGridHeaderCellHtmlControl>();
            // The index is the header cell's position among its sibling cells, so it counts cells
            // of the row and not columns of the data source.
            index = currentElement.AbsoluteSiblingTagIndex;
            // StateType is virtual, so a subclass can check Reorderable or Visible through the
            // same code path.
            switch (StateType)
            {
                case GridColumnStateType.Resizable:
                    stateValue = item.Resizable;
                    break;
                case GridColumnStateType.Reorderable:
                    stateValue = item.Reorderable;
                    break;
                case GridColumnStateType.Visible:
                    stateValue = item.Visible;
                    break;
            }
            // The quick check is offered for the current state, whether true or false.
            return true;
        }

        /// <summary>
        /// Generates the verification after the Initialize method
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return  new ColumnStateVerificationDescriptor(ControlElement, StateType, stateValue);
        }

        #endregion
    }    
}
