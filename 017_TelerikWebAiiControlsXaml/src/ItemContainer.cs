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
    public class ItemContainer : ContentControl
    { 
        #region Cached Properties
        /// <summary>
        /// This field is never read or written; ItemControlList searches again on every read.
        /// </summary>
        IList<ItemControl> cacheItemControlList;
		#endregion

		#region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="ItemContainer"/> class.
        /// </summary>
        public ItemContainer()
          : base() { }

        /// <summary>
        /// The list of ItemControls of the ContentControl
        /// </summary>
        public IList<ItemControl> ItemControlList
        {
            get
            {
                // Only items under the first LabelMeasurementPanel are listed, and the lookup runs
                // fresh on each read.
                return Find.ByType("LabelMeasurementPanel").Find.AllByType<ItemControl>();
            }
        }
   
        /// <summary>
        /// The total number of ItemControls in the list of the ContentControl
        /// </summary>
        public double ItemControlsNumber
        {
            // Runs a fresh search, and returns the count as a double.
            get { return ItemControlList.Count; }
        }
		#endregion
		
		#region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "itemcontainer"; }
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
