// RadDiagramShapeBase is declared in no file of the first commit: what the shape and container shape wrappers share
// (selection, position and the edges relative to the diagram), as RadMenuBase holds what the menus share.
using System.Drawing;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Common base of the diagram's shapes and container shapes: selection, position and the edges relative to the
    /// diagram that holds them.
    /// </summary>
    public abstract class RadDiagramShapeBase : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        private static AutomationProperty isSelectedProperty = new AutomationProperty(@"IsSelected", typeof(bool));

        private static AutomationProperty positionProperty = new AutomationProperty(@"Position", typeof(ArtOfTest.WebAii.Silverlight.UI.Point));

        /// <summary>
        /// Gets whether the shape is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }
        }

        /// <summary>
        /// Gets or sets the position of the shape.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Point ShapePosition
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Point)this.GetProperty(positionProperty);
            }
            set
            {
                this.SetProperty(positionProperty, value);
            }
        }

        /// <summary>
        /// The shape's bounds relative to the diagram that holds it, the visible area.
        /// </summary>
        private RectangleF RelativeRectangle
        {
            get
            {
                return this.GetRectangle((FrameworkElement)this.Parent<IRadDiagram>());
            }
        }

        /// <summary>
        /// Gets the left edge of the shape relative to the diagram.
        /// </summary>
        public double RelativeLeft
        {
            get
            {
                return RelativeRectangle.Left;
            }
        }

        /// <summary>
        /// Gets the top edge of the shape relative to the diagram.
        /// </summary>
        public double RelativeTop
        {
            get
            {
                return RelativeRectangle.Top;
            }
        }

        /// <summary>
        /// Gets the right edge of the shape relative to the diagram.
        /// </summary>
        public double RelativeRight
        {
            get
            {
                return RelativeRectangle.Right;
            }
        }

        /// <summary>
        /// Gets the bottom edge of the shape relative to the diagram.
        /// </summary>
        public double RelativeBottom
        {
            get
            {
                return RelativeRectangle.Bottom;
            }
        }
    }
}
