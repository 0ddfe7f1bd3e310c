using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents an Silverlight GroupControl control.
    /// </summary>
    public class GroupControl : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GroupControl class.
        /// </summary>
        public GroupControl()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the GroupText of the current Group Control.
        /// </summary>
        /// <value>The default is an empty string.</value>
        [Obsolete("Use .Text instead.")]
        public string GroupText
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
                return "groupcontrol";
            }
        }
        #endregion
    }
}
