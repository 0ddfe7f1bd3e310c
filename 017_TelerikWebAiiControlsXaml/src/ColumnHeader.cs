/*
 * Wraps a column header of the XAML view for UI automation. Header returns the text of the first
 * TextBlock found inside the element. AssignReference only forwards to the base control.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ColumnHeader : ArtOfTest.WebAii.Silverlight.UI.Control, IColumnHeader
    {
        static ArtOfTest.WebAii.Silverlight.AutomationProperty header = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Header", typeof(string));

        public ColumnHeader() : base() {
        }

        #region Properties

        public string Header
        {
            get
            {
                var textBlockText = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text;

                // A null Text becomes an empty string, so callers can compare the result without a
                // null check.
                if (textBlockText != null)
                    return textBlockText;

                return string.Empty;
            }
        }

        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
