using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The layout a <see cref="SlotGenerationBehavior"/> makes slots from: the time ruler's ticks and the bottom-level groups.
    /// </summary>
    public class SlotGenerationData
    {
        internal SlotGenerationData(SlotIterationServiceSettings settings)
        {
            this.PositioningData = settings.PositioningData;
            this.ServiceProvider = settings.ServiceProvider;
        }

        public IServiceProvider ServiceProvider { get; private set; }

        internal IPositioningDataSource PositioningData { get; private set; }
    }
}
