/*
 * Generates candidate label rectangles, picks label connectors and swaps label positions for a
 * smart label layout over a shared collection of ChartSeriesLabelPositionInfo entries. The slot
 * generators yield rectangles around a point mark in a fixed preference order: small shifts and
 * rings for point-like series, and side-of-mark placements for bar-like series. Each swap pass
 * walks pairs of entries and hands promising pairs to SwapLabelsIfEstimationIsBetter. That method
 * exchanges the two FinalLayoutSlot values only when connectors get shorter without adding
 * conflicts, then recomputes both connectors through GetBestConnector. Connector lengths assume
 * two-point connectors, and GetLabelConnectorLength stores a connector on any entry whose
 * Connector is still null, so even length checks mutate the shared entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Charting;
namespace Telerik.Windows.Controls.ChartView
{
	public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
	{
		/// <summary>
		/// Backed by a cached field; the setter calls NotifyListeners only when the value really
		/// changes, so assigning the current value again raises no notification.
		/// </summary>
		public bool ShouldMinimizeConnectorConflicts
		{
			get
			{
				return this.shouldMinimizeConnectorConflictsCache;
			}
			set
			{
				if (this.shouldMinimizeConnectorConflictsCache != value)
				{
					this.shouldMinimizeConnectorConflictsCache = value;
					this.NotifyListeners();
				}
			}
		}
		/// <summary>
		/// Looks for the category-like axis in this order: SecondAxis as CategoricalAxisModel,
		/// SecondAxis as DateTimeContinuousAxisModel, FirstAxis as CategoricalAxisModel, then
		/// FirstAxis as DateTimeContinuousAxisModel, and returns the first match's isInverse; a
		/// null series returns false before any axis is read.
		/// </summary>
		private static bool IsCategoricalAxisInverse(CategoricalSeries series)
		{
			if (series == null)
			{
				return false;
			}
			// The explicit cast throws InvalidCastException if the series model does not implement
			// ISeriesModelWithAxes.
			ISeriesModelWithAxes seriesModelWithAxes = (ISeriesModelWithAxes)series.Model;
			AxisModel categoricalAxisModel = seriesModelWithAxes.SecondAxis as CategoricalAxisModel;
			if (categoricalAxisModel == null)
			{
				categoricalAxisModel = (seriesModelWithAxes.SecondAxis as DateTimeContinuousAxisModel);
			}
			if (categoricalAxisModel == null)
			{
				categoricalAxisModel = (seriesModelWithAxes.FirstAxis as CategoricalAxisModel);
			}
			if (categoricalAxisModel == null)
			{
				categoricalAxisModel = (seriesModelWithAxes.FirstAxis as DateTimeContinuousAxisModel);
			}
			return categoricalAxisModel.isInverse;
		}
		/// <summary>
		/// Same search as the categorical version but only for NumericalAxisModel, SecondAxis
		/// before FirstAxis; there is no null check on series here, so callers must pass a series.
		/// </summary>
		private static bool IsNumericalAxisInverse(ChartSeries series)
		{
			ISeriesModelWithAxes seriesModelWithAxes = (ISeriesModelWithAxes)series.Model;
			NumericalAxisModel numericalAxisModel = seriesModelWithAxes.SecondAxis as NumericalAxisModel;
			if (numericalAxisModel == null)
			{
				numericalAxisModel = (seriesModelWithAxes.FirstAxis as NumericalAxisModel);
			}
			return numericalAxisModel.isInverse;
		}
		/// <summary>
		/// Yields candidates lazily in preference order, so a consumer that stops at the first
		/// acceptable rectangle never computes the wide rings: four 5-unit shifts (right, down,
		/// left, up), then the eight neighbours from GetPreferedPointSlots, then two square rings
		/// from GetSlotsInRadius.
		/// </summary>
		private static IEnumerable<RadRect> GetPointSeriesSmartSlots(RadRect pointMark, RadRect label)
		{
			RadRect newSlot = label;
			// Y grows downward here, so adding to Y moves a slot down and subtracting moves it up.
			double distance = 5.0;
			RadRect rightSlot = newSlot;
			rightSlot.X += distance;
			yield return rightSlot;
			RadRect bottomSlot = newSlot;
			bottomSlot.Y += distance;
			yield return bottomSlot;
			RadRect leftSlot = newSlot;
			leftSlot.X -= distance;
			yield return leftSlot;
			RadRect topSlot = newSlot;
			topSlot.Y -= distance;
			yield return topSlot;
			foreach (RadRect alternativePosition in ChartSmartLabelsStrategy.GetPreferedPointSlots(pointMark, newSlot, distance))
			{
				yield return alternativePosition;
			}
			// First ring: step = 2 * 60 - 10 = 110, so candidates sweep from 110 units before to
			// 110 units after the default position in 10-unit steps along each edge, up to 23
			// positions per edge.
			foreach (RadRect alternativePosition in ChartSmartLabelsStrategy.GetSlotsInRadius(pointMark, newSlot, 2, 10.0, 60.0))
			{
				yield return alternativePosition;
			}
			// Second ring: step = 3 * 80 - 10 = 230, up to 47 positions per edge, each 10 units
			// apart.
			foreach (RadRect alternativePosition in ChartSmartLabelsStrategy.GetSlotsInRadius(pointMark, newSlot, 3, 10.0, 80.0))
			{
				yield return alternativePosition;
			}
			yield break;
		}
		/// <summary>
		/// Yields the eight neighbours of the default label rectangle at the given distance: the
		/// four axis shifts first (right, left, up, down), then the diagonals (top-right,
		/// bottom-right, bottom-left, top-left); only X and Y change, so size is kept.
		/// </summary>
		private static IEnumerable<RadRect> GetPreferedPointSlots(RadRect pointMark, RadRect defaultLabelRect, double distance)
		{
			RadRect rightSlot = defaultLabelRect;
			rightSlot.X += distance;
			yield return rightSlot;
			RadRect leftSlot = defaultLabelRect;
			leftSlot.X -= distance;
			yield return leftSlot;
			RadRect topSlot = defaultLabelRect;
			topSlot.Y -= distance;
			yield return topSlot;
			RadRect bottomSlot = defaultLabelRect;
			bottomSlot.Y += distance;
			yield return bottomSlot;
			RadRect topRightSlot = defaultLabelRect;
			topRightSlot.X += distance;
			topRightSlot.Y -= distance;
			yield return topRightSlot;
			RadRect bottomRightSlot = defaultLabelRect;
			bottomRightSlot.X += distance;
			bottomRightSlot.Y += distance;
			yield return bottomRightSlot;
			RadRect bottomLeftSlot = defaultLabelRect;
			bottomLeftSlot.X -= distance;
			bottomLeftSlot.Y += distance;
			yield return bottomLeftSlot;
			RadRect topLeftSlot = defaultLabelRect;
			topLeftSlot.X -= distance;
			topLeftSlot.Y -= distance;
			yield return topLeftSlot;
			yield break;
		}
		/// <summary>
		/// Traces the outline of a square of half-size step = iteration * largeStep - smallStep
		/// around the default label position, yielding the top and bottom edges first and then the
		/// left and right edges, so each corner position is produced twice. smallStep must be
		/// positive, or the for-loops never end.
		/// </summary>
		private static IEnumerable<RadRect> GetSlotsInRadius(RadRect pointMark, RadRect defaultLabelRect, int iteration, double smallStep, double largeStep)
		{
			// Example: iteration 2, largeStep 60, smallStep 10 gives step 110; with X = 50 the
			// first loop visits x = -60, -50, ..., 160, yielding one rectangle at Y - 110 and one
			// at Y + 110 for each x.
			double step = (double)iteration * largeStep - smallStep;
			for (double x = defaultLabelRect.X - step; x <= defaultLabelRect.X + step; x += smallStep)
			{
				yield return new RadRect(x, defaultLabelRect.Y - step, defaultLabelRect.Width, defaultLabelRect.Height);
				yield return new RadRect(x, defaultLabelRect.Y + step, defaultLabelRect.Width, defaultLabelRect.Height);
			}
			for (double y = defaultLabelRect.Y - step; y <= defaultLabelRect.Y + step; y += smallStep)
			{
				yield return new RadRect(defaultLabelRect.X - step, y, defaultLabelRect.Width, defaultLabelRect.Height);
				yield return new RadRect(defaultLabelRect.X + step, y, defaultLabelRect.Width, defaultLabelRect.Height);
			}
			yield break;
		}
		/// <summary>
		/// Uses a fixed 20-unit gap between mark and label and picks the vertical or horizontal
		/// candidate order from the series orientation.
		/// </summary>
		private static IEnumerable<RadRect> GetBarSeriesSmartSlots(RadRect pointMark, RadRect label, bool isSeriesVertical)
		{
			RadRect newSlot = label;
			double step = 20.0;
			if (isSeriesVertical)
			{
				foreach (RadRect alternativePosition in ChartSmartLabelsStrategy.GetVerticalBarSeriesSlots(pointMark, newSlot, step))
				{
					yield return alternativePosition;
				}
			}
			else
			{
				foreach (RadRect alternativePosition in ChartSmartLabelsStrategy.GetHorizontalBarSeriesSlots(pointMark, newSlot, step))
				{
					yield return alternativePosition;
				}
			}
			yield break;
		}
		/// <summary>
		/// Places the label clear of the bar mark by step on each side, going round from the right:
		/// right, bottom-right, bottom, bottom-left, left, top-left, top, top-right. Left
		/// placements subtract the label width and top placements subtract the label height, so the
		/// near edge ends exactly step from the mark. Example: mark Left 100, label width 40, step
		/// 20 gives X = 40, so the label spans 40 to 80.
		/// </summary>
		private static IEnumerable<RadRect> GetVerticalBarSeriesSlots(RadRect pointMark, RadRect label, double step)
		{
			RadRect rightSlot = label;
			// Only X is set, so the label keeps its incoming Y and stays level with its default
			// position.
			rightSlot.X = pointMark.Right + step;
			yield return rightSlot;
			RadRect bottomRightSlot = label;
			bottomRightSlot.X = pointMark.Right + step;
			bottomRightSlot.Y = pointMark.Bottom + step;
			yield return bottomRightSlot;
			RadRect bottomSlot = label;
			bottomSlot.Y = pointMark.Bottom + step;
			yield return bottomSlot;
			RadRect bottomLeftSlot = label;
			bottomLeftSlot.X = pointMark.Left - label.Width - step;
			bottomLeftSlot.Y = pointMark.Bottom + step;
			yield return bottomLeftSlot;
			RadRect leftSlot = label;
			leftSlot.X = pointMark.Left - label.Width - step;
			yield return leftSlot;
			RadRect topLeftSlot = label;
			topLeftSlot.X = pointMark.Left - label.Width - step;
			topLeftSlot.Y = pointMark.Top - label.Height - step;
			yield return topLeftSlot;
			RadRect topSlot = label;
			topSlot.Y = pointMark.Top - label.Height - step;
			yield return topSlot;
			RadRect topRightSlot = label;
			topRightSlot.X = pointMark.Right + step;
			topRightSlot.Y = pointMark.Top - label.Height - step;
			yield return topRightSlot;
			yield break;
		}
		/// <summary>
		/// Candidates in yield order: X at the mark's Left plus step; the same X moved above the
		/// mark; above the mark; above and left of it; left of it; below and left of it; Y set to
		/// the mark's Top plus step; X at Left plus step and below the mark. Any coordinate not set
		/// keeps the incoming label's value.
		/// </summary>
		private static IEnumerable<RadRect> GetHorizontalBarSeriesSlots(RadRect pointMark, RadRect label, double step)
		{
			RadRect rightSlot = label;
			rightSlot.X = pointMark.Left + step;
			yield return rightSlot;
			RadRect bottomRightSlot = label;
			bottomRightSlot.X = pointMark.Left + step;
			bottomRightSlot.Y = pointMark.Top - label.Height - step;
			yield return bottomRightSlot;
			RadRect topSlot = label;
			topSlot.Y = pointMark.Top - label.Height - step;
			yield return topSlot;
			RadRect topLeftSlot = label;
			topLeftSlot.X = pointMark.Left - label.Width - step;
			topLeftSlot.Y = pointMark.Top - label.Height - step;
			yield return topLeftSlot;
			RadRect leftSlot = label;
			leftSlot.X = pointMark.Left - label.Width - step;
			yield return leftSlot;
			RadRect bottomLeftSlot = label;
			bottomLeftSlot.X = pointMark.Left - label.Width - step;
			bottomLeftSlot.Y = pointMark.Bottom + step;
			yield return bottomLeftSlot;
			RadRect bottomSlot = label;
			bottomSlot.Y = pointMark.Top + step;
			yield return bottomSlot;
			RadRect topRightSlot = label;
			topRightSlot.X = pointMark.Left + step;
			topRightSlot.Y = pointMark.Bottom + step;
			yield return topRightSlot;
			yield break;
		}
		/// <summary>
		/// Takes the base directions from GenerateConnectorDirections and then folds them for area
		/// series, choosing the vertical or horizontal mapping from the series orientation and
		/// passing along whether the numerical axis is inverted.
		/// </summary>
		private static ChartSmartLabelsStrategy.ConnectorDirection[] GenerateAreaConnectorDirections(ChartSmartLabelsStrategy.SmartLabelsStrategySeriesContext context, Func<RadPoint, double> middleCoordinate, double plotLength)
		{
			ChartSmartLabelsStrategy.ConnectorDirection[] connectorDirections = ChartSmartLabelsStrategy.GenerateConnectorDirections(context, middleCoordinate, plotLength);
			if (context.IsVerticalSeries)
			{
				return ChartSmartLabelsStrategy.TransformVerticalConnectorDirectionsToAreaPointInfos(connectorDirections, context.IsNumericalAxisInverse);
			}
			return ChartSmartLabelsStrategy.TransformHorizontalConnectorDirectionsToAreaPointInfos(connectorDirections, context.IsNumericalAxisInverse);
		}
		/// <summary>
		/// Returns a new array of the same length and leaves the input unchanged. With a normal
		/// axis, BottomLeft, Bottom and BottomRight all become Top; with an inverse axis, TopLeft,
		/// Top and TopRight all become Bottom; every other direction is copied as is. Example:
		/// [TopLeft, Bottom] on a normal axis becomes [TopLeft, Top].
		/// </summary>
		private static ChartSmartLabelsStrategy.ConnectorDirection[] TransformVerticalConnectorDirectionsToAreaPointInfos(ChartSmartLabelsStrategy.ConnectorDirection[] connectorDirections, bool isNumericAxisInverse)
		{
			ChartSmartLabelsStrategy.ConnectorDirection[] areaDirections = new ChartSmartLabelsStrategy.ConnectorDirection[connectorDirections.Length];
			for (int i = 0; i < connectorDirections.Length; i++)
			{
				if (isNumericAxisInverse)
				{
					if (connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.TopLeft || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.Top || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.TopRight)
					{
						areaDirections[i] = ChartSmartLabelsStrategy.ConnectorDirection.Bottom;
					}
					else
					{
						areaDirections[i] = connectorDirections[i];
					}
				}
				else if (connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.BottomRight || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.Bottom || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.BottomLeft)
				{
					areaDirections[i] = ChartSmartLabelsStrategy.ConnectorDirection.Top;
				}
				else
				{
					areaDirections[i] = connectorDirections[i];
				}
			}
			return areaDirections;
		}
		/// <summary>
		/// Horizontal counterpart: with a normal axis, BottomLeft, Left and TopLeft become Right;
		/// with an inverse axis, TopRight, Right and BottomRight become Left; other directions pass
		/// through into a new array.
		/// </summary>
		private static ChartSmartLabelsStrategy.ConnectorDirection[] TransformHorizontalConnectorDirectionsToAreaPointInfos(ChartSmartLabelsStrategy.ConnectorDirection[] connectorDirections, bool isNumericAxisInverse)
		{
			ChartSmartLabelsStrategy.ConnectorDirection[] areaDirections = new ChartSmartLabelsStrategy.ConnectorDirection[connectorDirections.Length];
			for (int i = 0; i < connectorDirections.Length; i++)
			{
				if (isNumericAxisInverse)
				{
					if (connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.TopRight || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.Right || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.BottomRight)
					{
						areaDirections[i] = ChartSmartLabelsStrategy.ConnectorDirection.Left;
					}
					else
					{
						areaDirections[i] = connectorDirections[i];
					}
				}
				else if (connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.BottomLeft || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.Left || connectorDirections[i] == ChartSmartLabelsStrategy.ConnectorDirection.TopLeft)
				{
					areaDirections[i] = ChartSmartLabelsStrategy.ConnectorDirection.Right;
				}
				else
				{
					areaDirections[i] = connectorDirections[i];
				}
			}
			return areaDirections;
		}
		/// <summary>
		/// Scores connectors for the label in its current FinalLayoutSlot, passing -1 and
		/// RadRect.Empty for the second label.
		/// </summary>
		internal static List<Point> GetBestConnector(ChartSeries series, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
		{
			return ChartSmartLabelsStrategy.GetBestConnector(series, labelPositionInfos, labelPositionInfos[index], index, labelPositionInfos[index].FinalLayoutSlot, -1, RadRect.Empty);
		}
		/// <summary>
		/// Scores connectors for a hypothetical position: only the copied info carries newSlot1,
		/// while RadRect.Empty goes in as the slot override and -1 as the second index.
		/// </summary>
		internal static List<Point> GetBestConnector(ChartSeries series, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, RadRect newSlot1)
		{
			return ChartSmartLabelsStrategy.GetBestConnector(series, labelPositionInfos, ChartSmartLabelsStrategy.Copy(labelPositionInfos[index1], newSlot1, null), index1, RadRect.Empty, -1, RadRect.Empty);
		}
		/// <summary>
		/// Walks the series' connector alternatives in their given order and keeps the one with the
		/// fewest point-mark plus label conflicts; a tie keeps the earlier one, and a zero count
		/// stops the search. Example: counts 3, 1, 1 select the second alternative. If the series
		/// offers no alternatives, the result is null.
		/// </summary>
		private static List<Point> GetBestConnector(ChartSeries series, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, ChartSeriesLabelPositionInfo info, int index1, RadRect newSlot1, int index2, RadRect newSlot2)
		{
			List<Point> result = null;
			int fewestConflicts = int.MaxValue;
			foreach (List<Point> connector in series.GetLabelConnectorAlternatives(info))
			{
				int pointMarkConflicts = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, index1, newSlot1, connector, index2, newSlot2).Count;
				int labelConflicts = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, index1, newSlot1, connector, index2, newSlot2).Count;
				// The null test makes the first alternative the baseline whatever its count, so
				// later ones replace it only with a strictly lower sum.
				if (result == null || pointMarkConflicts + labelConflicts < fewestConflicts)
				{
					result = connector;
					fewestConflicts = pointMarkConflicts + labelConflicts;
				}
				// Zero is the best possible sum, so any remaining alternatives are skipped.
				if (fewestConflicts == 0)
				{
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Visits each unordered pair (i &lt; j) of swappable labels once. A pair qualifies when
		/// its data point centers are at most 200 units apart horizontally and its labels run in
		/// the opposite left-right order to its points. Swaps are written straight into the
		/// collection, so later pairs are judged against positions already changed in this pass.
		/// </summary>
		private static void SwapReversedLabels(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			double maxDistance = 200.0;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[i].DataPoint.Presenter))
				{
					for (int j = i + 1; j < labelPositionInfos.Count; j++)
					{
						if (ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[j].DataPoint.Presenter))
						{
							double x = labelPositionInfos[i].DataPoint.layoutSlot.Center.X;
							double x2 = labelPositionInfos[j].DataPoint.layoutSlot.Center.X;
							// The negated comparison keeps pairs exactly 200 units apart.
							if (!(maxDistance < Math.Abs(x - x2)))
							{
								bool areReversed = ChartSmartLabelsStrategy.AreLabelsReversed(labelPositionInfos[i], labelPositionInfos[j]);
								if (areReversed)
								{
									ChartSmartLabelsStrategy.SwapLabelsIfEstimationIsBetter(labelPositionInfos, i, j, false);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// For each swappable label, takes the indices whose point marks its current connector
		/// conflicts with and tries swapping with each swappable one. The conflict list is computed
		/// once per i, so swaps made inside the loop do not refresh it.
		/// </summary>
		private static void SwapLabelsForConnectorsThatOverlapPointMarks(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[i].DataPoint.Presenter))
				{
					List<int> conflicts = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, i);
					foreach (int otherIndex in conflicts)
					{
						if (i != otherIndex && ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[otherIndex].DataPoint.Presenter))
						{
							ChartSmartLabelsStrategy.SwapLabelsIfEstimationIsBetter(labelPositionInfos, i, otherIndex, false);
						}
					}
				}
			}
		}
		/// <summary>
		/// chartElementPresenter and supportsSwapping act as a one-entry cache: they are always
		/// updated together, so SupportsLabelsSwapping runs only when the presenter differs from
		/// the last one checked. The inner loop reuses the same cache for the conflicting entries.
		/// </summary>
		private static void SwapLabelsForConnectorsThatOverlapLabels(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			IChartElementPresenter chartElementPresenter = null;
			bool supportsSwapping = false;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (chartElementPresenter != labelPositionInfos[i].DataPoint.Presenter)
				{
					chartElementPresenter = labelPositionInfos[i].DataPoint.Presenter;
					supportsSwapping = ChartSmartLabelsStrategy.SupportsLabelsSwapping(chartElementPresenter);
				}
				if (supportsSwapping)
				{
					List<int> conflicts = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, i);
					foreach (int otherIndex in conflicts)
					{
						if (chartElementPresenter != labelPositionInfos[otherIndex].DataPoint.Presenter)
						{
							chartElementPresenter = labelPositionInfos[otherIndex].DataPoint.Presenter;
							supportsSwapping = ChartSmartLabelsStrategy.SupportsLabelsSwapping(chartElementPresenter);
						}
						if (i != otherIndex && supportsSwapping)
						{
							ChartSmartLabelsStrategy.SwapLabelsIfEstimationIsBetter(labelPositionInfos, i, otherIndex, false);
						}
					}
				}
			}
		}
		/// <summary>
		/// Considers pairs (i &lt; j) where each label's center lies within 50 units of the other's
		/// data point, so a swap would put each label near its own point. It then requires valid
		/// swapped slots and a strictly shorter connector for both labels before handing over to
		/// SwapLabelsIfEstimationIsBetter for the full check.
		/// </summary>
		private static void SwapLabelsIfPointMarkLabelDistanceWillDecrease(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[i].DataPoint.Presenter))
				{
					// If entry i has no connector yet, this call computes one and stores it on the
					// entry.
					double oldLength1 = ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[i]);
					RadPoint center = labelPositionInfos[i].DataPoint.layoutSlot.Center;
					RadRect finalLayoutSlot = labelPositionInfos[i].FinalLayoutSlot;
					RadPoint labelCenter = finalLayoutSlot.Center;
					for (int j = i + 1; j < labelPositionInfos.Count; j++)
					{
						if (ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[j].DataPoint.Presenter))
						{
							RadPoint otherLabelCenter = labelPositionInfos[j].FinalLayoutSlot.Center;
							if (!(RadMath.GetPointDistance(center.X, otherLabelCenter.X, center.Y, otherLabelCenter.Y) > 50.0))
							{
								RadPoint otherPointCenter = labelPositionInfos[j].DataPoint.layoutSlot.Center;
								if (!(RadMath.GetPointDistance(otherPointCenter.X, labelCenter.X, otherPointCenter.Y, labelCenter.Y) > 50.0))
								{
									RadRect newSlot1;
									RadRect newSlot2;
									if (ChartSmartLabelsStrategy.TryGetSwappedLabelSlots(labelPositionInfos, i, j, out newSlot1, out newSlot2))
									{
										ChartSeriesLabelPositionInfo info = ChartSmartLabelsStrategy.Copy(labelPositionInfos[i], newSlot1, null);
										double newLength1 = ChartSmartLabelsStrategy.GetLabelConnectorLength(info);
										// Continues only when the new connector is strictly
										// shorter; an equal or longer length rejects the pair
										// here.
										if (!(oldLength1 <= newLength1))
										{
											info = ChartSmartLabelsStrategy.Copy(labelPositionInfos[j], newSlot2, null);
											double oldLength2 = ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[j]);
											double newLength2 = ChartSmartLabelsStrategy.GetLabelConnectorLength(info);
											if (!(oldLength2 <= newLength2))
											{
												ChartSmartLabelsStrategy.SwapLabelsIfEstimationIsBetter(labelPositionInfos, i, j, false);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// For swappable pairs whose data point centers are within 150 units, checks whether the
		/// first segments of their connectors cross and, if so, tries a swap with
		/// connector-against-connector conflicts counted. Every swappable entry needs a Connector
		/// with at least two points (for example set by CalculateConnectors), or indexing it fails.
		/// The presenter is cast to ChartSeries, so a non-ChartSeries presenter throws.
		/// </summary>
		private static void SwapLabelsForIntersectingConnectors(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			ChartSeries chartSeries = null;
			bool supportsSwapping = false;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (chartSeries != labelPositionInfos[i].DataPoint.Presenter)
				{
					chartSeries = (ChartSeries)labelPositionInfos[i].DataPoint.Presenter;
					supportsSwapping = ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[i].DataPoint.Presenter);
				}
				if (supportsSwapping)
				{
					// Captured before the inner loop; if a swap changes entry i's connector, the
					// remaining j iterations still test the old connector.
					RadPoint center = labelPositionInfos[i].DataPoint.layoutSlot.Center;
					List<Point> connector = labelPositionInfos[i].Connector;
					for (int j = i + 1; j < labelPositionInfos.Count; j++)
					{
						if (chartSeries != labelPositionInfos[j].DataPoint.Presenter)
						{
							chartSeries = (ChartSeries)labelPositionInfos[j].DataPoint.Presenter;
							supportsSwapping = ChartSmartLabelsStrategy.SupportsLabelsSwapping(labelPositionInfos[j].DataPoint.Presenter);
						}
						if (supportsSwapping)
						{
							RadPoint otherPointCenter = labelPositionInfos[j].DataPoint.layoutSlot.Center;
							if (!(RadMath.GetPointDistance(center.X, otherPointCenter.X, center.Y, otherPointCenter.Y) > 150.0))
							{
								Point p = connector[0];
								List<Point> otherConnector = labelPositionInfos[j].Connector;
								if (RadLine.LinesIntersect(p.X, connector[0].Y, connector[1].X, connector[1].Y, otherConnector[0].X, otherConnector[0].Y, otherConnector[1].X, otherConnector[1].Y))
								{
									ChartSmartLabelsStrategy.SwapLabelsIfEstimationIsBetter(labelPositionInfos, i, j, true);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Bar, range bar and OHLC-family presenters are excluded; any other presenter, including
		/// null, counts as swappable.
		/// </summary>
		private static bool SupportsLabelsSwapping(IChartElementPresenter series)
		{
			bool isBarLikeSeries = series is BarSeries || series is RangeBarSeries || series is OhlcSeriesBase;
			return !isBarLikeSeries;
		}
		/// <summary>
		/// Each new slot keeps its own label's size but is centered on the other label's center.
		/// Example: label 1 at (0, 0, 40, 20) with center (20, 10) and label 2 at (100, 50, 60, 30)
		/// with center (130, 65) give newSlot1 = (110, 55, 40, 20) and newSlot2 = (-10, -5, 60,
		/// 30). Same-size labels just trade places, so no conflict check is run.
		/// </summary>
		private static bool TryGetSwappedLabelSlots(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, int index2, out RadRect newSlot1, out RadRect newSlot2)
		{
			RadRect finalLayoutSlot = labelPositionInfos[index1].FinalLayoutSlot;
			RadRect finalLayoutSlot2 = labelPositionInfos[index2].FinalLayoutSlot;
			newSlot1 = new RadRect(finalLayoutSlot2.Center.X - finalLayoutSlot.Width / 2.0, finalLayoutSlot2.Center.Y - finalLayoutSlot.Height / 2.0, finalLayoutSlot.Width, finalLayoutSlot.Height);
			newSlot2 = new RadRect(finalLayoutSlot.Center.X - finalLayoutSlot2.Width / 2.0, finalLayoutSlot.Center.Y - finalLayoutSlot2.Height / 2.0, finalLayoutSlot2.Width, finalLayoutSlot2.Height);
			bool haveSameSize = finalLayoutSlot.Width == finalLayoutSlot2.Width && finalLayoutSlot.Height == finalLayoutSlot2.Height;
			bool result;
			if (haveSameSize)
			{
				result = true;
			}
			else
			{
				int newConflicts1 = ChartSmartLabelsStrategy.CalculateLabelLabelConflicts(labelPositionInfos, newSlot1, index1, index2);
				int newConflicts2 = ChartSmartLabelsStrategy.CalculateLabelLabelConflicts(labelPositionInfos, newSlot2, index1, index2);
				// With different sizes, a swap that touches no data point and no third label is
				// accepted outright.
				if (newConflicts1 + newConflicts2 == 0)
				{
					result = true;
				}
				else
				{
					// The old counts use the same skip indices, so the two labels are never
					// counted against each other on either side of the comparison.
					int oldConflicts1 = ChartSmartLabelsStrategy.CalculateLabelLabelConflicts(labelPositionInfos, labelPositionInfos[index1].FinalLayoutSlot, index1, index2);
					int oldConflicts2 = ChartSmartLabelsStrategy.CalculateLabelLabelConflicts(labelPositionInfos, labelPositionInfos[index2].FinalLayoutSlot, index1, index2);
					if (newConflicts1 > 0)
					{
						ChartSmartLabelsStrategy.GetBestSwapSlot(labelPositionInfos, index1, index2, ref newSlot1, ref newConflicts1);
					}
					if (newConflicts2 > 0)
					{
						ChartSmartLabelsStrategy.GetBestSwapSlot(labelPositionInfos, index2, index1, ref newSlot2, ref newConflicts2);
					}
					// Accepts when the possibly nudged swap is no worse than the current layout;
					// the nudged slots are handed back through the out parameters.
					result = (newConflicts1 + newConflicts2 <= oldConflicts1 + oldConflicts2);
				}
			}
			return result;
		}
		/// <summary>
		/// Tries the eight 5-unit nudges of newSlot and keeps a nudge only if it has strictly fewer
		/// conflicts, stopping early at zero. Both ref values are overwritten with the best slot
		/// and its count, or left as they were if nothing improved.
		/// </summary>
		private static void GetBestSwapSlot(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, int index2, ref RadRect newSlot, ref int newConflicts)
		{
			int fewestConflicts = newConflicts;
			RadRect bestSlot = newSlot;
			foreach (RadRect alternativeSlot in ChartSmartLabelsStrategy.GetSwapLabelAlternativePositions(labelPositionInfos[index1], newSlot))
			{
				int conflicts = ChartSmartLabelsStrategy.CalculateLabelLabelConflicts(labelPositionInfos, alternativeSlot, index1, index2);
				if (conflicts < fewestConflicts)
				{
					fewestConflicts = conflicts;
					bestSlot = alternativeSlot;
					if (fewestConflicts == 0)
					{
						break;
					}
				}
			}
			newSlot = bestSlot;
			newConflicts = fewestConflicts;
		}
		/// <summary>
		/// Same eight 5-unit offsets as GetPreferedPointSlots, but the axis shifts come in the
		/// order right, down, left, up before the diagonals.
		/// </summary>
		private static IEnumerable<RadRect> GetSwapLabelAlternativePositions(ChartSeriesLabelPositionInfo info, RadRect slot)
		{
			double distance = 5.0;
			RadRect rightSlot = slot;
			rightSlot.X += distance;
			yield return rightSlot;
			RadRect bottomSlot = slot;
			bottomSlot.Y += distance;
			yield return bottomSlot;
			RadRect leftSlot = slot;
			leftSlot.X -= distance;
			yield return leftSlot;
			RadRect topSlot = slot;
			topSlot.Y -= distance;
			yield return topSlot;
			RadRect topRightSlot = slot;
			topRightSlot.X += distance;
			topRightSlot.Y -= distance;
			yield return topRightSlot;
			RadRect bottomRightSlot = slot;
			bottomRightSlot.X += distance;
			bottomRightSlot.Y += distance;
			yield return bottomRightSlot;
			RadRect bottomLeftSlot = slot;
			bottomLeftSlot.X -= distance;
			bottomLeftSlot.Y += distance;
			yield return bottomLeftSlot;
			RadRect topLeftSlot = slot;
			topLeftSlot.X -= distance;
			topLeftSlot.Y -= distance;
			yield return topLeftSlot;
			yield break;
		}
		/// <summary>
		/// Counts every data point slot the rectangle overlaps, including the points of the two
		/// skipped entries, plus every other label's FinalLayoutSlot it overlaps. A single entry
		/// can add 2 when the slot covers both its point and its label.
		/// </summary>
		private static int CalculateLabelLabelConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, RadRect slot, int skipIndex1, int skipIndex2)
		{
			int conflicts = 0;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				if (slot.IntersectsWith(labelPositionInfos[i].DataPoint.layoutSlot))
				{
					conflicts++;
				}
				if (i != skipIndex1 && i != skipIndex2 && slot.IntersectsWith(labelPositionInfos[i].FinalLayoutSlot))
				{
					conflicts++;
				}
			}
			return conflicts;
		}
		/// <summary>
		/// Gates a swap in stages: valid swapped slots, each new connector at most 50 units long,
		/// and a combined new length below the old combined length plus 10. Only then are conflict
		/// totals compared. The swap is accepted when connectors get strictly shorter with no more
		/// conflicts, or grow by less than 10 units with strictly fewer conflicts. Example: an old
		/// total of 30 and a new total of 35 pass only if conflicts drop.
		/// </summary>
		private static bool SwapLabelsIfEstimationIsBetter(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int i, int k, bool includeConnectorConnectorConflicts = false)
		{
			RadRect newSlot1;
			RadRect newSlot2;
			bool result;
			if (!ChartSmartLabelsStrategy.TryGetSwappedLabelSlots(labelPositionInfos, i, k, out newSlot1, out newSlot2))
			{
				result = false;
			}
			else
			{
				double newLength1 = ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[i], newSlot1);
				if (50.0 < newLength1)
				{
					result = false;
				}
				else
				{
					double newLength2 = ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[k], newSlot2);
					if (50.0 < newLength2)
					{
						result = false;
					}
					else
					{
						double newConnectorsLength = newLength1 + newLength2;
						double oldConnectorsLength = ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[i]) + ChartSmartLabelsStrategy.GetLabelConnectorLength(labelPositionInfos[k]);
						if (oldConnectorsLength + 10.0 <= newConnectorsLength)
						{
							result = false;
						}
						else
						{
							int oldConflicts = ChartSmartLabelsStrategy.CalculateTotalOldConnectorConflicts(labelPositionInfos, i, k, includeConnectorConnectorConflicts);
							int newConflicts = ChartSmartLabelsStrategy.CalculateTotalNewConnectorConflicts(labelPositionInfos, i, newSlot1, k, newSlot2, includeConnectorConnectorConflicts);
							if ((newConnectorsLength < oldConnectorsLength && newConflicts <= oldConflicts) || (newConnectorsLength < oldConnectorsLength + 10.0 && newConflicts < oldConflicts))
							{
								// Both slots are written before either connector is recomputed, so
								// each GetBestConnector call sees the partner label already in its
								// new place.
								labelPositionInfos[i].FinalLayoutSlot = newSlot1;
								labelPositionInfos[k].FinalLayoutSlot = newSlot2;
								ChartSeries series = (ChartSeries)labelPositionInfos[i].DataPoint.Presenter;
								labelPositionInfos[i].Connector = ChartSmartLabelsStrategy.GetBestConnector(series, labelPositionInfos, i);
								series = (ChartSeries)labelPositionInfos[k].DataPoint.Presenter;
								labelPositionInfos[k].Connector = ChartSmartLabelsStrategy.GetBestConnector(series, labelPositionInfos, k);
								result = true;
							}
							else
							{
								result = false;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Sums conflicts for both labels in their current slots: point marks and labels hit by
		/// each connector, series conflicts, and existing connectors crossing each label slot.
		/// Connector-against-connector counts are added only when requested, so callers must pass
		/// the same flag here and to CalculateTotalNewConnectorConflicts for the totals to be
		/// comparable.
		/// </summary>
		private static int CalculateTotalOldConnectorConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, int index2, bool includeConnectorConnectorConflicts)
		{
			List<int> pointMarkConflicts1 = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, index1);
			List<int> pointMarkConflicts2 = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, index2);
			List<int> labelConflicts1 = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, index1);
			List<int> labelConflicts2 = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, index2);
			int seriesConflicts1 = ConnectorConflictsUtilities.CalculateSeriesConflicts(labelPositionInfos, index1);
			int seriesConflicts2 = ConnectorConflictsUtilities.CalculateSeriesConflicts(labelPositionInfos, index2);
			int slotConnectorConflicts1 = ConnectorConflictsUtilities.CalculateConnectorConflictsForLabelSlot(labelPositionInfos, labelPositionInfos[index1].FinalLayoutSlot, index1, index2);
			int slotConnectorConflicts2 = ConnectorConflictsUtilities.CalculateConnectorConflictsForLabelSlot(labelPositionInfos, labelPositionInfos[index2].FinalLayoutSlot, index2, index1);
			int connectorConflicts1 = 0;
			int connectorConflicts2 = 0;
			if (includeConnectorConnectorConflicts)
			{
				connectorConflicts1 = ConnectorConflictsUtilities.CalculateConnectorConflicts(labelPositionInfos, index1);
				connectorConflicts2 = ConnectorConflictsUtilities.CalculateConnectorConflicts(labelPositionInfos, index2);
			}
			return pointMarkConflicts1.Count + pointMarkConflicts2.Count + labelConflicts1.Count + labelConflicts2.Count + seriesConflicts1 + seriesConflicts2 + slotConnectorConflicts1 + slotConnectorConflicts2 + connectorConflicts1 + connectorConflicts2;
		}
		/// <summary>
		/// Mirrors the old-conflict total for the hypothetical slots, passing a null connector with
		/// each label's new slot together with the partner's new slot, and using
		/// CalculateLineSeriesConflicts where the old total uses CalculateSeriesConflicts.
		/// </summary>
		private static int CalculateTotalNewConnectorConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, RadRect newSlot1, int index2, RadRect newSlot2, bool includeConnectorConnectorConflicts)
		{
			List<int> pointMarkConflicts1 = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, index1, newSlot1, null, index2, newSlot2);
			List<int> pointMarkConflicts2 = ConnectorConflictsUtilities.CalculatePointMarkConflicts(labelPositionInfos, index2, newSlot2, null, index1, newSlot1);
			List<int> labelConflicts1 = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, index1, newSlot1, null, index2, newSlot2);
			List<int> labelConflicts2 = ConnectorConflictsUtilities.CalculateLabelConflicts(labelPositionInfos, index2, newSlot2, null, index1, newSlot1);
			int lineSeriesConflicts1 = ConnectorConflictsUtilities.CalculateLineSeriesConflicts(labelPositionInfos, index1, newSlot1, null);
			int lineSeriesConflicts2 = ConnectorConflictsUtilities.CalculateLineSeriesConflicts(labelPositionInfos, index2, newSlot2, null);
			int slotConnectorConflicts1 = ConnectorConflictsUtilities.CalculateConnectorConflictsForLabelSlot(labelPositionInfos, newSlot1, index1, index2);
			int slotConnectorConflicts2 = ConnectorConflictsUtilities.CalculateConnectorConflictsForLabelSlot(labelPositionInfos, newSlot2, index2, index1);
			int connectorConflicts1 = 0;
			int connectorConflicts2 = 0;
			if (includeConnectorConnectorConflicts)
			{
				connectorConflicts1 = ConnectorConflictsUtilities.CalculateConnectorConflicts(labelPositionInfos, index1, newSlot1, null, index2, newSlot2);
				connectorConflicts2 = ConnectorConflictsUtilities.CalculateConnectorConflicts(labelPositionInfos, index2, newSlot2, null, index1, newSlot1);
			}
			return pointMarkConflicts1.Count + pointMarkConflicts2.Count + labelConflicts1.Count + labelConflicts2.Count + lineSeriesConflicts1 + lineSeriesConflicts2 + slotConnectorConflicts1 + slotConnectorConflicts2 + connectorConflicts1 + connectorConflicts2;
		}
		/// <summary>
		/// Measures a hypothetical connector on a copy, so the length check does not move the real
		/// entry to the new slot.
		/// </summary>
		private static double GetLabelConnectorLength(ChartSeriesLabelPositionInfo info, RadRect newLabelLayoutslot)
		{
			ChartSeriesLabelPositionInfo chartSeriesLabelPositionInfo = ChartSmartLabelsStrategy.Copy(info, newLabelLayoutslot, null);
			return ChartSmartLabelsStrategy.GetLabelConnectorLength(chartSeriesLabelPositionInfo);
		}
		/// <summary>
		/// If the info has no connector, asks its series for one and stores it on the info, so
		/// calling this on a live entry fills in its Connector. Only two-point connectors are
		/// measured; any other point count throws NotSupportedException. Example: (0, 0) to (30,
		/// 40) gives 50, which still passes the 50-unit limit in SwapLabelsIfEstimationIsBetter
		/// because that test is strict.
		/// </summary>
		private static double GetLabelConnectorLength(ChartSeriesLabelPositionInfo info)
		{
			ChartSeries chartSeries = (ChartSeries)info.DataPoint.Presenter;
			if (info.Connector == null)
			{
				info.Connector = chartSeries.GetLabelConnector(info);
			}
			double result;
			if (info.Connector.Count == 2)
			{
				Point point = info.Connector[0];
				result = RadMath.GetPointDistance(point.X, info.Connector[1].X, info.Connector[0].Y, info.Connector[1].Y);
			}
			else
			{
				throw new NotSupportedException();
			}
			return result;
		}
		/// <summary>
		/// True when the left-to-right order of the two data point centers is the opposite of the
		/// order of the two label centers. Example: points at X 10 and 20 with labels centered at X
		/// 60 and 40 are reversed. Equal X values on either side never count as reversed.
		/// </summary>
		private static bool AreLabelsReversed(ChartSeriesLabelPositionInfo info1, ChartSeriesLabelPositionInfo info2)
		{
			return (info1.DataPoint.layoutSlot.Center.X < info2.DataPoint.layoutSlot.Center.X && info2.FinalLayoutSlot.Center.X < info1.FinalLayoutSlot.Center.X) || (info2.DataPoint.layoutSlot.Center.X < info1.DataPoint.layoutSlot.Center.X && info1.FinalLayoutSlot.Center.X < info2.FinalLayoutSlot.Center.X);
		}
		/// <summary>
		/// Assigns a connector to every entry in collection order, overwriting existing ones. Each
		/// call runs against the collection as already updated, so entries scored later see the
		/// connectors chosen for earlier ones. The presenter is cast to ChartSeries and reused
		/// while consecutive entries share it.
		/// </summary>
		private static void CalculateConnectors(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			ChartSeries chartSeries = null;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				ChartSeriesLabelPositionInfo chartSeriesLabelPositionInfo = labelPositionInfos[i];
				if (chartSeries != chartSeriesLabelPositionInfo.DataPoint.Presenter)
				{
					chartSeries = (ChartSeries)chartSeriesLabelPositionInfo.DataPoint.Presenter;
				}
				chartSeriesLabelPositionInfo.Connector = ChartSmartLabelsStrategy.GetBestConnector(chartSeries, labelPositionInfos, i);
			}
		}
		/// <summary>
		/// Keeps each existing connector unless its two end points conflict with point marks or
		/// labels, and computes one when it is missing. A conflicting connector is replaced by
		/// GetBestConnector's choice, which may still have conflicts if no alternative is
		/// conflict-free.
		/// </summary>
		private static void CalculateFinalConnectors(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos)
		{
			ChartSeries chartSeries = null;
			for (int i = 0; i < labelPositionInfos.Count; i++)
			{
				ChartSeriesLabelPositionInfo chartSeriesLabelPositionInfo = labelPositionInfos[i];
				if (chartSeries != chartSeriesLabelPositionInfo.DataPoint.Presenter)
				{
					chartSeries = (ChartSeries)chartSeriesLabelPositionInfo.DataPoint.Presenter;
				}
				if (chartSeriesLabelPositionInfo.Connector == null)
				{
					chartSeriesLabelPositionInfo.Connector = ChartSmartLabelsStrategy.GetBestConnector(chartSeries, labelPositionInfos, i);
				}
				int pointMarkConflicts = ConnectorConflictsUtilities.CalculatePointMarkConflicts(chartSeriesLabelPositionInfo.Connector[0], chartSeriesLabelPositionInfo.Connector[1], labelPositionInfos, i);
				int labelConflicts = ConnectorConflictsUtilities.CalculateLabelConflicts(chartSeriesLabelPositionInfo.Connector[0], chartSeriesLabelPositionInfo.Connector[1], labelPositionInfos, i);
				if (pointMarkConflicts + labelConflicts > 0)
				{
					chartSeriesLabelPositionInfo.Connector = ChartSmartLabelsStrategy.GetBestConnector(chartSeries, labelPositionInfos, i);
				}
			}
		}
	}
}
