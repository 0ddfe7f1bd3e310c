using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps one group header row. Expansion state is read from and written to the live element.
    /// </summary>
    public class RadCardViewGroupItem : Control
    {
        #region Fields

        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RadCardViewGroupItem()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the button which is used to collapse and expand the current group.
        /// </summary>
        public RadToggleButton GroupExpanderButton
        {
            get { return Find.ByName<RadToggleButton>("PART_CardViewGroupItemToggleButton"); }
        }

        /// <summary>
        /// Gets or sets the value determining whether the group is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            { 
                   return (bool)GetProperty(RadCardViewGroupItem.isExpandedProperty);
            }
            set
            {
                SetProperty(RadCardViewGroupItem.isExpandedProperty, value);
        }
        }

        /// <summary>
        /// Gets the header text of the group.
        /// </summary>
        public string GroupHeader
        {
            get 
            { 
                // The toggle button is refreshed first so the TextBlock search sees its current
                // content.
                this.GroupExpanderButton.Refresh();
                // The header is the first TextBlock inside the toggle button. If no TextBlock is
                // present, FirstOrDefault yields null and reading Text throws.
                return this.GroupExpanderButton.Find.AllByType<TextBlock>().FirstOrDefault().Text; 
            }
        }

        #endregion // Properties
    }
}
