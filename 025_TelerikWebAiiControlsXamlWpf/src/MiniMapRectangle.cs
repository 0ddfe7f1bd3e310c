using InnerRectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of MiniMapRectangle
    /// </summary>
    public class MiniMapRectangle {
        #region Constructors

        public MiniMapRectangle(InnerRectangle rect) {
            Rectangle = rect;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the MiniMapRectangle itself
        /// </summary>
        public InnerRectangle Rectangle { get; private set; }

        /// <summary>
        /// Gets the height of MiniMapRectangle
        /// </summary>
        public double RectangleHeight {
            // Reads the set Height property, not the rendered ActualHeight, so an unset size can
            // come back as NaN.
            get { return Rectangle.Height; }
        }

        /// <summary>
        /// Gets the width of MiniMapRectangle
        /// </summary>
        public double RectangleWidth {
            get { return Rectangle.Width; }
        }

        /// <summary>
        /// Gets the distance between the left side of the canvas and the left side of the MiniMapRectangle
        /// </summary>
        public double CanvasLeft {
            // Canvas.Left is an attached property, so it is read by owner type name and property
            // name from the live element rather than from the rectangle's own properties.
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the distance between the top side of the canvas and the top side of the MiniMapRectangle
        /// </summary>
        public double CanvasTop {
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }
        #endregion 
    }
}
