/*
 * Hosts a WPF Viewport3D as this element's only visual child and exposes its camera and 3D
 * children. The inner viewport is registered with AddVisualChild and returned by
 * VisualChildrenCount and GetVisualChild, and the layout overrides pass measure and arrange down
 * to it. Cylinders are built from unit geometry taken from a per-instance GeometryModel3dCache,
 * then sized and positioned. Colored surfaces are built from point and color grids by
 * ColoredSurfaceGenerator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class RadViewport3D : FrameworkElement
    {
        /// <summary>
        /// The subdivision count the four-argument AddCylinder overload passes to the geometry
        /// cache.
        /// </summary>
        private const int DefaultRotationalShapeDevisions = 20;
        private const int DefaultGeodesicSphereSubDevisions = 2;
        /// <summary>
        /// The texture spacing the two-argument AddColoredSurface passes to
        /// ColoredSurfaceGenerator.
        /// </summary>
        private const int DefaultTexturePixelsCountBetweenColors = 20;

        private readonly Viewport3D viewport;
        private readonly GeometryModel3dCache geometryModelCache;

        public RadViewport3D()
        {
            // With IsHitTestVisible off, WPF hit testing skips the viewport and the 3D content
            // inside it.
            this.viewport = new Viewport3D
            {
                IsHitTestVisible = false,
            };

            this.geometryModelCache = new GeometryModel3dCache();

            // Registering the viewport as a visual child is required for it to render and receive
            // layout; VisualChildrenCount and GetVisualChild must stay in step with this single
            // child.
            this.AddVisualChild(this.viewport);
        }

        public Camera Camera
        {
            get
            {
                return this.viewport.Camera;
            }
            set
            {
                this.viewport.Camera = value;
            }
        }

        /// <summary>
        /// The cache belongs to this instance, so geometry reuse happens only among shapes in the
        /// same viewport.
        /// </summary>
        public GeometryModel3dCache GeometryModelCache
        {
            get
            {
                return this.geometryModelCache;
            }
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        public Cylinder3D AddCylinder(Material material)
        {
            // Defaults to a cylinder of diameter 1 from the origin to (0,0,1).
            return this.AddCylinder(default(Point3D), new Point3D(0, 0, 1), 1, material);
        }

        public Cylinder3D AddCylinder(
            Point3D start,
            Point3D end,
            double diameter,
            Material material)
        {
            return this.AddCylinder(start, end, diameter, material, DefaultRotationalShapeDevisions, true);
        }

        public Cylinder3D AddCylinder(
            Point3D start,
            Point3D end,
            double diameter,
            Material material,
            int subDevisions,
            bool isSmooth)
        {
            // Cylinders created with the same material, subdivisions and smoothness get their unit
            // geometry through the same cache call. Cylinder3D applies the diameter, and MoveTo
            // places it between start and end.
            var geometry = this.GeometryModelCache.GetUnitCylinder(material, subDevisions, isSmooth);

            var visual = new Cylinder3D(geometry, diameter);
            visual.MoveTo(start, end);

            // The cast picks the Visual3D overload of Add, which puts the cylinder directly into
            // the viewport's children.
            this.Add((Visual3D)visual);

            return visual;
        }

        public Shape3D AddColoredSurface(Point3D[,] points, Color[,] colors)
        {
            return this.AddColoredSurface(points, colors, DefaultTexturePixelsCountBetweenColors);
        }

        public Shape3D AddColoredSurface(Point3D[,] points, Color[,] colors, int texturePixelsBetweenColors)
        {
            var model = ColoredSurfaceGenerator.GenerateSurface(points, colors, texturePixelsBetweenColors);

            var shape = new Shape3D
            {
                Content = model,
            };

            this.Add(shape);

            return shape;
        }

        public void Add(Shape3D visual)
        {
            // The cast is needed: without it this call would resolve to this same Shape3D overload
            // and recurse without end.
            this.Add((Visual3D)visual);
        }

        public void Remove(Shape3D visual)
        {
            this.Remove((Visual3D)visual);
        }

        public void Add(Visual3D visual)
        {
            this.viewport.Children.Add(visual);
        }

        public void Remove(Visual3D visual)
        {
            this.viewport.Children.Remove(visual);
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because the viewport is the only child.
            return this.viewport;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            this.viewport.Measure(availableSize);
            // The viewport is measured, but the returned size comes from the FrameworkElement
            // base, which returns a zero size. The desired size therefore does not depend on the
            // viewport.
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The viewport fills the whole final size, starting at this element's origin.
            this.viewport.Arrange(new Rect(finalSize));
            return base.ArrangeOverride(finalSize);
        }
    }
}
