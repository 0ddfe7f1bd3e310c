/*
 * Pairs a starting (x0, y0) and final (xf, yf) coordinate, as doubles.
 */
namespace ArtOfTest.Common.Surface
{
    struct DeltaPosition
    {
        public double x0, y0;
        public double xf, yf;
    }
}
