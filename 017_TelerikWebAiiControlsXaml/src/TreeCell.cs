/*
 * Automation wrapper for a tree cell of the Gantt grid. CellText returns the text of the first
 * TextBlock inside the cell, or an empty string when that Text is null. Select clicks the cell
 * through the control's User interface. AssignReference only forwards to the base.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class TreeCell : ArtOfTest.WebAii.Silverlight.UI.Control, ITreeCell
    {
        static ArtOfTest.WebAii.Silverlight.AutomationProperty cellText = new ArtOfTest.WebAii.Silverlight.AutomationProperty("CellText", typeof(string));

        public TreeCell() : base() {
        }


        #region Properties

        public string CellText   
        {
            get
            {
                var textBlockText = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text;

                // Mapping null to an empty string keeps string comparisons on CellText free of
                // null checks.
                if (textBlockText != null)
                    return textBlockText;

                return string.Empty;
            }
        }
        #endregion

        #region Methods
        
        public void Select()
        {
            this.User.Click();
        }
        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
