/*
 * Lists the integer pixels covered by a triangle, lazily, one row at a time. SplitTriangle passes
 * a triangle that already has a horizontal edge to CreateTopBottomInfo as one half. Any other
 * triangle goes to SplitTriangleOfOtherType, which cuts it at the middle vertex's row into a Top
 * half (apex above a flat lower edge) and a Bottom half (flat upper edge above an apex).
 * FindPixelsInTriangle then walks each half's rows, using GetXIntersection to find the left and
 * right edge x on each row. Ranges are half-open: the last row and the right column of each span
 * are not produced.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls.ChartView
{
    internal static class PixelInTriangleFinder
    {
        internal static IEnumerable<IntPoint> FindPixelsInTriangle(IntPoint point1, IntPoint point2, IntPoint point3)
        {
            // Coinciding vertices are handled before splitting. Three equal points yield that
            // single pixel. When point1 matches point2 or point3 but not both, nothing is yielded.
            if (point1 == point2)
            {
                if (point1 == point3)
                {
                    yield return point1;
                    yield break;
                }
    
                // point1 == point2 != point3
                yield break;
            }
    
            if (point1 == point3)
            {
                // point1 == point3 != point2
                yield break;
            }
    
            // Yields one TriangleInfo for a triangle with a horizontal edge, and two otherwise
            // (Top first, then Bottom).
            var triangleInfos = SplitTriangle(point1, point2, point3);
    
            foreach (TriangleInfo triangleInfo in triangleInfos)
            {
                IntPoint point;
    
                if (triangleInfo.type == TriangleType.Top)
                {
                    // The Top half's left and right points can sit on different rows after a
                    // split, so the rows stop at the nearer one. Example: a top at y 0 and a flat
                    // edge at y 5 yields rows 0 to 4.
                    var maxY = Math.Min(triangleInfo.left.y, triangleInfo.right.y);
                    int y = triangleInfo.top.y;
                    while (y < maxY)
                    {
                        var leftX = GetXIntersection(triangleInfo.top, triangleInfo.left, y);
                        var rightX = GetXIntersection(triangleInfo.top, triangleInfo.right, y);
    
                        // Columns run from leftX up to, but not including, rightX. A row whose
                        // edges truncate to the same x yields no pixels.
                        for (int currentX = leftX; currentX < rightX; currentX++)
                        {
                            point.x = currentX;
                            point.y = y;
                            yield return point;
                        }
    
                        y++;
                    }
                }
                else if (triangleInfo.type == TriangleType.Bottom)
                {
                    // A Bottom triangle starts at its flat top edge. After a Top half that is
                    // the shared middle row, which the Top half's exclusive bound never drew.
                    var minY = Math.Max(triangleInfo.left.y, triangleInfo.right.y);
    
                    var y = minY;
                    while (y < triangleInfo.bottom.y)
                    {
                        // After a split, left or right is the original top vertex. Interpolating
                        // from it toward the bottom keeps that side on the triangle's long edge,
                        // rather than on a computed mid-edge point.
                        var leftX = GetXIntersection(triangleInfo.left, triangleInfo.bottom, y);
                        var rightX = GetXIntersection(triangleInfo.right, triangleInfo.bottom, y);
    
                        for (int currentX = leftX; currentX < rightX; currentX++)
                        {
                            point.x = currentX;
                            point.y = y;
                            yield return point;
                        }
    
                        y++;
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
        }
    
        private static IEnumerable<TriangleInfo> SplitTriangle(IntPoint point1, IntPoint point2, IntPoint point3)
        {
            // Tries each vertex pair for a shared row. The pair becomes the flat edge, and the
            // remaining point is the apex.
            if (point1.y == point2.y)
            {
                return CreateTopBottomInfo(point1, point2, point3);
            }
            
            if (point1.y == point3.y)
            {
                return CreateTopBottomInfo(point1, point3, point2);
            }
            
            if (point2.y == point3.y)
            {
                return CreateTopBottomInfo(point2, point3, point1);
            }
    
            return SplitTriangleOfOtherType(point1, point2, point3);
        }
    
        private static IEnumerable<TriangleInfo> CreateTopBottomInfo(IntPoint point1, IntPoint point2, IntPoint point3)
        {
            // The first two points share a row and are ordered by x into left and right. If the
            // third point lies below them (greater y), it is the bottom apex of a Bottom triangle.
            // Otherwise it is the top apex of a Top triangle.
            if (point1.x < point2.x)
            {
                if (point1.y < point3.y)
                {
                    yield return new TriangleInfo
                        {
                            type = TriangleType.Bottom,
                            left = point1,
                            right = point2,
                            bottom = point3
                        };
                }
                else
                {
                    yield return new TriangleInfo
                        {
                            type = TriangleType.Top,
                            left = point1,
                            right = point2,
                            top = point3
                        };
                }
            }
            else
            {
                if (point1.y < point3.y)
                {
                    yield return new TriangleInfo
                        {
                            type = TriangleType.Bottom,
                            left = point2,
                            right = point1,
                            bottom = point3
                        };
                }
                else
                {
                    yield return new TriangleInfo
                        {
                            type = TriangleType.Top,
                            left = point2,
                            right = point1,
                            top = point3
                        };
                }
            }
        }
    
        private static IEnumerable<TriangleInfo> SplitTriangleOfOtherType(IntPoint point1, IntPoint point2, IntPoint point3)
        {
            var triangleOtherInfo = CreateTopBottomOtherInfo(point1, point2, point3);
            // Finds the long edge's x on the middle vertex's row to learn which side the long edge
            // lies on. Example: top (0,0), bottom (0,10), other (5,5) gives 0, which is less than
            // 5. The long edge is therefore the left side of both halves.
            var xIntersection = GetXIntersection(triangleOtherInfo.top, triangleOtherInfo.bottom, triangleOtherInfo.other.y);
            if (xIntersection < triangleOtherInfo.other.x)
            {
                yield return new TriangleInfo
                    {
                        type = TriangleType.Top,
                        top = triangleOtherInfo.top,
                        left = triangleOtherInfo.bottom,
                        right = triangleOtherInfo.other
                    };
    
                yield return new TriangleInfo
                    {
                        type = TriangleType.Bottom,
                        left = triangleOtherInfo.top,
                        right = triangleOtherInfo.other,
                        bottom = triangleOtherInfo.bottom
                    };
            }
            else
            {
                yield return new TriangleInfo
                    {
                        type = TriangleType.Top,
                        top = triangleOtherInfo.top,
                        left = triangleOtherInfo.other,
                        right = triangleOtherInfo.bottom
                    };
    
                yield return new TriangleInfo
                    {
                        type = TriangleType.Bottom,
                        left = triangleOtherInfo.other,
                        right = triangleOtherInfo.top,
                        bottom = triangleOtherInfo.bottom
                    };
            }
        }
    
        private static TriangleInfo CreateTopBottomOtherInfo(IntPoint point1, IntPoint point2, IntPoint point3)
        {
            // This is reached only when all three y values differ. topPointExist becomes true when
            // point1 is picked as top or bottom, and bottomPointExist does the same for point2.
            // The point left over is the middle one: point1 if unused, else point2, else point3.
            var topPointExist = false;
            var bottomPointExist = false;
            IntPoint topPoint;
            if (point1.y < point2.y && point1.y < point3.y)
            {
                topPoint = point1;
                topPointExist = true;
            }
            else if (point2.y < point1.y && point2.y < point3.y)
            {
                topPoint = point2;
                bottomPointExist = true;
            }
            else
            {
                topPoint = point3;
            }
    
            IntPoint bottomPoint;
            if (point1.y > point2.y && point1.y > point3.y)
            {
                bottomPoint = point1;
                topPointExist = true;
            }
            else if (point2.y > point1.y && point2.y > point3.y)
            {
                bottomPoint = point2;
                bottomPointExist = true;
            }
            else
            {
                bottomPoint = point3;
            }
    
            IntPoint otherPoint;
            if (!topPointExist)
            {
                otherPoint = point1;
            }
            else if (!bottomPointExist)
            {
                otherPoint = point2;
            }
            else
            {
                otherPoint = point3;
            }
    
            return new TriangleInfo
                {
                    top = topPoint,
                    bottom = bottomPoint,
                    other = otherPoint
                };
        }
    
        private static int GetXIntersection(IntPoint top, IntPoint bottom, int y)
        {
            // Linear interpolation along an edge, truncated toward zero. Example: top (0,0),
            // bottom (10,4), y 1 gives 0.25 × 10 = 2.5, so x is 2. Every caller passes endpoints
            // on different rows, so the divisor is never zero.
            var positionCoef = (y - top.y) / (double)(bottom.y - top.y);
            var xIntersection = top.x + (int)(positionCoef * (bottom.x - top.x));
            return xIntersection;
        }
    }
}
