using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a DataFormDateField control.
    /// </summary>
    public class DataFormDateField : DataFormDataField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormDateField"/> class.
        /// </summary>
        public DataFormDateField()
        {
        }

        /// <summary>
        /// Gets the <see cref="RadDatePicker"/> editor of the data field.
        /// </summary>
        public new RadDatePicker Editor
        {
            get
            {
                // Hides the base TextBox editor and, unlike it, neither refreshes nor makes the
                // picker clickable; returns null when no date picker is present.
                return ContentPart.Find.AllByType<RadDatePicker>().FirstOrDefault();
            }
        }
    }
}
