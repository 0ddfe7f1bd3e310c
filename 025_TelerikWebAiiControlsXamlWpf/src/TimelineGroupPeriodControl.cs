using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimelineGroupPeriodControl control.
    /// </summary>
    public class TimelineGroupPeriodControl : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimelineGroupPeriodControl class.
        /// </summary>
        public TimelineGroupPeriodControl()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the GroupText of the current TimelineGroupPeriodControl.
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
        /// Gets a <see cref="Color"/> instance that can be used to verify the text color of the current TimelineGroupPeriodControl.
        /// </summary>
        public Color TextColor
        {
            get
            {                
                // Text color comes from the first TextBlock; null when its foreground is not a
                // solid color.
                SolidColorBrush group = this.Find.ByType<TextBlock>().Foreground as SolidColorBrush;
                if (group != null)
                {
                    return group.Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a <see cref="Color"/> instance that can be used to verify the border color of the current TimelineGroupPeriodControl.
        /// </summary>
        /// <remarks>Use <see cref="Element.BorderBrush" /> to obtain a <see cref="SolidColorBrush"/>  instance corresponding to the border color of a TimelineGroupPeriodControl.</remarks>
        public Color Color
        {
            get
            {
                // Border brush, not background; null when it is not a solid color.
                SolidColorBrush group = this.BorderBrush as SolidColorBrush;
                if (group != null)
                {
                    return group.Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "timelinegroupperiodcontrol";
            }
        }
        #endregion
    }
}
