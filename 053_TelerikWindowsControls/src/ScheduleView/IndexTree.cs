using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Lengths of consecutive items (rows, group headers) with their running sums, so the position of an item and the
    /// item at a position are found in logarithmic time.
    /// </summary>
    internal class IndexTree : IValuesContainer
    {
        private readonly double[] values;
        private readonly double[] sums;

        public IndexTree(int count)
            : this(count, 0)
        {
        }

        public IndexTree(int count, double defaultValue)
        {
            this.values = new double[count];
            this.sums = new double[count + 1];
            for (int i = 0; i < count; i++)
            {
                this[i] = defaultValue;
            }
        }

        public int Count
        {
            get { return this.values.Length; }
        }

        /// <summary>
        /// The length of the item at <paramref name="index"/>.
        /// </summary>
        public double this[int index]
        {
            get
            {
                return this.values[index];
            }

            set
            {
                double delta = value - this.values[index];
                this.values[index] = value;
                for (int i = index + 1; i < this.sums.Length; i += i & -i)
                {
                    this.sums[i] += delta;
                }
            }
        }

        /// <summary>
        /// The sum of the lengths of the items up to and including <paramref name="endIndex"/>.
        /// </summary>
        public double GetValue(int endIndex)
        {
            double sum = 0;
            for (int i = Math.Min(endIndex + 1, this.Count); i > 0; i -= i & -i)
            {
                sum += this.sums[i];
            }

            return sum;
        }

        /// <summary>
        /// The index of the item at <paramref name="value"/>: the first whose running sum passes it (the last item when
        /// the value is past the end).
        /// </summary>
        public int GetIndex(double value)
        {
            int index = 0;
            int step = 1;
            while (step * 2 <= this.Count)
            {
                step *= 2;
            }

            for (; step > 0; step /= 2)
            {
                if (index + step <= this.Count && this.sums[index + step] <= value)
                {
                    index += step;
                    value -= this.sums[index];
                }
            }

            return Math.Min(index, Math.Max(this.Count - 1, 0));
        }
    }
}
