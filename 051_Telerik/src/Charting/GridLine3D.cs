/*
 * Holds one grid line's geometry and the index of the tick it was drawn at.
 */
namespace Telerik.Charting
{
	internal class GridLine3D
	{
	    public GridLine3D(RadLine3D line, int tickIndex)
	    {
	        this.Line = line;
	        this.TickIndex = tickIndex;
	    }

	    internal RadLine3D Line { get; private set; }

	    internal int TickIndex { get; private set; }
	}
}
