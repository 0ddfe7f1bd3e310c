/*
 * Lists the time ruler's ticks as consecutive spans between the tick times in the positioning
 * data. Every span is shifted by how far the given start lies from the visible range start.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls.ScheduleView
{
	public class TimerulerIterationService
	{
		private IPositioningDataSource positioningData;

		internal TimerulerIterationService(IPositioningDataSource positioningData)
		{
			this.positioningData = positioningData;
		}

		public IEnumerable<IDateSpan> GetTicks()
		{
			return this.GetTicks(this.positioningData.VisibleRangeStart);
		}

		public IEnumerable<IDateSpan> GetTicks(DateTime? start)
		{
			var offset = start != null ? start.Value - this.positioningData.VisibleRangeStart : TimeSpan.Zero;

			var timeStart = this.positioningData.GetTick(0).DateTime;
			var timeEnd = this.positioningData.GetTick(1).DateTime;

			// Stops when a tick repeats the previous one, and yields at least one span. Example:
			// ticks 8:00, 9:00, 10:00, 10:00 give the spans 8–9 and 9–10.
			int i = 2;
			do
			{
				yield return new DateSpan(timeStart + offset, timeEnd - timeStart);
				timeStart = timeEnd;
				timeEnd = this.positioningData.GetTick(i++).DateTime;
			}
			while (timeEnd != timeStart);
		}
	}
}
