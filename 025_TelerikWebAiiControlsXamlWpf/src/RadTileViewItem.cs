/*
 * Wraps one tile of a tile view. Size and selection settings go through AutomationProperty
 * descriptors, and the tile state is read as text and compared with Maximized, Minimized or
 * Restored. The header, toggle button and content are found on demand by name or type inside the
 * tile, with no caching. ToggleState clicks the toggle button and then refreshes the enclosing
 * tile view.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTileViewItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadTileViewItem
    {
        private static AutomationProperty minimizedWidthProperty = new AutomationProperty("MinimizedWidth", typeof(double));
        private static AutomationProperty minimizedHeightProperty = new AutomationProperty("MinimizedHeight", typeof(double));
        /// <summary>
        /// Typed as object; the state getters compare only its ToString text.
        /// </summary>
        private static AutomationProperty tileViewItemState = new AutomationProperty("TileState", typeof(object));
        private static AutomationProperty positionProperty = new AutomationProperty("Position", typeof(string));
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        public RadTileViewItem()
            : base()
        {

        }

        public int Position
        {
            get
            {
                string positionText = this.GetProperty(positionProperty).ToString();
                int position = -1;
                // If the text is not a valid integer, int.TryParse writes 0 into position, so 0 is
                // returned.
                int.TryParse(positionText, out position);
                return position;
            }
        }

        public string HeaderText
        {
            get
            {
                // The header text is the text of the grip bar border; an empty string is returned
                // when that border cannot be found.
                ArtOfTest.WebAii.Controls.Xaml.Wpf.Border headerElement = GripBarBorder;
                if (headerElement == null)
                {
                    return string.Empty;
                }
                return headerElement.Text;
            }
        }

        public int ItemIndex
        {
            get
            {
                // Index among sibling elements as computed by the base framework element, not the
                // Position property.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        public double MinimizedWidth
        {
            get
            {
                return (double)this.GetProperty(minimizedWidthProperty);
            }
            set
            {
                this.SetProperty(minimizedWidthProperty, value);
            }
        }

        public double MinimizedHeight
        {
            get
            {
                return (double)this.GetProperty(minimizedHeightProperty);
            }
            set
            {
                this.SetProperty(minimizedHeightProperty, value);
            }
        }

        public bool IsMaximized
        {
            get
            {
                // Exact, case-sensitive comparison of the state text; any other value makes all
                // three state properties false.
                return ((this.GetProperty(tileViewItemState).ToString()).Equals("Maximized"));
            }
        }

        public bool IsMinimized
        {
            get
            {
                return ((this.GetProperty(tileViewItemState).ToString()).Equals("Minimized"));
            }
        }

        public bool IsRestored
        {
            get
            {
                return ((this.GetProperty(tileViewItemState).ToString()).Equals("Restored"));
            }
        }

        public FrameworkElement ToggleStateButtonElement
        {
            get
            {
                ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton toggleButton = null;
                // The RadToggleButton next to the grip bar is searched with the visual strategy.
                // The previous strategy is restored before the fallback, so the plain ToggleButton
                // search runs with the caller's strategy.
                FindStrategy prevStrategy = Find.Strategy;
                Find.Strategy = FindStrategy.Visual;
                toggleButton = this.GripBarBorder.NextSibling<RadToggleButton>();
                Find.Strategy = prevStrategy;

                // Null is returned if neither sibling search finds a button.
                if (toggleButton == null)
                { toggleButton = this.GripBarBorder.NextSibling<ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton>(); }
                return toggleButton;
            }
        }

        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }
            set
            {
                this.SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Same lookup as ToggleStateButtonElement, but typed as the concrete ToggleButton.
        /// </summary>
        [System.ObsoleteAttribute("The property is deprecated. Please use ToggleStateButtonElement instead.")]
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton ToggleStateButton
        {
            get
            {
                ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton toggleButton = null;
                FindStrategy prevStrategy = Find.Strategy;
                Find.Strategy = FindStrategy.Visual;
                toggleButton = this.GripBarBorder.NextSibling<RadToggleButton>();
                Find.Strategy = prevStrategy;

                if (toggleButton == null)
                { toggleButton = this.GripBarBorder.NextSibling<ArtOfTest.WebAii.Controls.Xaml.Wpf.ToggleButton>(); }
                return toggleButton;
            }
        }

        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Border GripBarBorder
        {
            get
            {
                // Looked up by name on every access; HeaderText and both toggle button getters
                // depend on it.
                return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>("GripBarElement");
            }
        }

        private Telerik.WebAii.Controls.Xaml.RadFluidContentControl FluidControl
        {
            get
            {
                return Find.ByType<Telerik.WebAii.Controls.Xaml.RadFluidContentControl>();
            }
        }
        public void ToggleState()
        {
            // The parent tile view is refreshed after the click, so reads through it reflect the
            // tree after the state change rather than before.
            this.ToggleStateButtonElement.User.Click();
            this.Parent<IRadTileView>().Refresh();
        }

        public FrameworkElement HeaderPart
        {
            get
            {
                return Find.ByName("HeaderPart");
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter ContentElement
        {
            get
            {
                return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("ContentElement");
            }
        }

        public RadToggleButton MaximizeToggleButton
        {
            get
            {
                // Searched inside HeaderPart, not the whole tile, so it depends on HeaderPart
                // being found first.
                return this.HeaderPart.Find.ByName<RadToggleButton>("MaximizeToggleButton");
            }
        }
    }
}
