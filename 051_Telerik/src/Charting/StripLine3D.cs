/*
 * Holds the two bounding grid lines of one band and the index of the earlier tick between them.
 */
namespace Telerik.Charting
{
    internal class StripLine3D
    {
        public StripLine3D(RadLine3D line1, RadLine3D line2, int tickIndex)
        {
            this.Line1 = line1;
            this.Line2 = line2;
            this.TickIndex = tickIndex;
        }

        internal RadLine3D Line1 { get; private set; }

        internal RadLine3D Line2 { get; private set; }

        internal int TickIndex { get; private set; }
    }
}
