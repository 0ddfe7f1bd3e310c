/*
 * Holds an axis title for the 3D chart and follows the same measure-then-arrange cycle as axis
 * labels. Measure asks the axis presentation for the title size, and Arrange stores the given
 * rectangle.
 */
namespace Telerik.Charting
{
	/// <summary>
	/// Represents axis title in the 3D chart data model.
	/// </summary>
	internal class AxisTitleModel3D : ILabelModel3D
	{
		private AxisPresentation3D axisPresentation;
		private object content;
		private RadSize desiredSize;
		private RadRect layoutSlot;
		private int index;

		internal AxisTitleModel3D(AxisPresentation3D axisPresentation3D, int titleIndex)
		{
			this.axisPresentation = axisPresentation3D;
			this.index = titleIndex;
		}

		internal object Content
		{
			get
			{
				return this.content;
			}
			// A different content reference resets both the desired size and the layout slot to
			// Invalid, so no measurement of the old content survives. Assigning the same reference
			// leaves them alone.
			set
			{
				if (this.content != value)
				{
					this.content = value;
					this.desiredSize = RadSize.Invalid;
					this.layoutSlot = RadRect.Invalid;
				}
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

		internal int Index
		{
			get
			{
				return this.index;
			}
		}

		internal double Angle
		{
			get;
			set;
		}

		internal void Measure()
		{
			this.desiredSize = this.axisPresentation.MeasureTitle();
		}

		internal void Arrange(RadRect arrangeRect)
		{
			this.layoutSlot = arrangeRect;
		}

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
				// This member reads through the Index property, which returns the same field as
				// the others.
				return this.Index;
			}
		}
	}
}
