/*
 * Maps category values from the data points of visible series to relative positions from 0 to 1
 * along an axis. Categories are collected on Update in order of first appearance. They are kept
 * until data points or their properties change, which clears them and schedules an update. Tick
 * positions are cached and rebuilt when the collected categories differ from the previous set or
 * the plot mode changes. OnTicks places categories on ticks, BetweenTicks centres them between
 * ticks, and OnTicksPadded centres both ticks and categories in their slots.
 */
using System.Collections.Generic;
using System.Linq;


namespace Telerik.Charting
{

	/// <summary>
	/// Represents category axis in the 3D chart data model.
	/// </summary>
	internal class CategoricalAxis3DModel : ChartAxis3DModel
	{
		/// <summary>
		/// Holds distinct non-null categories in first-seen order; an empty list means they are
		/// collected again on the next Update.
		/// </summary>
		internal List<object> categories;
		private Dictionary<object, int> categoryToIndexDict;
		/// <summary>
		/// Snapshot of the last collected categories, used to detect whether the range changed.
		/// </summary>
		private List<object> oldCategories;

		/// <summary>
		/// Relative tick positions; an empty list means they are recomputed on the next request.
		/// </summary>
		private List<double> tickPositionsCache;

		internal CategoricalAxis3DModel(IModelOwner3D axis)
			: base(axis)
		{
			this.categories = new List<object>();
			this.categoryToIndexDict = new Dictionary<object, int>();
			this.oldCategories = new List<object>();
			this.tickPositionsCache = new List<double>();
		}

		internal static bool AreBetweenTicksAndOnTicksPadded(AxisPlotMode plotMode1, AxisPlotMode plotMode2)
		{
			// True only when one mode is BetweenTicks and the other is OnTicksPadded, in either
			// order; two equal modes give false.
			bool areOppositelyPlotted = (plotMode1 == AxisPlotMode.BetweenTicks && plotMode2 == AxisPlotMode.OnTicksPadded) || (plotMode1 == AxisPlotMode.OnTicksPadded && plotMode2 == AxisPlotMode.BetweenTicks);
			return areOppositelyPlotted;
		}

		/// <summary>
		/// Builds one tick per category, plus a closing tick at 1 in BetweenTicks mode. For
		/// example, three categories in BetweenTicks give 0, 1/3, 2/3 and 1. With no categories
		/// BetweenTicks still caches a single tick at 1, and because the cache is then non-empty it
		/// stays until cleared.
		/// </summary>
		internal override List<double> GetOrCreateTickPositions()
		{
			if (this.tickPositionsCache.Count == 0)
			{
				int tickCount = this.categories.Count;
				for (int i = 0; i < tickCount; i++)
				{
					double tickRelativePosition = this.ComputeRelativePositionForTick(i, tickCount);
					this.tickPositionsCache.Add(tickRelativePosition);
				}

				if (this.PlotMode == AxisPlotMode.BetweenTicks)
				{
					this.tickPositionsCache.Add(1d);
				}
			}

			return this.tickPositionsCache;
		}

		internal override IEnumerable<AxisTickModel3D> GenerateTicks(AxisPresentation3D axisPresentation)
		{
			List<double> tickPositions = this.GetOrCreateTickPositions();
			int tickCount = tickPositions.Count;
			for (int i = 0; i < tickCount; i++)
			{
				double tickRelativePosition = tickPositions[i];
				RadPoint tickStartPoint = axisPresentation.GetTickPosition(tickRelativePosition);
				RadPoint tickEndPoint = this.layoutStrategy.GetTickEndPoint(tickStartPoint, axisPresentation.tickScreenAngle);
				object category;
				// The closing BetweenTicks tick has an index equal to the category count and gets
				// a null category. Ticks are produced lazily as the sequence is enumerated.
				if (i == this.categories.Count)
				{
					category = null;
				}
				else
				{
					category = this.categories[i];
				}

				AxisTickModel3D tick = new AxisTickModel3D(category, tickRelativePosition, tickStartPoint, tickEndPoint, i);
				yield return tick;
			}
		}

		internal override void Update(AxisUpdateContext3D context)
		{
			// Categories must exist before the base update builds presentations and ticks from
			// them.
			this.EstablishCategories(context);
			base.Update(context);
		}

		internal override AxisPresentation3D CreateAxisPresentation(AxisUpdateContext3D context, AxisLinePoints axisLinePoints)
		{
			bool visible = context.ShouldDisplayAxes;
			CategoricalAxisPresentation3D presentation = new CategoricalAxisPresentation3D(this, context, axisLinePoints, visible);
			return presentation;
		}

		internal override void OnPlotModeChanged(AxisPlotMode oldPlotMode)
		{
			// Tick positions depend on the plot mode, so the cache is dropped before the base
			// class schedules an update.
			this.tickPositionsCache.Clear();
			base.OnPlotModeChanged(oldPlotMode);
		}

