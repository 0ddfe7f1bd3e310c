using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart's horizontal Gridlines2d.
    /// </summary>
    public class ChartHorizontalGridLines2D : ContentControl
    {
        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Container for the gridlines, found by part name from ChartArea; it reads no colours
            // itself.
            get { return "horizontalgridlines2d"; }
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
