using System;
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
    public class ItemControl : ContentControl
    { 
        #region Hierarchy Access
		/// <summary>
        /// Initializes a new instance of the <see cref="ItemControl"/> class.
        /// </summary>
        public ItemControl()
          : base() { }
        #endregion

        #region Obsolete Members
        /// <summary>
        /// Obsolete. Please use .Text instead
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string ItemText 
        {
            // Returns the same value as Text; it is kept only for callers that still use the old
            // name.
            get { return Text; }
        }
        #endregion
		
        #region Misc
        /// <summary>
        /// Getter for the tag
        /// </summary>
        public override string XamlTag
        {
            get { return "itemcontrol"; }
        }
        #endregion
    }
}
