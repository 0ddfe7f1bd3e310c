/*
 * Point series model whose slot along each axis is centred on the data value's position and sized
 * by the point size.
 */
namespace Telerik.Charting
{
    internal class PointSeries3DModel : XyzSeries3DModel
    {
        internal const int DefaultPointSize = 20;

        /// <summary>
        /// Starts at 20 on each dimension, the same value as DefaultPointSize.
        /// </summary>
        private RadSize3D pointSize = new RadSize3D(20, 20, 20);

        internal PointSeries3DModel(IModelOwner3D owner)
            : base(owner)
        {
        }

        internal RadSize3D PointSize
        {
            get
            {
                return this.pointSize;
            }

            set
            {
                // Only a real change marks every plot info invalid and schedules an update, so
                // assigning an equal size causes no relayout.
                if (this.pointSize != value)
                {
                    this.pointSize = value;
                    this.MarkAllPlotInfosAsInvalid();
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// A null axis, or a value the axis cannot place, gives null. Otherwise the slot is
        /// centred: relative position 0.5 on plot length 400 with relevant length 20 gives position
        /// 200, so the info starts at 190 and spans 20.
        /// </summary>
        internal override AxisPlotInfo3D TryCreatePlotInfo(ChartAxis3DModel axis, object value, double plotAreaLength, Axis3DType axisType)
        {
            if (axis == null)
            {
                return null;
            }

            double? relativePosition = axis.TryComputeRelativePosition(value);

            if (!relativePosition.HasValue)
            {
                return null;
            }

            double relevantLength = CartesianChart3DModel.GetRelevantLength(axisType, this.pointSize);
            double position = relativePosition.Value * plotAreaLength;
            AxisPlotInfo3D plotInfo = new AxisPlotInfo3D(position - relevantLength / 2, relevantLength);

            return plotInfo;
        }
    }
}
