using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's vertical axis.
    /// </summary>
    public class ChartPlotAreaAxisY2D : ContentControl
    {

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Reached from ChartArea by the part name PART_PlotAreaAxisY as well as by this tag.
            get { return "plotareaaxisy2d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Only the base assignment runs; nothing is cached here.
            base.AssignReference(reference);
        }
        #endregion
    }
}
