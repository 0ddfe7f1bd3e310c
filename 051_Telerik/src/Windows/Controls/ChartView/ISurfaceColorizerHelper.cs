using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// What a surface colouring gives the surface: points, triangles, texture coordinates and the brush.
    /// </summary>
    internal interface ISurfaceColorizerHelper
    {
        List<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context);

        List<int> GetTriangleIndexes(SurfaceSeries3DColorizerContext context);

        List<Point> GetTextureCoordinates(SurfaceSeries3DColorizerContext context);

        Brush GetBrush(SurfaceSeries3DColorizerContext context);
    }
}
