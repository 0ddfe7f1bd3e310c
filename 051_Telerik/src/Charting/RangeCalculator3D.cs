/*
 * Computes the visible range of a linear 3D axis and lists candidate major steps for it.
 * CalculateBaseRangeInfo starts from the data range and any user minimum, maximum and step. It
 * extends unbounded ends toward zero or by a margin, widens an empty range, and rounds unbounded
 * ends outward to a multiple of the major step. EnumerateMajorStepCandidates lazily yields steps,
 * starting with the user step when one is set, for the layout code to test in turn.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Charting
{
    internal class RangeCalculator3D
    {
        /// <summary>
        /// When the span exceeds this fraction, about one sixth, of the far bound's distance from
        /// zero, extension snaps the near end to zero instead of adding half the span.
        /// </summary>
        private const double DeltaPercent = 0.16667;

        /// <summary>
        /// Fraction of the span added to an end when the range does not lie wholly on the opposite
        /// side of zero, e.g. 0..100 extends to 0..105.
        /// </summary>
        private const double ExtendFactor = 0.05;

        private LinearAxis3DModel axis;

        private ValueRange<double> range;

        private double majorStep;

        private object userMin;

        private object userMax;

        private double? userStep;

        private bool roundRangeToStep;

        private NumericalAxisRangeExtendDirection extendDirection;

        /// <summary>
        /// Private, so instances exist only inside CalculateBaseRangeInfo, which always passes true
        /// for rounding.
        /// </summary>
        private RangeCalculator3D(LinearAxis3DModel axis, NumericalAxisRangeExtendDirection direction, bool shouldRoundRangeToStep)
        {
            this.axis = axis;
            this.extendDirection = direction;
            this.roundRangeToStep = shouldRoundRangeToStep;
        }

        internal static ValueRange<double> CalculateBaseRangeInfo(LinearAxis3DModel axis, NumericalAxisRangeExtendDirection direction)
        {
            RangeCalculator3D rtc = new RangeCalculator3D(axis, direction, true);

            // Order matters: Extend relies on the user bounds read by InitializeRange to skip
            // fixed ends, and the 0.5 widening must follow Extend, which cannot grow a zero-width
            // span; e.g. 5..5 stays 5..5 after Extend and then becomes 4.5..5.5.
            rtc.InitializeRange();
            rtc.Extend();

            if (rtc.range.maximum == rtc.range.minimum)
            {
                rtc.range.minimum -= 0.5;
                rtc.range.maximum += 0.5;
            }

            ValueRange<double> originalRange = rtc.range;

            rtc.majorStep = rtc.userStep.HasValue ? rtc.userStep.Value : axis.CalculateAutoStep(rtc.range, 0);

            // round to userStep up if it is specified, otherwise to majorStep
            // if userStep != null, originalRange will be rounded up on the first call
            // and recalculated after the second call (will not change for a second time).
            rtc.RoundToMajorStep(originalRange);

            if (!rtc.userStep.HasValue)
            {
                // Rounding can change the auto step computed for the widened range, so the step is
                // recomputed and rounding redone once more from originalRange, with no further
                // passes.
                double currentStep = axis.CalculateAutoStep(rtc.range, 0);
                //prevent freeze
                if (rtc.majorStep != currentStep)
                {
                    rtc.majorStep = currentStep;
                    rtc.RoundToMajorStep(originalRange);
                }
            }

            return rtc.range;
        }

        internal static IEnumerable<double> EnumerateMajorStepCandidates(LinearAxis3DModel axis)
        {
            object userStepValue = axis.GetSafeUserStep();
            // Unboxing requires the user step object to hold a double; a boxed value of another
            // numeric type throws InvalidCastException.
            double? userStep = userStepValue == null ? (double?)null : (double?)userStepValue;

            IEnumerable<double> steps;

            if (userStep.HasValue)
            {
                steps = EnumerateMajorStepsForUserStep(axis, userStep.Value);
            }
            else
            {
                steps = EnumerateMajorStepsForAutoStep(axis);
            }

            // As an iterator, this body runs only at the first MoveNext, so the user step and axis
            // range are read when the caller starts enumerating, and a caller that stops early
            // skips later candidates.
            using (IEnumerator<double> stepsEnumerator = steps.GetEnumerator())
            {
                while (stepsEnumerator.MoveNext())
                {
                    double step = stepsEnumerator.Current;

                    yield return step;
                }
            }
        }

        private static IEnumerable<double> EnumerateMajorStepsForAutoStep(LinearAxis3DModel axis)
        {
            ValueRange<double> range = axis.actualRange.Value;
            double rangeLength = range.maximum - range.minimum;
            double step;

            // Index i asks CalculateAutoStep for further candidates, at most 1000; a step longer
            // than the range is replaced by the range length and ends the sequence, and a step
            // close to that length also ends it after being yielded.
            for (int i = 0; i < 1000; i++)
            {
                step = axis.CalculateAutoStep(range, i);

                if (rangeLength < step)
                {
                    yield return rangeLength;
                    yield break;
                }
                else
                {
                    yield return step;
                }

                if (RadMath.AreClose(rangeLength, step))
                {
                    break;
                }
            }
        }

        private static IEnumerable<double> EnumerateMajorStepsForUserStep(LinearAxis3DModel axis, double userStep)
        {
            // The user step is offered first even if it exceeds the range length; the normalized
            // steps that follow stop at the first one longer than the range.
            yield return userStep;

            ValueRange<double> range = axis.actualRange.Value;
            double rangeLength = range.maximum - range.minimum;

            for (int order = 0; order < 1000; order++)
            {
                double step = NumericalAxisModel.NormalizeStep(userStep, order, LinearAxis3DModel.stepBasis3D);

                if (rangeLength < step)
                {
                    break;
                }

                yield return step;
            }
        }

        private void InitializeRange()
        {
            this.userMin = axis.GetSafeUserMinimum();
            this.userMax = axis.GetSafeUserMaximum();
            object userStepValue = axis.GetSafeUserStep();
            this.userStep = userStepValue == null ? (double?)null : (double?)userStepValue;
            this.range = axis.dataRange.Value;

            // A user minimum replaces the data minimum; without one the axis supplies a default
            // minimum from the data range, while a missing user maximum keeps the data maximum.
            if (this.userMin != null)
            {
                this.range.minimum = (double)userMin;
            }
            else
            {
                this.range.minimum = axis.GetDefaultMinimumOverride(this.range);
            }

            if (this.userMax != null)
            {
                this.range.maximum = (double)userMax;
            }

            // Keeps the maximum at least the minimum, so a user minimum above the data maximum
            // gives a zero-width range that CalculateBaseRangeInfo later widens by 0.5.
            this.range.maximum = Math.Max(range.minimum, range.maximum);
        }

        private void RoundToMajorStep(ValueRange<double> originalRange)
        {
            // Restarting from originalRange means a second call replaces the first call's rounding
            // rather than rounding again on top of it.
            this.range = originalRange;

            if (!this.roundRangeToStep)
            {
                return;
            }

            double mod;

            // Only ends without a user bound move, and they move outward: with step 10 and a mod
            // of 3, a maximum of 23 gains 7 to reach 30, while -23 gives mod -3, since C# % keeps
            // the dividend's sign, and rises to -20.
            if (this.userMax == null)
            {
                mod = this.range.maximum % this.majorStep;
                mod = NumericalAxisModel.RangeCalculator.RoundMod(mod, this.majorStep);

                if (!RadMath.IsZero(mod))
                {
                    if (mod > 0)
                    {
                        this.range.maximum += this.majorStep - mod;
                    }
                    else if (mod < 0)
                    {
                        this.range.maximum -= mod;
                    }
                }
            }

            if (this.userMin == null)
            {
                // The minimum moves down: with step 10, 23 (mod 3) becomes 20 and -23 (mod -3)
                // becomes -30.
                mod = this.range.minimum % this.majorStep;
                mod = NumericalAxisModel.RangeCalculator.RoundMod(mod, this.majorStep);

                if (!RadMath.IsZero(mod))
                {
                    if (mod > 0)
                    {
                        this.range.minimum -= mod;
                    }
                    else if (mod < 0)
                    {
                        this.range.minimum -= this.majorStep + mod;
                    }
                }
            }
        }

        private void Extend()
        {
            // Each flag enables its side only when the user has not fixed that bound.
            bool extendPositive = (this.extendDirection & NumericalAxisRangeExtendDirection.Positive) != 0;
            bool extendNegative = (this.extendDirection & NumericalAxisRangeExtendDirection.Negative) != 0;

            if (extendNegative && this.userMin == null)
            {
                this.ExtendNegative();
            }

            if (extendPositive && this.userMax == null)
            {
                this.ExtendPositive();
            }
        }

        private void ExtendPositive()
        {
            double delta = range.maximum - range.minimum;

            // For a range wholly at or below zero, a span over about a sixth of the minimum's
            // magnitude snaps the maximum to zero, e.g. -10..-2 becomes -10..0; a narrower span
            // grows by half, e.g. -10..-9.5 becomes -10..-9.25.
            if (range.minimum <= 0 && range.maximum <= 0)
            {
                if (delta > DeltaPercent * -range.minimum)
                {
                    range.maximum = 0;
                }
                else
                {
                    range.maximum -= (range.minimum - range.maximum) / 2;
                }
            }
            else
            {
                this.range.maximum += ExtendFactor * delta;
            }
        }

        private void ExtendNegative()
        {
            double delta = range.maximum - range.minimum;

            // Mirrors ExtendPositive: 2..10 becomes 0..10 and 9.5..10 becomes 9.25..10, while a
            // range reaching below zero drops its minimum by 5% of the span, e.g. -10..10 becomes
            // -11..10.
            if (range.minimum >= 0 && range.maximum >= 0)
            {
                if (delta > DeltaPercent * range.maximum)
                {
                    range.minimum = 0;
                }
                else
                {
                    range.minimum -= delta / 2;
                }
            }
            else
            {
                this.range.minimum += RangeCalculator3D.ExtendFactor * (range.minimum - range.maximum);
            }
        }      
    }
}
