using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class CardViewGroupPanelCell : Control
    {
        /// <summary>
        /// The property is read as a string, so the sort direction comes back as text rather than
        /// as an enum value.
        /// </summary>
        private static AutomationProperty sortDirectionProperty = new AutomationProperty("SortDirection", typeof(string));

        /// <summary>
        /// Constructor
        /// </summary>
        public CardViewGroupPanelCell()
        {
        }

        /// <summary>
        /// Gets the Sort direction that is applied on the cell.
        /// </summary>
        public string SortDirection
        {
            get
            {
                return (string)GetProperty(CardViewGroupPanelCell.sortDirectionProperty);
            }
        }

        /// <summary>
        /// Gets the UI element representing the close button of the cell.
        /// </summary>
        public Button CloseButton
        {
            // This searches the cell's visual tree on every access and is not cached, so it
            // reflects the current template.
            get { return Find.ByName<Button>("PART_CloseButton"); }
        }
    }
}
