using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF RadVerticalDataAxis control object.
    /// </summary>
    public class RadVerticalDataAxis : Control
    {
        private double axisWidth;
        private double axisHeight;
        private Color axisColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadVerticalDataAxis"/> class.
        /// </summary>
        public RadVerticalDataAxis()
        {
        }

        /// <summary>
        /// Gets the color of the axis as a <see cref="ArtOfTest.WebAii.Controls.Xaml.Wpf.Color"/> object.
        /// </summary>
        public Color AxisColor
        {
            get
            {
                return axisColor;
            }
        }

        /// <summary>
        /// Gets the width of the axis.
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return axisWidth;
            }
        }

        /// <summary>
        /// Gets the height of the axis.
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return axisHeight;
            }
        }

        /// <summary>
        /// Gets a <see cref="IList{DataAxisLabel}"/> representing the labels of the axis.
        /// </summary>
        public IList<DataAxisLabel> Labels
        {
            get
            {
                // Every TextBlock under the axis becomes a label, in the order the search returns
                // them; an axis with no text yields an empty list.
                return Find.AllByType<TextBlock>().Select(
                    delegate(TextBlock label)
                    {
                        return new DataAxisLabel(label);
                    }).ToList();
            }
        }

        /// <summary>
        /// Gets a <see cref="IList{VerticalDataAxisTick}"/> representing the Ticks of the axis.
        /// </summary>
        public IList<VerticalDataAxisTick> VerticalTicks
        {
            get
            {
                // Searches the tree on every read, so the list always reflects the ticks present
                // at that moment.
                return Find.AllByType<VerticalDataAxisTick>();
            }
        }

        #region Override

        /// <summary>
        /// Gets the tag name corresponding to the RadVerticalDataAxis control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radverticaldataaxis";
            }
        }

        /// <summary>
        /// Assigns the reference representing a RadVerticalDataAxis control.
        /// </summary>
        /// <param name="reference">Should be an AutomationReference objects that was found through one of the find AutomationReference methods.</param>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Axis values are captured once here and stay fixed until the reference is assigned
            // again.
            Rectangle axis = Find.ByType<Rectangle>();
            SolidColorBrush brush = axis.Fill as SolidColorBrush;
            // Only a solid brush gives a color; any other fill leaves AxisColor null.
            axisColor = brush == null ? null : brush.Color;
            axisWidth = axis.ActualWidth;
            axisHeight = axis.ActualHeight;
        }
        #endregion
    }
}
