/*
 * Builds and caches the 3D chart's grid lines and the strip bands between them, one pair of lists
 * per axis (X, Y, Z). Update rebuilds only the axes whose lists were set to null, using tick
 * positions from the chart's axes and the plot-area edges of each plane that contains the axis.
 * Dispatcher messages, visibility setters and plane toggles null out the affected lists, and the
 * setters also schedule a chart update. The chart reference comes from OnChartChanged and must be
 * set before Update builds lines. isArrangeValid is lowered whenever the cached lines or their
 * look change, so a later arrange pass can react.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Charting
{
    internal class CartesianChart3DGridModel : IChart3DModelPart
    {
        /// <summary>
        /// Value each new instance copies into gridLineThickness when it is constructed; changing
        /// it later does not affect existing instances.
        /// </summary>
        internal static double DefaultGridLineThickness = 4;

        /// <summary>
        /// Per-axis caches; a null list marks that axis for rebuild on the next Update. Each list
        /// holds the lines of both planes that contain the axis, e.g. xStripLines holds strips from
        /// XY and XZ.
        /// </summary>
        internal List<StripLine3D> xStripLines;
        internal List<StripLine3D> yStripLines;
        internal List<StripLine3D> zStripLines;
        internal List<GridLine3D> xGridLines;
        internal List<GridLine3D> yGridLines;
        internal List<GridLine3D> zGridLines;

        /// <summary>
        /// Set to false whenever lines are rebuilt or thickness or visibility changes; nothing in
        /// this class sets it back to true.
        /// </summary>
        internal bool isArrangeValid;

        /// <summary>
        /// Supplies the axes read by UpdateXLines, UpdateYLines and UpdateZLines, and the target of
        /// ScheduleUpdate.
        /// </summary>
        private CartesianChart3DModel chart;

        /// <summary>
        /// Grid lines start enabled for every line type on every plane.
        /// </summary>
        private CartesianChart3DGridLinesVisibility planeXYGridLinesVisibility = CartesianChart3DGridLinesVisibility.All;
        private CartesianChart3DGridLinesVisibility planeXZGridLinesVisibility = CartesianChart3DGridLinesVisibility.All;
        private CartesianChart3DGridLinesVisibility planeYZGridLinesVisibility = CartesianChart3DGridLinesVisibility.All;

        /// <summary>
        /// Strip lines start at the enum's default value, unlike the grid-line fields above.
        /// </summary>
        private CartesianChart3DGridLinesVisibility planeXYStripLinesVisibility;
        private CartesianChart3DGridLinesVisibility planeXZStripLinesVisibility;
        private CartesianChart3DGridLinesVisibility planeYZStripLinesVisibility;

        private double gridLineThickness = DefaultGridLineThickness;

        private bool isVisible;

        internal CartesianChart3DGridModel()
        {
            this.isVisible = true;
        }

        /// <summary>
        /// Changing a plane's strip visibility drops the strip caches of both axes in that plane
        /// and schedules an update; assigning the current value does nothing.
        /// </summary>
        internal CartesianChart3DGridLinesVisibility PlaneXYStripLinesVisibility
        {
            get
            {
                return this.planeXYStripLinesVisibility;
            }
            set
            {
                if(this.planeXYStripLinesVisibility != value)
                {
                    this.planeXYStripLinesVisibility = value;
                    this.OnStripLinesVisibilityChanged(PlaneType3D.XY);
                }
            }
        }

        internal CartesianChart3DGridLinesVisibility PlaneXZStripLinesVisibility
        {
            get
            {
                return this.planeXZStripLinesVisibility;
            }
            set
            {
                if (this.planeXZStripLinesVisibility != value)
                {
                    this.planeXZStripLinesVisibility = value;
                    this.OnStripLinesVisibilityChanged(PlaneType3D.XZ);
                }
            }
        }

        internal CartesianChart3DGridLinesVisibility PlaneYZStripLinesVisibility
        {
            get
            {
                return this.planeYZStripLinesVisibility;
            }
            set
            {
                if (this.planeYZStripLinesVisibility != value)
                {
                    this.planeYZStripLinesVisibility = value;
                    this.OnStripLinesVisibilityChanged(PlaneType3D.YZ);
                }
            }
        }

        /// <summary>
        /// Changing a plane's grid visibility drops the grid-line caches of both axes in that plane
        /// and schedules an update; assigning the current value does nothing.
        /// </summary>
        internal CartesianChart3DGridLinesVisibility PlaneXYGridLinesVisibility
        {
            get
            {
                return this.planeXYGridLinesVisibility;
            }
            set
            {
                if (this.planeXYGridLinesVisibility != value)
                {
                    this.planeXYGridLinesVisibility = value;
                    this.OnGridLinesVisibilityChanged(PlaneType3D.XY);
                }
            }
        }

        internal CartesianChart3DGridLinesVisibility PlaneXZGridLinesVisibility
        {
            get
            {
                return this.planeXZGridLinesVisibility;
            }
            set
            {
                if (this.planeXZGridLinesVisibility != value)
                {
                    this.planeXZGridLinesVisibility = value;
                    this.OnGridLinesVisibilityChanged(PlaneType3D.XZ);
                }
            }
        }

        internal CartesianChart3DGridLinesVisibility PlaneYZGridLinesVisibility
        {
            get
            {
                return this.planeYZGridLinesVisibility;
            }
            set
            {
                if (this.planeYZGridLinesVisibility != value)
                {
                    this.planeYZGridLinesVisibility = value;
                    this.OnGridLinesVisibilityChanged(PlaneType3D.YZ);
                }
            }
        }

        /// <summary>
        /// Thickness does not enter the line geometry built here, so a change only invalidates
        /// arrange and keeps the cached lines.
        /// </summary>
        internal double GridLineThickness
        {
            get
            {
                return this.gridLineThickness;
            }
            set
            {
                if (this.gridLineThickness != value)
                {
                    this.gridLineThickness = value;
                    this.isArrangeValid = false;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Hiding keeps the cached lists; showing again lets the next Update rebuild whatever was
        /// reset in between.
        /// </summary>
        internal bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    this.OnIsVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Rebuilds missing per-axis lists from the current axes and plot area; called repeatedly,
        /// it costs nothing once all six lists exist.
        /// </summary>
        internal void Update(ChartUpdateContext3D context)
        {
            if (!this.IsVisible)
            {
                return;
            }

            // Every list present means no reset happened since the last build, so the cached lines
            // are still valid.
            if (this.xStripLines != null && this.yStripLines != null && this.zStripLines != null && this.xGridLines != null
                && this.yGridLines != null && this.zGridLines != null)
            {
                return;
            }

            this.UpdateXLines(context);
            this.UpdateYLines(context);
            this.UpdateZLines(context);

            // Reached only when at least one axis was rebuilt, so arrange is invalidated just
            // then.
            this.isArrangeValid = false;
        }

        void IChart3DModelPart.OnChartChanged(CartesianChart3DModel chart3D)
        {
            this.chart = chart3D;
        }

        /// <summary>
        /// Every message is passed to all four handlers; each one ignores messages whose name does
        /// not match its own.
        /// </summary>
        void IChart3DModelPart.ReceiveDispatcherMessage(Chart3DDispatcherMessage message)
        {
            this.HandleDispatcherMessage_AxisChanged(message);
            this.HandleDispatcherMessage_AxisRangeChanged(message);
            this.HandleDispatcherMessage_PlotAreaSizeChangedMessage(message);
            this.HandleDispatcherMessage_AxisPlotModeChangedMessage(message);
        }

        /// <summary>
        /// A missing axis yields an empty list, which later produces no grid or strip lines for it.
        /// </summary>
        private static List<double> ComputeTickPositions(ChartAxis3DModel axis)
        {
            List<double> tickPositions = axis != null ? axis.GetOrCreateTickPositions() : new List<double>();
            return tickPositions;
        }

        /// <summary>
        /// Appends lines for one axis in one plane to the context's lists. For ticks [0, 0.5, 1]
        /// and both flags on, each of the two edge pairs gives 3 grid lines (indices 0, 1, 2) and 2
        /// strips (indices 0, 1), so 6 grid lines and 4 strips in total.
        /// </summary>
        private static void EstablishLines(GridUpdateContext3D context)
        {
            bool isVisibleInCurrentPlane = context.GridLinesVisibility.HasFlag(context.GridLinesType);
            bool isVisibleStripLines = context.StripLinesVisibility.HasFlag(context.GridLinesType);

            // With neither kind visible for this line type the edge geometry is not even computed.
            if (!isVisibleInCurrentPlane && !isVisibleStripLines)
            {
                return;
            }

            // Each plane yields two edge pairs for the axis, so the same tick lines appear on two
            // opposite faces of the plot area.
            foreach (PlaneEdgesTuple axisEdges in GetPlaneEdgesTuples(context.PlaneType, context.AxisType))
            {
                Tuple<RadPoint3D, RadPoint3D> axisLine1Points = PlotAreaUtilities3D.GetAxisLinePoints(axisEdges.Edge1, context.PlotArea);
                Tuple<RadPoint3D, RadPoint3D> axisLine2Points = PlotAreaUtilities3D.GetAxisLinePoints(axisEdges.Edge2, context.PlotArea);

                // Reset per edge pair so a strip never joins the last line of one face to the
                // first line of the other.
                RadLine3D? previousLine = null;

                for (int i = 0; i < context.AxisTickPositions.Count; i++)
                {
                    double tickPosition = context.AxisTickPositions[i];

                    RadLine3D line = CreateGridLine(tickPosition, axisLine1Points, axisLine2Points);
                    GridLine3D gridLine = new GridLine3D(line, i);

                    if (isVisibleInCurrentPlane)
                    {
                        context.GridLines.Add(gridLine);
                    }

                    // A strip spans the previous and current tick lines and takes the earlier
                    // tick's index; with a single tick no strip is created.
                    if (isVisibleStripLines && previousLine != null)
                    {
                        StripLine3D stripLine = new StripLine3D(previousLine.Value, line, i - 1);
                        context.StripLines.Add(stripLine);
                    }

                    previousLine = line;
                }
            }
        }

        /// <summary>
        /// Joins the points that RadMath3D.GetPoint derives for the same tick position on each of
        /// the two edges.
        /// </summary>
        private static RadLine3D CreateGridLine(double tickPosition, Tuple<RadPoint3D, RadPoint3D> edge1Points, Tuple<RadPoint3D, RadPoint3D> edge2Points)
        {
            RadPoint3D point1 = RadMath3D.GetPoint(edge1Points.Item1, edge1Points.Item2, tickPosition);
            RadPoint3D point2 = RadMath3D.GetPoint(edge2Points.Item1, edge2Points.Item2, tickPosition);

            RadLine3D line = new RadLine3D(point1, point2);
            return line;
        }

        /// <summary>
        /// Axis and plane combinations not listed here, such as the Y axis in the XZ plane, yield
        /// no edges and therefore no lines.
        /// </summary>
        private static IEnumerable<PlaneEdgesTuple> GetPlaneEdgesTuples(PlaneType3D planeType, Axis3DType axisType)
        {
            switch (planeType)
            {
                case PlaneType3D.XZ:
                    switch (axisType)
                    {
                        case Axis3DType.X:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AB, PlotAreaEdge3D.DC);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.EF, PlotAreaEdge3D.HG);

                            break;
                        case Axis3DType.Z:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AD, PlotAreaEdge3D.BC);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.EH, PlotAreaEdge3D.FG);

                            break;
                    }

                    break;
                case PlaneType3D.XY:
                    switch (axisType)
                    {
                        case Axis3DType.X:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AB, PlotAreaEdge3D.EF);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.DC, PlotAreaEdge3D.HG);

                            break;
                        case Axis3DType.Y:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AE, PlotAreaEdge3D.BF);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.DH, PlotAreaEdge3D.CG);
                            break;
                    }

                    break;
                case PlaneType3D.YZ:
                    switch (axisType)
                    {
                        case Axis3DType.Y:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AE, PlotAreaEdge3D.DH);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.BF, PlotAreaEdge3D.CG);
                            break;
                        case Axis3DType.Z:
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.AD, PlotAreaEdge3D.EH);
                            yield return new PlaneEdgesTuple(PlotAreaEdge3D.BC, PlotAreaEdge3D.FG);
                            break;
                    }

                    break;
            }
        }
        /// <summary>
        /// MessageArgs must be an Axis3DType for this message, otherwise the cast throws.
        /// </summary>
        private void HandleDispatcherMessage_AxisChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisChanged")
                return;

            this.ResetLines((Axis3DType)message.MessageArgs);
        }

        private void HandleDispatcherMessage_AxisRangeChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisRangeChanged")
                return;

            this.ResetLines((Axis3DType)message.MessageArgs);
        }

        /// <summary>
        /// Plot-area size moves every edge, so all three axes are reset.
        /// </summary>
        private void HandleDispatcherMessage_PlotAreaSizeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "PlotAreaSizeChanged")
                return;

            this.ResetLines(Axis3DType.X);
            this.ResetLines(Axis3DType.Y);
            this.ResetLines(Axis3DType.Z);
        }

        /// <summary>
        /// Unlike the axis messages above, this one carries an AxisPlotModeChangedArgs from which
        /// the axis type is read.
        /// </summary>
        private void HandleDispatcherMessage_AxisPlotModeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisPlotModeChangedMessage")
                return;

            var msg = (AxisPlotModeChangedArgs)message.MessageArgs;

            this.ResetLines(msg.AxisType);
        }

        /// <summary>
        /// Both lists are rebuilt together when either is null, because one pass over the ticks
        /// fills both of them.
        /// </summary>
        private void UpdateXLines(ChartUpdateContext3D context)
        {
            if (this.xGridLines == null || xStripLines == null)
            {
                xGridLines = new List<GridLine3D>();
                xStripLines = new List<StripLine3D>();

                // Ticks are computed once and shared by the XY and XZ passes so both planes line
                // up.
                List<double> xTickPositions = ComputeTickPositions(this.chart.XAxis);

                GridUpdateContext3D currentContext = new GridUpdateContext3D(this.chart.XAxis, Axis3DType.X, PlaneType3D.XY, this.planeXYGridLinesVisibility, this.planeXYStripLinesVisibility, xTickPositions, context.PlotArea, this.xGridLines, this.xStripLines);
                EstablishLines(currentContext);

                currentContext = new GridUpdateContext3D(this.chart.XAxis, Axis3DType.X, PlaneType3D.XZ, this.planeXZGridLinesVisibility, this.planeXZStripLinesVisibility, xTickPositions, context.PlotArea, this.xGridLines, this.xStripLines);
                EstablishLines(currentContext);
            }
        }

        private void UpdateYLines(ChartUpdateContext3D context)
        {
            if (this.yGridLines == null || this.yStripLines == null)
            {
                yGridLines = new List<GridLine3D>();
                yStripLines = new List<StripLine3D>();

                // The Y axis lies in the XY and YZ planes, so these are the two passes below.
                List<double> yTickPositions = ComputeTickPositions(this.chart.YAxis);

                GridUpdateContext3D currentContext = new GridUpdateContext3D(this.chart.YAxis, Axis3DType.Y, PlaneType3D.XY, this.planeXYGridLinesVisibility, this.planeXYStripLinesVisibility, yTickPositions, context.PlotArea, this.yGridLines, this.yStripLines);
                EstablishLines(currentContext);

                currentContext = new GridUpdateContext3D(this.chart.YAxis, Axis3DType.Y, PlaneType3D.YZ, this.planeYZGridLinesVisibility, this.planeYZStripLinesVisibility, yTickPositions, context.PlotArea, this.yGridLines, this.yStripLines);
                EstablishLines(currentContext);
            }
        }

        private void UpdateZLines(ChartUpdateContext3D context)
        {
            if (this.zGridLines == null || this.zStripLines == null)
            {
                zGridLines = new List<GridLine3D>();
                zStripLines = new List<StripLine3D>();

                // The Z axis lies in the XZ and YZ planes, so these are the two passes below.
                List<double> zTickPositions = ComputeTickPositions(this.chart.ZAxis);

                GridUpdateContext3D currentContext = new GridUpdateContext3D(this.chart.ZAxis, Axis3DType.Z, PlaneType3D.XZ, this.planeXZGridLinesVisibility, this.planeXZStripLinesVisibility, zTickPositions, context.PlotArea, this.zGridLines, this.zStripLines);
                EstablishLines(currentContext);

                currentContext = new GridUpdateContext3D(this.chart.ZAxis, Axis3DType.Z, PlaneType3D.YZ, this.planeYZGridLinesVisibility, this.planeYZStripLinesVisibility, zTickPositions, context.PlotArea, this.zGridLines, this.zStripLines);
                EstablishLines(currentContext);
            }
        }

        /// <summary>
        /// Only clears the caches; it schedules nothing, so the rebuild waits for whatever next
        /// calls Update.
        /// </summary>
        private void ResetLines(Axis3DType axisType)
        {
            switch (axisType)
            {
                case Axis3DType.X:
                    xGridLines = null;
                    xStripLines = null;
                    break;
                case Axis3DType.Y:
                    yGridLines = null;
                    yStripLines = null;
                    break;
                case Axis3DType.Z:
                    zGridLines = null;
                    zStripLines = null;
                    break;
            }
        }

        /// <summary>
        /// Strip lists are cleared but grid lists are kept; Update still rebuilds both lists of any
        /// axis whose strips were cleared.
        /// </summary>
        private void OnStripLinesVisibilityChanged(PlaneType3D planeType)
        {
            switch (planeType)
            {
                case PlaneType3D.XY:
                    this.xStripLines = null;
                    this.yStripLines = null;
                    break;
                case PlaneType3D.XZ:
                    this.xStripLines = null;
                    this.zStripLines = null;
                    break;
                case PlaneType3D.YZ:
                    this.yStripLines = null;
                    this.zStripLines = null;
                    break;
            }

            this.ScheduleUpdate();
        }

        private void OnGridLinesVisibilityChanged(PlaneType3D planeType)
        {
            switch (planeType)
            {
                case PlaneType3D.XY:
                    this.xGridLines = null;
                    this.yGridLines = null;
                    break;
                case PlaneType3D.XZ:
                    this.xGridLines = null;
                    this.zGridLines = null;
                    break;
                case PlaneType3D.YZ:
                    this.yGridLines = null;
                    this.zGridLines = null;
                    break;
            }

            this.ScheduleUpdate();
        }

        /// <summary>
        /// Without an attached chart the request is dropped; the cleared caches are rebuilt on the
        /// first Update after attachment.
        /// </summary>
        private void ScheduleUpdate()
        {
            if (this.chart != null)
                this.chart.ScheduleUpdate();
        }

        /// <summary>
        /// Lines are not reset here; visibility only affects whether Update runs and whether
        /// arrange is valid.
        /// </summary>
        private void OnIsVisibleChanged()
        {
            this.isArrangeValid = false;
            this.ScheduleUpdate();
        }
    }
}
