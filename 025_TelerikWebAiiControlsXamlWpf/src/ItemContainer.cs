using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight ItemContainer control.
    /// </summary>
    public class ItemContainer : ContentControl
    {
        #region Fields

        /// <summary>
        /// Not used; ItemControlList searches again on every read.
        /// </summary>
        private IList<ItemControl> cacheItemControlList;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ItemContainer class.
        /// </summary>
        public ItemContainer()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a list of all <see cref="ItemControl"></see> controls in the current layout.
        /// </summary>
        public IList<ItemControl> ItemControlList
        {
            get
            {
                // Items are searched only inside the first LabelMeasurementPanel, so item controls
                // elsewhere are not counted.
                return this.Find.ByType("LabelMeasurementPanel").Find.AllByType<ItemControl>();
            }
        }

        /// <summary>
        /// Gets the number of all <see cref="ItemControl"/> controls in the current layout.
        /// </summary>
        public double ItemControlsNumber
        {
            get
            {
                // Repeats the panel lookup and item search on each read.
                return this.ItemControlList.Count;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "itemcontainer";
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current ItemContainer.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion Pubic methods
    }
}
