using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// What the slot services need: the view's layout data, its services and the way slots are made.
    /// </summary>
    internal class SlotIterationServiceSettings
    {
        public SlotIterationServiceSettings(IPositioningDataSource positioningData, IServiceProvider serviceProvider, SlotGenerationBehavior slotGenerationBehavior)
        {
            this.PositioningData = positioningData;
            this.ServiceProvider = serviceProvider;
            this.SlotGenerationBehavior = slotGenerationBehavior;
        }

        public IPositioningDataSource PositioningData { get; private set; }

        public IServiceProvider ServiceProvider { get; private set; }

        public SlotGenerationBehavior SlotGenerationBehavior { get; private set; }
    }
}
