namespace ArtOfTest.WebAii.Design.UI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.TestStudio.BaseUI.UI;

    /// <summary>
    /// Control for displaying list item.
    /// </summary>
    public partial class ListMenuItemControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListMenuItemControl"/> class.
        /// </summary>
        public ListMenuItemControl()
        {
            // Styles are loaded before InitializeComponent so that the XAML can resolve the
            // resource keys it uses.
            StylesLoader.LoadStylesForNonStandalone(this, "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                                                          "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml");

            this.InitializeComponent();
        }

        #region Propperties

        /// <summary>
        /// Gets or sets the image source.
        /// </summary>
        /// <value>The image source.</value>
        public ImageSource ImageSource
        {
            get
            {
                return this._image.Source;
            }

            set
            {
                this._image.Source = value;
            }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get
            {
                return this._label.Text;
            }

            set
            {
                this._label.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return this._description.Text;
            }

            set
            {
                this._description.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the content visibility.
        /// </summary>
        /// <value>The content visibility.</value>
        public Visibility DescriptionVisibility
        {
            get
            {
                return this._description.Visibility;
            }

            set
            {
                this._description.Visibility = value;
            }
        } 
        #endregion
    }
}
