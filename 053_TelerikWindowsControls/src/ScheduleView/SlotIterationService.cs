/*
 * Thin front for the configured slot generation behavior. Every call wraps the current settings in
 * a new SlotGenerationData and delegates to it, so each result reflects the settings at the moment
 * of the call.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls.ScheduleView
{
	internal class SlotIterationService : ISlotIterationService
	{
		private readonly SlotIterationServiceSettings settings;

		public SlotIterationService(SlotIterationServiceSettings slotIterationServiceSettings)
		{
			this.settings = slotIterationServiceSettings;
		}

		public IEnumerable<Slot> GetSlotsInGroup(Slot slot)
		{
			return this.settings.SlotGenerationBehavior.GetSlotsInGroupsIntersectingWith(new SlotGenerationData(this.settings), slot);
		}

		public IEnumerable<Slot> GetSlots()
		{
			// Passes a null time zone straight through, unlike the overload below.
			return this.settings.SlotGenerationBehavior.GetSlots(new SlotGenerationData(this.settings), null);
		}

		public IEnumerable<Slot> GetSlots(TimeZoneInfo timeZone)
		{
			// A null time zone falls back to the positioning data's time zone.
			return this.settings.SlotGenerationBehavior.GetSlots(new SlotGenerationData(this.settings), timeZone ?? this.settings.PositioningData.TimeZone);
		}

		public IEnumerable<Slot> GetSlotsInGroup(IGroupIdentifier group)
		{
			return this.settings.SlotGenerationBehavior.GetSlotsInGroup(new SlotGenerationData(this.settings), group);
		}

		public IEnumerable<Slot> GetSlotsAtTime(Slot slot)
		{
			return this.settings.SlotGenerationBehavior.GetSlotsAtTime(new SlotGenerationData(this.settings), slot);
		}
	}
}
