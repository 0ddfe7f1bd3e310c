/*
 * Builds a bitmap brush that blends data-point colors across the surface triangles.
 * GetTextureCoordinates flattens each surface point's center onto a plane chosen by the display
 * direction. GetBrush reads context.TextureCoordinates, so those coordinates must already be in
 * the context when it runs. It sizes a BitmapPixelWriter to the coordinates' integer bounding box.
 * It then hands every triangle from context.TriangleIndices to the writer, with each vertex's
 * pixel position and its color from the colorizer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class SurfaceBlendingHelper : ISurfaceColorizerHelper
    {
        private SurfaceSeries3DDataPointColorizer colorizer;
    
        internal SurfaceBlendingHelper(SurfaceSeries3DDataPointColorizer colorizer)
        {
            this.colorizer = colorizer;
        }
    
        public List<Point> GetTextureCoordinates(SurfaceSeries3DColorizerContext context)
        {
            // Drops the display-direction axis and keeps the other two. For X the result is (Y,
            // Z), for Y it is (Z, X), and any other direction gives (X, Y).
            var computeTextureFunc = CreateComputeTextureFunc(context.ActualDisplayDirection);
    
            var textureCoordinates = new List<Point>();
            Point textureCoordinate;
            foreach (var surfacePoint in context.SurfacePoints)
            {
                textureCoordinate = computeTextureFunc(surfacePoint.PointCenter);
                textureCoordinates.Add(textureCoordinate);
            }
    
            return textureCoordinates;
        }
    
        public Brush GetBrush(SurfaceSeries3DColorizerContext context)
        {
            int minX;
            int maxX;
            int minY;
            int maxY;
            // The bounds are truncated to int, so for example a maximum X of 3.7 becomes 3. These
            // are the same truncated values that GetOrCreateIntPointColorTuple uses for vertex
            // pixels.
            GetExtremums(context.TextureCoordinates, out minX, out maxX, out minY, out maxY);
            var pixelWriter = new BitmapPixelWriter(minX, maxX, minY, maxY);
            // An empty pixel buffer means there is nothing to draw, so no brush is returned.
            if (pixelWriter.pixels.Length == 0)
            {
                return null;
            }
            WriteGradientTriangles(pixelWriter, context);
            BitmapSource bitmapSource = pixelWriter.CreateBitmapSource();
            var brush = new ImageBrush(bitmapSource);
            return brush;
        }
    
        public List<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context)
        {
            return null;
        }
    
        public List<int> GetTriangleIndexes(SurfaceSeries3DColorizerContext context)
        {
            return null;
        }
    
        private static Func<Point3D, Point> CreateComputeTextureFunc(Axis3DType displayDirection)
        {
            switch (displayDirection)
            {
                case Axis3DType.X:
                    return p => new Point(p.Y, p.Z);
                case Axis3DType.Y:
                    return p => new Point(p.Z, p.X);
                default:
                    return p => new Point(p.X, p.Y);
            }
        }
    
        private static void GetExtremums(PointCollection textureCoordinates, out int minX, out int maxX, out int minY, out int maxY)
        {
            var extremumsHelper = new ExtremumsHelper();
            foreach (var textureCoordinate in textureCoordinates)
            {
                extremumsHelper.AdjustMinMaxCoordinates(textureCoordinate);
            }
            minX = (int)extremumsHelper.minXCoordinate;
            maxX = (int)extremumsHelper.maxXCoordinate;
            minY = (int)extremumsHelper.minYCoordinate;
            maxY = (int)extremumsHelper.maxYCoordinate;
        }
    
        private static IEnumerable<TriangleIndexes> EnumerateTriangleIndexes(SurfaceSeries3DColorizerContext context)
        {
            // The flat index list is read in groups of three. Leftover indices are ignored: with 7
            // entries, i takes 0 and 3, and entry 6 is skipped.
            for (int i = 0; i + 2 < context.TriangleIndices.Count; i += 3)
            {
                var triangleIndexes = new TriangleIndexes();
    
                triangleIndexes.index0 = context.TriangleIndices[i + 0];
                triangleIndexes.index1 = context.TriangleIndices[i + 1];
                triangleIndexes.index2 = context.TriangleIndices[i + 2];
    
                yield return triangleIndexes;
            }
        }
    
        private void WriteGradientTriangles(BitmapPixelWriter pixelWriter, SurfaceSeries3DColorizerContext context)
        {
            // Caches one tuple per vertex index. A vertex shared by several triangles is therefore
            // converted and colored only once.
            var indexToTuple = new Dictionary<int, IntPointColorTuple>();
            foreach (var triangleIndexes in EnumerateTriangleIndexes(context))
            {
                IntPointColorTuple tuple0 = GetOrCreateIntPointColorTuple(indexToTuple, triangleIndexes.index0, context);
                IntPointColorTuple tuple1 = GetOrCreateIntPointColorTuple(indexToTuple, triangleIndexes.index1, context);
                IntPointColorTuple tuple2 = GetOrCreateIntPointColorTuple(indexToTuple, triangleIndexes.index2, context);
                pixelWriter.WriteColorsInTriangle(tuple0, tuple1, tuple2);
            }
        }

        private IntPointColorTuple GetOrCreateIntPointColorTuple(Dictionary<int, IntPointColorTuple> indexToTuple, int index, SurfaceSeries3DColorizerContext context)
        {
            IntPointColorTuple tuple;
            if (!indexToTuple.TryGetValue(index, out tuple))
            {
                Point textureCoordinate = context.TextureCoordinates[index];
                // The texture coordinate is truncated to a whole pixel, so the triangle's corners
                // line up with the bitmap bounds computed in GetBrush.
                var intPoint = new IntPoint { x = (int)textureCoordinate.X, y = (int)textureCoordinate.Y };
                var color = colorizer.GetDataPointColor(context.SurfacePoints[index]);
                var fastColor = new FastColor { a = color.A, r = color.R, g = color.G, b = color.B };
                tuple = new IntPointColorTuple
                    {
                        point = intPoint,
                        color = fastColor
                    };
                indexToTuple[index] = tuple;
            }
            return tuple;
        }
    }
}
