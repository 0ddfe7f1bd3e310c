using ItemsPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsPresenter;

using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of RadMapItemsPresenter
    /// </summary>
    public class RadMapItemsPresenter {
        #region Constructors

        public RadMapItemsPresenter(ItemsPresenter presenter) {
            ItemsPresenter = presenter;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the ItemsPresenter itself
        /// </summary>
        public ItemsPresenter ItemsPresenter { get; private set; }

        /// <summary>
        /// Gets the distance between the left side of the canvas and the left side of the ItemsPresenter
        /// </summary>
        public double CanvasLeft {
            // Read as an attached Canvas property by owner type name, so the presenter must sit in
            // a canvas for the value to be set.
            get { return ItemsPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the distance between the top side of the canvas and the top side of the ItemsPresenter
        /// </summary>
        public double CanvasTop {
            get { return ItemsPresenter.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// Gets the width of ItemsPresenter
        /// </summary>
        public double Width {
            // Declared Width and Height are returned, so an auto-sized presenter may report NaN
            // rather than its rendered size.
            get { return ItemsPresenter.Width; }
        }

        /// <summary>
        /// Gets the height of ItemsPresenter
        /// </summary>
        public double Height {
            get { return ItemsPresenter.Height; }
        }

        /// <summary>
        /// Gets the Visibility property of ItemsPresenter
        /// </summary>
        public Visibility Visibility {
            get { return ItemsPresenter.Visibility; }
        }
        #endregion
    }
}