		/// <summary>
		/// Returns null for a null category or one not collected.
		/// </summary>
		internal override double? TryComputeRelativePosition(object value)
		{
			int categoryIndex;
			bool exists = this.TryGetCategoryIndex(value, out categoryIndex);
			if (exists)
			{
				double relativePosition = this.ComputeRelativePositionForCategory(categoryIndex);
				return relativePosition;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gives the plot area length per category. OnTicks divides by one slot fewer, so a length
		/// of 1000 with 5 categories gives 250 in OnTicks and 200 in the other modes. One category
		/// takes the whole length, and none gives 0.
		/// </summary>
		internal override double ComputeSlotLength(double plotAreaLength)
		{
			if (this.categories.Count == 0)
			{
				return 0d;
			}

			int slotCount = this.categories.Count;
			if (slotCount == 1)
			{
				return plotAreaLength;
			}

			if (this.PlotMode == AxisPlotMode.OnTicks)
			{
				--slotCount;
			}

			double slotLength = plotAreaLength / slotCount;
			return slotLength;
		}

		/// <summary>
		/// A change to the data invalidates the categories, which are rebuilt on the next Update.
		/// </summary>
		internal override void OnDataPointsModified()
		{
			base.OnDataPointsModified();
			this.ResetCategories();
		}

		internal override void OnDataPointPropertyChanged()
		{
			base.OnDataPointPropertyChanged();
			this.ResetCategories();
		}

		/// <summary>
		/// In BetweenTicks the label anchor is the end of a tick projected at the category centre,
		/// (index + 0.5) / count, so labels sit between the drawn ticks.
		/// </summary>
		internal override RadPoint ComputeLabelBasePoint(AxisTickModel3D tick, AxisPresentation3D axisPresentation)
		{
			if (this.PlotMode == AxisPlotMode.BetweenTicks)
			{
				double tickPosition = this.ComputeRelativePositionForCategory(tick.virtualIndex);
				RadPoint tickStartPoint = axisPresentation.GetTickPosition(tickPosition);
				RadPoint tickEndPoint = this.layoutStrategy.GetTickEndPoint(tickStartPoint, axisPresentation.tickScreenAngle);
				return tickEndPoint;
			}

			return base.ComputeLabelBasePoint(tick, axisPresentation);
		}

		/// <summary>
		/// Null categories are never indexed, so they report -1 and false.
		/// </summary>
		internal bool TryGetCategoryIndex(object category, out int index)
		{
			if (category != null)
			{
				return this.categoryToIndexDict.TryGetValue(category, out index);
			}

			index = -1;
			return false;
		}

		/// <summary>
		/// A single category sits at 0.5. With 4 categories, index 1 maps to 1.5 / 4 = 0.375 in
		/// BetweenTicks or OnTicksPadded and to 1 / 3 in OnTicks.
		/// </summary>
		private double ComputeRelativePositionForCategory(int categoryIndex)
		{
			int categoryCount = this.categories.Count;
			if (categoryCount == 1)
			{
				return 0.5;
			}

			double relativePosition;
			if (this.PlotMode == AxisPlotMode.BetweenTicks || this.PlotMode == AxisPlotMode.OnTicksPadded)
			{
				relativePosition = (categoryIndex + 0.5) / categoryCount;
			}
			else
			{
				relativePosition = (double)categoryIndex / (categoryCount - 1);
			}

			return relativePosition;
		}

		/// <summary>
		/// In BetweenTicks, ticks sit at slot starts, index / count, so one category in that mode
		/// gives a tick at 0. In the other modes a single category returns 0.5, which avoids
		/// dividing by count - 1 = 0 in OnTicks.
		/// </summary>
		private double ComputeRelativePositionForTick(int categoryIndex, int categoriesCount)
		{
			if (categoriesCount == 1 && this.PlotMode != AxisPlotMode.BetweenTicks)
			{
				return 0.5;
			}

			double relativePosition;
			if (this.PlotMode == AxisPlotMode.BetweenTicks)
			{
				relativePosition = (double)categoryIndex / categoriesCount;
			}
			else if (this.PlotMode == AxisPlotMode.OnTicksPadded)
			{
				relativePosition = (categoryIndex + 0.5) / categoriesCount;
			}
			else
			{
				relativePosition = (double)categoryIndex / (categoriesCount - 1);
			}

			return relativePosition;
		}

		private void EstablishCategories(AxisUpdateContext3D context)
		{
			// Categories are collected only while the list is empty, so repeated updates reuse
			// them until a reset.
			if (this.categories.Count != 0)
			{
				return;
			}

			this.categoryToIndexDict.Clear();
			int index = 0;
			foreach (CartesianSeries3DModel series in this.chart.series)
			{
				if (series.IsVisible == false)
				{
					continue;
				}

				ISeriesModel seriesModel = series;
				foreach (DataPoint3D dataPoint in seriesModel.DataPoints)
				{
					// The value read from each point is the one for context.AxisType, and hidden
					// series are skipped.
					object category = dataPoint.GetRelevantValue(context.AxisType);
					if (category != null && !this.categoryToIndexDict.ContainsKey(category))
					{
						this.categories.Add(category);
						this.categoryToIndexDict[category] = index;
						++index;
					}
				}
			}

			// AxisRangeChanged is sent and the tick cache cleared only when the new list differs
			// from the snapshot in count or in any element at the same index.
			bool categoriesAreDifferent = !this.AreNewAndOldCategoriesEqual();
			if (categoriesAreDifferent)
			{
				this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("AxisRangeChanged", context.AxisType));
				this.oldCategories.Clear();
				this.oldCategories.AddRange(this.categories);
				this.tickPositionsCache.Clear();
			}
		}

		private bool AreNewAndOldCategoriesEqual()
		{
			int categoriesCount = this.categories.Count;
			if (this.oldCategories.Count != categoriesCount)
			{
				return false;
			}

			for (int i = 0; i < categoriesCount; i++)
			{
				object newCategory = this.categories[i];
				object oldCategory = this.oldCategories[i];
				// object.Equals is used, so values of the same category equal by value count as
				// equal, and a change of order counts as different.
				bool equal = object.Equals(newCategory, oldCategory);
				if (!equal)
				{
					return false;
				}
			}

			return true;
		}

		private void ResetCategories()
		{
			this.categories.Clear();
			this.ScheduleUpdate();
		}
	}
}
