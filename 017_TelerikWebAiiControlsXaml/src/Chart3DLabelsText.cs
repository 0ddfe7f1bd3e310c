using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using XamlCast = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    ///  3D series x-axis labels.
    /// </summary>
    public class Chart3DLabelsText : ContentControl
    {
        #region Fields

        /// <summary>
        /// Stays null when no TextBlock is found under the label, so LabelText can return null.
        /// </summary>
        string labelText = null;

        #endregion

         #region Public

        /// <summary>
        /// Gets the seriy x-axis label text
        /// </summary>
        public string LabelText
        {
            get { return this.labelText; }
        }
         #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            // The tag is matched against the element type when the wrapper is located, so it must
            // stay in step with the chart's element name.
            get { return "label3d"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The text is read once, when the reference is assigned; later changes in the app are
            // not seen until a new reference is assigned.
            ArtOfTest.WebAii.Silverlight.UI.TextBlock text = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>();
            if (text != null)
            {
                this.labelText = text.Text;
            }

        }
        #endregion
    }
}
