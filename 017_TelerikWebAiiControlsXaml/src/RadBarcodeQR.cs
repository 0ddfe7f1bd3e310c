/*
 * Thin test wrapper that matches the radbarcodeqr tag and adds no properties.
 */
using System.Windows;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Summary description for RadBarcodeQR
    /// </summary>
    public class RadBarcodeQR : Control
    {
        public override string XamlTag
        {
            get { return "radbarcodeqr"; }
        }

        /// <summary>
        /// Only performs the base binding; nothing is cached.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference (reference);
        }
    }
}
