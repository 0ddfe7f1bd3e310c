using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents RadPivotHeader control. An aggregated control (or composite control) that hosts a Specialized XAML controls.
    /// </summary>
    public class RadPivotHeader : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotHeader
    {
        public RadPivotHeader() { }
        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            // Must equal the tag that RadPivotGridPanel matches when it collects headers.
            get { return "pivotheader"; }
        }

        /// <summary>
        /// Gets the content of Header control
        /// </summary>
        public string Value
        {
            get
            {
                // Reads the displayed text through a TextBlock view of this element.
                return this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().TextBlockContent;
            }
        }
    }
}
