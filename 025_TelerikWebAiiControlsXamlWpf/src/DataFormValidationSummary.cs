using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a DataFormValidationSummary control.
    /// </summary>
    public class DataFormValidationSummary : Control
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormValidationSummary"/> class.
        /// </summary>
        public DataFormValidationSummary()
        {
        }

        /// <summary>
        /// Gets the name of the field in the validation error.
        /// </summary>
        public string ValidationFieldName
        {
            get
            {
                // The first TextBlock in the summary is read as the field name.
                return Find.AllByType<TextBlock>().FirstOrDefault().Text;
            }
        }

        /// <summary>
        /// Gets the validation error text.
        /// </summary>
        public string ValidationErrorText
        {
            get
            {
                // The last TextBlock is read as the error text; with a single TextBlock, both
                // properties return the same text.
                return Find.AllByType<TextBlock>().LastOrDefault().Text;
            }
        }
    }
}
