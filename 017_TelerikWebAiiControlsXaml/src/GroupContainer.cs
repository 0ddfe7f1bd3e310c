using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;


namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A silverlight WebAii wrapper that represents
    /// an ContentControl Control realized in XAML.
    /// The wrapper supports object model only. No UI support.
    /// </summary>
    public class GroupContainer : ContentControl
    {
        #region Cached Properties
        /// <summary>
        /// This field is never read or written; GroupControlList searches again on every read.
        /// </summary>
        IList<GroupControl> cacheGroupControlList;
		#endregion

		#region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="GroupContainer"/> class.
        /// </summary>
        public GroupContainer()
          : base() { }

        /// <summary>
        /// The list of GroupControls of the ContentControl
        /// </summary>
        public IList<GroupControl> GroupControlList
        {
            get
            {
                // Searches all descendants on each call, so the result follows the current tree
                // but costs a full search every time.
                return Find.AllByType<GroupControl>();
            }
        }
   
        /// <summary>
        /// The total number of GroupControls in the list of the ContentControl
        /// </summary>
        public double GroupControlsNumber
        {
            // Runs a fresh search, and returns the count as a double.
            get { return GroupControlList.Count; }
        }
		#endregion

		#region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "groupcontainer"; }
        }
        #endregion
		
		#region Event Handling
        /// <summary>
        /// Assigns references to internal controls of ContentControl.
        /// </summary>
        /// <param name="reference">Reference object that identifies the current ContentControl control instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion
    }
}
