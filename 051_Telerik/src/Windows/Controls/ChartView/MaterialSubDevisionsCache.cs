/*
 * Caches one value of type T for each pair of a Material instance and a subdivision count, so a
 * generated result can be reused. The key compares materials by reference. Two separate but equal
 * materials therefore get separate entries. TryGetGeometryModel looks an entry up.
 * AddGeometryModel inserts through Dictionary.Add, which throws if the pair is already there, so
 * callers should look up first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class MaterialSubDevisionsCache<T>
    {
        private readonly Dictionary<MaterialSubDevisionsPair, T> cache;

        public MaterialSubDevisionsCache()
        {
            cache = new Dictionary<MaterialSubDevisionsPair, T>();
        }

        public bool TryGetGeometryModel(Material material, int subDevisions, out T geometryModel)
        {
            return cache.TryGetValue(new MaterialSubDevisionsPair(material, subDevisions), out geometryModel);
        }

        public void AddGeometryModel(Material material, int subDevisions, T geometryModel)
        {
            cache.Add(new MaterialSubDevisionsPair(material, subDevisions), geometryModel);
        }

        private class MaterialSubDevisionsPair
        {
            private readonly Material material;
            private readonly int subDevisions;

            public MaterialSubDevisionsPair(Material material, int subDevision)
            {
                this.material = material;
                this.subDevisions = subDevision;
            }

            public int SubDevisions
            {
                get { return this.subDevisions; }
            }

            public Material Material
            {
                get { return this.material; }
            }

            public override bool Equals(object obj)
            {
                var objAsPair = obj as MaterialSubDevisionsPair;
                if (objAsPair == null)
                {
                    return false;
                }

                // Comparing by reference makes a hit mean the very same material object was seen
                // with the same subdivision count.
                return object.ReferenceEquals(this.material, objAsPair.material) && this.SubDevisions == objAsPair.SubDevisions;
            }

            public override int GetHashCode()
            {
                // The material must not be null, because its hash is read here. The hash combines
                // both fields, which keeps it consistent with Equals.
                return this.SubDevisions.GetHashCode() ^ this.material.GetHashCode();
            }
        }
    }
}
