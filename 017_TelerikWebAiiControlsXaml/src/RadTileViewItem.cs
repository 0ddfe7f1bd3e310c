using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Border = ArtOfTest.WebAii.Silverlight.UI.Border;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadTileViewItem control.
    /// </summary>
    public class RadTileViewItem : ContentControl, IRadTileViewItem
    {
        /// <summary>
        /// Represent the XamlTmpl of the minimized width.
        /// </summary>
        private static readonly AutomationProperty minimizedWidthProperty = new AutomationProperty("MinimizedWidth",
            typeof(double));
        
        /// <summary>
        /// Represent the XamlTmpl of the minimized height.
        /// </summary>
        private static readonly AutomationProperty minimizedHeightProperty = new AutomationProperty("MinimizedHeight",
            typeof(double));

        /// <summary>
        /// Represent the XamlTmpl of the tile state.
        /// </summary>
        private static readonly AutomationProperty tileViewItemState = new AutomationProperty("TileState",
            typeof(object));

        /// <summary>
        /// Represent the XamlTmpl of the position.
        /// </summary>
        private static readonly AutomationProperty positionProperty = new AutomationProperty("Position",
            typeof(string));

        /// <summary>
        /// Represent the XamlTmpl of the selection state.
        /// </summary>
        private static readonly AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected",
            typeof(bool));

        /// <summary>
        /// Initializes a new instance of the <see cref="RadTileViewItem" /> class.
        /// </summary>
        public RadTileViewItem()
        {
        }

        /// <summary>
        /// Gets the position in the current <see cref="RadTileView" />.
        /// </summary>
        /// <value>The position.</value>
        public int Position
        {
            get
            {
                // GetProperty must not return null here, because ToString is called on the result.
                string state = GetProperty(positionProperty).ToString();
                
                int position;
                // An unparsable value leaves position at 0, so a failed parse is indistinguishable from
                // position 0.
                int.TryParse(state, out position);

                return position;
            }
        }
        
        /// <summary>
        /// Gets the header text.
        /// </summary>
        /// <value>The header text.</value>
        public string HeaderText
        {
            get
            {
                Border gripbarBorder = GripBarBorder;
                if (gripbarBorder == null)
                {
                    // Returns an empty string rather than null when the grip bar border is
                    // missing.
                    return string.Empty;
                }

                return gripbarBorder.Text;
            }
        }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        /// <value>The index of the item.</value>
        public int ItemIndex
        {
            get
            {
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets or sets the minimized width.
        /// </summary>
        /// <value>The minimized width.</value>
        public double MinimizedWidth
        {
            get
            {
                return (double)GetProperty(minimizedWidthProperty);
            }

            set
            {
                SetProperty(minimizedWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimized height.
        /// </summary>
        /// <value>The minimized height.</value>
        public double MinimizedHeight
        {
            get
            {
                return (double)GetProperty(minimizedHeightProperty);
            }

            set
            {
                SetProperty(minimizedHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current instance of <see cref="RadTileViewItem" />
        /// is maximized.
        /// </summary>
        /// <value><c>true</c> if is maximized; otherwise, <c>false</c>.</value>
        public bool IsMaximized
        {
            get
            {
                // Compares the state's string form exactly; a null state throws.
                return GetProperty(tileViewItemState).ToString().Equals("Maximized");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current instance is minimized.
        /// </summary>
        /// <value><c>true</c> if is minimized; otherwise, <c>false</c>.</value>
        public bool IsMinimized
        {
            get
            {
                return GetProperty(tileViewItemState).ToString().Equals("Minimized");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current instance is restored.
        /// </summary>
        /// <value><c>true</c> if is restored; otherwise, <c>false</c>.</value>
        public bool IsRestored
        {
            get
            {
                return GetProperty(tileViewItemState).ToString().Equals("Restored");
            }
        }

        /// <summary>
        /// Gets the toggle state button element.
        /// Use this property if you are not sure about the type of the ToggleState button used in your release of Telerik.
        /// </summary>
        /// <value>The toggle state button as an instance of FrameworkElement.</value>
        public FrameworkElement ToggleStateButtonElement
        {
            get
            {
                ToggleButton maximizeStateButton = null;
                var originalStrategy = Find.Strategy;
                // Returns null instead of throwing when no visible RadToggleButton follows the
                // grip bar; the strategy is restored before the fallback search.
                Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
                maximizeStateButton = GripBarBorder.NextSibling<RadToggleButton>();
                Find.Strategy = originalStrategy;
                if (maximizeStateButton == null)
                {
                    // Falls back to a plain ToggleButton sibling when no RadToggleButton is found.
                    maximizeStateButton = GripBarBorder.NextSibling<ToggleButton>();
                }
                return maximizeStateButton;
            }
        }
                
        /// <summary>        
        /// Gets or sets a value indicating whether the tile is selected in the parent RadTileView.
        /// </summary>
        /// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }

            set
            {
                SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets the toggle state button.
        /// </summary>
        /// <value>The toggle state button.</value>
        [System.Obsolete("The property is deprecated. Please use ToggleStateButtonElement instead.")]
        public ToggleButton ToggleStateButton
        {
            get
            {
                ToggleButton maximizeStateButton = null;
                var originalStrategy = Find.Strategy;
                Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
                maximizeStateButton = GripBarBorder.NextSibling<RadToggleButton>();
                Find.Strategy = originalStrategy;
                if (maximizeStateButton == null)
                {
                    maximizeStateButton = GripBarBorder.NextSibling<ToggleButton>();
                }
                return maximizeStateButton;
            }
        }

        private Border GripBarBorder
        {
            get
            {
                return Find.ByName<Border>("GripBarElement");
            }
        }
        
        private RadFluidContentControl FluidControl
        {
        	get
        	{
				return Find.ByType<RadFluidContentControl>();	
        	}
        }

        /// <summary>
        /// Toggles the ItemState in the current <see cref="RadTileViewItem" />.
        /// </summary>
        public void ToggleState()
        {
            // Refreshes the parent tile view after the click because toggling can rearrange every
            // tile, not just this one.
            ToggleStateButtonElement.User.Click();
            Parent<IRadTileView>().Refresh();
        }

        /// <summary>
        /// Gets the HeaderPart element
        /// </summary>
        public FrameworkElement HeaderPart
        {
            get
            {
                return Find.ByName("HeaderPart");
            }
        }
        
        /// <summary>
        /// Gets the ContentElement element
        /// </summary>
        public ContentPresenter ContentElement
        {
            get
            {
                return Find.ByName<ContentPresenter>("ContentElement");
            }
        }

        /// <summary>
        /// Gets the MaximizeToggleButton element
        /// </summary>
        public RadToggleButton MaximizeToggleButton
        {
            get
            {
                // Assumes HeaderPart is present; a missing part throws here instead of returning
                // null.
                return HeaderPart.Find.ByName<RadToggleButton>("MaximizeToggleButton");
            }
        }
    }
}
