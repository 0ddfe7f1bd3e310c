using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The Chart3DHitTestInfo keeps information needed for hit test on 3D elements.
    /// </summary>
    internal class Chart3DHitTestInfo
    {
        /// <summary>
        /// The attached property is private, so only these helpers read or write it. Each element
        /// carries at most one info object.
        /// </summary>
        private static readonly DependencyProperty HitTestInfoProperty = DependencyProperty.RegisterAttached("HitTestInfo", typeof(Chart3DHitTestInfo), typeof(Chart3DHitTestInfo), new PropertyMetadata());

        /// <summary>
        /// Gets or sets the Data point that corresponds to this element
        /// </summary>
        internal DataPoint3D DataPoint { get; set; }

        internal static Chart3DHitTestInfo TryGetHitTestInfo(DependencyObject obj)
        {
            Chart3DHitTestInfo hitTestInfo = (Chart3DHitTestInfo)obj.GetValue(HitTestInfoProperty);

            return hitTestInfo;
        }

        /// <summary>
        /// Repeated calls on the same element return the same instance. Otherwise an empty info is
        /// attached, with DataPoint left null for the caller to set.
        /// </summary>
        internal static Chart3DHitTestInfo GetOrCreateHitTestInfo(DependencyObject obj)
        {
            Chart3DHitTestInfo hitTestInfo = TryGetHitTestInfo(obj);
            if (hitTestInfo == null)
            {
                hitTestInfo = new Chart3DHitTestInfo();
                obj.SetValue(HitTestInfoProperty, hitTestInfo);
            }

            return hitTestInfo;
        }
    }
}
