using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// An abstract <see cref="SurfaceSeries3D"/> colorizer. 
    /// </summary>
    public abstract class SurfaceSeries3DColorizer : INotifyPropertyChanged
    {
        /// <summary>
        /// When implemented in derived class - called to create texture coordinates that map a brush from <see cref="GetMaterial(SurfaceSeries3DColorizerContext)"/>
        /// to be mapped over the <see cref="SurfaceSeries3D"/> created from the <see cref="SurfaceSeries3DColorizerContext.SurfacePoints"/>.
        /// </summary>
        /// <param name="context">An instance of <see cref="SurfaceSeries3DColorizerContext"/> holding information about computed surface points.</param>
        /// <returns>Texture coordinates that map a brush to the computed <see cref="SurfaceSeries3DColorizerContext.SurfacePoints"/>.</returns>
        public abstract PointCollection GetTextureCoordinates(SurfaceSeries3DColorizerContext context);

        /// <summary>
        /// When implemented in derived class - called to create the brush that is going to be mapped over the <see cref="SurfaceSeries3D"/> to colorize it.
        /// </summary>
        /// <param name="context">An instance of <see cref="SurfaceSeries3DColorizerContext"/> holding information about computed surface points.</param>
        /// <returns>A <see cref="Material"/> that has been created from the desired brush.</returns>
        public abstract Material GetMaterial(SurfaceSeries3DColorizerContext context);

        /// <summary>
        /// Override this method in derived class to compute the surface points explicitly. If the points are overriden
        /// by this method then the <see cref="SurfaceSeries3D"/> are going to be created of the returned points and overriden
        /// <see cref="GetTriangleIndices(SurfaceSeries3DColorizerContext)"/>.
        /// </summary>
        /// <param name="context">An instance of <see cref="SurfaceSeries3DColorizerContext"/> holding information about computed surface points.</param>
        /// <returns>
        /// A collection of <see cref="SurfacePointInfo"/> that are going to be used for the computed <see cref="SurfaceSeries3D"/>.
        /// Returning null from the method will cause the symmetric surface points to be used.
        /// </returns>
        public virtual ReadOnlyCollection<SurfacePointInfo> GetSurfacePoints(SurfaceSeries3DColorizerContext context)
        {
            // Null keeps the default surface points.
            return null;
        }

        /// <summary>
        /// Override this method in derived class to compute the triangulation of <see cref="SurfaceSeries3D"/> explicitly.
        /// </summary>
        /// <param name="context">An instance of <see cref="SurfaceSeries3DColorizerContext"/> holding information about computed surface points.</param>
        /// <returns>
        /// A collection of indices of <see cref="SurfacePointInfo.PointTop"/> points to be used for <see cref="SurfaceSeries3D"/> triangulation.
        /// Returning null from the method will cause the symmetric surface triangulation to be used.
        /// </returns>
        public virtual Int32Collection GetTriangleIndices(SurfaceSeries3DColorizerContext context)
        {
            // Null keeps the default triangulation. A non-null result holds flat triples of point
            // indices, one triple per triangle.
            return null;
        }
     
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    
        /// <summary>
        /// Creates the material from the brush. Override this method in derived class to customize the created material.
        /// </summary>
        /// <param name="brush">An instance of <see cref="Brush"/>, that was created by <see cref="GetMaterial(SurfaceSeries3DColorizerContext)"/>.</param>
        /// <returns>An instance of <see cref="Material"/>, that is going to be created from <paramref name="brush"/>.</returns>
        public virtual Material CreateMaterialFromBrush(Brush brush)
        {
            // The default material is built from the brush by the chart itself, and overrides may
            // wrap or replace it.
            var material = RadCartesianChart3D.CreateSeriesMaterial(brush);
            return material;
        }

        /// <summary>
        /// An internal hook through which the series starts colorization. It forwards to the
        /// protected virtual so derived classes can react.
        /// </summary>
        internal virtual void RaiseColorizationStarted(SurfaceSeries3DColorizerContext context)
        {
            this.OnColorizationStarted(context);
        }

        /// <summary>
        /// An internal hook for the end of colorization. It forwards to OnColorizationFinished.
        /// </summary>
        internal virtual void RaiseColorizationFinished()
        {
            this.OnColorizationFinished();
        }
    
        /// <summary>
        /// Called when colorization is started. 
        /// </summary>
        /// <param name="context">An instance of <see cref="SurfaceSeries3DColorizerContext"/> holding information about computed surface points.</param>
        protected virtual void OnColorizationStarted(SurfaceSeries3DColorizerContext context)
        {
        }
    
        /// <summary>
        /// Called when colorization is finished.
        /// </summary>
        protected virtual void OnColorizationFinished()
        {
        }
    
        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the handler into a local so that a subscriber leaving between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
