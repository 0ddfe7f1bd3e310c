/*
 * Stores minimum and maximum bounds as public mutable fields, and no order between them is
 * enforced. Equals compares both exactly, so a pair containing NaN never equals itself.
 */
using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a Range(minimum-maximum) of doubles.
    /// </summary>
    public struct Threshold : IEquatable<Threshold>
    {
        public double Minimum;

        public double Maximum;

        public Threshold(double minimum, double maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        public bool Equals(Threshold other)
        {
            return this.Minimum == other.Minimum && this.Maximum == other.Maximum;
        }
    }
}
