/*
 * Chooses the major step for a numeric 3D axis by trying candidate steps in order until ticks and
 * labels can be built without overlap. When smart-step labels are on, it then falls back to one
 * step spanning the whole range if that leaves too few labels. The chosen step stays in
 * actualMajorStep, and base.Update runs only after ticks and labels are settled.
 */
namespace Telerik.Charting
{
    internal class NumericAxisPresentation3D : AxisPresentation3D
    {
        internal double actualMajorStep;
        private LinearAxis3DModel axis;

        internal NumericAxisPresentation3D(LinearAxis3DModel axis, AxisUpdateContext3D context, AxisLinePoints axisLinePoints, bool shouldDisplayAxis)
            : base(axis, context, axisLinePoints, shouldDisplayAxis)
        {
            this.axis = axis;
        }

        internal override object TryGetLabelContent(AxisTickModel3D tick)
        {
            // In BetweenTicks mode, ticks past plotModeDeltaRelative get no label content.
            if (axis.PlotMode == AxisPlotMode.BetweenTicks && tick.normalizedPosition > axis.plotModeDeltaRelative)
            {
                return null;
            }

            return tick.value;
        }

        internal override void Update()
        {
            bool isLabelsRoundingEnabled = axis.SmartLabelsMode == AxisSmartLabelsMode.SmartStep;
            bool shouldSkipPlacementRotationAndRounding = !axis.IsVisible || !isLabelsRoundingEnabled;

            ValueRange<double> range = axis.actualRange.Value;

            // Candidates arrive lazily, so breaking on the first success stops further step
            // computation; if none succeeds, actualMajorStep keeps the last candidate tried.
            foreach (double versus in RangeCalculator3D.EnumerateMajorStepCandidates(axis))
            {
                double testStep = (double)versus;
                this.actualMajorStep = testStep;

                bool ticksAndLabelsCreated = this.TryBuildNonOverlappingTicksAndLabels(shouldSkipPlacementRotationAndRounding);

                if (ticksAndLabelsCreated)
                {
                    break;
                }
            }

            double rangeLength = range.maximum - range.minimum;        
            bool keepOnly2Labels = this.labels.Count == 1 || (this.labels.Count == 2 && this.actualMajorStep != rangeLength);

            keepOnly2Labels &= isLabelsRoundingEnabled;

            if (keepOnly2Labels)
            {
                this.actualMajorStep = rangeLength;

                this.TryBuildNonOverlappingTicksAndLabels(true);
            }

            base.Update();
        }
    }
}
