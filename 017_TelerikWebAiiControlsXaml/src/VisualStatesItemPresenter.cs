/*
 * Wraps the element that draws the state of a radial menu item through named arrow and path parts.
 * RadRadialMenu pairs a presenter with an item by the position of its Arrow or HoverArrow, then
 * reads IsSelected or IsHighlighted. Every part is looked up again on each read.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// XAML server side control representing a ArtOfTest.WebAii.Silverlight.UI.VisualStatesItemPresenter
    /// </summary>
    public class VisualStatesItemPresenter : ArtOfTest.WebAii.Silverlight.UI.Control, IVisualStatesItemPresenter
    {
        #region Members
        /// <summary>
        /// Holds only the last value computed by IsVisible; each read recomputes it.
        /// </summary>
        bool isVisible;
        #endregion

        #region Properties

        public override bool  IsVisible
        {
	        get 
	        { 
                // There is no 'Visible' property of those kind of controls so this property is the only way we can determine this control's visibility
                if (Arrow.Visibility == Visibility.Visible || HoverArrow.Visibility == Visibility.Visible)
                {
                    isVisible = true; 
                }
                else
                {
                    isVisible = false;
                }
                // For example, a collapsed Arrow with a visible HoverArrow gives true. The result
                // is false only when neither arrow is Visible.
                return isVisible;
	        }
        }
        public FrameworkElement Arrow
        {
            get
            {
                return Find.ByName("PART_ArrowElement");
            }
        }

        public FrameworkElement HoverArrow
        {
            get
            {
                return Find.ByName("PART_HoverArrowElement");
            }
        }

        public FrameworkElement SelectedPathElement
        {
            get
            {
                return Find.ByName("PART_SelectedPathElement");
            }
        }

        public FrameworkElement PointerOverPathElement
        {
            get
            {
                return Find.ByName("PART_MouseOverPathElement");
            }
        }

        public bool IsSelected
        {
            get
            {
                // True only when the selected path is Visible; any other visibility reads as not
                // selected.
                if (this.SelectedPathElement.Visibility == Visibility.Visible)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsHighlighted
        {
            get
            {
                // Applies the same test to the mouse-over path.
                if (this.PointerOverPathElement.Visibility == Visibility.Visible)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
