/*
 * Captures the number of data items in a RadTreeList and offers it as a ready-made count check.
 * Initialize reads the live control and stores the count. DisplayMessage and GetTask both read
 * that stored value, so they reflect the control only as it was at the last Initialize call.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents QuickTask for TreeList datacount
    /// </summary>
    public class DataItemCountQuickTask : RadControlQuickTask
    {
        #region Feilds

        /// <summary>
        /// Stays 0 until Initialize runs.
        /// </summary>
        private int count;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // With 12 data items this reads: data item count is '12'.
                return string.Format("data item count is '{0}'.", count);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes DataItemCount
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {                        
            base.Initialize(currentElement, "RadTreeList");

            RadTreeList treelist = ControlElement.As<RadTreeList>();
            count = treelist.DataItems.Count;
            // Succeeds for any count, zero included.
            return true;
        }

        /// <summary>
        /// Creates TreeListItemCountVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // ItemCountType.Data selects which count the descriptor compares, and count becomes
            // the expected value.
            return new TreeListItemCountVerificationDescriptor(ControlElement, 
                ItemCountType.Data, count);
        }
        #endregion        
    }
}
