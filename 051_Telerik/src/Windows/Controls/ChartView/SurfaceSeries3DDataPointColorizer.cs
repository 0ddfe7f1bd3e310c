using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
	/// <summary>
	/// A surface colorizer that colorizes individual data points of the surface using the <see cref="DataPointBinding"/> assigned to the <see cref="ColorBinding"/> property.
	/// </summary>
	public class SurfaceSeries3DDataPointColorizer : SurfaceSeries3DColorizer
    {
		SurfaceSeries3DColorizationMode colorizationMode;
		DataPointBinding colorBinding;
		ISurfaceColorizerHelper helper;

		/// <summary>
		/// Gets or sets the colorization mode of the DataPointColorizer.
		/// The possible options are:
		/// <list type="bullet">
		/// <item><term>    <see cref="SurfaceSeries3DColorizationMode.Blending"/></term>
		/// <description>Colorization will be performed similarly to <see cref="SurfacePanel3D.ColorizationMode"/> Blending.</description></item>
		/// <item><term>    <see cref="SurfaceSeries3DColorizationMode.Tiles"/></term>
		/// <description>Colorization will be performed similarly to <see cref="SurfacePanel3D.ColorizationMode"/> Tiles.</description></item>
		/// </list>
		/// </summary>
		public SurfaceSeries3DColorizationMode ColorizationMode
        {
            get
            {
                return this.colorizationMode;
            }
            set
            {
                if (this.colorizationMode != value)
                {
                    this.colorizationMode = value;
                    this.OnPropertyChanged("ColorizationMode");
                }
            }
        }

		/// <summary>
		/// Gets or sets a binding that determines the colors of the individual data points in the surface.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding ColorBinding
        {
            get
            {
                return this.colorBinding;
            }
            set
            {
                if (this.colorBinding != value)
                {
                    this.colorBinding = value;
                    this.OnPropertyChanged("ColorBinding");
                }
            }
        }

		/// <summary>
		/// Called when determining the list of surface points.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
        public override ReadOnlyCollection<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context)
        {
            // The helper exists only between colorization start and finish; outside that window
            // every getter returns null.
            var surfacePoints = this.helper != null ? this.helper.GetSurfacePoints(context) : null;
            return surfacePoints != null ? new ReadOnlyCollection<SurfacePointInfo>(surfacePoints) : null;
        }

		/// <summary>
		/// Called when determining the list of triangle indices.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		public override Int32Collection GetTriangleIndices(SurfaceSeries3DColorizerContext context)
        {
            var triangleIndexes = this.helper != null ? this.helper.GetTriangleIndexes(context) : null;
            return triangleIndexes != null ? new Int32Collection(triangleIndexes) : null;
        }

		/// <summary>
		/// Called when determing the texture coordinates of the surface. This method will be called only if <see cref="GetMaterial"/> returns a ready instance.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		/// <returns>The texture coordinates of the surface or null.</returns>
		public override PointCollection GetTextureCoordinates(SurfaceSeries3DColorizerContext context)
        {
            var textureCoordinates = this.helper != null ? this.helper.GetTextureCoordinates(context) : null;
            return textureCoordinates != null ? new PointCollection(textureCoordinates) : null;
        }

		/// <summary>
		/// Called when determing the material for the surface.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		/// <returns>The material of the surface or null.</returns>
		public override Material GetMaterial(SurfaceSeries3DColorizerContext context)
        {
            // The helper owns the brush; this only wraps it in a material, so a null brush means
            // no material and no texture coordinates.
            var brush = this.helper != null ? this.helper.GetBrush(context) : null;
            return brush != null ? this.CreateMaterialFromBrush(brush) : null;
        }

		/// <summary>
		/// This function can be overridden to return a Color for the specified surface point depending on its associated <see cref="SurfaceDataPoint3D"/> and the bindings configured for the <see cref="SurfaceSeries3D"/>. The returned Color will fill the areas of the surface that correspond to the specified surface point (i.e. the area covered by its four triangles).
		/// </summary>
		/// <param name="surfacePoint">The surface point whose color is to be determined.</param>
		public virtual Color GetDataPointColor(SurfacePointInfo surfacePoint)
        {
            if (this.colorBinding != null)
            {
                // Anything the binding returns that is not a Color, including null, falls through
                // to transparent.
                var color = this.colorBinding.GetValue(surfacePoint.AssociatedDataPoint.DataItem);
                if (color is Color)
                {
                    return (Color)color;
                }                
            }

            // Points without a usable colour are painted transparent rather than failing the
            // colorization.
            return Colors.Transparent;
        }

		/// <summary>
		/// Called when the colorization process started.
		/// </summary>
		/// <param name="context">The context for the colorization.</param>
		protected override void OnColorizationStarted(SurfaceSeries3DColorizerContext context)
        {
            base.OnColorizationStarted(context);
            // The helper is chosen once per colorization pass, so a change to ColorizationMode
            // takes effect on the next pass.
            if (this.ColorizationMode == SurfaceSeries3DColorizationMode.Blending)
            {
                this.helper = new SurfaceBlendingHelper(this);
            }
            else
            {
                // The tiles helper computes all geometry, the brush and texture coordinates in its
                // constructor, so this line does the heavy work for the pass.
                this.helper = new SurfaceTilesHelper(context, this);
            }
        }

		/// <summary>
		/// Called when the colorization process finished.
		/// </summary>
		protected override void OnColorizationFinished()
        {
            base.OnColorizationFinished();
            // Dropping the helper releases the cached geometry and brush, and makes the getters
            // return null until the next pass.
            this.helper = null;
        }
    }
}
