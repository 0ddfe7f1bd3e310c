/*
 * Wraps the chart's no-data element as a content control whose only customization is its xaml tag;
 * ChartArea.NoDataControl finds it by the name PART_NoData.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's NoDataControl.
    /// </summary>
    public class ChartNoDataControl : ContentControl
    {
        #region Overrides

        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // All lowercase, like the tags of the other chart wrappers.
            get { return "nodatacontrol"; }
        }

        #endregion
    }
}
