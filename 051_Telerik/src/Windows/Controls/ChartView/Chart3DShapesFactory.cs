/*
 * Builds and caches, per material, an adaptive sphere description: a list of unit sphere models
 * paired with a list of distance boundary values. The models come from one shared geometry cache,
 * which other code can also reach through the GeometryModelCache property. The material is the
 * only cache key, so the algorithm and smoothness passed on the first request for a material
 * decide what every later request for that material returns.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    internal class Chart3DShapesFactory
    {
        /// <summary>
        /// Division count for the Triangles algorithm's single sphere model; the multi-level branch
        /// also reuses it as its second boundary value.
        /// </summary>
        private const int DefaultRotationalShapeDevisions = 15;

        private readonly GeometryModel3dCache geometryModelCache;
        /// <summary>
        /// Keyed by material only; entries are added once and never replaced or removed here.
        /// </summary>
        private Dictionary<Material, AdaptiveSphereInfo> materialToAdaptiveSphereInfo;

        internal Chart3DShapesFactory()
        {
            this.geometryModelCache = new GeometryModel3dCache();
            this.materialToAdaptiveSphereInfo = new Dictionary<Material, AdaptiveSphereInfo>();
        }

        internal GeometryModel3dCache GeometryModelCache
        {
            get
            {
                return this.geometryModelCache;
            }
        }

        /// <summary>
        /// Returns the cached info for the material, or builds and stores one. For Triangles it
        /// holds one model and no boundaries. Otherwise it holds four models, built with division
        /// arguments 0, 1, 2 and 3, and three boundaries, 10, 15 and 100. Boundaries always number
        /// one fewer than models.
        /// </summary>
        internal AdaptiveSphereInfo GetOrCreateAdaptiveSphereInfo(SphereModelingAlorithm sphereAlgorithm, Material material, bool isSmooth)
        {
            AdaptiveSphereInfo info;
            if (!this.materialToAdaptiveSphereInfo.TryGetValue(material, out info))
            {
                List<int> distanceFadeOutBoundaries = new List<int>();
                List<Model3D> distanceGeometryModels = new List<Model3D>();
                if (sphereAlgorithm == SphereModelingAlorithm.Triangles)
                {
                    distanceGeometryModels.Add(this.geometryModelCache.GetUnitSphere(sphereAlgorithm, material, Chart3DShapesFactory.DefaultRotationalShapeDevisions, isSmooth));
                }
                else
                {
                    distanceGeometryModels.Add(this.geometryModelCache.GetUnitSphere(sphereAlgorithm, material, 0, isSmooth));
                    distanceFadeOutBoundaries.Add(10);

                    distanceGeometryModels.Add(this.geometryModelCache.GetUnitSphere(sphereAlgorithm, material, 1, isSmooth));
                    distanceFadeOutBoundaries.Add(Chart3DShapesFactory.DefaultRotationalShapeDevisions);

                    distanceGeometryModels.Add(this.geometryModelCache.GetUnitSphere(sphereAlgorithm, material, 2, isSmooth));
                    distanceFadeOutBoundaries.Add(100);

                    distanceGeometryModels.Add(this.geometryModelCache.GetUnitSphere(sphereAlgorithm, material, 3, isSmooth));
                }

                info = new AdaptiveSphereInfo(distanceFadeOutBoundaries, distanceGeometryModels);
                this.materialToAdaptiveSphereInfo[material] = info;
            }

            return info;
        }
    }
}
