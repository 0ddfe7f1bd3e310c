/*
 * Models the visual-state part of a radial menu item. It counts as visible when either of its
 * arrow parts is visible, and it reports selected or highlighted by whether its selected or
 * mouse-over path element is visible. RadRadialMenu matches it to an item using the positions of
 * these arrows.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the visual states presenter of a RadRadialMenu item automation model.
    /// </summary>
    public class VisualStatesItemPresenter : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IVisualStatesItemPresenter
    {
        /// <summary>
        /// Holds only the last computed value; the getter recomputes it on every read.
        /// </summary>
        private bool isVisible;

        public override bool IsVisible
        {
            get
            {
                // Either arrow being Visible is enough, so a presenter showing only its hover
                // arrow still counts as visible.
                if (Arrow.Visibility == Visibility.Visible || HoverArrow.Visibility == Visibility.Visible)
                {
                    this.isVisible = true;
                }
                else
                {
                    this.isVisible = false;
                }

                return this.isVisible;
            }
        }

        public FrameworkElement Arrow
        {
            get { return Find.ByName("PART_ArrowElement"); }
        }

        public FrameworkElement HoverArrow
        {
            get { return Find.ByName("PART_HoverArrowElement"); }
        }

        public FrameworkElement SelectedPathElement
        {
            get { return Find.ByName("PART_SelectedPathElement"); }
        }

        public FrameworkElement PointerOverPathElement
        {
            get { return Find.ByName("PART_MouseOverPathElement"); }
        }


        public bool IsSelected
        {
            // State comes from the visibility of PART_SelectedPathElement; IsHighlighted does the
            // same with PART_MouseOverPathElement.
            get { return this.SelectedPathElement.Visibility == Visibility.Visible;}
        }

        public bool IsHighlighted
        {
            get { return this.PointerOverPathElement.Visibility == Visibility.Visible; }
        }


        #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
		public VisualStatesItemPresenter()
		{
		}

        #endregion Constructors
    }
}
