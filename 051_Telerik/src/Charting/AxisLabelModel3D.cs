/*
 * Holds one axis label of the 3D chart: the tick it belongs to, its content, an index and the
 * point it is anchored to. Measure asks the owning axis for a size, which the axis caches by
 * content, and Arrange records the rectangle it is handed. DesiredSize and LayoutSlot keep their
 * default values until those two calls run.
 */
namespace Telerik.Charting
{
	/// <summary>
	/// Represents axis label in the 3D chart data model.
	/// </summary>
	internal class AxisLabelModel3D : ILabelModel3D
	{
		private ChartAxis3DModel axis;
		private AxisTickModel3D tick;
		private object content;
		private RadSize desiredSize;
		private RadRect layoutSlot;
		private int index;

		internal AxisLabelModel3D(ChartAxis3DModel axis, AxisTickModel3D tick, object content, int index, RadPoint basePoint)
		{
			this.axis = axis;
			this.tick = tick;
			this.content = content;
			this.index = index;
			this.BasePoint = basePoint;
		}

		/// <summary>
		/// The explicit ILabelModel3D members expose the same fields as the internal properties, so
		/// the axis can measure labels and titles through one interface.
		/// </summary>
		object ILabelModel3D.Content
		{
			get
			{
				return this.content;
			}
		}

		RadRect ILabelModel3D.LayoutSlot
		{
			get
			{
				return this.layoutSlot;
			}
		}

		int ILabelModel3D.Index
		{
			get
			{
				return this.index;
			}
		}
		
		internal object Content
		{
			get
			{
				return this.content;
			}
		}

		internal RadRect LayoutSlot
		{
			get
			{
				return this.layoutSlot;
			}
		}

		internal RadSize DesiredSize
		{
			get
			{
				return this.desiredSize;
			}
		}

		internal AxisTickModel3D Tick
		{
			get
			{
				return this.tick;
			}
		}

		internal int Index
		{
			get
			{
				return this.index;
			}
		}

		internal RadPoint BasePoint { get; private set; }

		internal void Measure()
		{
			// The size may come from the axis cache rather than a fresh measurement when another
			// label had equal content.
			this.desiredSize = this.axis.MeasureLabel(this);
		}

		internal void Arrange(RadRect arrangeRect)
		{
			this.layoutSlot = arrangeRect;
		}
	}
}
