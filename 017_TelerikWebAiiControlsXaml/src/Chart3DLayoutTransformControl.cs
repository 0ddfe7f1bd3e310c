using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// 3D series x-axis layout transform control
    /// </summary>
    public class Chart3DLayoutTransformControl : ContentControl
    {
        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // Matched against the element type when this wrapper is located; this class adds no
            // state, only a typed handle.
            get { return "layouttransformcontrol"; }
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
