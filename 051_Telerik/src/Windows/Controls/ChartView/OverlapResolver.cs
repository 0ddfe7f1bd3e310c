using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Moves slots along one direction (labels along Y) so that they do not overlap and stay between a minimum and a
    /// maximum; the new positions come back in the order of the given slots.
    /// </summary>
    internal static class OverlapResolver
    {
        /// <summary>
        /// Each slot, in the order of the positions, starts where the one before it ends (when it would start
        /// earlier); slots pushed past the maximum are pushed back, down to the minimum.
        /// </summary>
        internal static List<double> ResolveConflictsByStacking(List<PositionLengthTuple> slots, double minimum, double maximum)
        {
            List<int> order = OrderByPosition(slots);
            double[] positions = new double[slots.Count];

            double end = double.NegativeInfinity;
            foreach (int index in order)
            {
                positions[index] = Math.Max(slots[index].Position, end);
                end = positions[index] + slots[index].Length;
            }

            double limit = maximum;
            for (int i = order.Count - 1; i >= 0; i--)
            {
                int index = order[i];
                positions[index] = Math.Max(minimum, Math.Min(positions[index], limit - slots[index].Length));
                limit = positions[index];
            }

            return positions.ToList();
        }

        /// <summary>
        /// Slots that overlap form a group that is stacked without gaps around the middle of the group's slots;
        /// groups that then overlap join, until none do. The groups are kept between the minimum and the maximum.
        /// </summary>
        internal static List<double> ResolveConflictsByCenteringConflictGroups(List<PositionLengthTuple> slots, double minimum, double maximum)
        {
            List<int> order = OrderByPosition(slots);
            List<List<int>> groups = order.Select(index => new List<int> { index }).ToList();
            List<double> starts = groups.Select(group => slots[group[0]].Position).ToList();

            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i + 1 < groups.Count; i++)
                {
                    if (starts[i] + GroupLength(slots, groups[i]) > starts[i + 1])
                    {
                        groups[i].AddRange(groups[i + 1]);
                        groups.RemoveAt(i + 1);
                        starts.RemoveAt(i + 1);
                        starts[i] = CenteredStart(slots, groups[i]);
                        merged = true;
                        break;
                    }
                }
            }

            double[] positions = new double[slots.Count];
            for (int i = 0; i < groups.Count; i++)
            {
                double length = GroupLength(slots, groups[i]);
                double start = Math.Max(minimum, Math.Min(starts[i], maximum - length));
                foreach (int index in groups[i])
                {
                    positions[index] = start;
                    start += slots[index].Length;
                }
            }

            return positions.ToList();
        }

        private static List<int> OrderByPosition(List<PositionLengthTuple> slots)
        {
            return Enumerable.Range(0, slots.Count).OrderBy(index => slots[index].Position).ToList();
        }

        private static double GroupLength(List<PositionLengthTuple> slots, List<int> group)
        {
            return group.Sum(index => slots[index].Length);
        }

        /// <summary>
        /// The start that puts the middle of the stacked group at the mean of the middles of its slots.
        /// </summary>
        private static double CenteredStart(List<PositionLengthTuple> slots, List<int> group)
        {
            double center = group.Select(index => slots[index].Position + slots[index].Length / 2).Average();
            return center - GroupLength(slots, group) / 2;
        }

        /// <summary>
        /// A slot: where it starts and how long it is.
        /// </summary>
        internal struct PositionLengthTuple
        {
            internal PositionLengthTuple(double position, double length)
            {
                this.Position = position;
                this.Length = length;
            }

            internal double Position;
            internal double Length;
        }
    }
}
