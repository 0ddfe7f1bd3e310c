using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// 3D title labels
    /// </summary>
    public class Chart3DTitleLabels : ContentControl
    {
         /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against the element type when this wrapper is located; no text or colour is
            // read for title labels.
            get { return "titlelabel3d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Only the base assignment runs; nothing is cached here.
            base.AssignReference(reference);
        }
    }
}
