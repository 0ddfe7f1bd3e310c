using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A chart whose series' data binding reports selected points.
    /// </summary>
    internal interface IChart
    {
        void UpdateSelectedPoints(ISeries affectedSeries, IDataPoint selectedPoint);
    }

    /// <summary>
    /// A series as its data sources see it: its model, its chart and its sampling source.
    /// </summary>
    internal interface ISeries
    {
        ISeriesModel Model { get; }

        IChart Chart { get; }

        ChartSeriesSamplingDataSource SamplingDataSource { get; set; }

        void OnDataBindingComplete();

        void OnDataItemPropertyChanged(DataPointBindingEntry entry, PropertyChangedEventArgs e);
    }

    /// <summary>
    /// How the data sources group items: into groups of a threshold size or by time units.
    /// </summary>
    internal enum SamplingMode
    {
        SamplingByThreshold,
        SamplingByTimeUnit
    }

    internal static class ObjectListExtensions
    {
        /// <summary>
        /// The items as a list of objects.
        /// </summary>
        internal static List<object> ToObjectList(this System.Collections.IEnumerable items)
        {
            return items == null ? new List<object>() : items.Cast<object>().ToList();
        }
    }

    /// <summary>
    /// Reads a property of an object.
    /// </summary>
    public delegate object GetPropertyValueDelegate(object instance);

    /// <summary>
    /// Turns a property name written in XAML into a binding of data points to that property.
    /// </summary>
    public class StringToDataPointBindingConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string propertyName = value as string;
            if (propertyName != null)
            {
                return new PropertyNameDataPointBinding(propertyName);
            }

            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// The keys and mouse buttons that must all be down for a chart behaviour's drag.
    /// </summary>
    public class ChartKeyCombination
    {
        public ChartKeyCombination()
        {
            this.Keys = new Collection<Key>();
            this.MouseButtons = new Collection<MouseButton>();
        }

        public Collection<Key> Keys { get; private set; }

        public Collection<MouseButton> MouseButtons { get; private set; }
    }

    /// <summary>
    /// How a surface series colours its data points: blending between them, or a tile around each.
    /// </summary>
    public enum SurfaceSeries3DColorizationMode
    {
        Blending,
        Tiles
    }

    /// <summary>
    /// How a sphere is cut into triangles: latitude and longitude bands, or a subdivided icosahedron.
    /// </summary>
    internal enum SphereModelingAlorithm
    {
        Triangles,
        IcoSphere
    }

    /// <summary>
    /// A cylinder visual: the unit cylinder (diameter 1, from the origin along Z to 1) placed between two points.
    /// </summary>
    internal class Cylinder3D : ModelVisual3D
    {
        private readonly double diameter;

        internal Cylinder3D(Model3D unitCylinder, double diameter)
        {
            this.Content = unitCylinder;
            this.diameter = diameter;
        }

        /// <summary>
        /// Stretches the cylinder from start to end, turning its axis to their direction.
        /// </summary>
        internal void MoveTo(Point3D start, Point3D end)
        {
            Vector3D direction = end - start;
            double length = direction.Length;
            var matrix = Matrix3D.Identity;
            matrix.Scale(new Vector3D(this.diameter, this.diameter, length));
            if (length > 0)
            {
                var axis = Vector3D.CrossProduct(new Vector3D(0, 0, 1), direction);
                double angle = Vector3D.AngleBetween(new Vector3D(0, 0, 1), direction);
                if (axis.Length > 0)
                {
                    matrix.Rotate(new Quaternion(axis, angle));
                }
                else if (angle > 90)
                {
                    matrix.Rotate(new Quaternion(new Vector3D(1, 0, 0), 180));
                }
            }

            matrix.Translate(new Vector3D(start.X, start.Y, start.Z));
            this.Transform = new MatrixTransform3D(matrix);
        }
    }

    /// <summary>
    /// Unit shapes (cube and sphere in the box from 0 to 1, cylinder of diameter 1 along Z) built once for each material and detail.
    /// </summary>
    internal class GeometryModel3dCache
    {
        private readonly Dictionary<string, Geometry3D> geometries = new Dictionary<string, Geometry3D>();
        private readonly Dictionary<Tuple<Geometry3D, Material>, GeometryModel3D> models = new Dictionary<Tuple<Geometry3D, Material>, GeometryModel3D>();

        internal static GeometryModel3D CreateOneSidedGeometryModelFromFrozenGeometry(Material material, Geometry3D geometry)
        {
            var model = new GeometryModel3D(geometry, material);
            model.Freeze();
            return model;
        }

        internal GeometryModel3D GetUnitCube(Material material)
        {
            return this.GetModel("cube", material, () =>
            {
                var mesh = new MeshGeometry3D();
                // Each face gets its own four corners, so the faces stay flat; the corners go
                // counter-clockwise seen from outside, so the faces look outwards.
                int[][] faces =
                {
                    new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 },
                    new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 }
                };
                foreach (var face in faces)
                {
                    int first = mesh.Positions.Count;
                    foreach (int corner in face)
                    {
                        mesh.Positions.Add(new Point3D(corner & 1, (corner >> 1) & 1, (corner >> 2) & 1));
                    }

                    AddTriangle(mesh, first, first + 2, first + 1);
                    AddTriangle(mesh, first, first + 3, first + 2);
                }

                return mesh;
            });
        }

        internal GeometryModel3D GetUnitSphere(SphereModelingAlorithm algorithm, Material material, int divisions, bool isSmooth)
        {
            return this.GetModel("sphere" + algorithm + divisions + isSmooth, material, () =>
            {
                var mesh = algorithm == SphereModelingAlorithm.IcoSphere ? CreateIcoSphere(divisions) : CreateBandSphere(Math.Max(3, divisions));
                return isSmooth ? mesh : Flatten(mesh);
            });
        }

        internal GeometryModel3D GetUnitCylinder(Material material, int divisions, bool isSmooth)
        {
            return this.GetModel("cylinder" + divisions + isSmooth, material, () =>
            {
                var mesh = new MeshGeometry3D();
                divisions = Math.Max(3, divisions);
                for (int i = 0; i < divisions; i++)
                {
                    double angle = 2 * Math.PI * i / divisions;
                    double x = 0.5 * Math.Cos(angle);
                    double y = 0.5 * Math.Sin(angle);
                    mesh.Positions.Add(new Point3D(x, y, 0));
                    mesh.Positions.Add(new Point3D(x, y, 1));
                }

                int bottomCenter = mesh.Positions.Count;
                mesh.Positions.Add(new Point3D(0, 0, 0));
                mesh.Positions.Add(new Point3D(0, 0, 1));
                for (int i = 0; i < divisions; i++)
                {
                    int a = 2 * i;
                    int b = 2 * ((i + 1) % divisions);
                    AddTriangle(mesh, a, b, a + 1);
                    AddTriangle(mesh, b, b + 1, a + 1);
                    AddTriangle(mesh, bottomCenter, b, a);
                    AddTriangle(mesh, bottomCenter + 1, a + 1, b + 1);
                }

                return isSmooth ? mesh : Flatten(mesh);
            });
        }

        private static void AddTriangle(MeshGeometry3D mesh, int a, int b, int c)
        {
            mesh.TriangleIndices.Add(a);
            mesh.TriangleIndices.Add(b);
            mesh.TriangleIndices.Add(c);
        }

        /// <summary>
        /// A copy with three corners of its own for each triangle, so no normals are shared and the faces look flat.
        /// </summary>
        private static MeshGeometry3D Flatten(MeshGeometry3D mesh)
        {
            var flat = new MeshGeometry3D();
            foreach (int index in mesh.TriangleIndices)
            {
                flat.TriangleIndices.Add(flat.Positions.Count);
                flat.Positions.Add(mesh.Positions[index]);
            }

            return flat;
        }

        /// <summary>
        /// A sphere of latitude and longitude bands, centred in the unit box.
        /// </summary>
        private static MeshGeometry3D CreateBandSphere(int divisions)
        {
            var mesh = new MeshGeometry3D();
            for (int lat = 0; lat <= divisions; lat++)
            {
                double theta = Math.PI * lat / divisions;
                for (int lon = 0; lon <= divisions; lon++)
                {
                    double phi = 2 * Math.PI * lon / divisions;
                    mesh.Positions.Add(new Point3D(
                        0.5 + 0.5 * Math.Sin(theta) * Math.Cos(phi),
                        0.5 + 0.5 * Math.Cos(theta),
                        0.5 + 0.5 * Math.Sin(theta) * Math.Sin(phi)));
                }
            }

            for (int lat = 0; lat < divisions; lat++)
            {
                for (int lon = 0; lon < divisions; lon++)
                {
                    int a = lat * (divisions + 1) + lon;
                    int b = a + divisions + 1;
                    AddTriangle(mesh, a, a + 1, b);
                    AddTriangle(mesh, a + 1, b + 1, b);
                }
            }

            return mesh;
        }

        /// <summary>
        /// An icosahedron whose triangles are split in four the given number of times, pushed onto the sphere centred in the unit box.
        /// </summary>
        private static MeshGeometry3D CreateIcoSphere(int subdivisions)
        {
            double t = (1 + Math.Sqrt(5)) / 2;
            var points = new List<Vector3D>
            {
                new Vector3D(-1, t, 0), new Vector3D(1, t, 0), new Vector3D(-1, -t, 0), new Vector3D(1, -t, 0),
                new Vector3D(0, -1, t), new Vector3D(0, 1, t), new Vector3D(0, -1, -t), new Vector3D(0, 1, -t),
                new Vector3D(t, 0, -1), new Vector3D(t, 0, 1), new Vector3D(-t, 0, -1), new Vector3D(-t, 0, 1)
            };
            var triangles = new List<int>
            {
                0, 11, 5, 0, 5, 1, 0, 1, 7, 0, 7, 10, 0, 10, 11, 1, 5, 9, 5, 11, 4, 11, 10, 2, 10, 7, 6, 7, 1, 8,
                3, 9, 4, 3, 4, 2, 3, 2, 6, 3, 6, 8, 3, 8, 9, 4, 9, 5, 2, 4, 11, 6, 2, 10, 8, 6, 7, 9, 8, 1
            };
            for (int i = 0; i < points.Count; i++)
            {
                var p = points[i];
                p.Normalize();
                points[i] = p;
            }

            for (int level = 0; level < subdivisions; level++)
            {
                var middles = new Dictionary<long, int>();
                var next = new List<int>();
                Func<int, int, int> middle = (a, b) =>
                {
                    long key = ((long)Math.Min(a, b) << 32) + Math.Max(a, b);
                    int index;
                    if (!middles.TryGetValue(key, out index))
                    {
                        var m = points[a] + points[b];
                        m.Normalize();
                        index = points.Count;
                        points.Add(m);
                        middles[key] = index;
                    }

                    return index;
                };
                for (int i = 0; i < triangles.Count; i += 3)
                {
                    int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                    int ab = middle(a, b), bc = middle(b, c), ca = middle(c, a);
                    next.AddRange(new[] { a, ab, ca, b, bc, ab, c, ca, bc, ab, bc, ca });
                }

                triangles = next;
            }

            var mesh = new MeshGeometry3D();
            foreach (var p in points)
            {
                mesh.Positions.Add(new Point3D(0.5 + 0.5 * p.X, 0.5 + 0.5 * p.Y, 0.5 + 0.5 * p.Z));
            }

            foreach (int index in triangles)
            {
                mesh.TriangleIndices.Add(index);
            }

            return mesh;
        }

        private GeometryModel3D GetModel(string key, Material material, Func<MeshGeometry3D> create)
        {
            Geometry3D geometry;
            if (!this.geometries.TryGetValue(key, out geometry))
            {
                var mesh = create();
                mesh.Freeze();
                geometry = mesh;
                this.geometries[key] = geometry;
            }

            GeometryModel3D model;
            var modelKey = Tuple.Create(geometry, material);
            if (!this.models.TryGetValue(modelKey, out model))
            {
                model = CreateOneSidedGeometryModelFromFrozenGeometry(material, geometry);
                this.models[modelKey] = model;
            }

            return model;
        }
    }
}
