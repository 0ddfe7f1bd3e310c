using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
	/// <summary>
	/// A surface colorizer that colorizes the surface using the value of the individual data points.
	/// The values of the <see cref="GradientStop"/>s determine which exact values will correspond to 0.0 and 1.0
	/// (assuming that the offsets are between 0 and 1; otherwise they are normalized).
	/// </summary>
	public class SurfaceSeries3DValueGradientColorizer : SurfaceSeries3DColorizer
    {
        private GradientStopCollection gradientStops;
        private bool isAbsolute;

		/// <summary>
		/// A collection of <see cref="GradientStop"/>s that describe how the colors will transition.
		/// </summary>
		public GradientStopCollection GradientStops
        {
            get
            {
                return this.gradientStops;
            }
            set
            {
                if (this.gradientStops != value)
                {
                    // Every later step assumes ascending offsets; an unsorted collection is
                    // rejected here and the old value is kept.
                    ThrowIfNotAscending(value);
                    this.gradientStops = value;
                    this.OnPropertyChanged("GradientStops");
                }
            }
        }

		/// <summary>
		/// If True, the actual values corresponding to the GradientStops are used even if results in gradient offsets outside the 0.0-1.0 range.
		/// If False (default), the GradientStops will be normalized.
		/// </summary>
		public bool IsAbsolute
        {
            get
            {
                return this.isAbsolute;
            }
            set
            {
                if (this.isAbsolute != value)
                {
                    this.isAbsolute = value;
                    this.OnPropertyChanged("IsAbsolute");
                }
            }
        }

		/// <summary>
		/// Called when determing the texture coordinates of the surface. This method will be called only if <see cref="GetMaterial"/> returns a ready instance.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		/// <returns>The texture coordinates of the surface or null.</returns>
		public override PointCollection GetTextureCoordinates(SurfaceSeries3DColorizerContext context)
        {
            Func<Point3D, Point> computeTexture = CreateComputeTextureFunc(context);

            PointCollection textureCoordinates = new PointCollection();

            foreach(SurfacePointInfo point in context.SurfacePoints)
            {
                Point uv = computeTexture(point.PointCenter);
                textureCoordinates.Add(uv);
            }

            return textureCoordinates;
        }

		/// <summary>
		/// Called when determing the material for the surface.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		/// <returns>The material of the surface or null.</returns>
		public override System.Windows.Media.Media3D.Material GetMaterial(SurfaceSeries3DColorizerContext context)
        {
            // Only absolute mode fits the stops to the data range; otherwise the stops are used as
            // given and the brush maps the raw coordinate.
            var adjustedGradientStops = (this.isAbsolute) ? GetAdjustedGradientStops(context, this.gradientStops) : this.gradientStops;
            // With no stops there is nothing to paint, so the surface gets no material.
            if (adjustedGradientStops == null)
            {
                return null;
            }
            
            var brush = new LinearGradientBrush(adjustedGradientStops);
            var material = this.CreateMaterialFromBrush(brush);

            return material;
        }

        private static Func<Point3D, Point> CreateComputeTextureFunc(SurfaceSeries3DColorizerContext context)
        {
            Func<Point3D, double> getCoordinate = CreateGetCoordinateFunc(context.ActualDisplayDirection);

            Func<Point3D, Point> computeTexture = pos =>
            {
                double u = getCoordinate(pos);
                // The same value is used for u and v, so the coordinate lies on the diagonal and a
                // linear gradient with its default diagonal direction still maps it along the
                // gradient.
                return new Point(u, u);
            };

            return computeTexture;
        }

        private static Func<Point3D, double> CreateGetCoordinateFunc(Axis3DType displayDirection)
        {
            switch (displayDirection)
            {
                // The texture coordinate is the raw position along the display axis, so it matches
                // the stop offsets only once those are expressed in the same units.
                case Axis3DType.X: return (p) => p.X;
                case Axis3DType.Y: return (p) => p.Y;
                default: return (p) => p.Z;
            }
        }

        private static GradientStopCollection GetAdjustedGradientStops(SurfaceSeries3DColorizerContext context, GradientStopCollection rawGradientStops)
        {
            if (rawGradientStops == null || rawGradientStops.Count == 0)
            {
                return rawGradientStops;
            }

            double dataMin, dataMax;
            ComputeDataMinDataMax(context, out dataMin, out dataMax);

            // If no surface point produced a number, the limits stay at the infinities and the
            // stops are returned unchanged.
            if (!LinearAxisModel.IsValidDouble(dataMin) ||
                !LinearAxisModel.IsValidDouble(dataMax))
            {
                return rawGradientStops;
            }
            
            // Working on a copy leaves the user's GradientStops collection untouched.
            List<GradientStop> adjustedGradientStops = new List<GradientStop>(rawGradientStops);

            // Order matters: gaps are filled first so that the trimming always finds stops at or
            // beyond both ends, then the ends are cut to the exact data limits.
            FillGapsBetweenOffsetAndExtremum(adjustedGradientStops, dataMin, dataMax);
            RemoveRedundantGradientStops(adjustedGradientStops, dataMin, dataMax);
            BalanceColorBetweenExtremumAndOffset(adjustedGradientStops, dataMin, dataMax);

            // normalize
            double gradientStopOffsetMin = adjustedGradientStops[0].Offset;
            double gradientStopOffsetMax = adjustedGradientStops[adjustedGradientStops.Count - 1].Offset;
            double gradientStopOffsetRange = gradientStopOffsetMax - gradientStopOffsetMin;
            // All stops sharing one offset would divide by zero; using 1 maps them all to offset 0
            // instead.
            if (gradientStopOffsetRange == 0)
            {
                gradientStopOffsetRange = 1d;
            }

            for (int index = 0; index < adjustedGradientStops.Count; index++)
            {
                GradientStop gradientStop = adjustedGradientStops[index];
                // Example: offsets 10, 20, 30 become 0, 0.5 and 1.
                double offsetNormalized = (gradientStop.Offset - gradientStopOffsetMin) / gradientStopOffsetRange;

                adjustedGradientStops[index] = new GradientStop(gradientStop.Color, offsetNormalized);
            }
            
            return new GradientStopCollection(adjustedGradientStops);
        }

        // find the actual surface value range (exclude odd values from the surface points)
        private static void ComputeDataMinDataMax(SurfaceSeries3DColorizerContext context, out double dataMin, out double dataMax)
        {
            dataMin = double.PositiveInfinity;
            dataMax = double.NegativeInfinity;

            foreach (SurfacePointInfo surfacePoint in context.SurfacePoints)
            {
                // extract the current value, differs by displayDirection
                object surfacePointValue = surfacePoint.AssociatedDataPoint.GetRelevantValue(context.ActualDisplayDirection);

                // parse if string
                double value;
                bool success = NumericConverter.TryConvertAndParseToDouble(surfacePointValue, out value);
                if (!success)
                {
                    // Values that cannot be read as numbers are skipped, so they do not widen the
                    // range.
                    continue;
                }

                // update min, max
                if (value < dataMin)
                {
                    dataMin = value;
                }
                if (dataMax < value)
                {
                    dataMax = value;
                }
            }
        }

        private static void FillGapsBetweenOffsetAndExtremum(List<GradientStop> adjustedGradientStops, double dataMin, double dataMax)
        {
            // the start is too short - extend it, filling the gap with the same color
            GradientStop firstGradientStop = adjustedGradientStops[0];
            // Example: data from 5 to 40 with stops at 10 and 30 gains a stop at 5 with the first
            // colour and one at 40 with the last.
            if (dataMin < firstGradientStop.Offset)
            {
                // copy the first GradientStop but change the Offset
                var newFirstGradientStop = new GradientStop(firstGradientStop.Color, dataMin);
                adjustedGradientStops.Insert(0, newFirstGradientStop);
            }

            // the end is too short - extend it, filling the gap with the same color
            var lastGradientStop = adjustedGradientStops[adjustedGradientStops.Count - 1];
            if (lastGradientStop.Offset < dataMax)
            {
                // copy the last GradientStop but change the Offset
                var newLastGradientStop = new GradientStop(lastGradientStop.Color, dataMax);
                adjustedGradientStops.Add(newLastGradientStop);
            }
        }

        private static void RemoveRedundantGradientStops(List<GradientStop> adjustedGradientStops, double dataMin, double dataMax)
        {
            // the gradient is too long - trim it down by removing gradient stops which 
            // do not affect the range defined by dataMin and dataMax
            int indexOfFirstValidGradientStop = 0;
            for (int index = 0; index < adjustedGradientStops.Count; index++)
            {
                indexOfFirstValidGradientStop = index;
                // Finds the first stop at or beyond dataMax; every stop after it lies outside the
                // data and is dropped. If none qualifies, the last stop is kept.
                if (dataMax <= adjustedGradientStops[index].Offset)
                {
                    break;
                }
            }
            adjustedGradientStops.RemoveRange(indexOfFirstValidGradientStop + 1, adjustedGradientStops.Count
                - indexOfFirstValidGradientStop - 1);

            int indexOfLastValidGradientStop = 0;
            for (int index = adjustedGradientStops.Count - 1; index >= 0; index--)
            {
                indexOfLastValidGradientStop = index;
                // Searches back for the last stop at or below dataMin; every stop before it is
                // dropped. After gap filling such a stop always exists.
                if (adjustedGradientStops[index].Offset <= dataMin)
                {
                    break;
                }
            }
            // Example: stops 0, 10, 20, 30 with data 12 to 18 keep 10, 20, 30 after the first pass
            // and 10, 20 after this one.
            adjustedGradientStops.RemoveRange(0, indexOfLastValidGradientStop);
        }

        private static void BalanceColorBetweenExtremumAndOffset(List<GradientStop> adjustedGradientStops, double dataMin, double dataMax)
        {
            // A single stop leaves no neighbour to interpolate with, and the indexing below needs
            // at least two stops.
            if (adjustedGradientStops.Count == 1)
            {
                // there is just one point, nothing to do
                return;
            }

            // the interval ends in color not corresponding to an actual value - we need to mix the color
            if (adjustedGradientStops[0].Offset < dataMin)
            {
                Color adjustedFirstColor = MixColors(
                    adjustedGradientStops[0].Color,
                    adjustedGradientStops[1].Color,
                    adjustedGradientStops[0].Offset,
                    adjustedGradientStops[1].Offset,
                    dataMin);
                adjustedGradientStops[0] = new GradientStop(adjustedFirstColor, dataMin);
            }

            int lastIndex = adjustedGradientStops.Count - 1;
            // The same adjustment at the top end, using the colour the gradient has at dataMax.
            if (dataMax < adjustedGradientStops[lastIndex].Offset)
            {
                Color adjustedLastColor = MixColors(
                    adjustedGradientStops[lastIndex - 1].Color,
                    adjustedGradientStops[lastIndex].Color,
                    adjustedGradientStops[lastIndex - 1].Offset,
                    adjustedGradientStops[lastIndex].Offset,
                    dataMax);
                adjustedGradientStops[lastIndex] = new GradientStop(adjustedLastColor, dataMax);
            }
        }

        // value corresponds to a point between startColor and endColor as position between min and max
        private static Color MixColors(Color startColor, Color endColor, double min, double max, double value)
        {
            // The callers keep value between min and max, so the position is in 0 to 1 and each
            // channel stays in the byte range. Equal min and max never reach here, because a stop
            // equal to the extremum skips the mix.
            double position = (value - min) / (max - min);
            return MixColors(startColor, endColor, position);
        }

        // startColor corresponds to position 0.0, endColor corresponds to position 1.0
        // the color corresponding to the input position is calculated and returned
        private static Color MixColors(Color startColor, Color endColor, double position)
        {
            // Convert.ToByte rounds to the nearest byte rather than truncating.
            byte a = Convert.ToByte(startColor.A + position * (endColor.A - startColor.A));
            byte r = Convert.ToByte(startColor.R + position * (endColor.R - startColor.R));
            byte g = Convert.ToByte(startColor.G + position * (endColor.G - startColor.G));
            byte b = Convert.ToByte(startColor.B + position * (endColor.B - startColor.B));
            return new Color { A = a, R = r, G = g, B = b };
        }

        // throws if gradientStops are not in ascending order
        private static void ThrowIfNotAscending(GradientStopCollection collection)
        {
            if (collection == null)
            {
                return;
            }

            // Equal neighbouring offsets are allowed; only a strictly decreasing pair throws.
            for (int index = 0; index < collection.Count - 1; index++)
            {
                bool condition = collection[index].Offset <= collection[index + 1].Offset;
                if(!condition)
                {
                    throw new InvalidOperationException("GradientStops collection is not sorted in ascending order by Offset.");
                }
            }
        }
    }
}
