/*
 * Automation wrapper for a plain Gantt grid cell. CellText returns the text of the first TextBlock
 * inside the cell, or an empty string when that Text is null. Select clicks the cell through the
 * control's User interface. AssignReference only forwards to the base.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class SimpleCell : ArtOfTest.WebAii.Silverlight.UI.Control, ISimpleCell
    {
        static ArtOfTest.WebAii.Silverlight.AutomationProperty cellText = new ArtOfTest.WebAii.Silverlight.AutomationProperty("CellText", typeof(string));
        static ArtOfTest.WebAii.Silverlight.AutomationProperty dataContext = new ArtOfTest.WebAii.Silverlight.AutomationProperty("DataContext", typeof(object));

        public SimpleCell() : base() {
        }


        #region Properties

        public string CellText   
        {
            get
            {
                var textBlockText = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text;

                // Mapping a null Text to an empty string lets callers compare the cell text
                // without a null check.
                if (textBlockText != null)
                    return textBlockText;

                return string.Empty;
            }
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Sends a single user-style click to this cell's element.
        /// </summary>
        public void Select()
        {
            if (this != null)
                this.User.Click();
        }
        #endregion

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
