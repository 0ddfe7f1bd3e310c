using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a wrapper around the Telerik LinearAxis3D.
    /// </summary>
    public class LinearAxis3D : Axis3D
    {
        /// <summary>
        /// This name must match the axis property exactly. The value is read as an Int32, so the
        /// getter's cast depends on that type.
        /// </summary>
        private static AutomationProperty desiredTickCountProperty = new AutomationProperty("DesiredTickCount", typeof(Int32));
        /// <summary>
        /// TickOrigin is read as an Int32, and the getter casts directly to int.
        /// </summary>
        private static AutomationProperty tickOriginProperty = new AutomationProperty("TickOrigin", typeof(Int32));

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LinearAxis3D() 
            : base()
        {
        }

        /// <summary>
        /// Gets the count of LinearAxis's ticks.
        /// </summary>
        /// <value>The desired tick count.</value>
        public int DesiredTickCount
        {
            // The unboxing cast throws if the property value is missing or not an Int32.
            get { return (int)GetProperty(desiredTickCountProperty); }
            set { SetProperty(desiredTickCountProperty, value); }
        }

        /// <summary>
        /// Gets the tick origin of LinearAxis.
        /// </summary>
        /// <value>The tick origin.</value>
        public int TickOrigin
        {
            // This uses the same direct Int32 cast as DesiredTickCount.
            get { return (int)GetProperty(tickOriginProperty); }
            set { SetProperty(tickOriginProperty, value); }
        }
    }
}
