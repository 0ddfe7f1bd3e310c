using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents RadPivotCell control. An aggregated control (or composite control) that hosts a Specialized XAML controls.
    /// </summary>
    public class RadPivotCell : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotCell
    {
        public RadPivotCell() { }

        /// <summary>
        /// Gets the content of Cell control.
        /// </summary>
        public string Value
        {
            get
            {
                string result = "";
                // An element with a non-empty Name reports that Name instead of its displayed
                // text.
                if (this.Name.Length >= 1)
                {
                    result = this.Name;
                }
                else
                {
                    // With no Name, the value is the Text of a TextBlock view of the cell.
                    result = this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text;
                }
                return result;
            }
        }
    }
}
