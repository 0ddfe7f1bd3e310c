/*
 * Base model for a 3D chart axis: it keeps the axis settings, builds axis presentations on each
 * update, and measures and collects their labels. Update picks the plot area edges for the axis
 * type from the context's preferred edges. It creates a presentation for each edge through the
 * derived class and then updates them all. Setting a property to a new value schedules an update
 * through the attached chart; while unattached, this does nothing. Label sizes are cached by
 * content and are cleared when label appearance changes or the cache passes 1024 entries after an
 * update. Dispatcher messages about data points are forwarded to virtual hooks that derived axes
 * override.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telerik.Charting
{
	using System.Windows;

	/// <summary>
	/// Represents axis in the 3D chart data model.
	/// </summary>
	internal abstract class ChartAxis3DModel : IChart3DModelPart
	{
		/// <summary>
		/// Only ticks whose virtual index is a multiple of this value get labels; zero or a
		/// negative value turns the filter off.
		/// </summary>
		private int labelInterval = 1;

		/// <summary>
		/// Set through OnChartChanged and null while the axis is not attached.
		/// </summary>
		internal CartesianChart3DModel chart;

		internal List<AxisPresentation3D> axisPresentations;

		internal AxisLayoutStrategy3D layoutStrategy;

		internal static AxisPlotMode DefaultPlotMode = AxisPlotMode.OnTicks;

		private IModelOwner3D owner;

		private bool isVisible;

		private bool showLabels;

		private AxisPlotMode plotMode = ChartAxis3DModel.DefaultPlotMode;

		/// <summary>
		/// Shared cache key used when a title with null content is measured, since a Dictionary key
		/// cannot be null.
		/// </summary>
		private static object contentlessTemplatedTitleKey = new object();

		/// <summary>
		/// Measured label sizes keyed by content, so equal contents are measured by the owner only
		/// once.
		/// </summary>
		private Dictionary<object, RadSize> contentToSizeDict;

		private AxisSmartLabelsMode smartLabelsMode;

		private object title;

		private bool hasTitleTemplate;

		internal ChartAxis3DModel(IModelOwner3D owner)
		{
			this.owner = owner;
			this.contentToSizeDict = new Dictionary<object, RadSize>();
			this.layoutStrategy = new AxisLayoutStrategy3D();
			this.layoutStrategy.TickLength = 7d;
			this.axisPresentations = new List<AxisPresentation3D>();
			// The property setter finds the field false and sets it; no chart is attached yet, so
			// no update is scheduled.
			this.ShowLabels = true;
		}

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
					this.ScheduleUpdate();
				}
			}
		}

		internal bool ShowLabels
		{
			get
			{
				return this.showLabels;
			}
			set
			{
				if (this.showLabels != value)
				{
					this.showLabels = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal int LabelInterval
		{
			get
			{
				return this.labelInterval;
			}
			set
			{
				if (this.labelInterval != value)
				{
					this.labelInterval = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal AxisSmartLabelsMode SmartLabelsMode
		{
			get
			{
				return this.smartLabelsMode;
			}
			set
			{
				if (this.smartLabelsMode != value)
				{
					// SmartStepAndRange is rejected before the field changes, so the previous mode
					// stays in place.
					if (value == AxisSmartLabelsMode.SmartStepAndRange)
					{
						throw new NotSupportedException("This smart labels mode is not supported.");
					}

					this.smartLabelsMode = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal object Title
		{
			get
			{
				return this.title;
			}
			set
			{
				if (this.title != value)
				{
					this.title = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal bool HasTitleTemplate
		{
			get
			{
				return this.hasTitleTemplate;
			}
			set
			{
				if (this.hasTitleTemplate != value)
				{
					this.hasTitleTemplate = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal double MajorTickLength
		{
			get
			{
				return this.layoutStrategy.TickLength;
			}
			set
			{
				if (this.layoutStrategy.TickLength != value)
				{
					this.layoutStrategy.TickLength = value;
					this.ScheduleUpdate();
				}
			}
		}

		internal AxisPlotMode PlotMode
		{
			get
			{
				return this.plotMode;
			}
			set
			{
				if (this.plotMode != value)
				{
					AxisPlotMode oldPlotMode = this.plotMode;
					this.plotMode = value;
					this.OnPlotModeChanged(oldPlotMode);
				}
			}
		}

		internal abstract List<double> GetOrCreateTickPositions();

		internal abstract IEnumerable<AxisTickModel3D> GenerateTicks(AxisPresentation3D axisPresentation);

		internal static void ArrangeLabel(AxisLabelModel3D label, AxisPresentation3D axisPresentation)
		{
			// Asks the layout strategy for the label's bounding rectangle and stores it as the
			// label's layout slot.
			RadRect boundingRect = AxisLayoutStrategy3D.GetLabelRect(label, axisPresentation);
			label.Arrange(boundingRect);
		}

		void IChart3DModelPart.OnChartChanged(CartesianChart3DModel chart3D)
		{
			this.chart = chart3D;
		}

		internal virtual void Update(AxisUpdateContext3D context)
		{
			// Presentations are rebuilt on every update: all are created first, then all are
			// updated, and the size cache is trimmed last.
			this.axisPresentations.Clear();

			List<PlotAreaEdge3D> axisEdges = GetAxisEdges(context, context.AxisType);

			foreach (PlotAreaEdge3D edge in axisEdges)
			{
				AxisLinePoints axisLinePoints = PlotAreaUtilities3D.GetAxisLinePoints(edge, context.PlotArea, context.PlotAreaProjection);
				AxisPresentation3D axisPresentation = this.CreateAxisPresentation(context, axisLinePoints);
				this.axisPresentations.Add(axisPresentation);
			}

			foreach (AxisPresentation3D axisPresentation in this.axisPresentations)
			{
				axisPresentation.Update();
			}

			this.OnUpdateEnded();
		}

		internal abstract AxisPresentation3D CreateAxisPresentation(AxisUpdateContext3D context, AxisLinePoints axisLinePoints);

		internal abstract double? TryComputeRelativePosition(object value);

		internal abstract double ComputeSlotLength(double plotAreaLength);

		internal virtual void OnDataPointsModified()
		{
		}

		void IChart3DModelPart.ReceiveDispatcherMessage(Chart3DDispatcherMessage message)
		{
			// Every message goes to both handlers, and each ignores messages with other names.
			this.HandleDispatcherMessage_DataPointsModified(message);
			this.HandleDispatcherMessage_DataPointPropertyChanged(message);
		}

		internal virtual void OnDataPointPropertyChanged()
		{
		}

		internal virtual RadPoint ComputeLabelBasePoint(AxisTickModel3D tick, AxisPresentation3D axisPresentation)
		{
			// The default anchor is the tick's end point; derived axes may override this.
			return tick.endPoint;
		}

		internal virtual void OnPlotModeChanged(AxisPlotMode oldPlotMode)
		{
			if (this.chart != null)
			{
				// The type is read with Value, so the axis is expected to occupy one of the
				// chart's X, Y or Z slots. The message carries the old mode, the new mode and the
				// axis type.
				Axis3DType axisType = this.chart.TryGetAxisType(this).Value;
				AxisPlotModeChangedArgs args = new AxisPlotModeChangedArgs(oldPlotMode, this.plotMode, axisType);
				this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("AxisPlotModeChangedMessage", args));
			}

			this.ScheduleUpdate();
		}

		internal AxisLabelModel3D TryGetLabel(AxisTickModel3D tick, AxisPresentation3D axisPresentation)
		{
			// Returns null when the axis or its labels are hidden, when LabelInterval skips the
			// tick, or when the presentation gives no content. With LabelInterval 2, ticks 0, 2
			// and 4 get labels and ticks 1 and 3 do not.
			if (this.IsVisible == false || this.ShowLabels == false)
			{
				return null;
			}

			if (0 < this.LabelInterval && tick.virtualIndex % this.LabelInterval != 0)
			{
				return null;
			}

			object content = axisPresentation.TryGetLabelContent(tick);
			if (content == null)
			{
				return null;
			}

			// The label index is the count of labels held by all presentations at the moment of
			// the call.
			AxisLabelModel3D label = new AxisLabelModel3D(this, tick, content, this.ComputeLabelsCount(), this.ComputeLabelBasePoint(tick, axisPresentation));
			return label;
		}

		/// <summary>
		/// Contents that compare equal share one measurement, so a change that alters label size
		/// must go through OnLabelAppearanceChanged to clear the cache.
		/// </summary>
		internal RadSize MeasureLabel(ILabelModel3D labelModel)
		{
			object content = labelModel.Content;

			if (content == null && labelModel is AxisTitleModel3D)
			{
				content = contentlessTemplatedTitleKey;
			}

			RadSize labelSize;
			if (!this.contentToSizeDict.TryGetValue(content, out labelSize))
			{
				labelSize = this.owner.MeasureLabel(labelModel);
				this.contentToSizeDict[content] = labelSize;
			}

			return labelSize;
		}

		internal IList<AxisLabelModel3D> GetLabels()
		{
			// Flattens the labels of all presentations in presentation order.
			List<AxisLabelModel3D> labels = new List<AxisLabelModel3D>();
			for (int i = 0; i < this.axisPresentations.Count; i++)
			{
				foreach (AxisLabelModel3D label in this.axisPresentations[i].labels)
				{
					labels.Add(label);
				}
			}
			return labels;
		}

		internal void OnLabelAppearanceChanged()
		{
			this.contentToSizeDict.Clear();
			this.ScheduleUpdate();
		}

		internal void ScheduleUpdate()
		{
			if (this.chart != null)
			{
				this.chart.ScheduleUpdate();
			}
		}

		/// <summary>
		/// Used when the preferred edges hold none for this axis: X on AB, Y on AE and Z on AD.
		/// </summary>
		private static PlotAreaEdge3D GetFallbackAxisEdge(Axis3DType type)
		{
			switch (type)
			{
				case Axis3DType.X:
					return PlotAreaEdge3D.AB;
				case Axis3DType.Y:
					return PlotAreaEdge3D.AE;
				case Axis3DType.Z:
					return PlotAreaEdge3D.AD;
				default:
					throw new InvalidOperationException("Unrecognized type.");
			}
		}

		/// <summary>
		/// Keeps the preferred edges that belong to this axis type and falls back to one default
		/// edge when none do. If more than two remain, it prunes the non-peripheral ones.
		/// </summary>
		private static List<PlotAreaEdge3D> GetAxisEdges(AxisUpdateContext3D context, Axis3DType axisType)
		{
			List<PlotAreaEdge3D> plotAreaEdges = context.PreferredPlotAreaEdges;
			List<PlotAreaEdge3D> axisEdges = GetAxisEdges(plotAreaEdges, axisType);

			if (axisEdges.Count == 0)
			{
				PlotAreaEdge3D fallbackEdge = ChartAxis3DModel.GetFallbackAxisEdge(axisType);
				axisEdges.Add(fallbackEdge);
			}

			if (2 < axisEdges.Count)
			{
				PlotAreaUtilities3D.RemoveNonPeripheralEdges(axisEdges);
			}

			return axisEdges;
		}

		private static List<PlotAreaEdge3D> GetAxisEdges(List<PlotAreaEdge3D> plotAreaEdges, Axis3DType axisType)
		{
			// Each axis type accepts a fixed set of four edges, and the result keeps the order of
			// the preferred list.
			List<PlotAreaEdge3D> axisEdges = null;
			switch (axisType)
			{
				case Axis3DType.X:
					axisEdges = plotAreaEdges.Where(e => e == PlotAreaEdge3D.AB || e == PlotAreaEdge3D.DC || e == PlotAreaEdge3D.EF || e == PlotAreaEdge3D.HG).ToList();
					break;
				case Axis3DType.Y:
					axisEdges = plotAreaEdges.Where(e => e == PlotAreaEdge3D.AE || e == PlotAreaEdge3D.BF || e == PlotAreaEdge3D.DH || e == PlotAreaEdge3D.CG).ToList();
					break;
				case Axis3DType.Z:
					axisEdges = plotAreaEdges.Where(e => e == PlotAreaEdge3D.AD || e == PlotAreaEdge3D.BC || e == PlotAreaEdge3D.EH || e == PlotAreaEdge3D.FG).ToList();
					break;
				default:
					throw new InvalidOperationException("Unrecognized type.");
			}

			return axisEdges;
		}

		private int ComputeLabelsCount()
		{
			int labelCount = 0;
			foreach (AxisPresentation3D axisPresentation in this.axisPresentations)
			{
				labelCount += axisPresentation.labels.Count;
			}
			return labelCount;
		}

		private void OnUpdateEnded()
		{
			// Once more than 1024 sizes are cached after an update, all are discarded and
			// remeasured on demand.
			if (this.contentToSizeDict.Count > 1024)
			{
				this.contentToSizeDict.Clear();
			}
		}

		private void HandleDispatcherMessage_DataPointsModified(Chart3DDispatcherMessage message)
		{
			if (message.Message == "DataPointsModified")
			{
				this.OnDataPointsModified();
			}
		}

		private void HandleDispatcherMessage_DataPointPropertyChanged(Chart3DDispatcherMessage message)
		{
			if (message.Message != "DataPointPropertyChanged")
			{
				return;
			}

			// MessageArgs is cast to a list of axis types, and the hook runs only if this axis's
			// own type is in that list.
			Axis3DType? thisAxisType = this.chart.TryGetAxisType(this);
			List<Axis3DType> changedAxisTypes = (List<Axis3DType>)message.MessageArgs;

			bool changedMyType = thisAxisType.HasValue && changedAxisTypes.Contains(thisAxisType.Value);
			if (changedMyType)
			{
				this.OnDataPointPropertyChanged();
			}
		}
	}
}
