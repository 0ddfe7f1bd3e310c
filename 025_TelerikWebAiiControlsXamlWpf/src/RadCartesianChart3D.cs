using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the RadCartesianChart3D.
    /// </summary>
    public class RadCartesianChart3D : Control
    {
        /// <summary>
        /// Gets all BarSeries3D in the CartesianChart3D.
        /// </summary>
        /// <value>The bar series3 D.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<BarSeries3D> BarSeries3D
        {
            get
            {
                // This searches all descendants on each read, so it returns every bar series
                // currently rendered in the chart.
                return base.Find.AllByType<BarSeries3D>();
            }
        }

        /// <summary>
        /// Gets all PointSeries3D in the CartesianChart3D.
        /// </summary>
        /// <value>The point series3 D.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<PointSeries3D> PointSeries3D
        {
            get
            {
                // This returns every PointSeries3D under the chart, found again on each read.
                return base.Find.AllByType<PointSeries3D>();
            }
        }

        /// <summary>
        /// Gets all SurfaceSeries3D in the CartesianChart3D.
        /// </summary>
        /// <value>The surface series3 D.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<SurfaceSeries3D> SurfaceSeries3D
        {
            get
            {
                // This returns every SurfaceSeries3D under the chart.
                return base.Find.AllByType<SurfaceSeries3D>();
            }
        }

        /// <summary>
        /// Gets all CategoricalAxis3D in the CartesianChart3D.
        /// </summary>
        /// <value>The categorical axes3 D.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<CategoricalAxis3D> CategoricalAxes3D
        {
            get
            {
                // This returns all categorical axes rather than only the first one, unlike the
                // single-axis getters on the polar chart.
                return base.Find.AllByType<CategoricalAxis3D>();
            }
        }

        /// <summary>
        /// Gets all LinearAxis3D in the CartesianChart3D.
        /// </summary>
        /// <value>The linear axes3 D.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]
        public IList<LinearAxis3D> LinearAxes3D
        {
            get
            {
                // This returns all LinearAxis3D elements under the chart, found on each read.
                return base.Find.AllByType<LinearAxis3D>();
            }
        }
    }
}
