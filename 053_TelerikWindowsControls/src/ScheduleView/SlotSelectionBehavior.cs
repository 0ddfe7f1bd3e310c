/*
 * Works out the slot selected after a click from a SlotSelectionState and the clicked slot. A
 * plain click makes the clicked slot both the anchor and the selection. With an anchor and shift,
 * the time span stretches over anchor and click; in recurring mode, the slot convertor builds a
 * recurring slot. In both of those cases the resources are extended along each grouped resource
 * type. The result then passes through GetSelectionOverride, which returns null for slots the
 * ReadOnlyHelper does not allow editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.Helpers;

namespace Telerik.Windows.Controls.ScheduleView
{
	/// <summary>
	/// Represents a class that holds the current state of SlotSelection and determines new selection state depending on the current 
	/// state and modifier keys.
	/// </summary>
	public class SlotSelectionBehavior
	{
		/// <summary>
		/// For each grouped resource type, takes the resources between the clicked one and the
		/// anchor from the type's list. Types that neither side uses add nothing.
		/// </summary>
		internal static IEnumerable<IResource> CollectContiguousSelectionResources(IEnumerable<IResource> previousSelectedResources, IEnumerable<IResource> anchorResources, IEnumerable<IResource> clickedResources, IEnumerable<IResourceType> resourceTypes)
		{
			var rt = resourceTypes.ToArray();
			var resources = rt.Select(r => r.Resources.OfType<IResource>().ToList()).ToList();
			var anchors = rt.Select(r => anchorResources.Where(i => i.ResourceType == r.Name)).ToArray();
			var targets = rt.Select(r => clickedResources.Where(i => i.ResourceType == r.Name)).ToArray();

			IEnumerable<IResource> newSelection = Enumerable.Empty<IResource>();
			for (int idx = 0; idx < resources.Count; idx++)
			{
				// If one side has a resource of this type and the other does not, or the type
				// disallows multiple selection, the whole previous selection is returned
				// unchanged.
				if (anchors[idx].Any() != targets[idx].Any() || !rt[idx].AllowMultipleSelection)
				{
					return previousSelectedResources;
				}

				if (anchors[idx].Any())
				{
					var rs = resources[idx];
					var anchor = anchors[idx].First();
					var target = targets[idx].First();
					newSelection = newSelection.Append<IResource>(rs.TakeBetween(target, anchor));
				}
			}

			return newSelection;
		}

		internal Slot GetSelection(SlotSelectionState state, Slot currentSlot)
		{
			Slot newSelection = currentSlot;
			// The anchor is kept only while shift or recurring selection is on.
			if (state.Anchor != null && (state.IsRecurringSelection || state.IsContiguousSelection))
			{
				if (state.IsContiguousSelection)
				{
					newSelection = this.GetContiguousSelectionSlot(state.Anchor, currentSlot);
				}
				else
				{
					newSelection = this.GetRecurringSelectionSlot(state, state.Anchor, currentSlot);
				}

				// Resources and time zone are replaced on the new slot, because the span methods
				// copy only the time range.
				newSelection.SetResources(CollectContiguousSelectionResources(state.CurrentSelection, state.Anchor, currentSlot, this.GetResourceTypes(state)));
				newSelection.TimeZone = currentSlot.TimeZone;
			}
			else
			{
				// A plain click resets the anchor to the clicked slot.
				state.Anchor = currentSlot;
			}

			return GetSelectionOverride(state, newSelection);
		}

		protected IEnumerable<IResourceType> GetResourceTypes(SlotSelectionState state)
		{
			return state.ServiceProvider.GetServiceOrThrow<IGroupingConfigurationSettings>().GroupByResourceTypes;
		}

		protected virtual Slot GetSelectionOverride(SlotSelectionState state, Slot currentSlot)
		{
			if (!this.CanEditSlot(state, currentSlot))
			{
				return null;
			}

			return currentSlot;
		}

		protected Boolean CanEditSlot(SlotSelectionState state, Slot slot)
		{
			// With no ReadOnlyHelper registered, every slot counts as editable.
			ReadOnlyHelper readonlyHelper = state.ServiceProvider.GetService<ReadOnlyHelper>();
			if (readonlyHelper == null)
			{
				return true;
			}

			return readonlyHelper.CanEditSlot(slot);
		}

		private static IEnumerable<Object> CollectContiguousSelectionResources(Slot previousSelectedSlot, Slot anchorSlot, Slot clickedSlot, IEnumerable<IResourceType> resourceTypes)
		{
			return SlotSelectionBehavior.CollectContiguousSelectionResources(previousSelectedSlot.Resources.OfType<IResource>(), anchorSlot.Resources.OfType<IResource>(), clickedSlot.Resources.OfType<IResource>(), resourceTypes).Cast<object>();
		}

		private Slot GetContiguousSelectionSlot(IDateSpan anchorRange, IDateSpan currentSlot)
		{
			// The result spans from the earlier start to the later end. Example: anchor
			// 10:00–11:00 and click 8:00–8:30 give 8:00–11:00.
			var newSelection = new DateSpan(currentSlot);
			if (newSelection.Start > anchorRange.Start)
			{
				newSelection.Start = anchorRange.Start;
			}

			if (newSelection.End < anchorRange.End)
			{
				newSelection.End = anchorRange.End;
			}

			return new Slot(newSelection);
		}

		private Slot GetRecurringSelectionSlot(SlotSelectionState state, IDateSpan anchorRange, IDateSpan currentSlot)
		{
			IServiceProvider serviceProvider = state.ServiceProvider;
			ISlotConvertor slotConvertor = serviceProvider.GetServiceOrThrow<ISlotConvertor>();
			ICultureSettings cultureSettings = serviceProvider.GetServiceOrThrow<ICultureSettings>();

			return slotConvertor.CreateRecurringSlot(anchorRange, currentSlot, cultureSettings.FirstDayOfWeek);
		}
	}
}
