/*
 * Holds the 3D cartesian chart model: up to three axes, an optional grid, the series collection
 * and a message dispatcher shared by these parts. Each part gets a back-reference to this model
 * through OnChartChanged when it is attached and null when it is detached. The axis and grid
 * setters and the series collection events both do this. Changing a part or the plot area size
 * schedules a UI update through the owner. UpdateUI then updates the axes, then the grid, then the
 * series with the same context.
 */
namespace Telerik.Charting
{

	/// <summary>
	/// Represents the entity of cartesian 3D chart that holds the 3D data model.
	/// </summary>
	internal class CartesianChart3DModel
	{
		/// <summary>
		/// CollectionModified, hooked in the constructor, attaches and detaches series so their
		/// chart reference follows membership; categorical axes read this list directly.
		/// </summary>
		internal TrackableCollection<CartesianSeries3DModel> series;
		/// <summary>
		/// Each new model starts with this size until PlotAreaSize is assigned.
		/// </summary>
		internal static RadSize3D DefaultPlotAreaSize = new RadSize3D(1000, 1000, 800);
		
		private RadSize3D plotAreaSize = CartesianChart3DModel.DefaultPlotAreaSize;

		private ChartAxis3DModel xAxis;
		private ChartAxis3DModel yAxis;
		private ChartAxis3DModel zAxis;
		private CartesianChart3DGridModel grid;

		private IModelOwner3D owner;

		private Chart3DMessageDispatcher messageDispatcher;

		internal CartesianChart3DModel(IModelOwner3D chart)
		{
			this.owner = chart;

			this.series = new TrackableCollection<CartesianSeries3DModel>();
			this.series.CollectionModified += Series_CollectionModified;

			this.messageDispatcher = new Chart3DMessageDispatcher(this);
		}

		private static void HandleSeriesRemoved(IChart3DModelPart oldSeries)
		{
			oldSeries.OnChartChanged(null);
		}

		/// <summary>
		/// The event supplies the removed items in ClearedItems, and each is detached in turn; the
		/// loop casts every item to CartesianSeries3DModel.
		/// </summary>
		private static void HandleSeriesCleared(System.Collections.IList clearedSeries)
		{
			foreach (CartesianSeries3DModel series in clearedSeries)
			{
				CartesianChart3DModel.HandleSeriesRemoved(series);
			}
		}

		private void UpdateSeries(ChartUpdateContext3D context)
		{
			foreach (CartesianSeries3DModel series in this.series)
			{
				series.Update(context);
			}
		}

		/// <summary>
		/// Insert attaches, remove detaches, replace detaches the old series then attaches the new
		/// one, and clear detaches all. Other actions are ignored, and none of these paths
		/// schedules an update itself.
		/// </summary>
		private void Series_CollectionModified(object sender, CollectionModifiedEventArgs e)
		{
			switch (e.Action)
			{
				case CollectionModifiedAction.InsertItem:
					this.HandleSeriesAdded((CartesianSeries3DModel)e.NewItem);
					break;
				case CollectionModifiedAction.RemoveItem:
					HandleSeriesRemoved((CartesianSeries3DModel)e.OldItem);
					break;
				case CollectionModifiedAction.ReplaceItem:
					this.HandleSeriesReplaced((CartesianSeries3DModel)e.OldItem, (CartesianSeries3DModel)e.NewItem);
					break;
				case CollectionModifiedAction.ClearItems:
					CartesianChart3DModel.HandleSeriesCleared(e.ClearedItems);
					break;
				default:
					break;
			}
		}

		private void HandleSeriesAdded(IChart3DModelPart newSeries)
		{
			newSeries.OnChartChanged(this);
		}

		private void HandleSeriesReplaced(CartesianSeries3DModel oldSeries, CartesianSeries3DModel newSeries)
		{
			HandleSeriesRemoved(oldSeries);
			this.HandleSeriesAdded(newSeries);
		}

		internal ChartAxis3DModel XAxis
		{
			get
			{
				return this.xAxis;
			}
			set
			{
				// The comparison is by reference, so assigning the same axis raises no message and
				// schedules nothing.
				if (this.xAxis != value)
				{
					ChartAxis3DModel oldAxis = this.xAxis;
					this.xAxis = value;
					this.OnAxisChanged(oldAxis, this.xAxis, Axis3DType.X);
				}
			}
		}

		internal ChartAxis3DModel YAxis
		{
			get
			{
				return this.yAxis;
			}
			set
			{
				if (this.yAxis != value)
				{
					ChartAxis3DModel oldAxis = this.yAxis;
					this.yAxis = value;
					this.OnAxisChanged(oldAxis, this.yAxis, Axis3DType.Y);
				}
			}
		}

		internal ChartAxis3DModel ZAxis
		{
			get
			{
				return this.zAxis;
			}
			set
			{
				if (this.zAxis != value)
				{
					ChartAxis3DModel oldAxis = this.zAxis;
					this.zAxis = value;
					this.OnAxisChanged(oldAxis, this.zAxis, Axis3DType.Z);
				}
			}
		}

