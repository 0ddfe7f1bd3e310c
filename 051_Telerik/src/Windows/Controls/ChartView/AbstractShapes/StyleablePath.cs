/*
 * Shape carrying a path geometry, with a hook subclasses override to react to new geometry.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Windows.Media;
    using Telerik.Charting;

    internal abstract class StyleablePath : StyleableShape, IPath
    {
        private RadPathGeometry data;

        public RadPathGeometry Data
        {
            get
            {
                return this.data;
            }
            set
            {
                // No equality check here, so every assignment calls OnGeometryChanged, even with
                // the same geometry.
                this.data = value;
                this.OnGeometryChanged(this.data);
            }
        }

        /// <summary>
        /// Null removes only the local dash array, so any style-supplied dash array becomes
        /// effective again.
        /// </summary>
        public void UpdateStrokeDashArray(DoubleCollection dashArray)
        {
            if (dashArray != null)
            {
                this.StrokeDashArray = dashArray;
            }
            else
            {
                this.ClearValue(ShapePropertyKeys.StrokeDashArrayPropertyKey);
            }
        }

        protected virtual void OnGeometryChanged(RadPathGeometry newGeometry)
        {
        }
    }
}
