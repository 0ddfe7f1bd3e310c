using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Represents the DateTime data used for schedulers.
    /// </summary>
    public class DateData : ITimeRange, ITimePoint {
        /// <summary>
        /// Gets or sets the LargeScaleMode
        /// </summary>
        public LargeScaleMode LargeScaleMode { get; set; }

        #region ITimePoint

        /// <summary>
        /// Gets or sets the DateTime
        /// </summary>
        public DateTime DateTime { get; set; }

        #endregion

        #region ITimeRange

        /// <summary>
        /// Gets or sets the Duration
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Gets or sets the Ticks.
        /// </summary>
        public IEnumerable<TickData> Ticks { get; set; }
        #endregion
    }
}