		/// <summary>
		/// Matches by reference and returns null for a null axis or one held in no slot. If one
		/// axis sat in two slots, X would win over Y and Y over Z.
		/// </summary>
		internal Axis3DType? TryGetAxisType(ChartAxis3DModel axis)
		{
			if (axis != null)
			{
				if (this.xAxis == axis)
				{
					return Axis3DType.X;
				}
				else if (this.yAxis == axis)
				{
					return Axis3DType.Y;
				}
				else if (this.zAxis == axis)
				{
					return Axis3DType.Z;
				}
			}

			return null;
		}

		internal ChartAxis3DModel GetAxis(Axis3DType axisType)
		{
			// Any value other than X or Y falls to the default branch and returns the Z axis.
			switch (axisType)
			{
				case Axis3DType.X:
					return this.xAxis;
				case Axis3DType.Y:
					return this.yAxis;
				default:
					return this.zAxis;
			}
		}

		private void UpdateAxes(ChartUpdateContext3D context)
		{
			// One context object is reused for all three axes, with AxisType rewritten before each
			// call, so the value an axis reads is only valid during its own Update.
			AxisUpdateContext3D axisUpdateContext = new AxisUpdateContext3D(context);

			if (this.xAxis != null)
			{
				axisUpdateContext.AxisType = Axis3DType.X;
				this.xAxis.Update(axisUpdateContext);
			}

			if (this.yAxis != null)
			{
				axisUpdateContext.AxisType = Axis3DType.Y;
				this.yAxis.Update(axisUpdateContext);
			}

			if (this.zAxis != null)
			{
				axisUpdateContext.AxisType = Axis3DType.Z;
				this.zAxis.Update(axisUpdateContext);
			}
		}

		/// <summary>
		/// Detaches the old axis, attaches the new one and schedules an update, and only then
		/// broadcasts AxisChanged with the axis type.
		/// </summary>
		private void OnAxisChanged(IChart3DModelPart oldAxis, IChart3DModelPart newAxis, Axis3DType axisType)
		{
			this.OnChartPartChanged(oldAxis, newAxis);

			this.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("AxisChanged", axisType));
		}

		internal CartesianChart3DGridModel Grid
		{
			get
			{
				return this.grid;
			}
			set
			{
				if (this.grid != value)
				{
					CartesianChart3DGridModel oldGrid = this.grid;
					this.grid = value;
					this.OnGridChanged(oldGrid, this.grid);
				}
			}
		}

		private void UpdateGrid(ChartUpdateContext3D context)
		{
			if (this.grid != null)
			{
				this.grid.Update(context);
			}
		}

		private void OnGridChanged(IChart3DModelPart oldGrid, IChart3DModelPart newGrid)
		{
			OnChartPartChanged(oldGrid, newGrid);
		}

		internal RadSize3D PlotAreaSize
		{
			get
			{
				return this.plotAreaSize;
			}
			set
			{
				if (this.plotAreaSize != value)
				{
					RadSize3D oldPlotAreaSize = this.plotAreaSize;
					this.plotAreaSize = value;
					this.OnPlotAreaSizeChanged(oldPlotAreaSize);
				}
			}
		}

		internal Chart3DMessageDispatcher MessageDispatcher
		{
			get
			{
				return this.messageDispatcher;
			}
		}

		/// <summary>
		/// Picks the size component along the given axis; with the default size, Z yields 800, and
		/// any type other than X or Y yields Z.
		/// </summary>
		internal static double GetRelevantLength(Axis3DType axisType, RadSize3D size)
		{
			switch (axisType)
			{
				case Axis3DType.X:
					return size.X;
				case Axis3DType.Y:
					return size.Y;
				default:
					return size.Z;
			}
		}

		internal void ScheduleUpdate()
		{
			this.owner.ScheduleUpdateUI();
		}

		internal void UpdateUI(ChartUpdateContext3D context)
		{
			this.UpdateAxes(context);
			this.UpdateGrid(context);
			this.UpdateSeries(context);
		}

		/// <summary>
		/// Either side may be null: a null old part skips detaching and a null new part skips
		/// attaching. An update is scheduled in every case.
		/// </summary>
		private void OnChartPartChanged(IChart3DModelPart oldChartPart, IChart3DModelPart newChartPart)
		{
			if (oldChartPart != null)
			{
				oldChartPart.OnChartChanged(null);
			}

			if (newChartPart != null)
			{
				newChartPart.OnChartChanged(this);
			}

			this.ScheduleUpdate();
		}

		private void OnPlotAreaSizeChanged(RadSize3D oldPlotAreaSize)
		{
			// The message carries the previous size, so receivers can compare it with the current
			// PlotAreaSize.
			this.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("PlotAreaSizeChanged", oldPlotAreaSize));

			this.ScheduleUpdate();
		}
	}
}
