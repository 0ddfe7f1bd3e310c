using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps one card. Selection and expansion are read from and written to the live element, and
    /// the child parts are searched again on every access.
    /// </summary>
    public class RadCardViewItem : Control
    {
        #region Fields

        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RadCardViewItem()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the value determining whether the RadCardViewItem item is selected.
        /// Represents its interchangeable dependency property.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(RadCardViewItem.isSelectedProperty);
            }
            set
            {
                SetProperty(RadCardViewItem.isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)GetProperty(RadCardViewItem.isExpandedProperty);
            }
            set
            {
                SetProperty(RadCardViewItem.isExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gets the header content of the owning RadCardViewItem item.
        /// </summary>
        public ContentPresenter CardHeader
        {
            get { return Find.ByName<ContentPresenter>("HeaderContent"); }
        }

        /// <summary>
        /// Gets the header text of the owning RadCardViewItem item.
        /// </summary>
        public string CardHeaderText
        {
            // The header text is taken from the first TextBlock under HeaderContent. If the header
            // has no TextBlock, this throws on null, and it also throws if HeaderContent itself is
            // not found.
            get { return this.CardHeader.Find.AllByType<TextBlock>().FirstOrDefault().Text; }
        }

        /// <summary>
        /// Gets the UI element of the owning RadCardViewItem item representing the expanstion button.
        /// </summary>
        public RadToggleButton CardExpandButton
        {
            get { return Find.ByName<RadToggleButton>("HeaderButton"); }
        }

        /// <summary>
        /// Gets the UI element representing the card data form.
        /// </summary>
        public CardViewDataForm DataForm
        {
            get 
            { 
                // Only the first data form in the card's subtree is used.
                CardViewDataForm dataForm = this.Find.AllByType<CardViewDataForm>().FirstOrDefault();
                // The form is refreshed before it is returned so callers see its current fields.
                // If the card has no data form, dataForm is null and this line throws.
                dataForm.Refresh();
                return dataForm;
            }
        }
        #endregion // Properties
    }
}
