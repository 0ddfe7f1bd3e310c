using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Counts what the connector of a smart label crosses: the point marks and labels of other points, the line of its
    /// own series and the connectors of other labels. A label may be taken as moved to a new slot (index1 to newSlot1,
    /// and with it index2 to newSlot2); an empty new slot keeps the label where it is, a null connector is the series'
    /// connector for the label's slot.
    /// </summary>
    internal static class ConnectorConflictsUtilities
    {
        internal static List<int> CalculatePointMarkConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculatePointMarkConflicts(labelPositionInfos, index, RadRect.Empty, null, -1, RadRect.Empty);
        }

        /// <summary>
        /// The indices of the other points whose marks the connector of the label crosses.
        /// </summary>
        internal static List<int> CalculatePointMarkConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, RadRect newSlot1, List<Point> connector, int index2, RadRect newSlot2)
        {
            connector = GetConnector(labelPositionInfos, index1, newSlot1, connector);
            List<int> conflicts = new List<int>();
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (i != index1 && Crosses(connector, GetPointMark(labelPositionInfos[i])))
                {
                    conflicts.Add(i);
                }
            }

            return conflicts;
        }

        /// <summary>
        /// The number of the other points whose marks the segment crosses.
        /// </summary>
        internal static int CalculatePointMarkConflicts(Point point1, Point point2, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculatePointMarkConflicts(labelPositionInfos, index, RadRect.Empty, new List<Point> { point1, point2 }, -1, RadRect.Empty).Count;
        }

        internal static List<int> CalculateLabelConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculateLabelConflicts(labelPositionInfos, index, RadRect.Empty, null, -1, RadRect.Empty);
        }

        /// <summary>
        /// The indices of the other labels that the connector of the label crosses.
        /// </summary>
        internal static List<int> CalculateLabelConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, RadRect newSlot1, List<Point> connector, int index2, RadRect newSlot2)
        {
            connector = GetConnector(labelPositionInfos, index1, newSlot1, connector);
            List<int> conflicts = new List<int>();
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (i != index1 && Crosses(connector, GetSlot(labelPositionInfos, i, index2, newSlot2)))
                {
                    conflicts.Add(i);
                }
            }

            return conflicts;
        }

        /// <summary>
        /// The number of the other labels that the segment crosses.
        /// </summary>
        internal static int CalculateLabelConflicts(Point point1, Point point2, ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculateLabelConflicts(labelPositionInfos, index, RadRect.Empty, new List<Point> { point1, point2 }, -1, RadRect.Empty).Count;
        }

        /// <summary>
        /// The number of the segments of its own series' line that the label covers.
        /// </summary>
        internal static int CalculateSeriesConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculateLineSeriesConflicts(labelPositionInfos, index, RadRect.Empty, null);
        }

        /// <summary>
        /// The number of the segments of its own series' line that the label covers in the slot (its own slot when
        /// the slot is empty); none for a series that draws no line.
        /// </summary>
        internal static int CalculateLineSeriesConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index, RadRect newSlot, List<Point> connector)
        {
            ChartSeries series = labelPositionInfos[index].DataPoint.Presenter as ChartSeries;
            if (!(series is LineSeries) && !(series is ScatterLineSeries))
            {
                return 0;
            }

            RadRect slot = GetSlot(labelPositionInfos, index, index, newSlot);
            int conflicts = 0;
            Point? previous = null;
            foreach (DataPoint point in series.Model.DataPointsInternal)
            {
                if (point.isEmpty)
                {
                    previous = null;
                    continue;
                }

                Point center = new Point(point.layoutSlot.X + point.layoutSlot.Width / 2, point.layoutSlot.Y + point.layoutSlot.Height / 2);
                if (previous.HasValue && SegmentCrossesRect(previous.Value, center, slot))
                {
                    conflicts++;
                }

                previous = center;
            }

            return conflicts;
        }

        /// <summary>
        /// The number of the connectors of the other labels (but the skipped one) that cross the slot.
        /// </summary>
        internal static int CalculateConnectorConflictsForLabelSlot(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, RadRect slot, int index, int skipIndex)
        {
            int conflicts = 0;
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (i != index && i != skipIndex && Crosses(GetConnector(labelPositionInfos, i, RadRect.Empty, labelPositionInfos[i].Connector), slot))
                {
                    conflicts++;
                }
            }

            return conflicts;
        }

        internal static int CalculateConnectorConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index)
        {
            return CalculateConnectorConflicts(labelPositionInfos, index, RadRect.Empty, null, -1, RadRect.Empty);
        }

        /// <summary>
        /// The number of the connectors of the other labels that the connector of the label crosses.
        /// </summary>
        internal static int CalculateConnectorConflicts(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index1, RadRect newSlot1, List<Point> connector, int index2, RadRect newSlot2)
        {
            connector = GetConnector(labelPositionInfos, index1, newSlot1, connector);
            int conflicts = 0;
            for (int i = 0; i < labelPositionInfos.Count; i++)
            {
                if (i == index1)
                {
                    continue;
                }

                List<Point> other = i == index2 && newSlot2 != RadRect.Empty
                    ? GetConnector(labelPositionInfos, i, newSlot2, null)
                    : GetConnector(labelPositionInfos, i, RadRect.Empty, labelPositionInfos[i].Connector);
                if (ConnectorsCross(connector, other))
                {
                    conflicts++;
                }
            }

            return conflicts;
        }

        private static RadRect GetSlot(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index, int movedIndex, RadRect movedSlot)
        {
            return index == movedIndex && movedSlot != RadRect.Empty ? movedSlot : labelPositionInfos[index].FinalLayoutSlot;
        }

        private static RadRect GetPointMark(ChartSeriesLabelPositionInfo info)
        {
            ChartSeries series = info.DataPoint.Presenter as ChartSeries;
            return series == null ? info.DataPoint.layoutSlot : series.GetPointMarkRect(info.DataPoint);
        }

        private static List<Point> GetConnector(ReadOnlyCollection<ChartSeriesLabelPositionInfo> labelPositionInfos, int index, RadRect newSlot, List<Point> connector)
        {
            if (connector != null)
            {
                return connector;
            }

            ChartSeriesLabelPositionInfo info = labelPositionInfos[index];
            ChartSeries series = info.DataPoint.Presenter as ChartSeries;
            if (series == null)
            {
                return null;
            }

            return series.GetLabelConnector(ChartSmartLabelsStrategy.Copy(info, newSlot == RadRect.Empty ? info.FinalLayoutSlot : newSlot, null));
        }

        private static bool Crosses(List<Point> connector, RadRect rect)
        {
            if (connector == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return false;
            }

            for (int i = 1; i < connector.Count; i++)
            {
                if (SegmentCrossesRect(connector[i - 1], connector[i], rect))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ConnectorsCross(List<Point> connector1, List<Point> connector2)
        {
            if (connector1 == null || connector2 == null)
            {
                return false;
            }

            for (int i = 1; i < connector1.Count; i++)
            {
                for (int k = 1; k < connector2.Count; k++)
                {
                    if (SegmentsCross(connector1[i - 1], connector1[i], connector2[k - 1], connector2[k]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The segment runs through the inside of the rectangle (touching its border is no conflict).
        /// </summary>
        private static bool SegmentCrossesRect(Point point1, Point point2, RadRect rect)
        {
            // Clips the segment to the rectangle (Liang-Barsky); a part of positive length left inside is a crossing.
            double dx = point2.X - point1.X;
            double dy = point2.Y - point1.Y;
            double t0 = 0;
            double t1 = 1;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { point1.X - rect.X, rect.Right - point1.X, point1.Y - rect.Y, rect.Bottom - point1.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] <= 0)
                    {
                        return false;
                    }

                    continue;
                }

                double t = q[i] / p[i];
                if (p[i] < 0)
                {
                    t0 = System.Math.Max(t0, t);
                }
                else
                {
                    t1 = System.Math.Min(t1, t);
                }

                if (t0 >= t1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The segments cross at a point inside both (segments that only share an end do not).
        /// </summary>
        private static bool SegmentsCross(Point a1, Point a2, Point b1, Point b2)
        {
            double d1 = Cross(b1, b2, a1);
            double d2 = Cross(b1, b2, a2);
            double d3 = Cross(a1, a2, b1);
            double d4 = Cross(a1, a2, b2);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        private static double Cross(Point origin, Point end, Point point)
        {
            return (end.X - origin.X) * (point.Y - origin.Y) - (end.Y - origin.Y) * (point.X - origin.X);
        }
    }
}
