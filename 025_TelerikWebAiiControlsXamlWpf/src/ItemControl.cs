using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents an Silverlight ItemControl control.
    /// </summary>
    public class ItemControl : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ItemControl class.
        /// </summary>
        public ItemControl()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the ItemText of the current Item Control.
        /// </summary>
        /// <value>The default is an empty string.</value>
        [Obsolete("Use .Text instead.")]
        public string ItemText
        {
            get
            {
                // Kept for older callers; returns the same value as Text.
                return this.Text;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "itemcontrol";
            }
        }
        #endregion
    }
}
